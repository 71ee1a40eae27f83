using Infragistics.Shared;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;
using System.Drawing.Imaging;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.Security.Policy;
using System.IO;

namespace Infragistics.Win
{
    #region FontNameEditor Class

    /// <summary>
    /// Editor that lets the user pick one of the installed font names from a drop down list.
    /// </summary>
    public class FontNameEditor : Infragistics.Win.EditorWithCombo
        , IEmbeddableTextBoxListener
        , ICloneable
    {
        // private data members

        private const float	defaultFontSize = 12f;
        /// <summary>
        /// 8.25 points is the size used to write the names of non-readable fonts and to probe the
        /// GDI charset. The 12-point constant above is used only when a resolved size is zero.
        /// </summary>
        private const float DEFAULT_FONTSIZE = 8.25f;
        /// <summary>
        /// Drawn in the font itself after the font's name, when that font's name would not be
        /// legible in its own glyphs.
        /// </summary>
        private const string SAMPLE_TEXT = "AbCdEfGhIj";
        private ArrayList fontNameList = null;
        private System.EventHandler installedFontsChangedHandler = null;
		private bool showFontNamesInFont = true;
		private Bitmap trueTypeFontImage = null;
		private bool showFontTypeIndicator = true;
		/// <summary>
		/// Starts true so the first population actually fills the list.
		/// </summary>
		private bool repopulateValueList = true;
		/// <summary>
		/// A value of -1 means the width has not been measured yet.
		/// </summary>
		private int longestItemWidth = -1;
        private ValueList internalValueList  = null;
        private int selectedIndexBeforeDropDown = -1;
        /// <summary>
        /// Cached so that the same delegate instance added in Initialize is removed in OnDispose.
        /// </summary>
        private DrawValueListItemEventHandler drawValueListItemHandler = null;

        #region Constructors

        /// <summary>
        /// Constructs a new FontNameEditor
        /// </summary>
		public FontNameEditor() : base()
		{
            this.Initialize();
		}

        /// <summary>
        /// Constructs a new FontNameEditor
        /// </summary>
        /// <param name="defaultOwner">Default owner</param>
		public FontNameEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
            this.Initialize();
		}

        #endregion //Constructors

        #region OnDispose

        /// <summary>
        /// OnDispose
        /// </summary>
        protected override void OnDispose()
        {
            // Unhook from the font installed event
            // 
            try
            {
                // Unhooking failures are swallowed so the rest of disposal still runs.
                this.HookIntoInstalledFontsChangedEvent(false);
            }
            catch
            {
            }

            if (this.internalValueList != null)
            {
                this.internalValueList.InitializeValueListItems -= new System.EventHandler(this.OnInitializeValueListItems);
            }

            this.InternalValueList.DrawValueListItem -= this.DrawValueListItemHandler;
            this.drawValueListItemHandler = null;

            // let the base do its thing
            base.OnDispose();
        }

        #endregion //OnDispose

        #region GetFontNameList
        internal ArrayList GetFontNameList()
        {
            if (null == this.fontNameList)
            {
                // Built once and reused until OnInstalledFontsChanged discards it.
                this.fontNameList = new ArrayList(50);
                InstalledFontCollection installedFonts = new InstalledFontCollection();
                foreach (FontFamily installedFont in installedFonts.Families)
                {
                    // Mono lists a family once for each of its font files
                    if (!this.fontNameList.Contains(installedFont.Name))
                        this.fontNameList.Add(installedFont.Name);
                }
                // Sorted, so the drop down lists the names alphabetically.
                this.fontNameList.Sort();  
            }
            return this.fontNameList;
        }
        #endregion //GetFontNameList
        #region GetFontNameListCount
        internal int GetFontNameListCount()
        {
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            if (null != installedFonts)
                return installedFonts.Families.GetLength(0);
            else
                return 0;   
        }
        #endregion //GetFontNameListCount

        #region PopulateValueListWithFontNames
        internal void PopulateValueListWithFontNames()
        {
            // Don't repopulate the list if it doesn't need it
            // 
            if (!this.repopulateValueList)
                return;

            // Cleared before any work, so calls made while the list is being filled return at
            // once.
            this.repopulateValueList = false;

            ArrayList fontNames = this.GetFontNameList();

            // If the counts are the same the list probably hasn't
            // changed since last time, so don't bother repopulating
            // it (just bump the contents version to bump the version
            // number so that redraws will occur and the longest item
            // width will get recalculated)
            //
            if (this.InternalValueList.ValueListItems.Count == fontNames.Count)
            {
                this.InternalValueList.BumpContentsVersion();
                return;
            }

            // Remove any existing items first...
            //
            this.InternalValueList.ValueListItems.Clear();

            ValueListItem newItem = null;

            foreach (string fontName in fontNames)
            {
                // The font name is both the item's value and its display text, so the item text
                // can be used directly as a font name.
                newItem = this.InternalValueList.ValueListItems.Add(fontName);
                // If we're trying to show them in their specific font make sure
                // that the items appearance Name is set to the corresponding font.
                //
                if (this.showFontNamesInFont)
                    newItem.Appearance.FontData.Name = fontName;
            }

            this.InternalValueList.BumpContentsVersion();
        }
        #endregion //PopulateValueListWithFontNames

