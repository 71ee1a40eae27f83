using System;

namespace Infragistics.Win
{
	//	The constructors of EditorWithText; the rest of the class is in EditorWithText.cs.
	//
	public partial class EditorWithText
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithText"/> class.
		/// </summary>
		public EditorWithText() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithText"/> class with the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The owner used by the editor when it has not been initialized from an <see cref="EmbeddableUIElementBase"/>.</param>
		public EditorWithText( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		#endregion Constructors
	}
}
