namespace Zenvodor.FC.AoC
{
/// <summary>Age of Conan (AoC) game specific functions.</summary>
public static class GamePath
{
	/// <summary>When no game path is found ask the user for one.</summary>
	/// <param name="path">Could be null or incorrect, a valid value is put back.</param>
	public static bool Confirm(ref string path)
	{
		return GamePathBase.Confirm(ref path, Game.Name, Game.VerifyFile);
	}

	/// <summary>Browse for a game path.</summary>
	/// <param name="path">Could be null or incorrect, a valid value is put back.</param>
	public static bool Browse(ref string path)
	{
		return GamePathBase.Browse(ref path, Game.Name);
	}
}
}
