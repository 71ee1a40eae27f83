using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region ColorListBox

	/// <summary>
	/// Displays colors in a list similar to the check box control in Windows applications.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class ColorListBox : ListBox
	{
		#region Private Variables

		Shared.ColorsCollectionBase colors = null;
		Font font = new Font( "Arial", 8 );
		ColorStyle colorStyle = ColorStyle.WebColors;
        
		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ColorListBox"/>.&nbsp;
		/// </summary>
		public ColorListBox( )
		{
			// The field initializer makes colorStyle WebColors here, so construction always loads
			// web colors; system colors come only through the ColorStyle setter.
			if ( colorStyle == ColorStyle.WebColors )
			{
				colors = new Shared.WebColorsCollection( ); // load web colors
			}
			else
			{
				colors = new Shared.SystemColorsCollection( ); // load system colors
			}
			// Owner-drawn fixed rows make OnDrawItem draw every item.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.SetStyle( ControlStyles.DoubleBuffer, false );
			// One extra pixel per row on top of the default item height.
			this.ItemHeight += 1;

			foreach ( Color color in colors )
			{
				Items.Add( color );
			}
		}

		#endregion // Constructor

		#region Dispose
		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ColorListBox"/>.&nbsp;
		/// </summary>
		/// <param name="disposing">True to dispose both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( colors != null )
			{
				colors = null;
			}

			if ( font != null )
			{
				// The font is owned by this control and disposed here; the colors collection is
				// only dropped.
				font.Dispose();
				font = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose
		
		#region Overriden Methods

		#region OnDrawItem

		/// <summary>
		/// Raises the <see cref="Control.DrawItem"/> event. Overriden to draw a color box and the name of each color.&nbsp;
		/// </summary>
		/// <param name="e">A <see cref="DrawItemEventArgs"/> that contains the event data.</param>
		protected override void OnDrawItem( DrawItemEventArgs e )
		{	
			// An empty list draws nothing.
			if ( this.Items.Count > 0 )
			{
				switch ( this.DrawMode )
				{
					case DrawMode.Normal:
						base.OnDrawItem( e );
						break;

					case DrawMode.OwnerDrawFixed:
						e.DrawBackground( );

						bool isSelected = ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected );
						
						if ( isSelected )
						{
							e.Graphics.FillRectangle( System.Drawing.SystemBrushes.Highlight, e.Bounds );
						}

						// Get the bounds for the nth item and
						// adjust the bounds for the desired indentation;
						Rectangle rectColorBox = new Rectangle( 0, 0, 21, 9 );
						// The box is 21x9 at (X+2, Y+2), so its Right is X+23 and the name starts
						// at X+27.
						rectColorBox.Offset( e.Bounds.X + 2, e.Bounds.Y + 2 );

						// One brush per item, disposed straight after the fill.
						System.Drawing.Brush brush = Utilities.CreateSolidBrush( (Color)this.Items[e.Index] );
						e.Graphics.FillRectangle( brush , rectColorBox );
						brush.Dispose();
						e.Graphics.DrawRectangle( Pens.Black, rectColorBox );

						if ( isSelected )
						{
							// White text is drawn on the highlight fill of selected rows, black on
							// all others.
							e.Graphics.DrawString( ((Color)this.Items[e.Index]).Name, this.font, System.Drawing.Brushes.White, rectColorBox.Right + 4, e.Bounds.Top );
						}
						else
						{
							e.Graphics.DrawString( ((Color)this.Items[e.Index]).Name, this.font, System.Drawing.Brushes.Black, rectColorBox.Right + 4, e.Bounds.Top );
						}

						// Raises DrawItem after the custom drawing, so handlers draw over it.
						base.OnDrawItem ( e );
						break;
				}
			}
		} 
		#endregion // OnDrawItem

		#endregion // Overriden Methods

		#region Internal Properties

		#region ColorStyle

		/// <summary>
		/// Indicates what kind of colors to show
		/// </summary>
		public ColorStyle ColorStyle
		{
			get
			{
				return this.colorStyle;
			}
			set
			{
				// The list is rebuilt only on an actual change. Clearing Items drops the current
				// selection.
				if ( value != this.colorStyle )
				{
					this.colorStyle = value;
					this.colors = null;

					if ( colorStyle == ColorStyle.WebColors )
					{
						colors = new Shared.WebColorsCollection( ); // load web colors
					}
					else
					{
						colors = new Shared.SystemColorsCollection( ); // load system colors
					}

					// Clear the items...
					Items.Clear( );

					// ... and add the new items
					foreach ( Color color in colors )
					{
						Items.Add( color );
					}
				}
			}
		}

		/// <summary>
		/// List of items
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.ListBox.ObjectCollection Items
		{
			get
			{ 
				return base.Items; 
			}
		}

		/// <summary>
		/// Allows setting/getting the selected color.
		/// </summary>
		public Color Color
		{
			get
			{
				// Reads colors by SelectedIndex, which depends on Items being filled in the same
				// order as colors. With no selection White is returned.
				if ( SelectedIndex != -1 )
				{
					return (Color)this.colors[SelectedIndex];
				}
				else
				{
					return Color.White;
				}
			}
			set
			{
				// Matched by Name, not by ARGB value. A value whose Name matches no entry leaves
				// the selection unchanged.
				for ( int x = 0 ; x < colors.Count ; x++ )
				{
					if ( colors[x].Name == value.Name )
					{
						SelectedIndex = x;
						return;
					}
				}
			}
		}

		#endregion // ColorStyle

		#endregion // Internal Properties
	}
	#endregion // ColorListBox
}
