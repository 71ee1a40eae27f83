using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws edit areas using the current XP theme.
	/// </summary>
	public class ThemedEdit : ThemeItemBase
	{
		internal ThemedEdit() : base("EDIT")
		{
		}

		/// <summary>
		/// Draws the edit area.
		/// </summary>
		/// <param name="editState">The state of the edit area.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">The rectangle to draw into.</param>
		/// <param name="clipRect">The clipping rectangle.</param>
		/// <returns>True if the edit area was drawn.</returns>
		public bool DrawEditArea(EditState editState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			// Every edit state uses this same part; only the state varies.
			int part = 1;
			// EditState values are cast straight to the theme state id, so they must keep their
			// numbers.
			int state = (int)editState;

			// The back color is filled first, so anything the theme part leaves uncovered still
			// shows it.
			drawParams.DrawBackColor(rect);

			return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect, true);
		}

		/// <summary>
		/// Returns the fill color of the edit area.
		/// </summary>
		public Color EditFillColor
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// Returns the fill color of a read only edit area.
		/// </summary>
		public Color EditFillColorReadOnly
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// Returns the text color of the edit area.
		/// </summary>
		public Color EditTextColor
		{
			get { return SystemColors.WindowText; }
		}

		/// <summary>
		/// Returns the text color of a read only edit area.
		/// </summary>
		public Color EditTextColorReadOnly
		{
			// Read-only text uses the normal text color; only the fill color differs.
			get { return this.EditTextColor; }
		}

		/// <summary>
		/// The states of an edit area.
		/// </summary>
		public enum EditState
		{
			/// <summary>
			/// Normal state.
			/// </summary>
			Normal = 1,

			/// <summary>
			/// Hot tracked state.
			/// </summary>
			Hot = 2,

			/// <summary>
			/// Selected state.
			/// </summary>
			Selected = 3,

			/// <summary>
			/// Disabled state.
			/// </summary>
			Disabled = 4,

			/// <summary>
			/// Focused state.
			/// </summary>
			Focused = 5,

			/// <summary>
			/// Read only state.
			/// </summary>
			ReadOnly = 6,

			/// <summary>
			/// Assist state.
			/// </summary>
			Assist = 7
		}
	}
}
