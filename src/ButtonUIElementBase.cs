#region Using directives

using Infragistics.Shared;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;

#endregion //Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Base class for built-in UI elements that use ButtonStyle and ButtonState
	/// </summary>
    public abstract class ButtonUIElementBase : UIElement
	{
		#region Private Variables

		/// <summary>Whether the left mouse button was pressed over the element.</summary>
		protected bool leftButtonDown;

		/// <summary>Image background used by the element</summary>
		ImageRegion		imageRegion = null;

		private UIElementButtonType type = UIElementButtonType.PushButton;
		private bool threeState = false;
		/// <summary>
		/// checkState and the StateButtonDown and Indeterminate bits of buttonStateValue are kept
		/// in step only by internalSetCheckState. Writing either one directly lets them disagree.
		/// </summary>
		private CheckState checkState = CheckState.Unchecked;
		/// <summary>Button state</summary>
		protected UIElementButtonState buttonStateValue = UIElementButtonState.Normal;

		/// <summary>
		/// Appearance
		/// </summary>
		private AppearanceBase appearance = null;

		/// <summary>
		/// Is the default button.
		/// </summary>
		private bool		isDefaultButton = false;

		/// <summary>
		/// Reserves the appropriate amount of room for a default button border
		/// (if you set this to false then the UI Element won't actually 'reserve'
		/// extra area for the Default Button border but it will still draw the
		/// border around the Default Button outside the element area)
		/// </summary>
		private bool		reserveDefaultOutlineSpace = false;
		
		/// <summary>
		/// Holds a reference to the delegate if the client has registered a listener.
		/// </summary>
		private UIElementEventHandler elementClickDelegate = null;
		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new ButtonElementBase.
		/// </summary>
		/// <param name="parent">The UIElement that is the parent of this element.</param>
		protected ButtonUIElementBase( UIElement parent ) : base( parent )
		{
			// The base constructor has already run with the null parent by the time this check
			// throws.
			if ( parent == null )
				throw new ArgumentNullException();
		}

		#endregion //Constructor

		#region ButtonType

        /// <summary>
        /// Gets or sets whether this button is a toggle button.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If set to Toggle, the element acts like a toggle button. The default state of the element is Up. When the element is clicked, it changes to the toggle state, which is Down, and remains enabled.  When the element is clicked again, it returns to the Up, or untoggled state.
        /// </para>
        /// </remarks>
		public virtual UIElementButtonType ButtonType
		{
			get{ return this.type;}
			set{ this.type = value; }
		}

		#endregion // ButtonType

		#region ThreeState

        /// <summary>
        /// Gets or sets a value indicating whether the element is able to have three check states.
        /// </summary>
		public virtual bool ThreeState
		{
			get{ return this.threeState;}
			set{ this.threeState = value; }
		}

		#endregion // ThreeState

		#region CheckState

        /// <summary>
        /// Gets or sets whether the element is checked.
        /// </summary>
        /// <value>
        /// <para class="body">
        /// Possible settings are True and False (the default).
        /// </para>
        /// <para class="body">
        /// If the ButtonType property is set to Toggle, then the IsChecked property returns True if the element is down or toggled on.
        /// </para>
        /// </value> 
        public bool IsChecked
		{
			get{ return this.checkState != CheckState.Unchecked; }
			set
			{
				// Indeterminate counts as neither value here. Setting true from Indeterminate
				// moves to Checked, and setting false moves to Unchecked. Assignments that change
				// nothing return before the CanClickButton check, so they never throw.
				if ( value && this.checkState == CheckState.Checked ||
					!value && this.checkState == CheckState.Unchecked )
					return;
				
				// Throws rather than ignoring the change when the button cannot be clicked.
				// InitializeCheckState sets the state without this check.
				if ( !this.CanClickButton)
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_39") );

				this.internalSetCheckState( value );

				// By default OnCheckStateChange fires ElementClick, so a change made from code
				// raises the click event too.
				this.OnCheckStateChange();
			}
		}

        /// <summary>
        /// Gets or sets whether the element is checked (true), unchecked (false), or indeterminate (CheckState.Indeterminate).
        /// </summary>
        /// <value>
        /// <para class="body">
        /// Possible settings are from CheckState enumerator. Possible settings are True (down state), False (up state), and Indeterminate (which is neither up nor down).
        /// </para>
        /// </value> 
        /// <seealso cref="Infragistics.Win.UIElementButtonState"/>
        public virtual CheckState CheckState
		{
			get{ return this.checkState; }
			set
			{
				if ( this.checkState == value )
					return;

				if ( !this.CanClickButton)
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_39") );

				this.internalSetCheckState( value );

				this.OnCheckStateChange();
			}
		}
		
		private void internalSetCheckState( bool isChecked)
		{
			this.internalSetCheckState( isChecked ? CheckState.Checked : CheckState.Unchecked);
		}

		private void internalSetCheckState( CheckState checkState)
		{
			// The field is stored before the flags and the notification, so overrides of
			// OnButtonStateChange read the new CheckState.
			this.checkState = checkState;

			// Each case sets StateButtonDown and Indeterminate together, so at most one of them is
			// on. Mouse flags are kept. A value outside the three cases leaves both bits as they
			// were.
			switch (checkState)
			{
				case CheckState.Checked:

					this.buttonStateValue |= UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;

					break;

				case CheckState.Unchecked:

					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;

					break;

				case CheckState.Indeterminate:

					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					this.buttonStateValue |= UIElementButtonState.Indeterminate;

					break;
			}
			
			// Not invalidated while the element is drawing. OnButtonStateChange is still called
			// either way.
			if ( !this.IsDrawing )
				this.InvalidateBtnStateArea();

			this.OnButtonStateChange();
		}

		/// <summary>
		/// Initializes the check state of the element without checking whether the button
		/// can be clicked and without firing the click event.
		/// </summary>
		/// <param name="isChecked"></param>
		public void InitializeCheckState( bool isChecked)
		{
			// Unlike the setters, this runs even when the state is unchanged, skips
			// CanClickButton, and never raises ElementClick. It still invalidates and calls
			// OnButtonStateChange.
			this.internalSetCheckState( isChecked);
		}

		/// <summary>
		/// Initializes the check state of the element without checking whether the button
		/// can be clicked and without firing the click event.
		/// </summary>
		/// <param name="checkState"></param>
		public void InitializeCheckState( CheckState checkState)
		{
			this.internalSetCheckState( checkState);
		}

        /// <summary>
        /// Applies the next check state to the element, based on its current state.
        /// </summary>
        /// <seealso cref="UIElementButtonState.Indeterminate"/>
		public void ToggleCheckState()
		{
			// Goes through the CheckState setter, so it throws on a button that cannot be clicked
			// and raises ElementClick through OnCheckStateChange.
			this.CheckState = this.NextCheckState;
		}

		/// <summary>
		/// Returns the next check state to be applied to the Element.
		/// </summary>
		public CheckState NextCheckState
		{
			// ThreeState decides whether Indeterminate is part of the cycle. OnClick cycles the
			// states itself and does not read this property.
			get{ return CheckEditor.CalculateNextState( this.checkState, this.ThreeState);}
		}

		#endregion // CheckState

		#region PerformClick

        /// <summary>
        /// Simulates a click on the button, applying the ButtonType of the element.
        /// </summary>
        /// <seealso cref="UIElementButtonType"/>
		public void PerformClick()
		{
			// Does nothing at all when the button cannot be clicked.
			if ( this.CanClickButton)
			{
				// A toggle's ElementClick is raised by the check state change, so it is not fired
				// again below. A push button fires it directly. The result of ButtonClick is
				// ignored here, unlike in OnClick.
				if ( this.ButtonType == UIElementButtonType.Toggle)
					this.ToggleCheckState();

				this.ButtonClick();

				if ( this.ButtonType != UIElementButtonType.Toggle)
					this.FireClickEvent();
			}
		}

		#endregion // PerformClick

		#region OnClick

        /// <summary>
        /// Called when the element is clicked.
        /// </summary>
		/// <seealso cref="ButtonStyle"/>
        protected internal override void OnClick()
        {
			// Saved before the capture check below can clear leftButtonDown. The click decision
			// further down uses this saved value, so that clearing only affects later events.
			bool saveLeftButtonDown = this.leftButtonDown;

			// first, check to see if we still have mouse capture.
			// If we don't, then it means that someone pressed
			// escape and capture was cancelled.
			ControlUIElementBase controlElement = ControlUIElementBase.ControlElementWithMouseCapture;

			// We have to determine the state of mouse button here and not in OnMouseUp
			// which gets called in sequence of Mouse Down, Mouse Up, and Mouse Click. If
			// we don't get Mouse Down, then we should not handle mouse up.
			//
			if ( ((int)Control.MouseButtons & (int)MouseButtons.Left) != (int)MouseButtons.Left )
			{
				// The press flag survives a released left button only while this element still
				// holds mouse capture through the control element that has it.
				if ( !(controlElement != null && controlElement.ElementWithMouseCapture == this ) )
					this.leftButtonDown = false;
			}

			// Determine left button state if element is in design mode so it works in
			// design time mode.
			bool resetLeftButtonDown = false;
			// At design time a click is processed here even when no left press was recorded on
			// this element.
			if ( !saveLeftButtonDown )
			{
				ControlUIElementBase ctlUIEl = this.ControlElement;
				if ( null != ctlUIEl && null != ctlUIEl.Control && null != ctlUIEl.Control.Site
					&& ctlUIEl.Control.Site.DesignMode )
					resetLeftButtonDown = true;
			}

			if ( saveLeftButtonDown || resetLeftButtonDown )
			{
				if ( this.CanClickButton )
				{
					if (this.ButtonType == UIElementButtonType.Toggle)
					{
						// A two-state toggle flips. A three-state toggle cycles Unchecked,
						// Checked, Indeterminate and back to Unchecked without reading
						// NextCheckState.
						if ( !this.threeState )
							this.internalSetCheckState( ! this.IsChecked );
						else
						{
							switch (this.checkState)
							{
								case CheckState.Checked:
									this.internalSetCheckState( CheckState.Indeterminate );
									break;
								case CheckState.Unchecked:
									this.internalSetCheckState( CheckState.Checked );
									break;
								case CheckState.Indeterminate:
									this.internalSetCheckState( CheckState.Unchecked );
									break;
							}
						}

						// Raises ElementClick once per toggle, after the new state is stored and
						// the indicator is invalidated.
						this.OnCheckStateChange();	
		
						// This class returns true for Toggle, so by default base.OnClick is not
						// reached for toggles. An override that returns false lets it run.
						if ( this.ButtonClick() )
							return;

						base.OnClick();
					}
					else
					{
						// Push buttons get false from the default ButtonClick, so base.OnClick
						// runs for them unless an override returns true.
						if ( this.ButtonClick() )
							return;

						base.OnClick();
					}
				}
				else
					base.OnClick();
			}
			else
				base.OnClick();
			}
			#endregion // OnClick

		#region ButtonClick

        /// <summary>
        /// Called when the button is clicked. Returns true to skip the default click processing.
        /// </summary>
		protected virtual bool ButtonClick()
		{
			// A toggle's click is handled through its check state change, so the default click
			// processing is skipped.
			if ( this.ButtonType == UIElementButtonType.Toggle )
				return true;

			return false;
		}

		#endregion // ButtonClick

		#region DrawTheme

		/// <summary>
		/// Draws the theme.
		/// </summary>
		/// <param name="drawParams">Routing the draw operation.</param>
		/// <returns>Returns true if the element's theme was drawn.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Returning false means the theme was not drawn. Borderless buttons and buttons shaped
			// by an image region are left to the normal drawing.
			if ( this.ButtonStyle == UIElementButtonStyle.Borderless )
				return false;

			if ( this.ImageRegion != null && this.ImageRegion.Region != null )
				return false;

			bool isToggle = this.ButtonType == UIElementButtonType.Toggle;
			// Toggle buttons are passed to the theme painter as default buttons whatever
			// IsDefaultButton says.
			bool isDefaultButton = isToggle || this.isDefaultButton;

			return XPThemes.Button.DrawPushButton(
				ref drawParams,
				this.Rect,
				drawParams.InvalidRect,
				this.ButtonState,
				isDefaultButton);
		}

		#endregion // DrawTheme

		#region OnCheckStateChange

		/// <summary>
		/// Called when the element's IsChecked property changes.
		/// </summary>
		protected virtual void OnCheckStateChange( )
		{
			// Every check state change made through the setters, ToggleCheckState or OnClick
			// raises ElementClick unless this is overridden.
			this.FireClickEvent();
		}

		#endregion // OnCheckStateChange

		#region OnButtonStateChange

		/// <summary>
		/// Called when the state of the element changes.
		/// </summary>
		protected virtual void OnButtonStateChange( )
		{
			// in case someone wants to override this but wants to play nice
			//
		}

		#endregion // OnButtonStateChange

		#region DrawBackColor

		/// <summary>
        /// Draws the backcolor of the element (i.e. draws a rectangle using the element's
        /// BackColor).
        /// </summary>
        /// <param name="drawParams">
        /// <see cref="UIElementDrawParams" /> for more information.
        /// </param>
        /// <remarks>
        /// <para class="body">
        /// Based on the value of the BackGradientStyle property, the element draws the 
        /// BackColor (vertical, horizontal, forward or backward diagonal) to the BackColor2 
        /// setting.  
        /// </para>
        /// <para class="body">
        /// If this property is None, then solid color is drawn.
        /// </para>
        /// </remarks>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor( ref drawParams );

			// draw an indeterminate pattern
			if ( this.ButtonType == UIElementButtonType.Toggle && 
				this.CheckState == CheckState.Indeterminate)
			{
				// The hatch is painted after the base back color so it shows over any background.
				// Only the invalid rect is filled, so it covers just the part being repainted.
				HatchBrush brush = drawParams.CreateHatchBrush(HatchStyle.Percent50, Color.White, Color.Transparent);
				drawParams.Graphics.FillRectangle(brush, drawParams.InvalidRect);
				brush.Dispose();
			}
		}

		#endregion // DrawBackColor

		#region ElementClick Event

        /// <summary>
        /// Event that is triggered when the button of the element is clicked.
        /// </summary>
		public event UIElementEventHandler ElementClick
		{
			add
			{
				// Handlers share one combined delegate and run in the order added when
				// FireClickEvent invokes it.
				if (this.elementClickDelegate == null)
				{
					this.elementClickDelegate  = value;
				}
				else
				{
					this.elementClickDelegate += value;
				}
			}

			remove
			{
				if (this.elementClickDelegate != null)
				{
					this.elementClickDelegate -= value;
				}
			}
		}

		#endregion // ElementClick Event
		
		#region Appearance

        /// <summary>
        /// Determines the appearance of the element.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns or sets the object that determines the settings for background color, 
        /// border color, border style, font color, and other appearance properties. 
        /// </para>
        /// </remarks>
		public AppearanceBase Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				// Compared by reference, so assigning a distinct but equal appearance object still
				// invalidates.
				if ( (object)value != (object)this.appearance )
				{
					this.appearance = value;
					// Uses the parent's drawing flag, so an assignment made while the parent
					// paints does not invalidate.
					if ( !this.Parent.IsDrawing )
						this.Invalidate(false);
				}
			}
		}

		/// <summary>
		/// Passes this element's Appearance property data into the AppearanceData object and resolves properties that are set to default values to the property values on the parent and finally on the Control's Appearance. The AppearancePropFlags enumeration determines the properties to be resolved.
		/// </summary>
		/// <param name="appearanceData">
		/// <p>Reference to the data structure which is to be populated with appearance information  based on the <b>AppearancePropFlags</b>.</p>
		/// </param>
		/// <param name="requestedProps">
		/// Specifies the appearance information that is being requested. The AppearancePropFlags enumeration determines the properties that need to be resolved.
		/// </param>
		protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// First merge the appearance for this element specifically
			//
			if ( null != this.appearance )
			{
				// Merged first. The style branches below check HasPropertyBeenSet before writing,
				// except the OfficeXPToolbarButton highlight, which assigns its back and border
				// colors directly.
				this.appearance.MergeData(ref appearanceData, ref requestedProps);
			}

			// The OfficeXPToolbarButton highlight applies only to an enabled button that is
			// pressed, hovered or state-down. Otherwise nothing changes here and the defaults fill
			// in.
			if ( this.ButtonStyle == UIElementButtonStyle.OfficeXPToolbarButton )
			{
				if ( ( this.IsMouseDown || this.IsMouseOver || this.IsStateButtonDown) && 
					this.Enabled )
				{
					if ( this.ButtonType == UIElementButtonType.PushButton )
					{
                        if (this.IsMouseDownAndOver) 
                            appearanceData.BackColor = XPItemColor.HighlightMouseDown;
                        else 
                            appearanceData.BackColor = XPItemColor.HighlightMouseOver;
                    }
					else
					{
                        // For toggles, a press while hovering or while state-down shows the
                        // mouse-down color. State-down without hover shows the pressed-tool color,
                        // and hover alone shows the mouse-over color.
                        if (this.IsMouseDown) 
                        {
                            if (this.IsMouseOver)
                                appearanceData.BackColor = XPItemColor.HighlightMouseDown;
                            else if (this.IsStateButtonDown)
                                appearanceData.BackColor = XPItemColor.HighlightMouseDown;
                            else
                                appearanceData.BackColor = XPItemColor.HighlightMouseOver;
                        } 
                        else if (this.IsStateButtonDown && !this.IsMouseOver) 
                            appearanceData.BackColor = XPItemColor.HighlightStateToolPressed;
                        else if (this.IsMouseOver) 
                        {
                            if (this.IsStateButtonDown) 
                                appearanceData.BackColor = XPItemColor.HighlightMouseDown;
                            else
                                appearanceData.BackColor = XPItemColor.HighlightMouseOver;
                        }
					}
					
					// Drops the request so InitializeDefaultAppearance does not replace the
					// highlight color.
					if ( (AppearancePropFlags.BackColor & requestedProps) == 
						AppearancePropFlags.BackColor && 
						!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
                        requestedProps &= ~AppearancePropFlags.BackColor;

					appearanceData.BorderColor = XPItemColor.HighlightBorder;
					
					if ( (AppearancePropFlags.BorderColor & requestedProps) == 
						AppearancePropFlags.BorderColor && 
						!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor)) 
                        requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}
			else if ( this.ButtonStyle == UIElementButtonStyle.Office2003ToolbarButton )
			{
				if ( this.IsMouseDown || this.IsMouseOver || this.IsStateButtonDown )
				{
					if ( this.Enabled )
					{
						// Colors are chosen first. Each one is then written only if it is still
						// requested and unset, so an explicit appearance wins over the highlight.
						Color backColor		= Color.Empty;
						Color backColor2	= Color.Empty;
						GradientStyle backGradientStyle = GradientStyle.Default;

						// A push button, or a toggle that is not down, gets the pressed gradient
						// only while pressed and over. A toggle that is down gets it when hovered,
						// mouse-down colors when pressed elsewhere, and the plain pressed gradient
						// at rest.
						if ( this.ButtonType == UIElementButtonType.PushButton || 
							! this.IsStateButtonDown )
						{
							if ( this.IsMouseDownAndOver )
							{
								backColor = Office2003Colors.HighlightPressedGradientLight;
								backColor2= Office2003Colors.HighlightPressedGradientDark;
								backGradientStyle = GradientStyle.Vertical;
							}
							else
							{
								backColor = Office2003Colors.HighlightNotPressedGradientLight;
								backColor2 = Office2003Colors.HighlightNotPressedGradientDark;
								backGradientStyle = GradientStyle.Vertical;
							}
						}
						else
						{
							if ( this.IsMouseOver )
							{
								backColor = Office2003Colors.HighlightPressedGradientLight;
								backColor2= Office2003Colors.HighlightPressedGradientDark;
								backGradientStyle = GradientStyle.Vertical;
							}
							else if ( this.IsMouseDown )
							{
								backColor = Office2003Colors.HighlightMouseDownGradientLight;
								backColor2= Office2003Colors.HighlightMouseDownGradientDark;
								backGradientStyle = GradientStyle.Vertical;
							}
							else
							{
								backColor = Office2003Colors.PressedGradientLight;
								backColor2= Office2003Colors.PressedGradientDark;
								backGradientStyle = GradientStyle.Vertical;
							}
						}

						if ( (AppearancePropFlags.BackColor & requestedProps) == 
							AppearancePropFlags.BackColor && 
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
						{
							appearanceData.BackColor = backColor;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == 
							AppearancePropFlags.BackGradientStyle && 
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)) 
						{
							appearanceData.BackGradientStyle = backGradientStyle;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}
						
						if ( (AppearancePropFlags.BackColor2 & requestedProps) == 
							AppearancePropFlags.BackColor2 && 
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2)) 
						{
							appearanceData.BackColor2 = backColor2;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						if ( (AppearancePropFlags.BorderColor & requestedProps) == 
							AppearancePropFlags.BorderColor && 
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor)) 
                        {
							appearanceData.BorderColor = Office2003Colors.ToolBorder;
							requestedProps &= ~AppearancePropFlags.BorderColor;
						}
					}
				}
			}


			// Checked separately from the two toolbar styles, though ButtonStyle can match only
			// one of them.
			if ( ButtonStyle == UIElementButtonStyle.WindowsXPCommandButton )
			{
				if ( (AppearancePropFlags.BackColor & requestedProps) == 
					AppearancePropFlags.BackColor && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
				{
                    // At rest the gradient runs from the light color to Control. Pressed or
                    // state-down reverses it.
                    if (!this.IsMouseDown && !this.IsStateButtonDown)
                        appearanceData.BackColor = System.Drawing.SystemColors.ControlLightLight;
                    else
                        appearanceData.BackColor = System.Drawing.SystemColors.Control;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( (AppearancePropFlags.BackColor2 & requestedProps) == 
					AppearancePropFlags.BackColor2 && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2)) 
				{
                    if (!this.IsMouseDown && !this.IsStateButtonDown)
                        appearanceData.BackColor2 = System.Drawing.SystemColors.Control;
                    else
                        appearanceData.BackColor2 = System.Drawing.SystemColors.ControlLightLight;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == 
					AppearancePropFlags.BackGradientStyle && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)) 
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( (AppearancePropFlags.BorderColor3DBase & requestedProps) == 
					AppearancePropFlags.BorderColor3DBase && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase)) 
				{
					// Reads the gradient style and colors resolved just above, so this must stay
					// after those blocks. The 3D base follows the gradient's second color, or the
					// back color when there is no gradient.
					if ( appearanceData.BackGradientStyle != GradientStyle.None && 
						appearanceData.BackGradientStyle != GradientStyle.Default )
						appearanceData.BorderColor3DBase = appearanceData.BackColor2;
					else
						appearanceData.BorderColor3DBase = appearanceData.BackColor;

					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}

				// On hover the border color is always replaced: by the theme accent when a theme
				// is active, otherwise by a fixed color.
				if ( this.IsMouseOver )
				{
					appearanceData.BorderColor = Infragistics.Win.XPThemes.IsThemeActive ? 
						Infragistics.Win.XPThemes.Button.ButtonAccentColor :
						Color.FromArgb( 248, 178, 48);

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}
			
			// Now overlay in the "default to" values.
			//
			if ( requestedProps != 0 )
				this.InitializeDefaultAppearance( ref appearanceData, ref requestedProps );
        }
		

		/// <summary>
		/// Initializes the default appearance.
		/// </summary>
		/// <param name="appearanceData">Appearance data to be initialized with default appearance properties.</param>
		/// <param name="requestedProps">Flags specifying the appearance property to be looked up for.</param>
		protected virtual void InitializeDefaultAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// The resting toolbar gradient fills only what the state highlight in InitAppearance
			// left unresolved.
			if ( ButtonStyle == UIElementButtonStyle.Office2003ToolbarButton )
			{
				if ( (AppearancePropFlags.BackColor & requestedProps) == 
					AppearancePropFlags.BackColor && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
				{
					appearanceData.BackColor = Office2003Colors.ToolbarGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == 
					AppearancePropFlags.BackGradientStyle && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)) 
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
						
				if ( (AppearancePropFlags.BackColor2 & requestedProps) == 
					AppearancePropFlags.BackColor2 && 
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2)) 
				{
					appearanceData.BackColor2 = Office2003Colors.ToolbarGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			// Fallback for every style, taken from the overridable defaults. Only BackColor and
			// ForeColor get values here; other requested flags stay set.
			if ( (AppearancePropFlags.BackColor & requestedProps) == 
				AppearancePropFlags.BackColor && 
				!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
			{
				appearanceData.BackColor = this.DefaultBackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( (AppearancePropFlags.ForeColor & requestedProps) == 
				AppearancePropFlags.ForeColor && 
				!appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor)) 
			{
				appearanceData.ForeColor = this.DefaultForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Returns the default BackColor.
		/// </summary>
		protected virtual Color DefaultBackColor
		{
			get
			{
                return SystemColors.Control;
			}
		}

		/// <summary>
		/// Returns the default ForeColor.
		/// </summary>
		protected virtual Color DefaultForeColor
		{
			get
			{
				return SystemColors.ControlText;
			}
		}

		#endregion // Appearance

		#region DrawBorders (Overridden)

		/// <summary>
        /// Draws the borders based on the ButtonStyle.
        /// </summary>
        /// <param name="drawParams">
        /// <see cref="UIElementDrawParams" /> for more information.
        /// </param>
		/// <seealso cref="ButtonStyle"/>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
			// Region-shaped buttons draw their border from the image region and never draw
			// rectangular borders.
			if ( this.ImageRegion != null && this.ImageRegion.Region != null )
			{
				drawParams.DrawButtonRegion( this.ImageRegion, this.ButtonStyle, this.ButtonState, this.isDefaultButton );
				return;
			}

            drawParams.DrawButtonBorders( this.ButtonStyle, this.ButtonState, this.BorderSides, this.Rect, drawParams.InvalidRect, this.isDefaultButton );
        }

		#endregion // DrawBorders (Overridden)

		#region MouseEnter/MouseLeave/MouseHover

		/// <summary>
		/// Called when the mouse enters the control
		/// </summary>
		protected internal override void OnMouseEnter()
		{
            ControlUIElementBase ctlUI = this.ControlElement;

            if ( null != ctlUI )
            {
				// MouseOver is set only when no element has capture or this one has it, so
				// dragging from another element does not highlight this one.
				if ( this == ctlUI.ElementWithMouseCapture || null == ctlUI.ElementWithMouseCapture )
				{
					this.buttonStateValue |= UIElementButtonState.MouseOver;

					// If our text is measured after all the relative rects
					// are set and our active drawing style is dependent
					// on the button state then we need to dirty all child
					// elements if the mouse is moving over us.
					if ( this.IsButtonStyleMouseActive ) 
						this.DirtyChildElements();

					this.OnButtonStateChange();	
				}
            }

			base.OnMouseEnter ();
		}

		/// <summary>
		/// Called when the mouse leaves the button
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// Unlike OnMouseEnter, children are dirtied on every leave, whatever
			// IsButtonStyleMouseActive returns.
			this.buttonStateValue &= ~UIElementButtonState.MouseOver;
			this.DirtyChildElements();

			if ( this.IsButtonStyleMouseActive )
				this.OnButtonStateChange();	

			base.OnMouseLeave ();
		}

		/// <summary>
		/// Indicates whether the appearance of the element reacts to the mouse.
		/// </summary>
		protected virtual bool IsButtonStyleMouseActive
		{
			get
			{
				// Toggle buttons always react to hover, and so does themed drawing when the app
				// and the control both use themes.
				if ( this.ButtonType == UIElementButtonType.Toggle )
					return true;

				if ( XPThemes.ThemesSupported && XPThemes.IsAppThemed 
					&& this.ControlElement.UltraControl.SupportThemes )
					return true;

				//call a helper function to get the correct Button style
				UIElementButtonStyle adjustedStyle = DrawUtility.AdjustedButtonStyle( this.ButtonStyle, this );

				// These adjusted styles change their look on hover. Any other style returns false,
				// so entering does not dirty the children.
				switch( adjustedStyle )
				{
					case UIElementButtonStyle.FlatBorderless:
					case UIElementButtonStyle.PopupSoft:
					case UIElementButtonStyle.PopupSoftBorderless:
					case UIElementButtonStyle.Popup:
					case UIElementButtonStyle.PopupBorderless:
					case UIElementButtonStyle.ButtonSoftExtended:
                    case UIElementButtonStyle.OfficeXPToolbarButton:
					case UIElementButtonStyle.WindowsXPCommandButton:
					case UIElementButtonStyle.Office2003ToolbarButton:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Called when the mouse moves
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			// Hit-tests on each move only while pressed or when the look depends on hover. This
			// keeps MouseOver current while the pointer leaves under capture.
			if ( ( this.ButtonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown || this.IsButtonStyleMouseActive )
				this.VerifyMouseOverButton();

			base.OnMouseMove (e);
		}

		#endregion // MouseEnter/MouseLeave/MouseHover

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse is down.
		/// </summary>
		/// <param name="e">Mouse event data.</param>
		/// <param name="adjustableArea">If true, then this element can be adjusted by
		/// means of clicking on it and dragging it.</param>
		/// <param name="captureMouseForElement">Element interested in capturing the mouse if requested.</param>
		/// <returns>True if the default processing should be stopped.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Recorded for every press, even outside the element or when it is disabled. OnClick
			// uses it to decide whether the click started here.
			this.leftButtonDown = e.Button == System.Windows.Forms.MouseButtons.Left;

			if ( this.Enabled && this.Contains( new Point(e.X, e.Y) ) &&
				e.Button == MouseButtons.Left )
			{
                ControlUIElementBase controlElement = this.ControlElement;

				if ( null != controlElement && null != controlElement.Control )
				{
					// The control gets focus before the button shows as pressed.
					if ( controlElement.Control.CanSelect && 
						!controlElement.Control.Focused && 
						!controlElement.Control.ContainsFocus )
					{
						this.OnControlFocus( ref controlElement );
					}

					if ( this.CanClickButton )
					{
						// Capturing routes the later moves and the mouse up here even outside the
						// element. Returning true stops default processing.
						captureMouseForElement = this;

						this.buttonStateValue |= UIElementButtonState.MouseDownAndOver;
						this.DirtyChildElements();

						this.OnButtonStateChange();	

						return true;
					}
					
					// A press that cannot click the button is forgotten, so the following OnClick
					// falls through to base.OnClick.
					this.leftButtonDown = false;

					return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
				}

				// A left press with no control is neither handled nor passed to the base.
				return false;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Invalidates the button.
		/// </summary>
		protected virtual void InvalidateBtnStateArea()
		{
			this.Invalidate();
		}

		/// <summary>
		/// Called when the control containing the element gets focus.
		/// </summary>
		/// <param name="controlElement">Reference to the ControlUIElement object</param>
		protected virtual void OnControlFocus( ref ControlUIElementBase controlElement )
		{
            try
            {
                UIPermission permission = null;

                // The UI permission is asserted only when the control's type has the same public
                // key. Any exception from taking focus is caught, so the press goes on without
                // focus.
                if (DisposableObject.HasSamePublicKey(controlElement.Control.GetType()))
                {
                    permission = new UIPermission(UIPermissionWindow.AllWindows);
                    permission.Assert();
                }

                controlElement.Control.Focus();

                if (null != permission)
                    CodeAccessPermission.RevertAssert();

            }
            catch
            {
            }
		}

		/// <summary>
		/// Returns a boolean indicating whether the button can be clicked
		/// </summary>
		protected internal virtual bool CanClickButton
		{
			get
			{
				// Overrides can refuse clicks on an enabled element. Mouse down, OnClick,
				// PerformClick, the check state setters and the accessible actions all check this.
				return this.Enabled;
			}
		}

		#endregion // OnMouseDown

		#region OnMouseUp

		/// <summary>
		/// Called when the mouse is up
		/// </summary>
		/// <param name="e"></param>
		protected internal override bool OnMouseUp ( System.Windows.Forms.MouseEventArgs e )
		{
			// True unless all MouseDownAndOver bits are still set, that is unless OnMouseDown
			// accepted the press. In that case the press flag is cleared so no click follows.
			bool retVal = ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) != UIElementButtonState.MouseDownAndOver;

			// Only reset the flag within this method. The left button should
			// /always/ be pressed when this method is called so there is 
			// no reason to worry whether the left button is up other than
			// to determine whether we should bail out.
			//
			if ( retVal )
				this.leftButtonDown = false;

			// Runs after retVal is taken, because retVal depends on the flags this clears.
			this.ResetCaptureFlags();

			return retVal;
		}

		/// <summary>
		/// Resets button state related flags.
		/// </summary>
		protected void ResetCaptureFlags ()
		{
			this.ResetButtonState ();
		}

		/// <summary>
		/// Called when mouse capture is aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Unlike mouse up, an aborted capture always forgets the press, so a later OnClick
			// outside design mode goes to base.OnClick.
			this.ResetCaptureFlags();

			this.leftButtonDown = false;
		}

		#endregion // OnMouseUp

		#region FireClickEvent

        /// <summary>
		/// Fires the ElementClick event
        /// </summary>
		public void FireClickEvent()
		{
			// if we have a clickDelegate then invoke it now
			//
			if ( null != this.elementClickDelegate )
			{
                // Handlers receive the control as sender. With no control nothing fires, even when
                // handlers exist.
                Control control = this.Control;
                if (null != control)
                {
                    this.elementClickDelegate( control, new UIElementEventArgs(this) );
                }
			}
		}

		#endregion // FireClickEvent

		#region ButtonState

		/// <summary>
		/// Returns the button style used to draw the element.
		/// </summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.Button;
			}
		}

        /// <summary>
        /// Returns or sets the current state of the element.
        /// </summary>
		/// <seealso cref="Infragistics.Win.UIElementButtonState"/>
		public virtual UIElementButtonState ButtonState
		{
			get 
			{
				// A disabled element reports Inactive without storing it, so its stored flags are
				// not changed.
				if ( this.Enabled )
					return (UIElementButtonState)this.buttonStateValue; 
				
				return (UIElementButtonState)this.buttonStateValue | UIElementButtonState.Inactive; 
			}
			set
			{
				// Compared with the stored value, not with the getter's result. On a disabled
				// element, writing back what the getter returned therefore stores Inactive.
				if ( value != this.buttonStateValue )
				{
					this.buttonStateValue = value;
					if ( !this.IsDrawing)
						this.Invalidate(true);

					this.OnButtonStateChange();	
				}
			}
		}

		/// <summary>
		/// Resets the button state.
		/// </summary>
		protected virtual void ResetButtonState( )
		{
			// Keep track of state and allow for subclasses to do extra stuff
			//

			// Clear down, pressed and capture flags
			this.buttonStateValue &= ~(UIElementButtonState.MouseDown |
									UIElementButtonState.MouseDownAndOver |
									UIElementButtonState.MouseOver);
			
			// MouseOver is cleared and then recomputed right away, so a button released under the
			// pointer stays hot.
			this.VerifyMouseOverButton();
		}

		/// <summary>
		/// verify and update MouseOver state flag
		/// </summary>
		protected void VerifyMouseOverButton()
		{
			ControlUIElementBase controlElement = this.ControlElement;
			Control control = null;
			if ( null != controlElement )
				control = controlElement.Control;

			// Snapshot so the element invalidates and notifies only on a real change. With no
			// control, or one being disposed, the state goes back to Normal, which also drops
			// StateButtonDown and Indeterminate.
			UIElementButtonState oldValue = this.buttonStateValue;

			// clear existing flags
			if ( null == control || control.IsDisposed || control.Disposing )
				this.buttonStateValue = UIElementButtonState.Normal;
			else if ( !control.Visible )
				this.buttonStateValue &= ~(UIElementButtonState.MouseDown |
									UIElementButtonState.MouseDownAndOver |
									UIElementButtonState.MouseOver);
			else if ( !control.Enabled || !this.Enabled )
				this.buttonStateValue &= ~(UIElementButtonState.MouseDown |
									UIElementButtonState.MouseDownAndOver |
									UIElementButtonState.MouseOver);
			else
			{
				// MousePosition is in screen coordinates. It is converted to the control's client
				// space before the hit test.
				Point mousePos = System.Windows.Forms.Control.MousePosition;

				mousePos = control.PointToClient( mousePos );

				if ( this.Contains( mousePos ) )
					this.buttonStateValue |= UIElementButtonState.MouseOver;
				else
					this.buttonStateValue &= ~UIElementButtonState.MouseOver;
			}

			if ( this.buttonStateValue != oldValue )
			{
				this.Invalidate();
				this.OnButtonStateChange();
			}
		}

		/// <summary>
		/// Returns the rectangle inside of the button's border.
		/// </summary>
		public virtual Rectangle RectInsideButtonBorders
		{
			get
			{
				Rectangle rect = DrawUtility.CalculateSmallestButtonClientRect( this.ButtonStyle, this.Rect, this );

				// One pixel per side is reserved for the default-button outline. For example, a
				// 20x10 area becomes 18x8, moved by (1,1).
				if ( this.reserveDefaultOutlineSpace )
					rect.Inflate( -1, -1 );

				return rect;
			}
		}

		#endregion // ButtonState

		#region GetBorderWidths

		/// <summary>
		/// Returns the widths of the borders for the button style of the element.
		/// </summary>
		public override UIElementBorderWidths GetBorderWidths( UIElementBorderStyle style, Border3DSide sides)
		{
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// The style argument is not used. The widths follow ButtonStyle and the current state,
			// so they can change when the button is pressed.
			return DrawUtility.CalculateButtonBorderWidths( buttonStyle, this.ButtonState, sides, this, false );
		}
		#endregion // GetBorderWidths

		#region Miscellaneous Properties and Methods

		/// <summary>
		/// This property controls whether this element
		/// will participate in the Esc=cancel behavior when
		/// another element has the capture
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get	{ return false;	}
		}

		/// <summary>
		/// Called when the mouse is double clicked.
		/// </summary>
		/// <param name="adjustableArea">If true, then this element can be adjusted by
		/// means of clicking on it and dragging it.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// Per the design spec, we treat a double click on
			// a button as a normal click.
			//
			if (!this.leftButtonDown)
				base.OnDoubleClick(adjustableArea);
			else
				this.OnClick();
		}

		#endregion // Miscellaneous Properties and Methods

		#region Miscellaneous Button Style Related Properties

		/// <summary>
		/// Gets a value indicating if the mouse is over this button.
		/// </summary>
		public bool IsMouseOver
		{
			get
			{
				return ( this.buttonStateValue & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;
			}
		}
		/// <summary>
		/// Return true if the button state is MouseDown
		/// </summary>
		public bool IsMouseDown
		{
			get	{ return (this.buttonStateValue & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;	}
		}

		/// <summary>
		/// Return true if the button state is MouseDownAndOver
		/// </summary>
		public bool IsMouseDownAndOver
		{
			get	{ return (this.buttonStateValue & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver;	}
		}

		/// <summary>
		/// Return true if the button state is StateButtonDown
		/// </summary>
		public bool IsStateButtonDown
		{
			get	{ return (this.buttonStateValue & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;	}
		}

        /// <summary>
        /// Determines whether the UIElement is operational (i.e., if it hasn't been disabled).
        /// </summary>
        /// <value>'enabled'=True indicates that this element is operational; 'disabled'=False indicates the opposite.</value>
        /// <remarks>
        /// <para class="body">
        /// Note that visual cues do not indicate that an 'element' is 'disabled' (just as colors,
        /// in these instances, don't indicate that a button (say) has been 'pressed').  For
        /// instance, Buttons may have colors on their surfaces even if they've been set as
        /// 'disabled'.  Consequently, visual cues will have to be provided if one is to
        /// indicate that an element is 'disabled' from operation.
        /// </para> 
        /// </remarks>
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				// Disabling the element while it holds capture ends the capture.
				base.Enabled = value;

				if (!value)
				{
					// Cache the reference to the control element.
					ControlUIElementBase controlElement = this.ControlElement;

					// if we are currently dragging in this element
					// then terminate the drag.
					//
					if ( null != controlElement 
						&& controlElement.ElementWithMouseCapture == this )
						controlElement.TerminateCapture();
				}
			}
		}

		#endregion // Miscellaneous Button Style Related Properties

        #region IsDefaultButton

        /// <summary>
        /// Gets or sets whether this button is the default button, which is activated when an editor that is sitting within this control's container has focus.
        /// </summary>
        public bool IsDefaultButton 
		{
			get
			{
				return this.isDefaultButton;
			}
			set
			{
				this.isDefaultButton = value;
			}
		}

		#endregion // IsDefaultButton

		#region ReserveDefaultButtonArea

        /// <summary>
        /// Gets or sets whether to include a margin to accommodate the editor default button border, to avoid overlapping when display is done in a cell.
        /// </summary>
        /// <seealso cref="Infragistics.Win.ButtonUIElementBase.IsDefaultButton"/>
		public bool ReserveDefaultButtonArea 
		{
			get
			{
				return this.reserveDefaultOutlineSpace;
			}
			set
			{
				this.reserveDefaultOutlineSpace = value;
			}
		}

		#endregion // ReserveDefaultButtonArea

		#region ImageRegion

        /// <summary>
        /// Gets or sets an alpha blended image used as background for this element.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Performs alpha blending and associates Image and ColorRegion arrays for defining a region.
        /// </para>
        /// </remarks>
		public ImageRegion ImageRegion 
		{
			get
			{
				return this.imageRegion;
			}
			set
			{
				if ( this.imageRegion == value )
					return;

				this.imageRegion = value;

				bool drawing = this.IsDrawing;

				// The flag is off while drawing, so an assignment made during paint does not start
				// another invalidation.
				this.DirtyChildElements( !drawing );
			}
		}

		#endregion // ImageRegion

		#region Region

		/// <summary>
		/// Returns or sets a clipregion of this element.
		/// </summary>
		public override Region Region 
		{
			get
			{
				Region regionToReturn = null;

				if ( this.ImageRegion != null && this.ImageRegion.Region != null )
				{
					// Cloned so that translating and clipping leave the image region's own region
					// unchanged.
					regionToReturn = this.ImageRegion.Region.Clone();
		
					Rectangle rcUIElement = this.Rect;

					//To compensate for the difference between the origins of the two rectangles.
					regionToReturn.Translate( rcUIElement.X, rcUIElement.Y );
					// Region coordinates are relative to the element's corner. With Rect at
					// (10,5), region point (0,0) lands at (10,5), and the result is then clipped
					// to Rect.
					regionToReturn.Intersect( rcUIElement );
				}
				else
					regionToReturn = base.Region;

				return regionToReturn;
			}
		}

		#endregion // Region

		#region Contains (Overridden)

		/// <summary>
		/// Returns true if the item encloses the specified point.
		/// </summary>
		/// <param name="point">Point in question.</param>
		/// <param name="ignoreClipping">If true, the clipping regions of all parent elements are going to be ignored.</param>
		/// <returns>Returns true if the item contains the point in question.</returns>
		public override bool Contains(Point point, bool ignoreClipping)
		{
			//Check the rect first since it is faster than the regions.
			//
			bool rectValue = base.Contains(point, ignoreClipping);
			if ( !rectValue )
				return false;

			if ( this.ImageRegion == null || this.ImageRegion.Region == null )
				return rectValue;

			Rectangle rcUIElement = this.Rect;

			//Calculates the offset.
			point.Offset( -rcUIElement.X, -rcUIElement.Y );

			// Uses the same mapping in reverse: point (12,7) on an element at (10,5) is tested at
			// (2,2) in the region.
			return this.ImageRegion.Region.IsVisible ( point );
		}

		#endregion // Contains (Overridden)

		#region ClipSelf

		protected override bool ClipSelf
		{
			get 
			{
				// Clipping is on whenever an image region is assigned, even one without a Region.
				return ( this.ImageRegion != null ) || base.ClipSelf;
			}
		}

		#endregion // ClipSelf

		#region ButtonElementAccessibleObject Class

		/// <summary>
		/// Built-in UIElement accessible object.
		/// </summary>
		public class ButtonElementAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Creates a new instance of UIElementAccessibleObject.
			/// </summary>
			/// <param name="element">The element to create the accessible object for.</param>
			/// <param name="defaultName">The default name for the element.</param>
			/// <param name="defaultDescription">The default description for the element.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element, string defaultName, string defaultDescription )
				: base( element, defaultName, null )
			{

			}

			/// <summary>
			/// Creates a new instance of UIElementAccessibleObject.
			/// </summary>
			/// <param name="element">The element to create the accessible object for.</param>
			/// <param name="defaultName">The default name for the element.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element, string defaultName )
				: this( element, defaultName, null )
			{

			}

			/// <summary>
			/// Creates a new instance of UIElementAccessibleObject.
			/// </summary>
			/// <param name="element">The element to create the accessible object for.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element )
				: this( element, null, null )
			{

			}


			/// <summary>
			/// Gets the AccessibleRole value.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					if ( ((ButtonUIElementBase)this.UIElement).ButtonType == UIElementButtonType.Toggle )
						return AccessibleRole.CheckButton;
					
					return AccessibleRole.PushButton;
				}
			}

			/// <summary>
			/// Gets the AccessibleStates value.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates retValue = base.State;

					ButtonUIElementBase element = this.UIElement as ButtonUIElementBase;

					if ( element.ButtonType == UIElementButtonType.Toggle )
					{
						if ( element.CheckState == CheckState.Indeterminate )
							retValue |= AccessibleStates.Indeterminate;
						else if ( element.CheckState == CheckState.Checked )
							retValue |= AccessibleStates.Checked;
					}

					if ( element.IsMouseDownAndOver )
						retValue |= AccessibleStates.Pressed;
					else if ( element.IsMouseOver )
						retValue |= AccessibleStates.HotTracked;
					
					return retValue;
				}
			}

			/// <summary>
			/// Gets the description of the default action of the element.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					ButtonUIElementBase element = this.UIElement as ButtonUIElementBase;

					if ( !element.CanClickButton )
						return null;
					
					if ( element.ButtonType == UIElementButtonType.Toggle )
					{
						// Describes the state the action would produce, not the current one.
						CheckState nextState = element.NextCheckState;

						switch ( nextState )
						{
							case CheckState.Unchecked:
								return SR.GetString("AccessibleActionUncheck");
							case CheckState.Indeterminate:
								return SR.GetString("AccessibleActionSetIndeterminate");
							default:
								return SR.GetString("AccessibleActionCheck");
						}
					}

					return SR.GetString("AccessibleActionPush");
				}
			}

			/// <summary>
			/// Performs the DefaultAction for the element.
			/// </summary>
			public override void DoDefaultAction( )
			{
				ButtonUIElementBase element = this.UIElement as ButtonUIElementBase;

				if ( element == null )
					return;

				// PerformClick checks CanClickButton and takes the toggle or push path itself.
				element.PerformClick();
			}

			/// <summary>
			/// Gets a value indicating whether the default action can be performed at this time.
			/// </summary>
			protected override bool CanPerformDefaultAction
			{
				get
				{
					ButtonUIElementBase element = this.UIElement as ButtonUIElementBase;

					if ( !element.CanClickButton )
						return false;

					return base.CanPerformDefaultAction;
				}
			}
		}

		#endregion // ButtonElementAccessibleObject Class
	}
}
