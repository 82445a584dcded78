using System.Windows.Forms;

using Zenvodor.Utilities;

namespace Zenvodor.FC.TSW
{
/// <summary>The Secret World (TSW) game specific functions.</summary>
public static class GamePath
{
	/// <summary>When no game path is found ask the user for one.</summary>
	/// <param name="path">Could be null or incorrect, a valid value is put back.</param>
	public static bool Confirm(ref string path)
	{
		// Checks for the game's verify file and asks the user for a folder when the check fails;
		// the valid path is written back into path.
		return GamePathBase.Confirm(ref path, Game.Name, Game.VerifyFile);
	}

	/// <summary>Browse for a game path.</summary>
	/// <param name="path">Could be null or incorrect, a valid value is put back.</param>
	public static bool Browse(ref string path)
	{
		return GamePathBase.Browse(ref path, Game.Name);
	}

	/// <summary>Tests whether a given game path is valid.</summary>
	/// <param name="path">The path to test for validity.</param>
	public static bool IsValid(string path)
	{
		return GamePathBase.IsValid(path, Game.VerifyFile);
	}
}
}
