using System.Resources;
using Zenvodor.FC;
using Zenvodor.Utilities;

namespace FCGame
{
    /// <summary>
    /// A game whose text colours the program edits. The program creates every public class that
    /// implements this in the FCGame.*.dll files beside FCGame.exe.
    /// </summary>
    public interface IGameMode
    {
        string Name { get; }
        string GameID { get; }
        string Path { get; }
        bool SupportsGuiChange { get; }
        bool SupportsSplitColors { get; }
        string[] AvailableGuis { get; }
        string CurrentGui { get; set; }
        XmlFile XmlFile { get; }
        TextColors Colors { get; }
        IColorCategories Categories { get; }
        /// <summary>
        /// Holds BasicHelp and AdvancedHelp (texts), Icon and IconLarge (images).
        /// </summary>
        ResourceManager Resources { get; }

        /// <summary>
        /// Confirms the game folder and loads the colours; settings is the group named by GameID.
        /// </summary>
        bool Initialize(IniSection settings);
        bool WritePrefs();
        void Cleanup();
        bool Browse();
        bool CreateGui(string name);
    }
}
