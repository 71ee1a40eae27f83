using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A collection editor for the EmbeddableEditorBase.ButtonsRight and ButtonsLeft collection
	/// </summary>
	public class EditorButtonsCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of the CollectionEditor class using the specified collection type.
		/// </summary>
		/// <param name="type">The type of the collection for this editor to edit.</param>
		public EditorButtonsCollectionEditor( Type type ) : base( type )
		{
		}

		/// <summary>
        /// Gets the data types that this collection editor can contain.
		/// </summary>
		/// <returns>An array of data types that this collection can contain.</returns>
		protected override Type[] CreateNewItemTypes()
		{
			// These are the only button types the designer's Add can create. CollectionEditor uses
			// the first type for a plain Add click and lists the rest in its drop down, so the
			// order of the entries matters.
			Type[] types = new Type[]
			{
				typeof( EditorButton ),
				typeof( Infragistics.Win.UltraWinEditors.DropDownEditorButton ),
				typeof( AutoRepeatEditorButton ),
				typeof( SpinEditorButton ),
				typeof( StateEditorButton )
			};

			return types;
		}
	}
}
