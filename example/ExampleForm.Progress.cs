using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinProgressBar;

namespace Example
{
	public partial class ExampleForm
	{
		#region Progress page

		/// <summary>
		/// The progress bar that the step button advances.
		/// </summary>
		public UltraProgressBar ProgressBar;

		/// <summary>
		/// The button that advances the progress bar by its Step.
		/// </summary>
		public Button StepButton;

		/// <summary>
		/// The label that shows the progress bar's formatted percent.
		/// </summary>
		public Label ProgressLabel;

		/// <summary>
		/// The example's editor host showing a ProgressBarEditor over a value its owner supplies.
		/// </summary>
		public EditorHostControl ProgressEditorHost;

		/// <summary>
		/// The editor the host shows.
		/// </summary>
		public ProgressBarEditor ProgressEditor;

		partial void AddProgressPage()
		{
			TabPage page = this.AddPage( "Progress bar" );

			this.ProgressBar = new UltraProgressBar();
			this.ProgressBar.SetBounds( 10, 10, 300, 24 );
			this.ProgressBar.Step = 5;

			this.StepButton = new Button();
			this.StepButton.Text = "Step";
			this.StepButton.SetBounds( 320, 10, 75, 24 );
			this.StepButton.Click += new EventHandler( this.OnStepButtonClick );

			this.ProgressLabel = new Label();
			this.ProgressLabel.SetBounds( 10, 44, 300, 20 );

			// the same progress, as a download of 2,000 bytes, drawn by the editor in a host of ours
			this.ProgressEditor = new ProgressBarEditor();
			this.ProgressEditor.Label = "[Value] of [Maximum] bytes";
			this.ProgressEditorHost = new EditorHostControl( this.ProgressEditor );
			this.ProgressEditorHost.SetBounds( 10, 74, 300, 24 );
			this.ProgressEditorHost.Owner.DataType = typeof( decimal );
			this.ProgressEditorHost.Owner.MinValue = 0m;
			this.ProgressEditorHost.Owner.MaxValue = 2000m;
			this.ProgressEditorHost.Value = 0m;

			this.ProgressBar.ValueChanged += new EventHandler( this.OnProgressValueChanged );

			page.Controls.Add( this.ProgressBar );
			page.Controls.Add( this.StepButton );
			page.Controls.Add( this.ProgressLabel );
			page.Controls.Add( this.ProgressEditorHost );

			this.OnProgressValueChanged( this, EventArgs.Empty );
		}

		private void OnStepButtonClick( object sender, EventArgs e )
		{
			// start over once the end is reached
			if ( this.ProgressBar.Value >= this.ProgressBar.Maximum )
				this.ProgressBar.Value = this.ProgressBar.Minimum;
			else
				this.ProgressBar.PerformStep();
		}

		private void OnProgressValueChanged( object sender, EventArgs e )
		{
			this.ProgressLabel.Text = UltraProgressBar.FormatText( this.ProgressBar, UltraProgressBar.LABEL_FORMATTED + " done" );

			int range = this.ProgressBar.Maximum - this.ProgressBar.Minimum;
			decimal fraction = 0 == range ? 0m : (decimal)( this.ProgressBar.Value - this.ProgressBar.Minimum ) / range;
			this.ProgressEditorHost.Value = fraction * (decimal)this.ProgressEditorHost.Owner.MaxValue;
		}

		#endregion Progress page
	}
}
