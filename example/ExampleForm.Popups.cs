using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.IGControls;

namespace Example
{
	public partial class ExampleForm
	{
		#region Popups page

		/// <summary>
		/// The scrolling panel that holds the IG buttons; its context menu is <see cref="PopupsMenu"/>.
		/// </summary>
		public IGPanel PopupsPanel;

		/// <summary>
		/// The button that drops <see cref="DropDownList"/> down below itself.
		/// </summary>
		public IGButton DropDownButton;

		/// <summary>
		/// Whether the drop down gets shadows.
		/// </summary>
		public IGCheckBox ShadowCheckBox;

		/// <summary>
		/// One radio button per menu style; the checked one sets the style of <see cref="PopupsMenu"/>.
		/// </summary>
		public IGRadioButton[] MenuStyleButtons;

		/// <summary>
		/// The button that opens the image capture dialog and shows its image in <see cref="CapturedImage"/>.
		/// </summary>
		public IGButton CaptureButton;

		/// <summary>
		/// The context menu of the panel: items with images and shortcuts.
		/// </summary>
		public IGContextMenu PopupsMenu;

		/// <summary>
		/// The list that drops down below <see cref="DropDownButton"/>.
		/// </summary>
		public ListBox DropDownList;

		/// <summary>
		/// A host of the example's own whose elements show a tooltip when hovered.
		/// </summary>
		public ElementHostControl TipHost;

		/// <summary>
		/// The last image captured.
		/// </summary>
		public PictureBox CapturedImage;

		/// <summary>
		/// Says what the popups did last.
		/// </summary>
		public Label PopupsStatus;

		partial void AddPopupsPage()
		{
			TabPage page = this.AddPage( "Popups" );

			// a scrolling panel of IG buttons, with the context menu
			this.PopupsPanel = new IGPanel();
			this.PopupsPanel.SetBounds( 10, 10, 220, 150 );
			this.PopupsPanel.BorderStyle = BorderStyle.FixedSingle;
			this.PopupsPanel.AutoScroll = true;

			this.DropDownButton = new IGButton();
			this.DropDownButton.Text = "&Drop down";
			this.DropDownButton.SetBounds( 10, 10, 120, 24 );
			this.DropDownButton.Click += new EventHandler( this.OnDropDownButtonClick );
			this.DropDownButton.KeyDown += new KeyEventHandler( this.OnDropDownButtonKeyDown );

			this.ShadowCheckBox = new IGCheckBox();
			this.ShadowCheckBox.Text = "&Shadow";
			this.ShadowCheckBox.Checked = true;
			this.ShadowCheckBox.SetBounds( 10, 40, 120, 24 );

			this.PopupsPanel.Controls.Add( this.DropDownButton );
			this.PopupsPanel.Controls.Add( this.ShadowCheckBox );

			// one radio button per menu style
			MenuStyle[] styles = (MenuStyle[])Enum.GetValues( typeof( MenuStyle ) );
			this.MenuStyleButtons = new IGRadioButton[ styles.Length ];
			for ( int i = 0; i < styles.Length; i++ )
			{
				IGRadioButton button = new IGRadioButton();
				button.Text = styles[ i ].ToString();
				button.Tag = styles[ i ];
				button.SetBounds( 10, 70 + 25 * i, 120, 24 );
				button.CheckedChanged += new EventHandler( this.OnMenuStyleChanged );
				this.MenuStyleButtons[ i ] = button;
				this.PopupsPanel.Controls.Add( button );
			}

			this.CaptureButton = new IGButton();
			this.CaptureButton.Text = "&Capture image";
			this.CaptureButton.SetBounds( 10, 80 + 25 * styles.Length, 120, 24 );
			this.CaptureButton.Click += new EventHandler( this.OnCaptureButtonClick );
			this.PopupsPanel.Controls.Add( this.CaptureButton );

			// the context menu of the panel: items with images and shortcuts
			ImageList images = new ImageList();
			images.ImageSize = new Size( 16, 16 );
			images.Images.Add( ExampleForm.CreateSwatch( Color.Red ) );
			images.Images.Add( ExampleForm.CreateSwatch( Color.Green ) );
			images.Images.Add( ExampleForm.CreateSwatch( Color.Blue ) );

			this.PopupsMenu = new IGContextMenu();
			this.PopupsMenu.ImageList = images;
			this.PopupsMenu.ShowShortcuts = true;
			this.PopupsMenu.MenuItems.Add( this.MenuItem( "&Copy", Shortcut.CtrlC, 0 ) );
			this.PopupsMenu.MenuItems.Add( this.MenuItem( "&Paste", Shortcut.CtrlV, 1 ) );
			this.PopupsMenu.MenuItems.Add( new IGMenuItem( "-" ) );
			this.PopupsMenu.MenuItems.Add( this.MenuItem( "Select &all", Shortcut.CtrlA, 2 ) );
			this.PopupsPanel.ContextMenu = this.PopupsMenu;
			this.MenuStyleButtons[ Array.IndexOf( styles, this.PopupsMenu.Style ) ].Checked = true;

			// the list that drops down below the drop down button
			this.DropDownList = new ListBox();
			this.DropDownList.Items.AddRange( new object[] { "Red", "Green", "Blue", "Yellow" } );
			this.DropDownList.Visible = false;

			// a host whose elements show a tooltip when hovered
			this.TipHost = new ElementHostControl();
			this.TipHost.SetBounds( 250, 10, 300, 40 );
			( (IUltraControlElement)this.TipHost ).MainUIElement.ToolTipItem = new HostToolTip( this.TipHost );

			this.CapturedImage = new PictureBox();
			this.CapturedImage.BorderStyle = BorderStyle.FixedSingle;
			this.CapturedImage.SizeMode = PictureBoxSizeMode.AutoSize;
			this.CapturedImage.SetBounds( 250, 60, 34, 34 );

			this.PopupsStatus = new Label();
			this.PopupsStatus.SetBounds( 10, 170, 540, 20 );

			page.Controls.Add( this.PopupsPanel );
			page.Controls.Add( this.TipHost );
			page.Controls.Add( this.CapturedImage );
			page.Controls.Add( this.PopupsStatus );
		}

