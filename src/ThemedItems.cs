#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using System.Drawing.Drawing2D;

using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared;

using Infragistics.Shared.Serialization;

// the uxtheme part and state enums of XPThemes under the names the Themed classes use
using ButtonParts = Infragistics.Win.XPThemes.NativeWindowMethods.BUTTON_CLASSPARTS;
using PushButtonStates = Infragistics.Win.XPThemes.NativeWindowMethods.PUSHBUTTON_STATEPARTS;
using RadioButtonStates = Infragistics.Win.XPThemes.NativeWindowMethods.RADIOBUTTON_STATEPARTS;
using CheckBoxStates = Infragistics.Win.XPThemes.NativeWindowMethods.CHECKBOX_STATEPARTS;
using GroupBoxStates = Infragistics.Win.XPThemes.NativeWindowMethods.GROUPBOX_STATEPARTS;
using ComboBoxParts = Infragistics.Win.XPThemes.NativeWindowMethods.COMBOBOX_CLASSPARTS;
using ComboBoxStates = Infragistics.Win.XPThemes.NativeWindowMethods.COMBOBOX_STATEPARTS;
using GlyphStates = Infragistics.Win.XPThemes.NativeWindowMethods.GLYPH_STATEPARTS;
using SpinParts = Infragistics.Win.XPThemes.NativeWindowMethods.SPIN_CLASSPARTS;
using UpDownStates = Infragistics.Win.XPThemes.NativeWindowMethods.UP_STATEPARTS;
using HeaderParts = Infragistics.Win.XPThemes.NativeWindowMethods.HEADER_CLASSPARTS;
using HeaderStates = Infragistics.Win.XPThemes.NativeWindowMethods.HEADERITEM_STATEPARTS;
using ProgressParts = Infragistics.Win.XPThemes.NativeWindowMethods.PROGRESS_CLASSPARTS;
using WindowParts = Infragistics.Win.XPThemes.NativeWindowMethods.WINDOW_CLASSPARTS;
using CaptionButtonStates = Infragistics.Win.XPThemes.NativeWindowMethods.CLOSEBUTTON_STATEPARTS;
using ReBarParts = Infragistics.Win.XPThemes.NativeWindowMethods.REBAR_CLASSPARTS;
using ChevronStates = Infragistics.Win.XPThemes.NativeWindowMethods.CHEVRON_STATEPARTS;
using StatusParts = Infragistics.Win.XPThemes.NativeWindowMethods.STATUS_CLASSPARTS;
using TabParts = Infragistics.Win.XPThemes.NativeWindowMethods.TAB_CLASSPARTS;
using TabItemStates = Infragistics.Win.XPThemes.NativeWindowMethods.TABITEM_STATEPARTS;

#endregion

namespace Infragistics.Win
{
#region ThemedButton Class

	/// <summary>
    /// Theme information and rendering for buttons, checkboxes, and radio buttons 
	/// </summary>
	/// <seealso cref="ThemeItemBase"/>
	public class ThemedButton : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "BUTTON" is the visual styles class name handed to the base. Every part and state id
		/// drawn here is read within that class, so the parts must come from ButtonParts and the
		/// states from the matching button state enums.
		/// </summary>
		internal ThemedButton() : base( "BUTTON" ) { }

		#endregion //Constructor

		#region Methods

        /// <summary>
        /// Draws a system push button with optional default appearance using System.Windows.Forms.ButtonState as the button state of the push button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values</param>
        /// <param name="isDefault">Specifies if the button is drawn as the default button.</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawPushButton( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, System.Windows.Forms.ButtonState buttonState, bool isDefault )
		{
            // Converts the WinForms ButtonState flags to UIElementButtonState, so both overloads
            // share one state mapping.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawPushButton( ref drawParams, rect, clipRect, elementButtonState, isDefault );
		}

