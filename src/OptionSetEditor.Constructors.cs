#region Using directives

using System;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win
{
	public partial class OptionSetEditor
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="OptionSetEditor"/>.
		/// </summary>
		public OptionSetEditor() : base()
		{
			// Both constructors go through InitializeMembers, so an editor starts with the same
			// defaults whichever constructor is used.
			this.InitializeMembers();
		}

		/// <summary>
		/// Initializes a new <see cref="OptionSetEditor"/> with a specific owner.
		/// </summary>
		/// <param name="defaultOwner">The owner of the editor</param>
		public OptionSetEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.InitializeMembers();
		}

		// Starts with the default spacing, origin and indentation (those that the
		// ShouldSerialize methods compare against) and no focused item.
		//
		private void InitializeMembers()
		{
			this.horizontalItemSpacing = defaultHorizontalItemSpacing;
			this.verticalItemSpacing = defaultVerticalItemSpacing;
			this.textIndentation = defaultTextIndentation;
			this.itemOrigin = Point.Empty;
			this.focusedIndex = -1;
			this.currentValue = null;
		}

		#endregion // Constructors
	}
}
