/*
 * Lets the user pick a game mode, read its help and edit its text colours, and passes each user
 * action to the chosen IGameMode. Choosing a game closes the previous mode, initializes the new
 * one with its settings group, then rebuilds the whole view from it, including one tab of colour
 * swatches per category. mMode is the shared state: it is null whenever no mode is open, and
 * ShowGame enables or hides controls to match. Swatch clicks change the mode's TextColors in
 * memory; only Save writes them to the mode's XML file, and closing the form writes the settings
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenvodor.Utilities;

namespace FCGame
{
    /// <summary>
    /// The main window: the list of game modes, the chosen mode's help, images, GUIs and one tab
    /// of colour groups per category.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Settings file shared by all modes; each mode receives the group named by its GameID, and
        /// the whole file is written when the form closes.
        /// </summary>
        private IniDocument mSettings;
        /// <summary>
        /// The open mode, or null when none is chosen or its Initialize failed; ShowGame disables
        /// or hides the buttons that call into it while it is null.
        /// </summary>
        private IGameMode mMode;
        /// <summary>
        /// Set while FillGuis refills the GUI list, so the selection changes that refill causes do
        /// not reach SelectGui and reload the colours.
        /// </summary>
        private bool mFilling;

        private ComboBox mGames = new ComboBox { Name = "games", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private PictureBox mIcon = new PictureBox { Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.Zoom };
        private Button mBrowse = new Button { Name = "browse", Text = "Game folder...", AutoSize = true, Enabled = false };
        private Label mPath = new Label { Name = "path", AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private FlowLayoutPanel mGuiPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Visible = false };
        private ComboBox mGuis = new ComboBox { Name = "guis", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private TextBox mNewGui = new TextBox { Name = "newGui", Width = 120 };
        private PictureBox mIconLarge = new PictureBox { Dock = DockStyle.Left, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };
        private TextBox mHelp = new TextBox { Name = "help", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private TabControl mTabs = new TabControl { Name = "tabs", Dock = DockStyle.Fill };
        private Button mSave = new Button { Name = "save", Text = "Save", AutoSize = true, Enabled = false };
        private ToolTip mToolTip = new ToolTip();

        public MainForm(List<IGameMode> modes, IniDocument settings)
        {
            mSettings = settings;
            Text = "FCGame";
            Size = new Size(640, 560);

            Button newGui = new Button { Name = "createGui", Text = "New GUI", AutoSize = true };
            Button usePrefs = new Button { Name = "writePrefs", Text = "Use in game", AutoSize = true };
            mGuiPanel.Controls.AddRange(new Control[] { new Label { Text = "GUI:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, mGuis, mNewGui, newGui, usePrefs });

            FlowLayoutPanel header = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            header.Controls.AddRange(new Control[] { new Label { Text = "Game:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, mGames, mIcon, mBrowse, mPath });

            Panel help = new Panel { Dock = DockStyle.Top, Height = 80 };
            help.Controls.Add(mHelp);
            help.Controls.Add(mIconLarge);

            FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            footer.Controls.Add(mSave);

            // The control added last docks first, so the header ends up on top.
            Controls.AddRange(new Control[] { mTabs, footer, help, mGuiPanel, header });

            mGames.Items.AddRange(modes.ToArray());
            mGames.SelectedIndexChanged += delegate { SelectGame((IGameMode)mGames.SelectedItem); };
            mBrowse.Click += delegate { BrowseGame(); };
            mGuis.SelectedIndexChanged += delegate { SelectGui(); };
            // The typed name is trimmed, so a name of only spaces reaches CreateGui as empty and
            // is ignored.
            newGui.Click += delegate { CreateGui(mNewGui.Text.Trim()); };
            usePrefs.Click += delegate
            {
                // A false result is only reported as a warning; nothing in the form changes.
                if (!mMode.WritePrefs())
                {
                    Log.Warning("The GUI could not be made the game's: Prefs.xml has no GUIName.");
                }
            };
            // Writes to the mode's XML file name; until this runs, swatch changes live only in the
            // mode's TextColors.
            mSave.Click += delegate { mMode.Colors.Save(mMode.XmlFile.FileName); };
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The mode is cleaned up and disposed before the settings file is written.
            CloseGame();
            mSettings.Write();
            base.OnFormClosed(e);
        }

        private void SelectGame(IGameMode mode)
        {
            // The previous mode is cleaned up and disposed before initializing, even when the same
            // mode is chosen again, as BrowseGame does.
            CloseGame();
            mMode = mode;
            // The group keyed by this mode's GameID is what Initialize uses to confirm the folder
            // and load the colours.
            if (!mMode.Initialize(mSettings.Groups[mMode.GameID]))
            {
                // A mode that failed to initialize is closed again, so mMode is null and ShowGame
                // clears the view; the game stays selected in the list, so Browse can still reach
                // it.
                CloseGame();
                Log.Warning("{0} could not be read from the folder \"{1}\".", mode.Name, mode.Path);
            }
            ShowGame();
        }

        private void CloseGame()
        {
            if (mMode != null)
            {
                mMode.Cleanup();
                IDisposable disposable = mMode as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                mMode = null;
            }
        }

        private void BrowseGame()
        {
            // After a failed Initialize mMode is null, so the mode still selected in the list is
            // used; a successful Browse reopens it through SelectGame.
            IGameMode mode = mMode ?? (IGameMode)mGames.SelectedItem;
            if (mode != null && mode.Browse())
            {
                SelectGame(mode);
            }
        }

        private void ShowGame()
        {
            // Browse follows the list selection rather than mMode, so a game that failed to open
            // can still be pointed at another folder.
            mBrowse.Enabled = mGames.SelectedItem != null;
            mSave.Enabled = mMode != null;
            mGuiPanel.Visible = mMode != null && mMode.SupportsGuiChange;
            mPath.Text = mMode != null ? mMode.Path : "";
            // BasicHelp and AdvancedHelp are joined with a blank line between them.
            mHelp.Text = mMode != null ? mMode.Resources.GetString("BasicHelp") + Environment.NewLine + Environment.NewLine + mMode.Resources.GetString("AdvancedHelp") : "";
            mIcon.Image = mMode != null ? (Image)mMode.Resources.GetObject("Icon") : null;
            mIconLarge.Image = mMode != null ? (Image)mMode.Resources.GetObject("IconLarge") : null;
            // The GUI list is filled only when the panel is shown, so AvailableGuis is read only
            // from modes that support GUI changes.
            if (mGuiPanel.Visible)
            {
                FillGuis();
            }
            ShowColors();
        }

        private void FillGuis()
        {
            mFilling = true;
            mGuis.Items.Clear();
            // A null AvailableGuis is shown as an empty list.
            mGuis.Items.AddRange(mMode.AvailableGuis ?? new string[0]);
            mGuis.SelectedItem = mMode.CurrentGui;
            mFilling = false;
        }

        private void SelectGui()
        {
            if (!mFilling)
            {
                // The mode reloads its colours for the chosen GUI.
                mMode.CurrentGui = (string)mGuis.SelectedItem;
                ShowColors();
            }
        }

        private void CreateGui(string name)
        {
            // An empty name does nothing; spaces were already trimmed by the caller.
            if (name.Length == 0)
            {
                return;
            }
            if (mMode.CreateGui(name))
            {
                // After the refill the new name is selected with mFilling off, so SelectGui runs,
                // makes it the mode's CurrentGui and rebuilds the colour tabs, provided the
                // selection actually changes.
                FillGuis();
                mGuis.SelectedItem = name;
            }
            else
            {
                Log.Warning("The GUI \"{0}\" could not be created.", name);
            }
        }

        private void ShowColors()
        {
            // Every rebuild clears all tabs first, so with no mode the tab control is left empty.
            mTabs.TabPages.Clear();
            if (mMode == null)
            {
                return;
            }
            foreach (Category category in mMode.Categories.Items)
            {
                // Two columns: each group adds its label and then its swatches, so each group
                // fills one row.
                TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2 };
                foreach (ColorGroup group in category.Items)
                {
                    Label label = new Label { Text = group.Label, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
                    mToolTip.SetToolTip(label, group.Description);
                    FlowLayoutPanel swatches = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
                    // With split colours each name gets its own swatch; otherwise one swatch sets
                    // all the group's names together. For names {"A","B"} that is two swatches
                    // tagged {"A"} and {"B"}, or one tagged {"A","B"}.
                    if (mMode.SupportsSplitColors)
                    {
                        foreach (string name in group.Names)
                        {
                            swatches.Controls.Add(CreateSwatch(new string[] { name }));
                        }
                    }
                    else
                    {
                        swatches.Controls.Add(CreateSwatch(group.Names));
                    }
                    table.Controls.Add(label);
                    table.Controls.Add(swatches);
                }
                TabPage page = new TabPage(category.Name);
                page.Controls.Add(table);
                mTabs.TabPages.Add(page);
            }
        }

        /// <summary>
        /// A button showing the colour of the names, which a click on it changes.
        /// </summary>
        private Button CreateSwatch(string[] names)
        {
            // Starts disabled and is enabled only if at least one of the names exists in the
            // mode's colours; the Tag keeps the names for SetColor.
            Button swatch = new Button { Size = new Size(60, 22), FlatStyle = FlatStyle.Flat, Tag = names, Enabled = false };
            mToolTip.SetToolTip(swatch, string.Join(", ", names));
            foreach (string name in names)
            {
                TextColor color = mMode.Colors[name];
                // The first name found gives the swatch its colour; later names do not change it,
                // even if their colours differ.
                if (color != null && !swatch.Enabled)
                {
                    swatch.BackColor = color.Color;
                    swatch.Enabled = true;
                }
            }
            swatch.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog { Color = swatch.BackColor, FullOpen = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        SetColor(swatch, dialog.Color);
                    }
                }
            };
            return swatch;
        }

        private void SetColor(Button swatch, Color color)
        {
            // Names missing from the mode's colours are skipped, so only existing TextColor
            // entries change; the swatch shows the new colour in any case.
            foreach (string name in (string[])swatch.Tag)
            {
                TextColor textColor = mMode.Colors[name];
                if (textColor != null)
                {
                    textColor.Color = color;
                }
            }
            swatch.BackColor = color;
        }
    }
}
