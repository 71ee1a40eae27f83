/*
 * Shows a ValueList's items in a hidden, owner-drawn drop-down-list combo box and reports
 * selection, commit, close-up and focus changes to the list's owner. The owner positions it with
 * SetListOriginAndExtent, which sizes the list through CalcListExtent and keeps it on the screen
 * that holds the host rectangle. Items go in through AddString, which wraps the text in a
 * ComboBoxItem, or AddOwnerDrawItem, which measures and adds a ValueListItem itself. Each item is
 * painted and measured from one merged appearance built by GetResolvedAppearanceData, and the
 * list's draw and measure events can replace the default work. Close-up is found by polling with a
 * timer that OnDropDown starts.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Security.Permissions;

namespace Infragistics.Win
{
	/// <summary>
	/// ValueListDropDown class is the combo box used to display the items
	/// of a ValueList in a drop down list.
	/// </summary>
	internal class ValueListDropDown : ComboBox
	{
		
		/// <summary>
		/// Polling period in milliseconds for the timer that watches for the list closing.
		/// </summary>
		const int closeupTimerInterval = 100;
		/// <summary>
		/// Kept in a field so the same delegate can be unhooked from the timer on close-up and in
		/// Dispose.
		/// </summary>
		EventHandler closeupTimerTickHandler;

		// private member variables ////////////////////////////////////////////
		private Timer					closeupTimer = null;												
		/// <summary>
		/// Source of items, owner, draw mode, width and alignment settings; most members assume it
		/// is not null.
		/// </summary>
		private ValueList				valueList = null;

		// used to signal differences in the list contents
		protected int							contentsVersion = 0;

		// used to set the item collection for the list
		protected object						contentSupplier = null;

		// Used internally to suppress the selected item changed notification
		// when the SelectedIndex property is changed.
		//
		internal bool suppressOnSelectedItemChanged = false;		
		
		
		// public methods //////////////////////////////////////////////////////

		/// <summary>
		/// Constructor for ValueListDropDown
		/// </summary>
		internal ValueListDropDown( ValueList valueList )
		{
			// Stored first, because ValueListOwner and DrawMode below read it.
			this.valueList = valueList;

			this.Hide();

			// The owner's control becomes the parent so later client and screen conversions in
			// SetListOriginAndExtent have a parent to use.
			if ( this.ValueListOwner != null )
				this.Parent = this.ValueListOwner.Control;
			// set the style
			//
			this.DrawMode = this.valueList.DrawMode;
			// Starts hidden with a 10x10 placeholder size; real bounds come from
			// SetListOriginAndExtent.
			this.Visible = false;
			this.Bounds = new Rectangle(0,0,10,10 );
			// DropDownList style lets the user pick items but not type free text.
			this.DropDownStyle = ComboBoxStyle.DropDownList;

			// Forces the handle to exist now; AddString refuses to add items until Created is
			// true.
			this.CreateControl();
		}
									
		/// <summary>
		/// Null when there is no value list; otherwise the list's owner, which may still be null,
		/// so callers check it.
		/// </summary>
		internal IValueListOwner ValueListOwner
		{
			get
			{
				if ( null == this.valueList )
					return null;

				return this.valueList.Owner;
			}
		}

		/// <summary>
		/// Counter for changes to the list contents; OnSelectionChangeCommitted raises it after an
		/// MRU update so a stored version no longer matches.
		/// </summary>
		internal int ContentsVersion
		{
			get
			{ return this.contentsVersion; }

			set
			{ this.contentsVersion = value; }
		}

		internal object ContentSupplier
		{
			get
			{ return this.contentSupplier; }

			set
			{ this.contentSupplier = value; }
		}

		/// <summary>
		/// Same as AddString with data; returns false when the control has no handle yet.
		/// </summary>
		internal bool AddItem( string str, object itemData )
		{
			return this.AddString( str, itemData );
		}

		/// <summary>
		/// Places the list so its bottom lines up with the host's bottom, e.g. host bottom 100 and
		/// Height 21 give Y 79.
		/// </summary>
		internal Point CalcListOrigin( Rectangle hostRect )
		{
			Point origin = new Point( hostRect.Left, hostRect.Bottom );

			// Always open the list above the text box
			//
			origin.Y -= this.Height;

			return origin;
		}

		internal Size CalcListExtent( Rectangle hostRect )
		{
			return this.CalcListExtent( hostRect, false );
		}

		/// <summary>
		/// Height is a 2-pixel border plus the sum of the shown items' heights. Example:
		/// MaxDropDownItems 8, 3 items of 15 pixels gives 2 + 45 = 47. With no items it is 2 plus
		/// the larger of 20 and the current Height. Width is always the host width.
		/// </summary>
		internal Size CalcListExtent( Rectangle hostRect, bool forceMaxHeight )
		{
			Size size = new Size( 0, 0 );

			int itemCount;
			int visibleItemCount = this.MaxDropDownItems;

			int listHeight;

			// Get some of our combo's attributes
			//
			itemCount = this.Items.Count;


			// Determine how many items to display and thereby the
			// height of the list
			//
			listHeight = 0;

			// forceMaxHeight sizes for the full MaxDropDownItems count even when fewer items
			// exist.
			if ( forceMaxHeight ) 
			{
				itemCount = visibleItemCount;
			}
			else
			{
				itemCount = Math.Min( visibleItemCount, itemCount ); 
			}


			// Account for the window border
			//
			listHeight += 2;

			
			// Add up the item heights
			//
			int itemHeightSum = 0;
			if ( itemCount > 0 ) 
			{
				for ( int itemCtr = 0; itemCtr < itemCount; itemCtr++ )
					itemHeightSum += this.GetItemHeight( itemCtr );
			}
			else
			{
				itemHeightSum = Math.Max( 20, this.Height );							
			}


			listHeight += itemHeightSum;

			
			
			// Set the list width to the width of the host rect, since we can't
			// scroll it
			//
			size.Width  = hostRect.Width;
			size.Height = listHeight;

			return size;
		}

		internal void SetListOriginAndExtent( Rectangle hostRect )
		{
			this.SetListOriginAndExtent( hostRect, false );
		}

		/// <summary>
		/// Width rule: DropDownListWidth -1 means the wider of the longest item and the host, 0
		/// means the host width, any other value is used as given. Left follows the alignment; e.g.
		/// Center with host Left 10, host Width 100 and width 60 gives 10 + 50 - 30 = 30. The
		/// result is then pushed back inside the bounds of the screen that holds the list.
		/// </summary>
		internal void SetListOriginAndExtent( Rectangle hostRect, bool forceMaxHeight )
		{
			// A zero Height falls back to the host height, and it never goes below
			// PreferredHeight; comboTop puts the combo's bottom on the host's bottom.
			int popHeight = this.Height == 0 ? hostRect.Height : this.Height;

			if ( popHeight < this.PreferredHeight )
				popHeight = this.PreferredHeight;

			int comboTop = hostRect.Bottom - popHeight;

			// compute top and left
			//
			int width = 0;
			int left = 0;


			if ( this.valueList.DropDownListWidth == -1 )
				width = Math.Max( this.valueList.longestItemWidth, hostRect.Width );
			else if ( this.valueList.DropDownListWidth == 0 )
				width = hostRect.Width;
			else
				width = this.valueList.DropDownListWidth;

			
			if ( this.valueList.DropDownListAlignment == DropDownListAlignment.Left )			
				left = hostRect.Left;
			else if ( this.valueList.DropDownListAlignment == DropDownListAlignment.Right )			
				left = hostRect.Right - width;			
			else if ( this.valueList.DropDownListAlignment == DropDownListAlignment.Center )			
				left = hostRect.Left + hostRect.Width / 2 - width / 2;
			



			// Compute the new height of the list
			//
			Size size = this.CalcListExtent( hostRect, forceMaxHeight );
			// The host rectangle is rebuilt at the computed left, width and list height, so the
			// screen check below tests the area the list will really cover.
			hostRect = new Rectangle(left, hostRect.Top, width, size.Height );
			Point origin = this.CalcListOrigin( hostRect );

			// The parent may have been cleared since construction; it is restored from the owner
			// because RectangleToScreen below needs a parent.
			if ( null == this.Parent && null != this.ValueListOwner )
				this.Parent = this.ValueListOwner.Control;

			// Don't let the combo extend beyond the bounds of the screen
			//
			Rectangle screenRect = this.Parent.RectangleToScreen( hostRect );

			

			// Bounds of the screen that holds the list, turned back into the parent's client
			// coordinates so they compare directly with comboRect.
			Rectangle parentRect = Utilities.ScreenFromRectangle( screenRect ).Bounds;
			parentRect = this.Parent.RectangleToClient( parentRect );

			Rectangle comboRect = new Rectangle(left, comboTop, size.Width, size.Height );

			// When the list would run past the screen bottom, it is moved up by its own height
			// plus the combo height, above the host.
			if ( comboRect.Bottom > parentRect.Bottom )
			{
				comboRect.Y = hostRect.Y - size.Height - this.Height;
				comboRect.Height = size.Height;
			}

			// The remaining checks shift the rectangle, without resizing it, back inside the top,
			// right and left screen edges in that order.
			if ( comboRect.Top < parentRect.Top )
				comboRect.Offset( 0, parentRect.Top - comboRect.Top );

			if ( comboRect.Right > parentRect.Right )
				comboRect.Offset( parentRect.Right - comboRect.Right, 0 );

			if ( comboRect.Left < parentRect.Left )
				comboRect.Offset( parentRect.Left - comboRect.Left, 0 );

			// Only the position comes from comboRect; the width is the computed list width.
			this.SetBounds( comboRect.Left, comboRect.Top, width, size.Height );
		}		

		internal bool AddString( string str )
		{
			return this.AddString( str, null );
		}

		/// <summary>
		/// Text and data travel together in a ComboBoxItem whose ToString supplies the text shown;
		/// returns false and adds nothing before the handle exists.
		/// </summary>
		internal bool AddString( string str, object itemData )
		{
			if ( this.Created == false )
				return false;

			this.Items.Add( new ComboBoxItem( str, itemData ) );
			return true;
		}

		/// <summary>
		/// Clears items and text and collapses the bounds to zero until the next positioning.
		/// </summary>
		internal bool ResetContents()
		{
			this.Items.Clear();
			this.Text = string.Empty;

			this.Bounds = new Rectangle(0, 0, 0, 0 );

			return true;
		}
		
		/// <summary>
		/// Unwraps a ComboBoxItem to its data; items added directly, such as ValueListItems from
		/// AddOwnerDrawItem, are returned as they are.
		/// </summary>
		internal object GetSelectedItem()
		{
			object selItem = this.SelectedItem;
			if ( null == selItem )
				return null;

			if ( selItem is ComboBoxItem )
				return ((ComboBoxItem)selItem).data;

			return selItem;
		}
		
		/// <summary>
		/// Returns false with both outputs null when nothing is selected; otherwise copies the
		/// selected ValueListItem's display string and data value.
		/// </summary>
		internal bool GetSelectedItem( out string displayString, out object dataValue )
		{
			displayString = null;
			dataValue = null;

			ValueListItem itemSelected = (ValueListItem)SelectedItem;

			if ( itemSelected == null )
				return false;

			displayString = itemSelected.DisplayString;
			dataValue = itemSelected.DataValue;

			return true;
		}
		
		/// <summary>
		/// Overriden. Called when the selection of items changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);

			// suppressOnSelectedItemChanged lets internal code move SelectedIndex without the
			// owner hearing about it; the base event still fires.
			if ( this.ValueListOwner != null && ! this.suppressOnSelectedItemChanged )
				this.ValueListOwner.OnSelectedItemChanged();
		}

		/// <summary>
		/// This overriden so that when the user is editing and has cleared the text box, we suppress
		/// the event so that it doesn't continue trying to edit.
		/// </summary>
		public override string Text 
		{
			get
			{
				return base.Text;
			}
			// When the value list is clearing its selection and an empty string arrives, the flag
			// is reset at once, so this applies only once per clear. If the text shown before the
			// call still matches an item's text, the clear is dropped and the text stays;
			// otherwise the empty text is set.
			set
			{
				string origText = this.Text;
		
				if ( this.valueList != null && this.valueList.isClearingSelectedItem && null != value && 0 == value.Length )
				{
					this.valueList.isClearingSelectedItem = false;
					bool itemExists = false;

					// if an item exists that matches the current text return
					for ( int i = 0 ; i < this.Items.Count ; i++ )
					{
						// Compares with each item's ToString, which for a ComboBoxItem is its
						// display string.
						if ( this.Items[i].ToString() == origText )
						{
							itemExists = true;
							break;
						}
					}

					if ( itemExists )
						return;
				}

				base.Text = value;
			}
		}

		/// <summary>
		/// Lets other code raise the commit path as if the user had committed a choice.
		/// </summary>
		internal void InternalOnSelectionChangeCommitted( )
		{
			this.OnSelectionChangeCommitted( new EventArgs() );
		}

		/// <summary>
		/// Called when the user has committed a selection
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);

			int selectedIndex = this.SelectedIndex;

			// The owner is told only when the index names a real item, so a commit with no
			// selection (-1) stays silent.
			if ( selectedIndex >= 0 && selectedIndex < this.Items.Count && null != this.ValueListOwner )
				this.ValueListOwner.OnSelectionChangeCommitted();
			
			// With an MRU provider that supports MRU lists, the committed item goes to it and
			// ContentsVersion is raised because the list order may now differ; a selected item
			// that is not a ValueListItem is passed as null.
			if ( this.valueList.MRUListProvider != null &&
				this.valueList.MRUListProvider.SupportsMRUList &&
				this.SelectedItem != null )
			{
				//Check MRU Support
				//
				ValueListItem newItem = this.SelectedItem as ValueListItem;

				//Call MRU Support
				//
				this.valueList.MRUListProvider.OnSelectionChangeCommitted( newItem );
			
				this.ContentsVersion++;
			}
		}


		/// <summary>
		/// A timer is made only when none exists; it stays until the tick handler sees the list
		/// closed, so the next drop-down makes a new one.
		/// </summary>
		protected override void OnDropDown(EventArgs e)
		{
			// if needed, create the timer to fire when the list closes up
			//
			if (closeupTimer == null) 
			{
				this.closeupTimer = Utilities.CreateTimer();

				// set the inital state for the timer
				this.closeupTimer.Enabled = false;
				this.closeupTimer.Interval = closeupTimerInterval;
				
				closeupTimerTickHandler = new EventHandler(this.OnCloseUpTimerTick);				
				this.closeupTimer.Tick += closeupTimerTickHandler;


				// activate it now that its set it up
				this.closeupTimer.Enabled = true;
			}

			base.OnDropDown(e);
		}

		/// <summary>
		/// Runs every 100 ms while the list is open; nothing happens until DroppedDown turns false.
		/// </summary>
		protected void OnCloseUpTimerTick(Object sender, System.EventArgs args)
		{
			// if the control is disposing, bail out
			//
			if ( this.Disposing || this.IsDisposed)
				return;
			
			// the list is still dropped down
			//
			if ( this.DroppedDown )
				return;

			// the list has closed up, so stop the timer and notify the owner
			//
			this.closeupTimer.Enabled = false;

			// The handler is removed and the field cleared so this close-up is reported once and
			// OnDropDown can start a fresh timer.
			this.closeupTimer.Tick -= closeupTimerTickHandler;
			this.closeupTimer = null;

			if ( this.ValueListOwner != null )
				this.ValueListOwner.OnCloseUp();
		}

		/// <summary>
		/// Index -1 means no item and gives an empty string; other indexes read the value list's
		/// own item collection, not this control's Items.
		/// </summary>
		internal String	GetItemString(int index)
		{
			if ( index == -1 )
				return String.Empty;

			return( valueList.ValueListItems[index].DisplayString );
		}

		/// <summary>
		/// Same index rule as GetItemString, giving null for -1.
		/// </summary>
		internal object	GetItemData(int index)
		{
			if ( index == -1 )
				return null;

			return( valueList.ValueListItems[index].DataValue );
		}


		/// <summary>
		/// Returns the AppearanceData from several different objects stored in the ValueList and creates one appearance
		/// based on the ItemAppearance, the ValueLists Appearance,  and the ValueLists Header.Appearance
		/// </summary>
		/// <param name="valueListItem">The ValueListItem to use for drawing or calculating width</param>
		/// <returns></returns>
		public AppearanceData GetResolvedAppearanceData( ValueListItem valueListItem )
		{
			// A null item gives an empty AppearanceData.
			AppearanceData resolvedAppear = new AppearanceData();			

			if ( null == valueListItem )
				return resolvedAppear;

			// set the AppearancePropFlags
			//
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

			// Sources are merged in order item, then value list, then owner; requestedProps is
			// passed by reference, so each later source sees the flags as the earlier ones left
			// them.
			if (valueListItem.HasAppearance)
				valueListItem.Appearance.MergeData(	ref resolvedAppear, ref requestedProps );

			if (valueListItem.ValueList != null && valueListItem.ValueList.HasAppearance)
			    valueListItem.ValueList.Appearance.MergeData(ref resolvedAppear, ref requestedProps);

			if ( null != this.ValueListOwner )
				this.ValueListOwner.ResolveValueListAppearance( ref resolvedAppear, requestedProps );

			return resolvedAppear;
		}


		// overrides ///////////////////////////////////////////////////////////

		// this is overriden because PreferredHeight doesn't account for the
		// contents and instead just returns the height which is effectively the
		// height required to create an edit box based on the current font.
		//
		override protected void OnMeasureItem(MeasureItemEventArgs e)
		{
			// The base call leaves the default item height in e.ItemHeight, which becomes the
			// lowest height allowed.
			base.OnMeasureItem( e );

			int itemHeightMin = e.ItemHeight;

			ValueListItem valueListItem = base.Items[e.Index] as ValueListItem;

			System.Drawing.Size itemSize = Size.Empty;
			Font usedFont = this.Font;
			Font newFont = null;

			if ( valueListItem != null && this.ValueListOwner != null )
			{
				AppearanceData resolvedAppearance = this.GetResolvedAppearanceData( valueListItem );

				MeasureValueListItemEventArgs measureItemArgs = new MeasureValueListItemEventArgs( e, valueListItem, resolvedAppearance );
				this.valueList.FireMeasureValueListItem( measureItemArgs );

				// A handler that clears DoDefaultMeasuring keeps its own measurements; no font has
				// been created yet, so returning here leaves nothing to dispose.
				if ( ! measureItemArgs.DoDefaultMeasuring )
					return;

				if (this.ValueListOwner != null)
					usedFont = ( this.ValueListOwner.Control != null ) ? this.ValueListOwner.Control.Font : this.Font;
				
				if ( resolvedAppearance.HasFontData )
				{					
					// A font built from the appearance is used for measuring and disposed at the
					// end of the method.
					newFont = resolvedAppearance.CreateFont( usedFont );
					if ( null != newFont )
						usedFont = newFont;
				}


				// No text, so measure a sample string to get a height
				//
				string s = valueListItem.DisplayString;
				if (s.Length == 0)                    
					s = "Wp";
                    
				// The width of the text becomes the item width; the image width is added below
				// when pictures are shown.
				itemSize = e.Graphics.MeasureString( s, usedFont ).ToSize();

				e.ItemWidth = itemSize.Width;

				if ( null != this.ValueListOwner && resolvedAppearance.Image != null && 
					null != valueListItem.ValueList && valueListItem.ValueList.DisplayPicture )
				{
					// Uses the appearance's image from the owner's image list, or the owner's
					// default image size when none is found, scaled down by ReSizeImage to fit the
					// base item height.
					Image defaultItemImage = resolvedAppearance.GetImage( this.ValueListOwner.ImageList );
					Size saveItemSize = System.Drawing.Size.Empty;

					if ( null != defaultItemImage )
					{
						saveItemSize = defaultItemImage.Size;
					}
					else
					{
						saveItemSize = this.ValueListOwner.SizeOfImages;
					}

					//Resize found image substitute
					//
					saveItemSize = this.ReSizeImage( e.ItemHeight, saveItemSize );	
                    
					// Height is the larger of text and image heights but never less than the base
					// height.
					e.ItemHeight	= System.Math.Max( itemSize.Height, saveItemSize.Height );
					e.ItemHeight	= System.Math.Max( e.ItemHeight, itemHeightMin );
					e.ItemWidth		+= saveItemSize.Width;
			
				}
				else
				{
					e.ItemHeight = itemSize.Height;
					e.ItemHeight = System.Math.Max( e.ItemHeight, itemHeightMin );
				}


			}
			else
			{

				// Items that are not ValueListItems, or a list without an owner, are sized from
				// the sample string in the combo's own font.
				itemSize = e.Graphics.MeasureString( "Wp", usedFont ).ToSize();

				e.ItemHeight = itemSize.Height;
				e.ItemHeight = System.Math.Max( e.ItemHeight, itemHeightMin );

				e.ItemWidth = itemSize.Width;
			}

			if ( newFont != null )
			{
				newFont.Dispose( );
				newFont = null;
			}
		}


		// override the OnDrawItem event
		//
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Index -1 is drawn when there is no item, such as the empty edit area, so nothing is
			// painted for it.
			base.OnDrawItem( e );

			if ( e.Index == -1 )
				return;

			Rectangle boundsRect = e.Bounds;

			ValueListItem valueListItem = (ValueListItem)base.Items[e.Index];
			if ( null != valueListItem )
			{
				AppearanceData resolvedAppearance = this.GetResolvedAppearanceData( valueListItem );
  
  				DrawValueListItemEventArgs drawItemArgs = new DrawValueListItemEventArgs( e, valueListItem, resolvedAppearance );
				this.valueList.FireDrawValueListItem( drawItemArgs );

				// A handler that clears DoDefaultDrawing has painted the item itself.
				if ( ! drawItemArgs.DoDefaultDrawing )
					return;

                // get the ListItem and draw
				string	strDrawisplayString = valueListItem.DisplayString;

				// Selected items use system highlight colors; their background is filled only
				// after the background image, so the highlight covers it.
				bool	drawSelected = ( 0 == ( e.State & DrawItemState.Selected ) ) ? false : true;		

				Graphics graphics = e.Graphics;				

				Brush		fontBrush = null;
				if (drawSelected)
				{
					resolvedAppearance.ForeColor = SystemColors.HighlightText;
					resolvedAppearance.BackColor = SystemColors.Highlight;
				
					fontBrush = Utilities.CreateSolidBrush(resolvedAppearance.ForeColor);
				}
				else
				{					
					fontBrush = Utilities.CreateSolidBrush(resolvedAppearance.ForeColor);
					
					// fill in the background of the item
					//
					DrawUtility.DrawBackColor(this, graphics, ref resolvedAppearance, e.Bounds, e.Bounds, true );
				}

				Image defaultItemImage = resolvedAppearance.ImageBackground;

				if (  defaultItemImage != null  )
				{	
					Size imageSize;
					imageSize = defaultItemImage.Size;						

					Rectangle	r = Rectangle.Empty;
					r = e.Bounds;		

					ImageAttributes ia = new ImageAttributes();
					switch (resolvedAppearance.ImageBackgroundStyle)
					{
						case ImageBackgroundStyle.Centered:
							// Centers the image in the item. Example: bounds 100x20 and image
							// 16x16 move r by 42 and 2. Only the part inside the item bounds is
							// drawn, and srcRect takes the matching part of the image, so a
							// 40-pixel-high image shows its middle 20 rows.
							r.X += ((r.Width  - imageSize.Width) / 2);
							r.Y += ((r.Height - imageSize.Height) / 2);

							r.Width = imageSize.Width;
							r.Height = imageSize.Height;

							Rectangle dstRect, srcRect;

							dstRect = Rectangle.Intersect(boundsRect, r);
							if (!dstRect.IsEmpty)
							{
								srcRect = Rectangle.Empty;												
								srcRect.X = dstRect.X - r.X;
								srcRect.Y = dstRect.Y - r.Y;
								srcRect.Width = dstRect.Width;
								srcRect.Height = dstRect.Height;

								e.Graphics.DrawImage(defaultItemImage, dstRect, srcRect, GraphicsUnit.Pixel );
							}							
							break;

						case ImageBackgroundStyle.Stretched:
							// Stretches the whole image to fill the item bounds.
							Rectangle imageRect = new Rectangle( new Point( 0, 0 ), defaultItemImage.Size );
							e.Graphics.DrawImage( defaultItemImage, boundsRect, imageRect, GraphicsUnit.Pixel );
				
							break;

						case ImageBackgroundStyle.Tiled:								
							// Draws with tile wrap mode so the image repeats over the item bounds.
							ia = new ImageAttributes();
							ia.SetWrapMode( WrapMode.Tile );

							e.Graphics.DrawImage( defaultItemImage, boundsRect, r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel, ia );				
							break;

						default:
							e.Graphics.DrawImage(
								defaultItemImage,
								boundsRect,
								r,
								GraphicsUnit.Pixel);

							break;
					}

			
				}

				if ( drawSelected )
					DrawUtility.DrawBackColor(this, graphics, ref resolvedAppearance, e.Bounds, e.Bounds, true );

			
				boundsRect = e.Bounds;			
			
				// The foreground image is drawn only when the owner exists and the list shows
				// pictures; it is scaled by ReSizeImage to fit the item height.
				if ( this.ValueListOwner != null && resolvedAppearance.Image != null && 
					valueListItem.ValueList.DisplayPicture )
				{
					Image itemImage = resolvedAppearance.GetImage( this.ValueListOwner.ImageList );
					if ( itemImage != null )
					{	
						Rectangle	r = Rectangle.Empty;
						r = e.Bounds;
						Size imageSize = itemImage.Size;

						r = e.Bounds;

						boundsRect = e.Bounds;

						imageSize = ReSizeImage( boundsRect.Height, imageSize );
                
						// Apply ImageHAlign
						switch ( resolvedAppearance.ImageHAlign )
						{							
							case HAlign.Right:
								r.X = r.Right - imageSize.Width;
								r.Width = imageSize.Width;
								break;

							case HAlign.Center:
								r.X += ((r.Width - imageSize.Width) / 2);
								r.Width = imageSize.Width;
								break;

							case HAlign.Left:
								r.Width = imageSize.Width;
								// With left alignment the text rectangle starts after the image,
								// so text is not drawn over it.
								boundsRect.X += imageSize.Width;

								break;
						}

						// Apply ImageVAlign
                        //
						switch ( resolvedAppearance.ImageVAlign )							
						{							
							case VAlign.Bottom:
								r.Y = boundsRect.Bottom - imageSize.Height;
								break;

							case VAlign.Middle:
								// Middle alignment example: bounds top 0, height 20 and image 16
								// give r.Y 2.
								r.Y = boundsRect.Top + ( boundsRect.Height - imageSize.Height ) / 2;
								break;

							case VAlign.Top:
								break;
						}
						
						r.Height = imageSize.Height;

						ImageAttributes ia = new ImageAttributes();

						e.Graphics.DrawImage( 
							itemImage,	
							r,	
							0,	
							0,	
							itemImage.Width,	
							itemImage.Height,	
							GraphicsUnit.Pixel,	
							ia); 
					}
				}

				//Get Font
				Font usedFont =  null;

				if ( this.ValueListOwner != null  )
					usedFont = ( ValueListOwner.Control != null ) ? ValueListOwner.Control.Font : this.Font;

				// Font from the appearance over the owner control's font; it is disposed after
				// drawing.
				Font newFont = resolvedAppearance.CreateFont( usedFont );
				if (newFont != null)
					usedFont = newFont;

				Size	size;
				size = e.Graphics.MeasureString(strDrawisplayString, usedFont).ToSize();

				int top;
				// Top leaves equal space above and below the text plus 2 pixels. Example: item
				// height 20 and text height 14 give (20 - 16) / 2 = 2, so the text box is 16 high.
				top = boundsRect.Top + System.Math.Max( 0, (boundsRect.Height-(size.Height+2))/2 );

				StringFormat stringFormat = new StringFormat();

				switch( resolvedAppearance.TextVAlign )
				{
					case VAlign.Top:
						stringFormat.LineAlignment = StringAlignment.Near;
						break;
					case VAlign.Bottom:
						stringFormat.LineAlignment = StringAlignment.Far;
						break;
					case VAlign.Middle:
					default:
						stringFormat.LineAlignment = StringAlignment.Center;
						break;					
				}
				
				switch( resolvedAppearance.TextHAlign )
				{
					case HAlign.Center:
						stringFormat.Alignment = StringAlignment.Center;
						break;
					case HAlign.Right:
						stringFormat.Alignment = StringAlignment.Far;
						break;
					case HAlign.Left:
					default:
						stringFormat.Alignment = StringAlignment.Near;
						break;
				}

				// The text box is inset one pixel on each side and shrunk by the same amount top
				// and bottom.
				graphics.DrawString(strDrawisplayString, usedFont, fontBrush, 
					new Rectangle(boundsRect.Left + 1, top, boundsRect.Width - 2, boundsRect.Height-((top-boundsRect.Top)*2)),					
					stringFormat );

				// dispose the created font
				//
				if (newFont != null)
				{
					newFont.Dispose();
				}

				// Dispose the brush
				if ( fontBrush != null )
				{
					fontBrush.Dispose();
					fontBrush = null;
				}

				// Paint the separator lines around the recently used items
				//
				if ( valueList.IsLastMRUItem( e.Index ) )
				{
					// A line just above the bottom of the last MRU item marks the end of the
					// recently used group.
					Pen bottomPen = Utilities.CreatePen( System.Drawing.SystemColors.ControlDark, 1f );

					e.Graphics.DrawLine( bottomPen, e.Bounds.Left + 1, boundsRect.Bottom - 2, boundsRect.Right, boundsRect.Bottom - 2 );

					bottomPen.Dispose( );
				}

				if ( valueList.IsFirstNonMRUItem( e.Index ) )
				{
					// A line on the top edge of the first other item marks where the rest of the
					// list starts.
					Pen topPen = Utilities.CreatePen( System.Drawing.SystemColors.ControlDark, 1f );

					e.Graphics.DrawLine( topPen, e.Bounds.Left + 1, boundsRect.Top, boundsRect.Right, boundsRect.Top );

					topPen.Dispose( );
				}
			}
		}

		/// <summary>
		/// Only shrinks, keeping the aspect ratio, so the image fits in the item height minus 2.
		/// Example: item height 18 and image 32x32 give 16x16. Item heights of 2 or less leave the
		/// size unchanged.
		/// </summary>
		private Size ReSizeImage( int itemHeight, Size imageSize )
		{
			Size saveItemSize = imageSize;			
			if ( itemHeight > 2 && saveItemSize.Height > itemHeight - 2 )
			{	
				saveItemSize.Width = (int)( saveItemSize.Width * ( ( (double)( itemHeight - 2 ) ) / ( saveItemSize.Height ) ) );	
				saveItemSize.Height = itemHeight - 2;	
			}
			return saveItemSize;
		}

		/// <summary>
		/// Same as the full overload with measuring on.
		/// </summary>
		internal bool AddOwnerDrawItem( object itemData, Graphics graphics, Size sizeDefaultImage,
			   			                ref AppearanceData defaultAppearanceData, ref int itemWidth )
		{
			return this.AddOwnerDrawItem( itemData, graphics, sizeDefaultImage,
						                  ref defaultAppearanceData, ref itemWidth, true );
		}

		internal bool AddOwnerDrawItem( object itemData, Graphics graphics, Size sizeDefaultImage,
			                            ref AppearanceData defaultAppearanceData, ref int itemWidth,
			                            bool measureItem )
		{
			// itemWidth stays 0 when the item is not measured.
			itemWidth = 0;

			ValueListItem valueListItem = (ValueListItem)itemData;

			if ( valueListItem != null )
			{
				string displayString = valueListItem.DisplayString;

				// Measuring is skipped for empty display strings or when the caller turns it off;
				// the item is still added below.
				if ( measureItem && displayString.Length > 0 )
				{
					Font usedFont = null;

					if ( this.ValueListOwner != null )
						usedFont = ( this.ValueListOwner.Control != null ) ? this.ValueListOwner.Control.Font : this.Font;

					Font thisFont = null;

					Size width = Size.Empty;

					AppearanceData itemAppearanceData = new AppearanceData();

					if ( valueListItem.HasAppearance )
					{
						// Only font and image properties are merged from the item, since only they
						// affect width.
						AppearancePropFlags	itemFlags = AppearancePropFlags.FontName | 
									AppearancePropFlags.Image |
									AppearancePropFlags.FontBold |
									AppearancePropFlags.FontItalic |
									AppearancePropFlags.FontUnderline |
									AppearancePropFlags.FontStrikeout |
									AppearancePropFlags.FontSize;

						valueListItem.Appearance.MergeData( ref itemAppearanceData, ref itemFlags );
					
						thisFont = itemAppearanceData.CreateFont( usedFont );
					}

					// Font order: the item's appearance font, then the default appearance font,
					// then the owner control's font, then this combo's font.
					if ( null == thisFont )
					{
						thisFont = defaultAppearanceData.CreateFont( usedFont );
					}

					if ( null != thisFont )
						usedFont = thisFont;

					if ( null == usedFont )
                        usedFont = this.Font;

					width = graphics.MeasureString( displayString, usedFont ).ToSize();

					// Account for the borders and the vertical scroll bar
					//
					width.Width = width.Width + ( 2 * SystemInformation.Border3DSize.Width + 
						4 + SystemInformation.VerticalScrollBarWidth );

					AppearancePropFlags allImageFlags = AppearancePropFlags.Image;

					if ( null != this.ValueListOwner && valueListItem.ValueList.DisplayPicture )
					{
                        Image defaultItemImage = itemAppearanceData.GetImage( this.ValueListOwner.ImageList  );
						
						// With no item image, the default appearance's image is merged in and used
						// instead.
						if ( defaultItemImage == null )
						{	
							allImageFlags = AppearancePropFlags.Image;

							AppearanceData.Merge( ref itemAppearanceData, ref defaultAppearanceData, ref allImageFlags );

							defaultItemImage = itemAppearanceData.GetImage( this.ValueListOwner.ImageList );
						}
						
						if ( null != defaultItemImage )
						{
							Size itemSize;

							itemSize = ReSizeImage( this.ItemHeight, defaultItemImage.Size );

							width.Width = width.Width + itemSize.Width;			
						}
					}

					// The combo only grows to fit the widest measured item; it never shrinks here.
					if ( this.Width < width.Width )
						this.Bounds = new Rectangle( this.Left, this.Top, width.Width, this.Height );

					itemWidth = width.Width;

					if ( thisFont != null )
					{
						thisFont.Dispose();
						thisFont = null;
					}

					usedFont = null;
				}

			}

			// Items go in as they are, not wrapped in ComboBoxItem, so GetSelectedItem returns
			// them directly.
			if ( null != itemData )
				this.Items.Add( itemData );

			return true;
		}



		/// <summary>
		/// Releases the resources used by this instance.
		/// </summary>
		/// <param name="disposing">Indicates that <see cref="ValueListDropDown.Dispose()"/> was called.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// An open timer is unhooked here, so disposing while the list is dropped down
				// sends no close-up to the owner.
				if ( null != this.closeupTimer )
				{
					this.closeupTimer.Enabled = false;
					this.closeupTimer.Tick -= closeupTimerTickHandler;
					this.closeupTimer = null;
				}
			}

			base.Dispose( disposing );
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// The owner is told before the base call raises GotFocus.
			if ( this.valueList != null && this.valueList.Owner != null )
				this.valueList.Owner.OnListGotFocus( );

			base.OnGotFocus( e );
		}


		internal void VerifyItemsCollection( )
		{
			// The listbox seems to lose the items for some reason. So need to check
			// to see if we need to reload the list.
			//
			if ( 0 == this.Items.Count && null != this.valueList && 
				this.valueList.ValueListItems.Count > 0 )
			{	
				// forceLoadCombo is raised on the list before it is asked to load this control
				// again.
				this.valueList.forceLoadCombo = true;
				this.valueList.LoadCombo( this );	
			}
		}

		internal void SendMouseWheelMessage( System.Windows.Forms.MouseEventArgs args )
		{
			try
			{
				// SendMessage is unmanaged code, so that permission is asserted first.
				System.Security.Permissions.SecurityPermission perm = 
					new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert( );

				// Windows reads the wheel delta from the high word of wParam; e.g. a Delta of 120
				// gives 120 * 65536 = 7864320.
				IntPtr wParam = new IntPtr( args.Delta * 65536 );
				IntPtr lParam = new IntPtr( 0 );

				// 0x020A is WM_MOUSEWHEEL
				NativeWindowMethods.SendMessage( this.Handle, 0x020A, 
					wParam, lParam );
			}
			catch {}
		}

		// inner class /////////////////////////////////////////////////////////
		private class ComboBoxItem
		{
			/// <summary>
			/// Display text; ToString returns it, so it is what the combo shows and what the Text
			/// setter compares.
			/// </summary>
			internal string	str;
			/// <summary>
			/// Caller's data value, returned by GetSelectedItem.
			/// </summary>
			internal object	data;

			internal ComboBoxItem(string str, object data)
			{
				this.str = str;
				this.data = data;
			}

			public override string ToString()
			{
				return str;
			}
		}
	}
}
