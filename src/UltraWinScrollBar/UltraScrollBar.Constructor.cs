using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	// The part of UltraScrollBar that creates the control and tells which of its own
	// properties are serialized.
	public partial class UltraScrollBar
	{
		#region Constructor

		/// <summary>
		/// Creates a scroll bar control. Its licence is validated as the control is created.
		/// </summary>
		public UltraScrollBar() : base()
		{
			try
			{
				// A FileNotFoundException during validation is swallowed so the control can still
				// be created, and license is then left unassigned.
				this.license = LicenseManager.Validate( typeof( UltraScrollBar ), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
				// Just eat it, the license will already be invalidated
			}

			// These styles repaint the whole control on resize and paint everything in WM_PAINT.
			// Selectable and TabStop let the control take focus by Tab.
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.ContainerControl, false );
			this.SetStyle( ControlStyles.Selectable, true );
			this.TabStop = true;

			// listen for the system's scroll bar sizes
			//
			this.InitUserPreferenceChanged();
		}

		#endregion // Constructor

		#region ShouldSerialize

		/// <summary>
		/// Returns true if AutoSize differs from its default.
		/// </summary>
		protected bool ShouldSerializeAutoSize()
		{
			// Only a non-default AutoSize is written by the designer.
			return this.autoSize != UltraScrollBar.autoSizeDefault;
		}

		/// <summary>
		/// Returns true if UseDefaultContextMenu differs from its default.
		/// </summary>
		protected bool ShouldSerializeUseDefaultContextMenu()
		{
			return this.useDefaultContextMenu != UltraScrollBar.useDefaultContextMenuDefault;
		}

		#endregion // ShouldSerialize
	}
}
