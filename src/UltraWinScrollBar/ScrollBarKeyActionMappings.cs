using System;
using System.Windows.Forms;
using System.Collections;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Manages a collection of key mappings for a ScrollBar element.
	/// </summary>
	public class ScrollBarKeyActionMappings : KeyActionMappingsBase
	{
		#region Constructor
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ScrollBarKeyActionMappings() : base( Enum.GetValues( typeof( ScrollBarAction ) ).Length )
		{
		}

		#endregion // Constructor
		
		#region LoadDefaultMappings

		/// <summary>
		/// Loads the default key action mappings.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Every default disallows the ThumbDrag state and the Alt key, so these keys do
			// nothing while the thumb is dragged or Alt is held. Left and Up both decrement and
			// Right and Down both increment, whatever the orientation.
			ScrollBarKeyActionMapping[] defaults = new ScrollBarKeyActionMapping[] 
					{
						new ScrollBarKeyActionMapping( Keys.Left,   ScrollBarAction.SmallDecrement,  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.Right,  ScrollBarAction.SmallIncrement,  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.Up,     ScrollBarAction.SmallDecrement,  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.Down,   ScrollBarAction.SmallIncrement,  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.PageUp, ScrollBarAction.LargeDecrement,  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.PageDown, ScrollBarAction.LargeIncrement, ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.Home,	  ScrollBarAction.First,		  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
						new ScrollBarKeyActionMapping( Keys.End,	  ScrollBarAction.Last,			  ScrollBarState.ThumbDrag, 0, SpecialKeys.Alt , 0 ),
					};

			// Added in array order, so an earlier entry for the same key comes first in the
			// collection.
			foreach ( ScrollBarKeyActionMapping mapping in defaults )
				this.Add( mapping );
		}
		#endregion // LoadDefaultMappings

		#region Collection Accessors

		/// <summary>
		/// Gets the <see cref="ScrollBarKeyActionMapping"/> at the specified index.
		/// </summary>
        public new ScrollBarKeyActionMapping this[int index]
		{
			get 
            {
                // Loads the defaults first, so an index refers to the populated list even on first
                // access.
                this.VerifyMappingsAreLoaded();
                return (ScrollBarKeyActionMapping)this.GetItem(index); 
            }
			set 
            {
                this.VerifyMappingsAreLoaded();
                // Writes to List directly rather than going through Add, after the defaults are
                // loaded.
                this.List[index] = value; 
            }
		}

		/// <summary>
		/// Copies this instance of <see cref="ScrollBarKeyActionMapping"/> objects to an array of <see cref="ScrollBarKeyActionMapping"/> objects.
		/// </summary>
		/// <param name="array">Target array.</param>
		/// <param name="arrayIndex">Starting index at which to start copying.</param>
		public void CopyTo( ScrollBarKeyActionMapping[] array, int arrayIndex )
		{
			base.CopyTo( array, arrayIndex );
		}
		
		#endregion // Collection Accessors

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator of this collection.
		/// </summary>
		/// <returns>An enumerator of this collection.</returns>
		public ScrollBarKeyActionMappingEnumerator GetEnumerator()
		{
            // Loads the defaults before enumerating, so a fresh collection does not yield an empty
            // sequence.
            this.VerifyMappingsAreLoaded();
            return new ScrollBarKeyActionMappingEnumerator( this );
		}

		#region ScrollBarKeyActionMappingEnumerator class

		/// <summary>
		/// Enumerates over a collection of ScrollBar key action mappings
		/// </summary>
        public class ScrollBarKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new ScrollBarKeyActionMappingEnumerator instance.
			/// </summary>
			/// <param name="mappings">The collection to enumerate</param>
			public ScrollBarKeyActionMappingEnumerator( ScrollBarKeyActionMappings mappings ) : base( mappings )
			{
			}

			/// <summary>
			/// The current element.
			/// </summary>
			public ScrollBarKeyActionMapping Current 
			{
				// access the IEnumerator member explicitly to prevent recursion
				get { return (ScrollBarKeyActionMapping)((IEnumerator)this).Current; }
			}
		}
		#endregion // ScrollBarKeyActionMappingEnumerator class
			
		#endregion GetEnumerator

		#region Abstract method implementations

		/// <summary>
		/// Creates a sorted collection of action state mappings.
		/// </summary>
		/// <returns>An <see cref="ActionStateMappingsCollection"/> collection of sorted action state mappings.</returns>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
            // There is one entry per action used in the defaults, and each disallows ThumbDrag to
            // match the key mappings. An action added to the defaults needs a matching entry here.
            ActionStateMapping[] actionStates = new ActionStateMapping[] 
					{
                        new ActionStateMapping( ScrollBarAction.SmallDecrement ,  (long)ScrollBarState.ThumbDrag, 0 ),
                        new ActionStateMapping( ScrollBarAction.SmallIncrement ,  (long)ScrollBarState.ThumbDrag, 0 ),
                        new ActionStateMapping( ScrollBarAction.LargeDecrement ,  (long)ScrollBarState.ThumbDrag, 0 ),
                        new ActionStateMapping( ScrollBarAction.LargeIncrement ,  (long)ScrollBarState.ThumbDrag, 0 ),
                        new ActionStateMapping( ScrollBarAction.First ,		      (long)ScrollBarState.ThumbDrag, 0 ),
                        new ActionStateMapping( ScrollBarAction.Last ,			  (long)ScrollBarState.ThumbDrag, 0 ),
					};

			return new ActionStateMappingsCollection( actionStates );
		}
		#endregion Abstract method implementations
	}
}
