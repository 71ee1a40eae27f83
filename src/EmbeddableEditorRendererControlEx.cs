namespace Infragistics.Win
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	#endregion // Using directives

	#region EmbeddableEditorRendererControlEx

	/// <summary>
	/// An <see cref="EmbeddableEditorRendererControl"/> that is transparent to the mouse: the window beneath it
	/// (for a tool tip, the tool tip's form) receives the mouse messages over it.
	/// </summary>
	/// <remarks>
	/// <p class="body">The control answers the hit test of the window manager with "transparent", which requires
	/// overriding the window procedure; <see cref="ToolTip"/> creates it where the code is allowed to do so and
	/// the plain <see cref="EmbeddableEditorRendererControl"/> otherwise.</p>
	/// </remarks>
	[ ToolboxItem( false ) ]
	public class EmbeddableEditorRendererControlEx : EmbeddableEditorRendererControl
	{
		#region Constants

		private const int WM_NCHITTEST = 0x0084;
		/// <summary>
		/// This hit-test result tells the system to send the mouse message to the window beneath,
		/// in the same thread.
		/// </summary>
		private const int HTTRANSPARENT = -1;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorRendererControlEx"/> class.
		/// </summary>
		public EmbeddableEditorRendererControlEx()
		{
		}

		#endregion // Constructor

		#region WndProc

		/// <summary>
		/// Answers the hit test with "transparent" so that the mouse messages go to the window beneath the control.
		/// </summary>
		/// <param name="m">The message.</param>
		protected override void WndProc( ref Message m )
		{
			if ( WM_NCHITTEST == m.Msg )
			{
				// Base is skipped so the base window procedure cannot replace this answer. Every
				// other message goes to base.
				m.Result = new IntPtr( HTTRANSPARENT );
				return;
			}

			base.WndProc( ref m );
		}

		#endregion // WndProc
	}

	#endregion // EmbeddableEditorRendererControlEx
}
