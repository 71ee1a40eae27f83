using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Infragistics.Win.Design;


using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	#region UltraProgressBarDesigner Class

	/// <summary>
	/// Control designer for the <see cref="UltraProgressBar"/>.
	/// </summary>
	public class UltraProgressBarDesigner : UltraControlDesigner
	{
		/// <summary>
		/// Sets the default control text.
		/// </summary>
		public override void OnSetComponentDefaults()
		{
			// The base defaults run first, so the Text set below is the value left in place.
			base.OnSetComponentDefaults();

			// Height/Width are not initialized since there is a constraint 
			// on how small or large they should be based on orientation.
			if (this.Control != null && this.Control is UltraProgressBar)
				((UltraProgressBar)this.Control).Text = "[Formatted]"; 

		}
	}
	#endregion
}
