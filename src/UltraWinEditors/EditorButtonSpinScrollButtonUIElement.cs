using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinEditors
{
	
	
	/// <summary>
	/// Spin arrow shown inside an editor button. Mouse events are forwarded to the outermost
	/// embeddable editor element, and colours and borders follow that element's owner display
	/// style.
	/// </summary>
	public class EditorButtonSpinScrollButtonUIElement : SpinScrollButtonUIElement
	{
		#region Constructors

		// Need to be able to indicate the button type
		//
		public EditorButtonSpinScrollButtonUIElement( EditorButtonSpinButtonUIElement parent, System.Windows.Forms.ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType )
			: base( parent, direction, autoRepeatDelay, initialDelay, buttonType )
		{
		}

		public EditorButtonSpinScrollButtonUIElement( EditorButtonSpinButtonUIElement parent, System.Windows.Forms.ScrollButton direction, int autoRepeatDelay, int initialDelay )
			: base( parent, direction, autoRepeatDelay, initialDelay )
		{
		}
		#endregion Constructors

		#region Methods

		#region OnMouseDown

		/// <summary>
		/// Order matters: the editor element's MouseDown is raised first, even for a disabled
		/// arrow. A left click outside edit mode may first enter edit mode. Base handling runs only
		/// when disabled, when there is no editor element, or when this editor is editing this very
		/// element.
		/// </summary>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{		
		    bool raiseResult = false;

			// With no editor element above this arrow, it behaves like a plain spin scroll button.
			EmbeddableUIElementBase eub = this.HighestEditorElement;

			if ( eub != null )
			{
				// Raised before the Enabled check, so listeners see the press even when the arrow
				// is disabled.
				raiseResult = eub.RaiseMouseDownEvent(this, e, true);

				// If we are not enabled let the base class handle the mouse down
				// 
				if (!this.Enabled)
					return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

				if ( MouseButtons.Left == e.Button )
				{
					EmbeddableEditorBase editor = eub.Editor;

					// If we are not in edit mode. 
					//
					bool isInEditMode = editor.IsInEditMode && eub == editor.ElementBeingEdited;
					// Edit mode must belong to this element. The editor being in edit mode on
					// another element counts as not editing.
					if ( !isInEditMode )
					{
						// Ask the owner whether a click should put the editor into edit mode
						//
						if (eub.Owner.EnterEditModeOnClick(eub.OwnerContext))
						{
							// put the editor in the edit mode now
							editor.EnterEditMode(eub);

							// EnterEditMode can leave the editor out of edit mode. The press then
							// stops here and the arrow does nothing.
							if (!editor.IsInEditMode)
								return raiseResult;
						}
					}

					// Re-tested because EnterEditMode may just have changed the state, or the
					// owner may have declined to enter edit mode at all.
					bool editModeCheck = editor.IsInEditMode && eub == editor.ElementBeingEdited;
					if (editModeCheck)
						return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
				}

				// Non-left buttons, and left clicks while not editing this element, end here
				// without base handling.
				return raiseResult;
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown

		#region OnMouseUp

		/// <summary>
		/// Only presses that include the left button are forwarded to the editor element. The base
		/// class always sees the mouse up.
		/// </summary>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e){
		
			// If the left mouse button is involved, raise the mouse up event on the 
			// highest element that the editor owns.
			//
			if ( (e.Button & MouseButtons.Left) == MouseButtons.Left )
			{
				EmbeddableUIElementBase highestEditorElement = this.HighestEditorElement;
				if ( highestEditorElement != null )
					highestEditorElement.RaiseMouseUpEvent( this, e, true );
			}

			return base.OnMouseUp( e );
		}

		#endregion OnMouseUp

		#region OnDoubleClick

		/// <summary>
		/// The editor element hears the double click before the base class handles it.
		/// </summary>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// Raise the double click event on the highest element that the editor owns.
			//
			EmbeddableUIElementBase highestEditorElement = this.HighestEditorElement;
			if ( null != highestEditorElement )
				highestEditorElement.RaiseDoubleClickEvent( this, true );

			base.OnDoubleClick( adjustableArea );
		}
		#endregion OnDoubleClick

		#region HighestEditorElement
		/// <summary>
		/// Returns the highest level EmbeddableUIElementBase element in the hierarchy.
		/// </summary>
		private EmbeddableUIElementBase HighestEditorElement
		{
			// Starts at the nearest embeddable ancestor. If it is exactly the editor's own element
			// type it is used as is. Otherwise the walk climbs until no further embeddable
			// ancestor or no parent remains, so with nested embeddable elements the outermost one
			// wins.
			get
			{
				EmbeddableUIElementBase highestEditorElement = 
					this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				// If the element is the editor's own embeddable element there is no need
				// to go further up the ancestor chain.
				// 
				if ( highestEditorElement != null && highestEditorElement.Editor != null &&
					highestEditorElement.Editor.GetEmbeddableElementType() == highestEditorElement.GetType() )
					return highestEditorElement;

				while ( highestEditorElement != null && highestEditorElement.Parent != null )
				{
					EmbeddableUIElementBase temp = highestEditorElement.Parent.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
					if ( null == temp )
						break;

					highestEditorElement = temp;
				}

				return highestEditorElement;
			}
		}

		#endregion HighestEditorElement

        #region DisplayStyle

        internal EmbeddableElementDisplayStyle DisplayStyle
        {
            get
            {
                EmbeddableUIElementBase editorElement = this.HighestEditorElement;

                // No editor element means Standard, which keeps themed drawing in DrawTheme.
                if (null == editorElement)
                    return EmbeddableElementDisplayStyle.Standard;

                return editorElement.Owner.GetDisplayStyle(editorElement.OwnerContext);
            }
        }

        #endregion //DisplayStyle

        #region ShouldDrawActiveBorders

        // Helper to test whether we should draw the buttons as active
        // based on the editor settings
        internal bool ShouldDrawActiveBorders
        {
            get
            {
                EmbeddableUIElementBase editorElement = this.HighestEditorElement;
                return Utilities.DrawAsActive(editorElement);
            }
        }
        #endregion ShouldDrawActiveBorders

        #region DrawTheme

        /// <summary>
        /// Returning false for any non-Standard style skips themed drawing, so the appearance and
        /// border code below decides the look.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // If we are using an office style, then draw using the UIElement drawing methods
            // so the UseFlatAppearance property is taken into account
            if (this.DisplayStyle != EmbeddableElementDisplayStyle.Standard)
                return false;

            return base.DrawTheme(ref drawParams);
        }

        #endregion //DrawTheme

        #region InitAppearance

        /// <summary>
        /// The spin button's own resolved appearance is applied first. The Office branches then
        /// assign colours directly over it and clear their flags, so later resolution does not
        /// replace them. Only the default branch consults the owner and the base class.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
        {
			EditorButtonSpinButtonUIElement spinButton = this.parentElement as EditorButtonSpinButtonUIElement;

			if ( spinButton != null && spinButton.ButtonResolved != null)
				spinButton.ButtonResolved.ResolveAppearance( this.ButtonState, ref appearance, ref requestedPropFlags );
		
			EmbeddableUIElementBase highestEmbeddableElement = this.HighestEditorElement;

			if (highestEmbeddableElement == null)
			{
				base.InitAppearance(ref appearance, ref requestedPropFlags);			
				return;
			}

			EmbeddableElementDisplayStyle displayStyle = highestEmbeddableElement.Owner.GetDisplayStyle(highestEmbeddableElement.OwnerContext);
			switch ( displayStyle )
			{
				case EmbeddableElementDisplayStyle.Office2003:
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

					// Determine if down state
					//
					bool downState = this.IsStateButtonDown || this.IsMouseDownAndOver;
					
					if (Utilities.DrawAsActive(highestEmbeddableElement))
					{
						if (!downState)
						{
							appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
							appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
						}
						else
						{
							// Pressed reverses the gradient: dark on top and light at the bottom,
							// the opposite of the hover colours above.
							appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
							appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
						}
						requestedPropFlags &= ~AppearancePropFlags.BackColor;
						requestedPropFlags &= ~AppearancePropFlags.BackColor2;
					}
					else
					{
						appearance.BackColor = Office2003Colors.ToolbarGradientLight;
						appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;
						requestedPropFlags &= ~AppearancePropFlags.BackColor;
						requestedPropFlags &= ~AppearancePropFlags.BackColor2;
					}
					break;
				case EmbeddableElementDisplayStyle.OfficeXP:
					
					appearance.BackGradientStyle = GradientStyle.None;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

					// Determine if down state
					//
					downState = this.IsStateButtonDown || this.IsMouseDownAndOver;
				
					if (Utilities.DrawAsActive(highestEmbeddableElement))
					{
						if (!downState)
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
						else
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;

						requestedPropFlags &= ~AppearancePropFlags.BackColor;

						// If we are using xp look but 
                        // the themes are not active and we are 
						// pressed with the mouse then
						// set the fore color too
						// 
						if (downState && !XPThemes.IsThemeActive)
						{
							// The highlight fore colour is forced only for an UltraControlBase
							// with SupportThemes false. Other controls keep the resolved fore
							// colour.
							UltraControlBase ultraControlBase = this.Control as UltraControlBase;

							if (null != ultraControlBase && false == ultraControlBase.SupportThemes)
							{
								appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
								requestedPropFlags &= ~AppearancePropFlags.ForeColor;
							}
						}
					}
					break;
				// Standard, Office2000 and any other style take the owner's button appearance,
				// then the base defaults.
				default:
					
					// Let the owner resolve the editor button appearance.
					//
					highestEmbeddableElement.Owner.ResolveAppearance( highestEmbeddableElement.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Button, highestEmbeddableElement.IsHotTracking );
					base.InitAppearance(ref appearance, ref requestedPropFlags);			
					break;
				
			}
        }
		#endregion // InitAppearance

		#region DrawBorders

		/// <summary>
		/// No spin button parent means no borders at all, not even the base ones. Horizontal arrows
		/// use the shared button border routine. Vertical arrows in Office styles draw only when
		/// active. Vertical Standard arrows, and arrows with no editor element, fall through to
		/// base.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{			
			EditorButtonSpinButtonUIElement spinButton = this.parentElement as EditorButtonSpinButtonUIElement;

			if ( spinButton == null )
				return;

			EmbeddableUIElementBase highestEmbeddableElement = this.HighestEditorElement;

			if ( null != highestEmbeddableElement )
			{
				// Get the button used for this element
				SpinEditorButton button = spinButton.Button;

				// Need to determine if we are the left button or not.
				bool isLeft = false;

				// If the button is a EmbeddableEditorButtonBase, we can find out which 
				// buttons the button belongs to. If it's in the Left button, then set
				// the isLeft flag to true
				if (button != null &&
					button.Editor is EmbeddableEditorButtonBase)
				{
					EmbeddableEditorButtonBase editorButton = (EmbeddableEditorButtonBase)button.Editor;
					// Only a button listed in its editor's ButtonsLeft counts as left. Anything
					// else, including a button with no such editor, is treated as right-hand.
					if (editorButton.HasButtonsLeft &&
						editorButton.ButtonsLeft.Contains(button))
						isLeft = true;
				}

				EmbeddableElementDisplayStyle displayStyle = highestEmbeddableElement.Owner.GetDisplayStyle(highestEmbeddableElement.OwnerContext);

				// If we are horizontal, draw the borders in the regular spin button manner
				if (spinButton.Orientation == Orientation.Horizontal)
				{
					Utilities.DrawButtonBorders(ref drawParams, highestEmbeddableElement, isLeft);	
					return;
				}

				// Only special handling for office display styles
				if (displayStyle != EmbeddableElementDisplayStyle.Standard)
				{
					bool drawAsActive = this.ShouldDrawActiveBorders;

					if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
						 EmbeddableElementDisplayStyle.Office2003 == displayStyle )
					{
						if ( drawAsActive )
						{
							// Draws the inner side plus the side facing the other arrow. For a
							// right-hand button the Up arrow gets Left | Bottom and the Down arrow
							// gets Left | Top.
							Border3DSide sidesToDraw = isLeft ? Border3DSide.Right : Border3DSide.Left;
							sidesToDraw |= (Direction == ScrollButton.Up ? Border3DSide.Bottom : Border3DSide.Top);
							drawParams.DrawBorders(UIElementBorderStyle.Solid, sidesToDraw);
						}
						return;
					}

					if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
					{
						
						// Need to only draw if we should draw as active
						if ( drawAsActive )
						{
							Pen lightLightPen = drawParams.GetPen(DrawCache.PenType.ControlLightLight, 
								System.Drawing.SystemColors.ControlLightLight);
							Pen controlPen = drawParams.GetPen(DrawCache.PenType.Control, 
								System.Drawing.SystemColors.Control);
							Pen controlDarkPen = drawParams.GetPen(DrawCache.PenType.ControlDark, 
								System.Drawing.SystemColors.ControlDark);

							// Pressed swaps the light and dark pens of the raised look to give a
							// sunken edge. Right - 1 and Bottom - 1 are used because a Rectangle's
							// Right and Bottom lie one pixel outside it.
							if ( (this.ButtonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver )
							{
								drawParams.Graphics.DrawLine(controlDarkPen,
									Rect.Left, Rect.Top + 0,
									Rect.Right - 1, Rect.Top + 0);

								drawParams.Graphics.DrawLine  (lightLightPen,
									Rect.Left    , Rect.Bottom - 1,
									Rect.Right - 1 , Rect.Bottom - 1); 
				
								drawParams.Graphics.DrawLine(controlPen,
									Rect.Left    , Rect.Top,
									Rect.Left    , Rect.Bottom - 1);

								drawParams.Graphics.DrawLine(controlDarkPen,
									Rect.Left + 1, Rect.Top,
									Rect.Left + 1, Rect.Bottom - 2);

								drawParams.Graphics.DrawLine(lightLightPen,
									Rect.Right - 1 , Rect.Top,
									Rect.Right - 1 , Rect.Bottom - 1);
							}
							else
							{
								drawParams.Graphics.DrawLine(lightLightPen,
									Rect.Left, Rect.Top + 0,
									Rect.Right - 1, Rect.Top + 0);

								drawParams.Graphics.DrawLine  (controlDarkPen,
									Rect.Left    , Rect.Bottom - 1,
									Rect.Right - 1 , Rect.Bottom - 1); 
				
								drawParams.Graphics.DrawLine(controlPen,
									Rect.Left    , Rect.Top,
									Rect.Left    , Rect.Bottom - 1);

								drawParams.Graphics.DrawLine(lightLightPen,
									Rect.Left + 1, Rect.Top,
									Rect.Left + 1, Rect.Bottom - 2);

								// lines are drawn down and left
								//
								drawParams.Graphics.DrawLine(controlDarkPen,
									Rect.Right - 1 , Rect.Top,
									Rect.Right - 1 , Rect.Bottom - 1);
							}
						}
						return;
					}
				}
			}

			// Reached for the Standard style on vertical arrows, and when no editor element is
			// found.
			base.DrawBorders (ref drawParams);
		}
		#endregion // DrawBorders
		#endregion Methods
	} // end of class
}
