/*
 * Builds the main form around a filling TabControl. Its first page holds two scroll bars, an
 * element host and a label that echoes both scroll values. After that, each partial page method
 * appends its own page. AddPage is the shared way pages are created, so Pages must exist before
 * any of them runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Example
{
	/// <summary>
	/// The example's form: a page for each part of the library, with the controls and
	/// editors at work. Each part adds its page in its own file (ExampleForm.*.cs).
	/// </summary>
	public partial class ExampleForm : Form
	{
		public readonly TabControl Pages;

		public readonly UltraScrollBar HorizontalScrollBar;
		public readonly UltraScrollBar VerticalScrollBar;
		public readonly Label ValueLabel;
		public readonly ElementHostControl ElementHost;

		public ExampleForm()
		{
			this.Text = "Infragistics.Win example";
			this.ClientSize = new Size( 640, 480 );

			// Pages is created and added first because AddPage, which every page below uses,
			// appends to it.
			this.Pages = new TabControl();
			this.Pages.Dock = DockStyle.Fill;
			this.Controls.Add( this.Pages );

			TabPage page = this.AddPage( "Scroll bars" );

			this.HorizontalScrollBar = new UltraScrollBar();
			this.HorizontalScrollBar.Orientation = Orientation.Horizontal;
			this.HorizontalScrollBar.SetBounds( 10, 10, 300, 18 );
			this.HorizontalScrollBar.MinMaxButtonsVisible = true;
			this.HorizontalScrollBar.UseDefaultContextMenu = true;

			this.VerticalScrollBar = new UltraScrollBar();
			this.VerticalScrollBar.Orientation = Orientation.Vertical;
			this.VerticalScrollBar.SetBounds( 320, 10, 18, 200 );

			this.ElementHost = new ElementHostControl();
			this.ElementHost.SetBounds( 10, 230, 300, 40 );

			this.ValueLabel = new Label();
			this.ValueLabel.SetBounds( 10, 40, 300, 20 );

			// Both bars share one handler, which rereads both values rather than the sender's, so
			// a change to either refreshes the whole label.
			this.HorizontalScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );
			this.VerticalScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );

			page.Controls.Add( this.HorizontalScrollBar );
			page.Controls.Add( this.VerticalScrollBar );
			page.Controls.Add( this.ValueLabel );
			page.Controls.Add( this.ElementHost );

			// Called once by hand so the label shows the starting values before any bar moves.
			this.OnScrollValueChanged( this, EventArgs.Empty );

			// the other parts' pages
			this.AddProgressPage();
			this.AddTabsPage();
			this.AddLayoutPage();
			this.AddPopupsPage();
			this.AddEditorsPage();
			this.AddListEditorsPage();
			this.AddMaskedEditorsPage();
			this.AddChoiceEditorsPage();
		}

		/// <summary>
		/// A partial method with no implementing declaration compiles away together with its calls
		/// in the constructor.
		/// </summary>
		partial void AddProgressPage();
		partial void AddTabsPage();
		partial void AddLayoutPage();
		partial void AddPopupsPage();
		partial void AddEditorsPage();
		partial void AddListEditorsPage();
		partial void AddMaskedEditorsPage();
		partial void AddChoiceEditorsPage();

		/// <summary>
		/// Adds a page to the form and returns it.
		/// </summary>
		public TabPage AddPage( string text )
		{
			TabPage page = new TabPage( text );
			this.Pages.TabPages.Add( page );
			return page;
		}

		private void OnScrollValueChanged( object sender, EventArgs e )
		{
			// With values 25 and 40 the label reads "Horizontal 25, vertical 40".
			this.ValueLabel.Text = string.Format( "Horizontal {0}, vertical {1}",
				this.HorizontalScrollBar.Value, this.VerticalScrollBar.Value );
		}
	}
}
