using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// UITypeEditor for a multi-line string propertty.
	/// </summary>
	[ComVisible(false)]
	public class MultiLineTextEditor : UITypeEditor
	{
		/// <summary>
		/// This TextBox records whether Escape was pressed, so EditValue can keep the original
		/// value.
		/// </summary>
		private class MultilineTextBox : TextBox
		{
			bool cancelled = false;

			internal MultilineTextBox()
			{
				this.Multiline = true;
			}

			internal bool Cancelled
			{
				get { return this.cancelled; }
			}

			override protected bool ProcessDialogKey(Keys keyData)
			{
				// The flag is set but never cleared, which is why EditValue creates a new box for
				// every edit.
				if (keyData == Keys.Escape)
					this.cancelled = true;
				
				// The base class still handles Escape, so the drop-down closes normally.
				return base.ProcessDialogKey(keyData);
			}	
		}

		#region UITypeEditor Interface

		/// <summary>
		/// The editor style used by the EditValue method.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>Returns the editor style supported by this editor.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Edits the specifed value using the editor style provided by GetEditStyle.
		/// </summary>
		/// <param name="context">The context in which this method executes.</param>
		/// <param name="provider">The service provider</param>
		/// <param name="value">The value being edited.</param>
		/// <returns>The new edited valued.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a provider or an editor service no drop-down can be shown, so the value
			// comes back unchanged.
			if (provider == null)
				return value;

			IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			if (editorService == null)
				return value;

			MultilineTextBox tb = new MultilineTextBox();

			tb.BorderStyle = BorderStyle.None;
			tb.Size = new Size(150, 80);
			// A null value is shown as empty text; any other value is shown through ToString.
			tb.Text = value == null ? string.Empty : value.ToString();

			// DropDownControl blocks until the drop-down closes, so the checks below see the final
			// text.
			editorService.DropDownControl(tb);

			// Any close other than Escape commits the text. The result is then a string even when
			// the incoming value was some other type.
			if (!tb.Cancelled)
				value = tb.Text;

			tb.Dispose();

			return value;			
		}

		/// <summary>
		/// This editor does not provide additional painting support.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>False.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		/// <summary>
		/// Supports painting a representation of the value of a property using PaintValueEventArgs.  This override will only be called if GetPaintValueSupported is overridden and returns true.
		/// </summary>
		/// <param name="e"></param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			String text = e.Value == null ? String.Empty : e.Value.ToString();

			// determine if we are going to draw the image with 1 or more lines in it
			//	based on the value of the text. If there is a newline/enter/carriage return
			//	and linefeed pair then we will use the 2 line image
			bool useMultiLineImage = text.IndexOf(Environment.NewLine) > -1;

			// Get our stream for the bitmap from the resources
			Type type = typeof(UltraControlBase);
			Assembly myAssembly = type.Module.Assembly;
			// These names must match resources embedded in the assembly that holds
			// UltraControlBase.
			String stream = useMultiLineImage ?
						   "Infragistics.Win.Design.MultiLineText.bmp" :
						   "Infragistics.Win.Design.SingleLineText.bmp";			
			
			Stream myStream = myAssembly.GetManifestResourceStream(stream);

			Image myImage = Image.FromStream(myStream) as Bitmap;

			if (myImage != null)
			{
				ImageAttributes imageAttributes = new ImageAttributes();

				ColorMap whiteColormap = new ColorMap();
				ColorMap blackColormap = new ColorMap();
				
				// White and black are remapped to the window background and text colors, so the
				// glyph follows the system color scheme.
				whiteColormap.OldColor = Color.White;
				whiteColormap.NewColor = SystemColors.Window;

				blackColormap.OldColor = Color.Black;
				blackColormap.NewColor = SystemColors.WindowText;

				imageAttributes.SetRemapTable( new ColorMap[] { whiteColormap, blackColormap } );
					
				// The whole bitmap is scaled into e.Bounds.
				e.Graphics.DrawImage( myImage, e.Bounds, 0, 0, myImage.Width, myImage.Height, GraphicsUnit.Pixel, imageAttributes );
				// Dispose of bitmap
				myImage.Dispose();
			}
			
			// Close stream
			if (null != myStream)
				myStream.Close();
		}			
		#endregion UITypeEditor Interface
	}
}
