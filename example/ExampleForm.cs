using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Example
{
	/// <summary>
	/// The example's form: a horizontal and a vertical scroll bar and a label that shows
	/// their values as the user scrolls.
	/// </summary>
	public class ExampleForm : Form
	{
		public readonly UltraScrollBar HorizontalScrollBar;
		public readonly UltraScrollBar VerticalScrollBar;
		public readonly Label ValueLabel;
		public readonly ElementHostControl ElementHost;

		public ExampleForm()
		{
			this.Text = "Infragistics.Win example";
			this.ClientSize = new Size( 480, 360 );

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

			this.HorizontalScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );
			this.VerticalScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );

			this.Controls.Add( this.HorizontalScrollBar );
			this.Controls.Add( this.VerticalScrollBar );
			this.Controls.Add( this.ValueLabel );
			this.Controls.Add( this.ElementHost );

			this.OnScrollValueChanged( this, EventArgs.Empty );
		}

		private void OnScrollValueChanged( object sender, EventArgs e )
		{
			this.ValueLabel.Text = string.Format( "Horizontal {0}, vertical {1}",
				this.HorizontalScrollBar.Value, this.VerticalScrollBar.Value );
		}
	}
}
