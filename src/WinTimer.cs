using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win 
{
	/// <summary>
	/// This implementation of timer squelches exceptions that occur when
	/// WM_TIMER command is encountered outside of the message pump.
	/// This prevents erratic exceptions such as:
	/// 'Exception evaluating property' and 'base Handle is not valid'
	/// </summary>
	internal sealed class WinTimer : Timer
	{
		#region Constructors

		internal WinTimer(IContainer container)
			: base(container)
		{
		}

		internal WinTimer()
		{
		}

		#endregion Constructors

		#region Properties

		public override bool Enabled 
		{
			get { return base.Enabled; }
			set
			{
				// Any exception from enabling or disabling is swallowed. The new state may then
				// not take effect, and the getter still reports base.Enabled.
				try
				{
					base.Enabled = value;
				}
				catch
				{
					// This can happen if an enabled timer had gotten disposed
					// e.g. in the designer.
				}
			}
		}

		#endregion Properties
	}
}
