using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Example
{
	public partial class ExampleForm
	{
		#region Choice editors page

		/// <summary>
		/// A three-state check editor in the example's editor host.
		/// </summary>
		public EditorHostControl CheckEditorHost;

		/// <summary>
		/// An option set over a value list of three items in the example's editor host.
		/// </summary>
		public EditorHostControl OptionSetHost;

		/// <summary>
		/// A colour picker in the example's editor host.
		/// </summary>
		public EditorHostControl ColorPickerHost;

		partial void AddChoiceEditorsPage()
		{
			TabPage page = this.AddPage( "Choice editors" );

			CheckEditor checkEditor = new CheckEditor();
			checkEditor.ThreeState = true;
			checkEditor.Text = "Three states";

			this.CheckEditorHost = new EditorHostControl( checkEditor );
			this.CheckEditorHost.SetBounds( 10, 10, 200, 22 );
			this.CheckEditorHost.Owner.DataType = typeof( CheckState );
			this.CheckEditorHost.Value = CheckState.Unchecked;

			ValueList sizes = new ValueList();
			sizes.ValueListItems.Add( 1, "Small" );
			sizes.ValueListItems.Add( 2, "Medium" );
			sizes.ValueListItems.Add( 3, "Large" );

			this.OptionSetHost = new EditorHostControl( new OptionSetEditor() );
			this.OptionSetHost.SetBounds( 10, 42, 200, 60 );
			this.OptionSetHost.Owner.ValueList = sizes;
			this.OptionSetHost.Owner.DataType = typeof( int );
			this.OptionSetHost.Value = 2;

			this.ColorPickerHost = new EditorHostControl( new ColorPickerEditor() );
			this.ColorPickerHost.SetBounds( 10, 112, 200, 22 );
			this.ColorPickerHost.Owner.DataType = typeof( Color );
			this.ColorPickerHost.Value = Color.SteelBlue;

			page.Controls.Add( this.CheckEditorHost );
			page.Controls.Add( this.OptionSetHost );
			page.Controls.Add( this.ColorPickerHost );
		}

		#endregion // Choice editors page
	}
}
