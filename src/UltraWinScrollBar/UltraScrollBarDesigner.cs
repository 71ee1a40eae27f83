using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region UltraScrollBarDesigner
	/// <summary>
	/// The control designer for the UltraScrollBar class. Provides extended design time support
	/// for the UltraScrollBar.
	/// </summary>
	public class UltraScrollBarDesigner : UltraControlDesigner
	{
		#region SelectionRules

		/// <summary>
		/// (Overrides <see cref="ControlDesigner.SelectionRules"/>)
		/// </summary>
		public override SelectionRules SelectionRules 
		{
			get
			{
				UltraScrollBar scrollBar = this.Control as UltraScrollBar;

				// With AutoSize on, the control sets its own thickness. Only sizing along the
				// bar's length is left in the designer: left and right for vertical, top and
				// bottom for horizontal.
				if ( scrollBar != null && scrollBar.AutoSize )
				{
					if ( scrollBar.Orientation == System.Windows.Forms.Orientation.Vertical )
					{
						return base.SelectionRules 
							& ~SelectionRules.LeftSizeable & ~SelectionRules.RightSizeable;
					}
					else
					{
						return base.SelectionRules 
							& ~SelectionRules.TopSizeable & ~SelectionRules.BottomSizeable;
					}							
				}
				else
					return base.SelectionRules;
			}
		}		
		#endregion //SelectionRules
	}
	#endregion // UltraScrollBarDesigner
}