        /// <summary>
        /// Draws a system push button with optional default appearance using UIElementButtonState as the button state of the push button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values</param>
        /// <param name="isDefault">Specifies if the button is drawn as the default button.</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawPushButton( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, bool isDefault )
		{
			int part = ( int )ButtonParts.BP_PUSHBUTTON;
			int state = ( int )PushButtonStates.PBS_NORMAL;
			
			// Indeterminate counts as pressed, so a three-state button in its middle state is
			// drawn held down.
			bool isPressed		 = ( buttonState & UIElementButtonState.StateButtonDown ) != 0 || ( buttonState & UIElementButtonState.Indeterminate ) != 0;
			// Mouse down alone does not press the button. It has to be paired with isMouseOver
			// below, so dragging off the button releases its pressed look.
			bool isMousePressed  = ( buttonState & UIElementButtonState.MouseDown )       != 0;
			bool isMouseOver     = ( buttonState & UIElementButtonState.MouseOver )       != 0;
			bool isDisabled      = ( buttonState & UIElementButtonState.Inactive )        != 0;

			// A pressed button stays pressed even when Inactive, because the disabled look applies
			// only to unpressed buttons. The order of the checks sets the priority: disabled,
			// pressed, hot, defaulted, normal. Hovering over the default button therefore shows it
			// hot rather than defaulted.
			if( isDisabled && isPressed == false )
			{
				state = ( int )PushButtonStates.PBS_DISABLED;
			}
			else if( isPressed || (isMousePressed && isMouseOver) )
			{
				state = ( int )PushButtonStates.PBS_PRESSED;
				
			}
			else if( isMouseOver )
			{
				state = ( int )PushButtonStates.PBS_HOT;
			}
			else if( isDefault )
			{
				state = ( int )PushButtonStates.PBS_DEFAULTED;
			}
			else
			{
				state = ( int )PushButtonStates.PBS_NORMAL;
			}
			
			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

        /// <summary>
        /// Draws a system radio button using System.Windows.Forms.ButtonState as the button state of the radio button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawRadioButton( ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect, System.Windows.Forms.ButtonState buttonState )
		{
            // Converts the WinForms flags to UIElementButtonState, then uses the same radio button
            // mapping as the other overload.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawRadioButton( ref drawParams, rect, clipRect, elementButtonState );
		}

        /// <summary>
        /// Draws a system radio button using UIElementButtonState as the button state of the radio button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawRadioButton( ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect, UIElementButtonState buttonState )
		{
			int part = ( int )ButtonParts.BP_RADIOBUTTON;

			// Either StateButtonDown or Indeterminate selects the checked variant. A radio button
			// has no mixed state here.
			bool isPressed	= ( buttonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown    || 
								( buttonState & UIElementButtonState.Indeterminate ) == UIElementButtonState.Indeterminate;
			int  state		= 0;

			// Inactive is tested first, so a disabled radio button never shows hot or pressed,
			// whatever the mouse is doing.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = isPressed ? ( int )RadioButtonStates.RBS_CHECKEDDISABLED : ( int )RadioButtonStates.RBS_UNCHECKEDDISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = isPressed ? ( int )RadioButtonStates.RBS_CHECKEDPRESSED : ( int )RadioButtonStates.RBS_UNCHECKEDPRESSED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = isPressed ? ( int )RadioButtonStates.RBS_CHECKEDHOT : ( int )RadioButtonStates.RBS_UNCHECKEDHOT;
			}
			else
			{
				state = isPressed ? ( int )RadioButtonStates.RBS_CHECKEDNORMAL : ( int )RadioButtonStates.RBS_UNCHECKEDNORMAL;
			}
			
			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

        /// <summary>
        /// Draws a system checkbox button using System.Windows.Forms.ButtonState and System.Windows.Forms.CheckState as the button state of the checkbox.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values</param>
        /// <param name="checkState">The state of the gadget as one of System.Windows.Forms.CheckState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawCheckBox( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, System.Windows.Forms.ButtonState buttonState, System.Windows.Forms.CheckState checkState )
		{
            // Converts the WinForms flags, then uses the same checkbox mapping as the other
            // overload.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawCheckBox( ref drawParams, rect, clipRect, elementButtonState, checkState );
		}

        /// <summary>
        /// Draws a system checkbox button using UIElementButtonState and System.Windows.Forms.CheckState as the button state of the checkbox.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values</param>
        /// <param name="checkState">The state of the gadget as one of System.Windows.Forms.CheckState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawCheckBox( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, System.Windows.Forms.CheckState checkState )
		{
			int part = ( int )ButtonParts.BP_CHECKBOX;
			int state = 0;

			// This uses the same priority as the radio button: disabled, then pressed, hot and
			// normal. Within each level, checkState picks the checked, unchecked or mixed variant.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				if ( checkState == System.Windows.Forms.CheckState.Checked )
				{
					state = ( int )CheckBoxStates.CBS_CHECKEDDISABLED;
				}
				else if ( checkState == System.Windows.Forms.CheckState.Unchecked )
				{
					state = ( int )CheckBoxStates.CBS_UNCHECKEDDISABLED;
				}
				else
				{
					// Any CheckState other than Checked and Unchecked, which means Indeterminate,
					// maps to the mixed state. The same rule holds in the three branches below.
					state = ( int )CheckBoxStates.CBS_MIXEDDISABLED;
				}
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				if ( checkState == System.Windows.Forms.CheckState.Checked )
				{
					state = ( int )CheckBoxStates.CBS_CHECKEDPRESSED;
				}
				else if ( checkState == System.Windows.Forms.CheckState.Unchecked )
				{
					state = ( int )CheckBoxStates.CBS_UNCHECKEDPRESSED;
				}
				else
				{
					state = ( int )CheckBoxStates.CBS_MIXEDPRESSED;
				}
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				if ( checkState == System.Windows.Forms.CheckState.Checked )
				{
					state = ( int )CheckBoxStates.CBS_CHECKEDHOT;
				}
				else if ( checkState == System.Windows.Forms.CheckState.Unchecked )
				{
					state = ( int )CheckBoxStates.CBS_UNCHECKEDHOT;
				}
				else
				{
					state = ( int )CheckBoxStates.CBS_MIXEDHOT;
				}
			}
			else
			{
				if ( checkState == System.Windows.Forms.CheckState.Checked )
				{
					state = ( int )CheckBoxStates.CBS_CHECKEDNORMAL;
				}
				else if ( checkState == System.Windows.Forms.CheckState.Unchecked )
				{
					state = ( int )CheckBoxStates.CBS_UNCHECKEDNORMAL;
				}
				else
				{
					state = ( int )CheckBoxStates.CBS_MIXEDNORMAL;
				}
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

        /// <summary>
        /// Draws a GroupByBox.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="enabled">Specifies if the group by box is in an enabled state.</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawGroupByBox( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool enabled )
		{
			// The group by box is drawn with the button class's group box part. Only the enabled
			// flag affects the state.
			int part = ( int )ButtonParts.BP_GROUPBOX;
			int state;

			if ( enabled )
			{
				state = ( int )GroupBoxStates.GBS_NORMAL;
			}
			else
			{
				state = ( int )GroupBoxStates.GBS_DISABLED;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

		#endregion //Methods

        #region Properties

        /// <summary>
        /// Retrieves the accent color that should be drawn as an overall color on display elements of the current theme.
        /// </summary>
        public Color ButtonAccentColor
        {
            get
            {
                // This is read from the hot state of the push button part. The getter makes no
                // IsThemeActive check of its own, so the result is whatever GetThemeColor returns
                // for that part and state.
                return this.GetThemeColor( ( int )ButtonParts.BP_PUSHBUTTON, ( int )PushButtonStates.PBS_HOT, ThemeColorProperty.ACCENTCOLORHINT );
            }
        }
        
        #endregion //Properties
    }
#endregion // ThemedButton Class


#region ThemedComboBox Class

	/// <summary>
    /// Theme information and rendering for comboboxes 
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedComboBox : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "COMBOBOX" is the visual styles class whose drop-down button part is drawn below.
		/// </summary>
		internal ThemedComboBox() : base( "COMBOBOX" ) { }

		#endregion //Constructor

		#region Methods

        /// <summary>
        /// Draws a combo box button using System.Windows.Forms.ButtonState as the button state of the combo button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawComboButton( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, System.Windows.Forms.ButtonState buttonState )
		{
            // Converts the WinForms flags, then uses the same combo button mapping as the other
            // overload.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawComboButton( ref drawParams, rect, clipRect, elementButtonState );
		}

        /// <summary>
        /// Draws a combo box button using UIElementButtonState as the button state of the combo button.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawComboButton( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState )
		{
			int part = ( int )ComboBoxParts.CP_DROPDOWNBUTTON;
			int state = 0;

			// The priority is disabled, then pressed, hot and normal. Pressed needs the whole
			// MouseDownAndOver mask, so mouse down with the pointer outside the button draws it
			// normal.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )ComboBoxStates.CBXS_DISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )ComboBoxStates.CBXS_PRESSED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )ComboBoxStates.CBXS_HOT;
			}
			else
			{
				state = ( int )ComboBoxStates.CBXS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
        
		#endregion //Methods
	}
#endregion // ThemedComboBox Class

#region ThemedTreeView Class

	/// <summary>
    /// Theme information and rendering for treeviews
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedTreeView : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "TREEVIEW" is the visual styles class. The TreeViewParts values in this file are
		/// numbered within it.
		/// </summary>
		internal ThemedTreeView() : base( "TREEVIEW" ) { }

		#endregion //Constructor

		#region Methods

        /// <summary>
        /// Draws a glyph used to indicate that a node in a treeview may be opened or closed. 
        /// </summary>
        /// <param name="open">Specifies whether the node is open or closed.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawExpansionIndicator( bool open, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )TreeViewParts.TVP_GLYPH;
			// Only open selects the glyph state. This method never draws a hot or disabled glyph.
			int state = open ? ( int )GlyphStates.GLPS_OPENED : ( int )GlyphStates.GLPS_CLOSED;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

        /// <summary>
        /// Draws the treeview background.
        /// </summary>
        /// <param name="borderOnly">Specifies whether to draw the border or the entire background.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawBackground( bool borderOnly, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )TreeViewParts.TVP_TREEVIEW;

			// The state is always 0. borderOnly is forwarded so that the base draws either the
			// border alone or the whole background.
			return this.DrawThemeBackground( ref drawParams, part, 0, rect, clipRect, borderOnly );
		}

		#endregion //Methods

        #region Properties

        /// <summary>
        /// Retrieves the border color for the current theme treeview.
        /// </summary>
		public Color BorderColor
		{
			get
			{
				// Without an active theme, the system window frame color is returned instead, so
				// callers always get a usable color.
				if ( !XPThemes.IsThemeActive )
				{
					return SystemColors.WindowFrame;
				}

				return this.GetThemeColor( ( int )TreeViewParts.TVP_TREEVIEW, 0, ThemeColorProperty.BORDERCOLOR );
			}
		}

        /// <summary>
        /// Retrieves the background color for the current theme treeview.
        /// </summary>
		public Color BackColor
		{
			get
			{
				if ( !XPThemes.IsThemeActive )
				{
					// Without an active theme, the system window color is returned, in line with
					// BorderColor above.
					return SystemColors.Window;
				}

				return this.GetThemeColor( ( int )TreeViewParts.TVP_TREEVIEW, 0, ThemeColorProperty.FILLCOLOR );
			}

		}

        #endregion // Properties
    }

#endregion // ThemedTreeView Class

#region ThemedSpinButton Class

	/// <summary>
    /// Theme information and rendering for spinbuttons
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedSpinButton : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "SPIN" is the visual styles class for the up-down buttons drawn below.
		/// </summary>
		internal ThemedSpinButton() : base( "SPIN" ) { }

		#endregion //Constructor

		#region Methods

        /// <summary>
        /// Draws a spinner button with System.Window.Forms.ButtonState as the button state.
        /// </summary>
        /// <param name="direction">Either ScrollButton.Down, ScrollButton.Up, ScrollButton.Left, or ScrollButton.Right</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawSpinButton( ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, System.Windows.Forms.ButtonState buttonState )
		{
            // Converts the WinForms flags, then uses the same spin button mapping as the other
            // overload.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawSpinButton( direction, ref drawParams, rect, clipRect, elementButtonState );
		}

        /// <summary>
        /// Draws a spinner button with UIElementButtonState as the button state.
        /// </summary>
        /// <param name="direction">Either ScrollButton.Down, ScrollButton.Up, ScrollButton.Left, or ScrollButton.Right</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawSpinButton( ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState )
		{
			// A direction outside the four cases below leaves part at 0.
			int part = 0;
			
			switch ( direction )
			{
				case ScrollButton.Down:
					part = ( int )SpinParts.SPNP_DOWN;
					break;
				// Right is paired with the horizontal up part and Left with the horizontal down
				// part. Swapping these would reverse the horizontal arrows.
				case ScrollButton.Right:
					part = ( int )SpinParts.SPNP_UPHORZ;
					break;
				case ScrollButton.Up:
					part = ( int )SpinParts.SPNP_UP;
					break;
				case ScrollButton.Left:
					part = ( int )SpinParts.SPNP_DOWNHORZ;
					break;
			}

			int state = 0;

			// The priority is disabled, pressed, hot, normal. The same state set serves all four
			// direction parts.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )UpDownStates.UPS_DISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )UpDownStates.UPS_PRESSED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )UpDownStates.UPS_HOT;
			}
			else
			{
				state = ( int )UpDownStates.UPS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

		#endregion //Methods
	}
#endregion // ThemedSpinButton Class

#region ThemedHeader Class

	/// <summary>
    /// Theme information and rendering for headers.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedHeader : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "HEADER" is the visual styles class for header items and the sort arrow.
		/// </summary>
		internal ThemedHeader() : base( "HEADER" ) { }

		#endregion //Constructor

		#region Methods

		#region DrawHeaderItem

        /// <summary>
        /// Draws the header of left edge or right edge or just the whole header item element.
        /// </summary>
        /// <param name="type">Either HeaderItemType.HeaderItem,  HeaderItemType.HeaderItemLeft, or HeaderItemType.HeaderItemRight</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="state">State of the element represented as UIElementButtonState.</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawHeaderItem( HeaderItemType type, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState state )
		{
			int part;

			switch ( type )
			{
				case ThemedHeader.HeaderItemType.HeaderItem:
					part = ( int )HeaderParts.HP_HEADERITEM;
					break;
				case ThemedHeader.HeaderItemType.HeaderItemLeft:
					part = ( int )HeaderParts.HP_HEADERITEMLEFT;
					break;
				// The default arm covers HeaderItemRight, its alias NormalNoSeparator, and any
				// undefined value. Normal shares the value of HeaderItem and so takes the first
				// case.
				default:
					part = ( int )HeaderParts.HP_HEADERITEMRIGHT;
					break;
			}

			int stateId = 0;

			// There is no Inactive test here. A disabled header item is drawn normal, hot or
			// pressed, like an enabled one.
			if ( ( state & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				stateId = ( int )HeaderStates.HIS_PRESSED;
			}
			else if ( ( state & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				stateId = ( int )HeaderStates.HIS_HOT;
			}
			else
			{
				stateId = ( int )HeaderStates.HIS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, stateId, rect, clipRect );
		}
		#endregion // DrawHeaderItem

        /// <summary>
        /// Draws the up or down sort arrow.
        /// </summary>
        /// <param name="up">Specifies the direction of the sort arrow. TRUE for up, FALSE for down.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawSortArrow( bool up, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )HeaderParts.HP_HEADERSORTARROW;
			// HSAS_UP and HSAS_DOWN are the names this file uses for the sorted up and sorted down
			// states of the sort arrow part.
			int state = up ? ( int )HeaderSortStates.HSAS_UP : ( int )HeaderSortStates.HSAS_DOWN;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

		#endregion //Methods

        #region HeaderItemType Enum

        /// <summary>
        /// The type of header item
        /// </summary>
        /// <seealso cref="DrawHeaderItem(HeaderItemType,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle,UIElementButtonState)"/>
		public enum HeaderItemType
		{
            /// <summary>
            /// Draws the whole header
            /// </summary>
			HeaderItem,

            /// <summary>
            /// Draws the left edge of the header
            /// </summary>
			HeaderItemLeft,

            /// <summary>
            /// Draws the right edge of the header
            /// </summary>
			HeaderItemRight,

            /// <summary>
            /// Draws a whole header item with its separator (same as HeaderItem)
            /// </summary>
			Normal = HeaderItem,

            /// <summary>
            /// Draws a header item without a separator on its right (drawn with the right edge part, as HeaderItemRight)
            /// </summary>
			NormalNoSeparator = HeaderItemRight
		}

        #endregion // HeaderItemType Enum
    }

	#endregion // ThemedHeader Class

#region ThemedProgress Class

	/// <summary>
    /// Theme information and rendering for progress bars.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedProgress : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "PROGRESS" is the visual styles class. Its bar part holds the frame and its chunk part
		/// holds the fill.
		/// </summary>
		internal ThemedProgress() : base( "PROGRESS" ) { }

		#endregion //Constructor

        #region Methods

        #region DrawProgressBar
        /// <summary>
        /// Draws a progress bar as given by the specified orientation and percentage.
        /// </summary>
        /// <param name="orientation">Either Orientation.Horizontal or Orientation.Vertical</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="percent">Value between 0-100</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawProgressBar( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, int percent )
		{
			int part, fill;

			// Horizontal and vertical bars use separate bar and chunk parts. The fill is always
			// drawn with the chunk part of the same orientation as the frame.
			if ( orientation == Orientation.Horizontal )
			{
				part = ( int )ProgressParts.PP_BAR;
				fill = ( int )ProgressParts.PP_CHUNK;
			}
			else
			{
				part = ( int )ProgressParts.PP_BARVERT;
				fill = ( int )ProgressParts.PP_CHUNKVERT;
			}

			// Both the frame and the fill are drawn in state 0.
			int state = 0;

			// Draw border (full size)
			if ( !this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect ) )
			{
				// When the frame cannot be drawn, no fill is attempted. The false return tells the
				// caller to paint the whole bar itself.
				return false;
			}

			// Apply percentage and render that
			Rectangle scaledRect = this.GetThemeBackgroundContentRect( ref drawParams, part, state, rect, false );
			// Clamping keeps the fill within the content rectangle. For example, -5 becomes 0 and
			// 150 becomes 100.
			int percentScale = Math.Min( 100, Math.Max( percent, 0 ) );

			// Adjust the filled in part of the bar
			if ( orientation == Orientation.Horizontal )
			{
				// The horizontal fill keeps its left edge and shrinks in width, with truncation. A
				// content width of 200 at 50 percent gives 100 pixels. The chunk is drawn into
				// this shortened rectangle itself.
				scaledRect.Width = ( int )( scaledRect.Width * ( ( float )percentScale / 100.0f ) );
			}
			else
			{
				// Skin borders aside, the horizontal progress bar draws from left to right
				// and the vertical bar draws from bottm to top. Speak about inconsistencies ;)
				Rectangle original = scaledRect;

				// The vertical fill grows upward from the bottom edge. A content height of 80 at
				// 25 percent gives 20, so Y becomes Bottom - 20.
				int height = ( int )( scaledRect.Height * ( ( float )percentScale / 100.0f ) );
				scaledRect.Y = scaledRect.Bottom - height;
				scaledRect.Height = height;
			
				// We need to set the clipping area here - the skin is probably too wide for this clipping region
				clipRect.Intersect( scaledRect );
				// The chunk is then drawn at the full content size. Only the clip rectangle,
				// narrowed to the strip computed above, limits what shows.
				scaledRect = original;
			}

			// The result of the fill is ignored. Once the frame has been drawn, the method reports
			// success even if the chunk did not draw.
			this.DrawThemeBackground( ref drawParams, fill, state, scaledRect, clipRect );

			return true;
		}
		#endregion // DrawProgressBar

        #region DrawProgressBarBorder
        /// <summary>
        /// Draws a progress bar border as given by the specified orientation.
        /// </summary>
        /// <param name="orientation">Either Orientation.Horizontal or Orientation.Vertical</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawProgressBarBorder( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part;

			if ( orientation == Orientation.Horizontal )
			{
				part = ( int )ProgressParts.PP_BAR;
			}
			else
			{
				part = ( int )ProgressParts.PP_BARVERT;
			}

			// The frame alone, without any fill, is drawn in state 0.
			int state = 0;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawProgressBarBorder

        #region DrawProgressBarFill
        /// <summary>
        /// Draws a progress bar fill as given by the specified orientation.
        /// </summary>
        /// <param name="orientation">Either Orientation.Horizontal or Orientation.Vertical</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="percent">Value between 0-100</param>
        /// <param name="adjustRect">Specifies if the rect should be adjusted for content</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawProgressBarFill( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, int percent, bool adjustRect )
		{
			int part, fill;

			if ( orientation == Orientation.Horizontal )
			{
				part = ( int )ProgressParts.PP_BAR;
				fill = ( int )ProgressParts.PP_CHUNK;
			}
			else
			{
				part = ( int )ProgressParts.PP_BARVERT;
				fill = ( int )ProgressParts.PP_CHUNKVERT;
			}

			// The chunk is drawn in state 0. Part is needed only to find the content rectangle.
			int state = 0;

			// Without theme support, this returns false before any theme call, and the caller
			// draws its own fill.
			if ( !XPThemes.ThemesSupported )
			{
				return false;
			}

			// When adjustRect is false, the caller's rect is used unchanged as the fill area.
			// Otherwise the bar part's content rectangle is used, as in DrawProgressBar.
			Rectangle scaledRect = adjustRect ? this.GetThemeBackgroundContentRect( ref drawParams, part, state, rect, false ) : rect;

			// The percentage is clamped to 0 through 100, so out-of-range values neither reverse
			// nor overflow the fill.
			int percentScale = Math.Min( 100, Math.Max( percent, 0 ) );

			// Adjust the filled in part of the bar
			if ( orientation == Orientation.Horizontal )
			{
				// For example, a width of 200 at 50 percent gives 100, anchored at the left edge.
				scaledRect.Width = ( int )( scaledRect.Width * ( ( float )percentScale / 100.0f ) );
			}
			else
			{
				// Skin borders aside, the horizontal progress bar draws from left to right
				// and the vertical bar draws from bottm to top. Speak about inconsistencies ;)
				Rectangle original = scaledRect;

				// The fill grows upward from the bottom. For example, a height of 80 at 25 percent
				// gives 20, so Y becomes Bottom - 20, and the full-size chunk is clipped to that
				// strip.
				int height = ( int )( scaledRect.Height * ( ( float )percentScale / 100.0f ) );
				scaledRect.Y = scaledRect.Bottom - height;
				scaledRect.Height = height;
			
				// We need to set the clipping area here - the skin is probably too wide for this clipping region
				clipRect.Intersect( scaledRect );
				scaledRect = original;
			}

			// Unlike DrawProgressBar, this returns the result of the chunk draw itself.
			return this.DrawThemeBackground( ref drawParams, fill, state, scaledRect, clipRect );
		}
        #endregion // DrawProgressBarFill

        #endregion //Methods
    }
#endregion // ThemedProgress Class

#region ThemedWindow Class

	/// <summary>
    /// Theme information and rendering for non client windows.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedWindow : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "WINDOW" is the visual styles class for captions, frames and caption buttons.
		/// </summary>
		internal ThemedWindow() : base( "WINDOW" ) { }

		#endregion //Constructor

        #region Methods

        #region DrawButton
        /// <summary>
        /// Draws a child window system button with System.Window.Forms.ButtonState as the button state.
        /// </summary>
        /// <param name="buttonType">Specifies the type of button being drawn.</param>
        /// <param name="buttonState">The state of the button as a combination of System.Windows.Forms.ButtonState values.</param>
        /// <param name="isMaximizedMdiChild">Specifies if the MDI child is maximized.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawButton( SystemButtonType buttonType, System.Windows.Forms.ButtonState buttonState, bool isMaximizedMdiChild, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
            // Converts the WinForms flags, then uses the same caption button mapping as the other
            // overload.
            UIElementButtonState elementButtonState = XPThemes.ElementButtonStateFromButtonState( buttonState );

            return this.DrawButton( buttonType, elementButtonState, isMaximizedMdiChild, ref drawParams, rect, clipRect );
		}

