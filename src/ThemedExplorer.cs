using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws explorer bar parts using the current XP theme.
	/// </summary>
	public class ThemedExplorer : ThemeItemBase
	{
		/// <summary>
		/// Maps a resource name to a WeakReference to the loaded image, so an unused image can
		/// still be collected.
		/// </summary>
		private Hashtable imageHash = null;
		/// <summary>
		/// Holds the stream behind each cached image, because Image.FromStream needs its stream to
		/// stay open for the image's lifetime.
		/// </summary>
		private Hashtable imageStreamHash = null;

		internal ThemedExplorer() : base("EXPLORERBAR")
		{
		}

		/// <summary>
		/// Draws a pin button.
		/// </summary>
		/// <param name="pinned">True if the button is drawn in the pinned state.</param>
		/// <param name="buttonState">The state of the button.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">The rectangle to draw into.</param>
		/// <param name="clipRect">The clipping rectangle.</param>
		/// <param name="scale">True to scale the part to the rectangle.</param>
		/// <returns>True if the button was drawn.</returns>
		public bool DrawPinButton(bool pinned, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool scale)
		{
			int part = 3;
			int state;

			// An inactive button is drawn like a neutral one. Each pinned state id is the unpinned
			// id plus 3.
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
				state = pinned ? 4 : 1;
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
				state = pinned ? 6 : 3;
			else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
				state = pinned ? 5 : 2;
			else
				state = pinned ? 4 : 1;

			// Scaled drawing does not receive clipRect.
			if (scale)
				return this.DrawSystemSizeItemPart(ref drawParams, part, state, rect);

			return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
		}

		/// <summary>
		/// Maps a button type to its theme part id. Unknown values fall back to the HeaderClose
		/// part.
		/// </summary>
		private int GetExplorerButtonPart(ExplorerButtonType type)
		{
			switch (type)
			{
				case ExplorerButtonType.NormalGroupExpand:
					return 7;
				case ExplorerButtonType.NormalGroupCollapse:
					return 6;
				case ExplorerButtonType.SpecialGroupExpand:
					return 11;
				case ExplorerButtonType.SpecialGroupCollapse:
					return 10;
				case ExplorerButtonType.IEBarMenu:
					return 4;
				case ExplorerButtonType.HeaderClose:
				default:
					return 2;
			}
		}

		/// <summary>
		/// Unknown states fall back to the Normal state id.
		/// </summary>
		private int GetExplorerButtonState(ExplorerButtonState state)
		{
			switch (state)
			{
				case ExplorerButtonState.Pressed:
					return 3;
				case ExplorerButtonState.Hot:
					return 2;
				case ExplorerButtonState.Normal:
				default:
					return 1;
			}
		}

		/// <summary>
		/// Draws an explorer bar button.
		/// </summary>
		/// <param name="buttonType">The type of button.</param>
		/// <param name="buttonState">The state of the button.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">The rectangle to draw into.</param>
		/// <param name="clipRect">The clipping rectangle.</param>
		/// <returns>True if the button was drawn.</returns>
		public bool DrawButton(ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			int part = this.GetExplorerButtonPart(buttonType);
			int state = this.GetExplorerButtonState(buttonState);
			Size themeSize = this.GetThemeItemSize(ref drawParams, part, state);

			switch (buttonType)
			{
				// These types skip the theme-name check and always use the theme drawing at the
				// end.
				case ExplorerButtonType.HeaderClose:
				case ExplorerButtonType.IEBarMenu:
					break;
				default:
					// Without theme support, expand and collapse buttons are not drawn at all.
					if (!XPThemes.ThemesSupported)
						return false;

					string themeName = XPThemes.CurrentThemeName;

					// For these theme names the group buttons come from embedded bitmaps, and both
					// Hot and Pressed use the hot image.
					if (themeName == "Metallic" || themeName == "HomeStead")
					{
						string imageName;

						if (buttonType == ExplorerButtonType.NormalGroupCollapse || buttonType == ExplorerButtonType.SpecialGroupCollapse)
							imageName = buttonState == ExplorerButtonState.Normal ? "Collapse" : "CollapseHot";
						else
							imageName = buttonState == ExplorerButtonState.Normal ? "Expand" : "ExpandHot";

						// For example, a pressed collapse button in Metallic gives
						// "ExplorerBarMetallicCollapseHot.bmp".
						string resource = string.Format("ExplorerBar{0}{1}.bmp", themeName, imageName);

						// Color.Empty makes RenderResourceImage call the parameterless
						// MakeTransparent.
						return this.RenderResourceImage(ref drawParams, resource, rect, clipRect, Color.Empty, ExplorerBarResourceImage.Button);
					}
					break;
			}

			// If the theme size differs from rect, the part is stretched to rect without clipRect.
			// Otherwise it is drawn at its own size and clipped.
			if (themeSize != rect.Size)
				return this.DrawSystemSizeItemPart(ref drawParams, part, state, rect);

			return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
		}

		/// <summary>
		/// Returns the size of an explorer bar button.
		/// </summary>
		/// <param name="buttonType">The type of button.</param>
		/// <param name="buttonState">The state of the button.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <returns>The size of the button.</returns>
		public Size GetButtonSize(ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams)
		{
			int part = this.GetExplorerButtonPart(buttonType);
			int state = this.GetExplorerButtonState(buttonState);
			return this.GetThemeItemSize(ref drawParams, part, state);
		}

		/// <summary>
		/// Returns the size of an explorer bar button.
		/// </summary>
		/// <param name="buttonType">The type of button.</param>
		/// <param name="buttonState">The state of the button.</param>
		/// <param name="g">The graphics object.</param>
		/// <returns>The size of the button.</returns>
		public Size GetButtonSize(ExplorerButtonType buttonType, ExplorerButtonState buttonState, Graphics g)
		{
			int part = this.GetExplorerButtonPart(buttonType);
			int state = this.GetExplorerButtonState(buttonState);
			return this.GetThemeItemSize(g, part, state);
		}

		/// <summary>
		/// Draws an explorer bar background.
		/// </summary>
		/// <param name="type">The type of background.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">The rectangle to draw into.</param>
		/// <param name="clipRect">The clipping rectangle.</param>
		/// <returns>True if the background was drawn.</returns>
		public bool DrawBackground(BackgroundType type, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			// Every background is drawn with state 0.
			int state = 0;
			int part;

			switch (type)
			{
				case BackgroundType.NormalGroup:
					part = 5;
					break;
				case BackgroundType.SpecialGroup:
					part = 9;
					break;
				case BackgroundType.NormalGroupHeader:
					part = 8;
					break;
				case BackgroundType.SpecialGroupHeader:
					part = 12;
					break;
				case BackgroundType.Header:
				default:
					part = 1;
					break;
			}

			// Only the Header background is drawn without the theme-support check.
			if (type != BackgroundType.Header)
			{
				if (!XPThemes.ThemesSupported)
					return false;

				// Group bodies are a flat fill of GroupFillColor, limited to the part of rect
				// inside clipRect. An empty clipRect fills nothing.
				if (type == BackgroundType.NormalGroup || type == BackgroundType.SpecialGroup)
				{
					Color fillColor = this.GroupFillColor;
					Rectangle fillRect = Rectangle.Intersect(rect, clipRect);

					using (Brush brush = drawParams.CreateSolidBrush(fillColor))
					{
						drawParams.Graphics.FillRectangle(brush, fillRect);
					}

					return true;
				}

				string themeName = XPThemes.CurrentThemeName;

				// These themes draw headers from embedded bitmaps, with magenta as the transparent
				// color.
				if (themeName == "Metallic" || themeName == "HomeStead")
				{
					string imageName = type == BackgroundType.SpecialGroupHeader ? "SpecialGroupHeader" : "GroupHeader";
					string resource = string.Format("ExplorerBar{0}{1}.bmp", themeName, imageName);

					return this.RenderResourceImage(ref drawParams, resource, rect, clipRect, Color.Magenta, ExplorerBarResourceImage.Header);
				}
			}

			return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
		}

		/// <summary>
		/// Loads an embedded bitmap on first use, caches it weakly and draws it into rect. Any
		/// exception makes it return false instead of throwing.
		/// </summary>
		private bool RenderResourceImage(ref UIElementDrawParams drawParams, string resource, Rectangle rect, Rectangle clipRect, Color transparentColor, ExplorerBarResourceImage imageType)
		{
			Stream stream = null;
			Image image = null;
			GraphicsPath path = null;
			Region oldClip = null;
			ImageAttributes attributes = null;

			try
			{
				WeakReference imageRef = this.ImageHashTable[resource] as WeakReference;

				// drop a cached image that has been collected
				if (imageRef != null && !imageRef.IsAlive)
				{
					this.ImageHashTable.Remove(resource);

					Stream oldStream = this.ImageStreamHashTable[resource] as Stream;

					if (oldStream != null)
					{
						// The stream is closed only once its image has been collected, since the
						// image reads from it.
						oldStream.Close();
						this.ImageStreamHashTable.Remove(resource);
					}

					imageRef = null;
				}

				if (imageRef == null)
				{
					// The resource name is resolved relative to ThemedExplorer's namespace.
					stream = typeof(ThemedExplorer).Module.Assembly.GetManifestResourceStream(typeof(ThemedExplorer), resource);
					image = Image.FromStream(stream);
				}
				else
					image = imageRef.Target as Image;

				Bitmap bitmap = image as Bitmap;

				// Transparency and fading are applied only to a freshly loaded image. A cached
				// image already has them.
				if (bitmap != null && imageRef == null)
				{
					if (transparentColor.IsEmpty)
						bitmap.MakeTransparent();
					else
						bitmap.MakeTransparent(transparentColor);

					// fade out the pixels that lie outside the round button
					if (imageType == ExplorerBarResourceImage.Button)
					{
						int width = bitmap.Width;
						int height = bitmap.Height;

						path = new GraphicsPath();
						// The ellipse is inset one pixel from the left and is four pixels smaller
						// than the bitmap. For example, a 16x16 bitmap gets a 12x12 ellipse at
						// (1,0).
						path.AddEllipse(1, 0, width - 4, height - 4);

						for (int x = 0; x < width; x++)
						{
							for (int y = 0; y < height; y++)
							{
								if (!path.IsVisible(x, y))
								{
									Color pixel = bitmap.GetPixel(x, y);

									// Fully transparent pixels are left alone. Other pixels keep
									// their color but get alpha 20.
									if (pixel.A != 0)
										bitmap.SetPixel(x, y, Color.FromArgb(20, pixel));
								}
							}
						}
					}
				}

				// An empty clipRect adds no clipping. Otherwise the current clip is saved so the
				// finally block can restore it.
				if (!clipRect.IsEmpty)
				{
					oldClip = drawParams.Graphics.Clip;
					drawParams.Graphics.IntersectClip(clipRect);
				}

				// Headers wider than 10 pixels are drawn in three slices: fixed 3-pixel edges and
				// a stretched middle, so the edges keep their shape. For example, a width of 100
				// gives a 94-pixel middle. Narrower headers are stretched whole.
				if (imageType == ExplorerBarResourceImage.Header && rect.Width > 10)
				{
					const int edgeWidth = 3;

					// left edge
					Rectangle destRect = new Rectangle(rect.X, rect.Y, edgeWidth, rect.Height);
					Rectangle sourceRect = new Rectangle(0, 0, edgeWidth, image.Height);
					drawParams.DrawImage(image, destRect, sourceRect, attributes);

					// right edge
					destRect = new Rectangle(rect.Right - edgeWidth, rect.Y, edgeWidth, rect.Height);
					sourceRect = new Rectangle(image.Width - edgeWidth, 0, edgeWidth, image.Height);
					drawParams.DrawImage(image, destRect, sourceRect, attributes);

					// stretched middle
					destRect = new Rectangle(rect.X + edgeWidth, rect.Y, rect.Width - edgeWidth * 2, rect.Height);
					sourceRect = new Rectangle(edgeWidth, 0, image.Width - edgeWidth * 2, image.Height);
					drawParams.DrawImage(image, destRect, sourceRect, attributes);
				}
				else
					drawParams.DrawImage(image, rect, new Rectangle(Point.Empty, image.Size), attributes);

				// The image is added to the cache only after a successful draw, so a failure
				// earlier leaves no entry.
				if (imageRef == null)
				{
					imageRef = new WeakReference(image);
					this.ImageHashTable.Add(resource, imageRef);
					this.ImageStreamHashTable.Add(resource, stream);
				}

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (path != null)
					path.Dispose();

				if (oldClip != null)
				{
					drawParams.Graphics.SetClip(oldClip, CombineMode.Replace);
					oldClip.Dispose();
				}
			}
		}

		/// <summary>
		/// Releases the cached images when the theme handle is reset.
		/// </summary>
		protected override void ThemeHandleReset()
		{
			// Disposes every live cached image and closes its stream, then empties both tables so
			// the next draw reloads from the resources.
			if (this.imageHash == null)
				return;

			foreach (object key in this.imageHash.Keys)
			{
				WeakReference imageRef = this.imageHash[key] as WeakReference;

				if (imageRef.IsAlive)
				{
					Image image = imageRef.Target as Image;

					if (image != null)
						image.Dispose();
				}

				Stream stream = this.imageStreamHash[key] as Stream;

				if (stream != null)
					stream.Close();
			}

			this.ImageHashTable.Clear();
			this.ImageStreamHashTable.Clear();
		}

		private Hashtable ImageHashTable
		{
			get
			{
				if (this.imageHash == null)
					this.imageHash = new Hashtable(5);

				return this.imageHash;
			}
		}

		private Hashtable ImageStreamHashTable
		{
			get
			{
				if (this.imageStreamHash == null)
					this.imageStreamHash = new Hashtable(5);

				return this.imageStreamHash;
			}
		}

		/// <summary>
		/// Returns the text color of a group header.
		/// </summary>
		public Color GroupHeaderColor
		{
			get
			{
				if (!XPThemes.ThemesSupported)
					return Color.Empty;

				switch (XPThemes.CurrentThemeName)
				{
					case "HomeStead":
						return Color.FromArgb(86, 102, 45);
					case "Metallic":
						return Color.FromArgb(63, 61, 61);
				}

				// The colors for these theme names are fixed; any other theme reads its text color
				// from the theme.
				return this.GetThemeColor(8, this.GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the text color of an active group header.
		/// </summary>
		public Color ActiveGroupHeaderColor
		{
			get
			{
				if (!XPThemes.ThemesSupported)
					return Color.Empty;

				switch (XPThemes.CurrentThemeName)
				{
					case "HomeStead":
						return Color.FromArgb(114, 146, 29);
					case "Metallic":
						return Color.FromArgb(126, 124, 124);
					case "NormalColor":
						return Color.FromArgb(66, 142, 255);
				}

				Color color = this.GetThemeColor(8, this.GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
				// Any other theme brightens its hot text color by half. For example, a brightness
				// of 0.4 becomes 0.6.
				float brightness = color.GetBrightness() * 1.5f;

				return XPItemColor.ColorFromHLS(color.GetHue(), brightness, color.GetSaturation());
			}
		}

		/// <summary>
		/// Returns the text color of a special group header.
		/// </summary>
		public Color SpecialGroupHeaderColor
		{
			get
			{
				if (!XPThemes.ThemesSupported)
					return Color.Empty;

				switch (XPThemes.CurrentThemeName)
				{
					case "HomeStead":
						return Color.FromArgb(255, 255, 255);
					case "Metallic":
						return Color.FromArgb(255, 255, 255);
				}

				return this.GetThemeColor(12, this.GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the text color of an active special group header.
		/// </summary>
		public Color ActiveSpecialGroupHeaderColor
		{
			get
			{
				if (!XPThemes.ThemesSupported)
					return Color.Empty;

				switch (XPThemes.CurrentThemeName)
				{
					case "HomeStead":
						return Color.FromArgb(224, 231, 184);
					case "Metallic":
						return Color.FromArgb(230, 230, 230);
					case "NormalColor":
						return Color.FromArgb(66, 142, 255);
				}

				Color color = this.GetThemeColor(12, this.GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
				// Here the brightness is reduced instead. For example, 0.5 becomes 0.4.
				float brightness = color.GetBrightness() * 0.8f;

				return XPItemColor.ColorFromHLS(color.GetHue(), brightness, color.GetSaturation());
			}
		}

		/// <summary>
		/// Returns the first color of the background gradient.
		/// </summary>
		public Color BackgroundGradient
		{
			get
			{
				// Unlike the header colors, there is no ThemesSupported check here.
				if (XPThemes.CurrentThemeName == "NormalColor")
					return Color.FromArgb(123, 162, 231);

				return this.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR1);
			}
		}

		/// <summary>
		/// Returns the second color of the background gradient.
		/// </summary>
		public Color BackgroundGradient2
		{
			get
			{
				if (XPThemes.CurrentThemeName == "NormalColor")
					return Color.FromArgb(99, 117, 214);

				return this.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR2);
			}
		}

		/// <summary>
		/// Returns the fill color of a group.
		/// </summary>
		public Color GroupFillColor
		{
			get
			{
				return this.GetThemeColor(5, 0, ThemeColorProperty.FILLCOLOR);
			}
		}

		/// <summary>
		/// Returns the border color of a group.
		/// </summary>
		public Color GroupBorderColor
		{
			get
			{
				return this.GetThemeColor(5, 0, ThemeColorProperty.BORDERCOLOR);
			}
		}

		/// <summary>
		/// The explorer bar backgrounds that can be drawn.
		/// </summary>
		public enum BackgroundType
		{
			/// <summary>
			/// The header background.
			/// </summary>
			Header = 0,

			/// <summary>
			/// A normal group background.
			/// </summary>
			NormalGroup = 1,

			/// <summary>
			/// A special group background.
			/// </summary>
			SpecialGroup = 2,

			/// <summary>
			/// A normal group header background.
			/// </summary>
			NormalGroupHeader = 3,

			/// <summary>
			/// A special group header background.
			/// </summary>
			SpecialGroupHeader = 4
		}

		/// <summary>
		/// Selects how RenderResourceImage draws: Header is drawn in three slices, and Button has
		/// its pixels outside the ellipse faded.
		/// </summary>
		private enum ExplorerBarResourceImage
		{
			Header = 0,
			Button = 1
		}

		/// <summary>
		/// The states of an explorer bar button.
		/// </summary>
		public enum ExplorerButtonState
		{
			/// <summary>
			/// Normal state.
			/// </summary>
			Normal = 0,

			/// <summary>
			/// Hot tracked state.
			/// </summary>
			Hot = 1,

			/// <summary>
			/// Pressed state.
			/// </summary>
			Pressed = 2
		}

		/// <summary>
		/// The explorer bar buttons that can be drawn.
		/// </summary>
		public enum ExplorerButtonType
		{
			/// <summary>
			/// The header close button.
			/// </summary>
			HeaderClose = 0,

			/// <summary>
			/// The expand button of a normal group.
			/// </summary>
			NormalGroupExpand = 1,

			/// <summary>
			/// The collapse button of a normal group.
			/// </summary>
			NormalGroupCollapse = 2,

			/// <summary>
			/// The expand button of a special group.
			/// </summary>
			SpecialGroupExpand = 3,

			/// <summary>
			/// The collapse button of a special group.
			/// </summary>
			SpecialGroupCollapse = 4,

			/// <summary>
			/// The IE bar menu button.
			/// </summary>
			IEBarMenu = 5
		}
	}
}
