// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// Shows the name, assembly version and licence of a licensed component.
	/// </summary>
	public class AboutDialog : Form
	{
		/// <summary>
		/// Creates the dialog for the component.
		/// </summary>
		public AboutDialog( IUltraLicensedComponent component )
		{
			Type type = null != component ? component.GetType() : typeof( AboutDialog );
			UltraLicense license = null != component ? component.License : null;

			this.Text = "About " + type.Name;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 320, 120 );

			Label infoLabel = new Label();
			infoLabel.Dock = DockStyle.Fill;
			infoLabel.TextAlign = ContentAlignment.MiddleCenter;
			infoLabel.Text = string.Format( "{0}\n{1}\n{2}",
				type.FullName,
				type.Assembly.GetName().Version,
				null != license ? "Licensed: " + license.LicenseKey : "Not licensed" );

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Bottom;

			this.Controls.Add( infoLabel );
			this.Controls.Add( okButton );
			this.AcceptButton = okButton;
		}
	}

	/// <summary>
	/// The editor of a component's About property: opens the AboutDialog of the component.
	/// </summary>
	public class AboutDialogEditor : UITypeEditor
	{
		/// <summary>Modal: the editor opens a dialog.</summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>Opens the About dialog of the component being edited.</summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			IUltraLicensedComponent component = null != context ? context.Instance as IUltraLicensedComponent : null;

			if ( null != component )
			{
				using ( AboutDialog dialog = new AboutDialog( component ) )
				{
					dialog.ShowDialog();
				}
			}

			return value;
		}
	}
}
