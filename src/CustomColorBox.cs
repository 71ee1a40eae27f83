using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Win.Design;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// Implements a control used to choose from colors based on Word and Excel's color chooser knowing a selection of custom colors
	/// </summary>
	/// <seealso cref="CustomColor"/>
	[ ToolboxItem(false) ]
	public class CustomColorBox : UltraControlBase
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The default style is VisualStudio, which shows the 64-box palette with custom colors and
		/// no Automatic or More Colors buttons.
		/// </summary>
		private CustomColorBoxDisplayStyle customColorBoxDisplayStyle = CustomColorBoxDisplayStyle.VisualStudio;

		private CustomColorBoxUIElement mainElement = null;

		private CustomColor[] customColors = null;
		private bool useSharedCustomColors = true;
		/// <summary>
		/// One array serves every instance whose UseSharedCustomColors is true, and the first
		/// instance constructed seeds it.
		/// </summary>
		private static CustomColor[] sharedCustomColors = null;

		private ColorPickerEditor colorPickerEditor = null;
		private System.Drawing.Color color;
		private ToolTip toolTip = null;

		/// <summary>
        /// Returns / sets the color.
		/// </summary>
        public System.Drawing.Color Color
        {
            get { return this.color; }
			set 
			{
				this.color = value;
				// Reading CustomColorBoxUIElement creates the main element if needed, so setting
				// Color before the element exists still records the selection on it.
				this.CustomColorBoxUIElement.SelectedColor = value;
			}
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomColorBox"/> class.
		/// </summary>
		public CustomColorBox()
		{
			// InitCustomColors assigns through CustomColors, and useSharedCustomColors starts
			// true, so this seeds the shared array. Later instances reuse whatever it holds,
			// including colors another instance changed.
			if (CustomColorBox.sharedCustomColors == null)
				this.InitCustomColors();

			// This call is required by the Win.Form Designer.
			InitializeComponent();
		}

		internal bool FireBeforeShowMoreColorsDialog()
		{
			CancelEventArgs e = new CancelEventArgs( );
			if ( this.BeforeShowMoreColorsDialog != null )
				this.BeforeShowMoreColorsDialog( this, e );

			// True only when a handler set Cancel. With no handlers the dialog is never cancelled.
			return e.Cancel;
		}

		internal void FireAfterShowMoreColorsDialog()
		{
			System.EventArgs e = new System.EventArgs();
			if ( this.AfterShowMoreColorsDialog != null)
				this.AfterShowMoreColorsDialog( this, e );
		}

		/// <summary>
		/// Passing no mouse arguments means MouseUpOnColor is not raised.
		/// </summary>
		internal void FireColorChanged( Color color )
		{
            //notify the color boxes when a selection changes
            this.FireColorChanged(color, null);
		}

		internal void FireColorChanged(Color color, MouseEventArgs mouseArgs)
		{
			// Color is stored first so ColorChanged handlers read the new value.
			this.Color = color;

            if (this.ColorChanged != null)
                this.ColorChanged(this, EventArgs.Empty);

            //notify the color boxes when an item has been changed
            if (mouseArgs != null && this.MouseUpOnColor != null)
                this.MouseUpOnColor(this, mouseArgs);

			//	Notify our accessibility clients that the value changed
			this.InternalNotifyAccessibleClients(AccessibleEvents.ValueChange);


		}

		private void InitCustomColors()
		{
			// Always exactly 16 entries, indices 0 to 15. ColorBoxes reads 16 custom colors and
			// relies on that length.
			CustomColor[] customColors = new CustomColor[16];
			customColors[0] = new CustomColor(0);
			customColors[1] = new CustomColor(1);
			customColors[2] = new CustomColor(2);
			customColors[3] = new CustomColor(3);
			customColors[4] = new CustomColor(4);
			customColors[5] = new CustomColor(5);
			customColors[6] = new CustomColor(6);
			customColors[7] = new CustomColor(7);
			customColors[8] = new CustomColor(8);
			customColors[9] = new CustomColor(9);
			customColors[10] = new CustomColor(10);
			customColors[11] = new CustomColor(11);
			customColors[12] = new CustomColor(12);
			customColors[13] = new CustomColor(13);
			customColors[14] = new CustomColor(14);
			customColors[15] = new CustomColor(15);

			// Goes through the property so the array lands in the shared or the local store,
			// according to UseSharedCustomColors.
			this.CustomColors = customColors;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
					components = null;
				}
				if(this.mainElement != null)
				{
					this.mainElement.Dispose();
					this.mainElement = null;
				}
				if (this.toolTip != null)
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}
				// Killing the wait timer also ends the tooltip auto-show mode.
				this.KillTooltipTimer();
				this.KillWaitTimer();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}


		/// <summary>
		/// Gets the reference to the main UI element for the control
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get 
			{
				if(this.mainElement == null)
				{
					this.mainElement = new CustomColorBoxUIElement(this);
				}
					
				return this.mainElement;
			}
		}

		/// <summary>
		/// Overridden. Returns the size to make the control
		/// </summary>
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				// These sizes must match the ones SetBoundsCore forces.
				if (this.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
					return new System.Drawing.Size(195,195);
				else
					return new System.Drawing.Size(148, 144);
			}
		}

		/// <summary>
		/// Overridden. Sets the control size.
		/// </summary>
		/// <param name="x">New left position</param>
		/// <param name="y">New top position</param>
		/// <param name="width">The new-width</param>
		/// <param name="height">The new height</param>
		/// <param name="specified">Specifies how the bounds should be applied</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			// The requested width and height are always ignored. The size is fixed per style: 195
			// x 195 for VisualStudio and 148 x 144 otherwise. Location and the specified flags
			// pass through.
			if (this.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
				base.SetBoundsCore(x,y,195,195,specified);
			else
				base.SetBoundsCore(x,y,148,144,specified);
        }

		/// <summary>
		/// OnKeyDown
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Uses mainElement directly, so it must have been created through ControlUIElement
			// before a key arrives. Every key other than F2, Enter and Space goes to ShiftFocus,
			// and the base handler runs for all keys afterwards.
			if ( e.KeyCode == Keys.F2 )
			{
				this.mainElement.ShowColorPicker();
			}
			else if ( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space )
			{
				this.mainElement.ProcessFocusedElement();
			}
			else 
				this.mainElement.ShiftFocus( e.KeyCode ); 

			base.OnKeyDown(e);
		}


		/// <summary>
		/// Overriden. See <see cref="Control.IsInputKey"/> for details.
		/// </summary>
		/// <param name="keyData">The <see cref="Keys"/> value specifying the key to test.</param>
		/// <returns>true if the specified key is a regular input key; otherwise, false.</returns>
		/// <seealso cref="OnKeyDown"/>
		/// <seealso cref="Control.IsInputKey"/>
		/// <seealso cref="IsInputKey"/>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				// Reporting these as input keys keeps the form from using them for its own
				// navigation, so they reach OnKeyDown.
				case Keys.Space:
				case Keys.F2:
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Returns the <see cref="CustomColorBox"/> display appearance style.
		/// </summary>
		/// <remarks>
		/// Use this property to set the appearance of the <see cref="CustomColorBox"/>.
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public CustomColorBoxDisplayStyle DisplayStyle
		{
			get
			{
				return this.customColorBoxDisplayStyle;
			}
			set
			{
				if (value != this.customColorBoxDisplayStyle)
				{
					// The VisualStudio palette has 64 boxes and the others have 40, so the cached
					// palette is dropped only when the switch crosses VisualStudio. Switching
					// between two other styles keeps it.
					if (value == CustomColorBoxDisplayStyle.VisualStudio ||
						this.customColorBoxDisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
					{
						this.colorBoxes = null; 
					}
					// Stored before the size is reset below, because SetBoundsCore reads
					// DisplayStyle to pick the fixed size. Any size passed there is replaced by
					// the new style's size.
					this.customColorBoxDisplayStyle = value;
					if (this.IsHandleCreated)
						this.Invalidate();
					//
					// Not sure if this is best, because the
					// designer can store this width and height in the 
					// InitializeComponent(), and this will override the
					// designer code for width and height, but I'm not
					// sure this is a problem.
					//
					this.Size = new Size(0,0);
					this.InternalNotifyAccessibleClients(AccessibleEvents.Reorder);

					if (this.mainElement != null)
					{
						// The children are rebuilt and the selected color is reapplied so the
						// selection points into the new palette.
						this.mainElement.DirtyChildElements();
						this.CustomColorBoxUIElement.SelectedColor = this.Color;
					}
				}
			}
		}

		/// <summary>
		/// Returns or sets the set of custom colors appearing in the color choosers in <b>Word</b> and <b>Excel</b>. There must be 16 colors in this list.
		/// </summary>
		/// <remarks>
		/// Use custom colors to personalize the list of colors which users can choose from.
		/// Default value initializes the set of colors to the 16 basic colors specified in HTML. 
		/// This property is available at both design-time and run-time.
		/// </remarks>
		/// <seealso cref="CustomColor"/>
		public CustomColor[] CustomColors
		{
			get
			{
				// In shared mode only the static array is read and written, and the instance field
				// is left alone.
				if(this.useSharedCustomColors)
				{
					lock(this)
					{
                        return CustomColorBox.sharedCustomColors;
					}
				}
				else
				{
					// Local mode seeds the 16 default entries on first read.
					if(this.customColors == null)
					{
						this.InitCustomColors();
					}

					return this.customColors;
				}
 			}
			set
			{
				if(this.useSharedCustomColors)
				{
					lock(this)
					{
						CustomColorBox.sharedCustomColors = value;
					}
				}
				else
				{
					this.customColors = value;
				}
			}
		}
		
		/// <summary>
		/// Controls whether the value in <see cref="CustomColors"/> is local to the instance of the <see cref="CustomColorBox"/> 
		/// or if all <see cref="CustomColorBox">CustomColorBoxes</see> in the process share the same <see cref="CustomColors"/>.
		/// </summary>
		/// <remarks>
		/// Use <b>UseSharedCustomColors</b> to share the list of <see cref="CustomColor"/> objects between
		/// all instances of the <see cref="CustomColorBox"/> object.
		/// Set the property to <b>TRUE</b> and all <see cref="CustomColorBox">CustomColorBoxes</see> in the process
		/// use the same list of custom colors.
		/// Set the property to <b>FALSE</b> and the <b>Custom Colors</b> are saved locally in this instance of the <see cref="CustomColorBox"/>.
		/// They aren't applied, or shared with, any other open <see cref="CustomColorBox">CustomColorBoxes</see>.
		/// This property gets and sets this setting.
		/// </remarks>
		/// <seealso cref="CustomColors"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public bool UseSharedCustomColors
		{
			get
			{
				return this.useSharedCustomColors;
			}
			set
			{
				// No colors are copied between the shared and local stores when this changes. Each
				// store keeps its own array.
				this.useSharedCustomColors = value;
			}
		}

		internal ColorPickerEditor ColorPickerEditor
		{
			get	
			{
				return this.colorPickerEditor;
			}	
			set
			{
				this.colorPickerEditor = value;
			}
		}

		internal CustomColorBoxUIElement CustomColorBoxUIElement
		{
			get	
			{
				return this.ControlUIElement as CustomColorBoxUIElement;
			}
		}

		private ToolTip ToolTip 
		{
			get
			{
				if (null == toolTip)
				{
					toolTip = new ToolTip(this);
				}
				return toolTip;
			}
		}

		private System.Windows.Forms.Timer waitTimer;
		private System.Windows.Forms.Timer tooltipTimer;

		private bool inToolTipAutoShowMode = false;

		private System.Windows.Forms.Timer WaitTimer 
		{
			get
			{
				if (null == waitTimer)
				{
					waitTimer = Utilities.CreateTimer(this.components);
					// 250 ms: for this long after a tooltip hides, the next tooltip shows at once.
					waitTimer.Interval = 250;
					waitTimer.Tick += new EventHandler(OnWaitTimerTick);
				}
				return waitTimer;
			}
		}
		private System.Windows.Forms.Timer TooltipTimer 
		{
			get
			{
				if (null == tooltipTimer)
				{
					tooltipTimer = Utilities.CreateTimer(this.components);
					// 750 ms: the delay before a tooltip shows outside auto-show mode.
					tooltipTimer.Interval = 750;
					tooltipTimer.Tick += new EventHandler(OnTooltipTimerTick);
				}
				return tooltipTimer;
			}
		}

		private void KillWaitTimer()
		{
			if (null != waitTimer)
			{
				inToolTipAutoShowMode = false;
				System.Windows.Forms.Timer timer = waitTimer;
				// The field is cleared before the timer is stopped and disposed, so the WaitTimer
				// getter builds a fresh timer on the next start.
				waitTimer = null;
				timer.Enabled = false;
				timer.Tick -= new EventHandler(OnWaitTimerTick);
				timer.Dispose();
			}
		}

		private void KillTooltipTimer()
		{
			if (null != tooltipTimer)
			{
				System.Windows.Forms.Timer timer = tooltipTimer;
				tooltipTimer = null;
				timer.Enabled = false;
				timer.Tick -= new EventHandler(OnTooltipTimerTick);
				timer.Dispose();
			}
		}

		private void StartWaitTimer()
		{
			if (this.IsDisposed || this.Disposing)
				return;

			// A running window is not restarted, so repeated hides don't extend it beyond 250 ms
			// from the first.
			if (null != waitTimer && waitTimer.Enabled)
				return;

			inToolTipAutoShowMode = true;
			WaitTimer.Start();
		}

		private void OnWaitTimerTick(object sender, EventArgs e)
		{
			// The wait timer fires once, and its tick ends the auto-show window.
			KillWaitTimer();
		}

		private void OnTooltipTimerTick(object sender, EventArgs e)
		{
			// The tooltip timer also fires once. Show is skipped when the tooltip has been
			// disposed meanwhile.
			KillTooltipTimer();
            if (null != this.toolTip && !this.toolTip.Disposed)
            this.ToolTip.Show();
		}

		internal void ShowToolTip(CustomColor colorBox, string toolTip)
		{
			// Captured before KillWaitTimer runs, because it clears the flag.
			bool wasInToolTipAutoShowMode = inToolTipAutoShowMode;

			if (inToolTipAutoShowMode)
			{
				KillWaitTimer();
			}

			// The VisualStudio style shows no tooltips, and null or empty text shows nothing. The
			// wait window has already been ended either way.
			if (this.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio ||
				null == toolTip ||
				this.IsDisposed ||
				this.Disposing || toolTip.Length == 0 )
				return;

			// Within the auto-show window the tooltip appears at once. Otherwise it waits for the
			// 750 ms timer.
			if (wasInToolTipAutoShowMode)
			{
				this.ToolTip.ToolTipText = toolTip;
				this.ToolTip.Show();
			}
			else
			{
				this.ToolTip.ToolTipText = toolTip;
				TooltipTimer.Start();
			}
		}

		internal void HideToolTip()
		{
			if (this.toolTip == null)
				return;

			// A pending delay means the tooltip never appeared, so only the timer is stopped and
			// the tooltip object is kept.
			if (tooltipTimer != null)
			{
				this.KillTooltipTimer();
				return;
			}

			// A shown tooltip is disposed and the 250 ms window starts, so moving to a neighboring
			// box within it shows the next tooltip without delay.
			toolTip.Dispose();
			toolTip = null;
			StartWaitTimer();
		}

		private CustomColor automaticColor;
		internal CustomColor AutomaticColorItem
		{
			get
			{
				if (null == automaticColor)
				{
					// Created once, with the system window text color.
					automaticColor = new CustomColor(SystemColors.WindowText);
				}
				return automaticColor;
			}
		}

		private CustomColor showMoreColor;
		internal CustomColor MoreColorsItem
		{
			get
			{
				if (null == showMoreColor)
				{
					// Color.Empty marks the item that has no color of its own.
					showMoreColor = new CustomColor(Color.Empty);
				}
				return showMoreColor;
			}
		}

		internal bool ShowAutomaticColorButton
		{
			// The Automatic and More Colors buttons appear only outside the VisualStudio style,
			// and custom colors only inside it, so each style shows one set or the other.
			get { return (this.DisplayStyle != CustomColorBoxDisplayStyle.VisualStudio); }
		}

		internal bool ShowMoreColorsButton
		{
			get { return (this.DisplayStyle != CustomColorBoxDisplayStyle.VisualStudio); }
		}

		internal bool DisplaysCustomColors
		{
			get { return this.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio; }
		}

		private int ColorBoxCount
		{
			// Must match the palette lengths: 48 fixed plus 16 custom colors in the VisualStudio
			// style, and 40 fixed otherwise.
			get	{ return (DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio) ? 64 : 40; }
		}

		private CustomColor[] colorBoxes;
		internal CustomColor[] ColorBoxes
		{
			get 
			{
				if (null == colorBoxes)
				{
					if (DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
					{
						// Six rows of eight fixed colors come first. Two rows follow that hold the
						// CustomColors entries themselves, so a change to a custom color object
						// shows in the palette.
						colorBoxes = new CustomColor[]
						{
							new CustomColor(Color.White),
							new CustomColor(Color.FromArgb(255, 192, 192)),
							new CustomColor(Color.FromArgb(255, 224, 192)),
							new CustomColor(Color.FromArgb(223, 255, 192)),
							new CustomColor(Color.FromArgb(192, 255, 192)),
							new CustomColor(Color.FromArgb(192, 255, 255)),
							new CustomColor(Color.FromArgb(192, 192, 255)),
							new CustomColor(Color.FromArgb(255, 192, 255)),

							new CustomColor(Color.FromArgb(224, 224, 224)),
							new CustomColor(Color.FromArgb(255, 128, 128)),
							new CustomColor(Color.FromArgb(255, 192, 128)),
							new CustomColor(Color.FromArgb(255, 255, 128)),
							new CustomColor(Color.FromArgb(128, 255, 128)),
							new CustomColor(Color.FromArgb(128, 255, 255)),
							new CustomColor(Color.FromArgb(128, 128, 255)),
							new CustomColor(Color.FromArgb(255, 128, 255)),

							new CustomColor(Color.Silver),
							new CustomColor(Color.Red),
							new CustomColor(Color.FromArgb(255, 128, 0)),
							new CustomColor(Color.Yellow),
							new CustomColor(Color.Lime),
							new CustomColor(Color.Aqua),
							new CustomColor(Color.Blue),
							new CustomColor(Color.Magenta),

							new CustomColor(Color.Gray),
							new CustomColor(Color.FromArgb(192, 0, 0)),
							new CustomColor(Color.FromArgb(192, 64, 0)),
							new CustomColor(Color.FromArgb(192, 192, 0)),
							new CustomColor(Color.FromArgb(0, 192, 0)),
							new CustomColor(Color.FromArgb(0, 192, 192)),
							new CustomColor(Color.FromArgb(0, 0, 192)),
							new CustomColor(Color.FromArgb(192, 0, 192)),

							new CustomColor(Color.FromArgb(64, 64, 64)),
							new CustomColor(Color.Maroon),
							new CustomColor(Color.FromArgb(128, 64, 0)),
							new CustomColor(Color.Olive),
							new CustomColor(Color.Green),
							new CustomColor(Color.Teal),
							new CustomColor(Color.Navy),
							new CustomColor(Color.Purple),

							new CustomColor(Color.Black),
							new CustomColor(Color.FromArgb(64, 0, 0)),
							new CustomColor(Color.FromArgb(128, 64, 64)),
							new CustomColor(Color.FromArgb(64, 64, 0)),
							new CustomColor(Color.FromArgb(0, 64, 0)),
							new CustomColor(Color.FromArgb(0, 64, 64)),
							new CustomColor(Color.FromArgb(0, 0, 64)),
							new CustomColor(Color.FromArgb(64, 0, 64)),

							CustomColors[0],
							CustomColors[1],
							CustomColors[2],
							CustomColors[3],
							CustomColors[4],
							CustomColors[5],
							CustomColors[6],
							CustomColors[7],

							CustomColors[8],
							CustomColors[9],
							CustomColors[10],
							CustomColors[11],
							CustomColors[12],
							CustomColors[13],
							CustomColors[14],
							CustomColors[15]
						};
					}
					else
					{
						// Five rows of eight. The row width must match COLUMN_COUNT in Navigate.
						colorBoxes = new CustomColor[]
						{
							new CustomColor(Color.Black),
							new CustomColor(Color.FromArgb(153, 51, 0)),
							new CustomColor(Color.FromArgb(51, 51, 0)),
							new CustomColor(Color.FromArgb(0, 51, 0)),
							new CustomColor(Color.FromArgb(0, 51, 102)),
							new CustomColor(Color.FromArgb(0, 0, 128)),
							new CustomColor(Color.FromArgb(51, 51, 153)),
							new CustomColor(Color.FromArgb(51, 51, 51)),

							new CustomColor(Color.FromArgb(128, 0, 0)),
							new CustomColor(Color.FromArgb(255, 102, 0)),
							new CustomColor(Color.FromArgb(128, 128, 0)),
							new CustomColor(Color.FromArgb(0, 128, 0)),
							new CustomColor(Color.FromArgb(0, 128, 128)),
							new CustomColor(Color.FromArgb(0, 0, 255)),
							new CustomColor(Color.FromArgb(102, 102, 153)),
							new CustomColor(Color.FromArgb(128, 128, 128)),

							new CustomColor(Color.FromArgb(255, 0, 0)),
							new CustomColor(Color.FromArgb(255, 153, 0)),
							new CustomColor(Color.FromArgb(153, 204, 0)),
							new CustomColor(Color.FromArgb(51, 153, 102)),
							new CustomColor(Color.FromArgb(51, 204, 204)),
							new CustomColor(Color.FromArgb(51, 102, 255)),
							new CustomColor(Color.FromArgb(128, 0, 128)),
							new CustomColor(Color.FromArgb(153, 153, 153)),

							new CustomColor(Color.FromArgb(255, 0, 255)),
							new CustomColor(Color.FromArgb(255, 204, 0)),
							new CustomColor(Color.FromArgb(255, 255, 0)),
							new CustomColor(Color.FromArgb(0, 255, 0)),
							new CustomColor(Color.FromArgb(0, 255, 255)),
							new CustomColor(Color.FromArgb(0, 204, 255)),
							new CustomColor(Color.FromArgb(153, 51, 102)),
							new CustomColor(Color.FromArgb(192, 192, 192)),

							new CustomColor(Color.FromArgb(255, 153, 204)),
							new CustomColor(Color.FromArgb(255, 204, 153)),
							new CustomColor(Color.FromArgb(255, 255, 153)),
							new CustomColor(Color.FromArgb(204, 255, 204)),
							new CustomColor(Color.FromArgb(204, 255, 255)),
							new CustomColor(Color.FromArgb(153, 204, 255)),
							new CustomColor(Color.FromArgb(204, 153, 255)),
							new CustomColor(Color.FromArgb(255, 255, 255))
						};
					}
					
				}
				else if (DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
				{
					// A cached VisualStudio palette refreshes its last 16 slots on every read, so
					// replacing CustomColors or switching the shared mode shows up. 64 - 16 = 48
					// gives slots 48 to 63. CustomColors must hold at least 16 entries.
					int customColorStart = ColorBoxCount - 16;
					for(int i = 0; i < 16; i++)
					{
						CustomColor[] customColors = this.CustomColors;
						colorBoxes[i + customColorStart] = customColors[i];
					}
				}
 
				return colorBoxes; 
			}
		}

		internal CustomColor Navigate(CustomColor focusColor, AccessibleNavigation navigation)
		{
			// First-child and last-child navigation always returns null.
			if (
				navigation == AccessibleNavigation.FirstChild
				|| navigation == AccessibleNavigation.LastChild
				)
			{
				return null;
			}

			CustomColor [] allColors = ColorBoxes;

			bool showMoreButton = false;
			bool showAutomaticButton = false;
			int i = -1;

			if (ShowMoreColorsButton && focusColor == MoreColorsItem)
			{
				showMoreButton = true;
			}
			else if (ShowAutomaticColorButton && focusColor == AutomaticColorItem)
			{
				showAutomaticButton = true;
			}
			else
			{
				// A focus item that is neither a button nor a palette box is treated as no focus.
				i = Array.IndexOf(allColors, focusColor);
				if (i == -1) focusColor = null;
			}

			// With no focus, Up, Right and Next enter at the More Colors button or the last box.
			// Down, Left and Previous enter at the Automatic button or the first box.
			if (null == focusColor)
			{
				// Get initial navigation
				switch (navigation)				
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Next:
						if (ShowMoreColorsButton) return MoreColorsItem;
						return allColors[allColors.Length - 1];

					case AccessibleNavigation.Down:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Previous:
						if (ShowAutomaticColorButton) return AutomaticColorItem;
						return allColors[0];
					default:
						return null;
				}
			}

			// Both palettes have eight boxes per row. In the 40-box style, Up from box 12 goes to
			// box 4, and Down from box 35 (last row, 32 to 39) goes to More Colors.
			int COLUMN_COUNT = 8;

			AccessibleNavigation state = navigation;
			// i is -1 on a button, so the row tests below never match a button and the button
			// branches handle them.
			switch (state)
			{
				case AccessibleNavigation.Up:
					// Are we in the 1st row?
					if (i < COLUMN_COUNT && i >= 0)
					{
						// If we're in the 1st row, move to the auto color chooser
						if (ShowAutomaticColorButton) return AutomaticColorItem;
						return null;
					}
					else if (showAutomaticButton)
					{
						// FIRST COLOR at bottom right (more colors) above auto color button
						return MoreColorsItem;
					}
					else if (showMoreButton)
					{
						// LAST COLOR right above more colors button
						return allColors[allColors.Length - COLUMN_COUNT];
					}
					// Default transition
					return allColors[i - COLUMN_COUNT];

				case AccessibleNavigation.Down:
					// Are we in the last row?
					if (i >= allColors.Length - COLUMN_COUNT)
					{
						// If we're in the last row, move to the more colors chooser
						if (ShowMoreColorsButton) return MoreColorsItem;
						return null;
					}

					else if(showAutomaticButton)
					{
						// FIRST COLOR top right below auto color
						return allColors[0];
					}
					else if (showMoreButton)
					{
						// AUTO COLOR bottom left ("default color") below more color button
						return AutomaticColorItem;
					}
					// Default transition
					return allColors[i + COLUMN_COUNT];
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Previous:
					// Are we the 1st box?
					if (i == 0)
					{
						// If we are the 1st box, move to the auto color chooser, if available
						if (ShowAutomaticColorButton) return AutomaticColorItem;
						return null;
					}
					else if (showMoreButton) // LAST COLOR bottom right, left of more colors button
					{
						return allColors[allColors.Length - 1];
					}
					else  if (showAutomaticButton)
					{
						// MORE color button to the left of the auto color button
						return MoreColorsItem;
					}				

					// Default transition
					return allColors[i-1];
				case AccessibleNavigation.Right:
				case AccessibleNavigation.Next:
					if (i == allColors.Length - 1)
					{
						// If we are last, move to the more chooser if available
						if (ShowMoreColorsButton) return MoreColorsItem;
						return null;
					}
					else
					{
						// FIRST COLOR right of Auto Color
						if (showAutomaticButton)
						{
							return allColors[0]; 
						}
						else // LAST COLOR left of MORE color
						if (showMoreButton)
						{
							return AutomaticColorItem;
						}
					}

					// Default transition
					return allColors[i + 1];
			}
			return null;
		}

		internal void InternalNotifyAccessibleClients(AccessibleEvents eventId)
		{
			if (!this.IsHandleCreated)
				return;

			this.AccessibilityNotifyClients(eventId, -1);
		}

		internal void InternalNotifyAccessibleClients(AccessibleEvents eventId, CustomColor customColor)
		{
			if (!this.IsHandleCreated)
				return;

			if (null == customColor)
				return;

			int index = -1;
			// These indices must agree with GetChild: Automatic is 0, the boxes follow shifted by
			// one, and More Colors is last. In the 40-box style that gives 0, then 1 to 40, then
			// 41.
			if (ShowAutomaticColorButton && AutomaticColorItem == customColor)
			{
				index = 0;
			}
			else if (ShowMoreColorsButton && MoreColorsItem == customColor)
			{
				index = ColorBoxCount + 1;
			}
			else
			{
				index = Array.IndexOf(ColorBoxes, customColor);
				if (index != -1 && ShowAutomaticColorButton)
					index ++;
			}

			if (index == -1)
				return;

			this.AccessibilityNotifyClients(eventId, index);
		}

		#region CustomColorBoxControlAccessibleObject

		/// <summary>
		/// An <see cref="AccessibleObject"/> for an <see cref="CustomColorBox"/>
		/// </summary>
		protected class CustomColorBoxControlAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject 
		{
			/// <summary>
			/// Negative so they can't collide with box indices, which start at 0.
			/// </summary>
			private const int ShowMoreColorIndex = -1;
			private const int AutomaticColorIndex = -2;

			/// <summary>
			/// Initializes a new instance of the <see cref="CustomColorBoxControlAccessibleObject"/> class
			/// </summary>
			/// <param name="colorBox">The owning <see cref="CustomColorBox"/> control</param>
			public CustomColorBoxControlAccessibleObject(CustomColorBox colorBox) : base(colorBox) 
			{
			}

			private CustomColorBox ColorBox { get { return this.Owner as CustomColorBox; } }

			/// <summary>
			/// Gets the <see cref="AccessibleRole"/> for this AccessibleObject. Read only.
			/// </summary>
			/// <value></value>
			public override AccessibleRole Role { get { return AccessibleRole.List; } }

			/// <summary>
			/// Gets the child <see cref="AccessibleObject"/> at the given index.
			/// </summary>
			/// <param name="index">The 0 based index into this objects list of children</param>
			/// <returns>The child <see cref="AccessibleObject"/> at the given index.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Child order is Automatic, then the boxes, then More Colors. Wrappers are cached,
				// so the same index returns the same object.
				if (ColorBox.ShowAutomaticColorButton)
				{
					if (index == 0)
					{
						if (this.automaticColorObject == null)
						{
							this.automaticColorObject = 
								new CustomColorBoxButtonAccessibleObject(this, AutomaticColorIndex);
						}
						return this.automaticColorObject.AccessibleObject;
					}
					index --;
				}

				if (ColorBox.ShowMoreColorsButton && index == ColorBox.ColorBoxCount)
				{
					if (this.showMoreColorsObject == null)
					{
						this.showMoreColorsObject = 
							new CustomColorBoxButtonAccessibleObject(this, ShowMoreColorIndex);
					}
					return this.showMoreColorsObject.AccessibleObject;
				}

				if (index >= ColorBox.ColorBoxCount)
					return null;

				// The cache is rebuilt when the box count changes, as on a switch into or out of
				// the VisualStudio style.
				if (this.colorBoxAccessibleObjects == null || 
					this.colorBoxAccessibleObjects.Length != ColorBox.ColorBoxCount)
				{
					this.colorBoxAccessibleObjects = 
						new CustomColorBoxButtonAccessibleObject[ColorBox.ColorBoxCount];
				}

				if (this.colorBoxAccessibleObjects[index] == null)
				{
					this.colorBoxAccessibleObjects[index] = 
						new CustomColorBoxButtonAccessibleObject(this, index);
				}
                return this.colorBoxAccessibleObjects[index].AccessibleObject;
			}

			CustomColorBoxButtonAccessibleObject[] colorBoxAccessibleObjects;
			CustomColorBoxButtonAccessibleObject showMoreColorsObject;
			CustomColorBoxButtonAccessibleObject automaticColorObject;

			/// <summary>
			/// Gets the number of child <see cref="AccessibleObject"/>'s.
			/// </summary>
			/// <returns>The number of child <see cref="AccessibleObject"/>'s.</returns>
			public override int GetChildCount()
			{
				// 64 children in the VisualStudio style, and 40 + 2 = 42 otherwise.
				int count = ColorBox.ColorBoxCount;
				if (ColorBox.ShowAutomaticColorButton)
					count ++;
				if (ColorBox.ShowMoreColorsButton)
					count ++;
				return count;
			}

			CustomColor GetColorBox(int index)
			{
				if (index == ShowMoreColorIndex)
				{
					return ColorBox.MoreColorsItem;
				}
				if (index == AutomaticColorIndex)
				{
					return ColorBox.AutomaticColorItem;
				}
				CustomColor [] allColors = ColorBox.ColorBoxes;
				if (index >= allColors.Length)
					return null;

				return allColors[index];
			}

			internal string GetChildItemName(int index)
			{
				if (ColorBox.DisplayStyle == CustomColorBoxDisplayStyle.VisualStudio)
				{
					// The VisualStudio style names a box by its color. The other styles use
					// resource strings keyed on the index.
					return GetColor(index).ToString();
				}
				else
				{
					if (index == ShowMoreColorIndex)
					{
						return Shared.SR.GetString("CustomColorToolTipMoreColors"); 
					}
					if (index == AutomaticColorIndex)
					{
						return Shared.SR.GetString("CustomColorToolTipAutomaticColor");
					}
					return Shared.SR.GetString(string.Format("CustomColorEditToolTip{0}", index));
				}
			}

			internal System.Drawing.Color GetColor(int index)
			{
				CustomColor colorBox = GetColorBox(index);
				if (colorBox == null)
					return System.Drawing.Color.Empty;
				return colorBox.Color;
			}

			internal CustomColorBoxChildElement GetChildElement(int index)
			{
				CustomColor colorBox = GetColorBox(index);
				if (colorBox == null)
					return null;
				return ColorBox.CustomColorBoxUIElement.GetDescendant(typeof(CustomColorBoxChildElement), colorBox)
					as CustomColorBoxChildElement;
			}

			internal Rectangle GetChildBounds(int index)
			{
				UIElement colorBox = GetChildElement(index);
				if (colorBox == null)
					return Rectangle.Empty;

				Control control = colorBox.Control;
				if (control == null || control.IsDisposed || control.Disposing)
					return Rectangle.Empty;

				return control.RectangleToScreen(colorBox.Rect);
			}

			internal AccessibleObject PerformChildNavigation(int index, System.Windows.Forms.AccessibleNavigation direction)
			{
				CustomColor currentFocus = GetColorBox(index);
				CustomColor newFocus = ColorBox.Navigate(currentFocus, direction);
				
				// Maps the target back to a child index, one higher when the Automatic button is
				// shown. More Colors is always the last child.
				int colorBoxIndex = Array.IndexOf(ColorBox.ColorBoxes, newFocus);
				if (colorBoxIndex != -1)
				{
					if (ColorBox.ShowAutomaticColorButton)
						return this.GetChild(colorBoxIndex + 1);
					return this.GetChild(colorBoxIndex);
				}
				
				if (ColorBox.ShowAutomaticColorButton && ColorBox.AutomaticColorItem == newFocus)
				{
					return this.GetChild(0);
				}
				if (ColorBox.ShowMoreColorsButton && ColorBox.MoreColorsItem == newFocus)
				{
					return this.GetChild(this.GetChildCount() - 1);
				}

				return null;
			}

			internal System.Windows.Forms.AccessibleStates GetChildState(int index)
			{
				System.Windows.Forms.AccessibleStates state = System.Windows.Forms.AccessibleStates.None;

				Rectangle bounds = this.Bounds;
				if (bounds.IsEmpty)
				{
					state |= System.Windows.Forms.AccessibleStates.Invisible;
				}
				else
				{
					state |= System.Windows.Forms.AccessibleStates.Focusable;
					state |= System.Windows.Forms.AccessibleStates.Selectable;
				}

				CustomColor colorBox = GetColorBox(index);
				if (colorBox != null && ColorBox.CustomColorBoxUIElement != null)
				{
					// Outside the VisualStudio style the focused box is reported as both focused
					// and selected. Inside it, focus and selection are tracked separately.
					if (ColorBox.DisplayStyle != CustomColorBoxDisplayStyle.VisualStudio)
					{
						if (colorBox == ColorBox.CustomColorBoxUIElement.FocusedColorBox)
						{
							state |= System.Windows.Forms.AccessibleStates.Focused;
							state |= System.Windows.Forms.AccessibleStates.Selected;
						}
					}
					else
					{
						if (colorBox == ColorBox.CustomColorBoxUIElement.FocusedColorBox)
							state |= System.Windows.Forms.AccessibleStates.Focused;
						if (colorBox == ColorBox.CustomColorBoxUIElement.SelectedColorBox)
							state |= System.Windows.Forms.AccessibleStates.Selected;
					}
				}

				if (!Owner.Enabled)
				{
					state |= System.Windows.Forms.AccessibleStates.Unavailable;
				}

				return state;
			}

			internal string GetDefaultAction(int index)
			{
				CustomColorBoxChildElement child = GetChildElement(index);
				if (null != child && child.IsCustomizable)
				{
					return Shared.SR.GetString("AccessibleActionShowColorDialog");
				}
				else
				{
					return Shared.SR.GetString("AccessibleActionSelectColorItem");
				}
			}

			internal void DoDefaultAction(int index)
			{
				CustomColorBoxChildElement child = GetChildElement(index);
				if (null != child && child.IsCustomizable)
				{
					// The picker starts from the control's current color when the child has no
					// color. Its result goes to FireColorChanged, which updates Color and raises
					// ColorChanged.
					if (child.Color.IsEmpty)
					{
						ColorBox.FireColorChanged(child.ShowColorPicker(ColorBox.Color));
					}
					else
					{
						ColorBox.FireColorChanged(child.ShowColorPicker(child.Color));
					}
				}
				else
				{
					// A child that isn't customizable selects its own color.
					CustomColor colorBox = GetColorBox(index);
					if (colorBox != null)
					{
						ColorBox.FireColorChanged(colorBox.Color);
					}
				}
			}

			#region CustomColorBoxButtonAccessibleObject

			/// <summary>
			/// A child <see cref="AccessibleObject"/> for a <see cref="CustomColorBox.CustomColorBoxControlAccessibleObject"/>.
			/// </summary>
			/// <seealso cref="CustomColorBox.CustomColorBoxControlAccessibleObject"/>
			internal class CustomColorBoxButtonAccessibleObject : AccessibleObjectWrapper
			{
				private CustomColorBoxControlAccessibleObject parent;
				private int index;

				/// <summary>
				/// Initializes a new <see cref="CustomColorBoxButtonAccessibleObject"/>
				/// </summary>
				/// <param name="parent">The parent <see cref="CustomColorBox.CustomColorBoxControlAccessibleObject"/></param>
				/// <param name="index">The (0 based) index of this <see cref="CustomColorBoxButtonAccessibleObject"/></param>
				internal CustomColorBoxButtonAccessibleObject(CustomColorBoxControlAccessibleObject parent, int index)
				{
					this.parent = parent;
					this.index = index;
				}

				/// <summary>
				/// Returns the (0 based) child index.
				/// </summary>
				public int Index 
				{ 
					get 
					{
						return index;
					}
				}

				/// <summary>
				/// Returns the <see cref="CustomColorBox"/> control.
				/// </summary>
				/// <returns></returns>
				protected override System.Windows.Forms.Control GetMarshallingControl()
				{
					return parent.ColorBox;
				}

				/// <summary>
				/// Gets the <see cref="CustomColorBoxControlAccessibleObject"/> that created this instance
				/// </summary>
				/// <value></value>
				public override AccessibleObject Parent
				{
					get
					{
						return this.parent;
					}
				}

				/// <summary>
				/// Gets the <see cref="AccessibleRole"/> for this <see cref="AccessibleObject"/> of a <see cref="ColorPickerEditor"/>. Read only.
				/// </summary>
				/// <value></value>
				public override AccessibleRole Role { get { return AccessibleRole.ListItem; } }

				/// <summary>
				/// Gets the state of the list item.
				/// </summary>
				public override AccessibleStates State
				{
					get
					{
						return parent.GetChildState(Index);
					}
				}

				/// <summary>
				///		Gets the name for this <see cref="AccessibleObject"/>
				/// </summary>
				/// <value></value>
				/// <remarks>
				///		<p class="body">
				///			If, as per <b>Help</b> documentation, derived classes for this parent must not change the 
				///			accessible name for any children, but for this class is ok to change the accessible name of 
				///			the child.  This <i>could</i> be further customized such that the Accessible name could 
				///			be supplied through an event handler or a delegate.
				///		</p>
				/// </remarks>
				public override string Name
				{
					get
					{
						// An explicitly set name wins over the one built from the index.
						string name = (string) base.Name;
						return name != null 
							? name
							: parent.GetChildItemName( index );
					}

					set
					{
						base.Name = value;
					}
				}

				/// <summary>
				///		Gets the default action for this child accessible object
				/// </summary>
				public override string DefaultAction { get { return parent.GetDefaultAction(Index); } }

				/// <summary>
				/// Performs the default action of this child accessible object
				/// </summary>
				/// <remarks>
				/// 	<p class="body">
				/// 		This method has no effect on a disabled <see cref="CustomColorBox" />.
				/// 	</p>
				/// </remarks>
				public override void DoDefaultAction()
				{
					parent.DoDefaultAction(Index);
				}

				/// <summary>
				/// Gets the location and size of the accessible object. 
				/// </summary>
				public override Rectangle Bounds { get { return parent.GetChildBounds(Index); } }

				/// <summary>
				/// Gets the number of children belonging to an accessible object.
				/// </summary>
				/// <returns></returns>
				public override int GetChildCount()
				{
					return 0;
				}

				/// <summary>
				/// Navigates to another accessible object.
				/// </summary>
				/// <param name="direction">One of the <see cref="AccessibleNavigation" /> values.</param>
				/// <returns>An <see cref="AccessibleObject" /> relative to this accessible object.</returns>
				/// <PermissionSet>
				///     <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
				///     <IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
				///     <IPermission class="System.Diagnostics.EventLogPermission, System, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
				/// </PermissionSet>
				public override AccessibleObject Navigate( AccessibleNavigation direction )
				{
					return parent.PerformChildNavigation(this.Index, direction);
				}

				/// <summary>
				/// Returns true if the child accessible object can perform its default action.
				/// </summary>
				protected override bool CanPerformDefaultAction
				{
					get
					{
						// A disabled control never allows the default action, whatever the base
						// says.
						bool isEnabled = parent.Owner.Enabled;
						if (!isEnabled)
							return false;
						return base.CanPerformDefaultAction;
					}
				}
            }

			#endregion // CustomColorBoxButtonAccessibleObject
		}

		#endregion // CustomColorBoxControlAccessibleObject

		/// <summary>
		/// Creates a new accessibility object for <see cref="CustomColorBox"/>.
		/// </summary>
		/// <returns>A new accessibility object for <see cref="CustomColorBox"/>.</returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new CustomColorBox.CustomColorBoxControlAccessibleObject(this);
		}

		/// <summary>
		/// Occurs when the user clicks the mouse over one of the custom color boxes.
		/// </summary>
		public event MouseEventHandler MouseUpOnColor;

		/// <summary>
		/// Occurs when the color has been changed. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use the event to handle processing code when the user chooses another color.
		/// </p>
		/// </remarks>
		public event System.EventHandler ColorChanged;

		/// <summary>
		/// Occurs before displaying the full Microsoft Color-Picker dialog box
		/// </summary>
		/// <remarks>
		/// Use the <b>BeforeShowMoreColorsDialog</b> event to handle the processing before opening
		/// the Microsoft Color-Picker full dialog.
		/// </remarks>
		/// <seealso cref="AfterShowMoreColorsDialog"/>
		public event CancelEventHandler BeforeShowMoreColorsDialog;

		/// <summary>
		/// Occurs before closing the Microsoft Color-Picker dialog box.
		/// </summary>
		/// <remarks>
		/// Use the <b>AfterShowMoreColorsDialog</b> event to handle the processing when the
		/// full color-picker dialog closes.
		/// </remarks>
		/// <seealso cref="BeforeShowMoreColorsDialog"/>
		public event System.EventHandler AfterShowMoreColorsDialog;
	}
}
