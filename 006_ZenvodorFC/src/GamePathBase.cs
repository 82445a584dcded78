/*
 * Asks the user, through a folder browser, for the game folder until the chosen folder holds the
 * given verification file or the dialog is cancelled.
 */
using System.IO;
using System.Windows.Forms;

namespace Zenvodor.FC
{
	/// <summary>
	/// Base class for GamePath
	/// </summary>
	public static class GamePathBase
	{
		public static bool Confirm(ref string path, string game, string fileName)
		{
			while (!IsValid(path, fileName))
			{
				// On cancel, path keeps the last folder chosen even though it failed the check.
				if (!Browse(ref path, game))
					return false;
			}
			return true;
		}

		public static bool Browse(ref string path, string game)
		{
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.Description = string.Format(Zenvodor.FC.Properties.Resources.GamePathBrowse, game);
				fbd.ShowNewFolderButton = false;
				// Opens the dialog at the current path when one is known.
				if (!string.IsNullOrEmpty(path))
					fbd.SelectedPath = path;

				if (fbd.ShowDialog() == DialogResult.OK)
				{
					path = fbd.SelectedPath;
					return true;
				}

				return false;
			}
		}

		public static bool IsValid(string path, string fileName)
		{
			if (string.IsNullOrEmpty(path))
				return false;
			return File.Exists(Path.Combine(path, fileName));
		}
	}
}
