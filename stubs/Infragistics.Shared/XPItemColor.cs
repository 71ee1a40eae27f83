// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Drawing;

namespace Infragistics.Shared
{
	/// <summary>
	/// The Office XP style colours of hot-tracked and pressed items, blended from the
	/// current system colours, and an HLS colour helper.
	/// </summary>
	public sealed class XPItemColor
	{
		private XPItemColor()
		{
		}

		#region Colours

		/// <summary>The border of a hot-tracked or pressed item.</summary>
		public static Color HighlightBorder
		{
			get { return SystemColors.Highlight; }
		}

		/// <summary>The back colour of a hot-tracked item.</summary>
		public static Color HighlightMouseOver
		{
			get { return Blend( SystemColors.Highlight, SystemColors.Window, 0.3f ); }
		}

		/// <summary>The back colour of an item the mouse is pressed on.</summary>
		public static Color HighlightMouseDown
		{
			get { return Blend( SystemColors.Highlight, SystemColors.Window, 0.5f ); }
		}

		/// <summary>The back colour of a checked (state) tool that is pressed.</summary>
		public static Color HighlightStateToolPressed
		{
			get { return Blend( SystemColors.Highlight, SystemColors.Window, 0.2f ); }
		}

		/// <summary>The back colour of a dropped-down menu.</summary>
		public static Color MenuDroppedBackColor
		{
			get { return Blend( SystemColors.Control, SystemColors.Window, 0.25f ); }
		}

		/// <summary>The border of a dropped-down menu.</summary>
		public static Color MenuDroppedBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>The back colour of the image column of a menu.</summary>
		public static Color MenuIconArea
		{
			get { return Blend( SystemColors.Control, SystemColors.Window, 0.8f ); }
		}

		/// <summary>The colour of a separator between tools.</summary>
		public static Color ToolSeparator
		{
			get { return Blend( SystemColors.ControlDark, SystemColors.Window, 0.7f ); }
		}

		private static Color Blend( Color color, Color background, float colorPart )
		{
			return Color.FromArgb(
				(int)( color.R * colorPart + background.R * ( 1 - colorPart ) ),
				(int)( color.G * colorPart + background.G * ( 1 - colorPart ) ),
				(int)( color.B * colorPart + background.B * ( 1 - colorPart ) ) );
		}

		#endregion // Colours

		#region ColorFromHLS

		/// <summary>
		/// Returns the colour of the specified hue (0 to 360), luminance and saturation
		/// (0 to 1; larger values are taken as 1).
		/// </summary>
		public static Color ColorFromHLS( float hue, float luminance, float saturation )
		{
			luminance = Math.Max( 0f, Math.Min( 1f, luminance ) );
			saturation = Math.Max( 0f, Math.Min( 1f, saturation ) );

			if ( saturation == 0f )
			{
				int gray = (int)Math.Round( luminance * 255 );
				return Color.FromArgb( gray, gray, gray );
			}

			float q = luminance < 0.5f ? luminance * ( 1f + saturation ) : luminance + saturation - luminance * saturation;
			float p = 2f * luminance - q;
			float h = ( ( hue % 360f ) + 360f ) % 360f / 360f;

			return Color.FromArgb(
				HueToComponent( p, q, h + 1f / 3f ),
				HueToComponent( p, q, h ),
				HueToComponent( p, q, h - 1f / 3f ) );
		}

		private static int HueToComponent( float p, float q, float t )
		{
			if ( t < 0f )
				t += 1f;
			if ( t > 1f )
				t -= 1f;

			float value;

			if ( t < 1f / 6f )
				value = p + ( q - p ) * 6f * t;
			else if ( t < 0.5f )
				value = q;
			else if ( t < 2f / 3f )
				value = p + ( q - p ) * ( 2f / 3f - t ) * 6f;
			else
				value = p;

			return (int)Math.Round( Math.Max( 0f, Math.Min( 1f, value ) ) * 255 );
		}

		#endregion // ColorFromHLS
	}
}
