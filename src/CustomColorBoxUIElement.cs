using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
namespace Infragistics.Win
{
	/// <summary>
	/// Abstract class for all CustomColorBoxUIElement child elements
	/// </summary>
	public abstract class CustomColorBoxChildElement : ButtonUIElement
	{
		private CustomColor customColor;
		private bool isCustomizable;
        private System.Drawing.Point lastMouseOverPt;

		/// <summary>
		/// Initializes the element with its parent, the color it represents and whether the user may customize that color.
		/// </summary>
		protected CustomColorBoxChildElement( UIElement parent, CustomColor color, bool customizable ) : base( parent )
		{
			this.Initialize( color, customizable );
		}
	
		internal abstract string ToolTipText { get; }

		#region ButtonStyle
		/// <summary>
		/// given the style, get the UIElementButtonStyle
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				switch(this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle)
				{
					case CustomColorBoxDisplayStyle.Office2003:		return UIElementButtonStyle.Office2003ToolbarButton;
					case CustomColorBoxDisplayStyle.OfficeXP:		return UIElementButtonStyle.OfficeXPToolbarButton;
					case CustomColorBoxDisplayStyle.Office2000:		return UIElementButtonStyle.PopupSoftBorderless;
					default:										return UIElementButtonStyle.Borderless;
				}
			}
		}
		#endregion // ButtonStyle

		protected internal override bool CanClickButton
		{
			get
			{
				return false;
			}
		}

		protected internal override void OnMouseLeave()
		{
			this.CustomColorBox.HideToolTip();

			// In VisualStudio style, focus follows clicks and keys rather than hover, so leaving
			// does not clear it.
			if ( CustomColorBoxDisplayStyle.VisualStudio != this.CustomColorBox.DisplayStyle )
				this.CustomColorBoxUIElement.FocusElement(null);

			base.OnMouseLeave();
		}
		protected internal override void OnMouseEnter()
		{
			if ( CustomColorBoxDisplayStyle.VisualStudio != this.CustomColorBox.DisplayStyle )
			this.CustomColorBoxUIElement.FocusElement(this);

			this.CustomColorBox.ShowToolTip(this.CustomColor, this.ToolTipText );

			base.OnMouseEnter();
		}

		#region Color
		/// <summary>
		/// get or set the CustomColorBox.Color that this element represents
		/// </summary>
		protected internal System.Drawing.Color Color
		{
			get
			{
				if ( this.customColor == null )
					return System.Drawing.Color.Empty;
				return this.customColor.Color;
			}
			set
			{
				if ( this.customColor != null )
					this.customColor.Color = value;
			}
		}
		#endregion // Color

		#region CustomColorBox
		/// <summary>
		/// get the CustomColorBox this element belongs to. 
		/// </summary>
		internal Infragistics.Win.CustomColorBox CustomColorBox
		{
			get
			{
				// The cast throws if the owning control is not a CustomColorBox.
				return (CustomColorBox)this.Control;
			}
		}
		#endregion // CustomColorBox

		protected override bool WantsMouseHoverNotification
		{
			get 
			{
				// Hover notifications are wanted in every style except VisualStudio, for the same
				// reason.
				return CustomColorBoxDisplayStyle.VisualStudio != this.CustomColorBox.DisplayStyle;
			}
		}
        #region InitializeDefaultAppearance

        /// <summary>
        /// Initializes the default appearance for a UIElement. This method is not intended to be called directly by users.
        /// </summary>
        /// <remarks>
        /// <p class="body">Elements of the user interface for a control can use an appearance from a cascading hierarchy of appearance support including the default appearance. By deriving from this UIElement overriding the InitializeDefaultAppearance method, you can specify a default appearance for the element. The default appearance applies only to its segment of the overall cascading hierarchy of support, and it applies only when the appearance of the element does not specify a value for its display property. </p>
        /// </remarks>
        /// <param name="appearanceData"><b>AppearanceData</b> structure that contains default appearance properties.</param>
        /// <param name="requestedProps"><b>AppearancePropFlags</b> value specifying the properties requested.</param>
        protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            // we want to make the default back color transparent so we can see the chooser's backcolor
            if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) && 0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                // The default back color is made transparent so the box's background shows.
                // Clearing the request flag marks BackColor as resolved.
                appearanceData.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }
        #endregion // InitializeDefaultAppearance

		#region DrawTheme
            /// <summary>
            /// DrawTheme parameters abstracted out of entire drawing code
            /// </summary>
            /// <param name="drawParams">Structure containing low-level drawing data</param>
            /// <returns>Whether or not Theme information was used to paint volume</returns>
            /// <remarks>
            /// <p class="note"><b>Note:</b> The DrawTheme method is called only when the UIElements VisualStyles property is set to True; otherwise, it has no effect.</p>
            /// </remarks>
            protected override bool DrawTheme(ref UIElementDrawParams drawParams)
            {
                // Returning false means these elements never use theme drawing and always paint in
                // their own style.
                return false;
            }
		#endregion // DrawTheme	

		#region CustomColorBoxUIElement
		/// <summary>
		/// called by the designer. Returns the parent CustomColorBoxUIElement
		/// </summary>
		internal CustomColorBoxUIElement CustomColorBoxUIElement
		{
			get
			{
				// This is null when the parent is not a CustomColorBoxUIElement. Most members
				// dereference it without a check.
				return this.Parent as Infragistics.Win.CustomColorBoxUIElement;
			}
		}
		#endregion // CustomColorBoxUIElement

		#region IsCustomizable
		/// <summary>
		/// if IsCustomizable is true, the user can show a custom color picker to 
		/// select a custom color. else, the color is readonly
		/// </summary>
		internal bool IsCustomizable
		{
			get
			{
				return this.isCustomizable;
			}
		}
		#endregion // IsCustomizable
		
		#region ShowColorPicker
		/// <summary>
		/// This method shows a custom color picker, and returns the selected color
		/// </summary>
		/// <param name="colorInit">the inital color displayed in the custom color picker</param>
		/// <returns>the chosen color from the custom color picker</returns>
		internal System.Drawing.Color ShowColorPicker(System.Drawing.Color colorInit)
		{	
			// If there is an event handler then use that and don't do anything else.
			//
			bool fire = this.CustomColorBoxUIElement.CustomColorBox.FireBeforeShowMoreColorsDialog( );
			// A true result means a handler took over. The dialog is not shown, the initial color
			// comes back unchanged, and the After event is not raised, because this return
			// precedes the try.
			if ( fire )
				return colorInit;

			try
			{
            using (ColorDialog cd = new ColorDialog())
			{
                DialogResult dgResult = DialogResult.Cancel;
				cd.Color = colorInit;
				cd.FullOpen = true;

				System.Drawing.Color tmp = Color.Red;
				object makeCompiler = tmp.ToArgb();
				tmp = this.CustomColorBoxUIElement.CustomColorBox.CustomColors[0].Color;
				makeCompiler = tmp.ToArgb();

                // At least 16 CustomColors are required. Their ARGB values seed the dialog so the
                // user sees the current custom palette.
                cd.CustomColors = new int [] { this.CustomColorBoxUIElement.CustomColorBox.CustomColors[0].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[1].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[2].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[3].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[4].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[5].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[6].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[7].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[8].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[9].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[10].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[11].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[12].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[13].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[14].Color.ToArgb(),
                                                   this.CustomColorBoxUIElement.CustomColorBox.CustomColors[15].Color.ToArgb() };
                try
                {
                    try
                    {
                        // Closing on deactivate is suspended so a dropdown hosting this box stays
                        // open while the modal dialog takes activation. The finally below resumes
                        // it even if the dialog throws.
                        DropDownManager.SuspendCloseOnDeactivate();
                        Form form = null;
                        CustomColorBox colorBox = this.Control as CustomColorBox;
                        ColorPickerEditor colorPickerEditor = colorBox != null ? colorBox.ColorPickerEditor : null;
                        // When the box is used by a ColorPickerEditor, the dialog is owned by the
                        // form of the control being edited. Otherwise form stays null and
                        // ShowDialog uses its default owner.
                        if (colorPickerEditor != null && colorPickerEditor.ElementBeingEdited != null)
                        {
                            Control controlOfContext = colorPickerEditor.ElementBeingEdited.Owner.GetControl(colorPickerEditor.ElementBeingEdited.OwnerContext);
                            if (controlOfContext != null)
                            {
                                form = controlOfContext.FindForm();
                            }
                        }
                        dgResult = cd.ShowDialog(form);
                        if (this.CustomColorBoxUIElement != null)
                            this.CustomColorBoxUIElement.DirtyChildElements(true);
                    }
                    catch
                    {
                        // If anything in the owner lookup or the first ShowDialog throws, the
                        // dialog is shown again without an owner.
                        dgResult = cd.ShowDialog();
                    }
                }
                finally
                {
                    Infragistics.Win.DropDownManager.ResumeCloseOnDeactivate();
                }

				// On OK all 16 dialog custom colors are copied back, including ones the user did
				// not touch.
				if (dgResult == DialogResult.OK)
				{
					// Set up the colors...
					// It's very important that the cd.Color was not changed
					// above by using a temp var.
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[0].Color = Color.FromArgb(cd.CustomColors[0]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[1].Color = Color.FromArgb(cd.CustomColors[1]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[2].Color = Color.FromArgb(cd.CustomColors[2]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[3].Color = Color.FromArgb(cd.CustomColors[3]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[4].Color = Color.FromArgb(cd.CustomColors[4]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[5].Color = Color.FromArgb(cd.CustomColors[5]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[6].Color = Color.FromArgb(cd.CustomColors[6]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[7].Color = Color.FromArgb(cd.CustomColors[7]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[8].Color = Color.FromArgb(cd.CustomColors[8]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[9].Color = Color.FromArgb(cd.CustomColors[9]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[10].Color = Color.FromArgb(cd.CustomColors[10]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[11].Color = Color.FromArgb(cd.CustomColors[11]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[12].Color = Color.FromArgb(cd.CustomColors[12]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[13].Color = Color.FromArgb(cd.CustomColors[13]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[14].Color = Color.FromArgb(cd.CustomColors[14]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[15].Color = Color.FromArgb(cd.CustomColors[15]);


					// Don't change the color of the element unless we have a color. 
					//
                    if (this.HasColor && this.Color != cd.Color)
						this.Color = cd.Color;
					// We want to return the color here, not set it.
					//
					return cd.Color;
				}
				else
				{			 
					return colorInit;
				}
			}
			}
			finally
			{
				// After is raised whenever the dialog path was entered, whether the user accepted,
				// cancelled or an exception escaped.
				this.CustomColorBoxUIElement.CustomColorBox.FireAfterShowMoreColorsDialog( );
			}
		}


		#endregion // ShowColorPicker	
	
		#region Initialize
		/// <summary>
		/// initializes this element
		/// </summary>
		/// <param name="customColor">the custom color this element represent</param>
		/// <param name="isCustomizable">whether the user can pick a custom color for this element</param>
		internal void Initialize(Infragistics.Win.CustomColor customColor, bool isCustomizable)
		{
			this.customColor = customColor;
			this.isCustomizable = isCustomizable;
			// Using the CustomColor as PrimaryContext is what lets GetDescendant and
			// ExtractExistingElement find this element by its color box.
			this.PrimaryContext = customColor;
		}		
		#endregion // Initialize
	
		#region CustomColor
		/// <summary>
		/// get the custom color this element represent
		/// </summary>
		internal Infragistics.Win.CustomColor CustomColor
		{
			get
			{
				return this.customColor;
			}
		}
		#endregion // CustomColor

		#region HasColor
		private bool HasColor
		{
			get
			{
				if ( this.CustomColor == null || this.CustomColor.Color.IsEmpty )
					return false;

				return true;
			}
		}
		#endregion // HasColor

		#region OnMouseDown
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) 
		{
			this.CustomColorBoxUIElement.FocusElement(this);

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}
		#endregion // OnMouseDown

		#region ButtonState
		/// <summary>
		/// overriden.
		/// </summary>
		public override UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = base.ButtonState;

				// Only the focused or selected bucket may keep the pressed or hot look. Every
				// other element has MouseDownAndOver stripped so stale hover state from base
				// tracking is not drawn.
				if (this.CustomColor != this.CustomColorBoxUIElement.FocusedColorBox &&
					this.CustomColorBoxUIElement.SelectedColorBox != this.CustomColor)
					state = state & ~UIElementButtonState.MouseDownAndOver;

				return state;
			}

			set
			{
				base.ButtonState = value;
			}
		}

		protected override void OnButtonStateChange()
		{
			// This is the same rule applied to the stored state: an element that is neither
			// focused nor selected drops MouseDownAndOver before the base reacts to the change.
			if ((this.IsMouseDown || this.IsMouseOver) &&
				this != this.CustomColorBoxUIElement.FocusedElement &&
				this != this.CustomColorBoxUIElement.SelectedElement &&
				this.CustomColor != this.CustomColorBoxUIElement.FocusedColorBox &&
				this.CustomColorBoxUIElement.SelectedColorBox != this.CustomColor)
				this.buttonStateValue = this.buttonStateValue & ~UIElementButtonState.MouseDownAndOver;

			base.OnButtonStateChange ();
		}
		#endregion
        #region OnMouseMove

        /// <summary>
        /// overriden. Called when the mouse moves.
        /// </summary>
        /// <param name="e">Mouse event data struct</param>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            Point newPt = new Point(e.X, e.Y);
            // Comparing with the last point means a move message at an unchanged position does not
            // pull focus back from a bucket chosen with the keyboard. In VisualStudio style, mouse
            // movement never moves focus.
            if (this.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.VisualStudio
                && this.lastMouseOverPt != newPt)
            {
                this.CustomColorBoxUIElement.FocusElement(this);
            }
            this.lastMouseOverPt = newPt;

            base.OnMouseMove(e);
        }

        #endregion //OnMouseMove
    }

	/// <summary>
	/// UI element used for the AutomaticTracking Color button
	/// </summary>
	public class CustomColorBoxAutomaticTrackingButtonUIElement : CustomColorBoxChildElement
	{	
		#region Constructors

		/// <summary>
		/// This constructor takes the parent UIElement and a Color.
		/// </summary>
		public CustomColorBoxAutomaticTrackingButtonUIElement(UIElement parent, System.Drawing.Color color) : this( parent, new Infragistics.Win.CustomColor( color) ) 
		{ 
		} 

		private Infragistics.Win.ColorBoxUIElement colorBox = null;

		/// <summary>
		/// This constructor takes the parent UIElement and a CustomColor value.
		/// </summary>
		public CustomColorBoxAutomaticTrackingButtonUIElement(UIElement parent, CustomColor color) : base( parent, color, false ) 
		{	} 

		#endregion // Constructors

		#region OnMouseUp
		/// <summary>
		/// if this gets a mouse up notify the color box of the color
		/// </summary>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{			
			this.CustomColorBoxUIElement.FocusElement(this);
			// A click on the automatic button always reports its color. It returns true, like the
			// bucket handler.
			this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(this.Color);
			base.OnMouseUp (e);
			return true;
			
		}
		#endregion //OnMouseUp

		#region PositionChildElements
		protected override void PositionChildElements()
		{
			// Children are cleared before the base fills them, so the color swatch is always added
			// last and drawn on top.
			this.ChildElements.Clear();

			// fills out the child elements we need
			base.PositionChildElements();

			// The swatch element is created once and reused across layouts; only its color and
			// rectangle are refreshed.
			if (this.colorBox == null)
				this.colorBox = new ColorBoxUIElement(this);
			this.colorBox.Color = this.Color;

			
			// These are fixed coordinates, (8, 7) to (20, 19), which fall inside the automatic
			// button placed at (2, 2) with width 144 and height 23.
			this.colorBox.Rect = new Rectangle(8,7,12,12);
			this.ChildElements.Add(this.colorBox);
		}
		#endregion // PositionChildElements
		#region ToolTipText
		internal override string ToolTipText
		{
			get
			{
				return Shared.SR.GetString("CustomColorToolTipAutomaticColor");
			}
		}
		#endregion // ToolTipText
	}

	/// <summary>
	/// UI element used for each color bucket 
	/// </summary>
	public class CustomColorBoxHotTrackingButtonUIElement : CustomColorBoxChildElement
	{
		#region Constructors
		public CustomColorBoxHotTrackingButtonUIElement( Infragistics.Win.CustomColorBoxUIElement parent ) : this(parent, null)
		{
		}
		public CustomColorBoxHotTrackingButtonUIElement( Infragistics.Win.CustomColorBoxUIElement parent, Infragistics.Win.CustomColor color, bool customizable ) : base( parent, color, customizable )
		{
		}

		public CustomColorBoxHotTrackingButtonUIElement( Infragistics.Win.CustomColorBoxUIElement parent, Infragistics.Win.CustomColor color) : this(parent, color, false)
		{
		}

		#endregion // Constructors
	
		#region DrawFocus
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == Infragistics.Win.CustomColorBoxDisplayStyle.VisualStudio )
				drawParams.DrawFocusRectangle(Rectangle.Inflate(this.Rect, 1, 1));
		}
		#endregion DrawFocus

		#region DrawForeground
		protected override void DrawForeground(ref Infragistics.Win.UIElementDrawParams drawParams)
		{
			// draw the background of the element
			base.DrawForeground (ref drawParams);

			if ( this.HasColor )
			{
				// draw the color bucket
				SolidBrush brush = drawParams.CreateSolidBrush( this.Color );
				Rectangle brushRect = this.Rect;
				
				if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio )
				{
					// move inset 1 pixel...
					brushRect.Inflate(-1,-1);

					// checked/selected state draw a border
					if ( this.CustomColorBoxUIElement.SelectedElement == this )
						drawParams.DrawBorders( UIElementBorderStyle.Solid, Border3DSide.All, SystemColors.WindowFrame, brushRect, drawParams.InvalidRect );
					// The VisualStudio insets total 4 pixels per side (1 for the selection border,
					// 1 for the inset border, 2 of padding). An 18-pixel bucket therefore gets a
					// 10-pixel fill.
					brushRect.Inflate(-1,-1);

					// always draw an inset border around it...
					drawParams.DrawBorders( UIElementBorderStyle.Inset, Border3DSide.All, SystemColors.Control, brushRect, drawParams.InvalidRect );
					brushRect.Inflate(-2,-2);
					drawParams.Graphics.FillRectangle(brush, brushRect);
				}
				else
				{
					// In other styles a 3-pixel inset turns an 18-pixel bucket into a 12-pixel
					// fill.
					brushRect.Inflate(-3,-3);
					drawParams.Graphics.FillRectangle(brush, brushRect);

					// DrawRectangle draws one pixel beyond Width and Height, so shrinking by 1
					// keeps the outline on the filled area's edge.
					brushRect.Width  -= 1;
					brushRect.Height -= 1;
					
					drawParams.Graphics.DrawRectangle( 
									drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark ), 
									brushRect );
				}
				
				// The brush comes from CreateSolidBrush and is released here after both drawing
				// paths.
				brush.Dispose();
			}

            if (this.DrawsFocusRect)
            {
                this.DrawFocus(ref drawParams);
            }
		}
		#endregion DrawForeground

		#region OnMouseUp
		/// <summary>
		/// Navigate to the color associated with this swatch to the CustomColorBox
		/// </summary>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			this.CustomColorBoxUIElement.FocusElement(this);

			if ( this.HasColor )
			{	
				if (e.Button == MouseButtons.Right && this.IsCustomizable) 
				{
					// A right click on a customizable bucket that has a color edits it.
					// ShowColorPicker already stores the new color in this element, so this.Color
					// here reports the edited value.
					this.ShowColorPicker(this.Color);
					this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(this.Color);
				}
				else
					this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(this.Color, e);
			}
			else
			{
                // A bucket without a color, such as "more colors", always opens the dialog seeded
                // with the box's current color and reports the result.
                Color colorNew = this.ShowColorPicker(this.CustomColorBoxUIElement.CustomColorBox.Color);
				this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(colorNew);
			}

			base.OnMouseUp (e);
			return true;
		}
		#endregion // OnMouseUp

		#region DrawsFocusRect
		protected override bool DrawsFocusRect
		{
			get
			{
				return this == this.CustomColorBoxUIElement.FocusedElement;
			}
		}
		#endregion // DrawsFocusRect

		#region GetToolTipText
		private string GetToolTipText()
		{
			// If the display style is VisualStudio, don't return any tooltip text.
			if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio )
				return "";
			
			if ( !this.HasColor )
				return Shared.SR.GetString("CustomColorToolTipMoreColors");
			
			int index = this.CustomColorBoxUIElement.GetIndexOfColorBucket(this);
			// Only indices 0 to 39 have tooltip text, matching the 5 × 8 standard grid.
			if ( index < 0 || index > 39)
				return "";
			

			// The looked-up string plus the index forms a second resource key. For example, index
			// 7 appends "7", and that combined key is looked up again.
			string logStr = Shared.SR.GetString("LDR_CustomColorBoxHotTrackElement_Tip") + index.ToString();
			string toolTipText = Shared.SR.GetString( logStr );

			return toolTipText;
		}
		
		#endregion // GetToolTipText
		
		#region HasColor
		private bool HasColor
		{
			get
			{
				if ( this.CustomColor == null || this.CustomColor.Color.IsEmpty )
					return false;

				return true;
			}
		}
		#endregion // HasColor

		#region Invalidate
        /// <summary>
        /// Invalidates the region occupied by the element.
        /// </summary>
        /// <param name="update">True to cause the control to update immediately</param>
        public override void Invalidate(bool update)
		{
			if ( this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.VisualStudio )
			{
				base.Invalidate(update);
			}
			else
			{
				// implement our own...to offset the invalidated area
				Control control = this.Control;

                UltraControlBase ultraControl = control as UltraControlBase;

                // Nothing is invalidated while the control is in an update batch.
                if (ultraControl != null && ultraControl.IsUpdating)
                    return;
            
				if ( control != null )
				{
					// An empty size means the bucket has not been laid out yet.
					if ( !this.Rect.Size.IsEmpty )
					{
						// The area is inflated by 1 to cover the focus ring drawn outside Rect.
						control.Invalidate(Rectangle.Inflate(this.Rect, 1, 1));
						
						if (update)
							control.Update();
					}
				}
			}
		}
		#endregion // Invalidate
		
		#region ToolTipText
		internal override string ToolTipText
		{
			get
			{
				return GetToolTipText();
			}
		}
		#endregion // ToolTipText
	}


	/// <summary>
	/// The main UI element of the CustomColorBox control, holding the color buckets and buttons.
	/// </summary>
	public class CustomColorBoxUIElement : ControlUIElementBase
	{	
		#region Private Vars

		private Infragistics.Win.CustomColorBoxAutomaticTrackingButtonUIElement automaticButton;
        private CustomColor focusedColor;
		private CustomColor selectedColor;
		
        private Infragistics.Win.CustomColorBoxHotTrackingButtonUIElement showMoreColorsButton = null;
        private CustomColorBoxChildElement focusedElement = null;
        private CustomColorBoxHotTrackingButtonUIElement[] colorElements = null;
        private CustomColorBoxChildElement selectedElement = null;

		#endregion // Private Vars

	#region Constructors


		/// <summary>
		/// Creates the element for the specified CustomColorBox.
		/// </summary>
		/// <param name="colorChooser">The CustomColorBox that owns this element</param>
        public CustomColorBoxUIElement(CustomColorBox colorChooser)
            : base(colorChooser, colorChooser)
		{
		}

		#endregion //Constructors


		#region PositionAndSizeColorBuckets
		private void PositionAndSizeColorBuckets(bool ShowCustomColors, UIElementsCollection oldElements )
		{			
			CustomColor[] colorBoxes = this.CustomColorBox.ColorBoxes;

            this.colorElements = new CustomColorBoxHotTrackingButtonUIElement[colorBoxes.Length];

			for ( int i = 0; i < colorBoxes.Length; i++ )
			{
				CustomColorBoxHotTrackingButtonUIElement btnElem = UIElement.ExtractExistingElement( oldElements, typeof(CustomColorBoxHotTrackingButtonUIElement), true, colorBoxes[i]) as CustomColorBoxHotTrackingButtonUIElement;
				
				// Buckets from index 48 on are user-customizable. In the 8 × 8 custom layout 48 is
				// row 6, column 0 (48 / 8 = 6), so the last two rows (16 buckets) are editable.
				bool isCustomizable = i >= 48;
				
				if ( btnElem == null )
				{
					btnElem = new CustomColorBoxHotTrackingButtonUIElement(this, colorBoxes[i], isCustomizable) ;
				}
				else
				{
					btnElem.Initialize( colorBoxes[i], isCustomizable );
				}

				this.colorElements[ i ] = btnElem;
			}


			if ( ShowCustomColors )
			{
				int count = 0;
				int x = 4;	// margin
				int y = 4;	// margin

				// Both grids write to fixed counts: 64 rectangles here and 40 in the other branch.
				// ColorBoxes must hold at least that many entries or the indexer throws. Buckets
				// past the count keep whatever Rect they had.
				for ( int rows = 0; rows < 8; rows++ )
				{
					for ( int cols = 0; cols < 8; cols++ )
					{
						// Example: row 1, column 2 gives (2*24+4, 1*24+4) = (52, 28), sized 24 ×
						// 24. The last cell, row 7, column 7, starts at (172, 172).
						Rectangle tempR = new Rectangle( cols*24 + x, rows*24 + y, 24, 24);
                        this.colorElements[count].Rect = tempR;
						count++;
					}
				}
			}
			else
			{
				int count = 0;
				int x = 3;	// margin
				int y = 26;	// margin

				for ( int rows = 0; rows < 5; rows++ )
				{
					for ( int cols = 0; cols < 8; cols++ )
					{
						// Example: row 4, column 7 gives (7*18+3, 4*18+26) = (129, 98). So the
						// grid ends at y = 116 and spans 8 * 18 = 144 pixels, matching
						// rightButtonWidth.
						Rectangle tempR = new Rectangle( cols*18 + x, rows*18 + y, 18, 18);
                        this.colorElements[count].Rect = tempR;
						count++;
					}
				}
			}

            // Only on the first layout with nothing focused, the first bucket gets focus. This
            // gives ProcessFocusedElement, which does nothing without a focused element, and arrow
            // navigation a starting point.
            if ( oldElements == null && this.focusedElement == null )
				FocusElement(this.colorElements[ 0 ]);
		}
		#endregion // PositionAndSizeColorBuckets

        #region OnPreMouseDown
        
        /// <summary>
        /// PreProcesses mouse down message
        /// </summary>
        /// <param name="msgInfo">Message info structure</param>
        /// <returns>True to stop processing of the message</returns>
        protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
        {
            // Mouse down takes keyboard focus, because FocusedElement reports null while the
            // control is unfocused and arrow keys need focus.
            if (!this.CustomColorBox.Focused) 
                this.CustomColorBox.Focus();
            return base.OnPreMouseDown(ref msgInfo);
        }
        #endregion // OnPreMouseDown

		#region PositionChildElements
		protected override void PositionChildElements()
		{	
			const int rightButtonWidth = 144;

			// The old children are kept aside so PositionAndSizeColorBuckets can reuse bucket
			// elements matched by their CustomColor. A fresh collection is then built from
			// scratch.
			UIElementsCollection oldElements  = this.childElementsCollection;
			this.childElementsCollection = null;

			if ( oldElements != null )
			{
                // The "more colors" button has the same type as the buckets, so it is taken out of
                // the pool that bucket reuse draws from. It lives in its own field and is added
                // back explicitly below.
                if (this.showMoreColorsButton != null)
                    oldElements.Remove(this.showMoreColorsButton);
			}
			
            if (this.CustomColorBox.DisplaysCustomColors)
            {
                this.PositionAndSizeColorBuckets(true, oldElements);
            }
            else
            {
                this.PositionAndSizeColorBuckets(false, oldElements);

                CustomColorBoxAutomaticTrackingButtonUIElement autoButton = this.AutomaticButton;

                // The top is 26 + 90, i.e. the grid top plus 5 rows of 18, so the "more colors"
                // button sits directly under the last bucket row.
                this.ShowMoreColorsButton.Rect = new Rectangle(2, 26 + 90, rightButtonWidth, 23);
                // The automatic button covers y 2 to 25, just above the bucket grid, which starts
                // at y = 26.
                autoButton.Rect = new Rectangle(2, 2, rightButtonWidth, 23);

                this.ShowMoreColorsButton.Text = Shared.SR.GetString("LDR_CustomColorBoxUIElement_MoreColors");
                autoButton.Text = Shared.SR.GetString("LDR_CustomColorBoxUIElement_Automatic");
                this.ChildElements.Add(this.ShowMoreColorsButton);
                this.ChildElements.Add(autoButton);
            }
			
			this.ChildElements.AddRange( this.colorElements );

			// After a rebuild, the cached selected element may now carry a different CustomColor.
			// Its pressed state is cleared and the element is looked up again by the selected
			// CustomColor.
			if ( this.SelectedElement != null && this.SelectedElement.CustomColor != this.SelectedColorBox )
			{
				this.selectedElement.ButtonState &= ~UIElementButtonState.StateButtonDown;
				this.selectedElement = this.GetElementWithColorBox(this.SelectedColorBox);	
			}

			// FocusedElement is null while the control lacks focus, so focus is only re-aimed here
			// when the control is focused.
			if ( this.FocusedElement != null && this.FocusedElement.CustomColor != this.FocusedColorBox )
				this.FocusElement(this.GetElementWithColorBox(this.FocusedColorBox));
		}
		#endregion // PositionChildElements

		#region ShowMoreColorsButton
        private CustomColorBoxHotTrackingButtonUIElement ShowMoreColorsButton
		{
			get
			{
                if (this.showMoreColorsButton == null)
                    this.showMoreColorsButton = new CustomColorBoxHotTrackingButtonUIElement(this, this.CustomColorBox.MoreColorsItem, true);

				return this.showMoreColorsButton ;
			}
		}
		#endregion // ShowMoreColorsButton

		#region AutomaticButton
        private CustomColorBoxAutomaticTrackingButtonUIElement AutomaticButton
		{
			get
			{
                if (this.automaticButton == null)
                    this.automaticButton = new CustomColorBoxAutomaticTrackingButtonUIElement(this, this.CustomColorBox.AutomaticColorItem);
				return this.automaticButton;
			}
		}
		#endregion // AutomaticButton

		#region CustomColorBox
		/// <summary>
		/// get the CustomColorBox this element belongs to. 
		/// </summary>
		internal Infragistics.Win.CustomColorBox CustomColorBox
		{
			get
			{
				return (CustomColorBox)this.Control;
			}
		}
		#endregion // CustomColorBox

		#region FocusElement
        /// <summary>
        /// Move the focus to the element specified. 
        /// </summary>
        /// <param name="newBucket">The element for which the color will be highlighted</param>
        internal void FocusElement(CustomColorBoxChildElement newBucket)
		{
			// Returning early on the same element avoids repeated invalidation and a duplicate
			// accessibility Focus event on every mouse move.
			if ( newBucket == this.focusedElement )	
				return;

			if ( this.focusedElement != null )
			{
				this.focusedElement.ButtonState &= ~UIElementButtonState.MouseDownAndOver;
				this.focusedElement.DirtyChildElements(true);
			}

			this.focusedElement = newBucket;

			if ( this.focusedElement != null ) 
			{
				// While a left or right button is held, the newly focused element shows as
				// pressed; otherwise it shows as hot.
				if (((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left)  == System.Windows.Forms.MouseButtons.Left) ||
					((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right))
					this.focusedElement.ButtonState |= UIElementButtonState.MouseDownAndOver;
				else
					this.focusedElement.ButtonState |= UIElementButtonState.MouseOver;
				this.focusedColor = this.focusedElement.CustomColor;
				this.focusedElement.DirtyChildElements(true);
			}
			else
			{
				this.focusedColor = null;
			}

			// Accessibility clients receive null when focus is cleared.
			this.CustomColorBox.InternalNotifyAccessibleClients(System.Windows.Forms.AccessibleEvents.Focus, this.focusedColor);
		}
		#endregion // FocusElement

		#region ShowColorPicker
        /// <summary>
        /// Calls a color picker dialog that allows the user to choose a color. 
        /// </summary>
        /// <remarks>
        /// <b>ShowColorPicker</b> calls a CommonColorDialog which is exposed by the CustomColorBox's MoreColors member.
        /// </remarks>
        internal void ShowColorPicker()
		{
			// Only a customizable focused element opens the dialog; otherwise the call does
			// nothing.
			if ( this.focusedElement != null && this.focusedElement.IsCustomizable )
				this.CustomColorBox.FireColorChanged(this.focusedElement.ShowColorPicker(this.focusedElement.CustomColor.Color));
		}
		#endregion // ShowColorPicker

		#region ShiftFocus
        /// <summary>
        /// Moves the color selection with an arrow key. 
        /// </summary>
        /// <param name="key">The key that has been pressed</param>
        /// <remarks>
        /// <p class="body">
        /// ShiftFocus is called internally by the CustomColorBox when it KeyDown method is called. This allows the CustomColorBox to contrl the selection of the colors via the keyboard.
        /// </p>
        /// </remarks>
        /// <seealso cref="CustomColorBox"/>
        internal void ShiftFocus(System.Windows.Forms.Keys key)
		{	
			if ( key != Keys.Up && key != Keys.Down && key != Keys.Left && key != Keys.Right )
				return;

            System.Windows.Forms.AccessibleNavigation navDirection;

            switch (key)
            {
                case Keys.Up:
                    navDirection = AccessibleNavigation.Up;
                    break;
                case Keys.Down:
                    navDirection = AccessibleNavigation.Down;
                    break;
                case Keys.Left:
                    navDirection = AccessibleNavigation.Left;
                    break;
                case Keys.Right:
                    navDirection = AccessibleNavigation.Right;
                    break;
                default:
                    return;
            }
            
			CustomColor  newFocusColorBox = this.CustomColorBox.Navigate(this.focusedColor, navDirection);

			if ( newFocusColorBox == null )
				return;

            // The element is found by its CustomColor context. If none is found, focus is cleared.
            this.FocusElement(this.GetDescendant(typeof(CustomColorBoxChildElement), newFocusColorBox) as CustomColorBoxChildElement);
		}
		#endregion // ShiftFocus

		#region ProcessFocusedElement
        /// <summary>
        /// Processes the color that is currently in focus. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// ProcessFocusedElement is called by the CustomColorBox when the Enter key is depressed. This causes the currently focused element to fire 
        /// a ColorChanged event, near the end of which the CustomColorBox will set its SelectedColor to the ProcessFocusedElement's Color.
        /// </p>
        /// <p class="body">
        /// Specifically speaking, all the <b>ProcessFocusedElement</b> method does is examine if the focused element is a custom color. If it 
        /// is then it calls in prompt for a custom color with the current focused color as the default color. If it isn't a custom color
        /// then it just sets the ChosenColor to that of the focusedElement.
        /// </p>
        /// </remarks>
        internal void ProcessFocusedElement()
		{
            if (this.focusedElement == null)
                return;

            if (this.focusedElement.IsCustomizable)
            {
                // An empty bucket seeds the dialog with the box's current color instead of an
                // empty one.
                if (this.focusedElement.Color.IsEmpty)
                    this.CustomColorBox.FireColorChanged(this.focusedElement.ShowColorPicker(this.CustomColorBox.Color));
                else
                    this.CustomColorBox.FireColorChanged(this.focusedElement.ShowColorPicker(this.focusedElement.Color));
            }
            else
                this.CustomColorBox.FireColorChanged(this.focusedElement.Color);
		}
		#endregion // ProcessFocusedElement

		#region MatchesRGBA
		private bool MatchesRGBA(System.Drawing.Color lVal, System.Drawing.Color rVal)
		{
			return lVal.ToArgb() == rVal.ToArgb();
		}
		#endregion // MatchesRGBA

		#region FocusedColorBox
        internal CustomColor FocusedColorBox
		{
			get
			{
				return this.focusedColor;
			}
			set
			{
				if (value == this.focusedColor)
					return;

				this.FocusElement(this.GetElementWithColorBox(value));
			}
		}
		#endregion // FocusedColorBox

		#region SelectedColorBox
		internal CustomColor SelectedColorBox
		{
			get
			{
				return this.selectedColor;
			}
			set
			{
				if (this.selectedColor == value)
					return;

				if ( this.selectedElement != null )
				{
					this.selectedElement.ButtonState &= ~UIElementButtonState.StateButtonDown;
					this.selectedElement.DirtyChildElements(true);
				}

				// An empty color counts as no selection, so a bucket with an empty color can never
				// become the selected element.
				if ( value == null || value.Color.IsEmpty )
				{
					this.selectedColor = null;
					this.selectedElement = null;
				}
				else
				{
					this.selectedColor	 = value;
					this.selectedElement = GetElementWithColorBox(value);
				}

				if ( this.selectedElement != null )
				{
					this.selectedElement.ButtonState |= UIElementButtonState.StateButtonDown;
					this.selectedElement.DirtyChildElements(true);
				}

				this.CustomColorBox.InternalNotifyAccessibleClients(System.Windows.Forms.AccessibleEvents.Selection, this.selectedColor);			
				// Focus follows the selection. It is set after the Selection notification, so
				// clients see Selection before Focus.
				this.FocusedColorBox = value;
			}
		}
		#endregion // SelectedColorBox

		#region GetCustomColorBox
		private Infragistics.Win.CustomColor GetCustomColorBox(Color value)
		{

			// The automatic item is checked first, but only while its button is shown.
			if ( this.CustomColorBox.ShowAutomaticColorButton && this.CustomColorBox.AutomaticColorItem.Color == value )
				return this.CustomColorBox.AutomaticColorItem;


			CustomColor[] CCs = this.CustomColorBox.ColorBoxes;

			foreach( CustomColor cc in CCs )
			{
				// System.Drawing.Color equality also compares name and kind, so a named color and
				// an ARGB color with the same channels do not match. The first matching box wins.
				if ( cc.Color == value )
					return cc;
			}

			return null;
		}
		#endregion // GetCustomColorBox
		#region GetElementWithColorBox
		/// <summary>
		/// get the CustomColorBoxChildElement with this CustomColor associated with it.
		/// </summary>
		private CustomColorBoxChildElement GetElementWithColorBox(Infragistics.Win.CustomColor value)
		{
			return this.GetDescendant(typeof(CustomColorBoxChildElement), value) as CustomColorBoxChildElement;
		}
		#endregion // GetElementWithColorBox

		#region GetElementWithColor
		private CustomColorBoxChildElement GetElementWithColor( System.Drawing.Color value )
		{
			CustomColor colorBox = this.GetCustomColorBox( value );

			if ( colorBox == null )
				return null;

			return this.GetElementWithColorBox( colorBox );
		}
		#endregion // GetElementWithColor

		#region SelectedColor
        /// <summary>
        /// The property that is set by the CustomColorBox in it properties <b>Color</b>. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// SelectedColor is not intended to be public and is solely to be used in conjunction with <b>CustomColorBox.Colors</b>
        /// </p>
        /// </remarks>
        internal Color SelectedColor
		{
			get
			{
				if ( this.SelectedColorBox == null )
					return Color.Empty;

				return this.SelectedColorBox.Color;
			}
			set
			{
				if ( value == this.SelectedColor )
					return;

				// Child elements are built first, since the lookup below searches descendants for
				// the element holding the box.
				this.VerifyChildElements();

				// Several boxes can hold the same color. Preferring the focused one keeps the
				// selection on the bucket the user acted on rather than the first match.
				if ( this.FocusedColorBox != null && value == this.FocusedColorBox.Color )
				{
					this.SelectedColorBox = this.FocusedColorBox;
					return;
				}

				this.SelectedColorBox = GetCustomColorBox(value);
			}
		}
		#endregion // SelectedColor

		#region FocusedElement
		internal CustomColorBoxChildElement FocusedElement
		{
			get
			{
				// We don't want to have the element in focus if the 
				// control doesn't have focus.
				if ( !this.Control.Focused )
					return null;

				return this.focusedElement;
			}
		}
		#endregion // FocusedElement

		#region SelectedElement
		internal CustomColorBoxChildElement SelectedElement
		{
			get
			{
				return this.selectedElement;
			}
		}
		#endregion // SelectedElement

		#region GetIndexOfColorBucket
		internal int GetIndexOfColorBucket( CustomColorBoxHotTrackingButtonUIElement element )
		{
			// Returns -1 for elements not in the bucket array, such as the two buttons.
			return System.Array.IndexOf(this.colorElements,element);
		}
		#endregion // GetIndexOfColorBucket
	
		#region OnDispose
		/// <summary>
		/// overriden. used to perform cleanup of this UIElement.
		/// </summary>
		protected override void OnDispose()
		{
            // clean up children
            if (this.showMoreColorsButton != null)
            {
                // The cached buttons are disposed here as well, since in the custom layout they
                // are not among the children.
                this.showMoreColorsButton.Dispose();
                this.showMoreColorsButton = null;
            }

            if (this.automaticButton != null)
            {
                this.automaticButton.Dispose();
                this.automaticButton = null;
            }
			base.OnDispose ();
		}
		#endregion // OnDispose


        #region OnLostFocus

        /// <summary>
        /// Called when the control loses focus; clears the hot tracked state of the focused element.
        /// </summary>
        protected override void OnLostFocus(object sender, EventArgs e)
        {
            if (this.focusedElement != null)
            {
                // Losing focus removes the hot or pressed look but keeps focusedElement, so it can
                // be restored on focus.
                this.focusedElement.ButtonState &= ~UIElementButtonState.MouseDownAndOver;
                this.focusedElement.Invalidate();
            }

            base.OnLostFocus(sender, e);
        }
        #endregion //OnLostFocus	
	
        #region OnGotFocus

        /// <summary>
        /// Called when the control gets focus; restores the hot tracked state of the focused element.
        /// </summary>
        /// <param name="sender">Specifies the source of the event</param> 
        /// <param name="e">Specifies the EventArgs</param>
        protected override void OnGotFocus(object sender, System.EventArgs e)
        {
            if (this.focusedElement != null)
            {
				// On regaining focus the look matches the current mouse buttons, as in
				// FocusElement.
				if (((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left)  == System.Windows.Forms.MouseButtons.Left) ||
					((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right))
					this.focusedElement.ButtonState |= UIElementButtonState.MouseDownAndOver;
				else
					this.focusedElement.ButtonState |= UIElementButtonState.MouseOver;
                this.focusedElement.Invalidate();
            }
            
            base.OnGotFocus(sender, e);
        }
        #endregion //OnGotFocus
	}
}
