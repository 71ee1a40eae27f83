/*
 * Lets a designer pick a ScrollButtonTypes value in a borderless drop-down, choosing either
 * Default or any mix of four flags shown as check boxes. The constructor records the incoming
 * value and sets the radio buttons and check boxes from it. Once the form closes, the
 * ScrollButtonTypes getter rebuilds a value from those controls. Clicking the close button sets
 * the cancelled flag, after which the getter returns the recorded value unchanged.
 */
namespace Infragistics.Win.UltraWinTabs.Design
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
    using Infragistics.Shared;
	using System;
	using Infragistics.Win.UltraWinTabs;

	internal sealed class ScrollButtonTypesUITypeEditorForm : Form
	{

		#region Member Variables 

		private Button cmdEnter;
		private Button cmdClose;
		/// <summary>
		/// Value passed to the constructor, returned as is when the edit is cancelled.
		/// </summary>
		private ScrollButtonTypes currentScrollButtonTypes;
		private GroupBox grpSpecific;
		private CheckBox chkFirstLast;
		private CheckBox chkNextPagePreviousPage;
		private CheckBox chkNextPrevious;
		private RadioButton optDefault;
		private RadioButton optSpecific;
		private CheckBox chkThumb;
		/// <summary>
		/// Set only by cmdClose_Click; once true, the getter ignores the controls.
		/// </summary>
		private bool cancelled = false;
		private System.ComponentModel.Container components = null;

		#endregion //Member Variables

		#region Constructor

		public ScrollButtonTypesUITypeEditorForm( ScrollButtonTypes scrollButtonTypes )
		{
			this.currentScrollButtonTypes = scrollButtonTypes;
			
			// Must run before the steps below, since the controls and their CheckedChanged
			// handlers exist only after it; setting a radio button then also enables or disables
			// the group box.
			this.InitializeComponent();
			
			// Use the SR class to localize the captions
			//
			this.chkNextPrevious.Text				= SR.GetString("ScrollButtonTypesEditorNextPrevious");
			this.chkNextPagePreviousPage.Text		= SR.GetString("ScrollButtonTypesEditorNextPagePreviousPage");
			this.chkFirstLast.Text					= SR.GetString("ScrollButtonTypesEditorFirstLast");
			this.chkThumb.Text							= SR.GetString("ScrollButtonTypesEditorThumb");
			this.optSpecific.Text							= SR.GetString("ScrollButtonTypesEditorSpecific");
			this.optDefault.Text							= SR.GetString("ScrollButtonTypesEditorDefault");

			// Initialize the check box properties.
			//
			this.chkNextPrevious.Checked = ( scrollButtonTypes & ScrollButtonTypes.NextPrevious ) == ScrollButtonTypes.NextPrevious;
			this.chkNextPagePreviousPage.Checked = ( scrollButtonTypes & ScrollButtonTypes.NextPagePreviousPage ) == ScrollButtonTypes.NextPagePreviousPage;
			this.chkFirstLast.Checked = ( scrollButtonTypes & ScrollButtonTypes.FirstLast ) == ScrollButtonTypes.FirstLast; 
			this.chkThumb.Checked							= ( scrollButtonTypes & ScrollButtonTypes.Thumb ) == ScrollButtonTypes.Thumb; 

			// Default is chosen only when every bit of ScrollButtonTypes.Default is present in the
			// value; any other value selects Specific and keeps the check box states.
			if ((ScrollButtonTypes.Default & scrollButtonTypes) == ScrollButtonTypes.Default)
			{
				this.optDefault.Checked = true;
			}
			else 
			{
				this.optSpecific.Checked = true;
			}
		}

		#endregion //Constructor

		#region ScrollButtonTypes

		public ScrollButtonTypes ScrollButtonTypes
		{
			get
			{
				// Tested first so that a cancelled edit discards every change made in the form.
				if ( this.cancelled )
					return this.currentScrollButtonTypes;

				ScrollButtonTypes scrollButtonTypes = ScrollButtonTypes.None;

				// Default takes precedence, so the check box states are ignored even if some are
				// checked.
				if ( this.optDefault.Checked )
					return ScrollButtonTypes.Default;

				// If the seperate check boxes are checked then adjust the bit mask.
				//
				if ( this.chkNextPrevious.Checked == true )
					scrollButtonTypes |= ScrollButtonTypes.NextPrevious;
				
				if ( this.chkNextPagePreviousPage.Checked == true )
					scrollButtonTypes |= ScrollButtonTypes.NextPagePreviousPage;

				if ( this.chkFirstLast.Checked == true )
					scrollButtonTypes |= ScrollButtonTypes.FirstLast;

				if ( this.chkThumb.Checked == true )
					scrollButtonTypes |= ScrollButtonTypes.Thumb;

				// Specific with no box checked yields None; with NextPrevious and Thumb checked,
				// it yields NextPrevious | Thumb.
				return scrollButtonTypes;
			}
		}

		#endregion //ScrollButtonTypes

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion //Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdEnter = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.grpSpecific = new System.Windows.Forms.GroupBox();
			this.chkThumb = new System.Windows.Forms.CheckBox();
			this.chkFirstLast = new System.Windows.Forms.CheckBox();
			this.chkNextPagePreviousPage = new System.Windows.Forms.CheckBox();
			this.chkNextPrevious = new System.Windows.Forms.CheckBox();
			this.optDefault = new System.Windows.Forms.RadioButton();
			this.optSpecific = new System.Windows.Forms.RadioButton();
			this.grpSpecific.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdEnter
			// 
			this.cmdEnter.Location = new System.Drawing.Point(8, 312);
			this.cmdEnter.Name = "cmdEnter";
			this.cmdEnter.Size = new System.Drawing.Size(136, 24);
			this.cmdEnter.TabIndex = 3;
			this.cmdEnter.TabStop = false;
			this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(200, 312);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(136, 24);
			this.cmdClose.TabIndex = 4;
			this.cmdClose.TabStop = false;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// grpSpecific
			// 
			this.grpSpecific.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.chkThumb,
																					  this.chkFirstLast,
																					  this.chkNextPagePreviousPage,
																					  this.chkNextPrevious});
			this.grpSpecific.Location = new System.Drawing.Point(10, 50);
			this.grpSpecific.Name = "grpSpecific";
			this.grpSpecific.Size = new System.Drawing.Size(240, 215);
			this.grpSpecific.TabIndex = 5;
			this.grpSpecific.TabStop = false;
			// 
			// chkThumb
			// 
			this.chkThumb.Location = new System.Drawing.Point(16, 166);
			this.chkThumb.Name = "chkThumb";
			this.chkThumb.Size = new System.Drawing.Size(210, 36);
			this.chkThumb.TabIndex = 6;
			this.chkThumb.Text = "&Thumb";
			this.chkThumb.CheckedChanged += new System.EventHandler(this.chkThumb_CheckedChanged);
			// 
			// chkFirstLast
			// 
			this.chkFirstLast.Location = new System.Drawing.Point(16, 122);
			this.chkFirstLast.Name = "chkFirstLast";
			this.chkFirstLast.Size = new System.Drawing.Size(210, 36);
			this.chkFirstLast.TabIndex = 5;
			this.chkFirstLast.Text = "&First and last";
			// 
			// chkNextPagePreviousPage
			// 
			this.chkNextPagePreviousPage.Location = new System.Drawing.Point(16, 78);
			this.chkNextPagePreviousPage.Name = "chkNextPagePreviousPage";
			this.chkNextPagePreviousPage.Size = new System.Drawing.Size(210, 36);
			this.chkNextPagePreviousPage.TabIndex = 4;
			this.chkNextPagePreviousPage.Text = "Next &page and previous page";
			// 
			// chkNextPrevious
			// 
			this.chkNextPrevious.Location = new System.Drawing.Point(16, 34);
			this.chkNextPrevious.Name = "chkNextPrevious";
			this.chkNextPrevious.Size = new System.Drawing.Size(210, 36);
			this.chkNextPrevious.TabIndex = 3;
			this.chkNextPrevious.Text = "&Next and previous";
			// 
			// optDefault
			// 
			this.optDefault.Location = new System.Drawing.Point(19, 10);
			this.optDefault.Name = "optDefault";
			this.optDefault.Size = new System.Drawing.Size(224, 30);
			this.optDefault.TabIndex = 6;
			this.optDefault.Text = "&Default";
			this.optDefault.CheckedChanged += new System.EventHandler(this.optDefault_CheckedChanged);
			// 
			// optSpecific
			// 
			this.optSpecific.Location = new System.Drawing.Point(19, 47);
			this.optSpecific.Name = "optSpecific";
			this.optSpecific.Size = new System.Drawing.Size(214, 22);
			this.optSpecific.TabIndex = 7;
			this.optSpecific.Text = "&Specific buttons";
			this.optSpecific.CheckedChanged += new System.EventHandler(this.optSpecific_CheckedChanged);
			// 
			// ScrollButtonTypesUITypeEditorForm
			// 
			this.AcceptButton = this.cmdEnter;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(258, 275);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.optSpecific,
																		  this.optDefault,
																		  this.grpSpecific,
																		  this.cmdClose,
																		  this.cmdEnter});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximumSize = new System.Drawing.Size(258, 275);
			this.Name = "ScrollButtonTypesUITypeEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.grpSpecific.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region cmdClose_Click

		/// <summary>
		/// cmdClose is the CancelButton, so pressing Escape ends up here as well.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.cancelled = true;
			this.Close();
		}

		#endregion //cmdClose_Click

		#region cmdEnter_Click

		/// <summary>
		/// Closes without setting cancelled, so the getter returns the value built from the
		/// controls.
		/// </summary>
		private void cmdEnter_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion //cmdEnter_Click

		#region optDefault_CheckedChanged

		private void optDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking one radio button unchecks the other, so both handlers run; each enables the
			// group only while Specific is checked.
			this.grpSpecific.Enabled = this.optSpecific.Checked;
		}

		#endregion //optDefault_CheckedChanged

		#region optSpecific_CheckedChanged

		private void optSpecific_CheckedChanged(object sender, System.EventArgs e)
		{
			this.grpSpecific.Enabled = this.optSpecific.Checked;
		}

		#endregion //optSpecific_CheckedChanged

		#region chkThumb_CheckedChanged

		private void chkThumb_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		#endregion //chkThumb_CheckedChanged
	}
}