		private IGMenuItem MenuItem( string text, Shortcut shortcut, int image )
		{
			IGMenuItem item = new IGMenuItem( text, new EventHandler( this.OnMenuItemClick ), shortcut );
			item.Image = image;
			return item;
		}

		private void OnMenuStyleChanged( object sender, EventArgs e )
		{
			RadioButton button = (RadioButton)sender;
			if ( button.Checked )
				this.PopupsMenu.Style = (MenuStyle)button.Tag;
		}

		private void OnMenuItemClick( object sender, EventArgs e )
		{
			this.PopupsStatus.Text = "Clicked " + ( (MenuItem)sender ).Text.Replace( "&", "" );
		}

		// drops the list down below the button, with a shadow if asked for
		private void OnDropDownButtonClick( object sender, EventArgs e )
		{
			Rectangle buttonRect = this.DropDownButton.RectangleToScreen( this.DropDownButton.ClientRectangle );

			DropDownManager.DropDown( this.DropDownButton, this.DropDownList, null, new EventHandler( this.OnDropDownClosedUp ),
				buttonRect, new Size( buttonRect.Width, 80 ), new Point( buttonRect.Left, buttonRect.Bottom ), false );

			// the shadows go away when the drop down's form does
			if ( this.ShadowCheckBox.Checked && DropDownManager.IsDroppedDown( this.DropDownButton ) )
				new ShadowManager( this.DropDownList.FindForm(), buttonRect ).Show();

			this.PopupsStatus.Text = "Dropped down";
		}

		// the drop down takes no keys: its owner, which keeps the keyboard, closes it on Escape
		private void OnDropDownButtonKeyDown( object sender, KeyEventArgs e )
		{
			if ( Keys.Escape == e.KeyData && DropDownManager.IsDroppedDown( this.DropDownButton ) )
				DropDownManager.CloseDropDown( this.DropDownButton );
		}

		private void OnDropDownClosedUp( object sender, EventArgs e )
		{
			this.PopupsStatus.Text = "Closed up" + ( null != this.DropDownList.SelectedItem ? ": " + this.DropDownList.SelectedItem : "" );
		}

		private void OnCaptureButtonClick( object sender, EventArgs e )
		{
			using ( ImageCaptureDialog dialog = new ImageCaptureDialog( new Size( 32, 32 ) ) )
			{
				if ( DialogResult.OK == dialog.ShowDialog( this ) && null != dialog.Image )
				{
					this.CapturedImage.Image = dialog.Image;
					this.PopupsStatus.Text = "Captured an image";
				}
			}
		}

		// the tooltip of the host: several lines, with the current value
		private class HostToolTip : IToolTipItem
		{
			private ElementHostControl host;

			public HostToolTip( ElementHostControl host )
			{
				this.host = host;
			}

			public ToolTipInfo GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
			{
				toolTipInfoDefault.ToolTipText = "A host of its own elements\nScroll value: " + this.host.ScrollInfo.Value + "\nDrag the splitter to size the bar";
				return toolTipInfoDefault;
			}
		}

		#endregion // Popups page
	}
}