        /// <summary>
        /// Draws a child window system button with UIElementButtonState as the button state.
        /// </summary>
        /// <param name="buttonType">Specifies the type of button being drawn.</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="isMaximizedMdiChild">Specifies if the MDI child is maximized.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawButton( SystemButtonType buttonType, UIElementButtonState buttonState, bool isMaximizedMdiChild, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part, state;

			// When the buttons of a maximized MDI child are drawn, each button type picks its MDI
			// part variant.
			switch ( buttonType )
			{
				case SystemButtonType.Help:
					part = isMaximizedMdiChild ? ( int )WindowParts.WP_MDIHELPBUTTON : ( int )WindowParts.WP_HELPBUTTON;
					break;
				case SystemButtonType.Maximize:

					if ( isMaximizedMdiChild )
					{
						// For a maximized MDI child, Maximize is not drawn at all. The false
						// return leaves the drawing to the caller.
						return false;
					}

					part = ( int )WindowParts.WP_MAXBUTTON;

					break;
				case SystemButtonType.Minimize:
					part = isMaximizedMdiChild ? ( int )WindowParts.WP_MDIMINBUTTON : ( int )WindowParts.WP_MINBUTTON;
					break;
				case SystemButtonType.Restore:
					part = isMaximizedMdiChild ? ( int )WindowParts.WP_MDIRESTOREBUTTON : ( int )WindowParts.WP_RESTOREBUTTON;
					break;
				case SystemButtonType.SystemButton:
					part = isMaximizedMdiChild ? ( int )WindowParts.WP_MDISYSBUTTON : ( int )WindowParts.WP_SYSBUTTON;
					break;
				default:
					// Close and any undefined button type use the close button part.
					part = isMaximizedMdiChild ? ( int )WindowParts.WP_MDICLOSEBUTTON : ( int )WindowParts.WP_CLOSEBUTTON;
					break;
			}

