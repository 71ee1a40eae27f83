using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// This class represents one key action mapping for ScrollBar elements.
	/// </summary>
	public class ScrollBarKeyActionMapping : KeyActionMappingBase
    {
		#region Constructor

		/// <summary>
		/// Creates a new key action mapping.
		/// </summary>
		public ScrollBarKeyActionMapping( Keys		keyCode,
										  ScrollBarAction	actionCode,
										  ScrollBarState		stateDisallowed,
										  ScrollBarState		stateRequired,
										  SpecialKeys	specialKeysDisallowed,
										  SpecialKeys	specialKeysRequired )
			: base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )		
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The action to take when a key is pressed.
		/// </summary>
		public ScrollBarAction ActionCode				
		{ 
			// The base stores the action untyped, so the value is cast back to ScrollBarAction
			// here.
			get { return (ScrollBarAction)base.ActionCode; } 
			set { base.ActionCode = value; }
		}

		/// <summary>
		/// The element state that must not be active for the action to take place.
		/// </summary>
		public ScrollBarState StateDisallowed			
		{ 
			get { return (ScrollBarState)base.StateDisallowed; } 
			// The constructor passes the state as long, but the setter narrows it to int. State
			// values must fit in an int.
			set { base.StateDisallowed = (int)value; }
		}

        /// <summary>
		/// The element state that must be active for the action to take place.
        /// </summary>
		public ScrollBarState StateRequired			    
		{ 
			get { return (ScrollBarState)base.StateRequired; } 
			// Narrowed to int in the same way as StateDisallowed.
			set { base.StateRequired = (int)value; }
		}
		#endregion
	}
}
