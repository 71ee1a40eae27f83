using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win
{
    /// <summary>
    /// TimeZoneEditor class. Implements basic properties and methods for this type of control.
    /// </summary>
    public class TimeZoneEditor : EditorWithCombo, IEmbeddableTextBoxListener, ICloneable
    {
        #region Private Vars
        private System.Collections.ArrayList timeZoneList = null;
        private bool repopulateValueList = true;
        private int longestItemWidth = -1;

        private ValueList internalValueList = null;

        private int selectedIndexBeforeDropDown = -1;

        #endregion Private Vars

        #region Constructor
        /// <summary>
        /// Constructs a new TimeZoneEditor object.
        /// </summary>
        public TimeZoneEditor()
        {
            Initialize();
        }

        /// <summary>
        /// Constructs a new TimeZoneEditor object with the specified owner
        /// </summary>
        /// <param name="defaultOwner">the owner providing the appearance info</param>
        public TimeZoneEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
            Initialize();
        }
        #endregion Constructor

        #region OnDispose
        /// <summary>
        /// Called when the control is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        #endregion OnDispose

        #region Utility Methods

        internal ArrayList GetTimeZoneList()
        {
            if (null == this.timeZoneList)
                this.timeZoneList = Utilities.GetTimeZones();

            return this.timeZoneList;
        }

        internal void PopulateValueListWithTimeZones()
        {
            if (!this.repopulateValueList)
                return;

            // The flag is cleared before the work, so later calls return at once until RefreshList
            // sets it again.
            this.repopulateValueList = false;

            // The zone list is loaded once and cached for the life of the editor.
            ArrayList sortedTimeZones = GetTimeZoneList();

            // Avoid repopulating the the valuelist if the number of items in the value list and the 
            // number of items in the sortedTimeZoneList are the same.
            //
            if (this.InternalValueList.ValueListItems.Count == sortedTimeZones.Count)
            {
                // A matching count is taken as an already populated list, as with a list shared
                // through InitializeFrom. The items are kept and only the contents version is
                // bumped.
                this.InternalValueList.BumpContentsVersion();
                return;
            }

            this.InternalValueList.ValueListItems.Clear();

            foreach (TimeZoneInfo zoneInfo in sortedTimeZones)
                this.InternalValueList.ValueListItems.Add(zoneInfo);

            this.InternalValueList.BumpContentsVersion();
        }

        private int LongestItemWidth
        {
            get
            {
                // If valid, no need to re-calculate. Get the cached value...
                //
                if (this.longestItemWidth >= 0)
                    return this.longestItemWidth;

                // A non-negative value is a cached result and -1 means not yet measured. Without
                // an owner control, -1 is returned and nothing is cached, so the next call
                // measures again.
                Control parentControl = this.InternalValueList.Owner.Control;

                if (null == parentControl)
                    return -1;

                Graphics g = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);

                // Varaibles used in calculation
                //
                int itemHeight = 0, itemWidth = 0;
                Rectangle itemRectWithinClientArea;

                // Iterate through the ValueListItem (s) now and set the desired width.
                //
                foreach (ValueListItem item in this.InternalValueList.ValueListItems)
                {
                    itemWidth = 0;
                    itemHeight = 0;
                    itemRectWithinClientArea = Rectangle.Empty;

                    string displayString = item.DisplayString;

                    AppearanceData valueListDefaultAppearance = item.Appearance.Data;

                    AppearancePropFlags requestedValueListProperties = AppearancePropFlags.FontData;

                    InternalValueList.Owner.ResolveValueListAppearance(ref valueListDefaultAppearance,
                        requestedValueListProperties);

                    // A font created from the appearance is disposed after each measurement. The
                    // owner control's font is never disposed here.
                    Font largerFont = null;
                    Font fontToUse = this.InternalValueList.Owner.Control.Font;

                    if (valueListDefaultAppearance.HasFontData)
                    {
                        // Create a Larger Font, based of the hints
                        //
                        largerFont = valueListDefaultAppearance.CreateFont(fontToUse);

                        // Override the font, set in the AppearanceData
                        //
                        if (null != largerFont)
                            fontToUse = largerFont;
                    }

                    SizeF itemSizeF = g.MeasureString(displayString, fontToUse);

                    // Each item's width is its measured width rounded up, plus 5. A string
                    // measuring 212.3 becomes 213 + 5 = 218.
                    itemRectWithinClientArea.Size = new Size((int)Math.Ceiling(itemSizeF.Width) + 5, (int)Math.Ceiling(itemSizeF.Height));

                    // Add up all the columns to compute the row width and row height
                    //
                    itemWidth += itemRectWithinClientArea.Size.Width;

                    itemHeight = Math.Max(itemHeight, itemRectWithinClientArea.Size.Height);

                    // Dispose the font (larger font) after use.
                    //
                    if (null != largerFont)
                        largerFont.Dispose();

                    // The field starts at -1, so the first item always replaces it. After the loop
                    // it holds the widest item.
                    this.longestItemWidth = Math.Max(itemWidth, this.longestItemWidth);
                }

                // The cached Graphics is released once, after all items are measured.
                DrawUtility.ReleaseCachedGraphics(g);

                // More items than MaxDropDownItems (15, set in Initialize) means the list scrolls,
                // so the vertical scrollbar width is added. With a 17-pixel scrollbar, 218 becomes
                // 235.
                if (null != this.InternalValueList && this.InternalValueList.ValueListItems.Count > this.InternalValueList.MaxDropDownItems)
                    longestItemWidth = longestItemWidth + SystemInformation.VerticalScrollBarWidth;

                return this.longestItemWidth;
            }
        }

        internal void Initialize()
        {
            // Any exception from these settings is swallowed, so construction never fails because
            // of them.
            try
            {
                this.HasMRUList = false;

                // Set some of the attributes, which will be used by the DropDown list.
                //
                InternalValueList.MaxDropDownItems = 15;

                this.DrawMode = DrawMode.OwnerDrawFixed;

                InternalValueList.DrawMode = this.DrawMode;

                // -1 asks for automatic width, which DropDownListWidthResolved measures from the
                // longest item.
                InternalValueList.DropDownListWidth = -1;

                InternalValueList.DrawMode = DrawMode.OwnerDrawFixed;

                InternalValueList.DropDownListAlignment = DropDownListAlignment.Left;

                InternalValueList.MRUListProvider = this;
            }
            catch { }
        }
        #endregion Utility Methods

        #region ValueList Property

        /// <summary>
        /// Returns the internal valuelist.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Infragistics.Win.ValueList InternalValueList
        {
            get
            {
                if (null == this.internalValueList)
                {
                    // The list is created on first access and activated with this editor.
                    // Initialize touches it, so every constructed editor has one until
                    // InitializeFrom swaps in the source's list.
                    this.internalValueList = new Infragistics.Win.ValueList();
                    ((IValueList)this.internalValueList).Activate(this);
                }

                return this.internalValueList;
            }
        }

        /// <summary>
        /// Returns the value list.
        /// </summary>
        public override Infragistics.Win.IValueList ValueList
        {
            get
            {
                return this.InternalValueList;
            }
        }

        internal int DropDownListWidthResolved
        {
            get
            {
                // DoDropDown stores the resolved width back into DropDownListWidth. After the
                // first drop-down this returns that stored value instead of measuring again.
                if (this.InternalValueList.DropDownListWidth == -1)
                {
                    return this.LongestItemWidth;
                }

                return this.InternalValueList.DropDownListWidth;
            }
        }
        #endregion ValueList Property

        #region FindByStandardName

        /// <summary>
        /// Returns the TimezOneInfo for the corresponding standard name.
        /// Returns null if nothing is found.
        /// </summary>
        public TimeZoneInfo FindByStandardName(string standardName)
        {
            if (null == standardName || standardName.Length == 0)
                return null;

            // Populating loads timeZoneList on first use, so a search works even before any
            // drop-down.
            PopulateValueListWithTimeZones();

            if (null == this.timeZoneList)
                return null;

            foreach (TimeZoneInfo zone in this.timeZoneList)
            {
                // Both names are lowered, so the match ignores case. A null or empty name returns
                // null before anything is loaded.
                if (zone.StandardName.ToLower().Equals(standardName.ToLower()))
                    return zone;
            }

            return null;
        }

        #endregion FindByStandardName

        #region RefreshList

        /// <summary>
        /// Refreshes the variable containing the list of timezones.
        /// </summary>
        public void RefreshList()
        {
            // This forces the next populate to run. The zone list itself stays cached, so if its
            // count matches the items only the contents version changes.
            this.repopulateValueList = true;
            this.PopulateValueListWithTimeZones();
        }
        #endregion RefreshList

        #region GetValueList
        /// <summary>
        /// Returns the valuelist as specified by the editor for the specified element. 
        /// Implements EmbeddableTextBoxBase.GetValueList
        /// </summary>
        /// <param name="element">The element being edited</param>
        /// <returns>An embeddable editor based associated valuelist</returns>
        protected internal override IValueList GetValueList(EmbeddableUIElementBase element)
        {
            return this.ValueList;
        }
        #endregion GetValueList

        #region InternalResolveValueListAppearance
        internal protected override void InternalResolveValueListAppearance(ref AppearanceData appData,
            AppearancePropFlags requestedProps)
        {
            if (null != this.ElementBeingEdited)
            {
                // Resolve the editor appearance.
                //
                this.ElementBeingEdited.Owner.ResolveAppearance(this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps);

                // Resolve the defaults now, if the editor doesnt provide them.
                //
                this.ResolveRemainingDefaults(ref appData, requestedProps);
            }
            else
                this.ResolveRemainingDefaults(ref appData, requestedProps);
        }
        #endregion InternalResolveValueListAppearance

        #region DoDropDown
        /// <summary>
        /// Shows the dropdown if there is one.
        /// </summary>
        /// <returns>True if dropped successfully, false if not.</returns>
        protected override bool DoDropDown()
        {
            this.selectedIndexBeforeDropDown = this.ValueList.SelectedItemIndex;

            this.ValueList.Activate(this);

            // Activation and population come before sizing, since the width is measured from the
            // populated items.
            this.PopulateValueListWithTimeZones();

            // Set up the Width for the DropDown
            this.InternalValueList.DropDownListWidth = this.DropDownListWidthResolved;

            int additionalWidth = this.ElementBeingEdited.Owner.GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);
            additionalWidth += this.ElementBeingEdited.Rect.Width;

            // Set the Parent on the DropDown to the Control of the embeddableEditorOwner.
            //            
            ((Control)this.InternalValueList.DropDown).Parent = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

            // The list is never narrower than the edited element plus the owner's extra width.
            // Items 235 wide, an element 150 wide and an extra 20 give 235.
            this.InternalValueList.DropDownListWidth = Math.Max(this.InternalValueList.DropDownListWidth, additionalWidth);

            // Set the DrawMode
            //
            this.InternalValueList.DropDown.DrawMode = this.DrawMode;

            IValueListOwner owner = this as IValueListOwner;

            if (null != owner)
            {
                // Get the resolved appearance for the dropdown
                //
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;

                owner.ResolveValueListAppearance(ref appData, flags);

                // Use the value list's font or, if not avail, the owner control's font
                //
                if (appData.HasFontData)
                {
                    Font newFont = appData.CreateFont(((Control)this.InternalValueList.DropDown).Font);

                    if (newFont != null)
                        ((Control)this.InternalValueList.DropDown).Font = newFont;
                }
                else
                {
                    Control control = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

                    if (control != null)
                        ((Control)this.InternalValueList.DropDown).Font = control.Font;
                }
            }

            return base.DoDropDown();
        }
        #endregion DoDropDown

        #region CanEditType

        /// <summary>
        /// Overrides CanEditType. Indicates whether this editor knows how to edit a value of specified type.
        /// </summary>
        /// <param name="type">The data type of the value that needs to be edited.</param>
        /// <returns>True if this editor knows how to edit the specified type. False if not.</returns>
        public override bool CanEditType(Type type)
        {
            // Any DataFilter makes every type accepted; without one, only string and object are.
            if (null != this.DataFilter)
                return true;

            return type == typeof(string) || type == typeof(object);
        }
        #endregion // CanEditType

        #region CanRenderType

        /// <summary>
        /// Overrides CanRenderType. Indicates whether this editor can render the specified value.
        /// </summary>
        /// <param name="type">The data type of the value to render.</param>
        /// <returns>True if yes and false if not.</returns>
        public override bool CanRenderType(Type type)
        {
            if (null != this.DataFilter)
                return true;

            return type == typeof(string) || type == typeof(object);
        }
        #endregion // CanRenderType

        #region Clone / InitializeFrom
        
        object ICloneable.Clone()
        {
            // The ICloneable copy has no default owner; Clone(defaultOwner) supplies one.
            TimeZoneEditor tze = new TimeZoneEditor();
            tze.InitializeFrom(this);
            return tze;
        }

        /// <summary>
        /// Copies the properties from another object. This copies all the necessary properties
        /// so an editor instance can be instantiated with the properties from an existing instance.
        /// </summary>
        /// <param name="source"></param>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            TimeZoneEditor srcDe_ = source as TimeZoneEditor;

            if (null != srcDe_)
            {
                // Start using the same valuelist as the source.
                //
                this.internalValueList = srcDe_.internalValueList;
            }
        }

        /// <summary>
        /// Returns a copy of this editor. The copy uses same properties as this de. Clones the de
        /// and returns the clone.
        /// </summary>
        /// <returns></returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            TimeZoneEditor tze = new TimeZoneEditor(defaultOwner);
            tze.InitializeFrom(this);
            return tze;
        }
        #endregion Clone / InitializeFrom
    }
}