			// The priority is disabled, pushed, hot, normal. All caption button parts share this
			// state set.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )CaptionButtonStates.CBS_DISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )CaptionButtonStates.CBS_PUSHED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )CaptionButtonStates.CBS_HOT;
			}
			else
			{
				state = ( int )CaptionButtonStates.CBS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawButton

        #region DrawWindowCaption
        /// <summary>
        /// Draws child window caption (including normal, maximized, minimized, active, and inactive states of rendering).
        /// </summary>
        /// <param name="smallCaption">Specifies if the caption to draw is small or not.</param>
        /// <param name="windowState">Specifies the state of the caption being drawn.</param>
        /// <param name="enabledState">Specifies the enabled state of the caption being drawn.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawWindowCaption( bool smallCaption, WindowState windowState, WindowEnabledState enabledState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part;

			// Normal and any undefined window state use the plain caption part. smallCaption
			// selects the small variant in every case.
			switch ( windowState )
			{
				case WindowState.Maximized:
					part = smallCaption ? ( int )WindowParts.WP_SMALLMAXCAPTION : ( int )WindowParts.WP_MAXCAPTION;
					break;
				case WindowState.Minimized:
					part = smallCaption ? ( int )WindowParts.WP_SMALLMINCAPTION : ( int )WindowParts.WP_MINCAPTION;
					break;
				default:
					part = smallCaption ? ( int )WindowParts.WP_SMALLCAPTION : ( int )WindowParts.WP_CAPTION;
					break;
			}

			int state;

			// Active and any undefined value map to FS_ACTIVE.
			switch ( enabledState )
			{
				case WindowEnabledState.Inactive:
					state = ( int )CaptionStates.FS_INACTIVE;
					break;
				case WindowEnabledState.Disabled:
					state = ( int )CaptionStates.FS_DISABLED;
					break;
				default:
					state = ( int )CaptionStates.FS_ACTIVE;
					break;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawWindowCaption

        #region DrawWindowFrame
        /// <summary>
        /// Draws a child window frame (including normal, maximized, minimized, active, and inactive states of rendering).
        /// </summary>
        /// <param name="smallCaption">Specifies if the caption to draw is small or not.</param>
        /// <param name="framePart">Specifies what part of the window frame should be drawn.</param>
        /// <param name="active">Specifies if the window frame is active or not.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawWindowFrame( bool smallCaption, FramePart framePart, bool active, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part;

			switch ( framePart )
			{
				case FramePart.Left:
					part = smallCaption ? ( int )WindowParts.WP_SMALLFRAMELEFT : ( int )WindowParts.WP_FRAMELEFT;
					break;
				case FramePart.Right:
					part = smallCaption ? ( int )WindowParts.WP_SMALLFRAMERIGHT : ( int )WindowParts.WP_FRAMERIGHT;
					break;
				default:
					// Bottom and any undefined frame part use the bottom frame part.
					part = smallCaption ? ( int )WindowParts.WP_SMALLFRAMEBOTTOM : ( int )WindowParts.WP_FRAMEBOTTOM;
					break;
			}

			// Frames are drawn only as active or inactive. This method never selects a disabled
			// frame state.
			int state = active ? ( int )CaptionStates.FS_ACTIVE : ( int )CaptionStates.FS_INACTIVE;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawWindowFrame

        #region DrawSmallCloseButton
        /// <summary>
        /// Draws a child window small close button (including, normal, hot, pressed, and inactive states of rendering).
        /// </summary>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
		public bool DrawSmallCloseButton( UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			// The small close button part is used regardless of MDI state. The states follow the
			// same priority as DrawButton.
			int part = ( int )WindowParts.WP_SMALLCLOSEBUTTON;
			int state;

			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )CaptionButtonStates.CBS_DISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )CaptionButtonStates.CBS_PUSHED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )CaptionButtonStates.CBS_HOT;
			}
			else
			{
				state = ( int )CaptionButtonStates.CBS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawSmallCloseButton

        #endregion //Methods

        #region Enums

        #region FramePart Enum
        /// <summary>
        /// Specifes a window frame part.
        /// </summary>
        /// <seealso cref="DrawWindowFrame(bool,ThemedWindow.FramePart,bool,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle)"/>
        public enum FramePart
		{
            /// <summary>
            /// The frame left edge.
            /// </summary>
			Left,

            /// <summary>
            /// The frame right edge.
            /// </summary>
			Right,

            /// <summary>
            /// The frame bottom edge.
            /// </summary>
			Bottom
		}
        #endregion // FramePart Enum

        #region SystemButtonType Enum
        /// <summary>
        /// Specifies the type of window system button.
        /// </summary>
        /// <seealso cref="DrawButton(SystemButtonType,System.Windows.Forms.ButtonState,bool,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle)"/>
        public enum SystemButtonType
		{
            /// <summary>
            /// System menu button
            /// </summary>
			SystemButton,

            /// <summary>
            /// Minimize system button
            /// </summary>
			Minimize,

            /// <summary>
            /// Maximize system button
            /// </summary>
			Maximize,

            /// <summary>
            /// Restore system button
            /// </summary>
			Restore,

            /// <summary>
            /// Help system button
            /// </summary>
			Help,

            /// <summary>
            /// Close system button
            /// </summary>
			Close
		}
        #endregion // SystemButtonType Enum

        #region WindowEnabledState Enum
        /// <summary>
        /// Specifies the window enabled state.
        /// </summary>
        /// <seealso cref="DrawWindowCaption(bool,ThemedWindow.WindowState,ThemedWindow.WindowEnabledState,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle)"/>
        public enum WindowEnabledState
		{
            /// <summary>
            /// Window is active
            /// </summary>
			Active,

            /// <summary>
            /// Window is inactive
            /// </summary>
			Inactive,

            /// <summary>
            /// Window is disabled
            /// </summary>
			Disabled
		}
        #endregion // WindowEnabledState Enum

        #region WindowState Enum
        /// <summary>
        /// Specifies the window state.
        /// </summary>
        /// <seealso cref="DrawWindowCaption(bool,ThemedWindow.WindowState,ThemedWindow.WindowEnabledState,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle)"/>
        public enum WindowState
		{
            /// <summary>
            /// Normal state
            /// </summary>
			Normal,

            /// <summary>
            /// Minimized state
            /// </summary>
			Minimized,

            /// <summary>
            /// Maximized state
            /// </summary>
			Maximized
		}
        #endregion // WindowState Enum
        
        #endregion //Enums
    }
