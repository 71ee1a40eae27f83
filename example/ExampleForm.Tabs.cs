using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Example
{
	public partial class ExampleForm
	{
		public readonly TabStripControl TabStrip = new TabStripControl();
		public readonly Label SelectedTabLabel = new Label();

		partial void AddTabsPage()
		{
			TabPage page = this.AddPage( "Tabs" );

			TabStripControl strip = this.TabStrip;
			strip.SetBounds( 10, 10, 400, 60 );
			strip.TabInfo.Settings.TabStyle = TabStyle.PropertyPage;
			strip.TabInfo.Settings.ShowCloseButton = true;
			strip.TabInfo.AllowTabMoving = true;
			strip.TabInfo.Settings.HotTrackTabAppearance.ForeColor = Color.Blue;

			strip.AddTab( "General", null );
			strip.AddTab( "Pictures", TabImage() ).ToolTipText = "The tab with an image";
			strip.AddTab( "Layout", null );
			strip.AddTab( "Colors and fonts", null );
			strip.AddTab( "Advanced", null );

			Label label = this.SelectedTabLabel;
			label.SetBounds( 10, 80, 400, 20 );

			strip.TabInfo.SelectedTabItemChanged += new TabManager.SelectedTabItemChangedEventHandler( this.OnSelectedTabItemChanged );

			page.Controls.Add( strip );
			page.Controls.Add( label );

			strip.TabInfo.SelectedTabItem = strip.TabInfo.Tabs[0];
		}

		private void OnSelectedTabItemChanged( object sender, TabManager.SelectedTabItemChangedEventArgs e )
		{
			this.SelectedTabLabel.Text = null != e.TabItem ? "Selected: " + e.TabItem.Text : "No tab selected";
		}

		// a small picture for the tab with an image
		private static Image TabImage()
		{
			Bitmap bitmap = new Bitmap( 16, 16 );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				g.Clear( Color.Transparent );
				g.FillEllipse( Brushes.SeaGreen, 1, 1, 14, 14 );
				g.FillRectangle( Brushes.Gold, 5, 5, 6, 6 );
			}

			return bitmap;
		}
	}
}
