namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Locates the installation path of the game.
	/// </summary>
	public static class GamePath
	{
		public static bool Confirm(ref string path)
		{
			// Keeps asking until the folder holds the game's verify file, or until the user
			// cancels.
			return GamePathBase.Confirm(ref path, Game.Name, Game.VerifyFile);
		}

		public static bool Browse(ref string path)
		{
			return GamePathBase.Browse(ref path, Game.Name);
		}

		public static bool IsValid(string path)
		{
			// Checks only for the game's verify file inside the path.
			return GamePathBase.IsValid(path, Game.VerifyFile);
		}
	}
}
