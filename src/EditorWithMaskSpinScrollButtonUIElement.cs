using System.Drawing;
using System.Windows.Forms;
using Shared = Infragistics.Shared;

namespace Infragistics.Win
{
	#region EditorWithMaskSpinScrollButtonUIElement
	/// <summary>
	/// ScrollButtonUIElement contained by the SpinButtonUIElement.
	/// </summary>
	internal class EditorWithMaskSpinScrollButtonUIElement : Infragistics.Win.ScrollButtonUIElement
	{
		/// <summary>
		/// The direction is kept here for this class's own drawing and for the parent's click
		/// handling.
		/// </summary>
		private System.Windows.Forms.ScrollButton direction;

		// Implemented support for office2003 look.
		//
		private bool pushed = false;

		/// <summary>
		/// Constructor. Constructs a new instance of EditorWithMaskSpinScrollButtonUIElement.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="direction">Direction whether it is up or down button</param>
		/// <param name="autoRepeatDelay">Repeat delay real number</param>
		/// <param name="initialDelay">Initial delay real number</param>
		internal EditorWithMaskSpinScrollButtonUIElement(
			EditorWithMaskSpinButtonUIElement parent, 
			ScrollButton direction, 
			int autoRepeatDelay,
			int initialDelay ) : 
			base( parent, direction, autoRepeatDelay,initialDelay )
		{
			this.direction = direction;
		}
		
		/// <summary>
		/// Override of InitAppearance
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="flags"></param>
		protected override void InitAppearance(ref AppearanceData appData, 
			ref AppearancePropFlags flags )
		{
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement = (EditorWithMaskEmbeddableUIElement)
				this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) );
			
			// Resolve the appearance for the Part UIElement
			//
			maskedEditEmbeddableElement.Owner.ResolveAppearance(
				maskedEditEmbeddableElement.OwnerContext,
				ref appData,
				ref flags,
				EmbeddableEditorArea.Button,
				maskedEditEmbeddableElement.IsHotTracking );

			// If the BackColor was not set, then use the Control color.
			//
			if ( (AppearancePropFlags.BackColor & flags) != 0 ) 
			{
				appData.BackColor = System.Drawing.SystemColors.Control;
				// Clearing the flag marks the property as resolved, so later resolution passes
				// leave it alone.
				flags &= ~AppearancePropFlags.BackColor;
			}

			// If the ForeColor was not set, then use the ControlText color.
			//
			if ( (AppearancePropFlags.ForeColor & flags) != 0 ) 
			{
				appData.ForeColor = System.Drawing.SystemColors.ControlText;
				flags &= ~AppearancePropFlags.ForeColor;
			}

