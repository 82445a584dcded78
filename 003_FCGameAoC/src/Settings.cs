/*
 * Stores the game folder in the IniSection passed to Init, which must run before GamePath is used
 * and registers a default for that key.
 */
using Zenvodor.Utilities;

namespace FCGame.AoC
{
    public class Settings
    {
        #region Private Fields

        private IniSection mGroup;

        #endregion

        #region Properties

        public string GamePath
        {
            get { return mGroup["GamePath"]; }
            set { mGroup["GamePath"] = value; }
        }

        #endregion

        public void Init(IniSection group)
        {
            mGroup = group;
            mGroup.SetDefault("GamePath", "");
        }
    }
}
