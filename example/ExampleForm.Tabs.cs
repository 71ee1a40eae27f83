/*
 * Builds the tabs page from the form's TabStripControl. The strip gets property-page styling,
 * close buttons, tab moving, blue hot-track text and five tabs, and a label reports the selected
 * tab through the TabInfo's selection event.
 */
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
			strip.AddTab( "Pictures", ExampleForm.CreateImage( 16 ) ).ToolTipText = "The tab with an image";
			strip.AddTab( "Layout", null );
			strip.AddTab( "Colors and fonts", null );
			strip.AddTab( "Advanced", null );

			Label label = this.SelectedTabLabel;
			label.SetBounds( 10, 80, 400, 20 );

			strip.TabInfo.SelectedTabItemChanged += new TabManager.SelectedTabItemChangedEventHandler( this.OnSelectedTabItemChanged );

			page.Controls.Add( strip );
			page.Controls.Add( label );

			// This is set after the handler is attached, so selecting the first tab can fill the
			// label from the start.
			strip.TabInfo.SelectedTabItem = strip.TabInfo.Tabs[0];
		}

		private void OnSelectedTabItemChanged( object sender, TabManager.SelectedTabItemChangedEventArgs e )
		{
			// TabItem can be null, for example after the close button hides the only visible tab
			// and leaves no neighbour to select.
			this.SelectedTabLabel.Text = null != e.TabItem ? "Selected: " + e.TabItem.Text : "No tab selected";
		}
	}
}
