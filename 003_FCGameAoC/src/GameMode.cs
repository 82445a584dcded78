/*
 * Connects Age of Conan to the color editor through IGameMode. It keeps the game folder in
 * Settings, builds the color category table and loads the game's text color file into TextColors.
 * Initialize must run first, because it creates the mGui and mCategories that XmlFile, Categories
 * and Cleanup read. When the user's color file exists but its revision tag differs from the
 * default file's, the user's colors are carried into a fresh copy of the default file before
 * loading.
 */
using System;
using System.IO;
using FCGame;
using Zenvodor.FC;
using Zenvodor.FC.AoC;
using Zenvodor.Utilities;
using ResourceManager = System.Resources.ResourceManager;

namespace FCGame.AoC
{
    public class GameMode : IGameMode, IDisposable
    {
        private Settings mSettings = new Settings();
        private Gui mGui;
        private TextColors mColors = new TextColors();
        private ColorCategories mCategories;

        public string Name
        {
            get { return "Age of Conan"; }
        }

        public string GameID
        {
            get { return "AoC"; }
        }

        public string Path
        {
            get { return mSettings.GamePath; }
        }

        public XmlFile XmlFile
        {
            get { return mGui.TextColors; }
        }

        public TextColors Colors
        {
            get { return mColors; }
        }

        public IColorCategories Categories
        {
            get { return mCategories; }
        }

        public ResourceManager Resources
        {
            get { return Properties.Resources.ResourceManager; }
        }

        public bool Initialize(IniSection settings)
        {
            mSettings.Init(settings);
            mCategories = new ColorCategories();

            string path = mSettings.GamePath;
            // Returns false, leaving mGui unset, when the path is not confirmed. The confirm call
            // may change the path through ref, and the path is stored only after confirmation.
            if (!GamePath.Confirm(ref path))
                return false;
            mSettings.GamePath = path;

            mGui = new Gui(path);
            if (!mGui.TextColors.Exists)
                InitDefaults(path);
            else
            {
                Gui defGui = Gui.Default(path);
                int newRev = ReadRevision(defGui.TextColors.FileName);
                // Initialize fails if the default file has no readable revision. An old revision
                // of -1 is allowed: it simply differs, which forces the migration below.
                if (newRev == -1)
                    return false;
                int oldRev = ReadRevision(mGui.TextColors.FileName);

                if (oldRev != newRev)
                {
                    TextColors oldColors = new TextColors();
                    TextColors newColors = new TextColors();
                    oldColors.Load(XmlFile);
                    newColors.Load(defGui.TextColors);
                    // Copies each color the old file holds onto the entry of the same name in the
                    // fresh default set, then writes the result over the user's file. New entries
                    // keep their default colors, and known ones keep the user's choice.
                    for (int i = 0; i < oldColors.Count; ++i)
                        newColors[oldColors[i].Name].Color = oldColors[i].Color;
                    newColors.Save(XmlFile.FileName);
                }
            }

            // mColors is given the default file's name before it loads the user's colors from
            // XmlFile.
            mColors.DefaultFileName = Gui.Default(path).TextColors.FileName;
            mColors.Load(XmlFile);

            return true;
        }

        /// <summary>
        /// Returns the number in a "$Change: N $" tag, or -1 if the file is missing or has no tag
        /// with a number (an unexpanded "$Change$").
        /// Example: "$Change: 123 $" gives Substring(8, 4) = " 123", which trims to 123.
        /// </summary>
        private int ReadRevision(string fileName)
        {
            if (!File.Exists(fileName))
                return -1;
            System.Text.RegularExpressions.Regex rx;
            rx = new System.Text.RegularExpressions.Regex(@"\$Change(: [0-9]+ )?\$");
            // Only the first 200 characters are read, so a tag beyond them gives -1. A shorter
            // file leaves the rest of the buffer as null characters.
            using (StreamReader file = File.OpenText(fileName))
            {
                char[] buffer = new char[200];
                file.Read(buffer, 0, buffer.Length);
                string txt = new string(buffer);
                System.Text.RegularExpressions.Match m = rx.Match(txt);
                if (m.Success && m.Groups[1].Success)
                {
                    return Convert.ToInt32(
                        m.Value.Substring(8, m.Value.Length - 10).Trim()
                    );
                }
            }
            return -1;
        }

        private void InitDefaults(string path)
        {
            Gui defGui = Gui.Default(path);
            // The user's file name is saved and restored around Load, so the object holds the
            // default content but still points at the user's file.
            string fileName = mGui.TextColors.FileName;
            mGui.TextColors.Load(defGui.TextColors.FileName);
            mGui.TextColors.FileName = fileName;
        }

        public void Cleanup()
        {
            // After this, Categories returns null until Initialize runs again.
            mCategories.Items.Clear();
            mCategories = null;
        }

        public void Dispose()
        {
            mGui = null;
        }

        public bool Browse()
        {
            string path = mSettings.GamePath;
            // Only the stored setting changes; mGui and mColors keep the path from the last
            // Initialize.
            if (!GamePath.Browse(ref path))
                return false;
            mSettings.GamePath = path;
            return true;
        }

        public override string ToString()
        {
            return Name;
        }

        #region unsupported stuff

        public bool SupportsGuiChange
        {
            get { return false; }
        }

        public string[] AvailableGuis
        {
            get { throw new NotSupportedException(); }
        }

        public string CurrentGui
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool SupportsSplitColors
        {
            get { return true; }
        }

        public bool WritePrefs()
        {
            throw new NotSupportedException();
        }

        public bool CreateGui(string name)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
