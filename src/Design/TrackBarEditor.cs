using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace Infragistics.Win.Design
{
	/// <summary>
	/// Provides a base class for TrackBar editors
	/// </summary>
	[ System.Runtime.InteropServices.ComVisible( false ) ]
	public class TrackBarEditor : UITypeEditor
	{
		/// <summary>
		/// These three fields hold values only while EditValue runs and are cleared to null before
		/// it returns.
		/// </summary>
		TrackBarEditorControl editorControl = null;
		ITypeDescriptorContext editContext = null;
		IServiceProvider serviceProvider = null;

		/// <summary>
		/// Gets the UITypeEditor Style
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by GetEditStyle.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a provider or an editor service no drop-down can be shown, so the incoming
			// value is returned unchanged.
			if (provider == null)
				return value;

			IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (edSvc == null)
				return value;

			// Stored so derived classes can read them through ServiceProvider and Context from
			// InitializeTrackBar and the event handlers during the drop-down.
			serviceProvider = provider;
			this.editContext = context;

			// Create a TrackBar editor control
            //
			editorControl = new TrackBarEditorControl(this.PaintPreviewSupported);

			// Hook up EventHandlers for the control
            //
			EventHandler oecHandler = new EventHandler(this.OnEditCancelled);
			// The delegates are kept in locals so that the same instances can be removed after the
			// drop-down closes.
			EventHandler ovcHandler = new EventHandler(this.OnValueChanged);
			PaintEventHandler pvchandler = new PaintEventHandler(this.OnPaintPreview);
			editorControl.EditCancelled += oecHandler;
			editorControl.ValueChanged += ovcHandler;
			editorControl.PaintPreview += pvchandler;

			// Allow the derived classes to initialize their properties
			//
			this.InitializeTrackBar(editorControl.TrackBar);

			// Set the value of the editor's TrackBar to the new value or pick a value between 
			// min and max if the new value falls outside of that range
			//
			int currentValue = Convert.ToInt32(value);
			// This must run after InitializeTrackBar, which may change Minimum and Maximum.
			// TrackBar.Value throws outside that range, so the value is clamped first. With the
			// range 0 to 100, 150 becomes 100 and -5 becomes 0. A null value converts to 0.
			editorControl.Value = Math.Max(Math.Min(editorControl.TrackBar.Maximum, currentValue), editorControl.TrackBar.Minimum);
		
			// Drop down the editor
            //
			edSvc.DropDownControl(editorControl);

			// Unhook the EventHandlers from the control
			//
			editorControl.EditCancelled -= oecHandler;
			editorControl.ValueChanged -= ovcHandler;
			editorControl.PaintPreview -= pvchandler;

			// Only Esc sets Cancelled. Any other close writes back the track bar value as a boxed
			// int, even if it did not change.
			if (!editorControl.Cancelled)
				value = editorControl.Value;

			// Clearing the field afterwards makes CurrentValue return -1 until the next edit.
			editorControl.Dispose();
			editorControl = null;
			serviceProvider = null;
			this.editContext = null;

			return value;
		}

		/// <summary>
		/// Returns the current value of the editor
		/// </summary>
		protected int CurrentValue 
		{
			get
			{
				// -1 means no edit is in progress.
				if (this.editorControl == null)
					return -1;
				
				return this.editorControl.Value;
			}
		}

		/// <summary>
		/// Returns a reference to the editor context
		/// </summary>
		protected ITypeDescriptorContext Context 
		{
			get
			{
				return this.editContext;
			}
		}

		/// <summary>
		/// Returns a reference to the editor service provider
		/// </summary>
		protected IServiceProvider ServiceProvider 
		{
			get
			{
				return this.serviceProvider;
			}
		}

		/// <summary>
		/// Override this method to indicate that the Editor provides an OnPaint event handler and should be 
		/// notified when the Value is changed
		/// </summary>
		protected virtual bool PaintPreviewSupported { get { return true; } }

		/// <summary>
		/// Override this method if you need to initialize/modify the TrackBar's properties before it is shown
		/// In this method, the Editor could set up the TrackBar's Minimum and Maximum values, set up
		/// the Paint and PaintValue EventHandlers and so on.
		/// </summary>
		protected virtual void InitializeTrackBar(TrackBar trackBar) {}

		/// <summary>
		/// Handles the TrackBarEditorControl's EditCanceled event
		/// </summary>
		protected virtual void OnEditCancelled(object sender, EventArgs e) {}

		/// <summary>
		/// Handles the TrackBarEditorControl's ValueChanged event
		/// </summary>
		protected virtual void OnValueChanged(object sender, EventArgs e) {}

		/// <summary>
		/// Handles the TrackBarEditorControl's PaintPreview event
		/// </summary>
		protected virtual void OnPaintPreview(object sender, PaintEventArgs e) {}
	}

	#region TrackBarEditorControl

	/// <summary>
	/// Drop-down content: a preview label, a value readout and a track bar with the range 0 to 100
	/// by default.
	/// </summary>
	internal sealed class TrackBarEditorControl : System.Windows.Forms.UserControl 
	{
		private System.Windows.Forms.TrackBar trackBarMain;
		private System.Windows.Forms.Label labelValue;
		private System.Windows.Forms.Label labelValueTitle;
		private System.Windows.Forms.Label labelPaintValue;

		private bool cancelled = false;

		#region Declare Container

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion //Declare Container

		#region Constructor/Declarations
		internal TrackBarEditorControl() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.BackColor = SystemColors.Control;
			// Replaces the designer's default title text with the localized string.
			this.labelValueTitle.Text = Infragistics.Shared.SR.GetString("TrackBarUITypeEditor_ValueLabel");
		}

		internal TrackBarEditorControl(bool paintPreviewSupported) : this()
		{
			// Without a preview, everything shifts left by the gap between the title and the
			// preview label. With the designer positions that gap is 60 - 4 = 56, so the width
			// drops from 312 to 256.
			if (!paintPreviewSupported)
			{
				// Hide the PaintValue label
				//
				this.labelPaintValue.Visible = false;

				// Move Value label and TrackBar to the beginning of the control
				//
				int deltaX = this.labelValueTitle.Left - this.labelPaintValue.Left;
				this.labelValueTitle.Left	-= deltaX;
				this.labelValue.Left		-= deltaX;
				this.trackBarMain.Left		-= deltaX;
				this.Width					-= deltaX;
			}
		}
		#endregion //Constructor/Declarations

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}


		#endregion //Dispose

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.trackBarMain = new System.Windows.Forms.TrackBar();
			this.labelPaintValue = new System.Windows.Forms.Label();
			this.labelValue = new System.Windows.Forms.Label();
			this.labelValueTitle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMain)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBarMain
			// 
			this.trackBarMain.AutoSize = false;
			this.trackBarMain.LargeChange = 10;
			this.trackBarMain.Location = new System.Drawing.Point(120, 8);
			this.trackBarMain.Maximum = 100;
			this.trackBarMain.Name = "trackBarMain";
			this.trackBarMain.Size = new System.Drawing.Size(188, 45);
			this.trackBarMain.TabIndex = 0;
			this.trackBarMain.TickFrequency = 10;
			this.trackBarMain.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBarMain.ValueChanged += new System.EventHandler(this.OnTrackBarValueChanged);
			this.trackBarMain.Scroll += new System.EventHandler(this.OnTrackBarScroll);
			// 
			// labelPaintValue
			// 
			this.labelPaintValue.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.labelPaintValue.Location = new System.Drawing.Point(4, 4);
			this.labelPaintValue.Name = "labelPaintValue";
			this.labelPaintValue.Size = new System.Drawing.Size(48, 48);
			this.labelPaintValue.TabIndex = 1;
			this.labelPaintValue.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintPreview);
			// 
			// labelValue
			// 
			this.labelValue.Location = new System.Drawing.Point(60, 32);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(56, 16);
			this.labelValue.TabIndex = 2;
			this.labelValue.Text = "0";
			this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelValueTitle
			// 
			this.labelValueTitle.Location = new System.Drawing.Point(60, 12);
			this.labelValueTitle.Name = "labelValueTitle";
			this.labelValueTitle.Size = new System.Drawing.Size(56, 16);
			this.labelValueTitle.TabIndex = 3;
			this.labelValueTitle.Text = "Value:";
			this.labelValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TrackBarEditorControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelValueTitle,
																		  this.labelValue,
																		  this.trackBarMain,
																		  this.labelPaintValue});
			this.Name = "TrackBarEditorControl";
			this.Size = new System.Drawing.Size(312, 56);
			((System.ComponentModel.ISupportInitialize)(this.trackBarMain)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion // Component Designer generated code

		// Event handler for the TrackBar's Scroll and ValueChanged events
		//
		private void OnTrackBarScroll(object sender, System.EventArgs e) 
		{
			// Scroll and ValueChanged both route here, so listeners can be notified more than once
			// for one move.
			OnValueChanged(EventArgs.Empty);
		}

		private void OnTrackBarValueChanged(object sender, System.EventArgs e)
		{
			OnValueChanged(EventArgs.Empty);
		}

		private void OnPaintPreview(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The label's paint arguments are forwarded, so handlers draw on the 48x48 preview
			// label's surface, but the sender is this control.
			if (this.PaintPreview != null)
				this.PaintPreview(this, e);
		}

		internal TrackBar TrackBar
		{
			get { return this.trackBarMain; }
		}

		internal bool Cancelled
		{
			get { return this.cancelled; }
		}

		private void OnEditCancelled(EventArgs e)
		{
			// Set before raising the event so handlers already see Cancelled as true. It is never
			// reset, which is why EditValue creates a new control for each edit.
			cancelled = true;

			if (this.EditCancelled != null)
				this.EditCancelled(this, e);
		}

		private void OnValueChanged(EventArgs e)
		{
			// Update the Value label's text
			//
			this.labelValue.Text = trackBarMain.Value.ToString();

			// Update the PaintValue window (if visible)
			//
			if (this.labelPaintValue.Visible)
				this.labelPaintValue.Refresh();

			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}
		
		// Expose the TrackBar's Value property
		//
		internal int Value
		{
			get { return TrackBar.Value; }
			// The setter throws if the value lies outside the track bar's Minimum to Maximum
			// range.
			set	{ TrackBar.Value = value; }
		}

		// Events raised by this control
		//
		internal event EventHandler ValueChanged;
		internal event EventHandler EditCancelled;
		internal event PaintEventHandler PaintPreview;

		/// <summary>
		///		Capture Esc key to cancel editing
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) 
		{
			// The key still goes to the base handler. Cancelling only decides whether EditValue
			// keeps the new value.
			if (keyData == Keys.Escape)
				OnEditCancelled(EventArgs.Empty);
			return base.ProcessDialogKey(keyData);
		}
	}

	#endregion //TrackBarEditorControl
}
