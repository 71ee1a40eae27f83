using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region UltraScrollableControlDesigner Class

	/// <summary>
	/// <para>A combination of <see cref="UltraControlDesigner"/> and <see cref="ScrollableControlDesigner"/> designer class. This class <b>SHOULD NOT</b> be used by WebControls and is provided only to assist in Windows Designer Development. This class assists in providing basic implementation for an UltraScrollableControlDesigner</para>
	/// </summary>

	[

	ComVisible(false)
	]
	public class UltraScrollableControlDesigner : System.Windows.Forms.Design.ScrollableControlDesigner
	{
		/// <summary>
		/// Set once the custom verbs are in the collection, so later reads of Verbs do not add them
		/// a second time.
		/// </summary>
		private bool customVerbsAdded = false;

		#region IDisposable Overriden Members
		
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
		
			base.Dispose (disposing);
		}

		#endregion

		#region Base Class Overriden Method

		/// <summary>
		/// Initialize the designer for the control
		/// </summary>
		/// <param name="component">Component to initialize with</param>
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
		}

		/// <summary>
		/// Gets a collection of designer verbs to display in the context menu.
		/// </summary>
		public override System.ComponentModel.Design.DesignerVerbCollection Verbs 
		{
			get									
			{
				DesignerVerbCollection verbs = base.Verbs;
				// When the base returns no collection nothing is added and the flag stays false,
				// so a later read tries again.
				if ( false == this.customVerbsAdded && verbs != null)
				{
					// The About verb is offered only for licensed components; the property page
					// verb is always added.
					if (this.TargetControl is IUltraLicensedComponent)
						verbs.Add(new DesignerVerb(SR.GetString("UltraControlDesignerVerbAbout"), new EventHandler(ShowAboutBox)));
					
					verbs.Add(new DesignerVerb(SR.GetString("UltraControlDesignerVerbCustomPropertyPage"), new EventHandler(this.ShowCustomPropertiesDialog) ) );

					this.customVerbsAdded = true;
				}

				return verbs;

			}
		}
		#endregion // Base Class Overriden Method

		#region Methods

		/// <summary>
		/// Returns the <b>Control</b> on which the <b>UltraControlDesigner</b> is operating on. This property is provided so that classes deriving from <b>UltraControlDesigner</b> can override and return the appropriate control.</summary>
		///
		/// <value>
		/// Returns the designer target <b>Control</b></value>
		public virtual Control TargetControl
		{
			get
			{
				// Defaults to the designed control; derived designers override this to point the
				// verbs at another control.
				return this.Control;
			}
		}


		private void ShowAboutBox(object sender, System.EventArgs e)
		{
			// Checked again at click time because TargetControl is virtual and may return a
			// different control by then.
			if (this.TargetControl is IUltraLicensedComponent)
			{
				AboutDialog dlg = new AboutDialog( this.TargetControl as IUltraLicensedComponent );
				dlg.ShowDialog();
				// A form shown modally is not disposed when it closes, so it is released here.
				dlg.Dispose();
			}
		}

		private void ShowCustomPropertiesDialog(object sender, EventArgs e)
		{

			// Without a designed control the property page is not shown.
			if (this.Control == null)
				return;

			UltraPropertyPageDialog dialog = 
				new UltraPropertyPageDialog(this.TargetControl);

			// Get the UIService
			IUIService uiService = 
				this.GetService(typeof(IUIService)) as IUIService;

			// Show modal dialog
			if (uiService != null)
				uiService.ShowDialog(dialog);
			else
				dialog.ShowDialog();
		}


		#endregion // Methods
	}
	#endregion // UltraScrollableControlDesigner Class
}
