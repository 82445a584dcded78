using System.IO;
using System.Windows.Forms;

namespace Zenvodor.AO
{
    /// <summary>
    /// Utility methods for Anarchy paths and configuration files.
    /// </summary>
    public static class GamePath
    {
        /// <summary>
        /// Asks the user for a valid game path.
        /// </summary>
        /// <param name="path">The game path.</param>
        /// <returns>false is the user aborted.</returns>
        public static bool Confirm(ref string path)
        {
            // Validate the game-path.
            while (!IsValid(path))
            {
                // Let the user choose a new path.
                if (!Browse(ref path))
                    return false;
            }
            // We have a valid path now.
            return true;
        }

        /// <summary>
        /// Opens a <see cref="FolderBrowserDialog"/>.
        /// </summary>
        /// <param name="path">The game path.</param>
        public static bool Browse(ref string path)
        {
            // Open a browser dialog.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select the folder where Anarchy Online is installed:";
            dialog.ShowNewFolderButton = false;
            // The current path is preselected so the user starts from it.
            if (!string.IsNullOrEmpty(path))
                dialog.SelectedPath = path;
            // The dialog is disposed on both outcomes. path is only overwritten when the user
            // confirms with OK.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                path = dialog.SelectedPath;
                dialog.Dispose();
                return true;
            }
            // Nothing to return.
            dialog.Dispose();
            return false;
        }

        /// <summary>
        /// Validates the game path.
        /// </summary>
        /// <param name="path">The path to validate.</param>
        /// <returns><c>true</c> if the path is valid.</returns>
        public static bool IsValid(string path)
        {
            // The only check is that the folder contains version.id.
            if (string.IsNullOrEmpty(path))
                return false;

            // Check for AO specific file.
            return System.IO.File.Exists(Path.Combine(path, "version.id"));
        }
    }  // GamePath
}  // Zenvodor.AO
