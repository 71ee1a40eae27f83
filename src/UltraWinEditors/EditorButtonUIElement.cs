using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Shared;
using Microsoft.Win32;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// UIElement which represents an editor's button(s).
	/// </summary>
	public class EditorButtonUIElement : ScrollButtonUIElement,
		IButtonDrawStateSource
	{
        #region Member Variables

		/// <summary>
		/// Always cleared from the requested flags at the end of InitAppearance, so nothing after
		/// it resolves these properties for this element.
		/// </summary>
		private const AppearancePropFlags PaintAppearanceFlags = (AppearancePropFlags)0x3E00008;

		private ImageAndTextUIElementEx			imageAndTextElement = null;
        private CheckIndicatorUIElement         checkElement = null;        

		// Added support for option buttons.
		//
		private OptionButtonIndicatorUIElement	optionElement = null;

		EditorButton                            button;

		#endregion Member Variables

		/// <summary>
        /// Creates a new <see cref="EditorButtonUIElement"/>.
        /// </summary>
		/// <param name="parent">The parent element.</param>
		public EditorButtonUIElement(UIElement parent) : base(parent, ScrollButton.Down, 100, 250)
		{
		}

		/// <summary>
		/// The button whose apperance it displays.
		/// </summary>
        public EditorButton Button
        {
            get
            {
                return button;
            }
            set
            {
                // Setting the same button again returns early, so the handler is never subscribed
                // twice. The old button is unsubscribed so its changes stop dirtying this element.
                if (value == this.button)
                    return;

                if (this.button != null)
                    this.button.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnButtonPropChanged);

                this.button = value;

				// PrimaryContext follows the button, including when it is set to null.
				this.PrimaryContext = this.button;
                
                if (this.button != null)
                    this.button.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
            }
        }

		private EditorButton ButtonResolved
		{
			get
			{
				return this.button;
			}
		}

		internal ImageAndTextUIElementEx ImageAndTextElement
        {
            get
			{
				if ( null == this.imageAndTextElement )
					this.imageAndTextElement = new ImageAndTextUIElementEx( this );

				return this.imageAndTextElement;
			}
        }

        internal CheckIndicatorUIElement CheckElement
        {
            get
            {
                if (null == this.checkElement)
                    this.checkElement = new CheckIndicatorUIElement(this, this);

                return this.checkElement;
            }
        }        

		// Added support for option buttons.
		//
		internal OptionButtonIndicatorUIElement OptionElement
		{
            get
            {
				if ( null == this.optionElement )
					this.optionElement = new OptionButtonIndicatorUIElement( this, this );

				return this.optionElement;
			}
		}

		// If the nearest EmbeddableUIElementBase ancestor is the element type its editor
		// creates, take that one. Otherwise search up the ancestors and take the highest
		// EmbeddableUIElementBase.
		//
		private EmbeddableUIElementBase HighestEditorElement
		{
			get
			{
				EmbeddableUIElementBase editorElement =
					this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				// Any other element type means this editor is nested inside another editor's
				// element, so the search climbs further.
				if ( null != editorElement && null != editorElement.Editor &&
					editorElement.Editor.GetEmbeddableElementType( ) == editorElement.GetType( ) )
					return editorElement;

				// Each pass searches above the current element's parent, so the loop ends at the
				// outermost EmbeddableUIElementBase. It yields null when the element has no such
				// ancestor.
				while ( null != editorElement && null != editorElement.Parent )
				{
					EmbeddableUIElementBase ancestorEditorElement =
						editorElement.Parent.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

					if ( null != ancestorEditorElement )
						editorElement = ancestorEditorElement;
					else
						break;
				}

				return editorElement;
			}
		}

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				// Use the highest editor element's display style.
				//
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;
				if ( null == editorElement )
					return EmbeddableElementDisplayStyle.Standard;
				return editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );
			}
		}

		internal bool ShouldDrawActiveBorders
		{
			get
			{
				return Utilities.DrawAsActive( this.HighestEditorElement );
			}
		}

		/// <summary>
		/// Called when a property of the button has changed.
		/// </summary>
		protected virtual void OnButtonPropChanged( PropChangeInfo propChangeInfo )
		{
			// Dirty the elements, otherwise we can end up getting a NullReferenceException
			// in GetAppearance because the StateEditorButton may have a checkbox which is
			// part of a combobox, which has already had Dispose called.
			if ( this.childElementsCollectionDirty == false )
			{
				// Only the first change marks this element and its parent dirty. Further changes
				// find the flag already set and do not notify the parent again.
				this.childElementsCollectionDirty = true;

				if ( this.Parent != null )
					this.Parent.DirtyChildElements( true );
			}
		}

		#region Implementation of IButtonDrawStateSource

		ButtonState IButtonDrawStateSource.ButtonDrawState
		{
			get
			{
				// We can't perform the logic from the base here. b/c we had been depending on the 
				// logic provided by the check state and button state being shared between the scroll 
				// button and the button emulator but the state editor button needs to be able to go
				// mouseup / pushed state which wouldn't be possible with a bool depth button.
				//
				ButtonState state = System.Windows.Forms.ButtonState.Normal;
                    
				// These flags combine. Indeterminate is drawn as Checked as well.
				if ( IsMouseDownAndOver )
					state |= System.Windows.Forms.ButtonState.Pushed;

				switch ( this.CheckState )
				{
					case CheckState.Checked:
					case CheckState.Indeterminate:
						state |= System.Windows.Forms.ButtonState.Checked;
						break;
				}

				if ( false == Enabled )
					state |= System.Windows.Forms.ButtonState.Inactive; 

				ControlUIElementBase drawParams = this.ControlElement;
				if ( drawParams != null && drawParams.UltraControl.IsFlatMode )
					state |= System.Windows.Forms.ButtonState.Flat;

				return state;
			}
		}

		CheckState IButtonDrawStateSource.CheckState { get { return this.CheckState; } }

		UIElementButtonState IButtonDrawStateSource.ElementButtonState { get { return this.ButtonState; } }
		#endregion //Implementation of IButtonDrawStateSource

		/// <summary>
		/// Fires the button's Click event.
		/// </summary>
		/// <returns>Returns true if the event has been fired. For example, if button was null, then it wouldn't fire the event.</returns>
		protected override bool ButtonClick()
		{
			// No button means no Click event and a false result.
			if ( null == this.Button )
				return false;
			
			EmbeddableUIElementBase editorElement = this.HighestEditorElement;
			// The event's owner and context come from the outermost editor element, and are null
			// when there is none.
			this.Button.InvokeClick( new EditorButtonEventArgs( this.Button, 
				null == editorElement ? null : editorElement.Owner, 
				null == editorElement ? null : editorElement.OwnerContext ) );

			return true;
		}

		/// <summary>
		/// Returns true if button should emulate highlightable style.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Returns the framework defined button style.
        /// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// Use the highest editor element's context as well as the display style.
				//
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;

				EmbeddableElementDisplayStyle displayStyle;
                
				if (editorElement != null)
				{
					displayStyle = editorElement.Owner.GetDisplayStyle(editorElement.OwnerContext);

					// A non-standard display style forces borderless even when the button sets its
					// own style.
					if (displayStyle != EmbeddableElementDisplayStyle.Standard)
						return UIElementButtonStyle.Borderless;
				}

				// An explicit button style is used only in the standard display style. Default
				// falls through to the state-button check, then the owner, then the base.
				EditorButton button = this.ButtonResolved;
            
				// Only derive from owner for the default style.
				if ( button != null && button.ButtonStyle != UIElementButtonStyle.Default )
					return button.ButtonStyle;

				if (button is StateEditorButton && !((StateEditorButton)button).IsStateButtonStyle)
					return UIElementButtonStyle.Borderless;

				if (editorElement != null)
				{
					UIElementButtonStyle style = UIElementButtonStyle.Button3D;

					// If the owner reports no style, the base style is used.
					if ( editorElement.Owner.GetButtonStyle(editorElement.OwnerContext, out style) )
						return style;
				}

				return base.ButtonStyle;              
			}			
		}		

        /// <summary>
        /// Called when the CheckState of the element has been changed.
        /// </summary>
        /// <remarks>
        /// <p class="body">In addition to all other actions in base class, it fires the EditorButton.InitializeCheckState event as appropriate.</p>
        /// </remarks>
        protected override void OnCheckStateChange()
        {
            StateEditorButton sEditorButton = this.Button as StateEditorButton;
            if (null != sEditorButton)
            {
                // Initialize the state before we fire the InitCheckState event.
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;
				// The button's stored state is updated before InitializeCheckState and before the
				// base call, so both see the new state.
				sEditorButton.InitCheckState(CheckState, editorElement );
				InitializeCheckState(sEditorButton.CheckState);
            }

            base.OnCheckStateChange();
        }

		/// <summary>
		/// Draws the theme.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{						
			// Use the highest editor element's display style.
            //
			if ( EmbeddableElementDisplayStyle.Standard != this.DisplayStyle )
				return false;
			
			EditorButton button = this.ButtonResolved;
		
			if (button == null)
				return false;
			
			// The combo drop-down look is used only for a drop-down button with neither text nor
			// image.
			if (button is DropDownEditorButtonBase && !button.HasText && !button.HasImage)
			{	// In office they do something different for the combo drop down button
				// instead of drawing a pushbutton for the combo drop down button, they
				// actually draw the pushbutton as a combo drop down button
				return XPThemes.ComboBox.DrawComboButton(ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState);

			}
			else if (button is StateEditorButton && !((StateEditorButton)button).IsStateButtonStyle)
			{
				// State buttons drawn with an indicator are never themed.
				return false;
			}

			return XPThemes.Button.DrawPushButton(ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, false);
		}

		// Overrode DrawBorders in order to use the HighestEditorElement.
		//
		/// <summary>
		/// Draws borders for the border style.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams to pass to border drawing function</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			bool isButtonLeft = false;
			EditorButton button = this.Button;

			if ( button != null && button.Editor is EmbeddableEditorButtonBase )
			{
				EmbeddableEditorButtonBase editor = (EmbeddableEditorButtonBase)button.Editor;

				// A button counts as left only if it is in the editor's ButtonsLeft collection.
				if ( editor.HasButtonsLeft && editor.ButtonsLeft.Contains( button ) )
					isButtonLeft = true;
			}

			Utilities.DrawButtonBorders( ref drawParams, this.HighestEditorElement, isButtonLeft );
		}

		/// <summary>
		/// Draws the button's foreground (border etc...)
		/// </summary>
		/// <param name="drawParams">Passed in to be used before passing into the DrawBorders function</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if (this.ButtonResolved is DropDownEditorButtonBase)
			{
				// With no image and no text, the base draws the whole face. Otherwise the arrow
				// goes in the strip PositionChildElements reserved.
				if (!this.ButtonResolved.HasImage && !this.ButtonResolved.HasText)
				{
					base.DrawForeground(ref drawParams);
					return;
				}

				// draw the arrow in the lower right corner and position it based on the 
				// size of the area
				Rectangle clientArea = this.RectInsideButtonBorders;
				// Puts a 10 by 10 arrow in the right 10 pixels, centred vertically. For example, a
				// client area of 0,0,40,20 gives an arrow at 30,5, spanning 5 to 15.
				Rectangle arrowRect   = new Rectangle(clientArea.Right - 10, clientArea.Bottom - (clientArea.Height/2 + 5), 10, 10);
				drawParams.DrawArrowIndicator(ScrollButton.Down, arrowRect, this.ButtonState);
			}
		}

		/// <summary>
		/// Draws the back color.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// State buttons drawn with an indicator get no back color.
			if (this.ButtonResolved is StateEditorButton && !((StateEditorButton)this.ButtonResolved).IsStateButtonStyle)
				return;

			base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Called to get the appearance used to draw the element.
		/// </summary>
		/// <param name="appearance">AppearanceData struct that should be initialized and resolved to the desired values.</param>
		/// <param name="requestedPropFlags">The property flags requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// The finally block makes the alignment defaults apply on every path, including the
			// early return.
			try
			{
				// Pass the button state to resolve the appearance propeties. 
				//			
				if ( null != this.ButtonResolved )
					this.ButtonResolved.ResolveAppearance(this.ButtonState,ref appearance, ref requestedPropFlags);

				// Use the highest editor element.
				//
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;
				if ( null == editorElement )
				{
					base.InitAppearance( ref appearance, ref requestedPropFlags );
					return;
				}

				EmbeddableElementDisplayStyle displayStyle = 
					editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

				switch ( displayStyle )
				{
					case EmbeddableElementDisplayStyle.Office2003:
                        // If it's not a normal button but a StateButton without 
                        // IsStateButtonStyle set to true, we need to draw the flat
                        // no borders style. Fall through in that case.
                        // 
                        if (this.ButtonResolved is StateEditorButton && 
                            !((StateEditorButton)this.ButtonResolved).IsStateButtonStyle)
                            goto default;

						// Office2k3 style.
						// 
						appearance.BackGradientStyle = GradientStyle.Vertical;
						// Clearing a requested flag marks that property as resolved here, so later
						// resolution does not override it.
						requestedPropFlags &= ~ AppearancePropFlags.BackGradientStyle;

						bool isDown = this.IsStateButtonDown || this.IsMouseDownAndOver;

						// A dropped-down drop-down button is painted as pressed even when the
						// mouse is not down on it.
						if ( ! isDown && this.Button is DropDownEditorButtonBase &&
							((DropDownEditorButtonBase)this.Button).IsDroppedDown )
							isDown = true;

						if ( Utilities.DrawAsActive( editorElement ) )
						{
							if ( ! isDown )
							{
								appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
								appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
							}
							else
							{
								appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
								appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
							}

							requestedPropFlags &= ~ AppearancePropFlags.BackColor2;
							requestedPropFlags &= ~ AppearancePropFlags.BackColor;
						}
						else
						{
							appearance.BackColor = Office2003Colors.ToolbarGradientLight;
							appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;                        


							requestedPropFlags &= ~AppearancePropFlags.BackColor;
							requestedPropFlags &= ~ AppearancePropFlags.BackColor2;

						}
						
						break;
					case EmbeddableElementDisplayStyle.OfficeXP:

                        // If it's not a normal button but a StateButton without 
                        // IsStateButtonStyle set to true, we need to draw the flat
                        // no borders style. Fall through in that case.
                        // 
                        if (this.ButtonResolved is StateEditorButton && 
                            !((StateEditorButton)this.ButtonResolved).IsStateButtonStyle)
                            goto default;

						appearance.BackGradientStyle = GradientStyle.None;
						requestedPropFlags &= ~ AppearancePropFlags.BackGradientStyle;

						bool isDown2 = this.IsStateButtonDown || this.IsMouseDownAndOver;

						if ( ! isDown2 && this.Button is DropDownEditorButtonBase &&
							((DropDownEditorButtonBase)this.Button).IsDroppedDown )
							isDown2 = true;

						if ( Utilities.DrawAsActive( editorElement ) )
						{
							if ( ! isDown2 )
							{
								appearance.BackColor = XPItemColor.HighlightMouseOver;
							}
							else
							{
								appearance.BackColor = XPItemColor.HighlightMouseDown;
							}

							requestedPropFlags &= ~AppearancePropFlags.BackColor;

							// The highlight text color is used only when the button is pressed,
							// themes are off, and the control is an UltraControlBase without theme
							// support.
							if ( isDown2 && ! XPThemes.IsThemeActive )
							{
								UltraControlBase ctl = this.Control as UltraControlBase;
								if ( null != ctl && ! ctl.SupportThemes )
								{
									appearance.ForeColor = SystemColors.HighlightText;
									requestedPropFlags &= ~AppearancePropFlags.ForeColor;
								}
							}
						}

						// Fills BackColor and ForeColor with system control colors only if they
						// are still unset and still requested.
						if ( ! appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackColor ) &&
							0 != ( requestedPropFlags & Infragistics.Win.AppearancePropFlags.BackColor ) )
						{
							appearance.BackColor = SystemColors.Control;
							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( ! appearance.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.ForeColor ) &&
							0 != ( requestedPropFlags & Infragistics.Win.AppearancePropFlags.ForeColor ) )
						{
							appearance.ForeColor = SystemColors.ControlText;
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}
						break;
					// Handles the standard style and state buttons drawn with an indicator in
					// either Office style.
					default:
					{
						// Use the highest editor element and its context instead of this
						// element's (since editor button element is in a different context).
						//
						editorElement.Owner.ResolveAppearance( editorElement.OwnerContext, ref appearance, ref requestedPropFlags, 
							EmbeddableEditorArea.Button, editorElement.IsHotTracking );

						base.InitAppearance( ref appearance, ref requestedPropFlags );
						break;
					}
				}
			}
			finally 
			{
				// make the alignment transparent. That way the default alignment will
				// be specific to this element.
				//
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) && 0 != (requestedPropFlags & AppearancePropFlags.TextHAlign))
				{
					// Unset, still-requested alignments default to left horizontally and middle
					// vertically.
					appearance.TextHAlign = HAlign.Left;
					requestedPropFlags &= ~AppearancePropFlags.TextHAlign;
				}
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) && 0 != (requestedPropFlags & AppearancePropFlags.TextVAlign))
				{
					appearance.TextVAlign = VAlign.Middle;
					requestedPropFlags &= ~AppearancePropFlags.TextVAlign;
				}

				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) && 0 != (requestedPropFlags & AppearancePropFlags.ImageHAlign))
				{
					appearance.ImageHAlign = HAlign.Left;
					requestedPropFlags &= ~AppearancePropFlags.ImageHAlign;
				}
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) && 0 != (requestedPropFlags & AppearancePropFlags.ImageVAlign))
				{
					appearance.ImageVAlign = VAlign.Middle;
					requestedPropFlags &= ~AppearancePropFlags.ImageVAlign;
				}

				// The PaintAppearanceFlags mask is removed from the requested flags whichever
				// branch ran. Because this is in the finally block, it also happens after the
				// early return for a missing editor element.
				requestedPropFlags &= ~PaintAppearanceFlags;
			}
		}

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The children are rebuilt on every layout. Without a button the element has no
			// children.
			this.ChildElements.Clear( );

			EditorButton button = this.ButtonResolved;
			
			if ( null == button )
				return;

			// the Rect represents the button area only
			Rectangle clientRect = this.RectInsideButtonBorders;

			Rectangle imageRect = clientRect;
			if ( imageRect.Width <= 0 || imageRect.Height <= 0 )
				return;

			bool hasText	= button.HasText;
			bool hasImage	= button.HasImage;

			// we have to leave space for the arrow
			if (this.ButtonResolved is DropDownEditorButtonBase)
			{
				// Only shrink the space available for the image and text if there
				// is image or text.
				//
				if ( hasImage || hasText )
					imageRect.Width -= 10;
			}

			// Ten pixels are reserved for the arrow that DrawForeground paints, but only when
			// there is text or an image. Nothing is positioned if no width remains after that.
			if ( imageRect.Width <= 0 )
				return;

			// Use the highest editor element and its context instead of this element's
			// (since editor button element is in a different context).
			//
			EmbeddableUIElementBase editorElement = this.HighestEditorElement;

			// Draw the check-box or option indicator if it's a state-button.
			//
			if ( this.ButtonResolved is StateEditorButton )
			{
				StateEditorButton sbutton = this.ButtonResolved as StateEditorButton;

				// The indicator is only displayed when the button is not drawn
				// in the state button style.
				//
				if ( !sbutton.IsStateButtonStyle )
				{
					// The indicator is 13 by 13, inset 1 pixel and centred vertically. It is also
					// centred horizontally when there is no text or image, since then nothing
					// follows it.
					int indicatorSize = 13;
					Rectangle checkRect = new Rectangle(imageRect.X + 1, imageRect.Y, indicatorSize, indicatorSize);

					DrawUtility.AdjustVAlign(VAlign.Middle, ref checkRect, imageRect);

					if ( ! hasText && ! hasImage )
						DrawUtility.AdjustHAlign(HAlign.Center, ref checkRect, imageRect);

					UIElement indicatorElement;

					if ( sbutton.IsRadioButtonStyle )
					{
						indicatorElement = this.OptionElement;
					}
					else
					{
						indicatorElement = this.CheckElement;
					}

					indicatorElement.Rect = checkRect;

					CheckState checkStateForInit = sbutton.CheckState;
					if ( null != editorElement )
					{					
						InitializeCheckStateEventArgs initCheckStateArgs =
							new InitializeCheckStateEventArgs( sbutton, 
							editorElement.Owner, editorElement.OwnerContext, checkStateForInit );
                    
						// The InitializeCheckState handler may change the state, and its value is
						// the one applied. Without an editor element the button's own state is
						// used unchanged.
						sbutton.InvokeInitializeCheckState( initCheckStateArgs );
						checkStateForInit = initCheckStateArgs.CheckState;
					}

					InitializeCheckState( checkStateForInit );

					this.ChildElements.Add(indicatorElement);

					// Reduce the image rect by the width of the rect piece occupied by the check mark piece.
					//
					int widthUsed = checkRect.Right - checkRect.Left;
					// The image and text area moves right by the indicator's width of 13. For
					// example, an area at X 0 with width 60 becomes X 13 with width 47.
					imageRect.Width -= widthUsed;
					imageRect.X += widthUsed;
				}
			}

			if ( ! hasText && ! hasImage )
				return;

			ImageAndTextUIElementEx imageAndText = this.ImageAndTextElement;
			imageAndText.Text = button.Text;

			if (button is AutoRepeatEditorButton)
			{
				// Copied on every layout, so new Interval or InitialDelay values take effect the
				// next time children are positioned.
				this.AutoRepeatDelay = ((AutoRepeatEditorButton)button).Interval;
				this.InitialAutoRepeatDelay = ((AutoRepeatEditorButton)button).InitialDelay;
			}

			// make sure the hotkey isn't parsed
			imageAndText.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

			imageAndText.WrapText = false;

			imageAndText.MultiLine = false;
			imageAndText.UseTextPlacement = false;


			// Set the size of the image area before retreiving the appearance so that
			// it's affected by the size of the image area and we get properly scalled
			// image.
			//
			if ( null != editorElement )
			{
				// The fallback is a square of the client area's shorter side. For example, a
				// client area of 20 by 16 scales images to 16 by 16.
				int dim = Math.Min( clientRect.Width, clientRect.Height );
				Size dSize =  new Size( dim, dim );
                if (editorElement.Owner.GetSizeOfImages(editorElement.OwnerContext, out dSize)) 
                {
                    imageAndText.ScaledImageSize = dSize;
                }
                else 
                {
                     imageAndText.ScaledImageSize = new Size(dim, dim);
                }
			}

			// Set the scalethis to size nicely proportionately since office draws
			// such a way and it looks a lot nicer.
			//
			imageAndText.ScaleImage = ScaleImage.OnlyWhenNeeded;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance( ref appData, ref flags );

			// Clear the image colormaps so that the image does get colored appropriately.
			imageAndText.ImageElement.ColorMaps = null;

			// Get the transparent color from the editor element.
			//
			if ( null != editorElement )
			{
				Color clr = editorElement.Owner.GetImageTransparentColor( editorElement.OwnerContext );
				// A color is mapped to transparent only when the owner reports a real one.
				// ColorMaps was reset just above, so a previous mapping does not persist.
				if ( clr != Color.Transparent )
				{
					ColorMap[] cms = new ColorMap[1];
					cms[0] = new ColorMap( );
					cms[0].NewColor = Color.Transparent;
					cms[0].OldColor = clr;
					imageAndText.ImageElement.ColorMaps = cms;
				}
			}

			// Copy the proper alignment from the appearance as the default is not to ignore it.
			//
			imageAndText.ImageHAlign = appData.ImageHAlign;
			imageAndText.ImageVAlign = appData.ImageVAlign;
			imageAndText.TextHAlign = appData.TextHAlign;
			imageAndText.TextVAlign = appData.TextVAlign;

			if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				// Retrieve the image from the owner if the control is present.
				//
				ImageList imgList = null == editorElement ? null : editorElement.Owner.GetImageList ( editorElement.OwnerContext );
					
				imageAndText.Image = appData.GetImage( imgList );
			}
			else
			{
				// Cleared when no image is set, so an image from an earlier layout is not kept.
				imageAndText.Image = null;
			}

			imageAndText.Rect = imageRect;

			this.ChildElements.Add(imageAndText);
		}

        // UIElement overrides
		/// <summary>
        /// Called when the left mouse button is pressed.
        /// </summary>
		/// <param name="e">The event arguments</param>
		/// <param name="adjustableArea">Indicates that mouse has been clicked on the split or window frame adjust area.</param>
		/// <param name="captureMouseForElement">Set this argument to the element to capture mouse for.</param>
		/// <returns>Returns a value indicating whether to capture mouse for captureMouseForElement element.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool ret = false;

			EmbeddableUIElementBase editorUIElement = this.HighestEditorElement;
				

			if ( editorUIElement != null)
			{
				// The mouse-down event is raised before the Enabled check, so disabled buttons
				// still raise it.
				ret = editorUIElement.RaiseMouseDownEvent(this, e, true);

				if (!this.Enabled)
					return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

				if ( e.Button == MouseButtons.Left )
				{
					EmbeddableEditorBase editor = editorUIElement.Editor;

					// if the editor isn't in edit mode or this element is
					// not the one being edited then see if we 
					// should enter edit mode
					//
					bool callEnterEditMode = editor.IsInEditMode && editorUIElement == editor.ElementBeingEdited ? false : true;

					// if allowed, initiate an enter edit mode
					//
					if ( callEnterEditMode && editorUIElement.Owner.EnterEditModeOnClick(editorUIElement.OwnerContext) )
					{
						// EnterEditMode may fail. The check below returns without acting on the
						// click in that case.
						editor.EnterEditMode( editorUIElement );
						// if we failed to enter edit mode get out
						if ( editor.IsInEditMode == false )
							return ret;
					}

					// make sure we are now in edit mode
					//
					if ( editor.IsInEditMode && editorUIElement == editor.ElementBeingEdited )
					{
						if (this.Button is DropDownEditorButtonBase)
						{	
							DropDownEditorButtonBase ddButton = this.Button as DropDownEditorButtonBase;

							// A click toggles the drop-down and returns true without calling the
							// base.
							if (ddButton.IsDroppedDown)
								ddButton.CloseUp();
							else
								ddButton.DropDown();

							return true;
						}
                    
						return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					}

					// if we get here either the element did not allow us to enter edit mode
					// on Click or the editor just isn't in a position to honor the edit
					// request at this time.  In either case we should not pass it on
					// to the embedded element since that requires the editor be in edit
					// mode
					//
					return ret;
				}
				// Mouse buttons other than left only raise the event; the base is not called.
				return ret;
			} // end - if (editorElement != null )

			// Without an editor element, only the base handling runs.
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Called when the left mouse button is up.
		/// </summary>
		/// <param name="e">The event arguments</param>
		/// <returns>True if the mouse up event resulted in the button being fired.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				EmbeddableUIElementBase editorUIElement = this.HighestEditorElement;
                
				if ( editorUIElement != null )
				{
					// The event is raised only for the left button, and the base runs on both
					// paths.
					editorUIElement.RaiseMouseUpEvent(this, e, true);
					return base.OnMouseUp(e);
				}
			}

			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Called when the left mouse button was double clicked.
		/// </summary>
		/// <param name="adjustableArea">Indicates that mouse has been clicked on the split or window frame adjust area.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			EmbeddableUIElementBase editorUIElement = this.HighestEditorElement;
            // The double-click event is raised on the editor element before the base handling.
            if ( editorUIElement != null )
                editorUIElement.RaiseDoubleClickEvent( this, true );

			base.OnDoubleClick( adjustableArea );
		}
	}
}
