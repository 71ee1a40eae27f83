using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using Infragistics.Shared;


namespace Infragistics.Win
{
	/// <summary>
	/// UI Type editor for the IValueList interface
	/// </summary>
	[ComVisible(false)]	
	public class ValueListEditor : UITypeEditor 
	{
		/// <summary>
		/// Kept in a field so OnListClick can close the drop-down. It is replaced on each
		/// EditValue.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;

		/// <summary>
		/// Returns the dropdown edit style for this editor
		/// </summary>
		/// <param name="context">The context in which the editor is being used</param>
		/// <returns>Returns the IValueList editing value type</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.DropDown;
		}


		/// <summary>
		/// Brings up a Dropdown for editing the IValueList
		/// </summary>
		/// <param name="context">The context in which the editor is being used</param>
		/// <param name="provider">A service provide that provides the service context</param>
		/// <param name="value">The value that we are going to edit</param>
		/// <returns>Returns the edited value</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			if ( context != null &&
				context.Instance != null && 
				provider != null ) 
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if ( this.edSvc != null ) 
				{	
					IValueListOwner vlOwner = context.Instance as IValueListOwner;

					IValueListsCollectionProvider vlsProvider = context.Instance as IValueListsCollectionProvider;

					// The value is returned unchanged unless the instance is an owner or provider
					// with both a Control and ValueLists. An owner is preferred.
					if ( ( vlOwner == null || vlOwner.Control == null ||
						vlOwner.ValueLists == null ) && 
						( vlsProvider == null || vlsProvider.Control == null ||
						vlsProvider.ValueLists == null ) )
						return value;

					// get the current valuelist in string format so we can match it when we present the dropdown.
					// do this only if the value is of type IValueList
					string currentValueListKey;
					// Uses the same converter as ValueListData, so FindDefaultItem can match by
					// text.
					if (value != null && value is IValueList )					
						currentValueListKey = TypeDescriptor.GetConverter( typeof(IValueList) ).ConvertTo( value, typeof(String) ) as string;					
					else					
						currentValueListKey = String.Empty;			

					DropDownListBox lb = null;

					if ( vlOwner != null && vlOwner.Control != null &&
						vlOwner.ValueLists != null ) 
					{
						lb = CreateListBox( vlOwner.Control, vlOwner.ValueLists, currentValueListKey );
					}
					else
					{
						lb = CreateListBox( vlsProvider.Control, vlsProvider.ValueLists, currentValueListKey );
					}

					// Only shrinks to the preferred height, never grows.
					if ( lb.PreferredHeight < lb.Height )
						lb.Height = lb.PreferredHeight;

					edSvc.DropDownControl( lb );					

					// Only a clicked item changes the value. The null entry's Value is null, so
					// picking it clears the property.
					if ( lb.SelectedItem != null && lb.WasItemClicked ) 
					{
						ValueListData cbi = lb.SelectedItem as ValueListData;

						if ( cbi != null )
							value = cbi.Value;						
					}
				}
			}

			return value;
		}


		/// <summary>
		/// Create the list box
		/// </summary>
		private DropDownListBox CreateListBox(System.Windows.Forms.Control ctrl, ValueListsCollection valueLists, string valueListKey) 
		{
			DropDownListBox lb = null;

			object[] listOfItems = GetValueListItems( ctrl, valueLists );
			object defaultItem = this.FindDefaultItem( listOfItems, valueListKey );

			lb = new DropDownListBox( listOfItems, defaultItem );			
			lb.Click += new EventHandler( this.OnListClick );
			
			return lb;
		}


		/// <summary>
		/// Finds the ValueListData item represnting the specified list of keys
		/// </summary>
		/// <param name="items">An array of ValueListData items to search</param>
		/// <param name="valueListKey">The value list keys to match and find the default item for</param>
		private object FindDefaultItem(object[] items, string valueListKey) 
		{
			// An empty key selects nothing. The first item whose text matches wins when names
			// repeat.
			if ( items == null || items.Length == 0 ||
				valueListKey == null || valueListKey.Length == 0 )
				return null;

			foreach ( object item in items ) 
			{
				if ( valueListKey.Equals(item.ToString()) )
					return item;
			}

			return null;
		}


		/// <summary>
		/// Takes a list of value lists and places them into an array of ValueListData objects
		/// </summary>
		private object[] GetValueListItems(System.Windows.Forms.Control ctrl, ValueListsCollection valueLists) 
		{
			ArrayList items = new ArrayList( 6 );	

			ValueList vl;
			ValueListEnumerator vlEnum = valueLists.GetEnumerator();
			while ( vlEnum.MoveNext() ) 
			{
				vl = vlEnum.Current;

				items.Add( new ValueListData(vl) );
			}

			// Any failure while searching the form, such as the control having no form, is
			// swallowed. The list then holds only the collection's lists and the null entry.
			try 
			{
				Form form = ctrl.FindForm();
				this.CheckControlsCollection( items, form.Controls );
			} 
			catch ( Exception ) 
			{ }


			// Add a null value object
			items.Add( new ValueListData(null) );

			return items.ToArray( typeof(object) ) as object[];
		}


		/// <summary>
		/// Check the form recursively for any IValueLists
		/// </summary>
		private void CheckControlsCollection(ArrayList items, Control.ControlCollection controls) 
		{
			if ( controls == null )
				return;


			foreach ( Control c in controls ) 
			{
				// An IValueList control is added unless its ValueListBindable attribute is false,
				// and the first such attribute found decides. An added control's children are not
				// searched. Every other control is searched recursively.
				bool add = c is IValueList;

				if ( add ) 
				{
					// See if its Bindable Attribute is set to false, if so don't add it
					ValueList.ValueListBindableAttribute attr = null;
					object[] attrs = c.GetType().GetCustomAttributes( true );

					if ( attrs != null ) 
					{
						for ( int cctr = 0; cctr < attrs.Length; cctr++ ) 
						{
							attr = attrs[cctr] as ValueList.ValueListBindableAttribute;

							if ( attr != null ) 
							{
								add = attr.Bindable;
								break;
							}
						}
					}
				}

				if ( add ) 
				{
					items.Add( 
						new ValueListData( c as IValueList )
						);
				}
				else
				{
					this.CheckControlsCollection( items, c.Controls );
				}
			}
		}

		/// <summary>
		/// Closes the dropdown when an item in the list box is clicked
		/// </summary>
		private void OnListClick(object sender, EventArgs e) 
		{
			if ( this.edSvc != null )
				this.edSvc.CloseDropDown();
		}

		
		/// <summary>
		/// Local class used for the object that is inserted into the combo box
		/// </summary>
		private class ValueListData 
		{
			private IValueList valueList;
			private string	displayString;

			/// <summary>
			/// Initializes a new ValueListData
			/// </summary>
			/// <param name="valueList">The value list that is being stored in this object</param>
			public ValueListData(IValueList valueList) 
			{
				this.valueList = valueList;

				if ( valueList == null ) 
				{
					// Same resource text the converter gives for null, so the null entry matches
					// an empty value.
					this.displayString = SR.GetString("ValueListNull");
					return;
				}

				this.displayString = TypeDescriptor.GetConverter( typeof(IValueList) ).ConvertTo((object)valueList, typeof(string)) as string;				
			}

			/// <summary>
			/// Returns the IValueList for this object
			/// </summary>
			public IValueList Value { get { return this.valueList; } }
			
			/// <summary>
			/// Overriden ToString function to return the display string
			/// </summary>
			public override string ToString() 
			{
				return this.displayString;
			}
		}

	}
}
