using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using DrawUtility = Infragistics.Win.DrawUtility;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElemenet for a SpinScrollButton
	/// </summary>
	public class SpinScrollButtonUIElement : ScrollButtonUIElement
	{
		/// <summary>
		/// Defaults to an item button when the four-argument constructor is used.
		/// </summary>
		private SpinButtonTypes spinButtonType = SpinButtonTypes.NextOrPreviousItem;

		/// <summary>
		/// Initializes a new instance of the SpinScrollButtonUIElement class.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		/// <param name="direction">The direction of the spin button.</param>
		/// <param name="autoRepeatDelay">Auto repeat delay.</param>
		/// <param name="initialDelay">Initial Delay.</param>
		/// <param name="buttonType">Spin button type.</param>
		public SpinScrollButtonUIElement(	SpinButtonUIElement	parent,
											ScrollButton		direction,
											int					autoRepeatDelay, 
											int					initialDelay,
											SpinButtonTypes		buttonType ) 
			:
			this( parent, direction, autoRepeatDelay, initialDelay ) 
		{
			this.spinButtonType = buttonType;
		}

		/// <summary>
		/// Initializes a new instance of the SpinScrollButtonUIElement class.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		/// <param name="direction">The direction of the spin button.</param>
		/// <param name="autoRepeatDelay">Auto repeat delay.</param>
		/// <param name="initialDelay">Initial Delay.</param>
		public SpinScrollButtonUIElement(	SpinButtonUIElement parent,
											ScrollButton		direction,
											int					autoRepeatDelay, 
											int					initialDelay ) 
			:
			base( parent, direction, autoRepeatDelay, initialDelay ) 
		{

		}

		/// <summary>
		/// Style for the Spin Button.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// The constructors accept only a SpinButtonUIElement parent, so this cast holds
				// for elements built through them; the style is whatever the parent resolves.
				return ((SpinButtonUIElement)this.Parent).ButtonStyle;
			}
		}

		/// <summary>
		/// Gets the spin button direction.
		/// </summary>
		public ScrollButton Direction 
		{ 
			get 
			{
				// Direction is the base scroll button type under another name; the parent uses it
				// for glyph rotation and for the spin direction.
				return this.ScrollButtonType;
			}
		}

		/// <summary>
		/// ScrollButtonUIElement.BaseArrowSizeOnSystemSize Override
		/// </summary>
		protected override bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns or sets the spin button type.
		/// </summary>
		public SpinButtonTypes SpinButtonType
		{
			get 
			{
				return this.spinButtonType;
			}

			set 
			{
				// Changing the type does not re-evaluate Enabled; the parent does that at layout
				// and after clicks.
				this.spinButtonType = value;
			}
		}

		/// <summary>
		/// UISpinButtonElement.InitializeDefaultAppearance Override
		/// </summary>
		/// <param name="appearanceData">Appearance object to initialize</param>
		/// <param name="requestedProps">Requested Appearance property values</param>
		protected override void InitializeDefaultAppearance(	ref AppearanceData		appearanceData,
																ref AppearancePropFlags	requestedProps
															)
		{
			// The back colour defaults to transparent unless already set, and the flag is cleared
			// so it is not resolved again.
			if ( !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor )  &&
				( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				// Always transparent
				appearanceData.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// UIElement.DrawTheme Override
		/// </summary>
		/// <param name="drawParams">UIElementDrawParameters</param>
		/// <returns>True if the theme was drawn, False if a theme was not drawn.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The parent's glyph drawing takes precedence; the system spin-button theme is used
			// only when the parent reports no custom draw.
			if ( ((SpinButtonUIElement)(this.Parent)).DrawThemedSpinButton( ref drawParams ) )
				return true;

			return XPThemes.SpinButton.DrawSpinButton( 
				this.Direction, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

		/// <summary>
		/// UIElement.DrawForeground Override
		/// </summary>
		/// <param name="drawParams">UIElementDrawParameters</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Unthemed drawing follows the same precedence: the parent first, then the base arrow
			// as a fallback.
			if ( ((SpinButtonUIElement)(this.Parent)).DrawSpinButtonForeground( ref drawParams ) )
				return;

			base.DrawForeground( ref drawParams );
		}
	}
}