#endregion // ThemedWindow Class

#region ThemedRebar Class

	/// <summary>
    /// Theme information and rendering for rebars.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedRebar : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "REBAR" is the visual styles class for grippers, chevrons and bands.
		/// </summary>
		internal ThemedRebar() : base( "REBAR" ) { }

		#endregion //Constructor

		#region Methods

        #region DrawGripper
        /// <summary>
        /// Draws a horizontal or vertical gripper.
        /// </summary>
        /// <param name="vertical">Specifies whether the gripper is vertical or horizontal.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawGripper( bool vertical, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			// Grippers are always drawn in state 0, whatever the mouse or enabled state.
			int part = vertical ? ( int )ReBarParts.RP_GRIPPERVERT : ( int )ReBarParts.RP_GRIPPER;
			int state = 0;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawGripper

		#region DrawChevron
        /// <summary>
        /// Draws a horizontal or vertical chevron (x2 up/down arrow glyph).
        /// </summary>
        /// <param name="vertical">Specifies whether the chevron is vertical or horizontal.</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawChevron( bool vertical, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = vertical ? ( int )ReBarParts.RP_CHEVRONVERT : ( int )ReBarParts.RP_CHEVRON;
			int state = 0;

			// There is no Inactive test here. A disabled chevron is drawn normal, hot or pressed,
			// like an enabled one.
			if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )ChevronStates.CHEVS_PRESSED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )ChevronStates.CHEVS_HOT;
			}
			else
			{
				state = ( int )ChevronStates.CHEVS_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawChevron

        #region DrawBand
        /// <summary>
        /// Draws a rebar band background.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawBand( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )ReBarParts.RP_BAND;

			// The band is always drawn in state 0.
			return this.DrawThemeBackground( ref drawParams, part, 0, rect, clipRect );
		}
		#endregion // DrawBand

        #endregion //Methods
    }
