using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Security.Permissions;
using Infragistics.Shared;
using CoordinateSpace = System.Drawing.Drawing2D.CoordinateSpace;

namespace Infragistics.Win
{    
	/// <summary>
	/// A base class used to reference and cache a vilual style API theme descriptio.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class is used to reference and cache a vilual style API theme description, which defines the visual appearance of one or more UI elements.</para>
	/// <para class="body">ThemeItemBase derived objects can be acquired through the appropriate public properties, generally on the UltraControl that you'd like to theme.  For example, the ThemedScrollBar property on the UltraGrid class will retreive the VisualStyleRenderer initialized with the current scrollbar theme.</para>
	/// <para class="body">These objects can then be used to determine the appropriate visual style state for a UI element, as well as have visual style specific (non-standard) GDI API's invoked on them.  This latter feature can be used to correctly theme custom UI elements whose appearance is influenced by visual style theming.</para>
	/// </remarks>
	public class ThemeItemBase
	{
		private readonly string className;

		// Used to store the cached theme handle.  This handle is released
		// in ResetThemeHandle.
		//
		private IntPtr	hTheme = IntPtr.Zero;

		internal ThemeItemBase( string classList )
		{
			this.className = classList;
		}

		internal void ResetThemeHandle() 
		{
			if ( hTheme == IntPtr.Zero )
				return;

			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Close the cached handle.
				//
				XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}
			catch
			{
			}	

			hTheme = IntPtr.Zero;

			this.ThemeHandleReset();
		}

		private IntPtr ThemeHandle
		{
			get
			{
				// NOTE: we need to cache the theme handle and not retreive it for
				// each DrawBackground call
				//
				if ( XPThemes.ThemesSupported == false )
					return IntPtr.Zero;

				// Retreive the theme handle if it doesn't already exist.
				//
				if ( hTheme == IntPtr.Zero )
				{
					try
					{
						SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						sp.Assert();

						hTheme = XPThemes.NativeWindowMethods.OpenThemeData( IntPtr.Zero, this.className );
					}
					catch
					{
					}	
				}

				return hTheme;
			}
		}

		#region GetThemeBackgroundExtent Unused By Infragistics