        #region PermissionsSafeIsFontHumanReadable
        internal bool PermissionsSafeIsFontHumanReadable(string fontName)
        {
            try
            {
				// Asserts unmanaged-code permission so the readability check can run for partially
				// trusted callers. The assertion lasts until this method returns.
				SecurityPermission perm = 
					new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				perm.Assert();

                return DrawUtility.IsFontHumanReadable(fontName);
            }
            catch
            {
                // if all else fails then try to create a regular font using
                // the specific font and if it uses SYMBOL_CHARSET (2) for the 
                // GdiCharSet property then return true, assuming it must be a symbol font
                //
                Font symFont = new Font(fontName, DEFAULT_FONTSIZE);
                if (null == symFont)
                    return false;
                int charSet = symFont.GdiCharSet;
                bool isSymbol = 2 == charSet;
                symFont.Dispose();
                return isSymbol;
            }			        
        }
        #endregion //PermissionsSafeIsFontHumanReadable

		#region GetImageRect

		private Rectangle GetImageRect( Rectangle bounds, ref Image image )
		{
			if ( image == null )
				return Rectangle.Empty;

			// Width over height. For a 16x16 icon in a 20-pixel-high row, the target size is
			// 18x18, which is clamped to 16x16. The rectangle goes at Left+1 and Top+10-8, so the
			// image is never scaled up.
			float ratio = (float)image.Width / (float)image.Height;
			Size imageSizeMax = new Size( image.Width, image.Height );

			// The image can occupy the height of the cell, 
			// minus the border, minus 2 pixels on top and bottom
			//
			Size imageSizeDest = 
				new Size( (int)((bounds.Height - 2) * ratio), bounds.Height - 2 );

 			imageSizeMax.Width = Math.Min( imageSizeDest.Width,
				imageSizeMax.Width );

			imageSizeMax.Height = Math.Min( imageSizeDest.Height,
				imageSizeMax.Height );
			
			return new Rectangle( bounds.Left + 1, 
				bounds.Top + bounds.Height / 2 - imageSizeMax.Height / 2, 
				imageSizeMax.Width, imageSizeMax.Height );
		}
		#endregion //GetImageRect

