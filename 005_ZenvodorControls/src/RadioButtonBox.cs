/*
 * Shows a list of items as a horizontal row of radio buttons, one of which can be selected. It
 * works like a list box built on ListControl. Items live in an ObjectCollection, either added by
 * hand or loaded from a data source through RefreshItems and SetItemsCore. Every change to the
 * items calls Refresh, which rebuilds the internal RadioButton list, lays the buttons out left to
 * right and resizes the control to fit them. While an update counter is nonzero, both layout and
 * painting are skipped. Mouse and arrow-key input change SelectedIndex, which checks the matching
 * button, raises the change events and moves the data manager's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.ComponentModel.Design;
using Zenvodor.Controls.Design;

namespace Zenvodor.Controls
{
	/// <summary>
	/// A ListControl that draws each item as a radio button with its text, laid out in one row. An
	/// optional owner-draw mode hands text measuring and text drawing to the MeasureButton and
	/// DrawButton events.
	/// </summary>
	[Designer(typeof(RadioButtonBoxDesigner))]
	[DefaultEvent("SelectedIndexChanged")]
	public class RadioButtonBox : ListControl
	{
        #region RadioButton class

        /// <summary>
        /// Layout and visual state for one item: the 13x13 glyph rectangle, the text rectangle to
        /// its right, and the checked and hot flags. It holds no item reference; its position in
        /// the owner's button list matches the item's index.
        /// </summary>
        internal class RadioButton
        {
            public const int TextPadding = 2;
            public const int Height = 13;
            public const int Width = 13;

            /// <summary>
            /// Starts at the origin and is sized to the glyph in the constructor; only Location
            /// moves it.
            /// </summary>
            Rectangle mButtonRect = Rectangle.Empty;
            Rectangle mTextRect = Rectangle.Empty;
            string    mText       = string.Empty;
            bool      mCheck      = false;
            bool      mHot        = false;

            public RadioButton(string text)
            {
                this.mText = text;
                this.mButtonRect = new Rectangle(0, 0, Width, Height);
            }

            /// <summary>
            /// Union of glyph and text: left edge of the glyph, top of whichever starts higher,
            /// width as the sum of both widths and the padding between them.
            /// </summary>
            public Rectangle Bounds
            {
                get
                {
                    Rectangle rect = new Rectangle();

                    rect.X      = mButtonRect.X;
                    rect.Y      = Math.Min(mButtonRect.Top, mTextRect.Top);
                    rect.Height = Math.Max(mButtonRect.Height, mTextRect.Height);
                    // For example, text 40 wide gives 13 + 2 + 40 = 55, which reaches exactly to
                    // the right edge of the text rectangle.
                    rect.Width  = mButtonRect.Width + TextPadding + mTextRect.Width;

                    return rect;
                }
            }

            public Rectangle ButtonRect
            {
                get { return mButtonRect; }
                set { mButtonRect = value; }
            }
            
            public Rectangle TextRect
            {
                get { return mTextRect; }
                // The setter grows the stored rectangle by 2 on every side, so a 40x15 value
                // becomes 44x19 and starts 2 pixels higher and further left. Resize writes the
                // field directly and skips this growth.
                set { 
                    mTextRect = value;
                    mTextRect.Inflate(TextPadding, TextPadding);
                }
            }

            public string Text
            {
                get { return this.mText; }
                set { this.mText = value; }
            }
            
            public bool Checked
            {
                get { return this.mCheck; }
                set { this.mCheck = value; }
            }

            public bool Hot
            {
                get { return mHot; }
                set { mHot = value; }
            }

            /// <summary>
            /// Sizes the text rectangle from a measured size and places it just right of the glyph
            /// with a 2-pixel gap. The vertical position set here is temporary, because the
            /// Location setter recomputes it.
            /// </summary>
            public void Resize(Size size)
            {
                int cx = size.Width;
                // Centres the text on the glyph height; 15-high text gives (13 - 15) / 2 = -1.
                int cy = (Height - size.Height) / 2;

                this.mTextRect = new Rectangle(this.mButtonRect.Right + TextPadding, cy, cx, size.Height);
            }

            /// <summary>
            /// Measures the text with TextRenderer inside the proposed size and flags, then sizes
            /// the text rectangle from the result.
            /// </summary>
            public void Resize(Graphics g, Font font, Size proposedSize, TextFormatFlags tff)
            {
                Size size = TextRenderer.MeasureText(g, this.mText, font, proposedSize, tff);

                this.Resize(size);
            }

            /// <summary>
            /// Setting this moves both rectangles to the same top edge, then centres the shorter
            /// one against the taller one.
            /// </summary>
            public Point Location {
                get
                {
                    return mButtonRect.Location;
                }
                set
                {
                    mButtonRect.X   = value.X;
                    mTextRect.X     = mButtonRect.Right + TextPadding;
                    mButtonRect.Y   = value.Y;
                    mTextRect.Y     = value.Y;

                    // For example, text 17 high and a glyph 13 high moves the glyph down (17 - 13)
                    // / 2 = 2 pixels.
                    if (mButtonRect.Height > mTextRect.Height)
                        mTextRect.Offset(0, (mButtonRect.Height - mTextRect.Height) / 2);
                    else
                        mButtonRect.Offset(0, (mTextRect.Height - mButtonRect.Height) / 2);
                }
            }
        }

	    #endregion

        #region ItemComparer class

        /// <summary>
        /// Orders items by the owner's display text, using the current application culture with
        /// string-sort rules. Sorted insertion and Sort both use it.
        /// </summary>
        private sealed class ItemComparer : IComparer
        {
            private RadioButtonBox mOwner;

            public ItemComparer(RadioButtonBox owner)
            {
                mOwner = owner;
            }

            public int Compare(object item1, object item2)
            {
                // Null sorts before any item, and two nulls compare equal.
                if (item1 == null)
                {
                    if (item2 == null)
                        return 0;
                    return -1;
                }
                if (item2 == null)
                    return 1;

                string string1 = this.mOwner.GetItemText(item1);
                string string2 = this.mOwner.GetItemText(item2);

                return Application.CurrentCulture.CompareInfo.Compare(string1, string2, CompareOptions.StringSort);
            }
        }

        #endregion
        #region ObjectCollection class

        /// <summary>
        /// Item storage for the control. Public mutators reject changes while a DataSource is set.
        /// The internal variants skip that check so the data-binding code can fill the list. Every
        /// change ends with a Refresh of the owner, which rebuilds the buttons unless an update is
        /// in progress.
        /// </summary>
        [ListBindable(false)]
        public class ObjectCollection : IList, ICollection, IEnumerable 
        {
            private RadioButtonBox mOwner;
            private ArrayList mInnerList;
            private IComparer mComparer;

            public ObjectCollection(RadioButtonBox owner)
            {
                this.mOwner = owner;
            }

            /// <summary>
            /// Created on first use and kept for the life of the collection.
            /// </summary>
            private IComparer Comparer
            {
                get
                {
                    if (mComparer == null) 
                    {
                        mComparer = new ItemComparer(mOwner);
                    }
                    return mComparer;
                }
            }

            public int Count
            {
                get { return this.InnerList.Count; }
            }

            /// <summary>
            /// Created lazily, so Count on a new collection returns 0 without allocating a list.
            /// </summary>
            internal ArrayList InnerList
            {
                get
                {
                    if (mInnerList == null)
                    {
                        mInnerList = new ArrayList();
                    }
                    return mInnerList;
                }
            }

            #region ICollection Members

            /// <summary>
            /// Locks on the collection itself rather than the inner list.
            /// </summary>
            object ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }
           
            bool ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }

            #endregion

            #region IList Members

            bool IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns the index where the item landed. When Sorted is on, that can be in the
            /// middle of the list.
            /// </summary>
            public int Add(object item)
            {
                this.mOwner.CheckNoDataSource();
                return this.AddInternal(item);
            }

            int IList.Add(object item)
            {
                return this.Add(item);
            }

            /// <summary>
            /// Brackets the adds in an update so the buttons are rebuilt once at the end instead of
            /// once per item.
            /// </summary>
            public void AddRange(object[] items)
            {
                this.mOwner.CheckNoDataSource();
                this.mOwner.BeginUpdate();
                try
                {
                    this.AddRangeInternal(items);
                }
                finally
                {
                    this.mOwner.EndUpdate();
                }
            }

            /// <summary>
            /// Adds one at a time through AddInternal, so a null element throws partway and leaves
            /// the earlier elements added.
            /// </summary>
            internal void AddRangeInternal(IList items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("items");
                }

                foreach (object item in items)
                {
                    AddInternal(item);
                }
            }

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public virtual object this[int index]
            {
                get
                {
                    if (index < 0 || index >= InnerList.Count)
                    {
                        throw new ArgumentOutOfRangeException("index");
                    }
                    return InnerList[index];
                }
                // Locked while a DataSource is set; the internal SetItemInternal does the range
                // and null checks.
                set
                {
                    this.mOwner.CheckNoDataSource();
                    this.SetItemInternal(index, value);
                }
            }

            public virtual void Clear()
            {
                this.mOwner.CheckNoDataSource();
                this.ClearInternal();
            }

            /// <summary>
            /// Sets the selection field directly, so clearing raises no selection-change events.
            /// </summary>
            internal void ClearInternal()
            {
                this.InnerList.Clear();
                this.mOwner.mSelectedIndex = -1;

                this.mOwner.Refresh();
            }

            public bool Contains(object item)
            {
                return this.IndexOf(item) != -1;
            }

            public void CopyTo(object[] destination, int arrayIndex)
            {
                this.InnerList.CopyTo(destination, arrayIndex);
            }

            void ICollection.CopyTo(Array destination, int index)
            {
                this.InnerList.CopyTo(destination, index);
            }

            public IEnumerator GetEnumerator() 
            {
                return this.InnerList.GetEnumerator();
            }

            /// <summary>
            /// Null is rejected. Add, Insert and the setter also refuse null, so the list never
            /// holds null.
            /// </summary>
            public int IndexOf(object value) 
            {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                return this.InnerList.IndexOf(value);
            }

            /// <summary>
            /// The index must point at an existing item, so this cannot insert at the end; Add does
            /// that.
            /// </summary>
            public void Insert(int index, object item) 
            {
                this.mOwner.CheckNoDataSource();

                if (item == null) 
                {
                    throw new ArgumentNullException("item");
                }

                if (index < 0 || index >= this.InnerList.Count) 
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                // In a sorted list the position comes from the comparer, and the requested index
                // is ignored.
                if (mOwner.Sorted) 
                {
                    this.Add(item);
                } 
                else 
                {
                    this.InnerList.Insert(index, item);

                    // Keeps the same item selected when the new one goes before it.
                    if (index <= this.mOwner.SelectedIndex)
                        this.mOwner.SelectedIndex++;

                    this.mOwner.Refresh();
                }
            }

            public void RemoveAt(int index) 
            {
                this.mOwner.CheckNoDataSource();

                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                this.InnerList.RemoveAt(index);

                // Keeps the same item selected after an earlier one is removed; removing the
                // selected item itself leaves the index pointing at its successor, or at the new
                // last item when it was the last one.
                if (index < this.mOwner.SelectedIndex || this.mOwner.SelectedIndex == this.InnerList.Count)
                    this.mOwner.SelectedIndex--;

                this.mOwner.Refresh();
            }

            /// <summary>
            /// Silently does nothing when the value is not present, including null, since null is
            /// never stored.
            /// </summary>
            public void Remove(object value)
            {
                int index = this.InnerList.IndexOf(value);
                if (index != -1)
                {
                    this.RemoveAt(index);
                }
            }

            /// <summary>
            /// In an unsorted list the item is appended. In a sorted list it goes to the position
            /// the comparer finds. Either way the owner is refreshed and the new index is returned.
            /// </summary>
            private int AddInternal(object item)
            {
                if (item == null) 
                {
                    throw new ArgumentNullException("item");
                }

                int result = -1;

                if (!mOwner.Sorted) 
                {
                    InnerList.Add(item);
                } 
                else 
                {
                    // BinarySearch returns the bitwise complement of the insertion point when
                    // there is no match. For example, adding "b" to ["a","c"] gives ~1 = -2, and
                    // ~(-2) = 1 puts it between them. An equal item returns a matching index, so
                    // the duplicate is inserted there.
                    result = this.InnerList.BinarySearch(item, this.Comparer);
                    if (result < 0) 
                    {
                        result = ~result;
                    }
                    this.InnerList.Insert(result, item);
                }
                // For appends, the new index is the last position.
                if (!mOwner.Sorted) 
                {
                    result = this.InnerList.Count - 1;
                }

                this.mOwner.Refresh();

                return result;
            }

            /// <summary>
            /// Replaces an item in place and refreshes so the button label picks up the new display
            /// text. The selection is left unchanged.
            /// </summary>
            internal void SetItemInternal(int index, object value)
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                this.InnerList[index] = value;

                mOwner.Refresh();
            }

            #endregion
        }

        #endregion

		/// <summary>
		/// Created lazily by Items. RefreshItems sets it to null to swap in a fresh collection.
		/// </summary>
		private ObjectCollection mItems;
        
        /// <summary>
        /// Starts at 0 even with no items. SelectedItem and the layout code check the index against
        /// the list before using it.
        /// </summary>
        private int             mSelectedIndex  = 0;
        private int             mSpacing        = 5;
        
        private bool            mOwnerDraw      = false;
        private bool            mAutoSize       = true;
        private bool            mSorted         = false;

        /// <summary>
        /// Size computed by the last button layout: button widths plus spacing and padding, and the
        /// tallest button plus padding.
        /// </summary>
        private Size            mFitSize        = Size.Empty;

        /// <summary>
        /// Nesting counter for updates. Each BeginUpdate/EndUpdate pair adds and then removes 2.
        /// Layout and painting run only when it is 0.
        /// </summary>
        private int             mUpdateCount    = 0;

        /// <summary>
        /// Rebuilt from Items on every Refresh, in item order, so a button's index is the item's
        /// index. It stays null until the first layout.
        /// </summary>
        private List<RadioButton> mButtons      = null;
        /// <summary>
        /// The button under the mouse. The old one is cleared through SetHot so at most one button
        /// is drawn hot.
        /// </summary>
        private RadioButton       mHot          = null;
        /// <summary>
        /// Set while the left-press on a button is captured; a hot button is then drawn pressed.
        /// </summary>
        private bool              mButtonDown   = false;

        /// <summary>
        /// Enables redraw on resize, transparent background colours and double-buffered painting.
        /// </summary>
        public RadioButtonBox()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Redeclared only to attach designer attributes; reads and writes go straight to
        /// ListControl.
        /// </summary>
        [AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Data")]
        public new object DataSource
        {
            get { return base.DataSource; }
            set { base.DataSource = value; }
        }

        /// <summary>
        /// Accepts -1 (no selection) through Count - 1. Setting the current value does nothing and
        /// raises no events.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                if (mSelectedIndex != value) {
                    int count = 0;
                    if (mItems != null) {
                        count = mItems.Count;
                    }
                    if ((value < -1) || (value >= count)) {
                        throw new ArgumentOutOfRangeException("SelectedIndex");
                    }
                    // The bounds checks allow the button list to be shorter than Items, which
                    // happens while an update defers the rebuild.
                    if (mButtons != null && mSelectedIndex >= 0 && mSelectedIndex < mButtons.Count)
                        mButtons[mSelectedIndex].Checked = false;

                    mSelectedIndex = value;

                    if (mButtons != null && mSelectedIndex >= 0 && mSelectedIndex < mButtons.Count)
                        mButtons[mSelectedIndex].Checked = true;

                    // SelectedItemChanged fires before SelectedIndexChanged, and both fire after
                    // the buttons are updated.
                    OnSelectedItemChanged(EventArgs.Empty);
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		[Bindable(true)]
		public object SelectedItem
		{
			get 
            { 
                // With no selection, or no item yet at the index, this yields null instead of
                // indexing Items.
                if (mSelectedIndex != -1 && mSelectedIndex < Items.Count)
                    return Items[mSelectedIndex];
                
                return null;
			}
			// Null clears the selection. An item that is not in the list leaves the selection
			// unchanged. With no collection created yet, nothing happens.
			set 
            {
				int index = -1;
				if (mItems != null) 
                {
					if (value != null) 
						index = this.mItems.IndexOf(value);
					else 
                        SelectedIndex = -1;
				}
				if (index != -1) 
                {
					SelectedIndex = index;
				}
			}
		}

        /// <summary>
        /// Created on first access, so reading Items never returns null.
        /// </summary>
        public ObjectCollection Items
        {
            get
            {
                if (mItems == null)
                {
                    mItems = new ObjectCollection(this);
                }
                return mItems;
            }
        }

        /// <summary>
        /// Changing this takes effect at the next Refresh, which rebuilds the layout, and on the
        /// next paint.
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool OwnerDraw
        {
            get { return mOwnerDraw; }
            set
            {
                if (mOwnerDraw != value)
                {
                    mOwnerDraw = value;
                }
            }
        }

        /// <summary>
        /// Turning sorting on sorts the existing items at once. Turning it off keeps their current
        /// order.
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool Sorted
        {
            get { return mSorted; }
            set
            {
                if (mSorted != value)
                {
                    mSorted = value;
                    if (mSorted && (mItems != null) && (mItems.Count >= 1))
                    {
                        this.Sort();
                    }
                }
            }
        }
        
        /// <summary>
        /// Horizontal gap in pixels between one button's text and the next glyph; changing it
        /// re-runs the layout.
        /// </summary>
        [DefaultValue(5), Category("Appearance")]
        public int Spacing
        {
            get { return mSpacing; }
            set
            {
                if (mSpacing != value)
                {
                    mSpacing = value;
                    Refresh();
                }
            }
        }

        #region Implementation of sized control w/o client size

        /// <summary>
        /// Turning this on applies the fitted size immediately. While it is on, every layout also
        /// sets Width to the fitted width.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public override bool AutoSize
        {
            get { return mAutoSize; }
            set
            {
                if (mAutoSize != value)
                {
                    mAutoSize = value;

                    if (mAutoSize)
                        Size = FitSize;
                }
            }
        }

        /// <summary>
        /// Only the width of an assigned size is used; the height always follows the fitted height.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                this.Width = value.Width;
                this.Height = this.FitSize.Height; // don't let the value's height override fit height
            }
        }

        /// <summary>
        /// Once buttons exist, this is the size from the last layout. Before that, the designer
        /// gets a placeholder of 80 by the padding plus one glyph height (19 with the default
        /// padding of 3), and at run time only the padding is used.
        /// </summary>
        private Size FitSize
        {
            get
            {                                
                if (mButtons != null)
                    return this.mFitSize;
                
                if (DesignMode)
                    return new Size(80, Padding.Vertical + RadioButton.Height);
                
                return Padding.Size;
            }
        }

        #endregion

        /// <summary>
        /// 3 pixels on every side. Layout starts at the top-left padding and adds the padding
        /// totals to the fitted size.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get { return new Padding(3); }
        }

        [Category("Behavior")]
		public event EventHandler SelectedIndexChanged;
        [Category("Behavior")]
		public event EventHandler SelectedItemChanged;
        [Category("Behavior")]
		public event MeasureButtonEventHandler MeasureButton;
        [Category("Behavior")]
		public event DrawButtonEventHandler DrawButton;
        
        /// <summary>
        /// Raises the event and then moves the bound data manager to the new index, so bound
        /// controls follow the selection.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
            
            if (DataManager != null && DataManager.Position != SelectedIndex) 
            {
                // With formatting enabled, a cleared selection of -1 is not pushed to the data
                // manager.
                if (!this.FormattingEnabled || SelectedIndex != -1)
                    DataManager.Position = SelectedIndex;
            }
        }

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, e);
        }

        /// <summary>
        /// Raised once per item during layout when OwnerDraw is on outside the designer. The
        /// handler must set e.Size to the text size.
        /// </summary>
        protected virtual void OnMeasureButton(MeasureButtonEventArgs e)
        {
            if (MeasureButton != null)
                MeasureButton(this, e);
        }

        protected virtual void OnDrawButton(DrawButtonEventArgs e)
        {
            if (DrawButton != null)
                DrawButton(this, e);
        }

        protected virtual ObjectCollection CreateObjectCollection()
        {
            return new ObjectCollection(this);
        }

        /// <summary>
        /// Adds 2 to the counter: one here and one in BeginUpdateInternal. Because the counter is
        /// already nonzero by then, BeginUpdateInternal's refresh does not run from this path.
        /// </summary>
        public void BeginUpdate()
        {
            this.mUpdateCount++;
            this.BeginUpdateInternal();
        }

        internal void BeginUpdateInternal()
        {
            if (mUpdateCount == 0)
            {
                Refresh();
            }
            mUpdateCount++;
        }

        /// <summary>
        /// Guards the public collection mutators; while bound, the items come only from the data
        /// source.
        /// </summary>
        private void CheckNoDataSource()
        {
            if (DataSource != null)
            {
                throw new ArgumentException("DataSource locks Items");
            }
        }

        /// <summary>
        /// True when no update is in progress, which means layout and painting may run.
        /// </summary>
        internal bool UpdateNeeded()
        {
            return mUpdateCount == 0;
        }

        /// <summary>
        /// Removes 2 from the counter: one here and one in EndUpdateInternal. When the count
        /// reaches 0, the control is refreshed and invalidated.
        /// </summary>
        public void EndUpdate()
        {
            mUpdateCount--;
            EndUpdateInternal();
        }

        internal bool EndUpdateInternal()
        {
            return EndUpdateInternal(true);
        }

        /// <summary>
        /// Returns false and changes nothing when no update is open. The refresh happens only on
        /// the step that reaches 0.
        /// </summary>
        internal bool EndUpdateInternal(bool invalidate)
        {
            if (mUpdateCount > 0)
            {
                mUpdateCount--;

                if (mUpdateCount == 0)
                {
                    Refresh();
                    if (invalidate)
                        this.Invalidate();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Rejects binding a sorted control once it is created, clears the items when the source is
        /// removed, and then reloads the items from the current binding.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Resets the source before throwing so the control is not left bound while sorted.
            if (Sorted && DataSource != null && Created)
            {
                DataSource = null;
                throw new InvalidOperationException("DataSource with Sort");
            }

            if (DataSource == null)
            {
                BeginUpdate();
                SelectedIndex = -1;
                Items.ClearInternal();
                EndUpdate();
            }

            // ListControl's own handling runs only for an unsorted, created control.
            if (!Sorted && Created)
            {
                base.OnDataSourceChanged(e);
            }

            RefreshItems();
        }

        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
            RefreshItems();
        }

        /// <summary>
        /// Rebuilds Items from the data manager's list when bound, or else from a copy of the old
        /// items. It then restores the selection from the data manager's position or from the
        /// previous index. All of this happens inside one update.
        /// </summary>
        protected override void RefreshItems()
        {
            int selIndex  = SelectedIndex;
            ObjectCollection oldItems = mItems;

            // Nulling the field makes the next Items access create a new, empty collection.
            mItems = null;

            object[] itemArray = null;

            if (DataManager != null && DataManager.Count != -1)
            {
                itemArray = new object[DataManager.Count];
                for (int i = 0; i < DataManager.Count; i++)
                {
                    itemArray[i] = DataManager.List[i];
                }
            }
            else if (oldItems != null)
            {
                itemArray = new object[oldItems.Count];
                oldItems.CopyTo(itemArray, 0);
            }

            BeginUpdate();
            try
            {
                // Clearing also resets the selection field to -1, so the reassignment below raises
                // change events when the restored index differs.
                if (IsHandleCreated)
                {
                    Items.ClearInternal();
                }

                if (itemArray != null)
                    Items.AddRangeInternal(itemArray);

                // A restored index that no longer fits the new item count throws from the
                // SelectedIndex setter; the finally block still ends the update.
                if (DataManager != null)
                    SelectedIndex = DataManager.Position;
                else
                    SelectedIndex = selIndex;
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void RefreshItem(int index)
        {
            Items.SetItemInternal(index, Items[index]);
        }

        /// <summary>
        /// Replaces all items with the bound list inside an update.
        /// </summary>
        protected override void SetItemsCore(IList items)
        {
            BeginUpdate();
            
            Items.ClearInternal();
            Items.AddRangeInternal(items);
            
            if (DataManager != null)
            {
                // Writes the field directly, so taking over the data manager's position raises no
                // change events.
                mSelectedIndex = DataManager.Position;
            }
            EndUpdate();
        }

        protected override void SetItemCore(int index, object value)
        {
            Items.SetItemInternal(index, value);
        }

        protected virtual void Sort()
        {
            if (mSorted && mItems != null)
            {
                // Uses the same display-text comparer as adding, so later inserts land in order.
                Items.InnerList.Sort(new ItemComparer(this));
                Refresh();
            }
        }

        /// <summary>
        /// Hit-tests the glyph-plus-text bounds of each button in order and returns the first
        /// match, or null before any layout.
        /// </summary>
        private RadioButton GetButton(Point point)
        {
            if (mButtons != null)
            {
                foreach (RadioButton button in mButtons)
                    if (button.Bounds.Contains(point))
                        return button;
            }

            return null;
        }

        #region Behavior notifications

        /// <summary>
        /// Focus changes repaint so the focus rectangle around the selected text appears or
        /// disappears.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }
        
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Leaving the control clears the hot button so no glyph stays highlighted.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            SetHot(null);
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            Focus();
            Invalidate();
            base.OnClick(e);
        }

        #endregion
        #region Behavior implementation - Keyboard move selection

        /// <summary>
        /// Arrow keys move the selection and wrap at both ends, so Left on the first item, or with
        /// none selected, selects the last; with no items they select nothing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key-down messages are handled. Arrow keys are consumed; other keys go to the
            // base handling.
            if (msg.Msg == NativeMethods.WM_KEYDOWN || msg.Msg == NativeMethods.WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Left:
                    case Keys.Up:
                        if (mSelectedIndex <= 0)
                            SelectedIndex = Items.Count - 1;
                        else
                            SelectedIndex--;
                        break;
                    case Keys.Right:
                    case Keys.Down:
                        // Wrapping past the end selects index 0. With no items, Math.Min gives -1,
                        // so nothing is selected.
                        if (mSelectedIndex >= Items.Count - 1)
                            SelectedIndex = Math.Min(0, Items.Count - 1);
                        else
                            SelectedIndex++;
                        break;
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }

                return true;
            }

            return true;
        }

        #endregion
        #region Behavior implementation - Mouse handling

        /// <summary>
        /// Pressing on a button makes it hot and captures the mouse, so the pressed look holds
        /// until release even outside the control.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
			base.OnMouseDown(e);

            RadioButton button = GetButton(e.Location);

            if (button != null)
            {
                SetHot(button);

                // The flag keeps capture from being requested again for a second press before
                // release.
                if (!mButtonDown)
                {
                    mButtonDown = true;
                    Capture = true;
                }
            }
            else
            {
                SetHot(null);
            }

            Invalidate();
        }

        /// <summary>
        /// Selection happens on release, on whichever button is under the pointer at that moment.
        /// Releasing outside every button only ends the press.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
			base.OnMouseUp(e);

            mButtonDown  = false;
            Capture = false;
            
            RadioButton button = GetButton(e.Location);
            if (button != null)
            {
                // Button order matches item order, so the list index is the item index.
                SelectedIndex = mButtons.IndexOf(button);
            }
        }

        /// <summary>
        /// Hot tracking follows the pointer and repaints on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
			base.OnMouseMove(e);
            
            RadioButton button = GetButton(e.Location);

            SetHot(button);
            Invalidate();
        }

        private void SetHot(RadioButton button)
        {
            if (mHot != null)
                mHot.Hot = false;

            mHot = button;

            if (mHot != null)
                mHot.Hot = true;
        }

        #endregion

        /// <summary>
        /// Rebuilds the button layout before the base class repaints. During an update the rebuild
        /// is skipped, but the base refresh still runs.
        /// </summary>
        public override void Refresh()
        {
            this.RefreshButtons();
            base.Refresh();
        }

        #region Button init and layout

        /// <summary>
        /// Creates one button per item in item order and measures each one. It places them left to
        /// right starting at the top-left padding, then stores the fitted size and applies it to
        /// the control.
        /// </summary>
        private void RefreshButtons()
        {
            if (!UpdateNeeded())
                return;

            if (mButtons == null)
                mButtons = new List<RadioButton>();
            else
                mButtons.Clear();

            int cx = 0;
            int cy = 0;

            using (Graphics g = CreateGraphics())
            {
                TextFormatFlags tff = TextFormatFlags.VerticalCenter;
                // Running pen position for the next glyph; only X advances, so all buttons share
                // one row.
                Point pt = new Point(Padding.Left, Padding.Top);

                foreach (object item in Items)
                {
                    // Labels use the DisplayMember formatting, as sorting does.
                    RadioButton button = new RadioButton(GetItemText(item));

                    // Owner-draw measurement is skipped in the designer, which always measures
                    // with TextRenderer.
                    if (mOwnerDraw && !DesignMode)
                    {
                        MeasureButtonEventArgs e = new MeasureButtonEventArgs(g, button.Text, Font);

                        OnMeasureButton(e);

						// An empty size from the handler is only logged; the button is still laid
						// out with zero-sized text.
						if (e.Size.IsEmpty)
							System.Diagnostics.Debug.WriteLine("EMPTY", "OnMeasureButton handler. MeasureString was not called, probably");

						button.Resize(e.Size);
                    }
                    else
                        button.Resize(g, Font, this.ClientSize, tff);

                    // Placing the button after it is sized lets Location centre the glyph and text
                    // against each other.
                    button.Location = pt;

                    // The next glyph starts after this button's text plus Spacing.
                    pt.X = button.Bounds.Right + this.mSpacing;

                    mButtons.Add(button);

                    cx += button.Bounds.Width;
                    cy =  Math.Max(cy, button.Bounds.Height);
                }

                // Spacing counts only the gaps between buttons. For example, two buttons 55 and 75
                // wide with spacing 5 and padding 3 give 55 + 75 + 5 + 6 = 141.
                cx += this.mSpacing * (mButtons.Count - 1);
            }

            cx += Padding.Horizontal;
            cy += Padding.Vertical;
            
            mFitSize = new Size(cx, cy);

            // Height always follows the layout; width follows it only when AutoSize is on.
            if (mAutoSize)
                Width = mFitSize.Width;

            Height = mFitSize.Height;

            // New buttons start unchecked, so the current selection is marked again after every
            // rebuild.
            if (mSelectedIndex >= 0 && mSelectedIndex < mButtons.Count)
                mButtons[mSelectedIndex].Checked = true;
        }

        #endregion
        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is suppressed for the whole of an update, matching the deferred layout.
            if (!UpdateNeeded())
                return;
            
			base.OnPaint(e);

            if (mButtons == null)
            {
                // Before any layout, the designer shows one placeholder button labelled with the
                // control's Name.
                if (DesignMode)
                {
                    TextFormatFlags tff = TextFormatFlags.VerticalCenter;
                    RadioButton button = new RadioButton(Name);

                    button.Resize(e.Graphics, Font, ClientSize, tff);
                    button.Location = new Point(this.Padding.Left, this.Padding.Top);

                    PaintButton(e.Graphics, button);
                }
            }
            else
            {
                // The focus rectangle is drawn around the selected button's text before the
                // buttons are painted over it.
                if (Focused && (mSelectedIndex >= 0 && mSelectedIndex < mItems.Count))
                {
                    RadioButton button = mButtons[mSelectedIndex];
                    ControlPaint.DrawFocusRectangle(e.Graphics, button.TextRect, SystemColors.ControlDark, this.BackColor);
                }

                foreach (RadioButton button in mButtons)
                    PaintButton(e.Graphics, button);

            }
        }

        /// <summary>
        /// Draws one glyph in the visual style that matches its state, then draws its text.
        /// Disabled wins over hot, and a hot button shows pressed while the mouse is held.
        /// </summary>
        private void PaintButton(Graphics g, RadioButton button)
        {
            TextFormatFlags tff = TextFormatFlags.VerticalCenter;
            Color color = ForeColor;
            // Disabled buttons also switch the text colour to the system gray text colour.
            if (!Enabled) 
            {
                color  = SystemColors.GrayText;
                    if (button.Checked) 
                    {
                        ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.CheckedDisabled);
                    }
                    else 
                    {
                        ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.UncheckedDisabled);
                    }
            } 
            else if (button.Hot) 
            {
                if (mButtonDown)
                {
                        if (button.Checked) 
                        {
                            ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.CheckedPressed);
                        }
                        else 
                        {
                            ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.UncheckedPressed);
                        }
                } 
                else 
                {
                        if (button.Checked) 
                        {
                            ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.CheckedHot);
                        }
                        else 
                        {
                            ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.UncheckedHot);
                        }
                }
            } 
            else 
            {
                    if (button.Checked) 
                    {
                        ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.CheckedNormal);
                    }
                    else 
                    {
                        ButtonRenderer.DrawRadioButton(g, button.ButtonRect, RadioButtonState.UncheckedNormal); 
                    }
            }

            // In owner-draw mode outside the designer, the DrawButton handler receives the text
            // rectangle and colour and draws the text; the glyph is always drawn here.
            if (this.mOwnerDraw && !this.DesignMode)
            {
                OnDrawButton(new DrawButtonEventArgs(g, button.Text, button.TextRect, Font, color));
            }
            else
                TextRenderer.DrawText(g, button.Text, Font, button.TextRect, color, tff);
        }

        #endregion
    }
}
