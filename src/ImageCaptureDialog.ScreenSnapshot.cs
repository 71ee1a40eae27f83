using System;
using System.Drawing;
using Infragistics.Shared;


namespace Infragistics.Win {
	public partial class ImageCaptureDialog {

		#region Nested Classes

		internal partial class ScreenSnapshot {

			#region Constructors

			/// <summary>
			/// Creates new instance that captures images of the default size, 16 by 16
			/// (the image size the dialog's preview starts with).
			/// </summary>
			public ScreenSnapshot() {
				// Set in the constructor so every new snapshot starts from the same square size.
				this.imageSize = new Size( 16, 16 );
			}

			#endregion // Constructors
		}

		#endregion Nested Classes
	}
}
