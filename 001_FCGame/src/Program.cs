/*
 * Starts the program: logging, visual styles and the settings file are set up, then the game modes
 * found beside the executable are handed with the settings to MainForm, which runs until it is
 * closed. Modes are found by loading each FCGame.*.dll in the base folder and creating each
 * exported concrete class that implements IGameMode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Zenvodor.Utilities;

namespace FCGame
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Log.Start("FCGame.log");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Exceptions on the UI thread are logged by their message instead of being shown in
            // the default error dialog.
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { Log.Error(e.Exception.Message); };

            IniDocument settings = new IniDocument("FCGame.ini");
            // The file is read only if it exists at the path resolved against the settings'
            // location.
            if (File.Exists(Zenvodor.Utilities.Path.GetFullPath(settings.FileName, settings.Location)))
            {
                settings.Read();
            }
            Application.Run(new MainForm(FindGameModes(AppDomain.CurrentDomain.BaseDirectory), settings));
        }

        /// <summary>
        /// Creates every public class implementing <see cref="IGameMode"/> in the FCGame.*.dll
        /// files of the folder.
        /// </summary>
        public static List<IGameMode> FindGameModes(string folder)
        {
            List<IGameMode> modes = new List<IGameMode>();
            foreach (string file in Directory.GetFiles(folder, "FCGame.*.dll"))
            {
                // A file that fails to load, or a class that cannot be created, is logged and the
                // rest of that file skipped; modes already created from it stay in the list.
                try
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(IGameMode).IsAssignableFrom(type))
                        {
                            modes.Add((IGameMode)Activator.CreateInstance(type));
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Could not load the game mode {0}: {1}", System.IO.Path.GetFileName(file), e.Message);
                }
            }
            return modes;
        }
    }
}
