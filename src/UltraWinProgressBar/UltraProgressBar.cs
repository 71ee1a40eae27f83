using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Reflection;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinProgressBar 
{
	#region UltraProgressBar

	using Infragistics.Shared;

	///<summary>
	/// Displays percent completion of a task.
	///</summary>
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[Designer(typeof(UltraProgressBarDesigner), typeof(IDesigner))]
	[ToolboxBitmap(typeof(UltraProgressBar))]
	[UltraLicense("UltraProgressBar")]
	public class UltraProgressBar : UltraControlBase, IUltraLicensedComponent, IProvidesEmbeddableEditor, IProgressBarInfoEx, IProgressBarInfo
	{
		private const UIElementBorderStyle borderStyleDefault	= UIElementBorderStyle.Inset;
		internal const bool TextVisibleDefault					= true;
		private const Orientation	orientationDefault			= Orientation.Horizontal;
		internal const int MinimumDefault						= 0;
		/// <summary>
		/// FormatText and both appearance resolvers also use this as the percent scale. Changing it
		/// changes [Percent], [RemainingPercent] and percent-setting lookups, not just the default
		/// Maximum.
		/// </summary>
		internal const int MaximumDefault						= 100;
		private const int progressValueDefault					= 0;
		private const int stepDefault							= 10;
		internal const ProgressBarStyle StyleDefault			= ProgressBarStyle.Continuous;

		/// <summary>
		/// P0 is the standard percent format with no decimals. It multiplies by 100, so 0.25 prints
		/// as 25 with the culture's percent sign.
		/// </summary>
		public const	string	DEFAULT_PERCENT_FORMAT		= "P0";

		/// <summary>
		/// These tokens are replaced literally in Text by FormatText.
		/// </summary>
		public const	string	LABEL_PERCENT_COMPLETED		= "[Percent]";
		public const	string	LABEL_PERCENT_REMAINING		= "[RemainingPercent]";
		public const	string	LABEL_FORMATTED				= "[Formatted]";
		public const	string	LABEL_FORMATTED_REMAINING	= "[RemainingFormatted]";
		public const	string	LABEL_AMOUNT_REMAINING		= "[Remaining]";
		public const	string	LABEL_AMOUNT_COMPLETED		= "[Completed]";
		public const	string	LABEL_MINIMUM				= "[Minimum]";
		public const	string	LABEL_MAXIMUM				= "[Maximum]";
		public const	string	LABEL_VALUE					= "[Value]";
		public const	string	LABEL_RANGE					= "[Range]";


		/// <summary>
		/// Indicates that the segment width should be determined based on the height or width of the progress bar control (depending on its orientation).
		/// </summary>		
		public const int DefaultSegmentWidth			= -1;
		
		private UltraLicense license = null;
		private ProgressBarControlUIElement progressControlElement = null;

		private UIElementBorderStyle	borderStyle			= UIElementBorderStyle.Default;
		private Orientation				orientation			= orientationDefault;
		private int						progressValue		= progressValueDefault;	

		// appearance holder & collection copied from Infragistics.Win.UltraWinListbox.UltraListbox
		//
		private		AppearanceHolder			appearanceHolder = null;
		private		AppearanceHolder			fillAppearanceHolder = null;
		private		AppearancesCollection		appearances = null;
		private	Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		private		int							step				= stepDefault;
		
		private		string						percentFormat		= DEFAULT_PERCENT_FORMAT;

		private		IFormatProvider				formatInfo			= null;

		// progressEditorCopy should always reflect what progressEditor reflects so that the embeddable
		// and embedded ui elements are always in sync.
		//
		private ProgressBarEditor	progressEditorCopy		= null;
		private ProgressBarEditor	progressEditor			= null;
		private ProgressBarEmbeddableOwner progressBarOwner = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraProgressBar() : base()
		{
			try
			{
				// The as-cast leaves license null when the returned license is of another type,
				// and Dispose checks for null.
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraProgressBar), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException )
			{
				// Just eat it, the license will already be invalidated
			}

			// ResizeRedraw repaints the whole bar on resize, since the fill length depends on the
			// control's size.
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.ContainerControl, false );
			this.SetStyle( ControlStyles.DoubleBuffer, false );
			// Not selectable and not a tab stop, so the bar never takes focus.
			this.SetStyle( ControlStyles.Selectable, false );
			this.TabStop = false;
			// The default label shows the formatted percent completed, as in 25%.
			this.Text = LABEL_FORMATTED;
		}
		

		[ DesignOnly(true), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		  LocalizedDescription("LD_UltraProgressBar_P_About"), LocalizedCategory("LC_Design")
		, ParenthesizePropertyName(true)
		, Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor)  )]
		public object About{	get {return null;} }

		UltraLicense IUltraLicensedComponent.License
		{
			get {return license;}
		}
		
		/// <summary>
		/// Returns or sets a value that specifies the border style for the UltraProgressBar element.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the UltraProgressBar displays a border that is determined by the user interface type of the operating system (if themes are supported and the app's controls are themed then None; otherwise Inset)</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"), 
		  LocalizedDescription("LD_UltraProgressBar_P_BorderStyle"),
		  DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyle 
		{
			get { return this.borderStyle; }

			set 
			{
				if (this.borderStyle != value) 
				{
					if (!System.Enum.IsDefined(typeof(UIElementBorderStyle), value))
						throw new System.ComponentModel.InvalidEnumArgumentException(
							"value", (int) value, typeof(UIElementBorderStyle));

					this.borderStyle = value;

					// Since a change in the border style might cause the XP theme border to be shown
					// or hidden, the child elements need to be repositioned.
					// 
					ControlUIElement.DirtyChildElements();

					NotifyPropChange(ProgressBarPropertyIds.BorderStyle);
				}
			}
		}

		/// <summary>
		/// Returns the resolved border style for the UltraProgressBar element after considering themes and the specified border style
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UIElementBorderStyle BorderStyleResolved 
		{
			get 
			{
				// Default resolves to None when SupportThemes is on and the application's controls
				// are drawn with XP themes; otherwise it resolves to Inset. Explicit styles pass
				// through unchanged.
				if (this.borderStyle == UIElementBorderStyle.Default )
				{
					if ( this.SupportThemes && XPThemes.ThemesSupported && XPThemes.AppControlsThemeThemed )
						return UIElementBorderStyle.None;
					else
						return UIElementBorderStyle.Inset;
				}
				else
					return this.borderStyle;
			}
		}

		/// <summary>
		/// Returns or sets a value determining the visibility of the label within the UltraProgressBar
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the UltraProgressBar displays the percent completed (ie. [Formatted])</p>
		/// </remarks>
		/// <seealso cref="UltraProgressBar.Text"/>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraProgressBar_P_TextVisible")]
		public bool TextVisible 
		{
			get
			{ 
				return ProgressEditor.LabelVisible;
			}
			set 
			{
				if (this.TextVisible != value)
				{
					// The primary editor is written first, and the copy is synced only after the
					// notification.
					ProgressEditor.LabelVisible = value;

					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.TextVisible);

					// Update the copy editor as well.
					//
					ProgressEditorCopy.LabelVisible = ProgressEditor.LabelVisible;
				}
			}
		}
		
		/// <summary>
		/// Returns or sets a value that specifies the orientation of the UltraProgressBar control.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the UltraProgressBar is displayed horizontally</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"), 
		LocalizedDescription("LD_UltraProgressBar_P_Orientation"),
		DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation 
		{
			get { return this.orientation; }
			set 
			{
				if (value != this.orientation) 
				{
					if (!System.Enum.IsDefined(typeof(Orientation), value))
						throw new System.ComponentModel.InvalidEnumArgumentException(
							"value", (int) value, typeof(Orientation));

					this.orientation = value;
					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.Orientation);
				}
			}
		}
		
		/// <summary>	
		/// Returns or sets the minimum value (defaults to 0).
		/// </summary>
		/// <value>
		/// <p class="body">The minimum value represents the start of the progresion and should be less than the maximum value..</p>
		/// </value>
		/// <remarks>
		/// <p class="note"><b>Note: </b>When the minimum value the UltraProgressBar is changed, the minimum value for the progress value will be updated if necessary (ie. if it is less than the new minimum value).</p>
		/// </remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">
		///		if The minimum value is greater than the maximum value (<see cref="UltraProgressBar.Maximum"/>).
		///	</exception>
		/// <seealso cref="UltraProgressBar.Value"/>
		/// <seealso cref="UltraProgressBar.Maximum"/>
		[ LocalizedCategory("LC_Behavior"), 
		LocalizedDescription("LD_UltraProgressBar_P_Minimum"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(MinimumDefault)]
		public int Minimum 
		{
			get 
			{
				return ProgressEditor.Minimum;
			}
			set 
			{
				if ( this.Minimum != value )
				{
					// A value equal to Maximum is accepted and gives a zero range, which
					// FormatText and the resolvers report as 0 percent.
					if (value > this.Maximum) 
						throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_102"),
							SR.GetString("LE_ArgumentOutOfRangeException_103"));

					// The stored value is raised to the new minimum before the editor changes, and
					// no ValueChanged is raised for it. For example, Value 5 with a new Minimum of
					// 10 becomes 10.
					if (this.progressValue < value)
						this.progressValue = value;

					// The range lives on the editor. Each range change must also reach
					// ProgressEditorCopy, or the control and the embeddable editor would draw
					// different ranges.
					ProgressEditor.Minimum = value;

					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.Minimum);

					// Update the copy editor as well.
					//
					ProgressEditorCopy.Minimum = ProgressEditor.Minimum;
				}
			}
		}

		/// <summary>
		/// Returns or sets the maximum value (defaults to 100).
		/// </summary>
		/// <value>
		/// <p class="body">The maximum value represents the end of the progresion and should be greater than the minimum value.</p>
		/// </value>
		/// <remarks>
		/// <p class="note"><b>Note: </b>When the maximum value the UltraProgressBar is changed, the maximum value for the progress value will be updated if necessary (ie. if it is greater than the new maximum value).</p>
		/// </remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">
		///		if The maximum value is less than the miniumn value (<see cref="UltraProgressBar.Minimum"/>).
		///	</exception>
		/// <seealso cref="UltraProgressBar.Value"/>
		/// <seealso cref="UltraProgressBar.Minimum"/>
		[ LocalizedCategory("LC_Behavior"), 
		LocalizedDescription("LD_UltraProgressBar_P_Maximum"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(MaximumDefault)]
		public int Maximum 
		{
			get 
			{
				return ProgressEditor.Maximum;
			}
			set 
			{
				if ( this.Maximum != value )
				{
					// A value equal to Minimum is accepted and gives a zero range.
					if (value < this.Minimum) 
						throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_173"),
							SR.GetString("LE_ArgumentOutOfRangeException_173"));

					// The stored value is lowered to the new maximum without raising ValueChanged.
					// For example, Value 90 with a new Maximum of 50 becomes 50.
					if (this.progressValue > value)
						this.progressValue = value;

					ProgressEditor.Maximum = value;
					
					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.Maximum);

					// Update the copy editor as well.
					//
					ProgressEditorCopy.Maximum = ProgressEditor.Maximum;
				}
			}
		}

		/// <summary>
		/// Returns or sets the current progress value.
		/// </summary>
		[DefaultValue(progressValueDefault)]
		[ Bindable( true ), EditorAttribute(typeof(ProgressBarValueTypeEditor), typeof(UITypeEditor)),
		  LocalizedCategory("LC_Behavior"), 
		  LocalizedDescription("LD_UltraProgressBar_P_Value") ]
		public int Value 
		{
			get
			{ 
				// Minimum and Maximum live on the editor, and the setter stores out-of-range
				// values before the control is created. The stored value is therefore clamped on
				// every read and the clamped value is written back. This write-back raises no
				// ValueChanged.
				if ( this.progressValue > this.Maximum )
					this.progressValue = this.Maximum;
				else if ( this.progressValue < this.Minimum )
					this.progressValue = this.Minimum;
				return this.progressValue; 
			}
			set 
			{
				// Compared against the raw stored value, which may still lie outside the range.
				if (this.progressValue == value )
					return;


				// Before creation any value is stored unchecked, so a serialized Value can be
				// applied ahead of Minimum and Maximum. The getter clamps it later.
				if ( this.Created )
				{
					// If the control has not been created then we set the Value in OnResize and we dont
					// want to throw any exceptions.
					//
					if (value > this.Maximum || value < this.Minimum)
						throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_106"),
							SR.GetString("LE_ArgumentOutOfRangeException_107"));
				}

				// Do this after the validity check because once it is a valid value then
				// we store it.
				// 
				this.progressValue = value;

				// Repaint, property notification, accessibility notification and ValueChanged all
				// run after the store, so handlers read the new value.
				ControlUIElement.Invalidate();
				NotifyPropChange(ProgressBarPropertyIds.Value);

				// Fire property change event for the accessibility API as well so when the
				// value changes, the accessibility clients are notified of this change too.
				if ( this.IsHandleCreated )
					this.AccessibilityNotifyClients( System.Windows.Forms.AccessibleEvents.ValueChange, -1 );
				
				this.OnValueChanged( System.EventArgs.Empty );
			}
		}
		
		#region Appearance
		/// <summary>
		/// Returns or sets the appearance associated with the control, which determines the foreground color, background color, etc
		/// </summary>
		/// <remarks>
		/// <p class="body">The Appearance property allows you to set the appearance for the control. It provides formatting options such as forecolor, backcolor, image backdrop, border styles and various alignment options. The property mechanism is optimized so that an object/Variant is not instantiated until its really needed. Thus you can consider this a fairly low-cost property.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraProgressBar_P_Appearance"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase Appearance 
		{
			get 
			{
				if (appearanceHolder == null) 
				{
					appearanceHolder = new AppearanceHolder();
					appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				// The appearances field stays null until Appearances is first read, so Collection
				// is reassigned on every access.
				appearanceHolder.Collection = appearances;
				return appearanceHolder.Appearance;
			}
			set 
			{
				// The assignment is skipped only when the holder already holds this same
				// appearance.
				if (appearanceHolder == null || !appearanceHolder.HasAppearance || (value != appearanceHolder.Appearance)) 
				{
					if (appearanceHolder == null) 
					{
						appearanceHolder = new AppearanceHolder();
						appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					// Reassigned for the same reason as in the getter.
					appearanceHolder.Collection = appearances;
					appearanceHolder.Appearance = value;
					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.Appearance);
				}
			}
		}

		/// <summary>
		/// Indicates if an Appearance object has been allocated and is being used to control the UI-element's visual characteristics
		/// </summary>
		/// <remarks>
		/// <p class="body">The HasAppearance property can be read at design-time as well as run-time in your application so that you can decide dynamically whether to use (or even instantiate) an Appearance object. Usually it is not necessary to work with this property since the rest of the appearance mechanism handles persistence and generally provides the appropriate object for whatever operation you need to do, coping dynamically if one doesn't currently exist.</p>
		/// </remarks>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasAppearance 
		{ 
			get { return ( appearanceHolder != null && appearanceHolder.HasAppearance ); }
		}

		/// <summary>
		/// Returns true if the appearance object has been modified since its creation
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeAppearance() 
		{ 
			return ( this.HasAppearance && this.appearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the appearance to its default state, freeing table space if it is no longer needed
		/// </summary>
		/// <remarks>
		/// <p class="body">The ResetAppearance method frees the table space for the Appearance if none of its properties have been set to non-default values. The UltraGrid that owns an Appearance object maintains a table of appearances, and every appearance that is instantiated takes space in the table. Once a property is set on an Appearance, it remains in the table, even if you go back and reset it to its default value. To free table space, you can use the ResetAppearance method. If no properties of an Appearance are set to non-default values, ResetAppearance releases the memory used by the properties, and resets the appearance's HasAppearance property to FALSE.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance() 
		{
			if (HasAppearance) 
			{
				appearanceHolder.Reset();
				ControlUIElement.Invalidate();
				NotifyPropChange(ProgressBarPropertyIds.Appearance);
			}
		}

		///<summary>
		/// Returns or sets the appearance object for the filled bit, use <see cref="Appearance"/> property to specify appearance for the whole control.
		///</summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraProgressBar_P_FillAppearance") ]
		public AppearanceBase FillAppearance 
		{
			get 
			{
				if ( null == fillAppearanceHolder ) 
				{
					fillAppearanceHolder = new AppearanceHolder();

					fillAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Reassigned on every access because the appearances field may still be null when
				// the holder is created.
				fillAppearanceHolder.Collection = appearances;

				return fillAppearanceHolder.Appearance;
			}
			set 
			{
				if ( null == fillAppearanceHolder || !fillAppearanceHolder.HasAppearance || (value != fillAppearanceHolder.Appearance)) 
				{
					if (fillAppearanceHolder == null) 
					{
						fillAppearanceHolder = new AppearanceHolder();

						fillAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					fillAppearanceHolder.Collection = appearances;
					fillAppearanceHolder.Appearance = value;
					ControlUIElement.Invalidate();
					NotifyPropChange(ProgressBarPropertyIds.FillAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates whether a custom FillAppearance is in use
		/// </summary>
		[ Browsable(false),
	 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasFillAppearance 
		{ 
			get { return ( null != this.fillAppearanceHolder && this.fillAppearanceHolder.HasAppearance ); }
		}

		/// <summary>
		/// Returns true if the appearance object has been modified since its creation
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeFillAppearance() 
		{ 
			return ( this.HasFillAppearance && this.fillAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the Fill Appearance to its default state
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetFillAppearance() 
		{
			if ( this.HasFillAppearance ) 
			{
				this.fillAppearanceHolder.Reset();

				this.ControlUIElement.Invalidate();

				this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance );
			}
		}

		/// <summary>
		/// Returns a collection of named appearances objects associated with this control
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	 LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraProgressBar_P_Appearances")]
		public AppearancesCollection Appearances 
		{
			get 
			{
				if (appearances == null) 
				{
					// Created with a null argument and hooked, so that changes to the collection
					// repaint the control through OnSubObjectPropChange.
					appearances = new AppearancesCollection( null );
					appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return appearances;
			}
		}

		/// <summary>
		/// Returns true if the system requires serialization of the appearances property
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeAppearances() 
		{
			return (appearances != null && appearances.Count>0);
		}

		/// <summary>
		/// Resets the appearances collection to it's default state (clears the collection)
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public virtual void ResetAppearances() 
		{
			if (appearances != null) 
			{
				appearances.Clear();
				ControlUIElement.Invalidate();

				this.NotifyPropChange( ProgressBarPropertyIds.Appearances );
			}
		}

		/// <summary>
		/// Returns The main element used to represent the control visually.
		/// </summary>
		[ Browsable(false),
		LocalizedDescription("LD_UltraProgressBar_P_UIElement"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ProgressBarControlUIElement UIElement 
		{
			get 
			{
				return (ProgressBarControlUIElement) this.ControlUIElement;
			}
		}

		#endregion //Appearance

		// appearance holder copied from Infragistics.Win.UltraWinListbox.UltraListbox
		//
		private	Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get 
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Determines the format for the Percent literal.
		/// </summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraProgressBar_P_PercentFormat"),
		  DefaultValue( DEFAULT_PERCENT_FORMAT ) ]
		public string PercentFormat
		{
			get 
			{ 
				return this.percentFormat; 
			}
			set 
			{
				// Null is stored as empty, and FormatText reads an empty format as P0.
				if ( null == value )
					value = string.Empty;

				if ( this.percentFormat != value )
				{
					this.percentFormat = value;

					// Repaints only while the label is shown, since only the label text uses this
					// format.
					if ( this.TextVisible )
						this.Invalidate( );

					this.NotifyPropChange( ProgressBarPropertyIds.PercentFormat );
				}
			}
		}

		/// <summary>
		/// Returns or sets the progress text that the UltraProgressBar control displays.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the UltraProgressBar displays the percent completed (ie. [Formatted])</p>
		/// </remarks>
		/// <seealso cref="UltraProgressBar.TextVisible"/>
		[ LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraProgressBar_P_Text")]
		public override string Text 
		{
			get 
			{ 
				return ProgressEditor.Label;
			}
			set 
			{
				if (this.Text != value) 
				{
					// The label is stored on the editor, and FormatText expands its tokens when
					// drawing.
					ProgressEditor.Label = value;

					ControlUIElement.Invalidate();
					this.NotifyPropChange(ProgressBarPropertyIds.Text);

					// Update the copy editor as well.
					//
					ProgressEditorCopy.Label = ProgressEditor.Label;
				}
			}
		}
		
				
		/// <summary>
		/// Returns or sets a value indicating the amount by which calling the PerformStep method will increase the current position (Value property) of the progress bar.  (defaults to 10)
		/// </summary>
		[ LocalizedCategory("LC_Behavior"), 
		LocalizedDescription("LD_UltraProgressBar_P_Step"),
		DefaultValue(stepDefault)]
		public int Step 
		{
			get { return this.step; }
			// Not validated, so zero and negative steps are accepted.
			set { this.step = value; }
		}


		/// <summary>
		/// Returns or sets the progress bar style (defaults to Continuous)
		/// </summary>
		[ LocalizedCategory("LC_Appearance"), 
		DefaultValue(ProgressBarStyle.Continuous),
		LocalizedDescription("LD_UltraProgressBar_P_Style")]
		public ProgressBarStyle Style 
		{
			get
			{ 
				return ProgressEditor.Style;
			}
			set
			{
				if (value == this.Style)
					return;

				if (!System.Enum.IsDefined(typeof(ProgressBarStyle), value))
					throw new System.ComponentModel.InvalidEnumArgumentException(
						"value", (int)value, typeof(ProgressBarStyle));

				ProgressEditor.Style = value;

				this.Invalidate();
				this.NotifyPropChange(ProgressBarPropertyIds.Style);

				// Update the copy editor as well.
				//
				ProgressEditorCopy.Style = ProgressEditor.Style;
			}
		}

		// Added IsDesignMode internal read-only property so ProgressBarEmbeddableUIElement can access
		// it when creating the editor instance for label editing in the designer.
		//
		internal bool IsDesignMode	{ get { return this.DesignMode; } }

		/// <summary>
		/// Specifies the format information to use when creating text to display.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		  Browsable( false ) ]
		public IFormatProvider FormatInfo
		{
			get { return this.formatInfo; }
			set 
			{
				if ( this.formatInfo == value )
					return;

				this.formatInfo = value;

				this.ControlUIElement.Invalidate( );

				this.NotifyPropChange( ProgressBarPropertyIds.FormatInfo );
			}
		}

		/// <summary>
		/// Determines the width of the chunky progress bar.
		/// </summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraProgressBar_P_SegmentWidth"),
		  DefaultValue( DefaultSegmentWidth ) ]
		public int SegmentWidth
		{
			get 
			{ 
				return ProgressEditor.SegmentWidth;
			}
			set 
			{
				if ( this.SegmentWidth != value )
				{
					ProgressEditor.SegmentWidth = value;

					this.ControlUIElement.Invalidate( );
					this.NotifyPropChange( ProgressBarPropertyIds.SegmentWidth );

					// Update the copy editor as well.
					//
					ProgressEditorCopy.SegmentWidth = ProgressEditor.SegmentWidth;
				}
			}
		}

		/// <summary>
		/// Returns or sets the settings for percents.
		/// </summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraProgressBar_P_PercentSettings"),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public PercentSettingsCollection PercentSettings
		{
			get { return this.ProgressEditor.PercentSettings; }
		}
		
		/// <summary>
		/// Returns true if the system requires serialization of the PercentSettings property
		/// </summary>
		protected bool ShouldSerializePercentSettings() 
		{
			// Tests the field first so that answering does not create the editor.
			return ( null != this.progressEditor ) && this.PercentSettings.Count > 0;
		}

		/// <summary>
		/// Resets the PercentSettings collection to it's default state (clears the collection)
		/// </summary>
		public void ResetPercentSettings() 
		{
			// Clears only when there is something to clear, which also avoids creating the editor.
			if ( this.ShouldSerializePercentSettings( ) )
				this.PercentSettings.Clear();
		}

		// appearance holder copied from Infragistics.Win.UltraWinListbox.UltraListbox
		//
		/// <summary>
		/// Event handler for subobject property changes
		/// </summary>
		private void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
			// Every sub-object change repaints. The checks below only choose which property id to
			// report, and a source that matches none is repainted without a notification.
			this.ControlUIElement.Invalidate();

			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( ProgressBarPropertyIds.Appearance, propChangeInfo );
			else if ( this.HasFillAppearance && propChangeInfo.Source == this.fillAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance, propChangeInfo );
			else if ( null != this.appearances && propChangeInfo.Source == this.appearances )
				this.NotifyPropChange( ProgressBarPropertyIds.Appearances, propChangeInfo );
			else if ( null != this.progressEditor && this.progressEditor.PercentSettings == propChangeInfo.Source )
				this.NotifyPropChange( ProgressBarPropertyIds.PercentSettings, propChangeInfo );
		}

		/// <summary>
		/// Increases the current position of the progress bar by the amount of the Step value.
		/// </summary>
		public void PerformStep() 
		{
			// Works from the raw stored value and clamps the sum into range, so it never throws.
			// Minimum 0, Maximum 100, Value 95 and Step 10 give 100. A negative Step moves back
			// toward Minimum.
			this.Value = Math.Max( Math.Min( this.progressValue + this.step, this.Maximum ), this.Minimum );
		}

		/// <summary>
		/// Increments the progress value by a given amount.
		/// </summary>
		public void IncrementValue( int amount )
		{
			// Same clamping as PerformStep, with a caller-supplied amount that may be negative.
			this.Value = Math.Max( Math.Min( this.progressValue + amount, this.Maximum ), this.Minimum );
		}

		#region FormatText

		/// <summary>
		/// Returns the text to be displayed in the progress bar based on the <see cref="Infragistics.Win.UltraWinProgressBar.UltraProgressBar"/> and the specified label.
		/// </summary>
		/// <param name="ctrl">Specifies the instance of <see cref="Infragistics.Win.UltraWinProgressBar.UltraProgressBar"/></param>
		/// <param name="label">If null then the <see cref="Infragistics.Win.UltraWinProgressBar.UltraProgressBar.Text"/> property is used. Otherwise this parameter specifies the label to use instead of the associated ultra progress bar's Text property.</param>
		/// <returns>The text to be displayed in the progress bar.</returns>
		public static string FormatText( IProgressBarInfo ctrl, string label )
		{
			if ( null == ctrl )
				return string.Empty;

			if ( ! ctrl.ShowLabel )
				return string.Empty;
				
			// A null label falls back to the info's own Label. An empty label is kept as given and
			// yields empty text.
			string formatStr = null == label ? ctrl.Label : label;

			// This is the fraction of the range completed, from 0 to 1 while Value lies within
			// Minimum..Maximum. For example, Minimum 20, Maximum 220 and Value 70 give range 200,
			// value 0.25 and valueOpp 0.75. A zero range gives 0 completed and 1 remaining instead
			// of dividing by zero.
			decimal range = (decimal)( ctrl.Maximum - ctrl.Minimum );
			decimal value = range == 0 ? 0 : (decimal)( ctrl.Value - ctrl.Minimum ) / range, valueOpp = 1 - value;

			StringBuilder strBuilder = new StringBuilder( formatStr );

			// Amounts are measured from Minimum. With the numbers above, [Completed] becomes 50
			// and [Remaining] becomes 150.
			strBuilder.Replace( LABEL_AMOUNT_COMPLETED, ( ctrl.Value - ctrl.Minimum ).ToString( ctrl.FormatInfo ) );
			strBuilder.Replace( LABEL_AMOUNT_REMAINING, ( ctrl.Maximum - ctrl.Value ).ToString( ctrl.FormatInfo ) );

			// A null or empty PercentFormat falls back to P0.
			string pctFormat = ctrl.PercentFormat == null || ctrl.PercentFormat.Length == 0 ? DEFAULT_PERCENT_FORMAT : ctrl.PercentFormat;

			// Percent formats multiply by 100, so 0.25 with P0 prints 25 with the culture's
			// percent sign. If the decimal type rejects the format string it throws
			// FormatException, and the token is then filled using P0 instead of failing the paint.
			try { strBuilder.Replace( LABEL_FORMATTED, value.ToString( pctFormat, ctrl.FormatInfo ) ); }
			catch ( System.FormatException ) { strBuilder.Replace( LABEL_FORMATTED, value.ToString( DEFAULT_PERCENT_FORMAT, ctrl.FormatInfo ) ); }
			
			try { strBuilder.Replace( LABEL_FORMATTED_REMAINING, valueOpp.ToString( pctFormat, ctrl.FormatInfo ) ); }
			catch ( System.FormatException ) { strBuilder.Replace( LABEL_FORMATTED_REMAINING, valueOpp.ToString(DEFAULT_PERCENT_FORMAT, ctrl.FormatInfo ) ); }

			// No token is a substring of another, so the order of these replacements does not
			// change the result. Each Replace is ordinal and case-sensitive and replaces every
			// occurrence.
			strBuilder.Replace( LABEL_RANGE, ( ctrl.Maximum - ctrl.Minimum ).ToString( ctrl.FormatInfo ) );
			strBuilder.Replace( LABEL_VALUE, ctrl.Value.ToString( ctrl.FormatInfo ) );
			strBuilder.Replace( LABEL_MINIMUM, ctrl.Minimum.ToString( ctrl.FormatInfo ) );
			strBuilder.Replace( LABEL_MAXIMUM, ctrl.Maximum.ToString( ctrl.FormatInfo ) );

			// MaximumDefault doubles as the percent scale of 100 here. The cast truncates toward
			// zero, so 0.999 gives 99. [Percent] and [RemainingPercent] can therefore sum to 99:
			// 0.255 and 0.745 give 25 and 74.
			int valueIntPct = (int)( (decimal)MaximumDefault * value );
			strBuilder.Replace( LABEL_PERCENT_COMPLETED, valueIntPct.ToString( ctrl.FormatInfo ) );
			int valueOppIntPct = (int)( (decimal)MaximumDefault * valueOpp );
			strBuilder.Replace( LABEL_PERCENT_REMAINING, valueOppIntPct.ToString( ctrl.FormatInfo ) );

			return strBuilder.ToString();
		}

		#endregion // FormatText

		#region AccessibleObject

		/// <summary>
		/// Accessibility object for <see cref="UltraProgressBar"/>.
		/// </summary>
		protected class UltraProgressBarAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
		{
			#region Private Variables

			private System.Windows.Forms.AccessibleObject	progressEditor	= null;

			#endregion // Private Variables

			#region UltraProgressBarAccessibleObject

			/// <summary>
			/// Initializes a new <see cref="UltraProgressBarAccessibleObject"/>.
			/// </summary>
			/// <param name="ownerControl">The associated ultra progress bar control.</param>
			public UltraProgressBarAccessibleObject( UltraProgressBar ownerControl ) : base( ownerControl ) { }

			#endregion // UltraProgressBarAccessibleObject
			
			#region ProgressBar
				
			private UltraProgressBar ProgressBar
			{
				get
				{
					return this.Owner as UltraProgressBar;
				}
			}

			#endregion // ProgressBar

			#region Role
			/// <summary>
			/// Returns the progress bar role.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{ 
					return System.Windows.Forms.AccessibleRole.ProgressBar;
				}
			}
			#endregion // Role

			#region GetChild
			/// <summary>
			/// Returns the child object at the specified index.
			/// </summary>
			/// <param name="index">The index.</param>
			/// <returns>AccessibleObject.</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// Index 0 is the editor's accessible object, built once and cached. Other indexes
				// go to the base.
				if ( 0 == index )
				{
					if ( null == this.progressEditor )
						this.progressEditor = this.ProgressBar.ProgressEditor.CreateAccessibilityInstance( this, this.ProgressBar.ProgressBarOwner, this.ProgressBar );

					return this.progressEditor;
				}				

				return base.GetChild( index );
			}

			#endregion // GetChild

			#region GetChildCount

			/// <summary>
			/// Gets the number of children to this accessibility object.
			/// </summary>
			/// <returns>Returns 1.</returns>
			public override int GetChildCount()
			{
				// There is always exactly one child, so Value below always delegates to the
				// editor's accessible object.
				return 1;
			}

			#endregion GetChildCount

			#region Value

			/// <summary>
			/// Returns the value of the accessiblity object. This would typically be the value of the ui element with role Value.
			/// </summary>
			public override string Value
			{
				get
				{
					if ( this.GetChildCount() > 0 )
						return this.GetChild( 0 ).Value;

					return base.Value;
				}
				set
				{
					// The setter writes both the child and the base.
					if ( this.GetChildCount() > 0 )
						this.GetChild( 0 ).Value = value;

					base.Value = value;
				}
			}
			#endregion // Value
		}
		
		#endregion // AccessibleObject
		
		#region Event Related Code


		#region ValueChanged
		
		private EventHandler ev;

		/// <summary>
		/// Raised when the value of the progress bar changes.
		/// </summary>
		[ LocalizedDescription("LD_UltraProgressBar_E_ValueChanged") ]
		public event System.EventHandler ValueChanged
		{
			// Synchronized on the instance so that concurrent subscriptions do not lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ev += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ev -= value;
			}
		}

		/// <summary>
		/// Raises the <see cref="ValueChanged"/> event.
		/// </summary>
		/// <param name="e">Standard event args.</param>
		protected virtual void OnValueChanged(System.EventArgs e) 
		{
			// Copied to a local so that a handler removed between the null test and the call
			// cannot leave a null delegate.
			EventHandler handler = ev;
			
			if (null == handler)
				return;

			try 
			{
				handler( this, e );
			}
			catch( Exception )
			{
				throw;
			}

			return;
		}
		
		#endregion //ValueChanged

		#endregion //Event Related Code
		
		#region Unsupported Properties and Events

		#region BackColor 

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[ Browsable (false), EditorBrowsable(EditorBrowsableState.Never) ]
		public override System.Drawing.Color BackColor 
		{
			get	{ return base.BackColor; }
			set { base.BackColor = value; }
		}

		#endregion // BackColor
		#region BackgroundImage 

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[ Browsable (false), EditorBrowsable(EditorBrowsableState.Never) ]
		public override System.Drawing.Image BackgroundImage 
		{
			get	{ return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		#endregion // BackgroundImage
		#region Font 

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[ Browsable (false), EditorBrowsable(EditorBrowsableState.Never) ]
		public override System.Drawing.Font Font 
		{
			get	{ return base.Font; }
			set { base.Font = value; }
		}

		#endregion // Font
		#region ForeColor 

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[ Browsable (false), EditorBrowsable(EditorBrowsableState.Never) ]
		public override System.Drawing.Color ForeColor 
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		#endregion // ForeColor
		#region Cursor 

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[ Browsable (false), EditorBrowsable(EditorBrowsableState.Never) ]
		public override System.Windows.Forms.Cursor Cursor 
		{
			get	{ return base.Cursor; }
			set { base.Cursor = value; }
		}


		/// <summary>
		/// Returns or sets whether the user can use the TAB key to give the input focus to an object.
		/// </summary>
		[ DefaultValue( false ) ]
		public bool TabStop
		{
			// Redeclared only to give the designer a default of false, matching the constructor.
			get	{ return base.TabStop; }
			set { base.TabStop = value;	}
		}
		#endregion // Cursor

		#endregion // Unsupported Properties and Events

		/// <summary>
		/// Specifies the initial value of the <see cref="System.Windows.Forms.Control.ImeMode"/> property.
		/// </summary>
		protected override System.Windows.Forms.ImeMode DefaultImeMode
		{
			// Set the ime mode to disabled by default for the non-text based
			// ultra progress bar.
			// 
			get { return System.Windows.Forms.ImeMode.Disable; }
		}

		/// <summary>
		/// Releases the unmanaged resources used by the UltraProgressBar and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to releaes only unmanaged resources.</param>
		protected override void Dispose (bool disposing)
		{
			if ( disposing )
			{
				// Nulled after disposal, because the ControlUIElement getter would build a new
				// element on next access.
				if (this.progressControlElement != null)
				{
					this.progressControlElement.Dispose();
					this.progressControlElement = null;
				}

				if ( null != this.appearanceHolder )
				{
					// Unhooked before Reset so that any notification raised while resetting does
					// not call back into this control.
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearanceHolder.Reset();
					this.appearanceHolder = null;
				}

				if ( null != this.fillAppearanceHolder )
				{
					// Unhooked before Reset for the same reason as the main appearance.
					this.fillAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.fillAppearanceHolder.Reset();
					this.fillAppearanceHolder = null;
				}

				if ( null != this.license  )
				{
					this.license.Dispose();
					this.license = null;
				}
			}

			base.Dispose (disposing);
		}

		/// <summary>
		/// Returns the control UI element
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.progressControlElement == null)
					this.progressControlElement = new ProgressBarControlUIElement(this);

				// Created lazily, so every property setter that invalidates may build the element.
				return this.progressControlElement;
			}
		}

		/// <summary>
		/// Handles any actions that need to take place once a control infrastructure property has been changed
		/// </summary>
		/// <param name="e">Property Change event arguments</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// If the change is the supportsthemes prop on this control itself then
			// dirty the the ui element.
			//
			if ( e.ChangeInfo.PropId is UltraControlPropIds && (UltraControlPropIds)e.ChangeInfo.PropId == UltraControlPropIds.SupportThemes )
				this.ControlUIElement.DirtyChildElements();

			base.OnPropertyChanged( e );
		}

		#region IProgressBarInfo Implementation

		/// <summary>
		/// The interface members read through the public properties, so Value is clamped when read
		/// here.
		/// </summary>
		AppearanceBase IProgressBarInfo.Appearance { get { return this.Appearance; } }
		AppearanceBase IProgressBarInfo.FillAppearance { get { return this.FillAppearance; } }
		int IProgressBarInfo.Minimum { get { return this.Minimum; } }
		int IProgressBarInfo.Maximum { get { return this.Maximum; } }
		int IProgressBarInfo.Value { get { return this.Value; } }
		string IProgressBarInfo.Label { get { return this.Text; } }
		bool IProgressBarInfo.ShowLabel { get { return this.TextVisible; } }
		Orientation IProgressBarInfo.Orientation { get { return this.Orientation; } }
		/// <summary>
		/// Embedded drawing receives the resolved style, never Default.
		/// </summary>
		UIElementBorderStyle IProgressBarInfo.BorderStyle { get { return this.BorderStyleResolved; } }

		/// <summary>
		/// Returns the raw field, which may be empty; FormatText substitutes P0.
		/// </summary>
		string IProgressBarInfo.PercentFormat { get { return this.percentFormat; } }

		ProgressBarStyle IProgressBarInfo.Style { get { return this.Style; } }
		void IProgressBarInfo.ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveAppearance( (IProgressBarInfo)this, ref appearance, ref requestedProps );
		}
		void IProgressBarInfo.ResolveFillAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveFillAppearance( (IProgressBarInfo)this, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// May be null, in which case the ToString calls in FormatText use the current culture.
		/// </summary>
		IFormatProvider IProgressBarInfo.FormatInfo { get { return this.formatInfo; } }

		int IProgressBarInfo.SegmentWidth { get { return this.SegmentWidth; } }

		/// <summary>
		/// This is what lets the static resolvers apply per-percent appearances to this control.
		/// </summary>
		PercentSettingsCollection IProgressBarInfoEx.PercentSettings { get { return this.PercentSettings; } }

		#endregion // IProgressBarInfo Implementation
		


		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance by merging with the progress bar's appearance.
		/// </summary>
		/// <param name="appearance"><see cref="AppearanceData"/> structure that receives the merged appearance.</param>
		/// <param name="requestedProps">Specifies the properties that the caller is interested in retrieving.</param>
		/// <remarks>
		/// <p class="body">If a particular property has already been set in the <paramref name="appearance"/> parameter then that property is not resolved and in addition, the corresponding bit in the <paramref name="requestedProps"/> parameter is turned off. For instance, if the back color has already been set in the <paramref name="appearance"/> because an appearance with higher priority had specified the back color then that color is not overwritten by this method. <paramref name="requestedProps"/> parameter specifies the bit flags indicating the properties that the caller is interested in retrieving. Each property in the AppearanceData structure has a corresponding bit value in the AppearancePropFlags. PropertyName property has PropertyNameResolved property corresponding to it, for example, BackColor has BackColorResolved, ForeColor has ForeColorResolved and so on. Specifying AppearancePropFlags.Image for the <paramref name="requestedProps"/> parameter will get the image only and not the back color. If you specify AppearancePropFlags.AllRenderingProps, AppearancePropFlags.AllColors and/or AppearancePropFlags.AllFonts for the <paramref name="requestedProps"/> parameter then this method gets all specified properties (more than one at once) as specified. The way this method is more efficient than other getters on the escending UI elements is that when all the properties of interest have been resolved (or if a property is being defaulted to its default value) then, it stops merging with any parent objects. For this reason, we recommend reusing the <paramref name="appearance"/> parameter like in the following code sample instead of having independent local variables for each.</p>
		///	<code>
		///	UltraGridRow row = row;
		///	Infragistics.Win.BackgroundElement bgUIElem = (Infragistics.Win.BackgroundElement)e.SelectedElement;
		///	AppearanceData appData = new AppearanceData( );
		///	AppearancePropFlags flags = AppearancePropFlags.ForeColor;
		///	while ( row != null ) 
		///	{
		///		Color color = appData.ForeColor;
		///		if ( flags == AppearancePropFlags.None )
		///			break;
		///		row.ResolveAppearance( ref appData, ref flags );
		///		if ( row.HasAppearance &amp;&amp; row.Appearance.ForeColorDisabled != color ) 
		///		{
		///			bgUIElem.UseAppearance = true;
		///		}
		///		row = row.ParentRow;
		///	} 
		///	</code>
		/// </remarks>
		public virtual void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveAppearance( (IProgressBarInfo)this, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the the appearance for the fill.
		/// </summary>
		/// <param name="appearance"><see cref="AppearanceData"/> structure that receives the merged appearance.</param>
		/// <param name="requestedProps">Specifies the properties that the caller is interested in retrieving.</param>
		/// <remarks>
		/// <p class="body">If a particular property has already been set in the <paramref name="appearance"/> parameter then that property is not resolved and in addition, the corresponding bit in the <paramref name="requestedProps"/> parameter is turned off. For instance, if the back color has already been set in the <paramref name="appearance"/> because an appearance with higher priority had specified the back color then that color is not overwritten by this method. <paramref name="requestedProps"/> parameter specifies the bit flags indicating the properties that the caller is interested in retrieving. Each property in the AppearanceData structure has a corresponding bit value in the AppearancePropFlags. PropertyName property has PropertyNameResolved property corresponding to it, for example, BackColor has BackColorResolved, ForeColor has ForeColorResolved and so on. Specifying AppearancePropFlags.Image for the <paramref name="requestedProps"/> parameter will get the image only and not the back color. If you specify AppearancePropFlags.AllRenderingProps, AppearancePropFlags.AllColors and/or AppearancePropFlags.AllFonts for the <paramref name="requestedProps"/> parameter then this method gets all specified properties (more than one at once) as specified. The way this method is more efficient than other getters on the escending UI elements is that when all the properties of interest have been resolved (or if a property is being defaulted to its default value) then, it stops merging with any parent objects. For this reason, we recommend reusing the <paramref name="appearance"/> parameter like in the following code sample instead of having independent local variables for each.</p>
		///	<code>
		///	UltraGridRow row = row;
		///	Infragistics.Win.BackgroundElement bgUIElem = (Infragistics.Win.BackgroundElement)e.SelectedElement;
		///	AppearanceData appData = new AppearanceData( );
		///	AppearancePropFlags flags = AppearancePropFlags.ForeColor;
		///	while ( row != null ) 
		///	{
		///		Color color = appData.ForeColor;
		///		if ( flags == AppearancePropFlags.None )
		///			break;
		///		row.ResolveAppearance( ref appData, ref flags );
		///		if ( row.HasAppearance &amp;&amp; row.Appearance.ForeColorDisabled != color ) 
		///		{
		///			bgUIElem.UseAppearance = true;
		///		}
		///		row = row.ParentRow;
		///	} 
		///	</code>
		/// </remarks>
		public virtual void ResolveFillAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolveFillAppearance( (IProgressBarInfo)this, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance by merging with the progress bar's appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">If a particular property has already been set in the <paramref name="appearance"/> parameter then that property is not resolved and in addition, the corresponding bit in the <paramref name="requestedProps"/> parameter is turned off. For instance, if the back color has already been set in the <paramref name="appearance"/> because an appearance with higher priority had specified the back color then that color is not overwritten by this method. <paramref name="requestedProps"/> parameter specifies the bit flags indicating the properties that the caller is interested in retrieving. Each property in the AppearanceData structure has a corresponding bit value in the AppearancePropFlags. PropertyName property has PropertyNameResolved property corresponding to it, for example, BackColor has BackColorResolved, ForeColor has ForeColorResolved and so on. Specifying AppearancePropFlags.Image for the <paramref name="requestedProps"/> parameter will get the image only and not the back color. If you specify AppearancePropFlags.AllRenderingProps, AppearancePropFlags.AllColors and/or AppearancePropFlags.AllFonts for the <paramref name="requestedProps"/> parameter then this method gets all specified properties (more than one at once) as specified. The way this method is more efficient than other getters on the escending UI elements is that when all the properties of interest have been resolved (or if a property is being defaulted to its default value) then, it stops merging with any parent objects. For this reason, we recommend reusing the <paramref name="appearance"/> parameter like in the following code sample instead of having independent local variables for each.</p>
		///	<code>
		///	UltraGridRow row = row;
		///	Infragistics.Win.BackgroundElement bgUIElem = (Infragistics.Win.BackgroundElement)e.SelectedElement;
		///	AppearanceData appData = new AppearanceData( );
		///	AppearancePropFlags flags = AppearancePropFlags.ForeColor;
		///	while ( row != null ) 
		///	{
		///		Color color = appData.ForeColor;
		///		if ( flags == AppearancePropFlags.None )
		///			break;
		///		row.ResolveAppearance( ref appData, ref flags );
		///		if ( row.HasAppearance &amp;&amp; row.Appearance.ForeColorDisabled != color ) 
		///		{
		///			bgUIElem.UseAppearance = true;
		///		}
		///		row = row.ParentRow;
		///	} 
		///	</code>
		/// </remarks>
		/// <param name="appearance"><see cref="AppearanceData"/> structure that receives the merged appearance.</param>
		/// <param name="requestedProps">Specifies the properties that the caller is interested in retrieving.</param>
		public static void ResolveAppearance( IProgressBarInfo progressInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null == progressInfo )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_108" ) );

			// If the specified progress info is an instance of IProgressBarInfoEx then check
			// for percents to see if any of them match and then apply those appearances.
			// 
			if ( progressInfo is IProgressBarInfoEx )
			{
				// Sources are merged in priority order: first the percent setting matching the
				// current percent, then the control's Appearance, then the system-colour defaults
				// below. Each later source only fills properties that are still unset and still
				// requested.
				PercentSettingsCollection percentSettings = ((IProgressBarInfoEx)progressInfo).PercentSettings;
				if ( null != percentSettings )
				{
					// This is the percent completed on a 0–100 scale. Minimum 0, Maximum 200 and
					// Value 50 give 25, and a zero range gives 0.
					decimal range = (decimal)( progressInfo.Maximum - progressInfo.Minimum );
					decimal value = range == 0 ? 0 : (decimal)( progressInfo.Value - progressInfo.Minimum ) / range;
					value *= MaximumDefault;

					// A null result means no percent setting applies at this percent.
					PercentSetting percentSetting = percentSettings[ value ];
					if ( null != percentSetting && percentSetting.HasAppearance )
						percentSetting.Appearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( null != progressInfo.Appearance )
				progressInfo.Appearance.MergeData( ref appearance, ref requestedProps );
			
			// Each default applies only to a requested, still-unset property. It also clears that
			// request bit, so callers further up the chain stop resolving it.
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) && ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) && ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) && ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextTrimming ) && ( requestedProps & AppearancePropFlags.TextTrimming ) != 0 )
			{
				appearance.TextTrimming = TextTrimming.Character;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}
		}

		/// <summary>
		/// Resolves the appearance by merging with the progress bar's appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">If a particular property has already been set in the <paramref name="appearance"/> parameter then that property is not resolved and in addition, the corresponding bit in the <paramref name="requestedProps"/> parameter is turned off. For instance, if the back color has already been set in the <paramref name="appearance"/> because an appearance with higher priority had specified the back color then that color is not overwritten by this method. <paramref name="requestedProps"/> parameter specifies the bit flags indicating the properties that the caller is interested in retrieving. Each property in the AppearanceData structure has a corresponding bit value in the AppearancePropFlags. PropertyName property has PropertyNameResolved property corresponding to it, for example, BackColor has BackColorResolved, ForeColor has ForeColorResolved and so on. Specifying AppearancePropFlags.Image for the <paramref name="requestedProps"/> parameter will get the image only and not the back color. If you specify AppearancePropFlags.AllRenderingProps, AppearancePropFlags.AllColors and/or AppearancePropFlags.AllFonts for the <paramref name="requestedProps"/> parameter then this method gets all specified properties (more than one at once) as specified. The way this method is more efficient than other getters on the escending UI elements is that when all the properties of interest have been resolved (or if a property is being defaulted to its default value) then, it stops merging with any parent objects. For this reason, we recommend reusing the <paramref name="appearance"/> parameter like in the following code sample instead of having independent local variables for each.</p>
		///	<code>
		///	UltraGridRow row = row;
		///	Infragistics.Win.BackgroundElement bgUIElem = (Infragistics.Win.BackgroundElement)e.SelectedElement;
		///	AppearanceData appData = new AppearanceData( );
		///	AppearancePropFlags flags = AppearancePropFlags.ForeColor;
		///	while ( row != null ) 
		///	{
		///		Color color = appData.ForeColor;
		///		if ( flags == AppearancePropFlags.None )
		///			break;
		///		row.ResolveAppearance( ref appData, ref flags );
		///		if ( row.HasAppearance &amp;&amp; row.Appearance.ForeColorDisabled != color ) 
		///		{
		///			bgUIElem.UseAppearance = true;
		///		}
		///		row = row.ParentRow;
		///	} 
		///	</code>
		/// </remarks>
		/// <param name="appearance"><see cref="AppearanceData"/> structure that receives the merged appearance.</param>
		/// <param name="requestedProps">Specifies the properties that the caller is interested in retrieving.</param>
		public static void ResolveFillAppearance( IProgressBarInfo progressInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null == progressInfo )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_108" ) );
		
			// Font and text-layout properties always come from the main appearance chain, never
			// from a fill appearance.
			AppearancePropFlags fontProps = AppearancePropFlags.FontName | AppearancePropFlags.TextHAlign 
				| AppearancePropFlags.TextVAlign | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic 
				| AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize
				| AppearancePropFlags.TextTrimming;

			// The font and text properties are taken from the main appearance. Mask them
			// out of the requested properties so the fill appearances don't overwrite them.
			// 
			requestedProps &= ~fontProps;
			
			// fontProps is passed by ref and consumed here. These properties are resolved into the
			// same appearance even when the caller did not request them, and the caller's
			// requestedProps never gets those bits back.
			progressInfo.ResolveAppearance( ref appearance, ref fontProps );

			// If the specified progress info is an instance of IProgressBarInfoEx then check
			// for percents to see if any of them match and then apply those fill appearances.
			// 
			if ( progressInfo is IProgressBarInfoEx )
			{
				PercentSettingsCollection percentSettings = ((IProgressBarInfoEx)progressInfo).PercentSettings;
				if ( null != percentSettings )
				{
					decimal range = (decimal)( progressInfo.Maximum - progressInfo.Minimum );
					// Same percent computation as in ResolveAppearance, so the fill and the main
					// appearance pick the same percent setting.
					decimal value = range == 0 ? 0 : (decimal)( progressInfo.Value - progressInfo.Minimum ) / range;
					value *= MaximumDefault;

					PercentSetting percentSetting = percentSettings[ value ];
					if ( null != percentSetting && percentSetting.HasFillAppearance )
						percentSetting.FillAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( null != progressInfo.FillAppearance )
				progressInfo.FillAppearance.MergeData( ref appearance, ref requestedProps );
			
			// The fill defaults differ from the control's: Highlight and HighlightText instead of
			// Control and ControlText.
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = SystemColors.HighlightText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion //ResolveAppearance

		#region CreateAccessibilityInstance

		/// <summary>
		/// Constructs a new instance of the accessibility object for this control.
		/// </summary>
		/// <returns>The created accessibility object.</returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraProgressBar.UltraProgressBarAccessibleObject( this );
		}

		#endregion // CreateAccessibilityInstance

		#region IProvidesEmbeddableEditor Related Code

		internal ProgressBarEmbeddableOwner ProgressBarOwner
		{
			get
			{
				if ( null == this.progressBarOwner )
					this.progressBarOwner = new ProgressBarEmbeddableOwner( this );

				return this.progressBarOwner;
			}
		}

		/// <summary>
		/// The primary editor is created on first use. It holds the range, label, label visibility,
		/// style, segment width, data filter and percent settings that the control's properties
		/// read.
		/// </summary>
		internal ProgressBarEditor ProgressEditor
		{
			get
			{
				if ( null == this.progressEditor )
				{
					// Creating the editor also creates the Appearances collection, through the
					// assignment below.
					this.progressEditor = new ProgressBarEditor( this.ProgressBarOwner );

					// Hook in the PercentSettings collection thru which the subobject property changed
					// notifications are fired.
					// 
					this.progressEditor.PercentSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					// Link up the Appearances collection of the PercentSettings with that of
					// the UltraProgressBar.Appearances.
					// 
					this.progressEditor.PercentSettings.Appearances = this.Appearances;
				}

				return this.progressEditor;
			}
		}

		// An internal read only ProgressEditorCopy so the control still keeps up functioning
		// after changing the embeddable editor to a new instance.
		//
		internal ProgressBarEditor ProgressEditorCopy
		{
			get
			{
				// The copy is handed out through IProvidesEmbeddableEditor.Editor. It is cloned
				// from the primary when that already exists, so earlier settings carry over;
				// otherwise it starts as a fresh editor. Each property setter writes the primary
				// first and then copies the value here.
				if ( null == this.progressEditorCopy )
				{
					if ( null != this.progressEditor )
						this.progressEditorCopy = this.progressEditor.CloneWithOwner( this.ProgressBarOwner );
					else
						this.progressEditorCopy = new ProgressBarEditor( this.ProgressBarOwner );
				}

				return this.progressEditorCopy;
			}
		}

		#region IProvidesEmbeddableEditor.Editor

		Infragistics.Win.EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				// Outside consumers always receive the copy, never the primary editor.
				return this.ProgressEditorCopy;
			}
		}

		#endregion // IProvidesEmbeddableEditor.Editor
		
		/// <summary>
		/// Allows a class that implements IEditorDataFilter to serve as an interceptor for data passed to and from the editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the implementation of the IEditorDataFilter interface also inherits from System.ComponentModel.Component, it will be treated as an Extender Provider, and will respond to requests from Windows Forms for extended properties to manage.</p>
		/// </remarks>
		[ DefaultValue( null ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Infragistics.Win.IEditorDataFilter DataFilter
		{
			get 
			{ 
				IEditorDataFilter dataFilter = this.ProgressEditor.DataFilter;

				// The setter below assigns the same filter to both editors. A divergence between
				// them throws here.
				if ( dataFilter != this.ProgressEditorCopy.DataFilter )
					throw new Exception( "Internal error: internal and external editors don't have same data filter. " );
				
				return dataFilter;
			}
			set
			{ 
				// Both editors get the filter so that the getter's equality check holds.
				this.ProgressEditor.DataFilter = value;
				this.ProgressEditorCopy.DataFilter = value;
			}
		}

		#endregion // IProvidesEmbeddableEditor Related Code
	}

	#endregion //UltraProgressBar
}
