using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws toolbar buttons using the current XP theme.
	/// </summary>
	public class ThemedToolbar : ThemeItemBase
	{
		internal ThemedToolbar() : base("TOOLBAR")
		{
		}

		/// <summary>
		/// Draws a toolbar button.
		/// </summary>
		/// <param name="splitButton">True if the button is a split button.</param>
		/// <param name="dropDownButton">True if the button has a drop down.</param>
		/// <param name="buttonState">The state of the button.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">The rectangle to draw into.</param>
		/// <param name="clipRect">The clipping rectangle.</param>
		/// <returns>True if the button was drawn.</returns>
		public bool DrawToolbarButton(bool splitButton, bool dropDownButton, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			int part;

			// A split button that also has a drop-down takes precedence over either flag alone.
			if (splitButton && dropDownButton)
				part = 4;
			else if (splitButton)
				part = 3;
			else if (dropDownButton)
				part = 2;
			else
				part = 1;

			int state;
			bool isChecked = (buttonState & UIElementButtonState.StateButtonDown) != 0;
			bool isEnabled = (buttonState & UIElementButtonState.Inactive) == 0;
			bool isMouseOver = (buttonState & UIElementButtonState.MouseOver) != 0;
			bool isMouseDown = (buttonState & UIElementButtonState.MouseDown) != 0;

			// The order matters: disabled beats every mouse flag, pressed beats checked, and
			// checked-and-hot beats plain hot. A disabled checked button gets the same state id as
			// an enabled checked one.
			if (!isEnabled && isChecked)
				state = 5;
			else if (!isEnabled)
				state = 4;
			else if (isMouseDown && isMouseOver)
				state = 3;
			else if (isChecked && isMouseOver)
				state = 6;
			else if (isChecked)
				state = 5;
			else if (isMouseOver)
				state = 2;
			else
				state = 1;

			return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
		}
	}
}
