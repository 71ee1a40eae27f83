namespace Infragistics.Win.IGControls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// Helpers of the menu items and controls of the IGControls namespace: brushes and
	/// pens of system colours, and the text of a menu shortcut.
	/// </summary>
	internal sealed class Utilities
	{
		/// <summary>
		/// Holds only static helpers and is never instantiated.
		/// </summary>
		private Utilities()
		{
		}

		#region Brushes, pens and colours

		/// <summary>
		/// Creates a solid brush of the colour (a system colour is taken by its current value).
		/// </summary>
		internal static Brush CreateSolidBrush( Color color )
		{
			return Infragistics.Win.Utilities.CreateSolidBrush( color );
		}

		/// <summary>
		/// Creates a pen of the colour and width (a system colour is taken by its current value).
		/// </summary>
		internal static Pen CreatePen( Color color, float width )
		{
			return Infragistics.Win.Utilities.CreatePen( color, width );
		}

		/// <summary>
		/// Returns a system colour as the plain colour of its current value.
		/// </summary>
		internal static Color GetNonSystemColor( Color color )
		{
			return Infragistics.Win.Utilities.GetNonSystemColor( color );
		}

		#endregion // Brushes, pens and colours

		#region GetLocalizedShortcutString

		/// <summary>
		/// Returns the text that a menu shows for the shortcut, such as "Ctrl+C", with
		/// the key names of the current culture; an empty string for no shortcut.
		/// </summary>
		internal static string GetLocalizedShortcutString( Shortcut shortcut )
		{
			// No shortcut yields no text, so nothing is drawn for it.
			if ( shortcut == Shortcut.None )
				return string.Empty;

			TypeConverter converter = TypeDescriptor.GetConverter( typeof( Keys ) );

			// Shortcut values are Keys combinations, so the cast is direct. Key names follow the
			// current UI culture.
			return converter.ConvertToString( null, CultureInfo.CurrentUICulture, (Keys)shortcut );
		}

		#endregion // GetLocalizedShortcutString
	}
}
