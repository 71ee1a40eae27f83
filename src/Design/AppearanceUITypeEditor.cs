/*
 * A design-time drop-down editor for an AppearanceBase property, offering the Appearance entries
 * in the collection of the edited value's Holder. EditValue stores the editor service in edSvc,
 * builds the list, and shows it with DropDownControl, which returns only once the drop-down
 * closes. A click on the list reaches OnListClick, which closes the drop-down through that same
 * stored service, so edSvc must be set before the list is shown. The picked entry replaces the
 * value only if an item was clicked; otherwise the original value is returned.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// Drop down editor for selecting an appearance from the appearances collection.
    /// </summary>
    [ ComVisible( false ) ]
	public class AppearanceUITypeEditor : UITypeEditor
	{
		#region Base Class Property/Method Overrides
        /// <summary>
        /// Overrides the GetEditStyle method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context)
		{
            return UITypeEditorEditStyle.DropDown;
		}
        /// <summary>
        /// Overrides the EditValue method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, 
			object value)
		{
			if ((context != null) && (context.Instance != null) && (provider != null))
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService));
				if ((this.edSvc != null) && (value != null) &&
					(value is AppearanceBase))
				{
                    // cast the value param as our type
                    AppearanceBase appearance                   = (AppearanceBase)value;
					// With no holder, no collection, or an empty collection there is nothing to
					// choose, so the value comes back unchanged and no drop-down appears.
					if ( null == appearance.Holder ||
						 null == appearance.Holder.Collection ||
						 appearance.Holder.Collection.Count == 0)
						return value;
				
					DropDownListBox listBox = this.CreateListBox(appearance);

					// Only shrinks the list to fit few entries; it never grows past its current
					// height.
					if (listBox.PreferredHeight < listBox.Height)
						listBox.Height  = listBox.PreferredHeight;

					this.edSvc.DropDownControl(listBox);

					// A selection is kept only after a click, not when the drop-down closed some
					// other way.
					if ( listBox.SelectedItem != null && listBox.WasItemClicked)
					{
						value			            = listBox.SelectedItem;
					}
				}
			}
			return value;
		}



		#endregion

		#region Helper Functions

		private DropDownListBox CreateListBox( AppearanceBase appearance )
		{
			DropDownListBox listBox			= null;

			// Construct the ListBox that will be used to select the style
			//
			object[] items					= this.GetAppearanceItems(appearance);
			listBox							= new DropDownListBox( items, appearance );
			listBox.Click					+= new EventHandler(this.OnListClick);

			return listBox;
		}

		private object[] GetAppearanceItems( AppearanceBase appearance )
		{
			// EditValue already returns early for a null holder, so this throw is reached only
			// through some other call path.
			if ( null == appearance || null == appearance.Holder )
				throw new ArgumentNullException( Shared.SR.GetString( "LE_ArgumentNullException_4" ) );

			AppearancesCollection appCollection	= appearance.Holder.Collection;

			// A null collection yields an empty array instead of an exception.
			if ( null == appCollection )
				return new object[0];

			ArrayList list						= new ArrayList( appCollection.Count );

			AppearanceEnumerator enumerator		= appCollection.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				Appearance obj					= enumerator.Current;

				list.Add( obj );
			}

			// Passing typeof(object) makes ToArray build an object[], so the cast holds.
			return (object[])list.ToArray( typeof( object ) );
		}
		#endregion

		#region Event Handlers

		private void OnListClick(object sender, EventArgs e)
		{
			if (edSvc != null)
				edSvc.CloseDropDown();
		}
		#endregion


		#region Private Members
		/// <summary>
		/// Set on each EditValue call and read by OnListClick.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		#endregion
	}

}
