using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms ;
using Infragistics.Win ;


namespace Infragistics.Win
{
	/// <summary>
	/// Represents the basic functionality of an OptionButton.
	/// </summary>
	
	public class OptionButtonUIElement : ButtonWithTextUIElementBase, IButtonDrawStateSource
	{
		private CheckState				checkState;
		private OptionButtonIndicatorUIElement	checkIndicator;
		private ContentAlignment		checkAlign;
		private int                     textIndentation = 0;

		/// <summary>
		/// Initializes a new instance of <see cref="OptionButtonUIElement"/>.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public OptionButtonUIElement( UIElement parent  ) : base( parent )
		{
			this.checkAlign = ContentAlignment.MiddleLeft;
			this.checkState = CheckState.Unchecked;

			this.checkIndicator = new OptionButtonIndicatorUIElement( this, this );
		}

		/// <summary>
		/// Returns the button state we should use to drawing the element.  For OptionButtons we make it look like it is pressed when the
		/// button is checked so that the checked state is reflected even without the presence of themes.
		/// </summary>
		public override UIElementButtonState ButtonState
		{
			get
			{
				// first apply any states that are set by the element itself (e.g.,
				// focus or mouse over)
				UIElementButtonState state = base.ButtonState;

				// Only Checked adds StateButtonDown, so a checked button looks pressed even when
				// no theme is drawing it.
				if ( this.CheckState == CheckState.Checked )
					state |= UIElementButtonState.StateButtonDown;

				// return the resulting state
				return state;
			}
		}

		#region IButtonDrawStateSource Members

		CheckState IButtonDrawStateSource.CheckState
		{
			get
			{
				return this.CheckState;
			}
		}

		UIElementButtonState IButtonDrawStateSource.ElementButtonState
		{
			get
			{
				return this.ButtonState;
			}
		}

		ButtonState IButtonDrawStateSource.ButtonDrawState
		{
			get
			{
				System.Windows.Forms.ButtonState buttonDrawState = 0;

				if ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
					buttonDrawState |= System.Windows.Forms.ButtonState.Pushed;

				// Indeterminate draws as Checked here, although ButtonState only presses the
				// button for Checked.
				if ( CheckState.Checked == checkState || CheckState.Indeterminate == checkState )
					buttonDrawState |= System.Windows.Forms.ButtonState.Checked;

				if ( ! this.Enabled )
					buttonDrawState |= System.Windows.Forms.ButtonState.Inactive;

				return buttonDrawState;
			}
		}

		#endregion

		/// <summary>
		/// Overridden. Adds this element's child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Clearing the collection first lets each layout pass rebuild it without adding the
			// children twice. The indicator is always added before the text.
			this.childElementsCollection = null;

			if ( null == this.checkIndicator )
			{
				return;
			}

			ChildElements.Add( this.checkIndicator );

			this.checkIndicator.Rect = this.CheckRect;

			if ( null == this.textElement )
				return;

			ChildElements.Add( this.textElement );

			this.textElement.Rect = this.TextRect;
		}

		/// <summary>
		/// Default CheckBox indicator size.
		/// </summary>
		public virtual Size CheckSize
		{
			get
			{
				return new Size( OptionSetEditor.OPTION_BUTTON_SIZE, OptionSetEditor.OPTION_BUTTON_SIZE );
			}
		}

		/// <summary>
		/// Gets or sets additional indentation of the text.
		/// </summary>
		public virtual int TextIndentation
		{
			get { return this.textIndentation; }
			set { this.textIndentation = value; }
		}

