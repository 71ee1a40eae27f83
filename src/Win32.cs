using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Win32 constants grouped by kind.
	/// </summary>
	internal sealed class Win32
	{
		#region Constructor

		private Win32( )
		{
		}

		#endregion // Constructor

		#region WM

		/// <summary>
		/// Window message identifiers (WM_*), without their WM_ prefix.
		/// </summary>
		internal sealed class WM
		{
			private WM( )
			{
			}

			internal const int KEYDOWN			= 0x0100;
			internal const int KEYUP			= 0x0101;
			internal const int CHAR				= 0x0102;
		}

		#endregion // WM
	}
}
