using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Drawing.Design;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Trackbar based editor for the value of a progress bar.
	/// </summary>
	[ComVisible(false)]
	public class ProgressBarValueTypeEditor : Infragistics.Win.Design.TrackBarEditor
	{

		/// <summary>
		/// Previews are turned off, so the trackbar is set up only when the editor is opened.
		/// </summary>
		protected override bool PaintPreviewSupported
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Allows derived classes to initialize the trackbar used for paint previews
		/// and when the editor is activated.
		/// </summary>
		protected override void InitializeTrackBar( System.Windows.Forms.TrackBar trackBar )
		{
			base.InitializeTrackBar(trackBar);

			// Without a context, or when the instance is not an IProgressBarInfo, the trackbar
			// keeps the range the base gave it.
			if (this.Context == null)
				return;

			IProgressBarInfo ibar = this.Context.Instance as IProgressBarInfo;

			if (ibar == null)
				return;

			// The slider is limited to the bar's own bounds, e.g. 0 to 100.
			trackBar.SetRange(ibar.Minimum, ibar.Maximum);
		}
	}
}
