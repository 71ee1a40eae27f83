/*
 * Builds the masked editors page: three editor hosts stacked 30 pixels apart, holding a phone
 * number kept as a string, a signed decimal and a nullable date. Each is set up through its Owner
 * before it is added to a new tab page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Example
{
	public partial class ExampleForm
	{
		public EditorHostControl PhoneEditor;
		public EditorHostControl NumberEditor;
		public EditorHostControl DateEditor;

		partial void AddMaskedEditorsPage()
		{
			TabPage page = this.AddPage( "Masked editors" );

			// a phone number: digits fill the placeholders, the literals are skipped
			this.PhoneEditor = new EditorHostControl( new EditorWithMask() );
			this.PhoneEditor.SetBounds( 10, 10, 200, 22 );
			// Ten # placeholders take one digit each; the parentheses, space and hyphen are fixed
			// by the mask.
			this.PhoneEditor.Owner.MaskInput = "(###) ###-####";
			this.PhoneEditor.Owner.DataType = typeof( string );
			this.PhoneEditor.Owner.MaskDisplayMode = MaskMode.IncludeLiterals;

			// a signed number with thousands separators and two decimals
			this.NumberEditor = new EditorHostControl( new EditorWithMask() );
			this.NumberEditor.SetBounds( 10, 40, 200, 22 );
			this.NumberEditor.Owner.MaskInput = "-nnn,nnn.nn";
			this.NumberEditor.Owner.DataType = typeof( decimal );
			this.NumberEditor.Owner.MaskDisplayMode = MaskMode.IncludeLiterals;
			// 1234.5 fits within the mask's six integer places and two decimal places.
			this.NumberEditor.Value = 1234.5m;

			// a date in the culture's date mask, with its calendar drop-down
			this.DateEditor = new EditorHostControl( new DateTimeEditor() );
			this.DateEditor.SetBounds( 10, 70, 200, 22 );
			this.DateEditor.Owner.DataType = typeof( DateTime );
			this.DateEditor.Owner.Nullable = DefaultableBoolean.True;
			this.DateEditor.Owner.MaskDisplayMode = MaskMode.IncludeLiterals;
			// A fresh Appearance is assigned before BackColor is set on it, so the colour lands on
			// an object this form made.
			this.DateEditor.Owner.Appearance = new Infragistics.Win.Appearance();
			this.DateEditor.Owner.Appearance.BackColor = SystemColors.Window;
			this.DateEditor.Value = DateTime.Today;

			page.Controls.Add( this.PhoneEditor );
			page.Controls.Add( this.NumberEditor );
			page.Controls.Add( this.DateEditor );
		}
	}
}