#endregion // ThemedRebar Class

#region ThemedStatusBar Class

	/// <summary>
    /// Theme information and rendering for statusbars.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedStatusBar : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "STATUS" is the visual styles class for panes, grippers and the bar background.
		/// </summary>
		internal ThemedStatusBar() : base( "STATUS" ) { }

		#endregion //Constructor

		#region Methods

        #region DrawStatusBarItem
        /// <summary>
        /// Draws the statusbar item associated with this instance.
        /// </summary>
        /// <param name="item">Specifies which statusbar item to draw.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawStatusBarItem( StatusBarItem item, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part;
			// The state stays 0 unless a case below sets another.
			int state = 0;

			switch ( item )
			{
				case ThemedStatusBar.StatusBarItem.GripperLeft:
					part		= ( int )StatusParts.SP_GRIPPER;
					// GripperLeft shares the gripper part with Gripper and is the only item drawn
					// with a state other than 0.
					state		= 2;
					break;
				case ThemedStatusBar.StatusBarItem.Gripper:
					part = ( int )StatusParts.SP_GRIPPER;
					break;
				case ThemedStatusBar.StatusBarItem.GripperPane:
					part = ( int )StatusParts.SP_GRIPPERPANE;
					break;
				case ThemedStatusBar.StatusBarItem.Background:
					// Part 0 addresses the status class as a whole, and it serves as the bar
					// background.
					part = 0;
					break;
				default:
					// Pane and any undefined item use the plain pane part.
					part = ( int )StatusParts.SP_PANE;
					break;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawStatusBarItem

        #endregion //Methods

        #region StatusBarItem Enum
        /// <summary>
        /// Specifies a statusbar item.
        /// </summary>
        /// <seealso cref="DrawStatusBarItem(StatusBarItem,UIElementDrawParams@,System.Drawing.Rectangle,System.Drawing.Rectangle)"/>
        public enum StatusBarItem
		{
            /// <summary>
            /// Standard statusbar pane (bar element in progress bar).
            /// </summary>
			Pane,

            /// <summary>
            /// Pane with gripper to the right.
            /// </summary>
			GripperPane,

            /// <summary>
            /// Gripper appearance in the bottom right corner.
            /// </summary>
			Gripper,

            /// <summary>
            /// Background of the statusbar (fill element in progress bar).
            /// </summary>
			Background,

            /// <summary>
            /// Gripper drawn in its alternate state.
            /// </summary>
			GripperLeft
        }
        #endregion // StatusBarItem Enum
    }
	#endregion // ThemedStatusBar Class