			// Implemented support for Office2003 look.
			//
			if ( null != maskedEditEmbeddableElement )
			{
				EmbeddableElementDisplayStyle style = maskedEditEmbeddableElement.DisplayStyle;
				bool isActive = maskedEditEmbeddableElement.DrawAsActive;

				// In the Office XP/2003 looks, back and border colors are set here even when the
				// owner or the defaults above already supplied them.
				if ( EmbeddableElementDisplayStyle.OfficeXP == style 
					|| EmbeddableElementDisplayStyle.Office2003 == style )
				{
					if ( EmbeddableElementDisplayStyle.OfficeXP == style )
						appData.BackGradientStyle = GradientStyle.None;
					else
						appData.BackGradientStyle = GradientStyle.Vertical;

					// Remove the BackGradientStyle flag because we can't have
					// gradient styles on window handles.
					//
					flags &= ~AppearancePropFlags.BackGradientStyle;

					if ( isActive )
					{
						if ( EmbeddableElementDisplayStyle.OfficeXP == style )
						{
							// The pushed flag, set on mouse down and cleared on mouse up, picks
							// the pressed or hover highlight.
							appData.BackColor = this.pushed ?
								Shared.XPItemColor.HighlightMouseDown :
								Shared.XPItemColor.HighlightMouseOver;
						}
						else
						{
							if ( ! this.pushed )
							{
								appData.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
								appData.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
							}
							else
							{
								// When pushed, the gradient runs dark to light, the reverse of the
								// not-pressed order.
								appData.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
								appData.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
							}
							flags &= ~AppearancePropFlags.BackColor2;
						}

						// Remove the BackColor flag.
						//
						flags &= ~AppearancePropFlags.BackColor;

						if ( this.pushed )
						{
							UltraControlBase uce = this.Control as UltraControlBase;
							// HighlightText is used when themes are unsupported, or in the
							// OfficeXP look when the host is an UltraControlBase with themes
							// turned off. Other hosts keep the resolved fore color.
							if ( ( EmbeddableElementDisplayStyle.Office2003 != style
								&& ( null != uce && ! uce.SupportThemes ) )
								|| !XPThemes.ThemesSupported )
							{
								appData.ForeColor = System.Drawing.SystemColors.HighlightText;
								flags &= ~AppearancePropFlags.ForeColor;
							}
						}
					}
					else
					{
						appData.BackColor = Office2003Colors.ToolbarGradientLight;
						appData.BackColor2 = Office2003Colors.ToolbarGradientDark;

						// Remove the BackColor and BackColor2 flag.
						//
						flags &= ~AppearancePropFlags.BackColor;
						flags &= ~AppearancePropFlags.BackColor2;
					}

					// When inactive, the border takes the back color so it blends into the button.
					if ( style == EmbeddableElementDisplayStyle.OfficeXP )
						appData.BorderColor = isActive ? Office2003Colors.ToolBorder : appData.BackColor;
					else
						appData.BorderColor = isActive ? Infragistics.Shared.XPItemColor.HighlightBorder : appData.BackColor;

					flags &= ~AppearancePropFlags.BorderColor;
				} 
			}
		}

		/// <summary>
		/// Overridden. Marks the button as pushed and enters edit mode on a left click if needed.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		/// <param name="adjustableArea">Whether the mouse is over an adjustable area.</param>
		/// <param name="captureMouseForElement">Element that captures the mouse.</param>
		/// <returns></returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Set before any early return, so every path leaves the button marked pushed until
			// OnMouseUp.
			this.pushed = true;

			EditorWithMaskSpinButtonUIElement spinButtonElement = this.Parent as EditorWithMaskSpinButtonUIElement;

			if ( null == spinButtonElement )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			EmbeddableUIElementBase embeddableElement = (EmbeddableUIElementBase)
				this.GetAncestor( spinButtonElement.MaskedEditEmbeddableElement.Editor.GetEmbeddableElementType( ) );

			if ( null == embeddableElement )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// The mouse-down event is raised before the enabled check, so owners receive it even
			// when the editor is disabled.
			embeddableElement.RaiseMouseDownEvent( embeddableElement, e, e.Button == MouseButtons.Left );

			if ( ! embeddableElement.Owner.IsEnabled( embeddableElement.OwnerContext ) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			if ( e.Button == MouseButtons.Left )
			{
				EditorWithMask editor = embeddableElement.Editor as EditorWithMask;

				if ( null == editor )
					return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

				bool isInEditMode = editor.IsInEditMode && editor.ElementBeingEdited == embeddableElement;

				// Edit mode is entered only when this element is not already being edited and the
				// owner opts in to entering on click.
				if ( ! isInEditMode && embeddableElement.Owner.EnterEditModeOnClick( embeddableElement.OwnerContext ) )
				{
					embeddableElement.Editor.EnterEditMode( embeddableElement );

					isInEditMode = editor.IsInEditMode && editor.ElementBeingEdited == embeddableElement;

					if ( isInEditMode )
					{
						System.Windows.Forms.Control control = embeddableElement.Owner.GetControl( embeddableElement.OwnerContext );

						if ( null != control )
							control.Focus( );

						// The base handler is skipped here, so a press that enters edit mode does
						// not also reach ScrollButtonUIElement's own mouse-down handling.
						return true;
					}

					// Edit mode entry failed, and this press also skips the base handler.
					return false;
				}
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Overridden. Resets the pushed state of the button.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		/// <returns></returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			this.pushed = false;

			return base.OnMouseUp( e );
		}
		
		/// <summary>
		/// Internal property for handling the  button clicked.
		/// </summary>
		internal bool Pushed
		{
			get
			{
				return this.pushed;
			}
			set
			{
				// Only the flag is stored. Nothing is invalidated, so a change shows on the next
				// repaint.
				if ( this.pushed != value )
					this.pushed = value;
			}
		}


		/// <summary>
		/// Overridden. Returns the button style of the parent element.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// The constructor only accepts an EditorWithMaskSpinButtonUIElement parent, so
				// this cast holds.
				return ((EditorWithMaskSpinButtonUIElement)this.Parent).ButtonStyle;
			}
		}

		/// <summary>
		/// Overridden. Draws the borders of the scroll bar.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement = (EditorWithMaskEmbeddableUIElement)
				this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) );

			if( null != maskedEditEmbeddableElement )
			{
				EmbeddableElementDisplayStyle style = maskedEditEmbeddableElement.DisplayStyle;
				bool isActive = maskedEditEmbeddableElement.DrawAsActive;
			
				if ( EmbeddableElementDisplayStyle.OfficeXP == style 
					|| EmbeddableElementDisplayStyle.Office2003 == style )
				{
					if ( isActive )
					{
						Border3DSide border;

						// The side border faces the edit text: buttons on the right get a left
						// border. Up gets a bottom line and Down a top line, drawing the divider
						// between the two buttons.
						if ( Infragistics.Win.SpinButtonDisplayStyle.OnLeft != maskedEditEmbeddableElement.MaskedEdit.SpinButtonDisplayStyle )
							border = Border3DSide.Left;
						else 
							border = Border3DSide.Right;

						border |= this.Direction == ScrollButton.Up ?
							Border3DSide.Bottom : Border3DSide.Top;

						drawParams.DrawBorders( UIElementBorderStyle.Solid, border );
						// This skips the base border, which would draw a full box.
						return;
					}
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == style )
				{
					if ( isActive )
					{
						// This is the same code as in the dropdown button.
						//
						Pen lightPen = drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight );
						Pen btnPen = drawParams.GetPen( DrawCache.PenType.Control, SystemColors.Control );							
						Pen darkPen = drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark );
					
						// Pushed swaps the light and dark pens to give a sunken look. The extra
						// column at Left + 1 doubles the left edge.
						if ( this.pushed  )
						{
							// top
							drawParams.Graphics.DrawLine(darkPen, Rect.Left, Rect.Top, Rect.Right - 1, Rect.Top );
					
							// bottom
							drawParams.Graphics.DrawLine(lightPen, Rect.Left, Rect.Bottom - 1, Rect.Right - 1, Rect.Bottom - 1 );
					
							// left
							drawParams.Graphics.DrawLine(btnPen, Rect.Left, Rect.Top, Rect.Left, Rect.Bottom - 1 );

							// second pixel from left
							drawParams.Graphics.DrawLine(darkPen, Rect.Left + 1, Rect.Top, Rect.Left + 1, Rect.Bottom - 2 );
					
							// right
							drawParams.Graphics.DrawLine(lightPen, Rect.Right - 1, Rect.Top, Rect.Right - 1, Rect.Bottom - 1 );
						}
						else
						{	
							// top
							drawParams.Graphics.DrawLine(lightPen, Rect.Left, Rect.Top, Rect.Right - 1, Rect.Top );
					
							// bottom
							drawParams.Graphics.DrawLine(darkPen, Rect.Left, Rect.Bottom - 1, Rect.Right - 1, Rect.Bottom - 1 );
					
							// left
							drawParams.Graphics.DrawLine(btnPen, Rect.Left, Rect.Top, Rect.Left, Rect.Bottom - 1 );

							// second pixel
							drawParams.Graphics.DrawLine(lightPen, Rect.Left + 1, Rect.Top, Rect.Left + 1, Rect.Bottom - 2 );

							// right
							drawParams.Graphics.DrawLine(darkPen, Rect.Right - 1, Rect.Top, Rect.Right - 1, Rect.Bottom - 1 );
						}
					}
					// No borders when the spin buttons are not active.
					//
					return;
				}
			}

			// Reached by inactive XP/2003 buttons and by all other display styles.
			base.DrawBorders(ref drawParams);
		}

		/// <summary>
		/// Overridden. Draws the foreground of the scroll bar.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement = (EditorWithMaskEmbeddableUIElement)
				this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) );
			
			// The style comes from the owner here, not from the element's DisplayStyle property
			// used elsewhere.
			EmbeddableElementDisplayStyle style = maskedEditEmbeddableElement.Owner.GetDisplayStyle( maskedEditEmbeddableElement.OwnerContext );
			
			if ( EmbeddableElementDisplayStyle.Office2000 == style )
			{
				// Office2000 arrows are always drawn at least in the hover state, and in
				// MouseDownAndOver while pushed.
				if ( this.pushed  )
					drawParams.DrawArrowIndicator(
						this.Direction,
						this.Rect,
						this.Rect.Size,
						UIElementButtonState.MouseDownAndOver,
						UIElementButtonStyle.Button,
						this.ButtonType,
						true,
						false );
				else
					drawParams.DrawArrowIndicator(
						this.Direction,
						this.Rect,
						this.Rect.Size,
						UIElementButtonState.MouseOver,
						UIElementButtonStyle.Button,
						this.ButtonType,
						true,
						false );
			}
			else
				base.DrawForeground(ref drawParams);
		}

		/// <summary>
		/// Internal property for getting the direction.
		/// </summary>
		public System.Windows.Forms.ScrollButton Direction
		{
			get
			{
				return direction;
			}
		}

		/// <summary>
		/// Overridden
		/// </summary>
		protected override bool BaseArrowSizeOnSystemSize
		{
			get
			{
				// Arrow size follows this element's size rather than the system scroll-bar
				// metrics.
				return false;
			}
		}

		/// <summary>
		/// Overridden
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return XPThemes.SpinButton.DrawSpinButton( this.direction, ref drawParams, 
				this.Rect, drawParams.InvalidRect,
				this.ButtonState );
		}
	}
	#endregion // EditorWithMaskSpinScrollButtonUIElement
}
