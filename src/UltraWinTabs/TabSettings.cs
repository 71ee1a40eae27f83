using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Specifies settings that apply to the Tab control.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TabSettings : SubObjectBase
    {
		#region Constants
        private const bool				HotTrackingDefault		= true;
        private const bool				ShowToolTipsDefault		= true;
        private const int				AutoSelectDelayDefault	= 250;
		private	const TabLocation	TabLocationDefault		= TabLocation.Top;
		private const bool				ShowCloseButtonDefault  = false;
		private	const TabScrollButtons		ScrollButtonsDefault	= TabScrollButtons.Automatic;
		private const bool				ShowButtonSeparatorsDefault	= true;
		/// <summary>
		/// -1 marks an automatic width. It is public, so callers can test for the automatic setting
		/// against this constant.
		/// </summary>
		public  const int				TabWidthDefault			= -1;
		/// <summary>
		/// -1 marks an automatic height; IsTabHeightSet compares against this value.
		/// </summary>
		public  const int				TabHeightDefault		= -1;
		private	const ScaleImage	ScaleImageDefault		= ScaleImage.OnlyWhenNeeded;
		private	const HotkeyPrefix	HotKeyPrefixDefault		= System.Drawing.Text.HotkeyPrefix.None;

		private const ScrollArrowStyle ScrollArrowStyleDefault = ScrollArrowStyle.VisualStudio;
		
		/// <summary>
		/// Must stay at 1 or above, because the TabsPerRow setter rejects anything lower.
		/// </summary>
		private	const int			TabsPerRowDefault		= 3;
		
        /// <summary>
        /// Also the smallest value MaxTabWidth accepts.
        /// </summary>
        internal const int				MaxTabWidthDefault		= 0;
		#endregion // Constants

		#region Member Variables

		private AppearancesCollection	appearances					= null;
        private DefaultableInteger		interTabSpacing;
        private bool					hotTracking					= HotTrackingDefault;
		private AppearanceHolder		tabAreaAppearanceHolder		= null;
        private TabSizing				tabSizing					= TabSizing.Default;
		private UIElementButtonStyle	tabButtonStyle				= UIElementButtonStyle.Default;
		private TabStyle				tabStyle					= TabStyle.Default;
        private bool					showToolTips				= ShowToolTipsDefault;
        private DefaultableBoolean		autoSelect					= DefaultableBoolean.Default;
        private int						autoSelectDelay				= AutoSelectDelayDefault;
		private AppearanceHolder		tabAppearanceHolder			= null;
		private AppearanceHolder		selectedTabAppearanceHolder	= null;
		private AppearanceHolder		hotTrackTabAppearanceHolder	= null;
        private	TabLocation				tabLocation					= TabLocationDefault;
		private bool					showCloseButton				= ShowCloseButtonDefault;
		private TabScrollButtons		scrollButtons				= ScrollButtonsDefault;
		private bool					showButtonSeparators		= ShowButtonSeparatorsDefault;
		private	int						tabWidth					= TabWidthDefault;
		private CaptionOrientation		captionOrientation			= CaptionOrientation.Default;
		private UIElementButtonStyle	buttonStyle					= UIElementButtonStyle.Default;
		private	int						tabHeight					= TabHeightDefault;
		private	ScaleImage		scaleImage					= ScaleImageDefault;
		private	Size					imageSize					= ImageSizeDefault;
		private HotkeyPrefix			hotkeyPrefix				= HotKeyPrefixDefault;
		private ImageList				imageList					= null;

		private	ScrollArrowStyle		scrollArrowStyle			= ScrollArrowStyleDefault;

		private Size					padding						= PaddingDefault;
        private   int					tabsPerRow					= TabsPerRowDefault;

		private  int					maxTabWidth					= MaxTabWidthDefault;
		
		/// <summary>
		/// Size is a struct and cannot be const, so these defaults are static readonly. The
		/// instance field initializers read them, which works because static fields are initialized
		/// before any instance is constructed.
		/// </summary>
		private	static readonly Size	ImageSizeDefault			= new Size(16, 16);
		private static readonly Size	PaddingDefault				= new Size(6, 3);
		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Every default comes from the field initializers. Appearance holders are not created
		/// here; the appearance getters and setters create them on first use.
		/// </summary>
		public TabSettings()
		{
		}
		#endregion //Constructors

		#region Properties

		#region Appearances

		/// <summary>
		/// Returns or sets a reference to the <b>AppearanceCollection</b> object used to store multiple Appearance objects.
		/// </summary>
		[ DefaultValue(null),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		  Browsable(false),
		]
		public virtual AppearancesCollection Appearances 
		{ 
			get
			{ return this.appearances; }
			set
			{
				// Reference comparison. The appearance holders are not updated here; each one
				// takes the new collection lazily in its own getter or setter.
				if ( this.appearances != value )
				{
					this.appearances = value;
					this.NotifyPropChange( TabPropertyIds.Appearances );
				}
			}
		}

		#endregion Appearances

		#region HotTracking

		/// <summary>
		/// Gets or sets a value indicating whether the tab will hot track.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// <b>HotTracking</b> Occurs is when the mouse hovers over a tab. The tab is &quot;hot tracked&quot; and its appearance is updated accordingly.
		/// </p>
		/// <seealso cref="UltraTabControl.TabSettings.HotTrackTabAppearance"/>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_HotTracking"),
		DefaultValue(true)
		]
        public virtual bool HotTracking
        {
            get
			{ return this.hotTracking; }

            set
            {
                // Setters in this class notify only on an actual change. Assigning the value
                // already held never raises a property change.
                if (value != this.hotTracking)
                {
                    this.hotTracking = value;
					this.NotifyPropChange( TabPropertyIds.HotTracking );
                }
            }
        }

		#endregion HotTracking

		#region TabAreaAppearance

        /// <summary>
        /// Provides access to a instance of AppearanceBase that contains appearance 
		/// properties that apply to the area behind the tabs.
		/// </summary>
		[
        LocalizedCategory("LC_Appearance"),
        LocalizedDescription("LD_TabSettings_P_TabAreaAppearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
        public AppearanceBase TabAreaAppearance
        {
			get
			{ 
				// Reading this property has a side effect: the first read creates the holder and
				// subscribes to its changes. Use HasTabAreaAppearance to test for an appearance
				// without creating anything.
				if ( this.tabAreaAppearanceHolder == null )
				{
					this.tabAreaAppearanceHolder = new AppearanceHolder();
					this.tabAreaAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// Reassigned on every read because Appearances can be replaced after the holder
				// exists. A holder picks up a new collection only the next time its property is
				// read or set.
				this.tabAreaAppearanceHolder.Collection = this.Appearances;

				return this.tabAreaAppearanceHolder.Appearance;
			}

			set
			{
				// Stores the value even when it equals the current Appearance if there is no
				// holder yet or the holder has no appearance. Assigning into an empty holder
				// therefore always stores and notifies. Once an appearance is held, assigning the
				// same reference again does nothing.
				if ( this.tabAreaAppearanceHolder == null || 
						false == this.tabAreaAppearanceHolder.HasAppearance ||
						value != this.tabAreaAppearanceHolder.Appearance  ) 
				{
					// Creates the holder and hooks its change event only once. Later sets reuse
					// the same holder, so the handler is never attached twice.
					if ( this.tabAreaAppearanceHolder == null )
					{
						this.tabAreaAppearanceHolder = new AppearanceHolder();
						this.tabAreaAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					// The collection is assigned before the appearance so the holder works against
					// the current Appearances collection when it takes the new value.
					this.tabAreaAppearanceHolder.Collection = this.Appearances;
					this.tabAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange( TabPropertyIds.TabAreaAppearance );
				}
			}
        }

		/// <summary>
		/// Returns true if there is a TabAreaAppearance set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
		public bool HasTabAreaAppearance
        {
			// Never creates the holder. This is why the ShouldSerialize and Reset members test it
			// first and can then dereference the holder safely.
			get
			{ return this.tabAreaAppearanceHolder != null && this.tabAreaAppearanceHolder.HasAppearance; }
        }

		/// <summary>
		/// Used internally to determine if the TabAreaAppearance property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist TabAreaAppearance.</returns>
		protected bool ShouldSerializeTabAreaAppearance()
		{
			// The Has check runs first, so the holder is known to be non-null when its own
			// ShouldSerialize is called.
			return this.HasTabAreaAppearance && this.tabAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets TabAreaAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetTabAreaAppearance()
		{
			// Does nothing, and raises no notification, when no appearance is held. This avoids
			// creating a holder just to reset it.
			if ( this.HasTabAreaAppearance )
			{
				this.tabAreaAppearanceHolder.Reset();
				this.NotifyPropChange( TabPropertyIds.TabAreaAppearance );
			}
		}

		#endregion TabAreaAppearance

		#region TabSizing

		/// <summary>
		/// Gets or sets a value indicating how the tabs will size.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>TabSizing</b> determines how the tabs will size themselves within the tab area.</p>
		/// <p class="body">A value of <b>Justified</b> will size the tab to fit its caption with no 'extra' space within the tab. Tabs will wrap onto multiple rows when needed.</p>
		/// <p class="body">A value of <b>FillRow</b> will size tabs so that they fill the tab area, truncating as necessary.</p>
		/// <p class="body">A value of <b>FixedSize</b> will size the tabs to the TabsPerRow setting, regardless of the size of the text on the tabs.</p>
		/// <p class="body">A value of <b>Compressed</b> specifies that the tab area is divided into <b>TabsPerRow</b> number of scroll areas and scroll buttons are then positioned between the scroll areas. If AutoSelect is enabled then moving over a scroll button will scroll the tabs.</p>
		/// </remarks>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabSizing"),
		DefaultValue(TabSizing.Default) 
		]
        public virtual TabSizing TabSizing
        { 
			get { return this.tabSizing; }
            set
            { 
				if (this.tabSizing != value)
                { 
                    // Enum.IsDefined rejects integers cast to the enum that match no named member.
                    // It runs only after the change test, so re-assigning the current value is
                    // never validated.
                    if (!Enum.IsDefined(typeof(TabSizing), value))
                        throw new InvalidEnumArgumentException("value", (int) value, typeof(TabSizing));

					this.tabSizing = value; 
					this.NotifyPropChange( TabPropertyIds.TabSizing );
                } 
            } 
        }

		/// <summary>
		/// Designer helper property used to determine the actual TabSizing setting.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
        public virtual TabSizing TabSizingResolved
        { 
			get 
			{
				TabSizing ts = this.TabSizing;
				// Default resolves to AutoSize. AutoSelectResolved reads this, so changing the
				// mapping also changes when auto select is on by default.
				if ( TabSizing.Default == ts )
					ts = TabSizing.AutoSize;

				return ts;
			}
        }
		#endregion // TabSizing

		#region TabButtonStyle

		/// <summary>
		/// Returns or set a value that determines the style of the tab buttons.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabButtonStyle"),
		DefaultValue(UIElementButtonStyle.Default)
		]
		public virtual UIElementButtonStyle TabButtonStyle
		{
			get
			{ return this.tabButtonStyle; }

			set
			{
				if (this.tabButtonStyle != value)
				{
					if (!Enum.IsDefined(typeof (UIElementButtonStyle), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof (UIElementButtonStyle));

					this.tabButtonStyle = value;
					this.NotifyPropChange( TabPropertyIds.TabButtonStyle );
				}
			}
		}

		#endregion TabButtonStyle

		#region TabStyle

		/// <summary>
		/// Returns or set a value that determines the style of the tab.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabStyle"),
		DefaultValue(TabStyle.Default)
		]
		public virtual TabStyle TabStyle
		{
			get
			{ return this.tabStyle; }

			set
			{
				if (this.tabStyle != value)
				{
					if (!Enum.IsDefined(typeof (TabStyle), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof (TabStyle));

					this.tabStyle = value;
					this.NotifyPropChange( TabPropertyIds.TabStyle );
				}
			}
		}

		/// <summary>
		/// Returns the actual tab style of the control.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable(false)]
		public virtual TabStyle TabStyleResolved
		{
			get
			{
				// Default resolves to VisualStudio; every other style is returned as stored.
				if ( TabStyle.Default == this.TabStyle )
					return TabStyle.VisualStudio;

				return this.TabStyle;
			}
		}

		#endregion TabStyle

		#region ShowToolTips

		/// <summary>
		/// Gets or sets a value indicating whether tooltips for each tab within the control will be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>True</b> will display tooltips over each tab within the tab control. The tooltips display the caption for the tab.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TabSettings_P_ShowToolTips"),
		DefaultValue(true)
		]
        public virtual bool ShowToolTips
        {
            get
			{ return this.showToolTips; }

            set
            {
                if (value != this.showToolTips)
                {
                    this.showToolTips = value;
					this.NotifyPropChange( TabPropertyIds.ShowToolTips );
                }
            }
        }

		#endregion ShowToolTips

		#region AutoSelect

		/// <summary>
		/// Gets or sets a value indicating whether a tab will be selected automatically when a mouse 
		/// is placed over the tab/scroll button, or when the tab is dragged over another tab, without clicking the mouse button.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>True</b> will allow the tabs to scroll automatically. When it is set to False, users must click the next and previous scroll buttons to make a nonvisible tab visible. Setting this property to True also causes the tab to be selected when the mouse drag pointer enters a tab in a tab control.</p>
		/// <p class="body">This should be used with discretion in applications which have lots of tabs.</p>
		/// </remarks>
		/// <seealso cref="UltraTabControl.TabSettings.AutoSelectDelay"/>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TabSettings_P_AutoSelect"),
		DefaultValue(DefaultableBoolean.Default)
		]
        public virtual DefaultableBoolean AutoSelect
        {
            get
			{ return this.autoSelect; }

            set
            {
                if (value != this.autoSelect)
                {
                    this.autoSelect = value;
					this.NotifyPropChange( TabPropertyIds.AutoSelect );
                }
            }
        }

		/// <summary>
		/// Resolves autoselect
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public virtual bool AutoSelectResolved
		{
			get
			{ 
				DefaultableBoolean autoSelect = this.AutoSelect;

				// An explicit True or False always wins. Only Default is resolved, and it becomes
				// True only when sizing resolves to Compressed; every other sizing leaves it
				// False.
				if ( DefaultableBoolean.Default == autoSelect &&
						TabSizing.Compressed == this.TabSizingResolved )
				{
					autoSelect = DefaultableBoolean.True;
				}

				return DefaultableBoolean.True == autoSelect;
			}
		}

		#endregion AutoSelect

		#region AutoSelectDelay

		/// <summary>
		/// Gets or sets the delay in milliseconds until the tab is selected automatically when AutoSelect is enabled.
		/// </summary>
		/// <seealso cref="UltraTabControl.TabSettings.AutoSelect"/>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_TabSettings_P_AutoSelectDelay"),
		DefaultValue(AutoSelectDelayDefault)
		]
        public virtual int AutoSelectDelay
        {
			get
			{ return this.autoSelectDelay; }

			set
			{
				if (value != this.autoSelectDelay)
				{
					this.autoSelectDelay = value;
					this.NotifyPropChange( TabPropertyIds.AutoSelectDelay );
				}
			}
        }

		#endregion AutoSelectDelay

		#region TabAppearance

        /// <summary>
        /// Provides access to a instance of UltraTabAppearance that allows you to set the display properties for the tab.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabAppearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
        public  AppearanceBase TabAppearance
        {
			get
			{ 
				if ( this.tabAppearanceHolder == null )
				{
					this.tabAppearanceHolder = new AppearanceHolder();
					this.tabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				this.tabAppearanceHolder.Collection = this.Appearances;

				return this.tabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.tabAppearanceHolder == null || 
						false == this.tabAppearanceHolder.HasAppearance ||
						value != this.tabAppearanceHolder.Appearance  ) 
				{
					if ( this.tabAppearanceHolder == null )
					{
						this.tabAppearanceHolder = new AppearanceHolder();
						this.tabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.tabAppearanceHolder.Collection = this.Appearances;
					this.tabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( TabPropertyIds.TabAppearance );
				}
			}
        }

		/// <summary>
		/// Returns true if there is a TabAppearance set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
		public bool HasTabAppearance
        {
			get
			{ return this.tabAppearanceHolder != null && this.tabAppearanceHolder.HasAppearance; }
        }

		/// <summary>
		/// Used internally to determine if the TabAppearance property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist TabAppearance.</returns>
		protected bool ShouldSerializeTabAppearance()
		{
			return this.HasTabAppearance && this.tabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets TabAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetTabAppearance()
		{
			if ( this.HasTabAppearance )
			{
				this.tabAppearanceHolder.Reset();
				this.NotifyPropChange( TabPropertyIds.TabAppearance );
			}
		}

		#endregion TabAppearance

		#region SelectedTabAppearance

        /// <summary>
        /// Provides access to a instance of UltraTabAppearance that allows you to set the display properties for the tab when it is selected.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_SelectedTabAppearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
        public AppearanceBase SelectedTabAppearance
        {
			get
			{ 
				if ( this.selectedTabAppearanceHolder == null )
				{
					this.selectedTabAppearanceHolder = new AppearanceHolder();
					this.selectedTabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				this.selectedTabAppearanceHolder.Collection = this.Appearances;

				return this.selectedTabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.selectedTabAppearanceHolder == null || 
						false == this.selectedTabAppearanceHolder.HasAppearance ||
						value != this.selectedTabAppearanceHolder.Appearance  ) 
				{
					if ( this.selectedTabAppearanceHolder == null )
					{
						this.selectedTabAppearanceHolder = new AppearanceHolder();
						this.selectedTabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.selectedTabAppearanceHolder.Collection = this.Appearances;
					this.selectedTabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( TabPropertyIds.SelectedTabAppearance );
				}
			}
        }

		/// <summary>
		/// Returns true if there is a SelectedTabAppearance set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
		public bool HasSelectedTabAppearance
        {
			get
			{ return this.selectedTabAppearanceHolder != null && this.selectedTabAppearanceHolder.HasAppearance; }
        }

		/// <summary>
		/// Used internally to determine if the SelectedTabAppearance property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist SelectedTabAppearance.</returns>
		protected bool ShouldSerializeSelectedTabAppearance()
		{
			return this.HasSelectedTabAppearance && this.selectedTabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets SelectedTabAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetSelectedTabAppearance()
		{
			if ( this.HasSelectedTabAppearance )
			{
				this.selectedTabAppearanceHolder.Reset();
				this.NotifyPropChange( TabPropertyIds.SelectedTabAppearance );
			}
		}

		#endregion SelectedTabAppearance

		#region HotTrackTabAppearance

        /// <summary>
        /// Provides access to a instance of AppearanceBase that allows 
		/// you to set the display properties for the tab when the mouse hovers over it.
		/// </summary>
		/// <seealso cref="TabSettings.HotTracking"/>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_HotTrackTabAppearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
        public  AppearanceBase HotTrackTabAppearance
        {
			get
			{ 
				if ( this.hotTrackTabAppearanceHolder == null )
				{
					this.hotTrackTabAppearanceHolder = new AppearanceHolder();
					this.hotTrackTabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				this.hotTrackTabAppearanceHolder.Collection = this.Appearances;

				return this.hotTrackTabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.hotTrackTabAppearanceHolder == null || 
						false == this.hotTrackTabAppearanceHolder.HasAppearance ||
						value != this.hotTrackTabAppearanceHolder.Appearance  ) 
				{
					if ( this.hotTrackTabAppearanceHolder == null )
					{
						this.hotTrackTabAppearanceHolder = new AppearanceHolder();
						this.hotTrackTabAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.hotTrackTabAppearanceHolder.Collection = this.Appearances;
					this.hotTrackTabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( TabPropertyIds.HotTrackTabAppearance );
				}
			}
        }

		/// <summary>
		/// Returns true if there is a HotTrackTabAppearance set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
		public bool HasHotTrackTabAppearance
        {
			get
			{ return this.hotTrackTabAppearanceHolder != null && this.hotTrackTabAppearanceHolder.HasAppearance; }
        }

		/// <summary>
		/// Used internally to determine if the HotTrackTabAppearance property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist HotTrackTabAppearance.</returns>
		protected bool ShouldSerializeHotTrackTabAppearance()
		{
			return this.HasHotTrackTabAppearance && this.hotTrackTabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets HotTrackTabAppearance to its default state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetHotTrackTabAppearance()
		{
			if ( this.HasHotTrackTabAppearance )
			{
				this.hotTrackTabAppearanceHolder.Reset();
				this.NotifyPropChange( TabPropertyIds.HotTrackTabAppearance );
			}
		}

		#endregion HotTrackTabAppearance

		#region TabLocation

		/// <summary>
		/// Gets or sets a value indicating where the tabs will display.
		/// </summary>
		/// <remarks>
		/// <p class="body">Tabs can be displayed on the <b>Top</b>, <b>Bottom</b>, <b>Left</b> or <b>Right</b> position of the control.</p>
		/// <p class="body">Tabs located on the <b>Left</b> or <b>Right</b> of the control will have the <b>CaptionOrientation</b> set to 90 and 270 respectively.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabLocation"),
		DefaultValue(TabLocationDefault)
		]
        public virtual TabLocation TabLocation
        {
			get
			{ return this.tabLocation; }

            set
            {
                if (value != this.tabLocation)
                {
                    if (!Enum.IsDefined(typeof(TabLocation), value))
                        throw new InvalidEnumArgumentException("value", (int) value, typeof(TabLocation));

                    this.tabLocation = value;
					this.NotifyPropChange( TabPropertyIds.TabLocation );
                }
            }
        }

		#endregion TabLocation

		#region ShowCloseButton

		/// <summary>
		/// Determines whether a close button will be displayed on the tabs.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>False</b> will not display a close button on each of the tabs.</p>
		/// <p class="body">A value of <b>True</b> will display a close button on each of the tabs.</p>
		/// <p class="body">When this value is set to <b>True</b> each tab that has its <b>Tab.ShowCloseButton</b> property set to True (default setting) will display the close button on the tab. When clicked this button will generate a <b>TabCloseButtonClick</b> event that allows the tab to be closed. The developer must code this event to remove the specified tab.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ShowCloseButton"),
		DefaultValue(ShowCloseButtonDefault)
		]
		public virtual bool ShowCloseButton
		{
			get
			{ return this.showCloseButton; }

			set
			{
				if (value != this.showCloseButton)
				{
					this.showCloseButton = value;
					this.NotifyPropChange( TabPropertyIds.ShowCloseButton );
				}
			}
		}

		#endregion ShowCloseButton

		#region ScrollButtons

		/// <summary>
		/// Gets or sets a value indicating whether scroll buttons are automatically or never displayed at either end of the tab area.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>False</b> will display scrolling tabs.</p>
		/// <p class="body">When the <b>TabSizing</b> property is set to <b>TabSizing.Compressed</b> the tabs will be divided into 'TabsPerRow' number of scrolling panels.</p>
		/// <p class="body">To display the next set of tabs the user must press the scroll button which will display the next set of tabs.</p>
		/// <p class="body">A value of <b>True</b> will display the tabs fixed to either end of the tab container.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ScrollButtons"),
		DefaultValue(ScrollButtonsDefault)
		]
		public virtual TabScrollButtons ScrollButtons
		{
			get
			{ return this.scrollButtons; }

			set
			{
				if (value != this.scrollButtons)
				{
					if (!Enum.IsDefined(typeof(TabScrollButtons), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof(TabScrollButtons));

					this.scrollButtons = value;
					this.NotifyPropChange( TabPropertyIds.ScrollButtons );
				}
			}
		}

		#endregion ScrollButtons

		#region ShowButtonSeparators

		/// <summary>
		/// Gets or sets a value indicating whether button separators are displayed.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ShowButtonSeparators"),
		DefaultValue(ShowButtonSeparatorsDefault)
		]
		public virtual bool ShowButtonSeparators
		{
			get
			{ return this.showButtonSeparators; }

			set
			{
				if (value != this.showButtonSeparators)
				{
					this.showButtonSeparators = value;
					this.NotifyPropChange( TabPropertyIds.ShowButtonSeparators );
				}
			}
		}

		#endregion ShowButtonSeparators

		#region InterTabSpacing

		/// <summary>
		/// Gets or sets the horizontal spacing between tabs
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_InterTabSpacing"),
		]
        public virtual DefaultableInteger InterTabSpacing
        {
			get
			{ return this.interTabSpacing; }

            set
            {
                if (this.interTabSpacing != value)
                {
					this.interTabSpacing = value;
					this.NotifyPropChange( TabPropertyIds.InterTabSpacing );
                }
            }
        }

		/// <summary>
		/// Used internally to determine if the InterTabSpacing property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist InterTabSpacing.</returns>
		protected virtual bool ShouldSerializedInterTabSpacing()
		{
			// Persisted only when the spacing is not IsDefault, which matches the state that
			// ResetInterTabSpacing restores.
			return false == this.interTabSpacing.IsDefault;
		}

		/// <summary>
		/// Resets InterTabSpacing to DefaultableInteger.Default.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetInterTabSpacing()
		{
			// Goes through the property setter, so a notification is raised only if the spacing
			// actually changes.
			this.InterTabSpacing = DefaultableInteger.Default;
		}

		#endregion InterTabSpacing

		#region TabWidth

		/// <summary>
		/// Gets or sets the width of each tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of -1 will automatically set the width of the tabs to fit the surrounding container.</p>
		/// </remarks>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabWidth"),
		DefaultValue(TabWidthDefault) 
		]
        public virtual int TabWidth
        { 
			get { return this.tabWidth; }
            set
            { 
                if (this.tabWidth != value)
                { 
                    // -1 is the lowest accepted width and is also the default, meaning automatic
                    // width. 0 and larger are accepted as given. The check runs only when the
                    // value differs, so re-assigning the current value never throws.
                    if (value < -1)
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_161")); 

					this.tabWidth = value; 
					this.NotifyPropChange( TabPropertyIds.TabWidth );
                } 
            } 
        }

		#endregion TabWidth

		#region CaptionOrientation

		/// <summary>
		/// Gets or sets the orientation of the tab caption.
		/// </summary>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_CaptionOrientation"),
		DefaultValue(CaptionOrientation.Default), 
		]
        public virtual CaptionOrientation CaptionOrientation
        { 
			get { return this.captionOrientation; }
            set
            { 
                if (this.captionOrientation != value)
                {
                    if (!Enum.IsDefined(typeof(CaptionOrientation), value))
                        throw new InvalidEnumArgumentException("value", (int) value, typeof(CaptionOrientation)); 

					this.captionOrientation = value; 
					this.NotifyPropChange( TabPropertyIds.CaptionOrientation );
                } 
            } 
        }

		/// <summary>
		/// Returns the resolved value of the Caption Orientation (only Horizontal, HorizontalPlus90, 
		/// HorizontalPlus180 and HorizontalPlus270 orientations are applicable and allowed).
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public CaptionOrientation CaptionOrientationResolved
        { 
			// Resolves the stored orientation against TabLocation so callers always get one of the
			// four explicit Horizontal values. The explicit values pass through unchanged. Default
			// and the DefaultPlusN values are relative to the side the tabs are on. For example,
			// DefaultPlus90 with Left gives Horizontal, because Left's own default is
			// HorizontalPlus270 and adding 90 wraps round to 0.
			get 
			{
				CaptionOrientation caption = this.CaptionOrientation;

				switch ( caption )
				{
					case CaptionOrientation.Horizontal :
					case CaptionOrientation.HorizontalPlus90 :
					case CaptionOrientation.HorizontalPlus180 :
					case CaptionOrientation.HorizontalPlus270 :
						return this.CaptionOrientation;

					// Top and Bottom read horizontally, Left gives HorizontalPlus270 and Right
					// gives HorizontalPlus90. The DefaultPlusN cases below add N degrees to these,
					// modulo 360.
					case CaptionOrientation.Default :
						switch ( this.TabLocation )
						{
							case TabLocation.Top :
							case TabLocation.Bottom :
								return CaptionOrientation.Horizontal;

							case TabLocation.Left :
								return CaptionOrientation.HorizontalPlus270;

							case TabLocation.Right :
								return CaptionOrientation.HorizontalPlus90;
						}
						// Reached only when TabLocation is none of the four handled values;
						// control then falls to the Horizontal fallback at the end.
						break;

					case CaptionOrientation.DefaultPlus90 :
						switch ( this.TabLocation )
						{
							case TabLocation.Top :
							case TabLocation.Bottom :
								return CaptionOrientation.HorizontalPlus90;

							case TabLocation.Left :
								return CaptionOrientation.Horizontal;

							case TabLocation.Right :
								return CaptionOrientation.HorizontalPlus180;
						}
						break;

					case CaptionOrientation.DefaultPlus180 :
						switch ( this.TabLocation )
						{
							case TabLocation.Top :
							case TabLocation.Bottom :
								return CaptionOrientation.HorizontalPlus180;

							case TabLocation.Left :
								return CaptionOrientation.HorizontalPlus90;

							case TabLocation.Right :
								return CaptionOrientation.HorizontalPlus270;
						}
						break;
					case CaptionOrientation.DefaultPlus270 :
						switch ( this.TabLocation )
						{
							case TabLocation.Top :
							case TabLocation.Bottom :
								return CaptionOrientation.HorizontalPlus270;

							case TabLocation.Left :
								return CaptionOrientation.HorizontalPlus180;

							case TabLocation.Right :
								return CaptionOrientation.Horizontal;
						}
						break;
				}
				
				// Fallback for any orientation or location not matched above, so the property
				// never returns Default or a DefaultPlusN value.
				return CaptionOrientation.Horizontal;
			}
		}

		/// <summary>
		/// Returns true if the Tab control is located on the left or right sides of the form.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ), Browsable( false ) ]
		public bool IsVerticalTab
        { 
			get 
			{
				// Depends only on TabLocation, not on the caption. A Top tab with a
				// HorizontalPlus90 caption is not a vertical tab but does have a vertical caption.
				switch ( this.TabLocation )
				{
					case TabLocation.Left :
					case TabLocation.Right :
						return true;
				}

				return false;
			} 
        }

		/// <summary>
		/// Returns true if the caption used is vertical text (rotated 90)
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ), Browsable( false ) ]
        public bool IsVerticalCaption
		{ 
			get 
			{
				// Uses the resolved orientation, so a Default caption on Left or Right tabs counts
				// as vertical even though CaptionOrientation itself is Default.
				switch ( this.CaptionOrientationResolved )
				{
					case CaptionOrientation.HorizontalPlus90 :
					case CaptionOrientation.HorizontalPlus270 :
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Returns true if the caption has been rotated 180 or 270 degrees.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ), Browsable( false ) ]
		protected internal bool IsRotatedCaption
		{ 
			get 
			{
				// True for 180 and 270, the two resolved orientations that turn the caption past
				// upside-down. 270 is both vertical and rotated; 90 is vertical only.
				switch ( this.CaptionOrientationResolved )
				{
					case CaptionOrientation.HorizontalPlus180 :
					case CaptionOrientation.HorizontalPlus270 :
						return true;
				}

				return false;
			}
		}
		#endregion CaptionOrientation

		#region ButtonStyle

        /// <summary>
        /// Gets or sets the style of the button.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ButtonStyle</b> property determines the style of Tab close and scroll buttons.</p>
		/// </remarks>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ButtonStyle"),
		DefaultValue(UIElementButtonStyle.Default), 
		]
        public virtual UIElementButtonStyle ButtonStyle
        {
			get
			{ return this.buttonStyle; }

			set
			{
				if (value != this.buttonStyle)
				{
					if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof(UIElementButtonStyle));

					this.buttonStyle = value;
					this.NotifyPropChange( TabPropertyIds.ButtonStyle );
				}
			}
        }

		#endregion ButtonStyle

		#region TabHeight

 
		/// <summary>
		/// Gets or sets the height of each tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of -1 (default) will automatically set the height of the tabs to fit the surrounding container.</p>
		/// </remarks>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabHeight"),
		DefaultValue(TabHeightDefault) 
		]
        public virtual int TabHeight
        { 
			get { return this.tabHeight; }
            set
            { 
                if (this.tabHeight != value)
                { 
                    // Same rule as TabWidth: -1 means automatic, anything below -1 throws, and 0
                    // is accepted.
                    if (value < -1)
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_161")); 

					this.tabHeight = value; 
					this.NotifyPropChange( TabPropertyIds.TabHeight );
                } 
            } 
        }

		/// <summary>
		/// Used to tell an explicit height apart from the automatic -1.
		/// </summary>
		internal bool IsTabHeightSet
		{
			// True for every value other than -1, including 0.
			get { return this.TabHeight != TabHeightDefault; }
		}

		#endregion Tab Height

		#region ScaleImages

		/// <summary>
		/// Gets or sets a value indicating whether images are scaled to fit a specified size.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ScaleImages"),
		DefaultValue(ScaleImageDefault)
		]
		public virtual ScaleImage ScaleImages
		{
			get
			{ return this.scaleImage; }

			set
			{
				if (this.scaleImage != value)
				{
					if (!Enum.IsDefined(typeof(ScaleImage), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof(ScaleImage));

					this.scaleImage = value;
					this.NotifyPropChange( TabPropertyIds.ScaleImages );
				}
			}
		}

		#endregion ScaleImages

		#region ImageSize

		/// <summary>
		/// Gets or sets an item's size.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ImageSize")
		]
        public virtual Size ImageSize
        {
			get
			{ return this.imageSize; }

            set
            {
                if (this.imageSize != value)
                {
                    if (value.Width < 0 || value.Width < 0)
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_162") );

					this.imageSize = value;
					this.NotifyPropChange( TabPropertyIds.ImageSize );
                }
            }
        }

		/// <summary>
		/// Used internally to determine if the ImageSize property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist ImageSize.</returns>
		protected virtual bool ShouldSerializedImageSize()
		{
			// Persisted only when the size differs from 16x16.
			return this.ImageSize != ImageSizeDefault; 
		}

		/// <summary>
		/// Resets ImageSize to its default state 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetImageSize()
		{
			// Assigns through the setter so the usual change test and notification apply; a size
			// already at 16x16 raises nothing.
			this.ImageSize = ImageSizeDefault;
		}

		#endregion ImageSize

		#region HotkeyPrefix

		/// <summary>
		/// Gets or sets a value that determines the key used to create a keyboard accelerator.
		/// </summary>
		/// <remarks>
		/// <p class="body">An accelerator key is the underlined key such as in the &quot;<b>A</b>dd New Item&quot; item on the&quot;<b>F</b>ile&quot; menu.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_HotkeyPrefix"),
		DefaultValue(HotKeyPrefixDefault)
		]
		public virtual HotkeyPrefix HotkeyPrefix
		{
			get
			{ return this.hotkeyPrefix; }

			set
			{
				if (this.hotkeyPrefix != value)
				{
					if (!Enum.IsDefined(typeof(HotkeyPrefix), value))
						throw new InvalidEnumArgumentException("value", (int) value, typeof(HotkeyPrefix));

					this.hotkeyPrefix = value;
					this.NotifyPropChange( TabPropertyIds.HotkeyPrefix );
				}
			}
		}

		#endregion HotkeyPrefix

		#region ImageList

        /// <summary>
        /// Gets or sets the ImageList to display with the items.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ImageList</b> property defines the collection of Images that each tab will display.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ImageList"),
		DefaultValue(null),
		]
        public virtual ImageList ImageList
        {
            get 
			{ return this.imageList; }

            set
            {
                // Reference comparison; assigning the same ImageList again raises no notification.
                if (this.imageList != value)
                {
					this.imageList = value;
					this.NotifyPropChange( TabPropertyIds.ImageList );
                }
            }
        }

		#endregion ImageList

		#region ScrollArrowStyle

		/// <summary>
		/// Gets or sets a value that determines the look of the scroll buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of <b>WinForms</b> specifies that the buttons should look like stock WinForms buttons.</p>
		/// <p class="body">A value of <b>VisualStudio</b> specifies that the buttons should look like VisualStudio buttons.</p>
		/// <p class="body">A value of <b>VisualStudio</b> will align the next button against the tabs and align the previous button at the end of the tabs.</p>
		/// </remarks>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_ScrollArrowStyle"),
		DefaultValue(ScrollArrowStyle.VisualStudio)
		]
		public virtual ScrollArrowStyle ScrollArrowStyle
		{
			get
			{ return this.scrollArrowStyle; }

			set
			{
				if (this.scrollArrowStyle != value)
				{
                    if (!Enum.IsDefined(typeof(ScrollArrowStyle), value))
                        throw new InvalidEnumArgumentException("value", (int) value, typeof(ScrollArrowStyle));

					this.scrollArrowStyle = value;
					this.NotifyPropChange( TabPropertyIds.ScrollArrowStyle );
				}
			}
		}

		#endregion ScrollArrowStyle

		#region Padding

        /// <summary>
        /// Returns or sets the amount of padding around the text on the tabs.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_Padding")
		]
        public virtual Size Padding 
        { 
			get 
			{ return this.padding; }

			set
			{
				if (this.padding != value)
				{
					if (value.Width < 0 || value.Width < 0)
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_163") );

					this.padding = value;
					this.NotifyPropChange( TabPropertyIds.Padding );
				}
			}
        }

		/// <summary>
		/// Used internally to determine if the Padding property needs to be persisted.
		/// </summary>
		/// <returns>True if its necessary to persist Padding.</returns>
		protected virtual bool ShouldSerializedPadding()
		{
			// Persisted only when the padding differs from the 6x3 default.
			return this.Padding != PaddingDefault; 
		}

		/// <summary>
		/// Resets Padding to its default state 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public	void ResetPadding()
		{
			// Goes through the setter, so nothing is raised when the padding is already 6x3.
			this.Padding = PaddingDefault;
		}

		#endregion Padding
        
		#region TabsPerRow

        /// <summary>
		/// Gets or sets a value that specifies the maximum number of tabs per tab area.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the <b>TabSizing</b> property is set to <b>TabSizing.FixedSize</b>, the tabs per row will be sized to the TabsPerRow setting, regardless of the size of the text on the tabs.</p>
		/// <p class="body">When the <b>TabSizing</b> property is set to <b>TabSizing.Justified</b>, an infinite number of rows can be specified, but there will be single row if there are insufficient tabs.</p>
		/// <p class="body">When the <b>TabSizing</b> property is set to <b>TabSizing.FillRow</b>, an infinite number of rows can be specified. Other settings will be used to calculate the height and width of each tab.</p>
		/// <p class="body">When the <b>TabSizing</b> property is set to <b>TabSizing.Compressed</b>, the value set for TabsPerRow property will specify the size of the scrollable tab area allocated to each tab page. Other settings will be used to calculate the height of the tab area.</p>
		/// </remarks>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_TabsPerRow"),
		DefaultValue(TabsPerRowDefault) 
		]
        public virtual int TabsPerRow
        { 
			get { return this.tabsPerRow; }
            set
            { 
                if (this.tabsPerRow != value)
                { 
                    // At least one tab per row is required; 0 or a negative value throws. The
                    // default is 3.
                    if (value < 1)
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_164")); 

					this.tabsPerRow = value; 
					this.NotifyPropChange( TabPropertyIds.TabsPerRow );
                } 
            } 
        }

		#endregion TabsPerRow

		#region MaxTabWidth

        /// <summary>
		/// Gets or sets a value that specifies the maximum width of a tab.
		/// </summary>
		[ 
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_TabSettings_P_MaxTabWidth"),
		DefaultValue(MaxTabWidthDefault) 
		]
        public virtual int MaxTabWidth
        { 
			get { return this.maxTabWidth; }
            set
            { 
                if (this.maxTabWidth != value)
                { 
                    // Negative values throw. 0 is both the default and the smallest allowed value.
                    if (value < 0)
						throw new ArgumentOutOfRangeException("value", value, string.Format("MaxTabWidth must be at least {0}", MaxTabWidthDefault) );

					this.maxTabWidth = value; 
					this.NotifyPropChange( TabPropertyIds.MaxTabWidth );
                } 
            } 
        }

		#endregion MaxTabWidth

		#endregion Properties

		#region Methods

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called wehn a nested sub object proper is changed. Fires events for any collection changes.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// if the changed sub object is a tab area appearance then we need to fire
			// a PropertyChange event for our sub object to notify our owner that something changed.
			//
			if ( this.HasTabAreaAppearance && propChange.Source == this.tabAreaAppearanceHolder.RootAppearance )
			{
				// Changes come from a holder's root appearance, so each holder is matched by
				// RootAppearance. The first match wins, and the Has checks guard against holders
				// that were never created.
				this.NotifyPropChange( TabPropertyIds.TabAreaAppearance, propChange );
			}
			else
				if ( this.HasHotTrackTabAppearance && propChange.Source == this.hotTrackTabAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( TabPropertyIds.HotTrackTabAppearance, propChange );
			}
			else
				if ( this.HasSelectedTabAppearance && propChange.Source == this.selectedTabAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( TabPropertyIds.SelectedTabAppearance, propChange );
			}
			else
				if ( this.HasTabAppearance && propChange.Source == this.tabAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( TabPropertyIds.TabAppearance, propChange );
			}

			// The base handler runs for every change, whether or not one of the appearances
			// matched.
			base.OnSubObjectPropChanged( propChange );		
		}

		#endregion OnSubObjectPropChanged

		/// <summary>
		/// Resets the object properties to their default values
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public virtual void Reset()
		{
			// Every property is restored through its setter or its Reset method, so only the
			// properties that actually change raise a notification. Resetting an object that is
			// already at its defaults raises none.
			this.HotTracking = true;

			// The appearance resets do nothing when no holder or appearance exists, so Reset never
			// creates holders.
			this.ResetHotTrackTabAppearance();

			this.ResetImageSize();

			this.ResetInterTabSpacing();
			
			this.ResetPadding();

			this.ResetSelectedTabAppearance();

			this.ResetTabAppearance();

			this.ResetTabAreaAppearance();

			this.ResetTag();

			// TabSizing is restored here along with AutoSelect. AutoSelectResolved combines the
			// two, so the resolved value can change even when AutoSelect was already Default.
			this.TabSizing = TabSizing.Default;
			this.TabButtonStyle = UIElementButtonStyle.Default;
			this.TabStyle = TabStyle.Default;

			this.AutoSelect = DefaultableBoolean.Default;
			this.AutoSelectDelay = AutoSelectDelayDefault;
			this.ShowToolTips = true;
			this.TabLocation = TabLocationDefault;
			this.ShowCloseButton = ShowCloseButtonDefault;
			this.ShowButtonSeparators = ShowButtonSeparatorsDefault;
			this.ScrollButtons = ScrollButtonsDefault;
			this.TabWidth = TabWidthDefault;
			this.CaptionOrientation = CaptionOrientation.Default;
			this.ButtonStyle = UIElementButtonStyle.Default;
			this.HotkeyPrefix = HotKeyPrefixDefault;
			this.ImageList = null;
			this.ScrollArrowStyle = ScrollArrowStyleDefault;
			this.TabsPerRow = TabsPerRowDefault;
			this.TabHeight = TabHeightDefault;
			this.ScaleImages = ScaleImageDefault;
			this.MaxTabWidth = MaxTabWidthDefault;
		}

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any non-default extended properties are set on the object
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public virtual bool ShouldSerialize()
		{
			// True as soon as any term finds a non-default value; evaluation stops at the first
			// one. Each appearance term needs both a held appearance and the holder's own
			// agreement that it has something to persist.
			return false == this.HotTracking ||
				this.ShouldSerializeTabAreaAppearance() ||
                TabSizing.Default != this.TabSizing || 
				UIElementButtonStyle.Default != this.TabButtonStyle || 
				TabStyle.Default != this.TabStyle || 
				false == this.ShowToolTips ||
				DefaultableBoolean.Default != this.AutoSelect ||
				AutoSelectDelayDefault != this.AutoSelectDelay ||
				this.ShouldSerializeTabAppearance()	||
				this.ShouldSerializeSelectedTabAppearance() ||
				this.ShouldSerializeHotTrackTabAppearance() ||
				TabLocationDefault != this.TabLocation || 
				false != this.ShowCloseButton ||
				this.ScrollButtons != ScrollButtonsDefault ||
				this.ShowButtonSeparators != ShowButtonSeparatorsDefault ||
				this.ShouldSerializedInterTabSpacing() ||
	            TabWidthDefault != this.TabWidth || 
                CaptionOrientation.Default != this.CaptionOrientation || 
				UIElementButtonStyle.Default != this.ButtonStyle ||
				this.TabHeight != TabHeightDefault ||
				this.ScaleImages != ScaleImageDefault ||
				this.ShouldSerializedImageSize() ||
				HotKeyPrefixDefault != this.HotkeyPrefix ||
                null != this.ImageList || 
				this.scrollArrowStyle != ScrollArrowStyleDefault ||
				this.ShouldSerializedPadding() ||
				TabsPerRowDefault != this.TabsPerRow;
		}


		#endregion ShouldSerialize

		#endregion Methods

	}
}
