namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Shared;

	[ToolboxItem(false)]
	public class TabbedColorPicker : UserControl
	{
		#region Private Variables

		private Color color = SystemColors.Control;
		private TabPage tabCustom;
		private CustomColorBox customColorBox;
		private TabPage tabWeb;
		private ColorListBox webColorListBox;
		private TabPage tabSystem;
		private ColorListBox systemColorListBox;
		private TabControl tabContainer;
		#endregion //Private Variables

		#region Public Events

		/// <summary>
		/// Event called when the color changes
		/// </summary>

		public event EventHandler ColorChanged;
		

		/// <summary>
		/// Event called when the mouse is released over the control.
		/// </summary>

		public event MouseEventHandler MouseUpOnColor;

		#endregion //Public Events

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public TabbedColorPicker()
		{
			this.InitializeComponent();
			// Do not use hardcoded strings. Use the resource strings.
			//
			this.tabCustom.Text		= SR.GetString("ColorEditorTabCustom" );
			// These lines overwrite the designer's tab texts, so they must run after
			// InitializeComponent.
			this.tabWeb.Text		= SR.GetString("ColorEditorTabWeb" );
			this.tabSystem.Text			= SR.GetString("ColorEditorTabSystem" );
		}
		#endregion //Constructor
        
		#region Dispose

		// Summary:
		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion //Dispose

		#region Component Designer generated code

		private System.ComponentModel.Container components = null;
		private void InitializeComponent()
		{
			this.tabContainer = new System.Windows.Forms.TabControl();
			this.tabCustom = new System.Windows.Forms.TabPage();
			this.customColorBox = new Infragistics.Win.CustomColorBox();
			this.tabWeb = new System.Windows.Forms.TabPage();
			this.webColorListBox = new Infragistics.Win.ColorListBox();
			this.tabSystem = new System.Windows.Forms.TabPage();
			this.systemColorListBox = new Infragistics.Win.ColorListBox();
            
			this.tabContainer.SuspendLayout();
			this.tabCustom.SuspendLayout();
			this.tabWeb.SuspendLayout();
			this.tabSystem.SuspendLayout();
			this.SuspendLayout();
            
			// 
			// tabContainer
			// 
			this.tabContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.tabCustom,
																					   this.tabWeb,
																					   this.tabSystem});
			this.tabContainer.Name = "tabContainer";
			this.tabContainer.SelectedIndex = 0;
			this.tabContainer.Size = new System.Drawing.Size(205, 223);
			this.tabContainer.TabIndex = 2;
			this.tabContainer.KeyPress += new KeyPressEventHandler(Control_KeyPress);
			this.tabContainer.KeyUp += new KeyEventHandler(Control_KeyUp);
			this.tabContainer.KeyDown += new KeyEventHandler(TabControl_KeyDown);
			// 
			// tabCustom
			// 
			this.tabCustom.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.customColorBox});
			this.tabCustom.Location = new System.Drawing.Point(4, 22);
			this.tabCustom.Name = "tabCustom";
			this.tabCustom.Size = new System.Drawing.Size(197, 197);
			this.tabCustom.TabIndex = 0;
			this.tabCustom.Text = "Custom";
			// 
			// customColorBox
			// 
			this.customColorBox.Color = System.Drawing.Color.White;
			this.customColorBox.Name = "customColorBox";
			this.customColorBox.TabIndex = 0;
			this.customColorBox.Text = "customColorBox1";
			this.customColorBox.ColorChanged +=new EventHandler(customColorBox_ColorChanged);
			this.customColorBox.MouseUpOnColor += new MouseEventHandler(SubControl_MouseUp);
			// 
			// tabWeb
			// 
			this.tabWeb.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.webColorListBox});
			this.tabWeb.Location = new System.Drawing.Point(4, 22);
			this.tabWeb.Name = "tabWeb";
			this.tabWeb.Size = new System.Drawing.Size(197, 197);
			this.tabWeb.TabIndex = 1;
			this.tabWeb.Text = "Web";
			// 
			// webColorListBox
			// 
			this.webColorListBox.Color = System.Drawing.Color.White;
			this.webColorListBox.ColorStyle = Infragistics.Win.ColorStyle.WebColors;
			this.webColorListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.webColorListBox.ItemHeight = 14;
			this.webColorListBox.Name = "webColorListBox";
			this.webColorListBox.Size = new System.Drawing.Size(200, 200);
			this.webColorListBox.TabIndex = 0;
			this.webColorListBox.SelectedIndexChanged += new System.EventHandler(this.webColorListBox_SelectedIndexChanged);
			this.webColorListBox.MouseUp += new MouseEventHandler(SubControl_MouseUp);
			// 
			// tabSystem
			// 
			this.tabSystem.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.systemColorListBox});
			this.tabSystem.Location = new System.Drawing.Point(4, 22);
			this.tabSystem.Name = "tabSystem";
			this.tabSystem.Size = new System.Drawing.Size(197, 197);
			this.tabSystem.TabIndex = 2;
			this.tabSystem.Text = "System";
			// 
			// systemColorListBox
			// 
			this.systemColorListBox.Color = System.Drawing.Color.White;
			this.systemColorListBox.ColorStyle = Infragistics.Win.ColorStyle.SystemColors;
			this.systemColorListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.systemColorListBox.ItemHeight = 14;
			this.systemColorListBox.Name = "systemColorListBox";
			this.systemColorListBox.Size = new System.Drawing.Size(200, 200);
			this.systemColorListBox.TabIndex = 0;
			this.systemColorListBox.SelectedIndexChanged += new System.EventHandler(this.systemColorListBox_SelectedIndexChanged);
			this.systemColorListBox.MouseUp += new MouseEventHandler(SubControl_MouseUp);
			// 
			// TabbedColorPicker
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabContainer});
			this.Name = "TabbedColorPicker";
			this.Size = new System.Drawing.Size(205, 223);
			this.tabContainer.ResumeLayout(false);
			this.tabCustom.ResumeLayout(false);
			this.tabWeb.ResumeLayout(false);
			this.tabSystem.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The default size of the control.
		/// </summary>
		protected override System.Drawing.Size DefaultSize
		{
			get 
			{
				return new System.Drawing.Size(205, 223);
			}
		}


		/// <summary>
		/// Gets or sets the set of custom colors used by the custom color chooser in this control.
		/// </summary>

		public CustomColor[] CustomColors
		{
			get
			{
				return this.customColorBox.CustomColors;
			}
			set
			{
				this.customColorBox.CustomColors = value;
			}
		}

		#endregion //Component Designer generated code

		#region SetBoundsCore (overridden)
		/// <summary>
		/// Constrains the size of this control.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="specified"></param>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) 
		{
			//Hardcode the height and width.
			base.SetBoundsCore (x, y, 205, 223, specified);
		}
		#endregion //SetBoundsCore
        
		#region Event handlers

		// Summary:
		//   Handle a change in the custom color box's color
		private void customColorBox_ColorChanged(object sender, EventArgs e)
		{
			FireColorChanged(this.customColorBox.Color);
		}

		// Summary:
		//   Handle a change in the web colors list box's selection
		private void webColorListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FireColorChanged(this.webColorListBox.Color);
		}

		// Summary:
		//   Handle a change in the system colors list box's selection
		private void systemColorListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FireColorChanged(this.systemColorListBox.Color);
		}

		#endregion // Event handlers

		#region Keyboard and Mouse Input simulation

		private void Control_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnKeyDown(e);
		}
		
		private void Control_KeyPress(object sender, KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
		}
		
		private void Control_KeyUp(object sender, KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}

		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}
		
		// The editor keeps the keyboard while this control is dropped down: it hands its keys on
		// here, and they go to the control on the current tab as if that control had the focus.
		internal void ProcessKeyDown(Keys keyData)
		{
			Control control = this.tabContainer.SelectedTab.Controls[0];
			// Masking with Keys.KeyCode drops the modifier bits, so the wParam is a bare virtual
			// key. Each tab page is assumed to hold its color control at index 0.
			NativeWindowMethods.SendMessage(control.Handle, WM_KEYDOWN, (IntPtr)(keyData & Keys.KeyCode), IntPtr.Zero);
		}

		private const int WM_KEYDOWN = 0x0100;

		internal bool InternalIsInputKey(Keys keyData)
		{
			// Only the unmodified arrow keys match here. Shift+Up and the like are not equal to
			// Keys.Up, so they return false.
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}

			return false;
		}

		#endregion //Keyboard and Mouse Input simulation
        
		#region Sub Control Event handlers

		private void SubControl_MouseUp(object sender, MouseEventArgs e)
		{
			// Always fire a mouseup back to the main control. This will cause the main control to
			// set the selected item and close the dropdown
			//
			this.OnMouseUp(e);

			// Raise the MouseUpOnColor event if there is a handler for it.
			if(this.MouseUpOnColor != null)
				this.MouseUpOnColor(this, e);
		}

		private void TabControl_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnKeyDown(e);
			// After the tab control handles a key, such as one that switches tabs, focus moves to
			// the color control on the now selected tab.
			this.tabContainer.TabPages[this.tabContainer.SelectedIndex].Controls[0].Focus();
		}

		#endregion // Sub Control Event handlers
        

		#region Public and Internal Members

		private void FireColorChanged(Color newColor)
		{
			// The color is stored before the event is raised, so handlers that read Color see the
			// new value.
			this.color = newColor;

			// Raise the event if there's any handler for it
			if(this.ColorChanged != null)
				this.ColorChanged(this, new EventArgs());
		}

		/// <summary>
		/// Gets or sets the current color to be displayed
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// Even an unchanged value still re-selects the tab and pushes the color to that
				// tab's control.
				if (value != this.color)
					this.color = value;

				// System colors also report IsKnownColor, so this test must come before the
				// known/named test or they would land on the web tab.
				if (this.color.IsSystemColor)
				{
					// The tab indexes follow the AddRange order in InitializeComponent: 0 custom,
					// 1 web, 2 system.
					this.tabContainer.SelectedIndex = 2;
					this.systemColorListBox.Color = this.color;
				} 
				else if (this.color.IsKnownColor || this.color.IsNamedColor)
				{
					this.tabContainer.SelectedIndex = 1;
					this.webColorListBox.Color = this.color;
				} 
				else
				{
					this.tabContainer.SelectedIndex = 0;
					this.customColorBox.Color = this.color;
				}

				this.Invalidate();
			}
		}

		internal CustomColorBox CustomColorBox
		{
			get
			{
				return this.customColorBox;
			}
		}

		#endregion //Public and Interal Members

	}
}
