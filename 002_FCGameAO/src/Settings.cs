/*
 * Wraps an IniSection. Init must run first, storing the section and giving GamePath an empty
 * default.
 */
using Zenvodor.Utilities;


namespace FCGame.AO
{
	public class Settings
	{
		IniSection mGroup;

		public string GamePath
		{
			get { return mGroup["GamePath"]; }
			set { mGroup["GamePath"] = value; }
		}

		public void Init(IniSection group)
		{
			mGroup = group;
			mGroup.SetDefault("GamePath", "");
		}
	}
}