        #region LongestItemWidth
        private int LongestItemWidth
        {
            get
            {
                // Cached after the first measurement; OnInstalledFontsChanged resets it to -1.
                if (this.longestItemWidth >= 0)
                    return this.longestItemWidth;

				// Returns -1 without caching when there is no owner control yet, so a later call
				// measures again.
				if ( null == this.InternalValueList.Owner.Control )
					return -1;

                Graphics graphics = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);
				Font previewFont = new Font( FontFamily.GenericSansSerif.Name, DEFAULT_FONTSIZE );
				Font itemFont = null;
				int maxHeight = 0;
				int maxWidth = 0;

				foreach ( ValueListItem item in this.InternalValueList.ValueListItems )
				{
					// Each item is measured on its own. For a non-readable font the width is the
					// name in sans-serif, plus a 2-pixel gap, plus the sample text in the font
					// itself.
					maxWidth = 0;
					maxHeight = 0;

					string itemText = item.DisplayString;
                    
                    if ( this.showFontNamesInFont &&
                        !this.PermissionsSafeIsFontHumanReadable(itemText))
					{
						Size textSize = graphics.MeasureString( itemText, previewFont ).ToSize();
						maxWidth += textSize.Width + 2;
						itemText = SAMPLE_TEXT;
						maxHeight = textSize.Height;
					}

					AppearanceData appearance = item.Appearance.Data;
					AppearancePropFlags requestedProperties = AppearancePropFlags.FontData;
					this.InternalValueList.Owner.ResolveValueListAppearance( ref appearance, requestedProperties );
					
					if ( appearance.HasFontData )
					{
						// A zero size means unset, so the 12-point default is used, the same as in
						// drawing.
						if ( appearance.FontData.SizeInPoints == 0 )
							appearance.FontData.SizeInPoints = defaultFontSize;

                        itemFont = appearance.FontData.CreateFont( this.InternalValueList.Owner.Control.Font );
					}

					// Resolve the font to use
					//
					Font font = null != itemFont ? itemFont : this.InternalValueList.Owner.Control.Font;

					// Calculate the width of the item text
					//
                 	Size itemSize = graphics.MeasureString( itemText, font ).ToSize();
                    maxWidth += itemSize.Width;
					maxHeight = Math.Max(maxHeight, itemSize.Height);

					if ( null != itemFont )
						itemFont.Dispose();

					this.longestItemWidth = Math.Max( maxWidth, this.longestItemWidth );
				}

				// Account for the image if we're going to display one (like the font file icon).
				//
				if ( this.ShowFontTypeIndicator )
				{
					// The icon is capped at the height of the last measured item plus 2 pixels.
					int imageWidth = this.TrueTypeFontImage.Width;
					imageWidth = Math.Min( imageWidth, maxHeight + 2 );
					this.longestItemWidth += imageWidth;
				}

				DrawUtility.ReleaseCachedGraphics( graphics );
				previewFont.Dispose();

				// Account for the width of the scrollbar if the list has more items 
				// than max drop down items.
				//
				if ( null != this.InternalValueList &&
					this.InternalValueList.ValueListItems.Count > this.InternalValueList.MaxDropDownItems )
				{
					// A scroll bar appears only when there are more items than MaxDropDownItems
					// (12, set in Initialize).
					this.longestItemWidth += SystemInformation.VerticalScrollBarWidth;
				}

                return this.longestItemWidth;
            }
        }
        #endregion LongestItemWidth


        #region	InternalOnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// IEmbeddableTextBoxLister KeyDown method returns false if the key
		/// has been handled by the listener.
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// Base class interceptor.
        /// </para>
        /// </remarks>
        /// <param name="e">
        /// Arguments.
        /// </param>
        protected internal override void InternalOnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
        {	
			//	We need to manually select an item if the text box is not
			//	in edit but we pressed one of the arrow keys
			if ( this.InternalValueList.ValueListItems.Count == 0  )
			{
				// An empty list is loaded on the first navigation key, so arrow keys have items to
				// move through.
				if ( DropDownStyle.DropDownList == this.DropDownStyle )
				{
					if ( Keys.Right == e.KeyData || Keys.Left == e.KeyData )
						this.RefreshList();
				}

				if (Keys.Up == e.KeyData || 
					Keys.Down == e.KeyData || 
					Keys.PageUp == e.KeyData || 
					Keys.PageDown == e.KeyData || 
					Keys.Home == e.KeyData || 
					Keys.End == e.KeyData)
					this.RefreshList();
			}
			 
			if ( (e.KeyData == Keys.Escape) && this.IsDroppedDown && 
				this.ValueList != null )
			{
                // Escape restores the selection taken in DoDropDown before closing, which discards
                // the browsing done in the list.
                this.ValueList.SelectedItemIndex = this.selectedIndexBeforeDropDown;
				this.ValueList.CloseUp();
				e.Handled = true;
				return;
			}

			// Enter with the list closed commits the selected item to the MRU list. Bumping the
			// version forces the list to redraw.
			if ( e.KeyData == Keys.Enter && this.HasMRUList && !this.IsDroppedDown )
			{
				IMRUListProvider mruList = this;
                ValueListItem item = this.InternalValueList.SelectedItem as ValueListItem;
                if (mruList != null && item != null)
				{
					mruList.OnSelectionChangeCommitted( item );
					this.InternalValueList.BumpContentsVersion();
					e.Handled = true;
					return;
				}
			}
					
			base.InternalOnEmbeddableTextBoxListenerKeyDown (e);
        }
        #endregion // InternalOnEmbeddableTextBoxListenerKeyDown

        #region ValueList
        /// <summary>
        /// Gets the <b>ValueList</b> object associated with the control 
        /// </summary>
        public override IValueList ValueList
        {
            get 
            {
                return this.InternalValueList;
            }
        }
        #endregion //ValueList

		#region InternalValueList
		/// <summary>
		/// Gets the value list that holds the font names.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValueList InternalValueList
		{
			get
			{
				if ( this.internalValueList == null )
				{
                    // Created lazily with this editor as its owner. Hooking
                    // InitializeValueListItems lets the list fill itself with font names when it
                    // needs its items.
                    this.internalValueList = new ValueList();
                    IValueList list = this.internalValueList as IValueList;
					list.Activate( this );
                    this.internalValueList.InitializeValueListItems += new System.EventHandler(this.OnInitializeValueListItems);
                }

				return this.internalValueList;
			}
        }
        #endregion //InternalValueList

        #region OnInitializeValueListItems
        private void OnInitializeValueListItems(object sender, System.EventArgs e)
        {
            this.PopulateValueListWithFontNames();
        }
        #endregion //OnInitializeValueListItems

        #region Initialize

        internal void Initialize()
        {
            try
            {
                try
                {
                    // Failures hooking system events are swallowed so the editor can still be
                    // built without font-change tracking.
                    this.HookIntoInstalledFontsChangedEvent(true);
                    this.HookIntoApplicationIdleEvent(true);
                }
                catch
                { }

                // Set the base class's property by default to true so that the
                // MRU list shows up by default
                this.HasMRUList = true;
                // The number of visible rows before a scroll bar appears, which LongestItemWidth
                // adds room for.
                this.InternalValueList.MaxDropDownItems = 12;
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.InternalValueList.DrawMode = this.DrawMode;
                this.MaxMRUItems = 10;
                // -1 makes DropDownListWidthResolved measure the longest item.
                this.InternalValueList.DropDownListWidth = -1;

                this.InternalValueList.DrawMode = DrawMode.OwnerDrawFixed;
                this.InternalValueList.DropDownListAlignment = DropDownListAlignment.Left;

                // The editor supplies the most-recently-used items shown at the top of the list.
                this.InternalValueList.MRUListProvider = this;
                // Uses the cached delegate so OnDispose can remove it.
                this.InternalValueList.DrawValueListItem += this.DrawValueListItemHandler;
            }
            catch
            { }
        }
        #endregion //Initialize

        #region HookIntoInstalledFontsChangedEvent
        private void HookIntoInstalledFontsChangedEvent(bool hook)
        {
            // we need to know when the user installs a new font
            // so that the value list gets updated to reflect the changes
            // if that value list is visible
            //
            if ( hook )
                Microsoft.Win32.SystemEvents.InstalledFontsChanged += this.InstalledFontsChangedHandler;
            else
            {
                Microsoft.Win32.SystemEvents.InstalledFontsChanged -= this.InstalledFontsChangedHandler;
                // Cleared so a later hook creates a new delegate.
                this.installedFontsChangedHandler = null;
            }
        }
        #endregion //HookIntoInstalledFontsChangedEvent

        #region HookIntoApplicationIdleEvent
        private void HookIntoApplicationIdleEvent(bool hook)
        {
            // we need to know when the user installs a new font
            // so that the value list gets updated to reflect the changes
            // if that value list is visible
            //
            if (hook)
                Application.Idle += new EventHandler(this.OnApplicationIdle);
            else
                Application.Idle -= new EventHandler(this.OnApplicationIdle);
        }
        #endregion //HookIntoApplicationIdleEvent

        #region GetItemFont

        /// <summary>
        /// Returns true when the font handed back was created here and must be disposed by the
        /// caller. On false the owner control's font is returned, and the caller must not dispose
        /// it.
        /// </summary>
        private bool GetItemFont(FontData fontData, DrawValueListItemEventArgs args, out Font font, out int itemWidth)
        {
            Font baseFont = fontData.CreateFont(this.InternalValueList.Owner.Control.Font);

            // When no font can be created, fall back to the control's font and still measure the
            // width.
            if (null == baseFont)
            {
                font = this.InternalValueList.Owner.Control.Font;

                // Determine the itemWidth via an extra Measure call...
                Graphics graphics = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);
                itemWidth = graphics.MeasureString(args.ValueListItem.DisplayText, font).ToSize().Width;
                DrawUtility.ReleaseCachedGraphics(graphics);
                
                return false;
            }

            Graphics g = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);

            bool done = false;
            itemWidth = 0;

			float point = baseFont.SizeInPoints;

            // Shrinks the font half a point at a time until the measured text is shorter than the
            // row, so each preview fits its fixed-height owner-drawn row.
            while (!done)
            {
                Size size = g.MeasureString(args.ValueListItem.DisplayText, baseFont).ToSize();
                itemWidth = size.Width;

                FontStyle style = baseFont.Style;
                string fontName = baseFont.Name;
				float pointWidth = baseFont.SizeInPoints;

                if (size.Height >= args.DrawItemEventArgs.Bounds.Height)
                {
                    pointWidth = baseFont.SizeInPoints;

                    pointWidth -= 0.5f;

                    // Stops at 1 point even if the text is still too tall, so the loop always
                    // ends.
                    if (pointWidth < 1)
                    {
                        pointWidth = 1;
                        done = true;
                    }

                    if (null != baseFont)
                        baseFont.Dispose();

                    baseFont = new Font(fontName, pointWidth, style);
                }
                else
                {
                    done = true;
                    if (point != pointWidth)
                    {
                        // Only runs when the loop above shrank the font. It grows the font again
                        // in 0.05-point steps for just under half a point and keeps the last size
                        // that still fits. For example, a 12-point font that first fits at 10.5
                        // tries 10.5, 10.55 and so on up to 10.95; if 10.7 is too tall, 10.65 is
                        // used.
                        for (float i = pointWidth; i < pointWidth + .5f; i += .05f)
                        {
                            if (null != baseFont)
                                baseFont.Dispose();
                            
							// Instead of using the baseFont.Style we have to use the style corresponding to the specified font
							// otherwise could result with bold fonts for example.
							baseFont = new Font(baseFont.Name, i, style);

                            size = g.MeasureString(args.ValueListItem.DisplayText, baseFont).ToSize();
                            if (size.Height >= args.DrawItemEventArgs.Bounds.Height)
                            {
                                if (null != baseFont)
                                    baseFont.Dispose();
                                // Instead of using the baseFont.Style we have to use the style corresponding to the specified font
                                // otherwise could result with bold fonts for example.
                                baseFont = new Font(baseFont.Name, i - .05f, style);
                                break;
                            }
                        }
                    }
                }
            }
			
			font = baseFont;
			if (null!=g)
				DrawUtility.ReleaseCachedGraphics(g);
			
			return true;
        }
        #endregion // GetItemFont

        #region DoDropDown

        /// <summary>
        /// Populates and sizes the font list before dropping it down.
        /// </summary>
        protected override bool DoDropDown()
        {
            // Captured before the list opens, so Escape can restore it in the key handler.
            this.selectedIndexBeforeDropDown = this.ValueList.SelectedItemIndex;
            this.ValueList.Activate(this);

            // Must run before the width is resolved, because LongestItemWidth measures the items
            // that are present.
            this.PopulateValueListWithFontNames();
			
			// Once assigned, the list width is no longer -1, so later drop downs use this stored
			// value and do not measure again.
			this.InternalValueList.DropDownListWidth = this.DropDownListWidthResolved;
            int additionalWidth = this.ElementBeingEdited.Owner
                .GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);
            additionalWidth += this.ElementBeingEdited.Rect.Width;

            ((Control)this.internalValueList.DropDown).Parent = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

            // The list is never narrower than the edited element's width plus the owner's extra
            // width.
            this.InternalValueList.DropDownListWidth = Math.Max(this.InternalValueList.DropDownListWidth, additionalWidth);
            this.InternalValueList.DropDown.DrawMode = this.DrawMode;
           
			// Set the dialog font the same as the control's so that the same font
			// is used for the value list
			//
			if ( this.ShowFontNamesInFont )
			{
				// When previewing fonts, the drop down itself uses a sans-serif font at the
				// resolved size. Each item's own font is applied in OnDrawValueListItem.
				AppearanceData appData = new AppearanceData();	
				AppearancePropFlags requestedProps = AppearancePropFlags.FontSize;
                IValueListOwner owner = this;
                owner.ResolveValueListAppearance( ref appData, requestedProps );

                // A size of zero means no size was resolved; 12 points is used instead.
                if (appData.FontData.SizeInPoints == 0)
                    appData.FontData.SizeInPoints = defaultFontSize;

                ((Control)this.InternalValueList.DropDown).Font = new Font(FontFamily.GenericSansSerif, appData.FontData.SizeInPoints);
            }
			else
			{
                IValueListOwner thisAsOwner = this;
                if (null != thisAsOwner)
                {
                    AppearanceData appData = new AppearanceData();	
                    AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                    thisAsOwner.ResolveValueListAppearance( ref appData, requestedProps );
                    if ( appData.HasFontData )
                    {
                        Font newFont = appData.CreateFont(((Control)this.InternalValueList.DropDown).Font);
                                               
                        if ( null != newFont )
                            ((Control)this.InternalValueList.DropDown).Font = newFont;
                    }
                    else
                    {
                        // Ensure that the drop down's font matches the font of the
                        // control that owns the element being edited.
                        //
                        Control owningControl = this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );
                        if ( null != owningControl )
                            ((Control)this.InternalValueList.DropDown).Font = owningControl.Font;
                    }
                }
            }

			return base.DoDropDown();
        }
        #endregion // DoDropDown

		#region InternalResolveValueListAppearance

		internal protected override void InternalResolveValueListAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			// Without an element being edited, only the editor's defaults apply.
			if ( null != this.ElementBeingEdited )
			{
				this.ElementBeingEdited.Owner.ResolveAppearance( this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps );
				this.ResolveRemainingDefaults( ref appData, requestedProps );
			}
			else
			{
				this.ResolveRemainingDefaults( ref appData, requestedProps );
			}
        }

		#endregion // InternalResolveValueListAppearance

        #region ShowFontNamesInFont

		/// <summary>
		/// When set to true each item in the drop down's list will be previewed 
		/// in the font it represents.  The default is <b>True</b>.
		/// </summary>
        /// 
        /// <remarks>
        /// <para class="body">
        /// If set to true when the user opens the <i>Font Name Editor</i> they will be able to 
        /// see what each of the fonts available in the default list will look like (e.g. verdana 
        /// and webdings).
        /// </para>
        /// </remarks>
		public bool ShowFontNamesInFont
		{
			get
			{
				return this.showFontNamesInFont;
			}
			
			set
			{
				if ( value != this.showFontNamesInFont )
				{
					this.showFontNamesInFont = value;

					if ( !this.showFontNamesInFont )
					{
                        foreach (ValueListItem item in this.InternalValueList.ValueListItems)
						{
							// Existing items are updated at once. The flag below also forces the
							// next population to run.
							item.Appearance.FontData.Reset();
						}
					}
					else
					{
                        foreach (ValueListItem item in this.InternalValueList.ValueListItems)
						{
							item.Appearance.FontData.Name = item.DisplayText;
						}
					}

					this.repopulateValueList = true;
				}
			}
		}

        #endregion // ShowFontNamesInFont

        #region ShowFontTypeIndicator

		/// <summary>
		/// When set to true, each item in the value list will show a TrueType font 
		/// indicator icon in front of the name of the font.
		/// </summary>
        /// 
        /// <remarks>
        /// <para class="body">
        /// When <b>ShowFontTypeIndicator</b> is set to true a single TrueType icon 
        /// will appear next to each font name in the default list so that the user 
        /// know what fonts are TrueType.  This is useful if the <i>FontNameEditor</i> 
        /// is being used in an environment such as web forms which do not support 
        /// different types of fonts.
        /// </para>
        /// </remarks>
		public bool ShowFontTypeIndicator
		{
			get
			{
				return this.showFontTypeIndicator;
			}

			set
			{
				if ( value != this.showFontTypeIndicator )
				{
					this.showFontTypeIndicator = value;
					this.repopulateValueList = true;
				}
			}
		}

        #endregion // ShowFontTypeIndicator

		#region TrueTypeFontImage
		internal Bitmap TrueTypeFontImage
		{
			get
			{
				if ( null == this.trueTypeFontImage )
				{
					// The resource is looked up relative to this type's namespace, then cached for
					// the editor's lifetime.
					Stream stream =
						GetType().Module.Assembly.GetManifestResourceStream( GetType(), "TrueTypeFont.ico" );
					this.trueTypeFontImage = (Bitmap)( Image.FromStream( stream ) );
					stream.Close();
				}
				return this.trueTypeFontImage;
			}
		}
		#endregion //TrueTypeFontImage

		#region DropDownListWidthResolved
		internal int DropDownListWidthResolved
		{
			get
			{
				// -1 means size the list to the widest item.
				if ( this.InternalValueList.DropDownListWidth == -1 )
					return this.LongestItemWidth;
				else
					return this.InternalValueList.DropDownListWidth;
			} 
		}
		#endregion //DropDownListWidthResolved

		#region IsSymbolFont
		/// <summary>
		/// Returns true if the specified font is a symbol font.
		/// </summary>
		public bool IsSymbolFont( string fontName )
		{
			return !this.PermissionsSafeIsFontHumanReadable(fontName);
		}
		#endregion //IsSymbolFont

		#region RefreshList
		/// <summary>
		/// Refreshes the font list
		/// </summary>
		public void RefreshList()
		{
			// Forces the flag so population runs. When the item count equals the font count, it
			// only bumps the contents version.
			this.repopulateValueList = true;
			this.PopulateValueListWithFontNames();
		}
		#endregion //RefreshList

		#region GetValueList
		/// <summary>
		/// Returns the value list associated with the specified element.  Typically this 
		/// will return the value list with you can obtain my directly getting the ValueList 
		/// property but subclasses can override this and return value lists that are specific
		/// to the context in which the editor is being used.
		/// </summary>
		/// <param name="element">The UIElement containing this editor</param>
		/// <returns>The ValueList to use</returns>
		protected internal override IValueList GetValueList(EmbeddableUIElementBase element)
		{
			return this.ValueList;
		}
		#endregion //GetValueList

		#region CanEditType
		/// <summary>
		/// Returns whether the editor is capable of creating an embeddable editor (EmbeddableEditorBase) 
		/// which is capable of displayin and/or editing a value of the specified type
		/// </summary>
		/// <param name="type">The type of value to be edited</param>
		/// <returns>True if this editor can edit a value of the specified type. If the method returns false
		/// then CreateEmbeddableEditor will throw an ArgumentException</returns>
        /// <remarks>
        /// <para class="body">
        /// Typically the way embeddable editors are used is that the owner (grid, combobox etc.) will call 
        /// CreateEditor of an editor provider (EmbeddableEditorProviderBase derived class) and the provider 
        /// will return its editor. Before returning the editor, the provider will call CanEditType to make 
        /// sure the editor can edit the type. Provider will call CreateEmbeddableEditor only if the editor 
        /// can edit the type. The provider will then assign the EditType to the editor  instance it returned 
        /// from CreateEditor of the IProvideEmbeddableEditors.
        /// </para>
        /// </remarks>
		public override bool CanEditType( Type type )
		{
			// A data filter lets any type through; without one only string or object is accepted.
			if ( null != this.DataFilter )
				return true;

			return type == typeof(string) || type == typeof(object);
		}
		#endregion //CanEditType

		#region CanRenderType
		/// <summary>
		/// Returns whether the editor is capable of rendering the specified type of value.
		/// </summary>
		/// <param name="type">The type of value to be rendered</param>
		/// <returns>True if this editor can render the specified type.  Ui elements may 
		/// call this method to determine if this type of editor can render the value
		/// of a particular type</returns>
		public override bool CanRenderType(Type type)
		{
			if ( null != this.DataFilter )
				return true;

			return type == typeof(string) || type == typeof(object);
		}
		#endregion //CanRenderType

        #region InstalledFontsChangedHandler
        /// <summary>
        /// Event handler delegate.
        /// </summary>
        protected System.EventHandler InstalledFontsChangedHandler
        {
            get
            {
                // Cached so the same instance is used to subscribe and to unsubscribe.
                if (null == this.installedFontsChangedHandler)
                {
                    this.installedFontsChangedHandler = new System.EventHandler(this.OnInstalledFontsChanged);
                }
                return this.installedFontsChangedHandler;
            }
        }
        #endregion //InstalledFontsChangedHandler

        #region OnInstalledFontsChanged
        /// <summary>
        /// Called when the installed fonts on the system changes. This method clears the font list so
        /// the list get repopulated with the new list of fonts, if necesary.
        /// </summary>
        protected virtual void OnInstalledFontsChanged(object sender, EventArgs e)
        {
            // Only invalidates the caches. The list is rebuilt on the next population from a drop
            // down, a refresh or an idle pass.
            if (null != this.fontNameList)
                this.fontNameList.Clear();
            this.fontNameList = null;
            this.repopulateValueList = true;
            this.longestItemWidth = -1;
        }
        #endregion //OnInstalledFontsChanged

        #region OnApplicationIdle
        /// <summary>
        /// Called when the application is idle. Repopulates the font list if the number of installed fonts changed.
        /// </summary>
        protected virtual void OnApplicationIdle(object sender, EventArgs e)
        {
            // we need to know when the user installs a new font
            // so that the value list gets updated to reflect the changes
            // if that value list is visible
            //
            if (!this.repopulateValueList)
            {
                try
                {
                    this.HookIntoApplicationIdleEvent(false);
                }
                catch
                { }
                return;
            }

            // Counts from a fresh collection instead of the cached list, so installs that have not
            // been signalled can still show up as a count change.
            int fontCount = this.GetFontNameListCount();

            if (null != this.InternalValueList && 
                this.InternalValueList.ValueListItems.Count != fontCount)
            {
                this.PopulateValueListWithFontNames();
            }
            else
                this.repopulateValueList = false;
        }
        #endregion //OnApplicationIdle

        #region DrawValueListItemHandler

        /// <summary>
        /// Event handler delegate.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns the delegate used to handle the DrawValueListItem callback from the ValueList associated
        /// with this editor. We need to handle this event in order to custom draw the items in the value list.
        /// </para>
        /// </remarks>
        protected DrawValueListItemEventHandler DrawValueListItemHandler
        {
            get
            {
                if (null == this.drawValueListItemHandler)
                {
                    this.drawValueListItemHandler = new DrawValueListItemEventHandler(this.OnDrawValueListItem);
                }
                return this.drawValueListItemHandler;
            }
        }
        #endregion //DrawValueListItemHandler

        #region OnDrawValueListItem
        /// <summary>
        /// Custom draw method. We need handle it in order to custom and render each item in the drop down list.
        /// </summary>
        internal void OnDrawValueListItem(object sender, DrawValueListItemEventArgs args)
        {
            // When not previewing fonts, the value list draws the item itself.
            if (!this.ShowFontNamesInFont)
                return;

            int iconOffset = 0;

            // set to false so default drawing doesn't occur (NetDraw doesn't seem to work 100%,
            // i.e. doesn't seem to change the properties of the drawitemeventargs so we can take
            // the appropriate course of action to avoid double painting - so we set this explicitly
            // to false
            //
            args.DoDefaultDrawing	= false;

            DrawItemEventArgs drawArgs  = args.DrawItemEventArgs;
            AppearanceData appData      = args.ResolvedAppearance;
            // Tests the Selected bit of the draw state flags.
            bool isHighlighted			= 0 != ( (int)drawArgs.State & (int)DrawItemState.Selected );
            Graphics graphics           = drawArgs.Graphics;


            if ( isHighlighted )
            {
                appData.ForeColor = SystemColors.HighlightText;			
                appData.BackColor = SystemColors.Highlight;
            }

            // Fill background of our cell regardless of the fact that it may be
            // selected too.
            //
            DrawUtility.DrawBackColor(sender as Control, drawArgs.Graphics, ref appData, drawArgs.Bounds, drawArgs.Bounds, true);
        
            int xPos = 1;
            
            Image iconImage = null;
	
			// use the TrueType indicator icon if ShowFontTypeIndicator is true
			// otherwise see if the appdata has an image
			if ( this.ShowFontTypeIndicator )
				iconImage = this.TrueTypeFontImage;
            else if (null != appData.Image)
            {
                ImageList imageList = null;
                IValueListOwner owner = this as IValueListOwner;
                if (owner != null)
                    imageList = owner.ImageList;
                    
                iconImage = DrawUtility.GetImageFromAppearanceData(appData, imageList);
            }


            if ( null != iconImage )
            {
                Rectangle imageRect = this.GetImageRect(drawArgs.Bounds, ref iconImage);
                ImageAttributes imageAttributes = new ImageAttributes();

                drawArgs.Graphics.DrawImage( iconImage, 
                    imageRect,  0, 0, 
                    imageRect.Width, imageRect.Height,
                    GraphicsUnit.Pixel, imageAttributes );

                // Text starts 1 pixel to the right of the icon.
                xPos = imageRect.Right + 1;
                iconOffset += imageRect.Width + 1;
            }

            Font font = null;
            Brush brush = Utilities.CreateSolidBrush(appData.ForeColor);

            //	This section draws the sample text using the same 
            //	font as the font used in the value list item

            int yPos = 0;
            string itemText = args.ValueListItem.DisplayString;
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Near;

            // A non-readable font gets its name in sans-serif first, then the sample text in its
            // own font.
            if (!this.PermissionsSafeIsFontHumanReadable(args.ValueListItem.DisplayString))
            {
                font = new Font(FontFamily.GenericSansSerif.Name, DEFAULT_FONTSIZE);
                Size textSize = graphics.MeasureString(args.ValueListItem.DisplayString, font).ToSize();
                // Centres the text vertically: for a row at Top 0 with Height 20 and a 14-pixel
                // text height, y is 10-7 = 3.
                yPos = drawArgs.Bounds.Top + drawArgs.Bounds.Height / 2 - textSize.Height / 2;
                graphics.DrawString(args.ValueListItem.DisplayString, font, brush, 
                    new Rectangle(xPos, yPos, drawArgs.Bounds.Width - 2, textSize.Height), format); 
                xPos += textSize.Width + 2;

                itemText = SAMPLE_TEXT;

                iconOffset += textSize.Width + 2;

            }

            if (appData.FontData.SizeInPoints == 0)
                appData.FontData.SizeInPoints = defaultFontSize;

            Font f = null;
            int charWidth = 0;
            // f is owned here only when createdNewFont is true.
            bool createdNewFont = this.GetItemFont(appData.FontData, args, out f, out charWidth);
            yPos = drawArgs.Bounds.Top + drawArgs.Bounds.Height / 2 - f.Height / 2;
            graphics.DrawString(itemText, f, brush, new Rectangle(xPos, yPos, drawArgs.Bounds.Width - 2, drawArgs.Bounds.Height), format);

            iconOffset += charWidth;

            // A line under the last MRU item and over the first other item separates the two
            // groups.
            if (this.HasMRUList && this.InternalValueList.IsLastMRUItem(drawArgs.Index))
            {
                Pen pen = Utilities.CreatePen(SystemColors.ControlDark,1f);
                graphics.DrawLine(pen, drawArgs.Bounds.Left + 1, drawArgs.Bounds.Bottom - 2, drawArgs.Bounds.Right, drawArgs.Bounds.Bottom - 2);
                pen.Dispose();
            }

            if (this.HasMRUList && this.InternalValueList.IsFirstNonMRUItem(drawArgs.Index))
            {
                Pen pen = Utilities.CreatePen(SystemColors.ControlDark,1f);
                graphics.DrawLine(pen, drawArgs.Bounds.Left + 1, drawArgs.Bounds.Top, drawArgs.Bounds.Right, drawArgs.Bounds.Top);
                pen.Dispose();
            }

            if (null != font)
                font.Dispose();

            // Only a font created by GetItemFont is disposed; the control's font is left alone.
            if (createdNewFont)
                f.Dispose();

            if (null != brush)
                brush.Dispose();

        }

        #endregion //OnDrawValueListItem

        #region ICloneable Members

        object ICloneable.Clone()
        {
            // Built with the parameterless constructor, then settings are copied from this editor.
            FontNameEditor result = new FontNameEditor();
            result.InitializeFrom( this );
            return result;
		}

		#endregion // ICloneable Members

		#region Clone Members

		/// <summary>
		/// Protected method for copying the class from an embeddable editor source
		/// </summary>
		/// <param name="source">The editor to copy the settings from</param>
		protected override void InitializeFrom(Infragistics.Win.EmbeddableEditorBase source)
		{
			base.InitializeFrom (source);

			FontNameEditor srcFontEditor = source as FontNameEditor;

			if ( null != srcFontEditor )
			{
                // Assign the reference to the internal value list as opposed to reallocating 
                // one from within the InternalValueList property because we want to share it.
                // 
                this.internalValueList = srcFontEditor.internalValueList;

				// Fields are set directly, bypassing the property setters, so the item fonts in
				// the shared list are not rewritten.
				this.showFontNamesInFont = srcFontEditor.showFontNamesInFont;
				this.showFontTypeIndicator = srcFontEditor.showFontTypeIndicator;
			}
		}
		/// <summary>
		/// Returns a clone of this editor
		/// </summary>
		/// <param name="defaultOwner">The owner to use for appearance and value list resolution</param>
		/// <returns>The new editor</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			FontNameEditor result = new FontNameEditor(defaultOwner);
			result.InitializeFrom( this );
			return result;
		}
		#endregion //Clone Members

    }
    #endregion //FontNameEditor Class
}
