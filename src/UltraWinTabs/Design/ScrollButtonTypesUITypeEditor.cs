namespace Infragistics.Win.UltraWinTabs.Design 
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	using Infragistics.Win.UltraWinTabs;
    using Infragistics.Shared;

    /// <summary>
    /// A UITypeEditor for ScrollButtonTypes.
    /// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ScrollButtonTypesUITypeEditor : UITypeEditor 
	{
		/// <summary>
		/// These fields keep state from the most recent EditValue call; OnEditorFormClosing needs
		/// edSvc to close the drop-down.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		private ITypeDescriptorContext context = null;

		#region EditValue

		/// <summary>
		/// Returns the value to be assigned to the property represented by the context.
		/// </summary>
		/// <param name="context">The context holding the information.</param>
		/// <param name="provider">Provides services needed.</param>
		/// <param name="value">The current value.</param>
		/// <returns>The value to be assigned to the property.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			// Without a context instance or a provider, the value is returned unchanged.
			if ( null != context && null != context.Instance && null != provider )
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService ) );
				
				// If the host offers no editor service, no drop-down is shown and the value is
				// returned unchanged.
				if ( null != this.edSvc ) 
				{
					this.context = context;

					ScrollButtonTypesUITypeEditorForm form = new ScrollButtonTypesUITypeEditorForm( (ScrollButtonTypes)value );
					// A top-level form cannot be hosted as a child control, so it must be
					// non-top-level before it goes into the drop-down.
					form.TopLevel = false;
					// The form's buttons call Close; this handler turns that into closing the
					// drop-down.
					form.Closing += new System.ComponentModel.CancelEventHandler( this.OnEditorFormClosing );
					// This call returns only after the drop-down is closed, so the form's result
					// is read afterwards.
					this.edSvc.DropDownControl( form );

					// Read before Dispose. If the user cancelled, this is the original value.
					value = form.ScrollButtonTypes;
					form.Dispose( );
				}
			}

			return value;
			
		} // EditValue(...)

		#endregion // EditValue

		#region GetEditStyle

		/// <summary>
		/// Returns the editor style.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>UITypeEditorEditStyle.DropDown.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.DropDown;
		}

		#endregion // GetEditStyle

		#region OnEditorFormClosing

		/// <summary>
		/// Will close the editor drop down.
		/// </summary>
		/// <param name="sender">The object that send the event.</param>
		/// <param name="e">Event arguments associated withthe event.</param>
		private void OnEditorFormClosing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			if ( null != this.edSvc )
			{
				this.edSvc.CloseDropDown( );
			}
		}

		#endregion // OnEditorFormClosing
	}
}
