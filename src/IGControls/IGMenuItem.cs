namespace Infragistics.Win.IGControls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;


	/// <summary>
	/// A specialized version of MenuItem that supports a whole host of new
	/// SM XP style menu effects.
	/// </summary>
	[ToolboxItem(false)]
	public class IGMenuItem : System.Windows.Forms.MenuItem
	{
		#region Private members
		private object tag = null;
		private object image = null;
		#endregion

		#region Construction/Destruction

		/// <summary>
		/// Default constructor
		/// </summary>
		public IGMenuItem( ) : base( ) { }

		/// <summary>
		/// Constructor that allows all MenuItem properties to be set.
		/// </summary>
		/// <param name="mergeType">Sets the MenuItem.MergeType property.</param>
		/// <param name="mergeOrder">Sets the MenuItem.MergeOrder property.</param>
		/// <param name="shortcut">Sets the MenuItem.Shortcut property.</param>
		/// <param name="text">Sets the MenuItem.Text property.</param>
		/// <param name="onClick">Sets the MenuItem.Click property.</param>
		/// <param name="onPopup">Sets the MenuItem.Popup property.</param>
		/// <param name="onSelect">Sets the MenuItem.Select property.</param>
		/// <param name="items">Adds menu items to the MenuItem collection, MenuItem.MenuItems property.</param>
		public IGMenuItem(
			MenuMerge mergeType,
			int mergeOrder,
			Shortcut shortcut,
			string text,
			EventHandler onClick,
			EventHandler onPopup,
			System.EventHandler onSelect,
			MenuItem[] items)
			: base( mergeType,
			mergeOrder,
			shortcut,
			text,
			onClick,
			onPopup,
			onSelect,
			items )
		{
		}
	
		/// <summary>
		/// Constructor that allows the MenuItem.Text property to be set.
		/// </summary>
		/// <param name="text">Sets the MenuItem.Text property.</param>
		public IGMenuItem( string text ) 
			: base( text )
		{
		}
	
		/// <summary>
		/// Constructor that allows the MenuItem.Text and the MenuItem.MenuItems property to be set.
		/// </summary>
		/// <param name="text">Sets the MenuItem.Text property.</param>
		/// <param name="onClick">Adds onClick event to the MenuItem.Click property.</param>
		public IGMenuItem( string text, EventHandler onClick ) 
			: base( text, onClick )
		{
		}
	
		/// <summary>
		/// Constructor that allows the MenuItem.Text, the MenuItem.Shortcut, and the MenuItem.MenuItems property to be set.
		/// </summary>
		/// <param name="text">Sets the MenuItem.Text property.</param>
		/// <param name="onClick">Adds onClick event to the MenuItem.Click property.</param>
		/// <param name="shortcut">Sets the MenuItem.Shortcut property.</param>
		public IGMenuItem( string text, EventHandler onClick, Shortcut shortcut ) 
			: base( text, onClick, shortcut )
		{
		}
	
		/// <summary>
		/// Constructor that allows the MenuItem.Text, and the MenuItem.MenuItems property to be set.
		/// </summary>
		/// <param name="text">Sets the MenuItem.Text property.</param>
		/// <param name="items">Sets the MenuItem.MenuItems property.</param>
		public IGMenuItem( string text, MenuItem[] items ) 
			: base( text, items )
		{
		}
		#endregion

		#region Menu Style
		/// <summary>
		/// Returns the MenuStyle based on the top-most parent menu.
		/// </summary>
		protected MenuStyle StyleResolved
		{
			get
			{
				// GetContextMenu returns null for items hosted in a MainMenu, so those items
				// always resolve to Standard.
				IGContextMenu  contentMenu = this.GetContextMenu( ) as IGContextMenu;

				if ( null == contentMenu )
					return MenuStyle.Standard;

				return contentMenu.StyleResolved;
			}
		}
		#endregion

		#region Item Size
		/// <summary>
		/// Returns the size of a menu separator.
		/// </summary>
		protected virtual Size SeparatorSize
		{
			get
			{
				switch ( this.StyleResolved )
				{
					case MenuStyle.Office2003:
						return new Size( 2, 3 );
					case MenuStyle.OfficeXP:
						return new Size( 2, 3 );
					case MenuStyle.Office2000:
						return new Size( 2, 10 );
					default:
					case MenuStyle.Standard:
						return new Size( 2, 8 );
				}
			}
		}

		/// <summary>
		/// Gets whether of this item is a separator
		/// </summary>
		protected bool IsSeparator
		{
			get
			{
				// Only the exact text "-" makes a separator; " - " or "--" are normal items.
				return "-" == this.Text;
			}
		}

		/// <summary>
		/// Gets whether the parent menu is right to left.
		/// </summary>
		protected bool IsRightToLeft
		{
			get
			{
				System.Windows.Forms.ContextMenu cm = this.GetContextMenu( );

				// Inside a context menu, its setting decides and the main menu is never consulted.
				// RightToLeft.Inherit counts as false.
				if ( null != cm )
				{
					if ( RightToLeft.Yes == cm.RightToLeft )
						return true;
					else
						return false;
				}

				System.Windows.Forms.MainMenu mm = this.GetMainMenu( );

				if ( null != mm && RightToLeft.Yes == mm.RightToLeft )
					return true;

				return false;
			}
		}

		/// <summary>
		/// Gets whether there should be room for an the arrow which indicates a submenu.
		/// </summary>
		protected bool RequiresArrowArea
		{
			get
			{
				// This counts every submenu item, including invisible ones.
				return this.MenuItems.Count > 0;
			}
		}

		/// <summary>
		/// Gets the width of the arrow area.
		/// </summary>
		protected int ArrowAreaWidth
		{
			get
			{
				// The 16 px is subtracted from the text rectangle and added to the measured width
				// only when a submenu exists.
				if ( ! this.RequiresArrowArea ) return 0;
				return 16;
			}
		}

		/// <summary>
		/// Gets the extra space between the image and text areas.
		/// </summary>
		protected virtual int PreTextSpace
		{
			get
			{
				switch ( this.StyleResolved )
				{
					case MenuStyle.OfficeXP:
						return 8;
					case MenuStyle.Office2003:
						return 8;
					case MenuStyle.Office2000:
						return 2;
					default:
					case MenuStyle.Standard:
						return 7;
				}
			}
		}

		/// <summary>
		/// Gets the string representing the shortcut for this item.
		/// </summary>
		protected virtual string ShortcutString
		{
			get
			{
				return Infragistics.Win.IGControls.Utilities.GetLocalizedShortcutString( this.Shortcut );
			}
		}

		/// <summary>
		/// Gets whether shortcuts should be displayed for this item.
		/// </summary>
		protected virtual bool ShowShortcutResolved
		{
			get
			{
				IGContextMenu  contentMenu = this.GetContextMenu() as IGContextMenu;

				if ( null != contentMenu )
				{
					// A menu-level ShowShortcuts of false overrides every item's ShowShortcut.
					if ( false == contentMenu.ShowShortcuts )
					{
						return false;
					}
				}

				// Shortcut.None never shows, even when ShowShortcut is true.
				return this.ShowShortcut && Shortcut.None != this.Shortcut;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// User defined object for this menu item.
		/// </summary>
		public object Tag
		{
			get
			{
				return this.tag;
			}

			set
			{
				this.tag = value;
			}
		}
		
		/// <summary>
		/// The image for this menu item.  The value can either be an instance of an Image or
		/// it can be an integer index into the image list of dropdown on the parent dropdown.
		/// </summary>
		public object Image
		{
			get
			{
				return this.image;
			}

			set
			{
				this.image = value;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Called when the menu item needs to be measured.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			// Call the in base to let subscribers know the OnMeasureItem was fired.
			base.OnMeasureItem(e);

			// The base runs first, so any sizes set by MeasureItem subscribers are overwritten
			// here.
			Size  itemSize = this.GetItemSize( e );
			e.ItemHeight = itemSize.Height;
			e.ItemWidth  = itemSize.Width;
		}

		/// <summary>
		/// Called when the menu item needs to be drawn.
		/// </summary>
		/// <param name="e">Arguments for the event</param>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			// Call the in base to let subscribers know the OnDrawItem was fired.
			base.OnDrawItem(e);

			// Drawing happens after DrawItem subscribers, so it paints over anything they drew.
			this.DrawMenuItem( e );
		}

		#endregion // Events	

		/// <summary>
		/// Returns a new IGMenuItem instance that is a duplicate of this IGMenuItem instance.
		/// </summary>
		/// <returns>A new IGMenuItem instance that is identical to this IGMenuItem instance.</returns>
		public override System.Windows.Forms.MenuItem CloneMenu( )
		{
			IGMenuItem item			= new IGMenuItem( );

			// CloneMenu is actually intended for cloning submenus.
			// Therefore we cannot simply copy the first level properties.
			//
			item.CloneMenu( this );

			// Copy the image too.
			//
			item.Image = this.Image;

			// Image and Tag are assigned by reference, so the clone shares the same objects.
			// Disposing the image through one item affects the other.
			item.Tag				= this.Tag;

			return item;
		}
		#region Item drawing
		/// <summary>
		/// Determines what the size of this menu item should be.
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <returns>Size</returns>
		protected virtual Size GetItemSize( System.Windows.Forms.MeasureItemEventArgs e )
		{
			MenuStyle style = this.StyleResolved;

				// Separators take their size from SeparatorSize in every style.
				if ( IsSeparator )
				{
					return SeparatorSize;
				}

				MenuStyle styleMenu = style;

				switch ( styleMenu )
				{
						// Do not go with the Standard since we need to paint menus
						// differently.
						// 
					case MenuStyle.Standard:
						return GetStandardItemSize( e );

					case MenuStyle.Office2000:
						return Get2000ItemSize( e );					

					case MenuStyle.Office2003:
						return this.Get2003ItemSize( e );

					// The default branch covers OfficeXP and any other style value.
					default:
						return GetXPItemSize( e );
				}
		}

		/// <summary>
		/// Draws the menu item.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void DrawMenuItem( System.Windows.Forms.DrawItemEventArgs e )
		{
			switch ( StyleResolved )
			{
					// Do not go with the Standard since we need to paint menus
					// differently.
					//
				case MenuStyle.Standard:
					this.DrawStandardItem( e );
					break;
				case MenuStyle.Office2000:
					this.Draw2000Item( e );
					break;

				case MenuStyle.Office2003:
					this.Draw2003Item( e );
					break;

				default:
					this.DrawXPItem( e );
					break;
			}
		}

		/// <summary>
		/// Determines whether this item is the last menu item in its drop down.
		/// </summary>
		/// <param name="index">Index of this item</param>
		/// <returns>True if this is the bottom index item</returns>
		protected bool IsBottomItem( int index )
		{
			// With no parent the item is never treated as bottom, so it gets the extra gap row.
			if ( null == this.Parent )
			{
				return false;
			}

			// An index at or past the last item counts as bottom.
			if ( this.Parent.MenuItems.Count - 1 <= index )
			{
				return true;
			}

			MenuItem	item = this.Parent.MenuItems[ index + 1 ];
			// This is the same exact "-" text test that IsSeparator uses.
			if ( item.Text == "-" )
			{
				return true;
			}

			// Break and BarBreak start a new column, so this item ends the current one.
			return item.BarBreak || item.Break;
		}

		/// <summary>
		/// Gets the string format used when drawing this item.
		/// </summary>
		/// <param name="selected">Whether this item is selected.</param>
		/// <returns>A StringFormat</returns>
		protected StringFormat GetStringFormat( bool selected )
		{
			bool  isRTL = this.IsRightToLeft;

			// The caller owns the returned StringFormat and must dispose it. Every caller in this
			// class does so.
			StringFormat  sf
				= new StringFormat( StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap );
			
			if ( isRTL )
			{
				sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			}
			
			// Show always underlines the character after '&', regardless of the system
			// keyboard-cue setting.
			sf.HotkeyPrefix  = System.Drawing.Text.HotkeyPrefix.Show;
			sf.Alignment     = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			return sf;
		}

		/// <summary>
		/// Gets the image size used when drawing this item.
		/// </summary>
		/// <returns>Size</returns>
		protected Size GetImageSize( )
		{
			Size imageSize = IGContextMenu.ImageSizeDefault;

			IGContextMenu  contentMenu = this.GetContextMenu() as IGContextMenu;

			if ( null != contentMenu )
			{
				imageSize = contentMenu.ImageSize;
			}

			// Accomodated for ImageAreaPadding. MenuFont may be different than the
			// size we get from the ImageAreaPadding.
			//
			Size  padding = this.ImageAreaPadding;
			// The image is enlarged so that image plus padding is never shorter than the menu
			// font. Example: ImageSize 16x16, XP padding height 4, font height 22 gives 22-4 = 18,
			// so the image becomes 18x18. Both sides use the same value, keeping it square.
			if ( imageSize.Height + padding.Height < SystemInformation.MenuFont.Height )
			{
				int size = SystemInformation.MenuFont.Height - padding.Height;
				imageSize = new Size( size, size );
			}

			return imageSize;
		}

		/// <summary>
		/// Gets the amount of space around the image area.
		/// </summary>
		protected virtual Size ImageAreaPadding
		{
			get
			{
				Size otherSpace = System.Drawing.Size.Empty;

				switch ( StyleResolved )
				{
					// Office2000 padding totals (4,3): 2+1 each way, plus one extra in width.
					case MenuStyle.Office2000:
						otherSpace += new Size( 2, 2 );
						otherSpace += new Size( 1, 1 );
						otherSpace.Width += 1;
						break;

					case MenuStyle.OfficeXP:
					case MenuStyle.Office2003:
						// OfficeXP and Office2003 padding totals (7,4).
						otherSpace += new Size( 2, 2 ); // normal padding
						otherSpace += new Size( 2, 2 ); // change area padding
						otherSpace.Width += 3;			// Space beside border
						break;

					default:
					case MenuStyle.Standard:
						// Standard padding is (4,4).
						otherSpace += new Size( 4, 4 ); // borders/padding
						break;
				}

				return otherSpace;
			}
		}

		/// <summary>
		/// Gets the total area used for images.
		/// </summary>
		/// <returns>Size</returns>
		protected virtual Size GetImageAreaSize( )
		{
			// Example: a 16x16 image with XP padding (7,4) gives an image area of 23x20. Every
			// size and draw method offsets its text by this width.
			Size	imageSize = this.GetImageSize( );
			imageSize += this.ImageAreaPadding;

			return imageSize;
		}

		/// <summary>
		/// Draws a menu glyph.
		/// </summary>
		/// <param name="g">Graphics.</param>
		/// <param name="rect">Bounding rect.</param>
		/// <param name="glyph">Glyph to draw.</param>
		/// <param name="foreColor">Color of the glyph.</param>
		protected static void DrawMenuGlyph( Graphics g, Rectangle rect, MenuGlyph glyph, Color foreColor )
		{
			// By default the ControlPaint.DrawMenuGlyph draws a black glyph.
			// That won't work when we are drawing navy background and the item
			// is selected. So we need to come up with a way to get the glyph
			// in some color.
			//
			// ------------------------------------------------------------
				Bitmap	tempGlyph = null;
				Graphics tempGraphics = null;
				Graphics glyphGraphics = null;
				Bitmap	glyphImage = null;
				System.Drawing.Imaging.ImageAttributes ia = null;

				try
				{
					// Draw the glyph in a bitmap.
					tempGlyph = new Bitmap( rect.Width, rect.Height, g );
					tempGraphics = Graphics.FromImage( tempGlyph );
					Rectangle  glyphBounds = new Rectangle( 0, 0, rect.Width, rect.Height );
					// ControlPaint draws the glyph in black on a white background.
					ControlPaint.DrawMenuGlyph(tempGraphics, glyphBounds, glyph);

					// Create a mask from the glyph.
					glyphImage = new Bitmap( rect.Width, rect.Height, g );
					glyphGraphics = Graphics.FromImage(glyphImage);
					ia = new System.Drawing.Imaging.ImageAttributes();
					System.Drawing.Imaging.ColorMap cmBlack = new System.Drawing.Imaging.ColorMap();
					cmBlack.OldColor = Color.Black;
					cmBlack.NewColor = foreColor;
					System.Drawing.Imaging.ColorMap cmWhite = new System.Drawing.Imaging.ColorMap();
					cmWhite.OldColor = Color.White;
					cmWhite.NewColor = Color.Transparent;
					// Black is mapped to foreColor and white to transparent, so only the glyph's
					// pixels reach the menu, in the requested color.
					ia.SetRemapTable(new System.Drawing.Imaging.ColorMap[]{cmBlack, cmWhite});
					glyphGraphics.DrawImage(tempGlyph, glyphBounds, 0, 0, rect.Width, rect.Height, GraphicsUnit.Pixel, ia);

					// Shift the glyph over by one pixel and draw it on the
					// menu.
					rect.X += 1;
					// rect is a value-type parameter, so this shift never moves the caller's
					// rectangle.
					g.DrawImageUnscaled(glyphImage, rect);
				}
				finally
				{
					if ( null != glyphImage )
						glyphImage.Dispose( );
					if ( null != glyphGraphics )
						glyphGraphics.Dispose( );
					if ( null != ia )
						ia.Dispose( );
					if ( null != tempGlyph )
						tempGlyph.Dispose( );
					if ( null != tempGraphics )
						tempGraphics.Dispose( );
				}
			// ------------------------------------------------------------
		}

		/// <summary>
		/// Gets the image that will be drawn on this menu item.
		/// </summary>
		/// <returns>An image</returns>
		protected virtual object GetImage( )
		{
			// An Image instance is used as is. Any other non-null value is treated as an index
			// into the IGContextMenu's ImageList.
			if ( this.image is Image )
			{
				return this.image;
			}

			if ( null == this.image )
			{
				return null;
			}

			IGContextMenu  contentMenu = this.GetContextMenu() as IGContextMenu;

			// An index can only be resolved inside an IGContextMenu that has an ImageList.
			// Otherwise no image is drawn.
			if ( null == contentMenu || null == contentMenu.ImageList )
			{
				return null;
			}

			int imageIndex = -1;

			if ( this.image is IConvertible )
			{
				// Convert.ToInt32 throws FormatException for a string that is not a number, and
				// nothing here catches it.
				imageIndex = Convert.ToInt32( this.image );
			}
			else
			{
				System.Type t = this.image.GetType();
				System.ComponentModel.TypeConverter converter
					= System.ComponentModel.TypeDescriptor.GetConverter( t );

				// Types with no converter to int leave the index at -1, which yields no image.
				if ( converter.CanConvertTo( typeof(int) ) )
				{
					imageIndex = (int)converter.ConvertTo( this.image, typeof(int) );
				}
			}

			// Negative or out-of-range indices give no image rather than an exception.
			if ( imageIndex > -1 && imageIndex < contentMenu.ImageList.Images.Count )
			{
				return contentMenu.ImageList.Images[imageIndex];
			}

			return null;
		}

		/// <summary>
		/// Draws the text for an item.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="foreColor">Color for drawing</param>
		/// <param name="textRect">Text rectangle</param>
		/// <param name="stringFormat">StringFormat</param>
		protected void DrawText( Graphics g, Color foreColor, Rectangle textRect, StringFormat stringFormat )
		{
			Font     font = SystemInformation.MenuFont;
			RectangleF rect = new RectangleF( textRect.X, textRect.Y, textRect.Width, textRect.Height );
			// The half-pixel offset aligns text with the pixel grid used by the rest of the item.
			rect.Offset( 0.5f,0.5f );

			using ( Brush  brush = Infragistics.Win.IGControls.Utilities.CreateSolidBrush( foreColor ) )
			{
				bool  showShortcut = this.ShowShortcutResolved;

				// This changes the caller's StringFormat. Each draw method passes a fresh one from
				// GetStringFormat and disposes it afterwards.
				if ( showShortcut && this.IsRightToLeft )
				{
					stringFormat.Alignment = StringAlignment.Far;
				}
				else
				{
					stringFormat.Alignment = StringAlignment.Near;
				}

				// Text and shortcut share one rectangle; only the alignment separates them.
				g.DrawString( this.Text, font, brush, rect,	stringFormat );

				if ( showShortcut )
				{
					string  shortcutString = this.ShortcutString;

					if ( this.IsRightToLeft )
					{
						stringFormat.Alignment = StringAlignment.Near;
					}
					else
					{
						stringFormat.Alignment = StringAlignment.Far;
					}

					g.DrawString( shortcutString, font, brush, rect, stringFormat );
				}
			}
		}

		/// <summary>
		/// Determines whether a menu has any visible menu items.
		/// </summary>
		/// <param name="menu">Menu</param>
		/// <returns>Returns whether a menu has any visible menu items.</returns>
		private static bool HasVisibleChildren( Menu menu )
		{
			foreach ( MenuItem item in menu.MenuItems )
			{
				if ( item.Visible )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Creates a pen. If we pass the same pen even though the color or the
		/// width changes, GDI+ will give an exception. 
		/// </summary>
		/// <param name="oldPen">If not null, then it gets recycled, its
		/// width and the color gets updated.</param>
		/// <param name="color">Color for the pen</param>
		/// <param name="width">Width of the pen.</param>
		/// <returns></returns>
		private static Pen CreatePen( Pen oldPen, Color color, float width )
		{
			// A passed pen is changed in place rather than replaced. Callers keep a single pen
			// variable and dispose it once when drawing ends.
			if ( null == oldPen )
				return Utilities.CreatePen( color, width );

			oldPen.Color = Utilities.GetNonSystemColor( color );
			oldPen.Width = width;

			return oldPen;
		}

		/// <summary>
		/// Fills a rectangle with a soldi color using a temporarily
		/// allocated solid brush. 
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rect"></param>
		/// <param name="color"></param>
		private static void FillRect( Graphics g, Rectangle rect, System.Drawing.Color color )
		{
			Brush brush = Utilities.CreateSolidBrush( color );
			g.FillRectangle( brush, rect );
			brush.Dispose( );
		}
		
		
		/// <summary>
		/// Draws a transparent image in the 3d shadow color.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="img">Image to draw</param>
		/// <param name="destination">Where to draw the image at</param>
		/// <param name="imgSize">Size of the image.</param>
		private static void DrawDisabledImage( Graphics g, Image img, Point destination, Size imgSize )
		{
			// A null image or graphics draws nothing.
			if ( null == img || null == g )
			{
				return;
			}

			// Enforce the bitmap size.
			Image curImg = img;
			Image newImage = null;
			Graphics g2 = null;

			try
			{
				// DrawImageDisabled draws at the image's own size, so a differently sized image is
				// first scaled into a temporary bitmap.
				if ( curImg.Size != imgSize )
				{
					newImage = new Bitmap( imgSize.Width, imgSize.Height, g );
					g2 = Graphics.FromImage( newImage );

					g2.DrawImage( curImg, 0, 0, imgSize.Width, imgSize.Height );
					curImg = newImage;
				}				

				ControlPaint.DrawImageDisabled( g, curImg,
					destination.X, destination.Y,
					Color.Transparent );

				return;
			}
			finally
			{
				if ( null != newImage )
				{
					newImage.Dispose( );
				}
				if ( null != g2 )
				{
					g2.Dispose( );
				}
			}
		}

		#endregion
		#region XP style item drawing
		/// <summary>
		/// Draws an item in an Menu with OfficeXP style.
		/// </summary>
		/// <param name="e">Event arguments</param>
		private void DrawXPItem( System.Windows.Forms.DrawItemEventArgs e )
		{
			bool isBottom  = this.IsBottomItem( e.Index );
			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			bool selected    = ( DrawItemState.Selected & e.State ) == DrawItemState.Selected;

			IGContextMenu  contextMenu = this.GetContextMenu( ) as IGContextMenu;

			// Implemented the checks for Disabled item or the disabled menu.
			//
			if ( ! this.Enabled && null != contextMenu
				&& DefaultableBoolean.False == contextMenu.HighlightDisableItemsResolved )
			{
				selected = false;
			}

			// ------------------------------------------------------------
			FillRect( e.Graphics, rect, Infragistics.Shared.XPItemColor.MenuDroppedBackColor );
				// The whole bounds are filled first. Shrinking by 1x1 keeps DrawRectangle, which
				// covers Width+1 by Height+1 pixels, inside those bounds.
				rect.Size -= new Size(1, 1);
				// Items that are not last in their column lose one more row, leaving a one-pixel
				// gap below them. GetXPItemSize adds this row back through its own non-bottom
				// height += 1, so the two must stay paired.
				if (!isBottom)
				{
					rect.Height -= 1;
				}
				Size	imageSize     = this.GetImageSize();
				Size	imageAreaSize = this.GetImageAreaSize();
				// Need to update the height to match the bounds height becuase
				// if the image size is bigger than the GetImageAreaSize will calculate
				// the height to match the font height.
				//
				imageAreaSize.Height = e.Bounds.Height;

				Pen	   normalPen = null;

				FillRect( e.Graphics, new Rectangle( rect.Location, imageAreaSize ), Infragistics.Shared.XPItemColor.MenuIconArea );

				rect.Width -= 2;
				rect.X += 1;

				if (!isSeparator)
				{
					if (selected)
					{
						FillRect( e.Graphics, rect, Infragistics.Shared.XPItemColor.HighlightMouseOver );
						normalPen = CreatePen( normalPen, Infragistics.Shared.XPItemColor.HighlightBorder,  1 );
						e.Graphics.DrawRectangle(normalPen, rect);
					}
				}
			// ------------------------------------------------------------

			if (isSeparator)
			{
				// Find out where to draw the lines
				int spaceForIcons = this.PreTextSpace + imageAreaSize.Width;
				
				// Adjust to keep them to the right of the icons
				rect.X	  += spaceForIcons;
				rect.Width -= spaceForIcons;

				// Fix the separator to be higher then the next
				rect.Y		  += 1;

				Point pointLeft  = rect.Location;
				Point pointRight = pointLeft;
				pointRight.X    += rect.Width;

				normalPen = CreatePen( normalPen, Infragistics.Shared.XPItemColor.ToolSeparator,  1 );
				// Draw it
				e.Graphics.DrawLine( normalPen, pointLeft, pointRight);
			}
			else
			{
				Point pointLocation = rect.Location;

				if (this.Checked)
				{
					Rectangle  rectSelection = new Rectangle( pointLocation.X + 1, pointLocation.Y + 1, imageSize.Width + 3, imageSize.Height + 3 );

					if (selected)
					{
						FillRect( e.Graphics, rectSelection, Infragistics.Shared.XPItemColor.HighlightMouseDown );
					}

					normalPen = CreatePen( normalPen, Infragistics.Shared.XPItemColor.HighlightBorder,  1 );
					e.Graphics.DrawRectangle( normalPen, rectSelection );
				}

				rect.Inflate(-1, -1);

				// Draw the image
				System.Drawing.Image	image = this.GetImage( ) as System.Drawing.Image;
				// pointLocation is already 1 px right of the bounds. The checked box starts at +1
				// and is imageSize+3 wide (a 16 px icon gives a 19 px box), so +3 leaves a 2 px
				// margin inside the box on the left and top.
				Rectangle	imageRect = new Rectangle( pointLocation.X + 3, pointLocation.Y + 3, imageSize.Width, imageSize.Height );

				// ------------------------------------------------------------
				if ( null != image )
				{
					Image currentImage = image;
					Image clonedImage = null;
					
					try
					{
						// If the image is a bitmap then it will have a background. So make
						// it background transparent.
						// 									
						if ( currentImage is System.Drawing.Bitmap )
						{
							// MakeTransparent changes the bitmap it is called on, so only the
							// clone is altered and the object stored in Image stays as set. The
							// clone is disposed in the finally block below.
							currentImage = clonedImage = currentImage.Clone( ) as System.Drawing.Image;
							( (System.Drawing.Bitmap)clonedImage ).MakeTransparent( );
						}

						if ( selected )
						{
							// We normally would just do a g.DrawImageDisabled here but we are
							// going to make the disabled gray selected color and we are going to
							// offset the image by one pixel. So we need to do that ourselves
							// DrawDisabledImage in this case.
							// 
							DrawDisabledImage( e.Graphics, currentImage,
								new Point( imageRect.X + 1, imageRect.Y + 1 ), imageSize );

							// The shadow has just been drawn one pixel down-right, and the image
							// is drawn one pixel up-left. A selected icon therefore sits two
							// pixels off its grey copy and looks lifted.
							e.Graphics.DrawImage( currentImage, imageRect.X - 1,
								imageRect.Y - 1, imageSize.Width, imageSize.Height );
						}
						else if ( this.Enabled )
						{
							e.Graphics.DrawImage( currentImage, imageRect.X, imageRect.Y, 
								imageSize.Width, imageSize.Height );
						}
						else
						{
							// After rect.X += 1 and Inflate(-1,-1), rect.X + 2 equals
							// pointLocation.X + 3. A disabled image therefore lands exactly where
							// imageRect places an enabled one.
							DrawDisabledImage( e.Graphics, currentImage,
								new Point( rect.X + 2, rect.Y + 2 ), imageSize );
						}
					}
					finally
					{
						if ( null != clonedImage )
							clonedImage.Dispose( );
					}
				}
				else if ( this.Checked )
				{
					MenuGlyph glyphToDraw = base.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color		glyphColor		  = System.Drawing.SystemColors.MenuText;
					DrawMenuGlyph( e.Graphics, imageRect, glyphToDraw, glyphColor );
				}
				// ------------------------------------------------------------

				rect.Width -= imageAreaSize.Width;
				rect.X += imageAreaSize.Width;
				rect.Width -= this.ArrowAreaWidth; 

				// ------------------------------------------------------------
				// Determine text color.
				// 
				Color foreColor;

				if ( ! base.Enabled )
					foreColor = System.Drawing.SystemColors.GrayText;
				else if ( selected )
					foreColor = System.Drawing.SystemColors.MenuText;
				else
					foreColor = System.Drawing.SystemColors.WindowText;
				// ------------------------------------------------------------

				// We are having a memory buildup here (etc). We would call DrawText several times
				// over and over. This ends up allocating the string format instance each time.
				// The fonts are still getting allocated too. In the DrawText, we are using
				// SystemInformation.MenuFont instead. Ideally we would want to allocate
				// these members on demand but that becomes complicated in this scenario
				// since we may want to do it when printing since the caller passes graphics
				// object for print preview.
				//
				StringFormat stringFormat = GetStringFormat( selected );
				try
				{
					DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			if ( null != normalPen )
				normalPen.Dispose( );
		}
		
		/// <summary>
		/// Gets the size of an item for an Menu with OfficeXP style
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <returns>Size</returns>
		private Size GetXPItemSize( System.Windows.Forms.MeasureItemEventArgs e )
		{
			if (IsSeparator)
			{
				return SeparatorSize;
			}
			
			bool	isBottom = this.IsBottomItem(e.Index);
			Size	imageSize = this.GetImageAreaSize();

			Font font
				= SystemInformation.MenuFont;	
																
			StringFormat	stringFormat = GetStringFormat(false);
			Size textSize = Size.Ceiling(e.Graphics.MeasureString(this.Text, font, new PointF(0, 0), stringFormat));

			if (this.ShowShortcutResolved)
			{
				string shortCut	= this.ShortcutString;
				Size shortcutSize = Size.Ceiling(e.Graphics.MeasureString(shortCut, font, new PointF(0, 0), stringFormat));

				// Text and shortcut are drawn in the same rectangle at opposite alignments, so 3
				// px of width is reserved between them.
				textSize.Width  += shortcutSize.Width + 3;
				textSize.Height  = Math.Max(textSize.Height, shortcutSize.Height);
			}

			int width  = imageSize.Width + this.PreTextSpace + textSize.Width + this.ArrowAreaWidth;
			int height = Math.Max(imageSize.Height, textSize.Height);

			Size size = new Size( width, height );
			// Worked example: a 16x16 image gives an area of 23x20, PreTextSpace is 8, text is 60
			// wide, and the shortcut is 40 wide. That is 23+8+(60+40+3)+0 = 134, which becomes 138
			// after the +2 and +2 here, and a height of 20+2 = 22.
			size += new Size( 2, 2 );
			size.Width += 2;

			// Non-bottom items get one extra row, which DrawXPItem leaves unpainted as the gap
			// between items.
			if (!isBottom)
			{
				size.Height += 1;
			}

			// Free up the string format.
			//
			if ( null != stringFormat )
				stringFormat.Dispose( );

			return size;
		}
		#endregion // XP style item drawing

		#region Office.NET 2003 item drawing
		private void Draw2003Item( System.Windows.Forms.DrawItemEventArgs e )
		{
			bool isBottom  = this.IsBottomItem( e.Index );
			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			bool selected    = ( DrawItemState.Selected & e.State ) == DrawItemState.Selected;

			IGContextMenu  contextMenu = this.GetContextMenu( ) as IGContextMenu;

			if ( ! this.Enabled && null != contextMenu
				&& DefaultableBoolean.False == contextMenu.HighlightDisableItemsResolved )
			{
				selected = false;
			}

			FillRect( e.Graphics, rect, Office2003Colors.MenuDroppedBackColor );
			rect.Size -= new Size(1, 1);
			if (!isBottom)
			{
				rect.Height -= 1;
			}
			Size	imageSize     = this.GetImageSize();
			Size	imageAreaSize = this.GetImageAreaSize();
			// The icon strip is stretched to the full item height so strips of adjacent items join
			// without breaks.
			imageAreaSize.Height = e.Bounds.Height;

			Pen	   normalPen = null;

			Rectangle imageAreaBounds = new Rectangle( rect.Location, imageAreaSize );
			// The horizontal gradient runs from light at the left edge to dark at the right edge
			// of the icon strip.
			System.Drawing.Drawing2D.LinearGradientBrush brush = new LinearGradientBrush(
				imageAreaBounds, 
				Office2003Colors.MenuIconAreaGradientLight, 
				Office2003Colors.MenuIconAreaGradientDark, 
				LinearGradientMode.Horizontal );
			try
			{
				e.Graphics.FillRectangle( brush, imageAreaBounds );
			}
			finally
			{
				if ( null != brush )
					brush.Dispose( );
			}			

			rect.Width -= 2;
			rect.X += 1;

			if (!isSeparator)
			{
				if (selected)
				{
					FillRect( e.Graphics, rect, Office2003Colors.HighlightPopupMenuItem );
					normalPen = CreatePen( normalPen, Office2003Colors.ToolBorder,  1 );
					e.Graphics.DrawRectangle(normalPen, rect);
				}
			}

			if (isSeparator)
			{
				// Find out where to draw the lines
				int spaceForIcons = this.PreTextSpace + imageAreaSize.Width;
				
				// Adjust to keep them to the right of the icons
				rect.X	  += spaceForIcons;
				rect.Width -= spaceForIcons;

				// Fix the separator to be higher then the next
				rect.Y		  += 1;

				Point pointLeft  = rect.Location;
				Point pointRight = pointLeft;
				pointRight.X    += rect.Width;

				normalPen = CreatePen( normalPen, Office2003Colors.SeparatorDark,  1 );
				// Draw it
				e.Graphics.DrawLine( normalPen, pointLeft, pointRight);
			}
			else
			{
				Point pointLocation = rect.Location;

				if (this.Checked)
				{
					Rectangle  rectSelection = new Rectangle( pointLocation.X + 1, pointLocation.Y + 1, imageSize.Width + 3, imageSize.Height + 3 );

					// A disabled checked item gets only a grey border and no fill.
					if ( base.Enabled )
					{
						if (selected)
						{
							FillRect( e.Graphics, rectSelection, Office2003Colors.HighlightPressedGradientDark );
						}
						else
						{
							FillRect( e.Graphics, rectSelection, Office2003Colors.HighlightPressedGradientLight );
						}

						normalPen = CreatePen( normalPen, Office2003Colors.PopupMenuBorder,  1 );
					}
					else
					{
						normalPen = CreatePen( normalPen, SystemColors.GrayText,  1 );
					}

					e.Graphics.DrawRectangle( normalPen, rectSelection );
				}

				rect.Inflate(-1, -1);

				// Draw the image
				System.Drawing.Image image = this.GetImage( ) as System.Drawing.Image;	

				if ( null != image )
				{
					Image currentImage = image;
					Image clonedImage = null;
					
					try
					{
						if ( currentImage is System.Drawing.Bitmap )
						{
							currentImage = clonedImage = currentImage.Clone( ) as System.Drawing.Image;
							( (System.Drawing.Bitmap)clonedImage ).MakeTransparent( );
						}

						// Unlike XP, a selected icon is drawn in place without a shadow.
						if ( base.Enabled )
						{
							e.Graphics.DrawImage( currentImage, pointLocation.X + 3, pointLocation.Y + 3, 
								imageSize.Width, imageSize.Height );
						}
						else
						{
							DrawDisabledImage( e.Graphics, currentImage,
								new Point( pointLocation.X + 3, pointLocation.Y + 3 ), imageSize );
						}
					}
					finally
					{
						if ( null != clonedImage )
							clonedImage.Dispose( );
					}
				}
				else if ( this.Checked )
				{
					MenuGlyph glyphToDraw = base.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color		glyphColor		  = System.Drawing.SystemColors.MenuText;
					DrawMenuGlyph( e.Graphics, 
						new Rectangle( pointLocation.X + 3, pointLocation.Y + 3, imageSize.Width, imageSize.Height ), 
						glyphToDraw, glyphColor );
				}

				rect.Width -= imageAreaSize.Width;
				rect.X += imageAreaSize.Width;
				rect.Width -= this.ArrowAreaWidth; 

				// Determine text color.
				// 
				Color foreColor;

				// In Office2003 the text color does not change with selection.
				if ( ! base.Enabled )
					foreColor = System.Drawing.SystemColors.GrayText;
				else
					foreColor = System.Drawing.SystemColors.WindowText;

				StringFormat stringFormat = GetStringFormat( selected );
				try
				{
					DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			if ( null != normalPen )
				normalPen.Dispose( );
		}

		private Size Get2003ItemSize( System.Windows.Forms.MeasureItemEventArgs e )
		{
			if (IsSeparator)
			{
				return SeparatorSize;
			}
			
			bool	isBottom = this.IsBottomItem(e.Index);
			Size	imageSize = this.GetImageAreaSize();

			Font font
				= SystemInformation.MenuFont;	
																
			StringFormat	stringFormat = GetStringFormat(false);
			Size textSize = Size.Ceiling(e.Graphics.MeasureString(this.Text, font, new PointF(0, 0), stringFormat));

			if (this.ShowShortcutResolved)
			{
				string shortCut	= this.ShortcutString;
				Size shortcutSize = Size.Ceiling(e.Graphics.MeasureString(shortCut, font, new PointF(0, 0), stringFormat));

				textSize.Width  += shortcutSize.Width + 3;
				textSize.Height  = Math.Max(textSize.Height, shortcutSize.Height);
			}

			int width  = imageSize.Width + this.PreTextSpace + textSize.Width + this.ArrowAreaWidth;
			int height = Math.Max(imageSize.Height, textSize.Height);

			Size size = new Size( width, height );
			size += new Size( 2, 2 );
			size.Width += 2;

			if (!isBottom)
			{
				size.Height += 1;
			}

			// Free up the string format.
			//
			if ( null != stringFormat )
				stringFormat.Dispose( );

			return size;
		}
		#endregion // Office.NET 2003 item drawing

		#region Office 2000 item drawing
		private void Draw2000Item( System.Windows.Forms.DrawItemEventArgs e )
		{
			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			bool selected    = ( DrawItemState.Selected & e.State ) == DrawItemState.Selected;

			// ------------------------------------------------------------	
			IGContextMenu  contextMenu = this.GetContextMenu( ) as IGContextMenu;

			// Implemented the checks for Disabled item or the disabled menu.
			//
			if ( ! this.Enabled && null != contextMenu
				&& DefaultableBoolean.False == contextMenu.HighlightDisableItemsResolved )
			{
				selected = false;
			}
			// ------------------------------------------------------------

			Size   imageSize     = this.GetImageSize();
			Size   imageAreaSize = this.GetImageAreaSize();			
			// Need to update the height to match the bounds height becuase
			// if the image size is bigger than the GetImageAreaSize will calculate
			// the height to match the font height.
			//
			imageAreaSize.Height = e.Bounds.Height;

			Pen	   normalPen = null;

			if (isSeparator)
			{
				FillRect( e.Graphics, rect, SystemColors.Control );
				// The separator line is indented 12 px from the left edge.
				rect.X += 12;
				rect.Width -= 12;
				// Draw the lines at 50% height
				int pivotPoint = rect.Top + rect.Height / 2;
				// A dark line at mid-height with a light line just below it gives an etched
				// groove. With the Office2000 separator height of 10, the lines fall at Top+5 and
				// Top+6.
				normalPen = CreatePen( normalPen, SystemColors.ControlDark, 1 );
				e.Graphics.DrawLine( normalPen, rect.Left, pivotPoint, rect.Right, pivotPoint );
				pivotPoint += 1;
				normalPen = CreatePen( normalPen, SystemColors.ControlLightLight, 1 );
				e.Graphics.DrawLine( normalPen, rect.Left, pivotPoint, rect.Right, pivotPoint );
				// This branch disposes its pen here; the other branch disposes its own at its end.
				normalPen.Dispose( );
			}
			else
			{
				System.Drawing.Image image = this.GetImage( ) as System.Drawing.Image;

				// The whole row is highlighted only for items with no image and no check.
				// Otherwise the icon box gets a border and only the text area is highlighted
				// further down.
				if ( null == image && ! this.Checked && selected )
				{
					FillRect( e.Graphics, rect, SystemColors.Highlight );
				}
				else
				{
					FillRect( e.Graphics, rect, SystemColors.Control );
				}

				Point drawStartPoint = rect.Location;

				if (this.Checked || (selected && image != null))
				{
					// The box is imageSize+2 on each side, e.g. 18x18 for a 16 px image.
					Rectangle rectSelection = new Rectangle( drawStartPoint.X, drawStartPoint.Y, imageSize.Width + 2, imageSize.Height + 2 );
					if (this.Checked)
					{
						Brush	brush		  = new HatchBrush( HatchStyle.Percent50, Utilities.GetNonSystemColor( SystemColors.Control ),
							Utilities.GetNonSystemColor( SystemColors.ControlLightLight ) );
						try
						{
							e.Graphics.FillRectangle( brush, rectSelection );
						}
						finally
						{
							if ( null != brush )
								brush.Dispose( );
						}
					}

					// A checked item looks sunken, with dark top-left and light bottom-right
					// edges. A selected item with an image looks raised, with the colors reversed.
					if (this.Checked)
					{
						normalPen = CreatePen( normalPen, SystemColors.ControlDark, 1 );
					}
					else
					{
						normalPen = CreatePen( normalPen, SystemColors.ControlLightLight, 1 );
					}
				
					// The top and left lines stop one pixel short, so the corners belong to the
					// right and bottom lines.
					e.Graphics.DrawLine(normalPen, rectSelection.Left, rectSelection.Top, rectSelection.Right - 1, rectSelection.Top);
					e.Graphics.DrawLine(normalPen, rectSelection.Left, rectSelection.Top, rectSelection.Left, rectSelection.Bottom - 1);
					if (this.Checked)
					{
						normalPen = CreatePen( normalPen, SystemColors.ControlLightLight, 1 );
					}
					else
					{
						normalPen = CreatePen( normalPen, SystemColors.ControlDark, 1 );
					}
					e.Graphics.DrawLine(normalPen, rectSelection.Right, rectSelection.Top, rectSelection.Right, rectSelection.Bottom);
					e.Graphics.DrawLine(normalPen, rectSelection.Left, rectSelection.Bottom, rectSelection.Right, rectSelection.Bottom);
				}

				// Draw the image
				Rectangle imageRect = new Rectangle( drawStartPoint.X + 1, drawStartPoint.Y + 1, imageSize.Width, imageSize.Height );
				if (this.Checked)
				{
					// A checked image moves down-right by one pixel to look pressed inside the
					// sunken box.
					imageRect.Offset(1, 1);
				}

				// Instead of using ControlPaint.DrawImageDisabled, we will implement
				// drawing disabled (grayed out) image ourselves since we want to work
				// with the transparent background. 
				// ------------------------------------------------------------
				if ( null != image )
				{						
					Image currentImage = image;
					Image clonedImage = null;
					
					try
					{
						// If the image is a bitmap then it will have a background. So make
						// it background transparent.
						// 						
						if ( currentImage is System.Drawing.Bitmap )
						{
							currentImage = clonedImage = currentImage.Clone( ) as System.Drawing.Image;
							( (System.Drawing.Bitmap)clonedImage ).MakeTransparent( );
						}


						if ( ! this.Enabled )
						{
							DrawDisabledImage( e.Graphics, currentImage,
								imageRect.Location, imageRect.Size );
						}
						else
						{
							e.Graphics.DrawImage( currentImage,
								imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height );
						}
					}
					finally
					{
						if ( null != clonedImage )
							clonedImage.Dispose( );
					}
				}
				else if (this.Checked)
				{
					MenuGlyph glyphToDraw = base.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color glyphColor = SystemColors.MenuText;					
					DrawMenuGlyph( e.Graphics, imageRect, glyphToDraw, glyphColor );
				}
				// ------------------------------------------------------------

				rect.Width -= imageAreaSize.Width;
				rect.X += imageAreaSize.Width;
				rect.Width -= this.ArrowAreaWidth;

				// When the icon box is shown, only the text area takes the highlight color.
				if (selected)
				{
					if (this.Checked || image != null)
					{
						FillRect( e.Graphics, rect, SystemColors.Highlight );
					}
				}

				// Determine text color
				Color foreColor;
				if (!base.Enabled)
				{
					foreColor = SystemColors.GrayText;
				}
				else if (selected)
				{
					foreColor = SystemColors.HighlightText;
				}
				else
				{
					foreColor = SystemColors.ControlText;
				}

				StringFormat stringFormat = GetStringFormat( selected );
				try
				{
					DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}

				if ( null != normalPen )
					normalPen.Dispose( );
			}
		}
		
		/// <summary>
		/// Gets the size of an item for an Menu with Office2000 style
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <returns>Size</returns>
		private Size Get2000ItemSize( System.Windows.Forms.MeasureItemEventArgs e )
		{
			if (IsSeparator)
			{
				return SeparatorSize;
			}

			Size	imageSize = this.GetImageAreaSize();

			Font font
				= SystemInformation.MenuFont;	
																
			StringFormat	stringFormat = GetStringFormat(false);
			Size textSize = Size.Ceiling(e.Graphics.MeasureString(this.Text, font, new PointF(0, 0), stringFormat));

			if (this.ShowShortcutResolved)
			{
				string shortCut	= this.ShortcutString;
				Size shortcutSize = Size.Ceiling(e.Graphics.MeasureString(shortCut, font, new PointF(0, 0), stringFormat));

				textSize.Width  += shortcutSize.Width + 3;
				textSize.Height  = Math.Max(textSize.Height, shortcutSize.Height);
			}

			int width  = imageSize.Width + this.PreTextSpace + textSize.Width + this.ArrowAreaWidth;
			int height = Math.Max(imageSize.Height, textSize.Height);

			// Office2000 adds no extra padding or gap row. Example: image area 20x19 (16 px image,
			// padding (4,3)), PreTextSpace 2, text 60 gives a width of 82.
			Size	size = new Size( width, height );

			if ( null != stringFormat )
				stringFormat.Dispose( );

			return size;
		}
		#endregion // Office 2000 item drawing

		#region Standard item drawing
		private void DrawStandardItem( System.Windows.Forms.DrawItemEventArgs e )
		{
			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			bool selected    = ( DrawItemState.Selected & e.State ) == DrawItemState.Selected;

			// ------------------------------------------------------------	
			IGContextMenu  contextMenu = this.GetContextMenu( ) as IGContextMenu;
			
			// Implemented the checks for Disabled item or the disabled menu.
			//
			if ( ! this.Enabled && null != contextMenu
				&& DefaultableBoolean.False == contextMenu.HighlightDisableItemsResolved )
			{
				selected = false;
			}
			// ------------------------------------------------------------

			Size		imageSize	  = this.GetImageSize();
			Size		imageAreaSize = this.GetImageAreaSize();			

			// Standard highlights the whole row, icon area included.
			if (selected)
			{
				FillRect( e.Graphics, rect, SystemColors.Highlight );
			}
			else
			{
				FillRect(e.Graphics, rect, SystemColors.Menu);
			}

			// Need to update the height to match the bounds height becuase
			// if the image size is bigger than the GetImageAreaSize will calculate
			// the height to match the font height.
			//
			imageAreaSize.Height = e.Bounds.Height;

			Pen	   normalPen = null;
			
			System.Drawing.Image image = this.GetImage( ) as System.Drawing.Image;

			// Draw the image
			Point rectPoint = rect.Location;
			// The image is inset 2 px from the item's top-left corner.
			Rectangle imageRect = new Rectangle( ( rectPoint.X + 2 ), rectPoint.Y + 2, imageSize.Width, imageSize.Height );
			
			// Instead of using ControlPaint.DrawImageDisabled, we will implement
			// drawing disabled (grayed out) image ourselves since we want to work
			// with the transparent background. 
			// ------------------------------------------------------------
			if ( null != image )
			{
				Image currentImage = image;
				Image clonedImage = null;
				
				try
				{
					// If the image is a bitmap then it will have a background. So make
					// it background transparent.
					// 									
					if ( currentImage is System.Drawing.Bitmap )
					{
						currentImage = clonedImage = currentImage.Clone( ) as System.Drawing.Image;
						( (System.Drawing.Bitmap)clonedImage ).MakeTransparent( );
					}

					if ( ! this.Enabled )
					{						
						DrawDisabledImage( e.Graphics,
							currentImage, imageRect.Location, imageRect.Size );
					}
					else
					{
						e.Graphics.DrawImage( currentImage,
							imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height );
					}
				}
				finally
				{
					if ( null != clonedImage )
						clonedImage.Dispose( );
				}
			}
			else if ( this.Checked )
			{
				MenuGlyph glyphToDraw = base.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
				// The glyph follows the selection color because the row behind it is highlighted.
				Color		foreColor		  = ( selected ? System.Drawing.SystemColors.HighlightText : System.Drawing.SystemColors.MenuText );
				DrawMenuGlyph( e.Graphics, imageRect, glyphToDraw, foreColor );
			}
			// ------------------------------------------------------------

			rect.Width -= imageAreaSize.Width;
			rect.X += imageAreaSize.Width;
			rect.Width -= this.ArrowAreaWidth; 

			if (selected)
			{
				if ( this.Checked || null != image )
				{
					FillRect( e.Graphics, rect, SystemColors.Highlight );
				}
			}

			// Determine text color
			Color foreColor2;
			if (!base.Enabled)
			{
				foreColor2 = SystemColors.GrayText;
			}
			else if (selected)
			{
				foreColor2 = SystemColors.HighlightText;
			}
			else
			{
				foreColor2 = SystemColors.MenuText;
			}

			StringFormat stringFormat = GetStringFormat( selected );
			try
			{
				DrawText( e.Graphics, foreColor2, rect, stringFormat );
			}
			finally
			{
				if ( null != stringFormat )
					stringFormat.Dispose( );
			}

			if ( null != normalPen )
				normalPen.Dispose( );
		}
		
		/// <summary>
		/// Gets the size of an item for an Menu with standard style
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <returns>Size</returns>
		private Size GetStandardItemSize( System.Windows.Forms.MeasureItemEventArgs e )
		{
			if (IsSeparator)
			{
				return SeparatorSize;
			}

			Size	imageSize = this.GetImageAreaSize();

			Font font
				= SystemInformation.MenuFont;	
																
			StringFormat	stringFormat = GetStringFormat(false);
			Size textSize = Size.Ceiling(e.Graphics.MeasureString(this.Text, font, new PointF(0, 0), stringFormat));

			if (this.ShowShortcutResolved)
			{
				string shortCut	= this.ShortcutString;
				Size shortcutSize = Size.Ceiling(e.Graphics.MeasureString(shortCut, font, new PointF(0, 0), stringFormat));

				textSize.Width  += shortcutSize.Width + 3;
				textSize.Height  = Math.Max(textSize.Height, shortcutSize.Height);
			}

			int width  = imageSize.Width + this.PreTextSpace + textSize.Width + this.ArrowAreaWidth;
			int height = Math.Max(imageSize.Height, textSize.Height);

			// Standard adds no extra padding or gap row, unlike the XP and 2003 sizes.
			Size	size = new Size( width, height );

			if ( null != stringFormat )
				stringFormat.Dispose( );

			return size;
		}
		#endregion // Standard item drawing
	}
}
