using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public class EditorWithTextBaseDropDownButtonUIElement : DropDownButtonUIElement
    {
        private bool pushed = false;
		private EmbeddableUIElementBase editorElement = null;

        public EditorWithTextBaseDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
            // The parent is kept as the editor element. ButtonStyle and ShouldDrawActiveBorders
            // cast it to ISupportsActiveBorders, which throws InvalidCastException if it does not
            // implement that interface.
            this.editorElement = parentElement;
        }

		protected virtual bool AlignedLeft
		{
			get
			{
				// See if there is an EditorWithTextAndDropDown ancestor element
				// whose buttons are aligned to the left.
				//
				EditorWithTextAndDropDownUIElementBase editorWithTextAndDropDownUIElement = this.GetAncestor( typeof(Infragistics.Win.EditorWithTextAndDropDownUIElementBase) )
					as EditorWithTextAndDropDownUIElementBase;

				// With no such ancestor the button counts as right-aligned, so its inner border
				// goes on the left.
				if ( editorWithTextAndDropDownUIElement != null && ButtonAlignment.Left == editorWithTextAndDropDownUIElement.ButtonAlignment )
					return true;
				else
					return false;
			}
		}
        
		/// <summary>
		/// The drop down button style of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the appropriate drop down button style based on the value of DisplayStyle property.</p>
		/// </remarks>
		/// <seealso cref="ISupportsActiveBorders.DisplayStyle"/>
        public override UIElementButtonStyle ButtonStyle 
        { 
            get 
            {        
				// Only Standard style asks the owner for a style. When the owner returns false its
				// out value is ignored and Button3D is used. Every other style is Flat.
				if ( ((ISupportsActiveBorders)this.editorElement).DisplayStyle == EmbeddableElementDisplayStyle.Standard )
				{
					UIElementButtonStyle defaultStyle = UIElementButtonStyle.Button3D;
					
					if ( false == this.editorElement.Owner.GetButtonStyle( this.editorElement.OwnerContext, out defaultStyle ) )
						return UIElementButtonStyle.Button3D;
					else
						return defaultStyle;
				}
	            else
		            return UIElementButtonStyle.Flat;
            }
        }

        /// <summary>
        /// Setting Pushed only stores the flag. Whoever sets it has to cause the repaint that shows
        /// the pushed borders and arrow.
        /// </summary>
        public bool Pushed
        {
			get
			{
                return this.pushed;
			}

            set
            {
                if ( this.pushed != value )
                {
                    this.pushed = value;                 
                }
            }
        }

        /// <summary>
        /// In non-Standard styles, an owner answer of True or False decides at once. Default falls
        /// through to the hot-tracking test. In Standard style the owner's answer is never
        /// consulted.
        /// </summary>
        internal bool ShouldDrawActiveBorders
        {
            get
            {
                // Check for hot tracking.
                // 
				if ( ((ISupportsActiveBorders)this.editorElement).DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				{
					if ( editorElement.Owner.DrawAsActive( editorElement.OwnerContext ) == DefaultableBoolean.False )
						return false;
					else if ( editorElement.Owner.DrawAsActive( editorElement.OwnerContext ) == DefaultableBoolean.True )
						return true;
				}

                // The button is active when the mouse is over the editor element and the owner
                // enables hot tracking. It is also active whenever the editor is in edit mode,
                // even with hot tracking off.
                bool isHotTrackingEnabled = editorElement.Owner.IsHotTrackingEnabled( editorElement.OwnerContext );

                if ( ( ((ISupportsActiveBorders)this.editorElement).IsMouseOver && isHotTrackingEnabled ) || 
                    this.editorElement.Editor.IsInEditMode )
                    return true;

                return false;
            }
        }

        internal int ButtonWidth
        {
			get
			{
				EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );
				// Standard style matches the system scroll bar width; every other style uses the
				// fixed 14 pixels.
				return GetButtonWidth( displayStyle );
			}
        }

		internal static int GetButtonWidth( EmbeddableElementDisplayStyle displayStyle )
		{
			return ( EmbeddableElementDisplayStyle.Standard == displayStyle ) ? 
				SystemInformation.VerticalScrollBarWidth : EditorWithTextBaseDropDownButtonUIElement.defaultDropDownButtonWidth;
		}

		/// <summary>
		/// Being a public const, this value is compiled into any assembly that reads it, so a
		/// change needs those assemblies rebuilt.
		/// </summary>
		public const int defaultDropDownButtonWidth = 14;

        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool retVal = false;
            // The mouse-down event is raised before any other check. Listeners therefore see it
            // even when the owner is disabled or the list is already dropped down.
            retVal = editorElement.RaiseMouseDownEvent(this, e, true);
            
            // A disabled owner gets only the base handling, with no edit mode and no drop-down.
            // The result of the raised event is discarded in favour of the base result.
            if (!editorElement.Owner.IsEnabled(editorElement.OwnerContext))
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            
            if ((e.Button) == MouseButtons.Left)
            {
                EditorWithText editorWithText = editorElement.Editor as EditorWithText;

                // If we're already droppped down, don't do anything.
                if (editorWithText.IsDroppedDown)
                    return retVal;

                // Edit mode counts only if this button's own editor element is the one being
                // edited. If the editor is editing a different element, this element is entered
                // again when the owner allows entering edit mode on click.
                bool alreadyInEditMode = editorWithText.IsInEditMode &&
                    editorElement == editorWithText.ElementBeingEdited;
                
                // Entering edit mode can be refused. In that case the list is not dropped and the
                // result is whatever the raised event returned.
                if (!alreadyInEditMode &&
                    editorElement.Owner.EnterEditModeOnClick(editorElement.OwnerContext))
                {
                    editorWithText.EnterEditMode(editorElement);

                    if (!editorWithText.IsInEditMode)
                        return retVal;
                }

                // The list drops only while in edit mode. Returning true marks the click as
                // handled. If the owner does not enter edit mode on click and the editor is not
                // editing, nothing drops.
                if (editorWithText.IsInEditMode)
                {
                    if (editorWithText.IsInEditMode)
					{
                        editorWithText.DropDown();
					}

                    // We've handled the event.
                    return true;
                }

                return retVal;
            }
            else
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);            
        }

        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
			// The left button is tested as a flag. A release that includes it raises the event and
			// returns false without calling the base handler.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				this.editorElement.RaiseMouseUpEvent(this, e, true);
				return false;
			}

            return base.OnMouseUp(e);
        }

        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            this.editorElement.RaiseDoubleClickEvent(this, true);

            base.OnDoubleClick(adjustableArea);
        }

       
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {			
			ISupportsActiveBorders actionBordersElement = this.editorElement as ISupportsActiveBorders;
			
			EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

			// Standard style gets only the base borders. None of the style branches below match
			// it, so nothing else is drawn for it.
			if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
				// Draw the standard borders
				//
				base.DrawBorders (ref drawParams);

            Pen controlLightPen =drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight );
            Pen controlPen      =drawParams.GetPen( DrawCache.PenType.Control,           SystemColors.Control          );
            Pen controlDarkPen  =drawParams.GetPen( DrawCache.PenType.ControlDark,      SystemColors.ControlDark      );
		

			// Determine if the button is aligned to the left. If it is then the
			// borders should be drawn on the right.
			//
			bool alignedLeft = this.AlignedLeft;

            Rectangle rect = this.Rect;

            if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
            {
                if ( pushed )
                {
					// Rectangle.Right and Bottom are exclusive. For X = 0 and width 14, Right is
					// 14 and the last pixel column is 13, hence the "- 1" on every edge.
					drawParams.Graphics.DrawLine( controlDarkPen, rect.Left, rect.Top, rect.Right - 1, rect.Top ); 
					drawParams.Graphics.DrawLine( controlLightPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1 );
					
					// The double inner edge goes on the side facing the text. For a left-aligned
					// button that is columns Right - 1 and Right - 2; otherwise it is columns Left
					// and Left + 1.
					if ( alignedLeft )
					{
						drawParams.Graphics.DrawLine( controlPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
						drawParams.Graphics.DrawLine( controlDarkPen, rect.Right - 2, rect.Top, rect.Right - 2, rect.Bottom - 2 );
					}
					else 
					{
						drawParams.Graphics.DrawLine(controlPen , rect.Left, rect.Top, rect.Left, rect.Bottom - 1 ); 
						drawParams.Graphics.DrawLine(controlDarkPen , rect.Left+1, rect.Top, rect.Left+1, rect.Bottom - 2 ); 
					}
					
					// Drawn last, this edge overwrites the Control-coloured line that the
					// left-aligned branch put at Right - 1. In the pushed state the right edge
					// always ends up light.
					drawParams.Graphics.DrawLine(controlLightPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1); 
                }
                else if ( this.ShouldDrawActiveBorders )
                {
					drawParams.Graphics.DrawLine(controlLightPen, rect.Left, rect.Top, rect.Right - 1, rect.Top); 
					drawParams.Graphics.DrawLine(controlDarkPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1); 

					if ( alignedLeft )
					{
						drawParams.Graphics.DrawLine( controlPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
						drawParams.Graphics.DrawLine( controlLightPen, rect.Right - 2, rect.Top, rect.Right - 2, rect.Bottom - 2 );
					}
					else 
					{
						drawParams.Graphics.DrawLine(controlPen , rect.Left, rect.Top, rect.Left, rect.Bottom - 1 ); 
						drawParams.Graphics.DrawLine(controlLightPen , rect.Left+1, rect.Top, rect.Left+1, rect.Bottom - 2 ); 
					}
						
					// Drawn last, this edge overwrites the Control-coloured line that the
					// left-aligned branch put at Right - 1. In the active state the right edge
					// always ends up dark.
					drawParams.Graphics.DrawLine(controlDarkPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1); 
                }
				else
				{
					// When neither pushed nor active, all four edges are painted in the back
					// colour. This covers anything drawn there, so the button shows no border.
					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid,
						drawParams.AppearanceData.BackColor );

					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top); 
					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 ); 
					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1); 
					drawParams.Graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1); 
				}
            }
            else if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
				EmbeddableElementDisplayStyle.Office2003 == displayStyle )
            {
                // Only the edge facing the text is drawn here. Office2003 uses the tool border
                // colour and OfficeXP uses the XP highlight border.
                if ( this.ShouldDrawActiveBorders )
                {
					Color color = displayStyle == EmbeddableElementDisplayStyle.Office2003 ? 
						Office2003Colors.ToolBorder : 
						XPItemColor.HighlightBorder;
					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, color );

					if ( alignedLeft )
						drawParams.Graphics.DrawLine( pen, rect.Right  - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 ); 
					else
						drawParams.Graphics.DrawLine( pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 ); 
                }
				else
				{
					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid,
						drawParams.AppearanceData.BackColor );

					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top); 
					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 ); 
					drawParams.Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1); 
					drawParams.Graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1); 
				}
            }
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
			EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

			// The Office2000 arrow always uses a MouseOver or MouseDownAndOver state, chosen by
			// Pushed alone and not by where the mouse is.
			if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
            {
				// Borders are drawn in DrawBorders for Office2000.
				//
				if ( pushed )
					drawParams.DrawArrowIndicator( ScrollButton.Down, this.Rect, this.Rect.Size, UIElementButtonState.MouseDownAndOver, 
						UIElementButtonStyle.Button, this.ButtonType, true, false );
                else
					drawParams.DrawArrowIndicator( ScrollButton.Down, this.Rect, this.Rect.Size, UIElementButtonState.MouseOver, 
						UIElementButtonStyle.Button, this.ButtonType, true, false );
            }
            else
            {
                base.DrawForeground (ref drawParams);
            }
        }

        /// <summary>
        /// Initializes the appearance for the element.
        /// </summary>
        /// <param name="appearance">The appearance structure passed by reference that should be initialized. This structure will already have a BackColor property initialized that should be overridden if this object supports it.</param>
        /// <param name="requestedPropFlags">A bit field of AppearancePropFlags indicating the properties that need to be resolved.</param>
        /// <remarks>
        /// <p class="body">
        /// <b>InitAppearance</b> is called by the UIElement during the resolution of appearance properties after an appearance structure has been initialized with values from the AppearanceHolder associated with the object returned by the <b>Tag</b> property. The initialization of the structure however is only done for the properties that are requested (the set that was passed to the <b>ResolveAppearance</b> method in the ref parameter 'requestedProps'). After <b>InitAppearance</b> is called the AppearanceData structure resulting from the call to <b>ResolveAppearance</b> is returned to the calling code. Through the <i>appearance</i> parameter an appearance structure is provided that should be populated based on any property defaults provided by the class and resolved with the values returned from the Tag's AppearanceHolder. Note that the isDeclativeSet property of the AppearanceData is set based on the previous parameter values. It is not possible to alter the value of this property.
        /// </p>
    	/// </remarks>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
        {
			// Each value set below clears its flag in requestedPropFlags so that later resolution
			// leaves it alone.
			EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

			if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
				displayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{                
                if ( this.ShouldDrawActiveBorders )
                {
					if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
					{
						if ( !pushed )
						{
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
						}
						else
						{
							appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
						}

						requestedPropFlags &= ~AppearancePropFlags.BackColor;
					}
					else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
					{
						// OfficeXP picks its colour from Pushed only. Office2003 also shows the
						// pressed gradient, with dark and light swapped, while the list is dropped
						// down.
						if ( !pushed && !this.editorElement.Editor.IsDroppedDown )
						{
							appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
							appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
						}
						else
						{
							appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
							appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
						}

						appearance.BackGradientStyle = GradientStyle.Vertical;
						
						requestedPropFlags &= ~AppearancePropFlags.BackColor;
						requestedPropFlags &= ~AppearancePropFlags.BackColor2;
						requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
					}
					if ( this.pushed )
					{
						// If theming is supported then use the theme colors, otherwise
						// use the highlight text color.
						//
						UltraControlBase uce = this.Control as UltraControlBase;
						// The highlight text colour is used when themes are unsupported at all. In
						// OfficeXP style it is also used when the control is an UltraControlBase
						// with themes turned off.
						if ( ( displayStyle != EmbeddableElementDisplayStyle.Office2003 &&
							uce != null && !uce.SupportThemes ) ||
							!Infragistics.Win.XPThemes.ThemesSupported )
						{
							appearance.ForeColor = SystemColors.HighlightText;

							requestedPropFlags &= ~AppearancePropFlags.ForeColor; 
						}
					}
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
				{
					// Office 2003.
					appearance.BackColor = Office2003Colors.ToolbarGradientLight;
					appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;
					appearance.BackGradientStyle = GradientStyle.Vertical;
						
					requestedPropFlags &= ~AppearancePropFlags.BackColor;
					requestedPropFlags &= ~AppearancePropFlags.BackColor2;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
				}
				else
				{
					// No borders in inactive mode.
					base.InitAppearance( ref appearance, ref requestedPropFlags );						
				}
			}
			else
			{
				// This is the Parent, not the stored editor element. Only properties still
				// requested and left unset by the parent get system defaults afterwards.
				ISupportsActiveBorders actionBordersElement = this.Parent as ISupportsActiveBorders;
			
				if ( null == actionBordersElement )
					base.InitAppearance( ref appearance, ref requestedPropFlags );
				else
				{
					actionBordersElement.ResolveButtonAppearance( ref appearance, ref requestedPropFlags );

					// if backcolor was requested and nothing was returned then use the 
					// system control for the backcolor and control or control dark for the foreground
					//
					if ( (requestedPropFlags & AppearancePropFlags.BackColor) != 0 && 
						!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = SystemColors.Control;
						
						requestedPropFlags &= ~AppearancePropFlags.BackColor;
					}
						

					if ( (requestedPropFlags & AppearancePropFlags.ForeColor ) != 0 && 
						!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					{
						// A disabled or read-only owner gets a ControlDark arrow colour so the
						// button looks unavailable.
						bool isDisabled = !editorElement.Owner.IsEnabled( editorElement.OwnerContext );
						bool isReadOnly = editorElement.Owner.IsReadOnly( editorElement.OwnerContext );					
						if ( isDisabled || isReadOnly )
							appearance.ForeColor = SystemColors.ControlDark;
						else
							appearance.ForeColor = SystemColors.ControlText;

						requestedPropFlags &= ~AppearancePropFlags.ForeColor; 
					}
				}
			}

			// If DisplaysTextBoxWhenInEditMode is false then don't show the edit box
			// when the element is in edit mode.
			//
			if ( this.editorElement.IsInEditMode )
			{
				EditorWithTextAndDropDownBase editor = this.editorElement.Editor as EditorWithTextAndDropDownBase;
				if ( editor != null && editor.DisplaysTextBoxWhenInEditMode( this.editorElement ) )
					EditorWithText.MakeAppearanceOpaque( ref appearance );
			}
        }
    }
}
