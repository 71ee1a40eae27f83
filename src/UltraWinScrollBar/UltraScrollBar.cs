#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

#endregion //Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// Custom Windows Form ScrollBar control with Infragistics features.
    /// </summary>
    [DefaultProperty("Value")]
    [DefaultEvent("Scroll")]
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]        
	[Designer(typeof(UltraScrollBarDesigner), typeof(IDesigner))]
    [ToolboxBitmap(typeof(UltraScrollBar))]
    [UltraLicense("UltraScrollBar")]
	public partial class UltraScrollBar : UltraControlBase, IUltraLicensedComponent
    {        

	    #region Private Variables

        private const bool autoSizeDefault = false;
        private const bool useDefaultContextMenuDefault = false;
        internal const int DEFAULT_CARET_INTERVAL = 500;
        
        private const int WM_CONTEXTMENU = 0x7B;

        private UltraLicense license = null;
        private UltraScrollBarControlUIElement controlUIElement = null;
        private AppearancesCollection appearances = null;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
        private bool autoSize = autoSizeDefault;
        private Size nonAutoSize = new Size(-1, -1);

        private UserPreferenceChangedEventHandler userPreferenceChangedHandler = null;
        private ScrollContextMenu scrollContextMenu = null;

        private bool useDefaultContextMenu = useDefaultContextMenuDefault;
        private UltraControlBase owner = null;
        private EventHandler ownerDisposedHandler = null;
        private PropertyChangedEventHandler ownerPropertyChangedHandler = null;

        private UltraScrollBarEventManager eventManager = null;

        private ScrollBarInfo scrollBarInfo = null;

        private ScrollBarKeyActionMappings keyActionMappings = null;

        private ScrollEventHandler scrollEventHandler = null;

        private ScrollBarInfo.UserPrefChangedEventSink userPreferenceEventSink = null;
        
        private CaretManager caretManager = null;

        #endregion //Private Variables

        #region Constructor
        
        /// <summary>
        /// UltraScrollBar(UltraControlBase owner, Orientation orientation)
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="orientation"></param>
        public UltraScrollBar(UltraControlBase owner, Orientation orientation) : this() 
        {
            // Set the orientation first so the system default sizes also get set as well as default DrawParams.
            //
            this.Orientation = orientation;
            // The owner is assigned directly rather than through Owner, because the field is still
            // null and there is nothing to unhook.
            this.owner = owner;
            this.HookOwner();
        }
        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region About
		/// <summary>
		/// Returns a reference to the <see cref="AboutDialogEditor"/>.
		/// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_About")]
        [LocalizedCategory("LC_Design")]
        [Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ParenthesizePropertyName(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DesignOnly(true)]
		public object About
		{
			get { return null; }
        }

        #endregion About

        #region License

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License { get { return this.license; } }
 
        #endregion License

		#region ControlUIElementBase

        /// <summary>
        /// The <see cref="ControlUIElementBase"/> which is the root element for the 
        /// control's element tree.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // The root element is recreated whenever the previous one has been disposed, so
                // callers always receive an element that is not disposed.
                if (this.controlUIElement == null || this.controlUIElement.Disposed)
                    this.controlUIElement = new UltraScrollBarControlUIElement(this);

                Debug.Assert(this.controlUIElement != null, "No ControlUIElement!");
                return this.controlUIElement;
            }
        }

		#endregion ControlUIElementBase        

        
        #region IsPointDesignTimeActive
        /// <summary>
        /// Determines whether a point is design time active. For the <see cref="UltraScrollBar"/>, this always returns false.
        /// </summary>
        /// <param name="pt">The point on the UltraScrollBar.</param>
        /// <returns>Returns false because <see cref="UltraScrollBar"/> does not support selection.</returns>
        protected internal override bool IsPointDesignTimeActive(System.Drawing.Point pt)
        {
            return false;
        }
        #endregion //IsPointDesignTimeActive        
    
        #region ScrollBarInfo
        /// <summary>
        /// ScrollBarInfo to the instance of UltraScrollBarUIElement
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public ScrollBarInfo ScrollBarInfo
        {
            get
            {                
                if (this.scrollBarInfo == null)
                {
                    // The bar always starts horizontal. Any other orientation is applied
                    // afterwards through the Orientation setter, as the owner constructor does.
                    this.scrollBarInfo = new ScrollBarInfo(this, Orientation.Horizontal, this.Appearances);
                    this.scrollBarInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.scrollBarInfo.Scroll += this.ScrollEventHandler;
                }

                return this.scrollBarInfo;
            }
        }        

        /// <summary>
        /// ShouldSerializeScrollBarInfo
        /// </summary>
        protected bool ShouldSerializeScrollBarInfo()
        {
            // This returns false when ScrollBarInfo was never created, and it checks the field so
            // that it does not create the object just to answer.
            return this.scrollBarInfo != null && this.scrollBarInfo.ShouldSerialize();
        }        


        #endregion ScrollBarInfo

        #region MinMaxButtonsVisible
        /// <summary>
        /// Gets/sets a value which determines whether the UltraScrollBar automatically displays page up and page down buttons.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_MinMaxButtonsVisible")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MinMaxButtonsVisible
        {
            // These wrapper properties are hidden from serialization. Their values are persisted
            // through ScrollBarInfo, which is serialized as Content, so each value is written only
            // once.
            get { return this.ScrollBarInfo.ScrollBarLook.MinMaxButtonsVisible; }
            set { this.ScrollBarInfo.ScrollBarLook.MinMaxButtonsVisible = value; }
        }


        /// <summary>
        /// ShouldSerializeMinMaxButtonsVisible
        /// </summary>
        protected bool ShouldSerializeMinMaxButtonsVisible()
        {
             return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeMinMaxButtonsVisible();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinMaxButtonsVisible()  
        {
            this.ScrollBarInfo.ScrollBarLook.ResetMinMaxButtonsVisible(); 
        }

        #endregion MinMaxButtonsVisible

        #region Orientation
        /// <summary>
        /// Gets/sets a value indicating the orientation of the ScrollBar. Can be vertical or horizontal.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_Orientation")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Orientation Orientation
        {
            get
            {
                return this.ScrollBarInfo.Orientation;
            }
            set
            {
                this.ScrollBarInfo.Orientation = value;
            }
        }


        /// <summary>
        /// ShouldSerializeOrientation
        /// </summary>
        protected bool ShouldSerializeOrientation()
        {
            return this.ScrollBarInfo.ShouldSerializeOrientation();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetOrientation() 
        {
            this.ScrollBarInfo.ResetOrientation(); 
        }

        #endregion Orientation

        #region ScrollBarArrowStyle
        /// <summary>
        /// Gets/sets the arrow style for the page up and page down buttons. They can be displayed horizontally or vertically.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_ScrollBarArrowStyle")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollBarArrowStyle ScrollBarArrowStyle
        {
            get { return this.ScrollBarInfo.ScrollBarLook.ScrollBarArrowStyle; }
            set { this.ScrollBarInfo.ScrollBarLook.ScrollBarArrowStyle = value; }
        }


        /// <summary>
        /// ShouldSerializeScrollBarArrowStyle
        /// </summary>
        protected bool ShouldSerializeScrollBarArrowStyle()
        {
            return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeScrollBarArrowStyle();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarArrowStyle()  
        { 
            this.ScrollBarInfo.ScrollBarLook.ResetScrollBarArrowStyle(); 
        }

        #endregion ScrollBarArrowStyle

        #region Minimum
        /// <summary>
        /// Gets/sets the minimum value allowable by the control.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_Minimum")]
        [LocalizedCategory("LC_Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Minimum
        {
            get
            {
                return this.ScrollBarInfo.Minimum;
            }
            set
            {
                this.ScrollBarInfo.Minimum = value;
            }
        }


        /// <summary>
        /// ShouldSerializeMinimum
        /// </summary>
        protected bool ShouldSerializeMinimum()
        {
            return this.ScrollBarInfo.ShouldSerializeMinimum();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinimum() 
        {
            this.ScrollBarInfo.ResetMinimum();
        }

        #endregion Minimum

        #region Maximum
        /// <summary>
        /// Gets/sets the maximum value allowable by the control.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_Maximum")]
        [LocalizedCategory("LC_Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Maximum
        {
            get
            {
                return this.ScrollBarInfo.Maximum;
            }
            set
            {
                this.ScrollBarInfo.Maximum = value;
            }
        }


        /// <summary>
        /// ShouldSerializeMaximum
        /// </summary>
        protected bool ShouldSerializeMaximum()
        {
            return this.ScrollBarInfo.ShouldSerializeMaximum();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximum() 
        { 
            this.ScrollBarInfo.ResetMaximum();
        }

        #endregion Maximum

        #region Value
        /// <summary>
        /// Gets/sets the current value of the ScrollBar. The value cannot be less than the Minimum or greater than the GetMaximumDragValue. The value will be set to whichever is closest. Fires the Scroll event on change.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_Value")]
        [LocalizedCategory("LC_Behavior")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            get
            {
                return this.ScrollBarInfo.Value;
            }
            set
            {
                this.ScrollBarInfo.Value = value;
            }
        }


        /// <summary>
        /// ShouldSerializeValue
        /// </summary>
        protected bool ShouldSerializeValue()
        {
            return this.ScrollBarInfo.ShouldSerializeValue();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetValue() 
        {
            this.ScrollBarInfo.ResetValue();
        }

        #endregion Value

        #region SmallChange
        /// <summary>
        /// Gets/sets the small change amount.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_SmallChange")]
        [LocalizedCategory("LC_Behavior")]        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SmallChange
        {
            get
            {
                return this.ScrollBarInfo.SmallChange;
            }
            set
            {
                this.ScrollBarInfo.SmallChange = value;
            }
        }


        /// <summary>
        /// ShouldSerializeSmallChange
        /// </summary>
        protected bool ShouldSerializeSmallChange()
        {
            return this.ScrollBarInfo.ShouldSerializeSmallChange();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSmallChange()
        { 
            this.ScrollBarInfo.ResetSmallChange(); 
        }

        #endregion SmallChange

        #region LargeChange
        /// <summary>
        /// Gets/sets the large change amount.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_LargeChange")]
        [LocalizedCategory("LC_Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LargeChange
        {
            get
            {
                return this.ScrollBarInfo.LargeChange;
            }
            set
            {
                this.ScrollBarInfo.LargeChange = value;
            }
        }


        /// <summary>
        /// ShouldSerializeLargeChange
        /// </summary>
        protected bool ShouldSerializeLargeChange()
        {
            return this.ScrollBarInfo.ShouldSerializeLargeChange();
        }


        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetLargeChange()
        { 
            this.ScrollBarInfo.ResetLargeChange(); 
        }

        #endregion LargeChange

        #region AutoDisable
        /// <summary>
        /// Gets/sets a value indicating whether the bar should be disabled if it is not scrollable. 
        /// If the Minimum/MaximumDragValue/LargeChange are not set such that it can be scrolled, the bar will be disabled.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_P_AutoDisable")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoDisable
        {
            get { return this.ScrollBarInfo.AutoDisable; }
            set { this.ScrollBarInfo.AutoDisable = value; }
        }


        /// <summary>
        /// ShouldSerializeAutoDisable
        /// </summary>
        protected bool ShouldSerializeAutoDisable()
        {
            return this.ScrollBarInfo.ShouldSerializeAutoDisable();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        public void ResetAutoDisable() 
        { 
            this.ScrollBarInfo.ResetAutoDisable(); 
        }

        #endregion AutoDisable

        #region SubObjectPropChangeHandler
        /// <summary>
        /// Returns the sub object property changed handler
        /// </summary>        
        private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (this.subObjectPropChangeHandler == null)
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);
                return this.subObjectPropChangeHandler;
            }
        }
        #endregion SubObjectPropChangeHandler

        #region Appearance

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraScrollBar_P_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AppearanceBase Appearance
        {
            get { return this.ScrollBarInfo.ScrollBarLook.Appearance; }
            set { this.ScrollBarInfo.ScrollBarLook.Appearance = value; }
		}


        /// <summary>
        /// ShouldSerializeAppearance
        /// </summary>
        protected bool ShouldSerializeAppearance()
        {
            return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeAppearance();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance() 
        {
            this.ScrollBarInfo.ScrollBarLook.ResetAppearance();
        }

        #endregion Appearance

        #region ButtonAppearance

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraScrollBar_P_ButtonAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AppearanceBase ButtonAppearance
        {
            get { return this.ScrollBarInfo.ScrollBarLook.ButtonAppearance; }
            set { this.ScrollBarInfo.ScrollBarLook.ButtonAppearance = value; }
		}


        /// <summary>
        /// ShouldSerializeButtonAppearance
        /// </summary>
        protected bool ShouldSerializeButtonAppearance()
        {
            return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeButtonAppearance();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonAppearance()
        {
            this.ScrollBarInfo.ScrollBarLook.ResetButtonAppearance();
        }

        #endregion ButtonAppearance

        #region ThumbAppearance

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraScrollBar_P_ThumbAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AppearanceBase ThumbAppearance
        {
            get { return this.ScrollBarInfo.ScrollBarLook.ThumbAppearance; }
            set { this.ScrollBarInfo.ScrollBarLook.ThumbAppearance = value; }
        }


        /// <summary>
        /// ShouldSerializeThumbAppearance
        /// </summary>
        protected bool ShouldSerializeThumbAppearance()
        {
            return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeThumbAppearance();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetThumbAppearance()
        {
            this.ScrollBarInfo.ScrollBarLook.ResetThumbAppearance();
        }

        #endregion ThumbAppearance

        #region TrackAppearance

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraScrollBar_P_TrackAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AppearanceBase TrackAppearance
        {
            get { return this.ScrollBarInfo.ScrollBarLook.TrackAppearance; }
            set { this.ScrollBarInfo.ScrollBarLook.TrackAppearance = value; }
		}


        /// <summary>
        /// ShouldSerializeTrackAppearance
        /// </summary>
        protected bool ShouldSerializeTrackAppearance()
        {
            return this.ScrollBarInfo.ScrollBarLook.ShouldSerializeTrackAppearance();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTrackAppearance()
        {
            this.ScrollBarInfo.ScrollBarLook.ResetTrackAppearance();
        }

        #endregion TrackAppearance

        #region Appearances

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraScrollBar_P_Appearances")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]        
		public AppearancesCollection Appearances
        {
            get
            {
                if (this.appearances == null)
                {
                    // The collection is stored in the field before ScrollBarInfo is read. The
                    // ScrollBarInfo getter passes Appearances to its constructor, so doing it the
                    // other way round would make the two getters call each other without end.
                    this.appearances = new AppearancesCollection(null);
                    this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.ScrollBarInfo.ScrollBarLook.InitializeAppearances(this.appearances);                    
                }

                return this.appearances;
            }
        }

        /// <summary>
        /// ShouldSerializeAppearances
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            return this.appearances != null && this.appearances.Count > 0;
        }
        
        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void ResetAppearances()
        {
            // If the collection was never created there is nothing to clear or announce. An empty
            // collection is not serialized.
            if (null != this.appearances)
            {
                this.appearances.Clear();
                this.NotifyPropChange(ScrollBarPropertyIds.Appearances);
            }
        }

        #endregion //Appearances
         
		#region AutoSize

        [LocalizedDescription("LD_UltraScrollBar_P_AutoSize")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoSize
        {
            get { return this.autoSize; }
            set
            {
                if (value != this.autoSize)
                {
                    this.autoSize = value;

                    if (value == true)
                    {
                        // enable autosize
                        if (this.Orientation == Orientation.Horizontal)
                        {
                            this.SetStyle(ControlStyles.FixedHeight, true);
                            // The current height is saved as the value to restore when AutoSize is
                            // turned off. FixedHeight keeps the height unchanged when the control
                            // is auto-scaled.
                            this.nonAutoSize.Height = this.Height;
                            this.Height = SystemInformation.HorizontalScrollBarHeight;
                        }
                        else
                        {
                            this.SetStyle(ControlStyles.FixedWidth, true);
                            this.nonAutoSize.Width = this.Width;
                            this.Width = SystemInformation.VerticalScrollBarWidth;
                        }
                    }
                    else
                    {
                        // disable autosize
                        this.SetStyle(ControlStyles.FixedHeight, false);
                        // Both styles are cleared whatever the current orientation is, so a style
                        // set before a later orientation change is removed as well.
                        this.SetStyle(ControlStyles.FixedWidth, false);

                        // The size comes back from NonAutoSize, which falls back to the current
                        // size when nothing was saved.
                        if (this.Orientation == Orientation.Horizontal)
                            this.Height = this.NonAutoSize.Height;
                        else
                            this.Width = this.NonAutoSize.Width;
                    }

                    this.NotifyPropChange(ScrollBarPropertyIds.AutoSize);
                }

            }
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoSize()
        {
            // Going through the setter restores the saved non-autosize dimension.
            this.AutoSize = false;
        }

        #endregion AutoSize

        #region NonAutoSize

        [EditorBrowsable(EditorBrowsableState.Never)]
        [LocalizedDescription("LD_UltraScrollBar_P_NonAutoSize")]
        [Browsable(false)]
        public Size NonAutoSize
        {
            // A dimension of -1 means it has not been captured yet, and the first read fills it
            // from the current size. For example, (-1,-1) on an 80x17 bar reads as (80,17).
            get
            {
                // if the autosize size is not set, and we we're not autosizing
                if (this.nonAutoSize.Width < 0 )
                    this.nonAutoSize.Width = this.Width;

                if (this.nonAutoSize.Height < 0)
                    this.nonAutoSize.Height = this.Height;

                return this.nonAutoSize;
            }
            set
            {
                // Negative values are rejected, so -1 can only come from the field's initial value
                // and stays reserved as the "not captured" marker.
                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentOutOfRangeException();

                this.nonAutoSize = value;
                this.NotifyPropChange(ScrollBarPropertyIds.NonAutoSize);
            }
        }


        /// <summary>
        /// ShouldSerializeNonAutoSize
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeNonAutoSize()
        {
            // This always returns true, so NonAutoSize is always written out and ShouldSerialize
            // below is always true.
            return true; 
        }

        #endregion NonAutoSize

        #region UIElement

        [LocalizedDescription("LD_UltraScrollBar_P_UIElement")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraScrollBarControlUIElement UIElement
        {
            get
            {
                return (UltraScrollBarControlUIElement)this.ControlUIElement;
            }
        }

        #endregion UIElement

		#region ButtonStyle

        [LocalizedDescription("LD_UltraScrollBar_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementButtonStyle ButtonStyle
        {
            get { return this.ScrollBarInfo.ButtonStyle; }
            set { this.ScrollBarInfo.ButtonStyle = value; }
        }


        /// <summary>
        /// ShouldSerializeButtonStyle
        /// </summary>
        protected bool ShouldSerializeButtonStyle()
        {
            return this.ScrollBarInfo.ShouldSerializeButtonStyle();
        }

        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonStyle() 
        {
            this.ScrollBarInfo.ResetButtonStyle();
        }

        #endregion ButtonStyle

        #region ButtonStyleResolved

        /// <summary>
        /// Returns the actual style of the buttons used in the scrollbar. Taking into account
        /// the inherited style and adjusting for the current flat mode.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
                // The inherited style from ScrollBarInfo is adjusted for the control element's
                // current flat mode.
                return DrawUtility.AdjustedButtonStyle(this.ScrollBarInfo.ButtonStyleResolved, this.ControlUIElement);
            }
        }

        #endregion ButtonStyleResolved

        #region UseDefaultContextMenu

        [LocalizedDescription("LD_UltraScrollBar_P_UseDefaultContextMenu")]
        [LocalizedCategory("LC_Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        public bool UseDefaultContextMenu
        {
            get { return this.useDefaultContextMenu; }
            set
            {
                if (this.useDefaultContextMenu == value) return;

                this.useDefaultContextMenu = value;

                this.NotifyPropChange(ScrollBarPropertyIds.UseDefaultContextMenu);
            }
        }


        /// <summary>
        /// Resets the value to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseDefaultContextMenu() 
        { 
            this.UseDefaultContextMenu = false; 
        }

        #endregion //UseDefaultContextMenu

        #region ScrollContextMenu

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ScrollContextMenu ScrollContextMenu
        {
            get
            {
                if (this.scrollContextMenu == null || this.scrollContextMenu.IsDisposed)
                    this.scrollContextMenu = new ScrollContextMenu(this);

                return this.scrollContextMenu;
            }
        }

        #endregion ScrollContextMenu
        #region Owner

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraControlBase Owner
        {
            get { return this.owner; }
            set
            {
                if (this.owner == value) return;
                
				// UnHookOwner sets owner to null, so the new value is assigned after it, not
				// before.
				this.UnHookOwner();
                
                this.owner = value;

                this.HookOwner();
            }
        }

        #endregion Owner

        #region OwnerPropertyChangedHandler

        private PropertyChangedEventHandler OwnerPropertyChangedHandler
        {
            get
            {
                if (this.ownerPropertyChangedHandler == null)
                    this.ownerPropertyChangedHandler = new PropertyChangedEventHandler(this.OnOwnerPropertyChanged);

                return this.ownerPropertyChangedHandler;
            }
        }
        #endregion OwnerPropertyChangedHandler

        #region OwnerDisposedHandler

        private EventHandler OwnerDisposedHandler
        {
            get
            {
                if (this.ownerDisposedHandler == null)
                    this.ownerDisposedHandler = new EventHandler(this.OnOwnerDisposed);

                return this.ownerDisposedHandler;
            }
        }
        #endregion OwnerDisposedHandler

        #region ScrollEventHandler

        private ScrollEventHandler ScrollEventHandler
        {
            get
            {
                if (this.scrollEventHandler == null)
                    this.scrollEventHandler = new ScrollEventHandler(this.OnScrollBarInfoScroll);

                return this.scrollEventHandler;
            }
        }
        #endregion ScrollEventHandler
			
        #region EventManager

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraScrollBarEventManager EventManager
        {
            get
            {
                if (this.eventManager == null)
                    this.eventManager = new UltraScrollBarEventManager(this);

                return this.eventManager;
            }
        }
        #endregion EventManager
					 
        #region CurrentState

        /// <summary>
        /// Determines the horizontal or vertical state and whether a drag operation is in progress.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ScrollBarState CurrentState
        {
            get
            {
                // The flags combine; for example, a vertical bar being dragged gives Vertical |
                // ThumbDrag. The value is passed to the key mappings as an int.
                ScrollBarState state = 0;

                if (this.Orientation == Orientation.Vertical)
                    state |= ScrollBarState.Vertical;
                else
                    state |= ScrollBarState.Horizontal;

                if (this.ScrollBarInfo.IsThumbInDrag)
                    state |= ScrollBarState.ThumbDrag;

                return state;
            }
        }
        #endregion CurrentState
			
        #region KeyActionMappings

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ScrollBarKeyActionMappings KeyActionMappings
        {
            get
            {
                if (this.keyActionMappings == null)
                    this.keyActionMappings = new ScrollBarKeyActionMappings();

                return this.keyActionMappings;
            }
        }
        #endregion KeyActionMappings
        
        #region MaximumDragValue

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int MaximumDragValue
        {
            get
            {
                // This is read-only here. Initialize sets it together with Minimum, SmallChange
                // and LargeChange.
                return this.ScrollBarInfo.MaximumDragValue;
            }
        }

        #endregion // MaximumDragValue

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Public Methods

        #region Initialize

        /// <summary>
        /// The Initialize method will initialize the scroller's 'information'.
        /// </summary>
        /// <param name="minimum">The scroller's Minimum.</param>
        /// <param name="maximumDragValue">The scroller's MaximumDragValue.</param>
        /// <param name="smallChange">The scroller's SmallChange increment.</param>
        /// <param name="largeChange">The scroller's LargeChange increment.</param>
        ///<remarks>
        ///<p class="body">The user can call Initialize to set the four scroller 'information' properties, together.  This would be similar to calling SetScrollInfo in the native windows API.</p>
        ///</remarks>
        public void Initialize(int minimum, 
                               int maximumDragValue, 
                               int smallChange,
                               int largeChange)
        {
            this.ScrollBarInfo.Initialize(minimum, maximumDragValue, smallChange, largeChange);
        }

        #endregion Initialize

        #region GetMaximumDragValue

        /// <summary>
        /// The MaximumDragValue of a scrollbar can be the result of a calculation based on the inputs of Maximum, 
        /// and LargeChange. Call this method to get the scroll bar graphic to show the correct proportional 
        /// size.
        /// </summary>
        /// <returns>The maximum thumb drag value that the scrollbar should scroll to.</returns>
        /// <remarks>
        ///<p class="body">GetMaximumDragValue is similar to using the Win 32 API call: 
        ///GetScrollInfo(Handle, ref scrollinfoM)</p>
        ///<p class="body">minimum = Minimum</p>
        ///<p class="body">maximum = Maximum</p>
        ///<p class="body">largeChange = LargeChange</p>
        ///</remarks>
        public Int32 GetMaximumDragValue(Int32 minimum,
                                      Int32 maximum,
                                      Int32 largeChange)
        {
            return this.ScrollBarInfo.GetMaximumDragValue(minimum, maximum, largeChange);
        }

        #endregion GetMaximumDragValue

        #region Resolve Appearances

        /// <summary>
        /// Resolves the appearance of the scroll buttons.
        /// </summary>
        /// <param name="appearance">The appearance data being resolved.</param>
        /// <param name="requestedProps">The properties still to be resolved.</param>
        public void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ScrollBarInfo.ScrollBarLook.ResolveButtonAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the appearance of the scroll thumb.
        /// </summary>
        /// <param name="appearance">The appearance data being resolved.</param>
        /// <param name="requestedProps">The properties still to be resolved.</param>
        public void ResolveScrollThumbAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ScrollBarInfo.ScrollBarLook.ResolveScrollThumbAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the appearance of the scroll track.
        /// </summary>
        /// <param name="appearance">The appearance data being resolved.</param>
        /// <param name="requestedProps">The properties still to be resolved.</param>
        public void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ScrollBarInfo.ScrollBarLook.ResolveScrollTrackAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the appearance of the scrollbar.
        /// </summary>
        /// <param name="appearance">The appearance data being resolved.</param>
        /// <param name="requestedProps">The properties still to be resolved.</param>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ScrollBarInfo.ScrollBarLook.ResolveAppearance(ref appearance, ref requestedProps);
        }

        #endregion Resolve Appearances
        
        #region InitUserPreferenceChanged
        private void InitUserPreferenceChanged()
        {
            // The handler is also kept in a field, which DisposeUserPrefChanged checks before
            // releasing the sink.
            this.userPreferenceChangedHandler = new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
            
            // We're going to the user category change so we can get notified when the scrollbar sizes change.
            //
            this.userPreferenceEventSink = new ScrollBarInfo.UserPrefChangedEventSink(this.userPreferenceChangedHandler);
        }
 
        #endregion InitUserPreferenceChanged
		
        #region CreateAccessibilityInstance

        /// <summary>
        /// Creates a new instance of a control's AccessibleObject class when requested by an accessibility tool.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraScrollBar.UltraScrollBarAccessibleObject(this);
        }
		#endregion CreateAccessibilityInstance
		
        #region OnPropertyChanged

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                PropChangeInfo propChange = e.ChangeInfo.FindTrigger(null);

                // if there is a property change that is specific to this object 
                // get the property id
                if (propChange != null && propChange.PropId is ScrollBarPropertyIds)
                {
                    // get the enum representation of the Property ID
                    ScrollBarPropertyIds id = (ScrollBarPropertyIds)propChange.PropId;

                    switch (id)
                    {
                        case ScrollBarPropertyIds.MinMaxButtonsVisible:
                        case ScrollBarPropertyIds.Orientation:
                        case ScrollBarPropertyIds.ScrollBarArrowStyle:
                        case ScrollBarPropertyIds.AutoDisable:
                            // These properties change the layout of the parts, so accessibility
                            // clients are told to re-read the children.
                            this.AccessibilityNotifyClients(AccessibleEvents.Reorder, -1);
                            break;
                        case ScrollBarPropertyIds.ThumbRect:
                        {
                            if (this.caretManager != null)
                                this.caretManager.CaretRect = this.ScrollBarInfo.ThumbRect;

                            if (this.IsHandleCreated && this.Focused)
                                this.AccessibilityNotifyClients(AccessibleEvents.Focus, 1);

                            // A thumb move returns before base.OnPropertyChanged, so
                            // PropertyChanged listeners on this control never see ThumbRect while
                            // the handle exists. Instead the caret is moved onto the new thumb.
                            // Before the handle exists, the change falls through to the base.
                            return;
                        }
                    }
                }
            }

            base.OnPropertyChanged(e);
        }
        #endregion //OnPropertyChanged
        #region Events

        #region Scroll
        /// <summary>
        /// Occurs when the scroll box is moved a small or large amount.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_E_Scroll")]
        public event ScrollEventHandler Scroll;

        #endregion Scroll

        #region ValueChanged
        /// <summary>
        /// Occurs when the Value property has changed, either by handling the control's existing scroll events, 
        /// or by a SetValue call.
        /// </summary>
        [LocalizedDescription("LD_UltraScrollBar_E_ValueChanged")]
        public event EventHandler ValueChanged;

        #endregion ValueChanged

        #region OnScroll

        /// <summary>
        /// Raises the <see cref="Scroll"/> event.
        /// </summary>
        /// <param name="e">An object that contains event data</param>
        protected virtual void OnScroll(ScrollEventArgs e)
        {
            if (null != this.Scroll)
                if (this.EventManager.InProgress(UltraScrollBarEventIds.Scroll) == false)
                {
                    if (this.EventManager.CanFireEvent(UltraScrollBarEventIds.Scroll))
                    {
                        this.EventManager.IncrementInProgress(UltraScrollBarEventIds.Scroll);
                        try
                        {
                            this.Scroll(this, e);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                        	this.EventManager.DecrementInProgress(UltraScrollBarEventIds.Scroll);
						}
                    }
                }
        }

        #endregion OnScroll

        #region OnValueChanged

        /// <summary>
        /// Raises the <see cref="ValueChanged"/> event.
        /// </summary>
        /// <param name="e">An object that contains event data</param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (this.IsHandleCreated)
                this.AccessibilityNotifyClients(AccessibleEvents.ValueChange, -1);

            // Unlike OnScroll there is no InProgress check here, so a ValueChanged handler that
            // sets Value receives a nested ValueChanged. The accessibility notification above is
            // sent even when no handler is attached.
            if (null != this.ValueChanged)
            {
                if (this.EventManager.CanFireEvent(UltraScrollBarEventIds.ValueChanged))
                {
                    this.EventManager.IncrementInProgress(UltraScrollBarEventIds.ValueChanged);
                    try
                    {
                        this.ValueChanged(this, e);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        this.EventManager.DecrementInProgress(UltraScrollBarEventIds.ValueChanged);
					}
                }
            }
        }

        #endregion OnValueChanged

        #endregion Events
        #region OnMouseEnterElement

        /// <summary>
        /// Called when the mouse enters an element.
        /// </summary>
        /// <param name="e">Details about the event.</param>
        protected override void OnMouseEnterElement(UIElementEventArgs e)
        {
            // base.OnMouseEnterElement only runs when the event manager allows the event, so
            // disabling the event also skips the base handling. The in-progress count is
            // decremented on both the normal and the exception path.
            if (this.EventManager.CanFireEvent(UltraScrollBarEventIds.MouseEnterElement))
            {
                this.EventManager.IncrementInProgress(UltraScrollBarEventIds.MouseEnterElement);
                try
                {
                    base.OnMouseEnterElement(e);
                }
                catch (Exception)
                {
                    this.EventManager.DecrementInProgress(UltraScrollBarEventIds.MouseEnterElement);
                    throw;
                }
                this.EventManager.DecrementInProgress(UltraScrollBarEventIds.MouseEnterElement);
            }
        }

        #endregion OnMouseEnterElement

        #region OnMouseLeaveElement

        /// <summary>
        /// Called when the mouse leaves an element.
        /// </summary>
        /// <param name="e">Details about the event.</param>
        protected override void OnMouseLeaveElement(UIElementEventArgs e)
        {
            // The same rule applies here: base handling runs only when the event is allowed, and
            // the count is always decremented.
            if (this.EventManager.CanFireEvent(UltraScrollBarEventIds.MouseLeaveElement))
            {
                this.EventManager.IncrementInProgress(UltraScrollBarEventIds.MouseLeaveElement);
                try
                {
                    base.OnMouseLeaveElement(e);
                }
                catch (Exception)
                {
                    this.EventManager.DecrementInProgress(UltraScrollBarEventIds.MouseLeaveElement);
                    throw;
                }
                this.EventManager.DecrementInProgress(UltraScrollBarEventIds.MouseLeaveElement);
            }
        }
        #endregion OnMouseLeaveElement
        #region IsInputKey

        /// <summary>
        /// Overridden. IsInputKey.
        /// </summary>
        /// <param name="keyData">The key code.</param>
        /// <returns>Returns true if the keycode is the arrow keys, false otherwise.</returns>
        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            if (((keyData & System.Windows.Forms.Keys.Right) == System.Windows.Forms.Keys.Right) || ((keyData & System.Windows.Forms.Keys.Left) == System.Windows.Forms.Keys.Left) || 
                ((keyData & Keys.Up) == Keys.Up) || ((keyData & Keys.Down) == Keys.Down))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        #endregion IsInputKey

		#region Hide some super class' properties no longer used by the UltraScrollBar control

        /// <summary>
        /// Use the base UIElement.BackColor instead. Not used by this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Use the base UIElement.BackgroundImage instead. Not used by this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// This property is not relevant for this class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// This property is not relevant for this class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }


        /// <summary>
        /// This property is not relevant for this class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
            }
        }

        #endregion // Hide some super class' proprties no longer used by the UltraScrollBar control

        #region OnCreateControl

        /// <summary>
        /// Overridden. This override sets the height of the scrollbar to the <see cref="SystemInformation.HorizontalScrollBarHeight"/>
        /// if its <see cref="AutoSize"/> property is true.
        /// </summary>
        protected override void OnCreateControl()
        {
            // SetBoundsCore makes no correction until the control is Created. So when AutoSize was
            // set earlier, the system thickness is applied here once the control exists.
            if (this.AutoSize == true)
            {
                // initialize the autosize dimension if it hasn't been set
                if (this.NonAutoSize.Width < 0)
                    this.nonAutoSize.Width = this.Width;

                if (this.NonAutoSize.Height < 0)
                    this.nonAutoSize.Height = this.Height;

                if (this.Orientation == Orientation.Vertical)
                    this.Width = SystemInformation.VerticalScrollBarWidth;
                else
                    this.Height = SystemInformation.HorizontalScrollBarHeight;
            }
        }
        #endregion OnCreateControl
				
        #region SetBoundsCore

        /// <summary>
        /// Overridden. SetBoundsCore.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // this is needed by the control in order for the docking to work properly.
            //
            if (this.Created && 
            	this.autoSize && 
            	(specified & (BoundsSpecified.Width | BoundsSpecified.Height)) == (BoundsSpecified.Width | BoundsSpecified.Height))
            {
                // Only calls that specify both width and height are corrected. A single-dimension
                // change, such as the Height assignment in the AutoSize setter, passes through
                // unchanged. For example, SetBounds(0, 0, 100, 100) on an autosized vertical bar
                // keeps the height of 100 but replaces the width with VerticalScrollBarWidth.
                if (this.Orientation == Orientation.Vertical)
                    width = SystemInformation.VerticalScrollBarWidth;
                else
                    height = SystemInformation.HorizontalScrollBarHeight;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion SetBoundsCore

        #region Dispose

        /// <summary>
        /// Releases the unmanaged ActiveX resources allocated for this control, as well as the managed resources if the disposing parameter is true.
        /// </summary>
        /// <param name="disposing">True if this method was called by the Component.Dispose Method or false if it is called by the destructor during garbage collection.</param>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (this.scrollBarInfo != null)
                {
                    // The handlers are removed before disposal, so notifications raised while
                    // ScrollBarInfo disposes do not reach this control.
                    this.ScrollBarInfo.Scroll -= this.ScrollEventHandler;
                    this.ScrollBarInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.ScrollBarInfo.Dispose();
                    this.scrollBarInfo = null;
                }

                
                if (this.caretManager != null)
                {
                    this.caretManager.Dispose();
                    this.caretManager = null;
                }

                // clean up the remaning object
                //
                try
                {
                    // This is needed so the scrollbar and all controls get disposed in Partial Trust
                    //
                    UIPermission ip = new UIPermission(UIPermissionWindow.AllWindows);
                    ip.Assert();
                    
                    // Any exception from this step is discarded, and the rest of the disposal
                    // still runs.
                    this.DisposeUserPrefChanged();
                }
                catch
                {

                }

                // Unhooking removes this control's handlers from the owner's events.
                this.UnHookOwner();

                if ( this.controlUIElement != null )
                {
                    this.controlUIElement.Dispose();
                    this.controlUIElement = null;
                }

                if ( this.license != null )
                {
                    this.license.Dispose();
                    this.license = null;
                }
            }

            base.Dispose( disposing );
        }
        #endregion Dispose
        #region DisposeUserPrefChanged
        private void DisposeUserPrefChanged()
        {
            if (this.userPreferenceChangedHandler != null)
            {
                if (this.userPreferenceEventSink != null)
                {
                    // Call the Release method to remove the handler and release the Managed reference.
                    //
                    this.userPreferenceEventSink.Release();
                    this.userPreferenceEventSink = null;
                }
                // Release the event handler.
                //
                this.userPreferenceChangedHandler = null;
            }
        }        
        #endregion DisposeUserPrefChanged

        #region OnResize

        /// <summary>
        /// Called when the control's size is changed.
        /// </summary>
        /// <param name="e">EventArgs object that contains information about the event.</param>
        protected override void OnResize(EventArgs e)
        {
            // Dirty the UI Element so it will get reinitialized.
            //
            this.ControlUIElement.DirtyChildElements();

            // Call the base implementation.
            //
            base.OnResize(e);
        }

        #endregion OnResize

        #region DefaultSize

        /// <summary>
        /// Gets the size used when the UltraScrollBar is created.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // The default is 80 pixels along the bar and the system thickness across it.
                // Reading Orientation creates ScrollBarInfo if it does not exist yet.
                if (this.Orientation == Orientation.Vertical)
                    return new Size(SystemInformation.VerticalScrollBarWidth, 80);
                else
                    return new Size(80, SystemInformation.HorizontalScrollBarHeight);
            }
        }
        #endregion DefaultSize

        #region OnTabStopChanged

        /// <summary>
        /// Overridden; called when <see cref="Control.TabStop"/> changes.
        /// </summary>
        /// <param name="e">EventArgs event data.</param>
        protected override void OnTabStopChanged(EventArgs e)
        {
            // Selectable follows TabStop, so a bar with TabStop set to false cannot receive focus.
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, this.TabStop);
            base.OnTabStopChanged(e);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control can receive focus. If true, the control will receive focus when the user clicks on it.
        /// </summary>
        [DefaultValue(false)]
        new public bool TabStop
        {
            // This is redeclared so the designer sees false as the default and omits it.
            get { return base.TabStop;}
            set { base.TabStop = value; }
        }
        #endregion OnTabStopChanged

		#region Hide more properties no longer used

        /// <summary>
        /// Not used
        /// </summary>
        protected override System.Windows.Forms.ImeMode DefaultImeMode
        {
            get
            {
                return System.Windows.Forms.ImeMode.Disable;
            }
        }
       
        /// <summary>
        /// Not used
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.Windows.Forms.ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        /// <summary>
        /// Not used
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }     
		#endregion Hide more properties no longer used

        #region DoubleClick
  
        /// <summary>
        /// Occurs when the UltraScrollBar are double-clicked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event System.EventHandler DoubleClick
        {
            add
            {
                base.DoubleClick += value;
            }
            remove
            {
                base.DoubleClick -= value;
            }
        }		
		#endregion DoubleClick

        #region OnKeyUp

        /// <summary>
        /// Raises the KeyUp event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            SpecialKeys key = SpecialKeys.None;

            // Modifiers combine, so Shift+Ctrl gives Shift | Ctrl.
            if (e.Shift)    key |= SpecialKeys.Shift;
            if (e.Control)  key |= SpecialKeys.Ctrl;
            if (e.Alt)      key |= SpecialKeys.Alt;

            // Look for an Action Mapping for the pressed key.
            KeyActionMappingBase[] actionMappings = this.KeyActionMappings.GetActionMappings(e.KeyCode, (int)this.CurrentState, key);

            // Only the first matching mapping is used. For the listed actions, releasing the key
            // closes the scroll with EndScroll.
            if (actionMappings != null && actionMappings.Length > 0)
            {
                // key was handled
                switch ((ScrollBarAction)actionMappings[0].ActionCode)
                {
                    case ScrollBarAction.First:
                    case ScrollBarAction.SmallIncrement:
                    case ScrollBarAction.SmallDecrement:
                    case ScrollBarAction.LargeIncrement:
                    case ScrollBarAction.LargeDecrement:
					{
                        this.ScrollBarInfo.EndScroll();
						break;
					}
                }
            }

            base.OnKeyUp(e);
        }
        #endregion OnKeyUp

		#region OnGotFocus

        /// <summary>
        /// Called when the form or the form's container gets focus.
        /// </summary>
        /// <param name="e">EventArgs object that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // The caret is created on first focus and then kept. Losing focus only deactivates it,
            // and Dispose releases it.
            if ( this.caretManager == null )
                this.caretManager = new CaretManager();

            this.caretManager.Activate( this );


            if ( this.IsHandleCreated )
                this.AccessibilityNotifyClients(AccessibleEvents.Focus, 1);

            // This property affects the drawing of the ScrollBarUIElement since we show
            // a different state if the scrollbar has focus.
            //
            this.ScrollBarInfo.ShowsFocus = true;

        }
		#endregion OnGotFocus

        #region OnLostFocus

        /// <summary>
        /// Called when the form or the form's container loses focus.
        /// </summary>
        /// <param name="e">EventArgs object that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Dispose our caret.
            //
            if ( this.caretManager != null )
                this.caretManager.Deactivate();

            // This property affects the drawing of the ScrollBarUIElement since we show
            // a different state if the scrollbar has focus.
            //
            this.ScrollBarInfo.ShowsFocus = false;
        }        
        #endregion OnLostFocus

		#region OnMouseUp

        /// <summary>
        /// Called when the user releases a mouse button while over an element.
        /// </summary>
        /// <param name="e">Event details</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Check to see if the right button was clicked.
            //
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right &&
                this.useDefaultContextMenu == true &&
                this.ContextMenu == null)
            {
                // The default menu appears only for the right button, when UseDefaultContextMenu
                // is on and no ContextMenu is assigned. The point is in this control's client
                // coordinates.
                this.ScrollContextMenu.Show(this, new Point(e.X, e.Y));
            }

            base.OnMouseUp(e);
        }        
		#endregion OnMouseUp
			#region UltraScrollBarAccessibleObject
		/// <summary>
        /// Provides AccessibleObject for Individual Components in UltraScrollBar
		/// </summary>
		protected class UltraScrollBarAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
		{
			private System.Windows.Forms.AccessibleObject scrollbar = null;

			/// <summary>
            /// UltraScrollBarAccessibilityObject constructor.
			/// </summary>
			/// <param name="ownerControl"></param>
			public UltraScrollBarAccessibleObject(UltraScrollBar ownerControl) : base(ownerControl)
			{
			}

            /// <summary>
            /// A UltraScrollBar.
            /// </summary>
            private UltraScrollBar ScrollBar
            {
                get { return this.Owner as UltraScrollBar; }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>          
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return System.Windows.Forms.AccessibleRole.ScrollBar;
                }
            }

            /// <summary>
            /// Gets the child at the specified index.
            /// </summary>
            /// <param name="index"></param>
            /// <returns>An <see cref="AccessibleObject"/> for the requested item.</returns>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                switch(index)
                {
                    case 0:
                    {
                        // The child accessible object is created once and cached, so later calls
                        // return the same instance.
                        if (this.scrollbar == null)
                            this.scrollbar  = this.ScrollBar.ScrollBarInfo.CreateAccessibilityInstance(this);
                        
                        return scrollbar;                        
                    }
                    default:
                    {
                        return base.GetChild(index);
                    }
                }
            }

            /// <summary>
            /// Gets the number of children.
            /// </summary>            
            public override int GetChildCount()
            {
                if (base.Owner.Focused)
                    return 2;

                return 1;
            }

            /// <summary>
            /// Returns an AccessibleObject that represents the currently focused object.
            /// </summary>            
            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                // Focus queries are answered by the scroll bar child at index 0.
                return this.GetChild(0).GetFocused();
            }
        }
		#endregion UltraScrollBarAccessibleObject
		
        #endregion Public Methods
        
        #region Private Methods

        #region Host

        /// <summary>
        /// Unhooks events from the owner.
        /// </summary>
        private void UnHookOwner()
        {
            if (this.owner is null)
                    return;

            this.owner.PropertyChanged -= this.OwnerPropertyChangedHandler;
            this.owner.Disposed -= this.OwnerDisposedHandler;
            // The field is cleared here, so a caller replacing the owner has to assign the new
            // owner after this call.
            this.owner = null;

            this.DrawFilter = null;
            this.CreationFilter = null;
            this.CursorFilter = null;

        }

        /// <summary>
        /// Hooks events to the owner.
        /// </summary>
        private void HookOwner()
        {
            if (this.owner == null)
                return;

            this.owner.PropertyChanged += this.OwnerPropertyChangedHandler;
            this.owner.Disposed += this.OwnerDisposedHandler;

            // This copies the owner's current settings. Later changes arrive through
            // OnOwnerPropertyChanged.
            this.AlphaBlendMode = this.owner.AlphaBlendMode;
            this.FlatMode = this.owner.FlatMode;

            this.DrawFilter = this.owner.DrawFilter;
            this.CreationFilter = this.owner.CreationFilter;
            this.CursorFilter = this.owner.CursorFilter;
        }

        /// <summary>
        /// Called when the owner sets a property, or a layer under the owner sets a property.
        /// </summary>
        /// <param name="sender">The object that sent the notification</param>
        /// <param name="e">Change information</param>
        private void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only UltraControlPropIds changes are handled; every other kind of change is ignored.
            if (!(e.ChangeInfo.PropId is Infragistics.Win.UltraControlPropIds))
                return;

            UltraControlPropIds id = (UltraControlPropIds)e.ChangeInfo.PropId;

            switch (id)
            {
			    case UltraControlPropIds.AlphaBlendMode:
                    this.AlphaBlendMode = this.owner.AlphaBlendMode;
                    break;
                case UltraControlPropIds.CreationFilter:
                    this.CreationFilter = this.owner.CreationFilter;
                    break;
                case UltraControlPropIds.CursorFilter:
                    this.CursorFilter = this.owner.CursorFilter;
                    break;
                case UltraControlPropIds.DrawFilter:
                    this.DrawFilter = this.owner.DrawFilter;
                    break;
                case UltraControlPropIds.FlatMode:
                    this.FlatMode = this.owner.FlatMode;
                    // A FlatMode change alters the element layout, so the children are dirtied and
                    // the Invalidate below is skipped. Every other id, including ids not listed,
                    // ends in Invalidate.
                    this.ControlUIElement.DirtyChildElements();
                    return;
			}

            this.ControlUIElement.Invalidate();
        }

        /// <summary>
        /// This function is called when the owner gets disposed.
        /// </summary>
        /// <param name="sender">The object that sent the notification</param>
        /// <param name="e">EventArgs</param>
        private void OnOwnerDisposed(object sender, EventArgs e)
        {
            // Detaching here removes this control's handlers from the disposed owner and clears
            // the inherited filters.
            this.UnHookOwner();
        }
        #endregion // Host

        #region Sub Object Changes
        private void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
        {
            // Value is checked first and returns early, so a change chain that names Value is
            // reported only as a Value change. NotifyPropChange runs before OnValueChanged, so
            // PropertyChanged listeners see the change before ValueChanged handlers do.
            if (propChangeInfo.FindPropId(ScrollBarPropertyIds.Value) != null)
            {
                this.NotifyPropChange(ScrollBarPropertyIds.Value);
                this.OnValueChanged(EventArgs.Empty);
                return;
            }

            if (propChangeInfo.FindPropId(ScrollBarPropertyIds.Orientation) != null)
            {
                // An orientation flip swaps the two extents, so a horizontal 80x17 bar becomes a
                // vertical 17x80 one. The notification is not forwarded any further.
                this.Size = new Size(this.Height, this.Width);
                return;
            }

            // Other changes are forwarded with the nearest trigger, looking at the look object
            // before ScrollBarInfo itself. If neither is found in the chain, the change is
            // dropped.
            PropChangeInfo trigger = propChangeInfo.FindTrigger(this.ScrollBarInfo.ScrollBarLook);

            if (trigger == null)
                trigger = propChangeInfo.FindTrigger(this.ScrollBarInfo);

            if (trigger != null)
                this.NotifyPropChange(trigger.PropId, trigger.Trigger);
        }
        #endregion // Sub Objects

        #region PerformAction

        /// <summary>
        /// Performs the specified action.
        /// </summary>
        /// <param name="actionCode">The action to perform.</param>
        /// <returns></returns>
        virtual public bool PerformAction(ScrollBarAction actionCode)
        {
            return this.InternalPerformKeyAction(actionCode, false, false, true);
        }

        /// <summary>
        /// Performs the specified action.
        /// </summary>
        /// <param name="actionCode">The action to perform.</param>
        /// <param name="shift">Indicates whether the Shift key was pressed.</param>
        /// <param name="control">Indicates whether the Control key was pressed.</param>
        /// <returns></returns>
        virtual public bool PerformAction(ScrollBarAction actionCode, bool shift, bool control)
        {
            return this.InternalPerformKeyAction(actionCode, shift, control, true);
        }

        internal bool InternalPerformKeyAction(ScrollBarAction actionCode, bool shift, bool control, bool fireEndScroll)
        {
            // The method returns false without scrolling when the key mappings do not allow the
            // action in the current state, for example Vertical | ThumbDrag during a drag.
            if (!this.KeyActionMappings.IsActionAllowed( actionCode, (int)this.CurrentState ))
                return false;

            Orientation orientation = this.ScrollBarInfo.Orientation;

            // First and the decrements use the Up or Left button, while Last and the increments
            // use Down or Right. This way the same action codes work in both orientations.
            ScrollButton scrollButtonFirst = orientation == Orientation.Vertical ? 
                ScrollButton.Up : 
                ScrollButton.Left;

            ScrollButton scrollButtonLast = orientation == Orientation.Vertical ? 
                ScrollButton.Down : 
                ScrollButton.Right;


            switch (actionCode)
            {
                case ScrollBarAction.First:
                {
                    this.ScrollBarInfo.MinMaxButtonPressed( scrollButtonFirst );

                    // The public PerformAction overloads always pass true, so each call is a
                    // complete scroll. Passing false leaves the scroll open until EndScroll is
                    // called later.
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }

                case ScrollBarAction.Last:
                {
                    this.ScrollBarInfo.MinMaxButtonPressed(scrollButtonLast);
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }

                case ScrollBarAction.LargeDecrement:
                {
                    this.ScrollBarInfo.LargeIncrement(scrollButtonFirst);
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }

                case ScrollBarAction.LargeIncrement:
                {
                    this.ScrollBarInfo.LargeIncrement(scrollButtonLast);
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }

                case ScrollBarAction.SmallDecrement:
                {
                    this.ScrollBarInfo.SmallIncrement(scrollButtonFirst);
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }

                case ScrollBarAction.SmallIncrement:
                {
                    this.ScrollBarInfo.SmallIncrement(scrollButtonLast);
                    if ( fireEndScroll )
                        this.ScrollBarInfo.EndScroll();

                    return true;
                }
            }

            // Action codes not listed above do nothing and report false.
            return false;
        }
        #endregion PerformAction
		
        #region OnScrollBarInfoScroll
        private void OnScrollBarInfoScroll(object sender, ScrollEventArgs e)
        {
            if (sender != this.ScrollBarInfo)
                return;

            // Scroll events from any object other than the current ScrollBarInfo are ignored.
            this.OnScroll(e);
        }
        #endregion OnScrollBarInfoScroll

        #region OnUserPreferenceChanged
        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Other preference categories are ignored.
            if (e.Category != UserPreferenceCategory.Window)
                return;

            // Since the sizes of the scrollbars can be affected by the theme, change the size
            // of the control based on the SystemInformation.
            //
            if (this.AutoSize == true)
            {
                if (this.Orientation == Orientation.Vertical)
                    this.Width = SystemInformation.VerticalScrollBarWidth;
                else
                    this.Height = SystemInformation.HorizontalScrollBarHeight;
            }

            // Dirty the UI Element so it will get reinitialized.
            //
            this.ControlUIElement.DirtyChildElements();
        }
        #endregion OnUserPreferenceChanged

        #region ShouldSerialize
        /// <summary>
        /// Returns true if one or more heritable proeprties have been set.
        /// </summary>
        /// <returns>True if one or more properties have been set.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerialize()
        {
            // ShouldSerializeNonAutoSize always returns true, so this method never returns false.
            return this.ShouldSerializeAppearances() ||
                   this.ShouldSerializeAutoSize() ||
                   this.ShouldSerializeNonAutoSize() ||
                   this.ShouldSerializeUseDefaultContextMenu() ||
                   this.ScrollBarInfo.ShouldSerialize();
        }
        #endregion // ShouldSerialize

        #region Reset
        
        /// <summary>
        /// Resets properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Reset()
        {
            this.ResetAppearances();
            this.ResetAutoSize();
            this.ResetText();
            this.ResetUseDefaultContextMenu();
        
            // ScrollBarInfo and its look are reset last, after the control-level properties.
            this.ScrollBarInfo.Reset();
            this.ScrollBarInfo.ScrollBarLook.Reset();
        }   
        #endregion // Reset

        #region ScrollHere
        internal void ScrollHere(Point pt)
        {
            // ScrollHere runs a complete drag cycle, so the value moves through the same path as a
            // thumb drag. It throws InvalidOperationException when no track element exists.
            ScrollTrackUIElement track = this.ControlUIElement.GetDescendant(typeof(ScrollTrackUIElement)) as ScrollTrackUIElement;
            
            Debug.Assert(track != null, "Scroll is null.");
        
            if (track == null)
                throw new System.InvalidOperationException(SR.GetString("LE_InvalidOperationException_109"));
            
            // The three calls have to stay in this order: start, one move to the point, end.
            this.ScrollBarInfo.StartThumbDrag(0, 0);
            this.ScrollBarInfo.ThumbDragMove(track, pt.X, pt.Y);
            this.ScrollBarInfo.EndThumbDrag();
        }
        #endregion // ScrollHere

        #endregion //Private Methods

        #endregion //Methods
    }


}