#region ThemedTab Class

    /// <summary>
    /// Theme information and rendering for ultratab items (managed) and tabcontrol tabs (system).
    /// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedTab : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "TAB" is the visual styles class for tab items, the pane and the body.
		/// </summary>
		internal ThemedTab() : base( "TAB" ) { }

		#endregion //Constructor

		#region Methods

        #region DrawTabPane
        /// <summary>
        /// Draws the fill element of the tab control.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
		public bool DrawTabPane( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )TabParts.TABP_PANE;

			// The pane is always drawn in state 0.
			return this.DrawThemeBackground( ref drawParams, part, 0, rect, clipRect );
		}
		#endregion // DrawTabPane

        #region DrawTabBody
        /// <summary>
        /// Draws the background of the tab control.
        /// </summary>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawTabBody( ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )TabParts.TABP_BODY;

			// The body is always drawn in state 0.
			return this.DrawThemeBackground( ref drawParams, part, 0, rect, clipRect );
		}
		#endregion // DrawTabBody

        #region DrawTabItem
        /// <summary>
        /// Draws a ultratab.
        /// </summary>
        /// <param name="leftEdge">Draws the special left edge tab item.</param>
        /// <param name="rightEdge">Draws the special right edge tab item (visible when leftEdge has been specified as true already.</param>
        /// <param name="focused">Draws the indicator for the focused item</param>
        /// <param name="selected">Draws the appearance for a selected tab item.</param>
        /// <param name="tabState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawTabItem( bool leftEdge, bool rightEdge, bool focused, bool selected, UIElementButtonState tabState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
            // This overload always draws for the top location, which takes the direct path without
            // the off-screen bitmap.
            return this.DrawTabItem(leftEdge, rightEdge, focused, selected, tabState, ref drawParams, rect, clipRect, TabLocation.Top);
		}

        /// <summary>
        /// Draws a ultratab.
        /// </summary>
        /// <param name="leftEdge">Draws the special left edge tab item.</param>
        /// <param name="rightEdge">Draws the special right edge tab item (visible when leftEdge has been specified as true already.</param>
        /// <param name="focused">Draws the indicator for the focused item</param>
        /// <param name="selected">Draws the appearance for a selected tab item.</param>
        /// <param name="tabState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <param name="tabLocation">The locatoin of the UltraTab.</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported).</returns>
        public bool DrawTabItem(bool leftEdge, bool rightEdge, bool focused, bool selected, UIElementButtonState tabState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, TabLocation tabLocation)
        {
			int part;

			// When both edges are set, the both-edge part is used. Otherwise each edge flag alone
			// selects its own edge part, and neither flag gives the middle tab part.
			if ( leftEdge && rightEdge)
			{
				part = ( int )TabParts.TABP_TABITEMBOTHEDGE;
			}
			else if ( leftEdge )
			{
				part = ( int )TabParts.TABP_TABITEMLEFTEDGE;
			}
			else if ( rightEdge  )
			{
				part = ( int )TabParts.TABP_TABITEMRIGHTEDGE;
			}
			else
			{
				part = ( int )TabParts.TABP_TABITEM;
			}

			int state;

			// Focused beats selected, and both beat Inactive, so a disabled tab that is focused or
			// selected keeps that look. Mouse down is never tested, so a tab is never drawn
			// pressed.
			if ( focused )
			{
				state = ( int )TabItemStates.TIS_FOCUSED;
			}
			else if ( selected )
			{
				state = ( int )TabItemStates.TIS_SELECTED;
			}
			else if ( ( tabState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )TabItemStates.TIS_DISABLED;
			}
			else if ( ( tabState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )TabItemStates.TIS_HOT;
			}
			else
			{
				state = ( int )TabItemStates.TIS_NORMAL;
			}

            // Top tabs are drawn directly into drawParams. The other locations render the same
            // top-tab image into a bitmap and turn it to face the other way.
            if(tabLocation == TabLocation.Top)
			    return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );

            #region tabLocation is not Top

            Rectangle virginRect;
            RotateFlipType flipType;

            switch (tabLocation)
            {
                case TabLocation.Bottom: // left top and right top editions of Top Tab Items
                    {
                        // Bottom keeps the size of rect and only mirrors the image vertically.
                        virginRect = new Rectangle(Point.Empty, rect.Size);
                        flipType = RotateFlipType.RotateNoneFlipY;
                        break;
                    }
                case TabLocation.Left: // bottom top and top top editions of Top Tab items
                    {
                        // Width and height are swapped because the bitmap is turned a quarter turn
                        // afterwards. For example, a left tab of 30 by 80 is drawn as an 80 by 30
                        // top tab and turned back into 30 by 80.
                        virginRect = new Rectangle(0, 0, rect.Height, rect.Width);
                        // Left adds a horizontal flip to the quarter turn, while Right below uses
                        // the turn alone, so the two sides face opposite ways.
                        flipType = RotateFlipType.Rotate90FlipX;
                        break;
                    }
                case TabLocation.Right: // same as above
                    {
                        virginRect = new Rectangle(0, 0, rect.Height, rect.Width);
                        flipType = RotateFlipType.Rotate90FlipNone;
                        break;
                    }
                default:
                    // Any other location is treated like Bottom.
                    goto case TabLocation.Bottom;
            }

            Bitmap bmp = null;
            Graphics g = null;

            try
            {
                // The bitmap is drawn at the origin, so the theme renders in bitmap coordinates,
                // independent of where rect lies on screen. A zero width or height makes the
                // Bitmap constructor throw, and that is caught below.
                bmp = new Bitmap(virginRect.Width, virginRect.Height);
                g = Graphics.FromImage(bmp);

                // This renders into the bitmap's Graphics rather than drawParams, clipped only to
                // the whole bitmap, so the full tab is drawn before any clipping.
                if (!DrawThemeBackground(g, part, state, virginRect, virginRect))
                    return false;

                // After RotateFlip, the bitmap again has the width and height of rect.
                bmp.RotateFlip(flipType);
                // finalRect starts as rect and is then narrowed to clipRect before the copy.
                Rectangle finalRect = rect;

                // ensure it does not overlap the border ...
                finalRect.Intersect(clipRect);
                // The source rectangle is offset by how far clipping moved finalRect from the
                // origin of rect, so the visible piece lines up with its place in the full tab.
                // For example, with rect at X 10 and the clip starting at X 15, copying starts at
                // bitmap X 5.
                drawParams.Graphics.DrawImage(bmp, finalRect, finalRect.X - rect.X, finalRect.Y - rect.Y, finalRect.Width, finalRect.Height, GraphicsUnit.Pixel);

                return true;
            }
            catch
            {
                // Any exception while building, drawing or copying the bitmap is reported as
                // false, so the caller falls back to its own drawing.
                return false;
            }
            finally
            {
                // The Graphics is disposed before the bitmap it draws on. Both disposals run on
                // every exit from the try, including the early false return.
                if (null != g)
                    g.Dispose();

                if (null != bmp)
                    bmp.Dispose();
            }

            #endregion // tabLocation is not Top
        }
		#endregion // DrawTabItem

		#endregion //Methods
	}