		/// <summary>
		/// Calculates the full background area of an item from its content area.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API does not take into account any borders which may be necessary for the particular state of the item being returned.  We recommend using GetBorders() or utilizing the UI element borders for this purpose.</para>
		/// </remarks>
		/// <returns>Returns a rectangle which describes the theme background area needed to hold the specified content rect.</returns>
		/// <param name="drawParams"></param>
		/// <param name="rect"></param>
		/// <param name="partId"></param>
		/// <param name="transformRect"></param>
		/// <param name="stateId"></param>
		internal Rectangle GetThemeBackgroundExtent( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId,
			Rectangle rect,
			bool transformRect )
		{
			Graphics graphics = drawParams.Graphics;

			if ( XPThemes.ThemesSupported == false )
				return Rectangle.Empty;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return Rectangle.Empty;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Apply the graphics transformation to the rectangles before drawing.
				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return Rectangle.Empty;

				// do we have to transform the rect point
				//
				if ( transformRect )
				{
					Point[] points = new Point[1] { rect.Location };
					graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
					rect.Location = points[0];
				}

				// convert the region out
				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT( rect );
				
				// Get the item's background extents.
				//
				XPThemes.NativeWindowMethods.RECT r2 = r;
				XPThemes.NativeWindowMethods.GetThemeBackgroundExtent( hTheme, hdc, partId, stateId, ref r, ref r2 );	
				Rectangle rather = new Rectangle( r2.left, r2.top, r2.right - r2.left, r2.bottom - r2.top );

				return rather;
			}
			catch( Exception )
			{
				return Rectangle.Empty;
			}
			finally
			{ 
				// Release the device context if one was obtained.
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 
			}
		}

		#endregion //GetThemeBackgroundExtent Unused By Infragistics

		#region GetThemeBackgroundContentRect

		/// <summary>
		/// Calculates the area of an item which is theme background content.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API does not take into account any borders which may be necessary for the particular state of the item being returned.  We recommend using GetBorders() or utilizing the UI element borders for this purpose.</para>
		/// </remarks>
		/// <returns>Returns a rectangle which describes the portion of the specified rect which contains theme background content (i.e. doesn't include any borders).</returns>
		/// <param name="drawParams"></param>
		/// <param name="rect"></param>
		/// <param name="partId"></param>
		/// <param name="transformRect"></param>
		/// <param name="stateId"></param>
		internal Rectangle GetThemeBackgroundContentRect( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId,
			Rectangle rect,
			bool transformRect )
		{
			Graphics graphics = drawParams.Graphics;

			if ( XPThemes.ThemesSupported == false )
				return Rectangle.Empty;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return Rectangle.Empty;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Apply the graphics transformation to the rectangles before drawing.
				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return Rectangle.Empty;

				// do we have to transform the rect point
				//
				if ( transformRect )
				{
					Point[] points = new Point[1] { rect.Location };
					graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
					rect.Location = points[0];
				}

				// convert the region out
				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT( rect );
				
				// Get the item's background extents (without borders).
				//
				XPThemes.NativeWindowMethods.RECT r2 = r;
				XPThemes.NativeWindowMethods.GetThemeBackgroundContentRect( hTheme, hdc, partId, stateId, ref r, ref r2 );	
				Rectangle rather = new Rectangle( r2.left, r2.top, r2.right - r2.left, r2.bottom - r2.top );

				return rather;
			}
			catch( Exception )
			{
				return Rectangle.Empty;
			}
			finally
			{ 
				// Release the device context if one was obtained.
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 
			}
		}

		#endregion //GetThemeBackgroundContentRect

		#region DrawThemeBackground

		/// <summary>
		/// Draws the appropriate themed rectangular background for the given state ID.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeBackground() native method (see MSDN for more information on this).  It shouldn't be used unless you intend on drawing the background of an item from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.
		/// </para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="partId">The part id of the item being drawn.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="rect">The rectangle in which to draw the item.  Must be the original rectangle and not a transformed version, even if the Interface callBeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <returns>Returns true if the API succeeded; false otheriwse.</returns>
		internal bool DrawThemeBackground( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId,
			Rectangle rect,
			Rectangle clipRect )
		{
			if ( XPThemes.ThemesSupported == false )
				return false;

			return this.DrawThemeBackground( ref drawParams, partId, stateId, rect, clipRect, false );
		}

		/// <summary>
		/// Draws the appropriate themed rectangular background for the given state ID.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeBackground() native method (see MSDN for more information on this).  It shouldn't be used unless you intend on drawing the background of an item from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.
		/// </para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="partId">The part id of the item being drawn.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="rect">The rectangle in which to draw the item.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <param name="excludeContentArea">Whether or not to exclude the content area of this item from the region drawn to.</param>
		/// <returns>Returns true if the API succeeded; false otheriwse.</returns>
		internal bool DrawThemeBackground( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId,
			Rectangle rect,
			Rectangle clipRect,
			bool excludeContentArea )
		{
			Graphics graphics = drawParams.Graphics;

			if ( XPThemes.ThemesSupported == false )
				return false;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return false;

			if ( rect.Width == 0 || rect.Height == 0 )
				return true;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			IntPtr bitmapDC = IntPtr.Zero;
			IntPtr alphaBitmap = IntPtr.Zero;
			IntPtr alphaBitmapObjectDeselected = IntPtr.Zero;
			int drawSavedDC = 0;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Apply the graphics transformation to the rectangles before drawing.
				//
				Point[] points = new Point[] { rect.Location, clipRect.Location };
				graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
				rect.Location = points[ 0 ];
				clipRect.Location = points[ 1 ];

				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return false;

				if ( excludeContentArea )
				{
					drawSavedDC = XPThemes.NativeWindowMethods.SaveDC( hdc );

					// Calculate the inner rect of the passed in rect, so we can exclude the interior 
					// portion of the item when drawing.
					//
					XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT( rect );
					XPThemes.NativeWindowMethods.RECT r2 = r;
					XPThemes.NativeWindowMethods.GetThemeBackgroundContentRect( hTheme, hdc, partId, stateId, ref r, ref r2 );	
					XPThemes.NativeWindowMethods.ExcludeClipRect( hdc, r2.left, r2.top, r2.right, r2.bottom ); 
				}

				// Draw the background.
				//
				int alpha = drawParams.DrawPhaseAlphaLevel;
				if ( drawParams.AlphaBlendMode != AlphaBlendMode.Optimized || alpha <= 0 || alpha >= 255 )
				{
					XPThemes.NativeWindowMethods.RECT ncr = new XPThemes.NativeWindowMethods.RECT( rect );
					XPThemes.NativeWindowMethods.RECT cr = new XPThemes.NativeWindowMethods.RECT( clipRect );

					// Draw the background.
					//
					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hdc, partId, stateId, ref ncr, ref cr );
				}
				else
				{
					// Draw the background in GDI's Device Independent Bitmap format so we can 
					// alpha blend it into the OS contxt.  This is needed since we need to alpha blend
					// not the image, but the alpha channel of the returned image.
					//
					bitmapDC = NativeWindowMethods.CreateCompatibleDC( hdc );
					Graphics cachedGraphics = DrawUtility.GetCachedGraphics( drawParams.ControlElement.Control );
					alphaBitmap = NativeWindowMethods.CreateDibSection( bitmapDC, rect.Width, rect.Height, cachedGraphics );
					DrawUtility.ReleaseCachedGraphics( cachedGraphics );

					alphaBitmapObjectDeselected = NativeWindowMethods.SelectObject( bitmapDC, alphaBitmap );

					// Copy the background rectangle directly from the destination DC.
					//
					NativeWindowMethods.BitBlt( bitmapDC, 0, 0, rect.Width, rect.Height, hdc, rect.X, rect.Y, 0x00CC0020 ); // SRCCOPY

					XPThemes.NativeWindowMethods.RECT ncr = new XPThemes.NativeWindowMethods.RECT( 0, 0, rect.Width, rect.Height );
					XPThemes.NativeWindowMethods.RECT cr = new XPThemes.NativeWindowMethods.RECT( 0, 0, rect.Width, rect.Height );

					// Draw the background in the back buffer.
					//
					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, bitmapDC, partId, stateId, ref ncr, ref cr );

					// Perform the alpha blend.
					//
					int blendAlpha = alpha * 0x10000; // place the alpha in the source constant alpha byte
					Rectangle blendRect = rect;
					blendRect.Intersect( clipRect );
					NativeWindowMethods.AlphaBlend( 
						hdc, 
						blendRect.X, blendRect.Y, blendRect.Width, blendRect.Height, 
						bitmapDC,
						blendRect.X - rect.X,
						blendRect.Y - rect.Y,
						blendRect.Width, blendRect.Height, 
						blendAlpha
						);
				}

				return true;
			}
			catch( Exception )
			{
				return false;
			}
			finally
			{ 
				// RestoreDC
				//
				if ( hdc != IntPtr.Zero && drawSavedDC != 0 )
					XPThemes.NativeWindowMethods.RestoreDC( hdc, drawSavedDC );

				// Release the device context if one was obtained.
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 

				// delete the intrim dib and dc
				//
				if ( alphaBitmap != IntPtr.Zero )
				{
					NativeWindowMethods.SelectObject( bitmapDC, alphaBitmapObjectDeselected );
					NativeWindowMethods.DeleteObject( alphaBitmap );
				}

				if ( bitmapDC != IntPtr.Zero )
					NativeWindowMethods.DeleteDC( bitmapDC );
			}
		}

		/// <summary>
		/// Draws the appropriate themed rectangular background for the given state ID into the specified Graphics object.
		/// </summary>
		/// <param name="g">The Graphics object to draw into.</param>
		/// <param name="partId">The part id of the item being drawn.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <param name="rect">The rectangle in which to draw the item.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <returns>Returns true if the API succeeded; false otheriwse.</returns>
		internal bool DrawThemeBackground( 
			Graphics g,
			int partId, 
			int stateId,
			Rectangle rect,
			Rectangle clipRect )
		{
			if ( g == null )
				throw new ArgumentNullException();

			if ( XPThemes.ThemesSupported == false )
				return false;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return false;

			IntPtr hdc = IntPtr.Zero;

			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Map both rectangles into device coordinates.
				//
				Point[] points = new Point[] { rect.Location, clipRect.Location };
				g.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
				rect.Location = points[ 0 ];
				clipRect.Location = points[ 1 ];

				hdc = g.GetHdc();

				if ( hdc == IntPtr.Zero )
					return false;

				XPThemes.NativeWindowMethods.RECT ncr = new XPThemes.NativeWindowMethods.RECT( rect );
				XPThemes.NativeWindowMethods.RECT cr = new XPThemes.NativeWindowMethods.RECT( clipRect );

				XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hdc, partId, stateId, ref ncr, ref cr );
				return true;
			}
			catch( Exception )
			{
				return false;
			}
			finally
			{
				if ( hdc != IntPtr.Zero )
					g.ReleaseHdc( hdc );
			}
		}

		/// <summary>
		/// Draws the appropriate themed text for the given state ID.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeText() native method (see MSDN for more information on this).  It shouldn't be used unless you intend on drawing the text of an item from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.
		/// </para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="text">The text to draw</param>
		/// <param name="enabled">Whether the item is enabled or not</param>
		/// <param name="stringFormat">The StringFormat used to format the generic text and specify the text to be displayed</param>
		/// <param name="partId">The part id of the item being drawn.</param>
		/// <param name="rect">The rectangle in which to draw the item.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <returns>Returns true if the API succeeded; false otheriwse.</returns>
		internal bool DrawThemeText( 
			ref UIElementDrawParams drawParams,
			string text,
			bool enabled,
			StringFormat stringFormat,
			int partId, 
			int stateId,
			Rectangle rect )
		{
			// allow a null to be drawn like an empty string for cases where
			// we may pass the text value back practically
			//
			if ( text == null )
				return true;

			Graphics graphics = drawParams.Graphics;

			if ( XPThemes.ThemesSupported == false )
				return false;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return false;

			if ( text.Length == 0 )
				return true;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Apply the graphics transformation to the rectangles before drawing.
				//
				Point[] points = new Point[] { rect.Location };
				graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
				rect.Location = points[ 0 ];

				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return false;

				// convert the region, equivolent to the control bounds
				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT( rect );

				// Set text drawing flags (these handled in StringFormat).
				//
				XPThemes.NativeWindowMethods.TextFlags flags = XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;

				if ( stringFormat != null )
				{
					StringFormatFlags format = stringFormat.FormatFlags;

					if ( (format & StringFormatFlags.LineLimit) == StringFormatFlags.LineLimit )
					{
						// Cannot find API that maps directly.
						flags |= XPThemes.NativeWindowMethods.TextFlags.DT_EDITCONTROL;
					}

					if ( (format & StringFormatFlags.NoWrap) == StringFormatFlags.NoWrap )
						flags |= XPThemes.NativeWindowMethods.TextFlags.DT_SINGLELINE;

					bool rtlReading = (format & StringFormatFlags.DirectionRightToLeft) == StringFormatFlags.DirectionRightToLeft;
					if ( rtlReading )
						flags |= XPThemes.NativeWindowMethods.TextFlags.DT_RTLREADING;

					switch ( stringFormat.Alignment )
					{
						case StringAlignment.Center:
						{
							// Center item horizontally in the cell.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_CENTER;
							break;
						}
						// Aligment is automatically mirrored for rtl reading.

						case StringAlignment.Far:
						{
							// Item is right-aligned
							if ( !rtlReading )
								flags |= XPThemes.NativeWindowMethods.TextFlags.DT_RIGHT;
							break;
						}
						case StringAlignment.Near:
						{
							// Item is left-aligned
							if ( rtlReading )
								flags |= XPThemes.NativeWindowMethods.TextFlags.DT_RIGHT;
							break;
						}
					}

					switch ( stringFormat.HotkeyPrefix )
					{
						case System.Drawing.Text.HotkeyPrefix.None:
						{
							// Turn off hotkey processing
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_NOPREFIX;
							break;
						}
						case System.Drawing.Text.HotkeyPrefix.Hide:
						{
							// Hide underline for Hotkey.
						    flags |= XPThemes.NativeWindowMethods.TextFlags.DT_HIDEPREFIX;
							break;
						}
					}
					
					switch ( stringFormat.LineAlignment )
					{
						case StringAlignment.Center:
						{
							// Vertically center item in the cell.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_VCENTER;
							break;
						}
						case StringAlignment.Near:
						{
							//top, do nothing
							break;
						}
						case StringAlignment.Far:
						{
							// Item is bottom-aligned.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_BOTTOM;
							break;
						}
					}

					switch ( stringFormat.Trimming )
					{
						case StringTrimming.None:
						{
							// Draw without clipping.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_NOCLIP;
							break;
						}
						case StringTrimming.EllipsisPath:
						{
							// Replace the middle of the text string with an ellipsis if the item does not fit.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_PATH_ELLIPSIS;
							break;
						}
						case StringTrimming.EllipsisWord:
						{
							// Replace the end of the text string with an ellipsis if the item is too long to fit.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_WORD_ELLIPSIS;
							break;
						}
						case StringTrimming.Word:
						{
							// Wrap text to next display line if the item is too long to fit on a single display line.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_WORDBREAK;
							break;
						}
						case StringTrimming.EllipsisCharacter:
						{
							// Truncate text with an ellipsis if it is too long to fit on a single display line.
							//
							flags |= XPThemes.NativeWindowMethods.TextFlags.DT_END_ELLIPSIS;
							break;
						}
					}
				}

				int _enabled = enabled == true ? 0 : 1;

				XPThemes.NativeWindowMethods.DrawThemeText( hTheme, hdc, partId, stateId, text, text.Length, (int)flags, _enabled, ref r );
				return true;
			}
			catch( Exception )
			{
				return false;
			}
			finally
			{ 
				// Release the device context if one was obtained.
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 
			}
		}

		/// <summary>
		/// Draws the appropriate edge effect for the given state ID.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeEdge() native method (see MSDN for more information on this).  It shouldn't be used unless you intend on drawing the edge of an item from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.
		/// </para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="partId">The part id of the item being drawn.</param>
		/// <param name="rect">The rectangle in which to draw the item.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <param name="edgeFlags">Theme border defines indicating which border edges to draw.</param>
		/// <param name="borderFlags">Theme border defines indicating what border flags to use (i.e. bottom, left, etc.)</param>
		/// <returns>Returns true if the API succeeded; false otheriwse.</returns>
		internal bool DrawThemeEdge( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId, 
			Rectangle rect,
			XPThemes.NativeWindowMethods.BorderEdge edgeFlags,
			XPThemes.NativeWindowMethods.BorderFlags borderFlags )
		{
			Graphics graphics = drawParams.Graphics;

			if ( XPThemes.ThemesSupported == false )
				return false;

			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return false;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Apply the graphics transformation to the rectangles before drawing.
				//
				Point[] points = new Point[] { rect.Location };
				graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
				rect.Location = points[ 0 ];

				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return false;

				// convert the region out
				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT( rect );

				// Draw the edge.
				//
				XPThemes.NativeWindowMethods.RECT cr = new XPThemes.NativeWindowMethods.RECT();
				XPThemes.NativeWindowMethods.DrawThemeEdge( hTheme, hdc, partId, stateId, ref r, (uint)edgeFlags, (uint)borderFlags, ref cr  );

				return true;
			}
			catch( Exception )
			{
				return false;
			}
			finally
			{ 
				// Release the device context if one was obtained.
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 
			}
		}

		/// <summary>
		/// Gets the size of the visual style item corresponding to the given part-id and state-id.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's GetThemePartSize() native method (see MSDN for more information on this).</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="partId">The part id of the item for which the size is needed.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <returns>Returns the size of the visual style item(NOTE: Some parts may have dynamic sizes which depends on font, system parameters, etc). </returns>
		internal Size GetThemeItemSize( 
			ref UIElementDrawParams drawParams,
			int partId, 
			int stateId ) 
		{
			Graphics graphics = drawParams.Graphics;
			
			if ( XPThemes.ThemesSupported == false )
				return Size.Empty;
			
			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return Size.Empty;

			IntPtr hdc = IntPtr.Zero;
			IntPtr drawParamsNativeDC = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Retreive the device context if one hasn't already been obtained.
				//
				drawParamsNativeDC = drawParams.NativeDC;

				if ( drawParamsNativeDC == IntPtr.Zero )
					hdc = graphics.GetHdc();
				else
					hdc = drawParamsNativeDC;

				if ( hdc == IntPtr.Zero )
					return Size.Empty;

				// Get the size of the specified item.
				//
				XPThemes.NativeWindowMethods.SIZE r = new XPThemes.NativeWindowMethods.SIZE();
				XPThemes.NativeWindowMethods.GetThemePartSize( hTheme, hdc, partId, stateId, IntPtr.Zero, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW, ref r );

				return new Size( r.Width, r.Height );
			}
			catch( Exception )
			{
				return Size.Empty;
			}
			finally 
			{
				if ( hdc != IntPtr.Zero && drawParamsNativeDC == IntPtr.Zero )
					graphics.ReleaseHdc( hdc ); 
			}
		}

		/// <summary>
		/// Gets the size of the visual style item corresponding to the given part-id and state-id.
		/// </summary>
		/// <param name="g">Null or the Graphics object to use as a device context to draw to</param>
		/// <param name="partId">The part id of the item for which the size is needed.</param>
		/// <param name="stateId">The state of the item being drawn; see visual style API documentation for a description of the supported state ID's for a given part.</param>
		/// <returns>Returns the size of the visual style item(NOTE: Some parts may have dynamic sizes which depends on font, system parameters, etc). </returns>
		internal Size GetThemeItemSize( Graphics g, int partId, int stateId ) 
		{
			if ( g == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_175" ) );
			
			if ( XPThemes.ThemesSupported == false )
				return Size.Empty;
			
			IntPtr hTheme = this.ThemeHandle;

			if ( hTheme == IntPtr.Zero )
				return Size.Empty;

			IntPtr hdc = IntPtr.Zero;
			
			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				// Retreive the device context if one hasn't already been obtained.
				//
				hdc = g.GetHdc();

				if ( hdc == IntPtr.Zero )
					return Size.Empty;

				// Get the size of the specified item.
				//
				XPThemes.NativeWindowMethods.SIZE r = new XPThemes.NativeWindowMethods.SIZE();
				XPThemes.NativeWindowMethods.GetThemePartSize( hTheme, hdc, partId, stateId, IntPtr.Zero, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW, ref r );

				return new Size( r.Width, r.Height );
			}
			catch( Exception )
			{
				return Size.Empty;
			}
			finally 
			{
				if ( hdc != IntPtr.Zero )
					g.ReleaseHdc( hdc ); 
			}
		}

		#endregion DrawThemeBackground

		#region DrawSystemSizeThemeBackground - Unused By Infragistics

		/// <summary>
		/// Draws the themed item before scaling it to fit the destination rectangle exactly
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> Infragistics uses this API when rendering scrollbar and header theming to be extra sure that any theme that doesn't draw to exactly the dimensions we'd like, doesn't introduce any rendering artifacts, or cleanliness issues (i.e. areas that aren't redrawn leftover from previous items that were drawn and didn't fit the rect perfectly).</para>
		/// </remarks>
		/// <param name="drawParams">DrawParams of parent container element.</param>
		/// <param name="part">Part id of theme item to render.</param>
		/// <param name="state">State id of theme item to render.</param>
		/// <param name="destination">Destination rect to scale the themed item to.</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		internal bool DrawSystemSizeItemPart(
			ref UIElementDrawParams drawParams,
			int part,
			int state,
			Rectangle destination )
		{
			Bitmap bitmap = null;
			Graphics graphics = null;
			Size itemSize = this.GetThemeItemSize( ref drawParams, part, state );

			try
			{
				Rectangle bounds = new Rectangle( 0, 0, itemSize.Width, itemSize.Height );

				// Create the back buffer bitmap.
				//
				bitmap = new Bitmap( bounds.Width, bounds.Height, drawParams.Graphics );

				// Get a graphics object from the back buffer.
				//
				graphics = Graphics.FromImage( bitmap );

				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

				// Draw the item in the passed in graphics object (which will back the bitmap)
				bool success = this.DrawThemeBackground( graphics, part, state, bounds, bounds );

				// Draw the bitmap on graphics object passed in scaled to fit the destination rc
				drawParams.Graphics.DrawImage( bitmap, destination.Left, destination.Top, destination.Width, destination.Height );
			
				return success;
			}
			catch
			{
				return false;
			}
			finally
			{
				if ( graphics != null )
					graphics.Dispose();

				if ( bitmap != null )
					bitmap.Dispose();
			}
		}

		#endregion //DrawSystemSizeThemeBackground - Unused By Infragistics

		#region GetThemeColor

		/// <summary>
		/// Returns the color of the specified system color parameter relative to the TS_MIN theme size.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's GetThemeColor() native method (see MSDN for more information on this).</para>
		/// </remarks>
		/// <param name="part">The ID of the part to retreive the theme color for.</param>
		/// <param name="state">The state ID of the part to retreive the theme color for.</param>
		/// <param name="property">The property of the specified part to get the theme color for (supported values defined in the ThemeColorProperty enum).</param>
		/// <returns>The theme color of the specified part.</returns>
		internal Color GetThemeColor( int part, int state, ThemeColorProperty property )
		{
			if ( XPThemes.IsThemeActive == false )
				return Color.Empty;

			IntPtr hTheme = this.ThemeHandle;
			int color = 0;

			if ( hTheme == IntPtr.Zero )
				return Color.Empty;

			try
			{
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert();

				XPThemes.NativeWindowMethods.GetThemeColor( hTheme, part, state, (int)property, ref color );
				return ColorTranslator.FromWin32( color );
			}
			catch ( Exception )
			{
				return Color.Empty;
			}
		}

		#endregion //GetThemeColor
		#region GetThemeSystemColor
		/// <summary>
		/// Gets a themed system color which can be used by elements which need to stay in sync with the theme dependent system appearence
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This Infragistics specific API wraps the Visual Style API's GetThemeSysColor() native method.  This method will <b>only</b> return a non-empty color if the application has specifically asked for themeing support to be enabled, perhaps by using the Infragistics <i>Application Style Manager</i>.   It is for this reason that you must use this API instead of relying on <br /><i>VisualStyleInformation.ColorScheme</i><br /> to get the theme color.</para>
		/// </remarks>
		/// <param name="systemColor">A SystemColor which Infragistics will convert to the appropriate Win32 system color.</param>
		/// <returns>Returns the Win32 equavalent system color.</returns>
		public Color GetThemeSystemColor( SystemColor systemColor )
		{
			if ( Enum.IsDefined( typeof(SystemColor), systemColor ) == false )
				throw new InvalidEnumArgumentException( "systemColor", (int)systemColor, typeof( SystemColor ) );

			SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
			bool success = false;
			try
			{
				sp.Assert();
				sp.Demand();
				success = true;
			}
			catch{}

			if ( success && XPThemes.IsThemeActive )
				return this.GetThemeSystemColorAPI( systemColor );
			
			switch ( systemColor )
			{
				case Infragistics.Win.SystemColor.ActiveBorder:
					return SystemColors.ActiveBorder;
				case Infragistics.Win.SystemColor.ActiveCaption:
					return SystemColors.ActiveCaption; 
				case Infragistics.Win.SystemColor.ActiveCaptionText:
					return SystemColors.ActiveCaptionText;
				case Infragistics.Win.SystemColor.AppWorkspace:
					return SystemColors.AppWorkspace;
				case Infragistics.Win.SystemColor.Control:
					return SystemColors.Control;
				case Infragistics.Win.SystemColor.ControlDark:
					return SystemColors.ControlDark;
				case Infragistics.Win.SystemColor.ControlDarkDark:
					return SystemColors.ControlDarkDark;
				case Infragistics.Win.SystemColor.ControlLight:
					return SystemColors.ControlLight;
				case Infragistics.Win.SystemColor.ControlLightLight:
					return SystemColors.ControlLightLight;
				case Infragistics.Win.SystemColor.ControlText:
					return SystemColors.ControlText;
				case Infragistics.Win.SystemColor.Desktop:
					return SystemColors.Desktop;
				case Infragistics.Win.SystemColor.GrayText:
					return SystemColors.GrayText;
				case Infragistics.Win.SystemColor.Highlight:
					return SystemColors.Highlight;
				case Infragistics.Win.SystemColor.HighlightText:
					return SystemColors.HighlightText;
				case Infragistics.Win.SystemColor.HotTrack:
					return SystemColors.HotTrack;
				case Infragistics.Win.SystemColor.InactiveBorder:
					return SystemColors.InactiveBorder;
				case Infragistics.Win.SystemColor.InactiveCaption:
					return SystemColors.InactiveCaption;
				case Infragistics.Win.SystemColor.InactiveCaptionText:
					return SystemColors.InactiveCaptionText;
				case Infragistics.Win.SystemColor.Info:
					return SystemColors.Info;
				case Infragistics.Win.SystemColor.InfoText:
					return SystemColors.InfoText;
				case Infragistics.Win.SystemColor.Menu:
					return SystemColors.Menu;
				case Infragistics.Win.SystemColor.MenuText:
					return SystemColors.MenuText;
				case Infragistics.Win.SystemColor.ScrollBar:
					return SystemColors.ScrollBar;
				case Infragistics.Win.SystemColor.Window:
					return SystemColors.Window;
				case Infragistics.Win.SystemColor.WindowFrame:
					return SystemColors.WindowFrame;
				case Infragistics.Win.SystemColor.WindowText:
					return SystemColors.WindowText;

				default:
					return Color.Empty;
			}

		}

		private Color GetThemeSystemColorAPI( SystemColor systemColor )
		{
			int rgb = XPThemes.NativeWindowMethods.GetThemeSysColor( this.ThemeHandle, (int)systemColor );
			return ColorTranslator.FromWin32( rgb );
		}
		#endregion //GetThemeSystemColor

		#region OnThemeHandleReset
		protected virtual void ThemeHandleReset()
		{
		}
		#endregion //OnThemeHandleReset
	}
}
