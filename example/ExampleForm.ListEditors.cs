using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Example
{
	public partial class ExampleForm
	{
		#region List editors page

		/// <summary>
		/// The value list of the combo editor: a few colours by number, sorted by their text;
		/// the item of red shows an image.
		/// </summary>
		public ValueList ColourList;

		/// <summary>
		/// A combo editor over ColourList in the example's editor host.
		/// </summary>
		public EditorHostControl ComboEditor;

		/// <summary>
		/// A font name editor in the example's editor host.
		/// </summary>
		public EditorHostControl FontNameEditor;

		/// <summary>
		/// A time zone editor in the example's editor host.
		/// </summary>
		public EditorHostControl TimeZoneEditor;

		partial void AddListEditorsPage()
		{
			TabPage page = this.AddPage( "List editors" );

			this.ColourList = new ValueList();
			this.ColourList.SortStyle = ValueListSortStyle.Ascending;
			this.ColourList.ValueListItems.Add( 1, "Red" ).Appearance.Image = ExampleForm.CreateSwatch( Color.Red );
			this.ColourList.ValueListItems.Add( 2, "Green" );
			this.ColourList.ValueListItems.Add( 3, "Blue" );
			this.ColourList.ValueListItems.Add( 4, "Yellow" );
			this.ColourList.ValueListItems.Add( 5, "Black" );

			this.ComboEditor = new EditorHostControl( new EditorWithCombo() );
			this.ComboEditor.SetBounds( 10, 10, 200, 22 );
			this.ComboEditor.Owner.ValueList = this.ColourList;
			this.ComboEditor.Owner.DataType = typeof( int );
			this.ComboEditor.Owner.AutoEdit = DefaultableBoolean.True;
			this.ComboEditor.Value = 1;

			this.FontNameEditor = new EditorHostControl( new FontNameEditor() );
			this.FontNameEditor.SetBounds( 10, 42, 200, 22 );
			this.FontNameEditor.Value = this.Font.FontFamily.Name;

			this.TimeZoneEditor = new EditorHostControl( new TimeZoneEditor() );
			this.TimeZoneEditor.SetBounds( 10, 74, 300, 22 );
			this.TimeZoneEditor.Owner.DataType = typeof( object );

			page.Controls.Add( this.ComboEditor );
			page.Controls.Add( this.FontNameEditor );
			page.Controls.Add( this.TimeZoneEditor );
		}

		// a small square of the colour, the image of a value list item or a menu item
		private static Bitmap CreateSwatch( Color color )
		{
			Bitmap swatch = new Bitmap( 16, 16 );

			using ( Graphics g = Graphics.FromImage( swatch ) )
			{
				g.Clear( color );
				g.DrawRectangle( Pens.Black, 0, 0, 15, 15 );
			}

			return swatch;
		}

		#endregion List editors page
	}
}
