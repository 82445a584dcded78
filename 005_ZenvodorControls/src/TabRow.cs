/*
 * Implements a Windows Forms control that draws a row of selectable tabs with no attached pages.
 * It lays the tabs out along one edge and scrolls them with arrow buttons when they do not all
 * fit. Tabs live in a BindingList-based collection, and every list change reaches OnTabsChanged,
 * which adjusts the selection and the visible window and calls ResizeTabs; this includes each Text
 * or State change that BindingList relays from a Tab's PropertyChanged. ResizeTabs assigns Bounds
 * from firstTab onward and records in lastTab where the row overflowed, and mouse handling and
 * painting use only that half-open range. Mouse moves update hot-tracking and arrow hover, and
 * clicks either scroll the window by one tab or select a tab and raise TabSelected. OnPaint draws
 * ordinary tabs first, then the hot tab, then the selected one on top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;

namespace Zenvodor.Controls
{
    /// <summary>
    /// Control that shows only the tab strip; callers react to TabSelected and show their own
    /// content for the chosen tab.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TabControl))]
    [DefaultProperty("ItemSize")]
    [Description("Provides a row of tabs, just like TabControl but without any directly linked content.")]
    [DefaultEvent("TabSelected")]
    [Designer(typeof(Zenvodor.Controls.Design.TabRowDesigner), typeof(IDesigner))]

    public class TabRow : Control
    {
        #region Tab & TabCollection

        /// <summary>
        /// One tab: its text, layout rectangle, visual state and a caller-owned Tag. Equals,
        /// GetHashCode and the == and != operators all compare only Text, so two separate Tab
        /// objects with the same text count as equal in the collection's IndexOf and Contains and
        /// in SelectTab.
        /// </summary>
        [ToolboxItem(false)]
        [DesignTimeVisible(false)]
        [DefaultProperty("Text")]
        [TypeConverter(typeof(TabConverter))]
        public class Tab : Component, IEquatable<Tab>, System.ComponentModel.INotifyPropertyChanged
        {
            #region Variables

            /// <summary>
            /// Starts empty rather than null so Equals and GetHashCode work on a tab made with the
            /// parameterless constructor.
            /// </summary>
            private string text = String.Empty;
            private Rectangle bounds = Rectangle.Empty;
            /// <summary>
            /// Set by TabRow to Selected, Hot or Normal; tabs already in the Disabled state are
            /// skipped by both selection and hot-tracking.
            /// </summary>
            private TabState state;
            private object tag;

            #endregion

            public Tab()
            { }

            public Tab(string text)
            {
                this.text = text;
            }

            #region Properties

            [Description("The text displayed on this Tab")]
            [Category("Appearance")]
            public string Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    // Raises PropertyChanged only on a real change; inside a TabCollection that
                    // event becomes an ItemChanged list notification, which makes the owning
                    // TabRow lay out its tabs again.
                    if (this.text != value)
                    {
                        this.text = value;
                        this.OnPropertyChanged(new PropertyChangedEventArgs("Text"));
                    }
                }
            }

            /// <summary>
            /// Written by TabRow during selection and hot-tracking; each change notifies like Text
            /// does, so hot-tracking a new tab also triggers a relayout and repaint through the
            /// collection.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
            public TabState State
            {
                get
                {
                    return this.state;
                }
                set
                {
                    if (this.state != value)
                    {
                        this.state = value;
                        this.OnPropertyChanged(new PropertyChangedEventArgs("State"));
                    }
                }
            }

            /// <summary>
            /// Set by ResizeTabs and read for hit-testing and painting. It raises no
            /// PropertyChanged, so ResizeTabs can assign it without re-entering itself through the
            /// collection's ListChanged event.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
            public Rectangle Bounds
            {
                get
                {
                    return this.bounds;
                }
                set
                {
                    this.bounds = value;
                }
            }
            /// <summary>
            /// Left to callers; TabCollection.GetByTag finds a tab by this value.
            /// </summary>
            [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
            public object Tag
            {
                get
                {
                    return this.tag;
                }
                set
                {
                    this.tag = value;
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Falls back to the Component text when Text is null or empty, so designer lists still
            /// show something.
            /// </summary>
            public override string ToString()
            {
                if (String.IsNullOrEmpty(this.Text))
                    return base.ToString();
                else
                    return this.Text;
            }
            #endregion

            #region Events
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Invoked by the Text and State setters; a BindingList holding this tab subscribes
            /// here to turn the changes into ItemChanged notifications.
            /// </summary>
            protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, e);
            }
            #endregion

            #region IEquatable<Tab> Members

            /// <summary>
            /// Derived from Text to stay consistent with Equals, so the value changes whenever Text
            /// does.
            /// </summary>
            public override int GetHashCode()
            {
                return this.text.GetHashCode();
            }

            /// <summary>
            /// Uses ordinal String.Equals on the texts; references are not compared, so a different
            /// Tab with the same text is equal.
            /// </summary>
            public bool Equals(Tab other)
            {
                if (other == null)
                    return false;

                return this.text.Equals(other.text);
            }

            /// <summary>
            /// Null and objects that are not a Tab are never equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                Tab t = obj as Tab;
                return t != null && Equals(t);
            }

            /// <summary>
            /// Checks references first, so a tab compared with itself, or two nulls, is equal
            /// without calling Equals; a null on only one side is unequal. Otherwise it falls back
            /// to text comparison. SelectedTab and SelectTab rely on this operator.
            /// </summary>
            public static bool operator ==(Tab tab1, Tab tab2)
            {
                if (Object.ReferenceEquals(tab1, tab2))
                    return true;
                else if (Object.ReferenceEquals(tab1, null))
                    return false;
                else if (Object.ReferenceEquals(tab2, null))
                    return false;
                else
                    return tab1.Equals(tab2);
            }

            /// <summary>
            /// Exact negation of ==, written out with the same null checks.
            /// </summary>
            public static bool operator !=(Tab tab1, Tab tab2)
            {
                if (Object.ReferenceEquals(tab1, tab2))
                    return false;
                else if (Object.ReferenceEquals(tab1, null))
                    return true;
                else if (Object.ReferenceEquals(tab2, null))
                    return true;
                else
                    return !tab1.Equals(tab2);
            }
            #endregion
        }

        /// <summary>
        /// List of tabs that raises ListChanged for adds, removes, resets and item property
        /// changes, which TabRow listens to. The text-based helpers below match Text with ==, and
        /// the first tab with the given text wins.
        /// </summary>
        public class TabCollection : BindingList<Tab>
        {
            public TabCollection()
            { }

            #region Properties

            /// <summary>
            /// Returns the first tab whose Text equals the given string, or null when none does.
            /// </summary>
            public Tab this[string text]
            {
                get
                {
                    foreach (Tab tab in this)
                    {
                        if (tab.Text == text)
                            return tab;
                    }

                    return null;
                }
            }

            #endregion
            #region Methods
            public bool Contains(string text)
            {
                foreach (Tab tab in this)
                {
                    if (tab.Text == text)
                        return true;
                }

                return false;
            }

            /// <summary>
            /// Goes through the base Add, so the ItemAdded notification fires and TabRow selects
            /// the new tab.
            /// </summary>
            public Tab Add(string text)
            {
                Tab tab = new Tab(text);
                this.Add(tab);
                return tab;
            }

            /// <summary>
            /// Looks the tab up by text first; when no tab matches, null is passed to the base
            /// Remove.
            /// </summary>
            public void Remove(string text)
            {
                Tab tab = this[text];
                this.Remove(tab);
            }

            /// <summary>
            /// Tag is typed object, so == here is reference equality: a boxed number, or a string
            /// built separately, matches only the very same object.
            /// </summary>
            public Tab GetByTag(object tag)
            {
                foreach (Tab tab in this)
                {
                    if (tab.Tag == tag)
                        return tab;
                }

                return null;
            }

            #endregion
        }
        #endregion

        #region TabConverter
        /// <summary>
        /// Designer serialization support that tells the code generator to recreate a Tab through
        /// its parameterless constructor.
        /// </summary>
        internal class TabConverter : TypeConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
            {
                if (destType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destType);
            }

            /// <summary>
            /// isComplete is false, so the serializer emits the constructor call and then writes
            /// the tab's properties, such as Text, as separate assignments.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
            {
                // We only convert to an InstanceDescriptor
                if (destType == typeof(InstanceDescriptor))
                {
                    // Get the detault constructor
                    ConstructorInfo ctor = typeof(Tab).GetConstructor(Type.EmptyTypes);

                    // Create the InstanceDescriptor
                    return new InstanceDescriptor(ctor, null, false);
                }

                return base.ConvertTo(context, culture, value, destType);
            }
        }
        #endregion

        #region Variables

        /// <summary>
        /// When false, mouse moves skip the hot-tab logic and clicks hit-test the visible tabs
        /// directly.
        /// </summary>
        private bool hotTrack = true;

        /// <summary>
        /// Width is the tab length in Normal size mode, for both horizontal and vertical rows.
        /// Height is the tab thickness, the base for the arrow size and, with AutoSize, the
        /// control's thickness minus 2. A zero component is replaced by the measured text size.
        /// </summary>
        private Size itemSize = new Size(60,18);
        /// <summary>
        /// X is added on both the left and right of the measured text and Y on both top and bottom;
        /// with 9,2 a 40x14 text becomes 58x18.
        /// </summary>
        private Point padding = new Point(9, 2);
        private bool autoSize = true;

        private TabSizeMode sizeMode;
        private TabAlignment alignment;

        /// <summary>
        /// Cached arrow rectangles used for both hit-testing and drawing; Rectangle.Empty means not
        /// yet computed. ResizeTabs clears them, so the next read recomputes them from the current
        /// size and alignment.
        /// </summary>
        private Rectangle backArrowRectangle = Rectangle.Empty;
        private Rectangle forwardArrowRectangle = Rectangle.Empty;

        /// <summary>
        /// Created inline so the constructor can subscribe to its ListChanged before any tab is
        /// added.
        /// </summary>
        private TabCollection tabs = new TabCollection();
        /// <summary>
        /// Null when nothing is selected, for example when the collection is empty.
        /// </summary>
        private Tab selectedTab;
        /// <summary>
        /// Tab under the mouse as set by HotTab; never the selected tab or a disabled one.
        /// </summary>
        private Tab hotTab;

        /// <summary>
        /// The visible window is the half-open index range firstTab to lastTab. ResizeTabs lays out
        /// from firstTab and sets lastTab to the first tab that did not fit, or to Count when all
        /// fit. The back arrow is active while firstTab is above 0, and the forward arrow while
        /// lastTab is below Count.
        /// </summary>
        private int firstTab;
        private int lastTab;
        /// <summary>
        /// True while the mouse is over an active arrow; passed to the renderer to draw the hover
        /// look.
        /// </summary>
        private bool hoverBack;
        private bool hoverForward;
        #endregion

        public TabRow()
        {
            // Owner-drawn and double-buffered, with a repaint on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.FixedHeight | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.ResizeRedraw = true;
            // Without this subscription, adding or removing tabs would neither lay them out nor
            // change the selection.
            tabs.ListChanged += new ListChangedEventHandler(OnTabsChanged);
        }
        #region Properties

        [Description("Indicates whether hottracking is enabled.")]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool HotTrack
        {
            get
            {
                return hotTrack;
            }
            set
            {
                // Only stores the flag; it takes effect on the next mouse event.
                if (this.hotTrack != value)
                {
                    this.hotTrack = value;
                }

            }
        }

        [DefaultValue(typeof(Size), "60, 18")]
        [Category("Appearance")]
        [Description("Determins the width of fixed-width tabs, and the height of all tabs.")]
        public Size ItemSize
        {
            get
            {
                return this.itemSize;
            }
            set
            {
                // Any change to tab size lays out the visible window again, which may change
                // lastTab and make the arrows appear or disappear.
                if (this.itemSize != value)
                {
                    this.itemSize = value;
                    this.ResizeTabs();
                }
            }
        }

        [DefaultValue(typeof(Point), "9, 2")]
        [Description("Indicates how much extra space should be added around the text in the tab.")]
        [Category("Appearance")]
        public Point Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                if (this.padding != value)
                {
                    this.padding = value;
                    this.ResizeTabs();
                }
            }
        }

        /// <summary>
        /// In Fixed mode each tab gets an equal share of the control's length instead of
        /// ItemSize.Width.
        /// </summary>
        [DefaultValue(TabSizeMode.Normal)]
        [Description("Indicates how Tabs are sized.")]
        [Category("Appearance")]
        public TabSizeMode SizeMode
        {
            get
            {
                return this.sizeMode;
            }
            set
            {
                if (this.sizeMode != value)
                {
                    this.sizeMode = value;
                    this.ResizeTabs();
                }
            }
        }

        [DefaultValue(TabAlignment.Top)]
        [Description("Indicates the position (and orientation) of the Tabs.")]
        [Category("Appearance")]
        public TabAlignment Alignment
        {
            get
            {
                return this.alignment;
            }
            set
            {
                if (this.alignment != value)
                {
                    this.alignment = value;
                    // Swap width and height so the long side follows the new orientation; a 200x20
                    // strip switched to Left becomes 20x200.
                    switch (alignment)
                    {
                        case TabAlignment.Top:
                        case TabAlignment.Bottom:
                            if (Width < Height)
                            {
                                int temp = Width;
                                Width = Height;
                                Height = temp;
                            }
                            break;
                        default:
                            if (Width > Height)
                            {
                                int temp = Width;
                                Width = Height;
                                Height = temp;
                            }
                            break;
                    }

                    // With AutoSize the thickness is then snapped to FitSize while the long side
                    // is kept; an ItemSize height of 18 gives 20. The layout is redone afterwards
                    // because the direction changed.
                    if (this.autoSize)
                    {
                        Size = this.FitSize;
                    }

                    this.ResizeTabs();
                }
            }
        }


        /// <summary>
        /// Backed by its own field instead of the base property. Turning it on immediately snaps
        /// the control's thickness to FitSize; turning it off leaves the size as it is.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }
            set
            {
                if (this.autoSize != value)
                {
                    this.autoSize = value;
                    if (this.autoSize)
                    {
                        this.Size = this.FitSize;
                    }
                }
            }
        }

        /// <summary>
        /// Hides Control.Size. Assignments through this property keep only the long side of the
        /// requested size and always take the thickness from FitSize, whether or not AutoSize is
        /// on. Setting Size, Width or Height through the base type bypasses it.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                switch (this.alignment)
                {
                    case TabAlignment.Top:
                    case TabAlignment.Bottom:
                        Width = value.Width;
                        Height = this.FitSize.Height;
                        break;
                    default:
                        Width = this.FitSize.Width;
                        Height = value.Height;
                        break;
                }
            }
        }

        /// <summary>
        /// Size that fits the tab strip: the current client length along the row, and
        /// ItemSize.Height plus 2 across it, so 18 gives 20. When ItemSize.Height is 0, the current
        /// client thickness is kept.
        /// </summary>
        private Size FitSize
        {
            get
            {
                Size size;
                switch (alignment)
                {
                    case TabAlignment.Top:
                    case TabAlignment.Bottom:
                        size = new Size(ClientSize.Width, this.itemSize.Height + 2);
                        if (this.itemSize.Height == 0)
                            size.Height = ClientSize.Height;
                        break;
                    default:
                        size = new Size(this.itemSize.Height + 2, ClientSize.Height);
                        if (this.itemSize.Height == 0)
                            size.Width = ClientSize.Width;
                        break;
                }
                return size;
            }
        }


        /// <summary>
        /// Content visibility makes the designer serialize the tabs themselves, through
        /// TabConverter, rather than assigning the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [Description("The Tabs in the TabRow")]
        public TabCollection Tabs
        {
            get
            {
                return this.tabs;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Tab SelectedTab
        {
            get
            {
                return this.selectedTab;
            }
            // Compared with Tab's text-based !=, so assigning a different tab with the same text
            // does nothing. Unlike a direct call to SelectTab, this path raises TabSelected.
            set
            {
                if (this.selectedTab != value)
                {
                    this.SelectTab(value);
                    this.OnTabSelected();
                }
            }
        }

        /// <summary>
        /// Computed lazily from GetArrowRect(true), the back arrow, which sits one arrow further
        /// from the end of the row than the forward arrow.
        /// </summary>
        private Rectangle BackArrowRectangle
        {
            get
            {
                if (this.backArrowRectangle == Rectangle.Empty)
                {
                    this.backArrowRectangle = GetArrowRect(true);
                }

                return this.backArrowRectangle;
            }
        }

        private Rectangle ForwardArrowRectangle
        {
            get
            {
                if (this.forwardArrowRectangle == Rectangle.Empty)
                {
                    this.forwardArrowRectangle = GetArrowRect(false);
                }
                return this.forwardArrowRectangle;

            }
        }

        #endregion

        #region Events

        [Description("Occurs when a tab is selected.")]
        [Category("Behavior")]
        public event EventHandler TabSelected;

        #endregion

        /// <summary>
        /// Places the two scroll arrows at the far end of the row. The arrow edge is
        /// ItemSize.Height plus 1, or the measured height of a bar character when that height is 0.
        /// Horizontal rows get half-width, full-height arrows; vertical rows get full-width,
        /// half-height ones. With offset true the arrow moves one arrow length toward the start.
        /// Top, height 18, 200 wide: arrow 9x19, forward at (191,1), back at (182,1).
        /// </summary>
        private Rectangle GetArrowRect(bool offset)
        {
            int size = itemSize.Height;
            if (size == 0)
                size = this.GetTextSize("|").Height;

            size++;

            Size arrow;
            Point point;
            switch (this.alignment)
            {
                // Left and Right stack the arrows at the bottom, Left 1 pixel in from the left
                // edge and Right 1 pixel in from the right edge.
                case TabAlignment.Left:
                    arrow = new Size(size, size / 2);
                    point = new Point(1, ClientSize.Height - arrow.Height);
                    if (offset)
                        point.Y -= arrow.Height;
                    break;
                case TabAlignment.Right:
                    arrow = new Size(size, size / 2);
                    point = new Point(ClientSize.Width - arrow.Width - 1, ClientSize.Height - arrow.Height);
                    if (offset)
                        point.Y -= arrow.Height;
                    break;
                case TabAlignment.Top:
                    arrow = new Size(size / 2, size);
                    point = new Point(ClientSize.Width - arrow.Width, 1);
                    if (offset)
                        point.X -= arrow.Width;
                    break;
                // Bottom, laid out like Top but 1 pixel above the bottom edge.
                default:
                    arrow = new Size(size / 2, size);
                    point = new Point(ClientSize.Width - arrow.Width, ClientSize.Height - arrow.Height - 1);
                    if (offset)
                        point.X -= arrow.Width;
                    break;
            }

            return new Rectangle(point, arrow);
        }

        /// <summary>
        /// Docking to an edge moves the tabs to that edge; Fill and None leave Alignment unchanged.
        /// </summary>
        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);

            switch (Dock)
            {
                case DockStyle.Top: this.Alignment = TabAlignment.Top; break;
                case DockStyle.Bottom: this.Alignment = TabAlignment.Bottom; break;
                case DockStyle.Left: this.Alignment = TabAlignment.Left; break;
                case DockStyle.Right: this.Alignment = TabAlignment.Right; break;
            }
        }

        /// <summary>
        /// Raises TabSelected; the SelectedTab setter calls it after changing the selection.
        /// </summary>
        internal void OnTabSelected()
        {
            if (this.TabSelected != null)
                this.TabSelected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the selection and the visible window consistent with the collection after each
        /// list change, then lays the tabs out again in every case, including item property
        /// changes.
        /// </summary>
        private void OnTabsChanged(object sender, ListChangedEventArgs e)
        {

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        // A newly added tab is selected at once, which may already slide the
                        // window. The checks below then pull firstTab back to a new index in front
                        // of the window, or push it forward when the index is at or past lastTab.
                        this.SelectTab(tabs[e.NewIndex]);

                        if (e.NewIndex < firstTab)
                            firstTab = e.NewIndex;
                        if (e.NewIndex >= lastTab)
                            firstTab += (e.NewIndex - lastTab) + 1;

                        break;
                    }

                case ListChangedType.ItemDeleted:
                    {
                        // If no remaining tab equals the selected one by text, the last tab is
                        // selected, or nothing when the list is now empty.
                        if (!this.tabs.Contains(this.selectedTab))
                        {
                            if (this.tabs.Count > 0)
                                this.SelectTab(this.tabs[this.tabs.Count - 1]);
                            else
                                this.SelectTab(null);
                        }

                        // If the window reached past the shortened list, slide it back by one;
                        // ResizeTabs clamps a negative firstTab to 0 and recomputes lastTab.
                        if (lastTab > this.tabs.Count)
                        {
                            firstTab--;
                            lastTab = this.tabs.Count;
                        }

                        break;
                    }

                // A reset, such as after Clear, restarts the window at the first tab and selects
                // it.
                case ListChangedType.Reset:
                    {
                        firstTab = 0;
                        lastTab = this.tabs.Count;

                        if (this.tabs.Count > 0)
                            this.SelectTab(this.tabs[0]);
                        else
                            this.SelectTab(null);

                        break;
                    }
                case ListChangedType.ItemMoved:
                    {

                        break;
                    }

                // Text or State changes relayed by BindingList land here and only need the
                // relayout below.
                case ListChangedType.ItemChanged:
                    {

                        break;
                    }


            }

            this.ResizeTabs();
        }

        /// <summary>
        /// Marks the given tab Selected and every other enabled tab Normal, which also clears any
        /// hot state, and slides the window so the selected tab is visible. A disabled tab keeps
        /// its state, but selectedTab is still set to it. Passing null leaves no tab selected. It
        /// does not raise TabSelected.
        /// </summary>
        public void SelectTab(Tab selected)
        {
            // set all tab's to their proper state
            for (int i = 0; i < this.tabs.Count; i++)
            {
                Tab tab = this.tabs[i];
                if (tab.State == TabState.Disabled)
                    continue;

                if (selected == tab)
                {
                    tab.State = TabState.Selected;
                    // An index before firstTab becomes the first visible tab, and one at or past
                    // lastTab moves firstTab forward by the overshoot plus one. With tabs 0 to 2
                    // visible (lastTab 3), selecting tab 4 moves firstTab from 0 to 2, and
                    // ResizeTabs then recomputes lastTab.
                    if (i < this.firstTab)
                        this.firstTab = i;
                    if (i >= this.lastTab)
                        this.firstTab += (i - this.lastTab) + 1;
                }
                else
                {
                    tab.State = TabState.Normal;
                }
            }

            // Stored after the loop; ResizeTabs then lays out the possibly shifted window.
            this.selectedTab = selected;
            this.ResizeTabs();
        }

        /// <summary>
        /// Finds the visible tab under location and marks it Hot, and marks the other visible,
        /// enabled, non-selected tabs Normal. Point.Empty, passed by OnMouseLeave, clears all hot
        /// states; a real position of (0,0) is treated the same way. Tabs outside the window are
        /// not touched.
        /// </summary>
        private void HotTab(Point location)
        {
            this.hotTab = null;
            for (int t = this.firstTab; t < this.lastTab; t++)
            {
                Tab tab = this.tabs[t];
                if (tab.State == TabState.Selected ||
                    tab.State == TabState.Disabled)
                    continue;

                if (location != Point.Empty &&
                    tab.Bounds.Contains(location))
                {
                    tab.State = TabState.Hot;
                    this.hotTab = tab;
                }
                else
                {
                    tab.State = TabState.Normal;
                }
            }
        }

        /// <summary>
        /// Lays the tabs out one after another from firstTab, each starting where the previous
        /// one's width or height ended. It stops at the first tab whose far edge runs into the last
        /// tab-thickness of the control, which stays free for the arrows. That tab still gets
        /// Bounds but becomes lastTab and is not shown. Top, 200 wide, 60x18 tabs: tab 2 ends at
        /// 182, tab 3 at 242, so lastTab is 3.
        /// </summary>
        private void ResizeTabs()
        {
            //get the initial point to start drawing the tabs
            Point point = ClientRectangle.Location;

            // clear out our arrow buffers
            this.backArrowRectangle = Rectangle.Empty;
            this.forwardArrowRectangle = Rectangle.Empty;

            bool overflow = false;

            // Clamps a firstTab that the deletion handling pushed below zero.
            if (firstTab < 0)
                firstTab = 0;

            int t = firstTab;
            for (t = firstTab; t < this.tabs.Count; t++)
            {
                Tab tab = this.tabs[t];
                switch (this.alignment)
                {
                    case TabAlignment.Left:
                    case TabAlignment.Right:
                        tab.Bounds = GetTabRectVertical(point, tab.Text);
                        point.Offset(0, tab.Bounds.Height);
                        if (tab.Bounds.Bottom > ClientSize.Height - tab.Bounds.Width)
                            overflow = true;

                        break;

                    default:
                        tab.Bounds = GetTabRectHorizontal(point, tab.Text);
                        point.Offset(tab.Bounds.Width, 0);
                        if (tab.Bounds.Right > ClientSize.Width - tab.Bounds.Height)
                            overflow = true;
                        break;
                }
                if (overflow)
                    break;
            }

            // When no tab overflows, the loop ends with t equal to Count, so every tab from
            // firstTab on is visible.
            this.lastTab = t;
            this.Invalidate();
        }

        /// <summary>
        /// Builds one tab's rectangle for Top and Bottom rows. Fixed mode divides the client width
        /// less 3 evenly by the tab count with integer division, so 200 wide with 4 tabs gives 49.
        /// Otherwise ItemSize is used, and any zero dimension is replaced by the padded text size.
        /// The rectangle starts 2 pixels right of location; Top rows are pinned to the bottom of
        /// the client area and Bottom rows to y 0.
        /// </summary>
        private Rectangle GetTabRectHorizontal(Point location, string text)
        {
            Size size;
            Rectangle rect;

            if (this.sizeMode == TabSizeMode.Fixed)
                size = new Size((ClientSize.Width - 3) / this.tabs.Count, this.itemSize.Height);
            else
                size = this.itemSize;

            rect = new Rectangle(location, size);

            if (rect.Width == 0 || rect.Height == 0)
            {
                Size textSize = GetTextSize(text);

                if (rect.Width == 0)
                    rect.Width = textSize.Width;
                if (rect.Height == 0)
                    rect.Height = textSize.Height;
            }

            // add some extra padding
            rect.X += 2;

            if (this.alignment == TabAlignment.Top)
                rect.Y = ClientSize.Height - rect.Height;
            else
                rect.Y = 0;

            return rect;
        }

        /// <summary>
        /// Vertical counterpart that turns ItemSize sideways: Height becomes the tab's width and
        /// Width its length, and measured text swaps the same way. Fixed mode splits the client
        /// height less 3 by the tab count. Left rows are pinned to the right edge of the client
        /// area and Right rows to x 0, and each tab starts 2 pixels below location.
        /// </summary>
        private Rectangle GetTabRectVertical(Point location, string text)
        {
            Size size;

            if (this.sizeMode == TabSizeMode.Fixed)
                size = new Size(this.itemSize.Height, (ClientSize.Height - 3) / this.tabs.Count);
            else
                size = new Size(this.itemSize.Height, this.itemSize.Width);

            Rectangle rect = new Rectangle(location, size);

            if (rect.Width == 0 || rect.Height == 0)
            {
                Size textSize = GetTextSize(text);

                if (rect.Width == 0)
                    rect.Width = textSize.Height;
                if (rect.Height == 0)
                    rect.Height = textSize.Width;
            }

            // add some extra padding
            rect.Y = rect.Y + 2;
            if (this.alignment == TabAlignment.Left)
                rect.X = this.ClientSize.Width - rect.Width;
            else
                rect.X = 0;

            return rect;
        }

        /// <summary>
        /// Measures text in the control's font with ItemSize as the proposed size, then adds
        /// Padding on both sides. Each call creates a temporary Graphics from the control and
        /// disposes it.
        /// </summary>
        private Size GetTextSize(string text)
        {
            Size sz = Size.Empty;

            using (Graphics g = CreateGraphics())
            {
                TextFormatFlags options = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
                sz = TextRenderer.MeasureText(g, text, this.Font, this.itemSize, options);

                sz.Width += this.padding.X * 2;
                sz.Height += this.padding.Y * 2;
            }

            return sz;
        }

        #region Mouse & Paint Overrides

        /// <summary>
        /// Arrow hover counts only while that arrow is active. Every move invalidates the control
        /// so that hover changes repaint.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (firstTab > 0 && this.BackArrowRectangle.Contains(e.Location))
                hoverBack = true;
            else
                hoverBack = false;

            if (lastTab < this.tabs.Count && ForwardArrowRectangle.Contains(e.Location))
                hoverForward = true;
            else
                hoverForward = false;

            if (hotTrack)
                this.HotTab(e.Location);

            Invalidate();
        }

        /// <summary>
        /// Clears hot and hover state when the pointer leaves, so nothing stays highlighted.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hotTrack)
                this.HotTab(Point.Empty);
            hoverBack = false;
            hoverForward = false;
            Invalidate();
        }

        /// <summary>
        /// Handles left clicks only. An active arrow scrolls the window by one tab; both bounds
        /// move, but ResizeTabs then recomputes lastTab from the new firstTab. Any other click
        /// tries to select a tab.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;

            // back arrow
            if (firstTab > 0 && this.BackArrowRectangle.Contains(e.Location))
            {
                this.firstTab--;
                this.lastTab--;
                this.ResizeTabs();
            }
            // forward arrow
            else if (lastTab < this.tabs.Count && ForwardArrowRectangle.Contains(e.Location))
            {
                this.firstTab++;
                this.lastTab++;
                this.ResizeTabs();
            }
            else
            {
                // With hot-tracking, the hot tab found by mouse moves, or by a fresh hit-test, is
                // selected. HotTab skips the selected tab, so a click on it falls through to the
                // loop below, where the SelectedTab setter sees no change.
                if (hotTrack)
                {
                    if (hotTab == null)
                        HotTab(e.Location);
                    if (hotTab != null)
                    {
                        SelectedTab = hotTab;
                        return;
                    }
                }

                // Plain hit-test over the visible tabs, used when hot-tracking is off or found
                // nothing.
                for (int i = firstTab; i < lastTab; i++)
                {
                    Tab tab = this.tabs[i];
                    
                    if (tab.Bounds.Contains(e.Location))
                        SelectedTab = tab;
                }
            }
        }

        /// <summary>
        /// Lays out the tabs for the new size before the base raises Resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.ResizeTabs();
            base.OnResize(e);
        }
        /// <summary>
        /// Paints the visible window in layers so the hot tab and then the selected tab overlap
        /// their neighbours, then draws the scroll arrows when any tabs lie outside the window.
        /// Each arrow is drawn enabled only when it can scroll in its direction. Any exception is
        /// passed to ExceptionDialog.Show and then rethrown.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {


                int index;
                if (this.tabs.Count > 0)
                {
                    // draw all the non-selected tens
                    for (int t = firstTab; t < this.lastTab; t++)
                    {
                        Tab tab = this.tabs[t];
                        if (tab == selectedTab || (hotTrack && tab == hotTab))
                            continue;

                        PaintTab(e.Graphics, tab);
                    }

                    // draw the hot tab
                    if (hotTrack && hotTab != null)
                        PaintTab(e.Graphics, hotTab);

                    // draw the selected tab
                    if (this.selectedTab != null)
                    {
                        // The selected tab is drawn only when its index is inside the visible
                        // window; IndexOf returns the first tab with equal text.
                        index = this.tabs.IndexOf(selectedTab);
                        if (index >= firstTab && index < lastTab)
                            PaintTab(e.Graphics, selectedTab);
                    }
                }

                // do we need arrows?
                if (firstTab > 0 || lastTab < this.tabs.Count)
                {
                    switch (alignment)
                    {
                        case TabAlignment.Left:
                        case TabAlignment.Right:
                            TabRenderer.DrawArrow(e.Graphics, BackArrowRectangle, firstTab > 0, hoverBack, TabArrow.Up);
                            TabRenderer.DrawArrow(e.Graphics, ForwardArrowRectangle, lastTab < this.tabs.Count, hoverForward, TabArrow.Down);
                            break;
                        default:
                            TabRenderer.DrawArrow(e.Graphics, BackArrowRectangle, firstTab > 0, hoverBack, TabArrow.Left);
                            TabRenderer.DrawArrow(e.Graphics, ForwardArrowRectangle, lastTab < this.tabs.Count, hoverForward, TabArrow.Right);
                            break;
                    }
                }
                base.OnPaint(e);
            }
            catch (Exception ex)
            {
                ExceptionDialog.Show(ex);
                throw;
            }
        }

        /// <summary>
        /// Adjusts a tab's Bounds before handing it to TabRenderer. A selected tab is inflated by 1
        /// pixel on every side and then shifted by alignment; for Top, bounds (62,2,60,18) become
        /// (60,0,62,20). Other tabs move 1 pixel left, up, or both, depending on alignment.
        /// </summary>
        private void PaintTab(Graphics g, Tab tab)
        {
            Rectangle rect = tab.Bounds;

            if (tab.State == TabState.Selected)
            {
                rect.Inflate(1, 1);
                switch (alignment)
                {
                    case TabAlignment.Bottom: rect.Offset(-1, 0); break;
                    case TabAlignment.Right: rect.Offset(0, -1); break;
                    default:
                        rect.Offset(-1, -1);
                        break;
                }
            }
            else
            {
                switch (alignment)
                {
                    case TabAlignment.Left: rect.Offset(0, -1); break;
                    case TabAlignment.Right: rect.Offset(-1, -1); break;
                    default: rect.Offset(-1, 0); break;
                }
            }

            TabRenderer.DrawTab(g, rect, tab.Text, this.Font, tab.State, alignment);
        }

        #endregion
    }
}