		/// <summary>
		/// Calculates the check rect based on <see cref="CheckAlign"/>.
		/// </summary>
		public virtual Rectangle CheckRect
		{
			get
			{
				Rectangle rect = this.rectValue;
				Rectangle checkRect = new Rectangle( rect.Left, rect.Top, this.CheckSize.Width, this.CheckSize.Height );
				
				// Left and Top alignments keep an offset of zero. Integer division rounds down.
				// For example, a 100x20 rect with a 10x10 check and MiddleRight gives xOffset 90
				// and yOffset 5.
				int xOffset = 0, yOffset = 0;

				switch ( this.checkAlign )
				{
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
						xOffset = ( rect.Width - checkRect.Width ) / 2;
						break;
					case ContentAlignment.MiddleRight:
					case ContentAlignment.TopRight:
					case ContentAlignment.BottomRight:
						xOffset = (rect.Width - checkRect.Width);
						break;
				}

				switch ( this.checkAlign )
				{
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						yOffset = (rect.Height - checkRect.Height) / 2;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						yOffset = rect.Height - checkRect.Height;
						break;
				}
	
				checkRect.Offset( xOffset, yOffset );

				return checkRect;
			}
		}
	
		/// <summary>
		/// Overridden. Calculates the checkBox element rect.
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				Rectangle rect = this.rectValue;
				Rectangle checkRect = this.CheckRect;

				// Center alignments put the text below the check, and BottomCenter puts it above
				// by trimming the height. Right alignments trim the width without moving the text.
				// Left alignments move the text right past the check.
				switch ( this.checkAlign )
				{
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
						rect.Height = this.Rect.Bottom - checkRect.Bottom;
						rect.Offset( 0, checkRect.Bottom - this.Rect.Top );
						break;
					case ContentAlignment.BottomCenter:
						rect.Height -= checkRect.Height;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						rect.Width -= checkRect.Width;
						break;
					default:
						rect.Width -= checkRect.Width;
						rect.Offset( checkRect.Width, 0 );
						break;
				}
                
                // The indentation is applied after the alignment adjustment, so it is added on top
                // of any shift past the check.
                rect.X += this.textIndentation;
                rect.Width -= this.textIndentation;

				return rect;
			}
		}

		/// <summary>
		/// Will invalidate only the area of the element that paints the button and not
		/// the display text.
		/// </summary>
		protected override void InvalidateBtnStateArea()
		{
			// Only the indicator is repainted, which leaves the text area untouched.
			this.checkIndicator.Invalidate();
		}

		/// <summary>
		/// CheckState of the OptionButtonUIElement.
		/// </summary>
		public override CheckState CheckState
		{
			get { return checkState; }
			set
			{	
				// Assigning the current value is a no-op: nothing is invalidated and OnClick is
				// not raised. OnClick also stays silent for a change made while the parent is
				// drawing.
				if ( checkState != value )
				{
					checkState = value;
					
					// Dont call invalidate while painting this element
					// because we will get into an infinite loop with
					// some themes
					//
					if ( !this.Parent.IsDrawing )
					{
						this.InvalidateBtnStateArea();

						base.OnClick();
					}
				}
			}
		}

		/// <summary>
		/// ContentAlignment of the Check indicator starting point.
		/// </summary>
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlign;
			}
			set
			{
				// This rejects values that are not single named ContentAlignment members.
				if ( !Enum.IsDefined(typeof(ContentAlignment), value ) )
					throw new ArgumentException();

				if ( value != checkAlign )
				{
					checkAlign = value;

					// Dont call invalidate while painting this element
					// because we will get into an infinite loop with
					// some themes
					//
					if ( !this.Parent.IsDrawing )
						this.Invalidate();
				}
			}
		}

		/// <summary>
		/// The intrinsic style of the button. Typically used with UIElementButton elements. 
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Borderless; }		// how the button should draw intrinsically if the parent element isn't themed
		}

		/// <summary>
		/// Indicates whether the mouse enter/leave/move notifications should be active.
		/// </summary>
		protected override bool IsButtonStyleMouseActive 
		{
			get { return true; }
		}

		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		/// <returns>The new checkState.</returns>
		protected override bool ButtonClick()
		{
			// A click only moves Unchecked to Checked and never clears the check. Checked and
			// Indeterminate stay as they are. The field is written directly, so the CheckState
			// setter's invalidation and OnClick do not run from here.
			if ( (int)checkState == (int)CheckState.Unchecked )
				checkState = CheckState.Checked;
			
			return true;
		}
	}
}
