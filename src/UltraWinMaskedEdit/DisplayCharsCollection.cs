using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// This is a collection of display chars in a section in a mask.
	/// </summary>
	public class DisplayCharsCollection : Infragistics.Shared.SubObjectsCollectionBase
	{
		/// <summary>
		/// Stays null with the parameterless constructor; char changes are then not forwarded.
		/// </summary>
		private SectionBase section = null;
		
		internal DisplayCharsCollection() {}

		internal DisplayCharsCollection( SectionBase section ) 
		{ 
            this.section = section;		
		}

		/// <summary>
		/// The initial length of the list.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Determines whether the collection is readonly.
		/// </summary>
		/// <remarks>
		/// <p class="body">Since this collection is supposed to be created in design time,
		/// it does not produce any design experience at runtime, and is hence,
		/// readonly. Call the protected InternalXXX methods to modify the collection contents.</p>
		/// </remarks>
		public override bool IsReadOnly
		{
			get
			{
				// Always read-only to public callers; only the internal Add and Clear change the
				// contents.
				return true;
			}
		}

		/// <summary>
		/// Adds a new DisplayChar object to the collection.
		/// </summary>
		internal void Add( DisplayCharBase displayChar )
		{
			base.InternalAdd( displayChar );
			// Each char added is hooked so its changes reach OnSubObjectPropChanged; Clear unhooks
			// the same handler.
			displayChar.SubObjectPropChanged += new PropChangeEventHandler( SubObjectPropChangeHandler );
		}

		/// <summary>
		/// Gets the referenced <see cref="DisplayChar"/> object in the collection.
		/// </summary>
		public DisplayCharBase this[ int index ]
		{
			get
			{
				return (DisplayCharBase)this.GetItem( index );
			}
		}

		/// <summary>
		/// A notification that a sub object has changed. This is called after the notifications have been propagated up the hierarchical chain. 
		/// </summary>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo info )
		{
			if (  info.Source is DisplayCharBase && this.section != null )
				this.section.DisplayChars.NotifyPropChange( PropertyIds.DisplayChar );
		}

		internal void Clear()
		{
			// Handlers are removed before the items are dropped, so removed chars stop raising
			// into this collection.
			for ( int i = 0; i < this.Count; i++ )
				this[ i ].SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.InternalClear();
		}

		/// <summary>
		/// Called to dispose off the object. Override this to do your own housekeeping. 
		/// </summary>
		protected override void OnDispose()
		{
			this.Clear();	
			base.OnDispose();
		}

		/// <summary>
		/// Creates a deep copy of the collection.
		/// </summary>
		/// <param name="section">The section for the cloned copy.</param>
		internal DisplayCharsCollection InternalClone( SectionBase section )
		{
			DisplayCharsCollection col = new DisplayCharsCollection( section );
			for ( int i = 0; i < this.Count; i++ )
				col.Add( (DisplayCharBase)this[ i ].InternalClone( section ) );
			return col;
		}

		/// <summary>
		/// Copies the elements of the DisplayCharBase collection to a DisplayCharBase array.
		/// </summary>
		/// <param name="array">A DisplayCharBase array to receive the copied items.</param>
		/// <param name="arrayIndex">The zero based index of the item in the collection which should be copied first.</param>
		public void CopyTo(DisplayCharBase[] array, int arrayIndex )
		{
			base.CopyTo( array, arrayIndex );
		}
	}
}
