using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws a CheckBoxUIElement
	/// </summary>
	public class CheckBoxUIElement : ButtonWithTextUIElementBase, IButtonDrawStateSource
	{
		/// <summary>
		/// Creates a new CheckBoxUIElement.
		/// </summary>
		/// <param name="parent">The parent for this UIElement</param>
		public CheckBoxUIElement( UIElement parent ) : base( parent )
		{
			// Set the CheckAlign value to ContentAlignment.MiddleLeft which
			// is the default in Windows.
			//
			this.checkAlignValue = ContentAlignment.MiddleLeft;

            // --------------------------------------------------------------
            this.checkState = CheckState.Unchecked;
            // The checkbox passes itself as the draw-state source, so the indicator reads check
            // and button state back from this element.
            this.checkIndicator = new CheckIndicatorUIElement( this, this );
            this.checkIndicator.ThreeState = false;
			this.threeState = false;
            // --------------------------------------------------------------
		}

		#region CheckIndicator
		private CheckIndicatorUIElement checkIndicator;
		#endregion CheckIndicator

		#region ThreeState
        private bool threeState;

		/// <summary>
		/// Used to indicate where the check indicator will be placed. Defaults to ContentAlignment.MiddleLeft.
		/// </summary>
        protected ContentAlignment checkAlignValue;

        /// <summary>
        /// Initializes the check state
        /// </summary>
        /// <param name="threeState">whether the element supports the CheckState.Indeterminate state</param>
        /// <param name="checkState">The initial state.</param>
        public void InitializeState(bool threeState, CheckState checkState)
        {
            // Sets state without invalidating or raising a change notification; this is meant for
            // initial setup rather than for user changes.
            if (null != this.checkIndicator)
                this.checkIndicator.ThreeState = threeState;
            
            this.threeState = threeState;
            
			this.checkState = checkState;
		}

		/// <summary>
		/// Used to indicate whether or not this checkbox is a 3-state checkbox.
		/// </summary>
		public override bool ThreeState
		{
			get
			{
				return this.threeState;
			}
			set
			{
				// Only the Indeterminate state is redrawn, because the indicator's drawing depends
				// on CheckState, not on ThreeState.
				if ( this.threeState == value )
					return;

				this.threeState = value;
				this.checkIndicator.ThreeState = value;

				if ( !this.Parent.IsDrawing
					&& this.CheckState == CheckState.Indeterminate )
				{
					this.InvalidateBtnStateArea();
				}
			}
		}
	
        #endregion ThreeState


		#region CheckState
        // --------------------------------------------------------------
        private CheckState checkState;
        
        /// <summary>
        /// returns the CheckState
        /// </summary>
        CheckState IButtonDrawStateSource.CheckState
        {
            get { return this.CheckState; }
        }
        
        /// <summary>
        /// returns the ButtonState used to indicate whether the button element is 
        /// pressed or not.
        /// </summary>
        UIElementButtonState IButtonDrawStateSource.ElementButtonState
        {
            get { return this.ButtonState; }
        }
        
        /// <summary>
        /// determines the ButtonState of the check/image -- which is different than
        /// that of the element since the state is affected by whether the state is independant of
        /// the level of the button it is used in.
        /// </summary>
        ButtonState IButtonDrawStateSource.ButtonDrawState
        {
            get
            {
                ButtonState drawState = System.Windows.Forms.ButtonState.Normal;
                // Pushed only when the mouse is both down and over the element; a press dragged
                // off the element draws as normal.
                if ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
                    drawState |= System.Windows.Forms.ButtonState.Pushed;

                // Indeterminate also sets the Checked flag.
                if ( CheckState.Checked == this.checkState || CheckState.Indeterminate == this.checkState )
                    drawState |= System.Windows.Forms.ButtonState.Checked;

                if ( !this.Enabled )
                    drawState |= System.Windows.Forms.ButtonState.Inactive;
                // get the appearance from the button - if it is not a flat mode we need
                // to resolve it in order to figure out which flat mode is applied
                ControlUIElementBase _ControlElement = this.ControlElement;
                // The Flat flag is added only when a control element exists and its control is in
                // flat mode.
                if ( null != _ControlElement && _ControlElement.UltraControl.IsFlatMode )
                {
                    drawState |= System.Windows.Forms.ButtonState.Flat;
                }
    
                return drawState;
            }
        }
        // --------------------------------------------------------------

		/// <summary>
		/// Interfaces the UIControl object's treatment of Checked as a CheckState that may encompass
		/// the CheckState of Indeterminate.
		/// </summary>
		public override CheckState CheckState
        {
            get
            {
                return this.checkState;
            }
            
            set
            {
                if ( this.checkState != value )
				{
					this.checkState = value;

					// While the parent is drawing, the state changes silently. Otherwise this goes
					// through the base click path, not this class's override, so the state is not
					// cycled again; the base fires the click event only while the left button is
					// down.
					if ( !this.Parent.IsDrawing )
					{
						this.InvalidateBtnStateArea();
						base.OnClick( );
					}
				}
            }
        }
		#endregion CheckState

		#region CheckAlign
		/// <summary>
		/// Used to indicate where the check indicator will be placed. Defaults to ContentAlignment.MiddleLeft.
		/// </summary>
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlignValue;
			}
			set
			{
				// Combinations of ContentAlignment values are not defined members and throw here.
				if ( !Enum.IsDefined(typeof( ContentAlignment ), value ) )
					throw new ArgumentException();

				if ( value != this.checkAlignValue )
				{
					this.checkAlignValue = value;
					if ( !this.Parent.IsDrawing )
					{
						this.Invalidate();
					}
				}
			}
		}
		#endregion CheckAlign

		#region CheckSize
		/// <summary>
		/// The size of the check indicator.
		/// </summary>
		public virtual Size CheckSize
		{
			get
			{
				// Fixed 13x13 pixels. GetPrefferedSize in the image subclass also measures with
				// this size.
				return new Size( 13, 13 );
			}
		}
		#endregion CheckSize

		#region CheckRect
        /// <summary>
        /// The rectangle in which the check indicator is placed.
        /// </summary>
		public virtual Rectangle CheckRect
		{
			get
			{
				Rectangle rv = this.Rect;

				// ------------------------------------------------------------------
				Rectangle checkRect = new Rectangle( rv.Left, rv.Top, this.CheckSize.Width, this.CheckSize.Height );
				int xOffset = 0, yOffset = 0;
				// The default branch covers the Right alignments. For example, a 100x20 rect with
				// MiddleCenter gives xOffset (100-13)/2 = 43.
				switch ( this.checkAlignValue )
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.BottomLeft:
					case ContentAlignment.MiddleLeft:
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.MiddleCenter:
						xOffset = ( rv.Width - checkRect.Width ) / 2;
						break;
					default:
						xOffset = rv.Width - checkRect.Width;
						break;
				}

				// The default branch covers the Bottom alignments. For a 20 pixel tall rect,
				// Middle gives yOffset (20-13)/2 = 3.
				switch ( this.checkAlignValue )
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopCenter:
					case ContentAlignment.TopRight:
						break;
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						yOffset = ( rv.Height - checkRect.Height ) / 2;
						break;
					default:
						yOffset = rv.Height - checkRect.Height;
						break;
				}

				checkRect.Offset( xOffset, yOffset );

				return checkRect;
				// ------------------------------------------------------------------
			}
		}
		#endregion CheckRect

		#region TextRect
		/// <summary>
		/// The rectangle in which the text is placed calculated 
		/// based on CheckRect and text align.
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				// offsetting the button text so that it is adjacent to the check
				//
				Rectangle btnRect = this.rectValue;
				Rectangle checkRect = this.CheckRect;
				
				// We are giving it 2 pixels of gap between the check and the text.
				//
                // --------------------------------------------------------------
                int xGap = 2, yGap = 2;
                // Inflating by 2 on every side makes the 13x13 check take up 17x17 and moves its
                // origin by -2,-2.
                checkRect.Inflate( xGap, yGap );
                // --------------------------------------------------------------

				switch ( this.checkAlignValue )
				{
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					{
						// For Top and Middle center, the text goes below the check: it starts at
						// the inflated check's bottom and runs to the element's bottom.
						btnRect.Height = this.Rect.Bottom - checkRect.Bottom;
						btnRect.Offset( 0, checkRect.Bottom - this.Rect.Top );
						break;
					}
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
					{
						// For Right alignments the text keeps its left edge and gives up the
						// inflated check width on the right.
						btnRect.Width -= checkRect.Width;
						break;
					}
					case ContentAlignment.BottomCenter:
					{
						// For BottomCenter the text keeps its top and loses the inflated check
						// height at the bottom.
						btnRect.Height -= checkRect.Height;
						break;
					}
					default:
					{
						// Left alignments (and any other value): with the rect at (0,0,100,20) and
						// MiddleLeft, the check is at (0,3,13,13), inflated to (-2,1,17,17), and
						// the text rect becomes (17,0,83,20).
						btnRect.Width -= checkRect.Width;
						btnRect.Offset( checkRect.Width, 0 );
						break;
					}
				}
				
				return btnRect;
			}
		}
		#endregion TextRect

		#region ButtonState

		/// <summary>
		///		Identifies the current state of the button.
		/// </summary>
		/// <remarks>
		///		<para class="body">
		///		This property controls the current state of the button. It is used by 
		///		derived classes to provide whatever behavior is appropriate upon 
		///		change.
		///		For instance, the ButtonUIElement uses this property to determine the 
		///		proper background color or gradient. The <see cref="CheckBoxUIElement"/> 
		///		uses it to hightlight the check itself. When updating ButtonState,
		///		really only an invalidate is necessary.
		///		</para>
		/// </remarks>
		/// <seealso cref="CheckBoxUIElement"/>
		public override UIElementButtonState ButtonState
		{
            get
            {
                UIElementButtonState buttonState = base.ButtonState;
                switch ( this.CheckState )
                {
					case CheckState.Checked:
						// Checked reports as StateButtonDown so the check is highlighted as
						// pressed. Unchecked adds nothing.
						buttonState |= UIElementButtonState.StateButtonDown;
						break;

					case CheckState.Indeterminate:
						buttonState |= UIElementButtonState.Indeterminate;
						break;
                }
				
				return buttonState;
			}
        }
		#endregion ButtonState

		#region PositionChildElements
		/// <summary>
		/// Position and size all child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The collection is dropped rather than cleared. The adds below go through
			// ChildElements.
			this.childElementsCollection = null;

            // --------------------------------------------------------------
            if ( null == this.checkIndicator )
                return;

            this.ChildElements.Add( this.checkIndicator );
            // The check indicator is always added first; the text element is added only when text
            // has been assigned.
            this.checkIndicator.Rect = this.CheckRect;
            
            if ( null == this.textElement )
                return;
    
            this.ChildElements.Add( this.textElement );
            // Lets a left click on the text focus the element, like a click on the check.
            this.textElement.FocusableMouseButtons = MouseButtons.Left;
            this.textElement.Rect = this.TextRect;
            // --------------------------------------------------------------
        }
		#endregion PositionChildElements

		#region OnClick
		/// <summary>
		/// Processes a click.
		/// </summary>
		protected internal override void OnClick()
		{
			// The cycle is Unchecked, Checked, then Indeterminate only when ThreeState, then back
			// to Unchecked. The field is set directly, so the CheckState setter's repaint and base
			// click are bypassed.
			if ( this.leftButtonDown && this.CanClickButton )
			{
				if ( CheckState.Unchecked == this.checkState )
					this.checkState = CheckState.Checked;
				else if ( this.threeState && this.checkState == CheckState.Checked )
					this.checkState = CheckState.Indeterminate;
				else
					this.checkState = CheckState.Unchecked;

				// fire the inherited checkstate changed event
				this.OnCheckStateChange();
			}
			// --------------------------------------------------------------
			else
				base.OnClick( );
			// --------------------------------------------------------------
		}
		#endregion OnClick

		#region InvalidateBtnStateArea
		/// <summary>
		/// Invalidates the state areas (indicator images) of a child button. The default
		/// implementation invalidates the whole thing.
		/// </summary>
		protected override void InvalidateBtnStateArea()
		{
			// Only the indicator is repainted, not the text.
			if ( null != this.checkIndicator )
				this.checkIndicator.Invalidate( );
		}
		#endregion InvalidateBtnStateArea

		/// <summary>
		/// CheckBoxes don't support this UIElementButtonStyle since they have no
		/// borders and therefore the ButtonStyle exists only to support not drawing
		/// a back color.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// Always Borderless, whatever style the control uses.
				return UIElementButtonStyle.Borderless;
			}
		}

		#region InitAppearance

		/// <summary>
		/// Initializes the help properties and then eventually updates the values
		/// in the appearance.
		/// </summary>
		/// <param name="appearance">The appearance that is being updated.</param>
		/// <param name="requestedProps">Flags identifying the properties to get</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// merge in our appearance overrides
			if ( null != this.Appearance )
				this.Appearance.MergeData( ref appearance,
					ref requestedProps );
		}

		#endregion InitAppearance

		#region Utility Properties

		/// <summary>
		/// Determines if the check box will have a mouse active border
		/// regardless of the control style or the control state.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			// Always true, regardless of control style or state.
			get{ return true; }
		}

		#endregion Utility Properties
		#region DrawsBackColor
        // --------------------------------------------------------------		
        /// <summary>
        /// Specifies if the back color will be drawn.
        /// </summary>
        private bool drawBackColor = true;

        /// <summary>
        /// Specifies if the back color will be drawn.
        /// </summary>
        public bool DrawsBackColor
        {
            get { return this.drawBackColor; }
            set { this.drawBackColor = value; } 
        }
        // --------------------------------------------------------------
		#endregion // DrawsBackColor

		#region OnDrawBackColor

		/// <summary>
		/// Called when the back color of this checkbox is being drawn
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// if the drawsBackColor is enabled then call the
			// base class's method which does the actual drawing
			if ( this.drawBackColor )
				base.DrawBackColor( ref drawParams );
		}
		#endregion // OnDrawBackColor

		#region TextArea
		/// <summary>
		/// Returns the cached rectangle in which the text will be drawn.
		/// </summary>
		public Rectangle TextArea
		{
			get
			{
				// Reads straight from the text element.
				return this.textElement.TextArea;
			}
		} 
		#endregion // TextArea

		#region ReadOnly

		/// <summary>
		/// Used to specify that a checkbox is in readonly mode, i.e. it's 
		/// checked state cannot be modified.
		/// </summary>
		private bool readOnly = false;

		/// <summary>
		/// Used to specify that a checkbox is in readonly mode, i.e. it's 
		/// checked state cannot be modified.
		/// </summary>
		public bool ReadOnly
		{
			get { return this.readOnly; }
			// ReadOnly only affects user clicks through CanClickButton. Setting CheckState from
			// code still changes the state.
			set { this.readOnly = value; }
		}
		#endregion // ReadOnly

		#region CanClickButton

		internal protected override bool CanClickButton
		{
			get
			{
				// If the check box is in readonly mode, then disallow it from being clicked.
				//
				if ( this.readOnly )
					return false;

				return base.CanClickButton;
			}
		}

		#endregion // CanClickButton
	}
}
