using System;
using System.Collections;

using Infragistics.Shared;


namespace Infragistics.Win
{
	/// <summary>
	/// A collection of <see cref="UIElement"/> type objects
	/// </summary>
	public class UIElementsCollection : System.Collections.ArrayList
	{
		/// <summary>
		/// Capacity is only a starting size; the list grows as elements are added.
		/// </summary>
		public UIElementsCollection( int initialCapacity ) 
			: base( initialCapacity )
		{            
		}

		/// <summary>
		/// Adds a UIElement type to the collection
		/// </summary>
		/// <param name="element">An object that derives from UIElement</param>
		/// <returns>The zero based index at which the new object is located within the collection</returns>
		public int Add( UIElement element )
		{
			return this.Add( (object)element );
		}

		/// <summary>
		/// Add the element to the end of the collection.
		/// </summary>
		/// <param name="value">An object that derives from UIElement</param>
		/// <returns>The zero based index at which the new object is located within the collection</returns>
		public override  int Add( object value )
		{ 
			// A null value reaches value.GetType() in the message and throws
			// NullReferenceException, not ArgumentException.
			UIElement element = value as UIElement;

			if ( element == null )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_133", value.GetType().Name ));

			// HasChildElementsCollection is tested first, so ChildElements is read only when a
			// collection exists. Only direct self-addition is rejected.
			if ( element.HasChildElementsCollection &&
				this == element.ChildElements )
			{
				// "Can't add element to it's own collection."
				throw new ArgumentException( SR.GetString("LE_ArgumentException_19") );
			}

			return base.Add( value );
		}
        
		/// <summary>
		/// Inserts a UIElement type to the collection
		/// </summary>
		/// <param name="index">The zero based index at which the item needs to be inserted</param>
		/// <param name="element">An object that derives from UIElement</param>
		public void Insert( int index, UIElement element )
		{
			this.Insert( index, (object)element );
		}

		/// <summary>
		/// Inserts a UIElement type to the collection
		/// </summary>
		/// <param name="index">The zero based index at which the item needs to be inserted</param>
		/// <param name="value">An object that derives from UIElement</param>
		public override void Insert( int index, object value )
		{ 
			// Only the type is checked here. The self-collection check in Add does not apply to
			// inserts.
			if ( !(value is UIElement) )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_20", value.GetType().Name ));

			base.Insert( index, value );
		}

		/// <summary>
		/// Copies the collections values to a <see cref="UIElements"/>[]
		/// </summary>
		public void CopyTo( UIElement[] elementArray, int arrayIndex )
		{
			base.CopyTo( elementArray, arrayIndex );
		}

		/// <summary>
		/// Removes the specified <see cref="UIElement"/> from the collection.
		/// </summary>
		public void Remove(UIElement element )
		{
			base.Remove( element );
		}

		/// <summary>
		/// Returns the zero based index of the specified <see cref="UIElement"/>
		/// </summary>
		/// <returns>The zero based index of the first occurrence of the specified <see cref="UIElement"/></returns>
		public int IndexOf ( UIElement element )
		{
			return base.IndexOf( element );
		}

		/// <summary>
		/// Indicates if the specified UIElement is contained in the collection
		/// </summary>
		/// <param name="element">The element to be located in the collection.</param>
		/// <returns>Returns true if the element is in the collection</returns>
		public bool Contains( UIElement element )
		{
			return base.Contains( element );
		}

		public UIElement this[ int index ]
		{
			get
			{
				return (UIElement)base[ index ];
			}
			set
			{
				// The UIElement parameter type is the only check, so null can be stored.
				base[ index] = value;
			} 
		}	
		
		/// <summary>
		/// Enables type safe enumeration of UIElements.
		/// </summary>
		public UIElementEnumerator GetEnumerator()
		{
			// Hides ArrayList.GetEnumerator, so foreach over this type yields UIElement without
			// casts.
			return new UIElementEnumerator( this );
		}
        
		/// <summary>
		/// Enables type safe enumeration of UIElements.
		/// </summary>
		public class UIElementEnumerator : System.Collections.IEnumerator
		{
			private UIElementsCollection elements;
			private int position = -1;
        
			internal UIElementEnumerator( UIElementsCollection elements )
			{
				this.elements = elements;
			}
			
			/// <summary>
			/// Enumerator implementation
			/// </summary>
			public bool MoveNext()
			{
				// Count is read on every call and no version is tracked. Adding or removing items
				// during enumeration is not detected.
				if ( position < ( elements.Count - 1 ) )
				{
					position++;
					return true;
				}
				else
					return false;
			}


			/// <summary>
			/// Enumerator implementation
			/// </summary>
			public void Reset()
			{
				position = -1;
			}

			/// <summary>
			/// Enumerator implementation
			/// </summary>
			public UIElement Current
			{
				get
				{
					// Before the first MoveNext, or after Reset, position is -1 and the indexer
					// throws ArgumentOutOfRangeException.
					return elements[ position ];
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return elements[ position ];
				}
			}
		}
	}
}