#endregion // ThemedTab Class

#region ThemedPage Class

	/// <summary>
    /// Theme information and rendering for page scroller arrows.
	/// </summary>
    /// <seealso cref="ThemeItemBase"/>
	public class ThemedPage : ThemeItemBase
	{
		#region Constructor

		/// <summary>
		/// "PAGE" is the visual styles class for the page scroller arrows.
		/// </summary>
		internal ThemedPage() : base( "PAGE" ) { }

		#endregion //Constructor

		#region Methods


        #region DrawThemedPageArrow
        /// <summary>
        /// Draws a page scroller arrow.
        /// </summary>
        /// <param name="orientation">Either Orientation.Horizontal or Orientation.Vertical</param>
        /// <param name="upLeft">Specifies if the arrow is pointing up or to the left.</param>
        /// <param name="buttonState">The state of the button as a combination of UIElementButtonState values.</param>
        /// <param name="drawParams">Extended parameter data</param>
        /// <param name="rect">Element rectangle</param>
        /// <param name="clipRect">Element rectangle that should be clipped from drawing</param>
        /// <returns>True if drawing was performed, False if default drawing was required (operating system where themes are not supported)</returns>
        public bool DrawThemedPageArrow( Orientation orientation, bool upLeft, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part;

			if ( orientation == Orientation.Vertical )
			{
				// Vertical orientation uses the up and down parts, and horizontal uses the
				// horizontal pair. In both, upLeft selects the first part of the pair.
				part = upLeft ? ( int )PageParts.PGRP_UPARROW : ( int )PageParts.PGRP_DOWNARROW;
			}
			else
			{
				part = upLeft ? ( int )PageParts.PGRP_UPHORZARROW : ( int )PageParts.PGRP_DOWNHORZARROW;
			}

			int state;

			// The priority is disabled, pressed, hot, normal. All four arrow parts share these
			// state values.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( int )PageArrowStates.DNHZA_DISABLED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state = ( int )PageArrowStates.DNHZA_PRESSED;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver)
			{
				state = ( int )PageArrowStates.DNHZA_HOT;
			}
			else
			{
				state = ( int )PageArrowStates.DNHZA_NORMAL;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
        }
        #endregion // DrawThemedPageArrow

        #endregion //Methods
    }
	#endregion // ThemedPage Class
}
