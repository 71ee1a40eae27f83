using System;

using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Element used to draw a member spin button UIElement.
	/// </summary>
	public class EditorButtonSpinButtonUIElement : SpinButtonUIElement
	{
		/// <summary>
		/// Null until Button is assigned. While it is null, CanSpin reports false and clicks are
		/// ignored.
		/// </summary>
		private SpinEditorButton	spinEditorButton	= null;

		/// <summary>
		/// Initializes an instance of the EditorButtonSpinButtonUIElement class.
		/// </summary>
		/// <param name="orientation">Initial element orientation</param>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="autoRepeatDelay">The delay between auto-repeat events in milliseconds</param>
		/// <param name="initialDelay">The wait before starting auto-repeat events in milliseconds</param>
		/// <param name="spinButtons">Specifies which spin buttons are to be created.</param>
		public EditorButtonSpinButtonUIElement(	Orientation orientation, 
			UIElement parent,
			int autoRepeatDelay,
			int initialDelay,
			SpinButtonTypes spinButtons )
			: base( orientation, parent, autoRepeatDelay, initialDelay, spinButtons )
		{
		}

		/// <summary>
		/// The SpinEditorButton to which this UIElement is associated.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Note: </b> Once an <see cref="SpinEditorButton"/> is associated with an <b>EditorButtonSpinButtonUIElement</b>, 
		/// all of the property settings are resolved and applied to the UI representation of the <b>SpinEditorButton</b>.
		/// </para>
		/// </remarks>
		public SpinEditorButton Button
		{
			get { return this.spinEditorButton; }
			set
			{
				// Moves the property-change subscription from the old button to the new one, so
				// only the current button can dirty this element.
				if (value == this.spinEditorButton)
					return;

				if (this.spinEditorButton != null)
					this.spinEditorButton.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);

				this.spinEditorButton = value;
				// PrimaryContext always follows the button, including when it is set to null.
				this.PrimaryContext = this.spinEditorButton;

				if (this.spinEditorButton != null)
					this.spinEditorButton.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
			}
		}

		internal SpinEditorButton ButtonResolved
		{
			get { return this.spinEditorButton; }
		}

		private EmbeddableUIElementBase HighestEditorElement
		{
			get
			{
				// When the nearest embeddable ancestor is the editor's own element type, that
				// ancestor is used; otherwise the walk climbs to the outermost embeddable
				// ancestor.
				EmbeddableUIElementBase embeddableElement = 
					this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				// If the nearest embeddable element is the editor's own element, use it.
				//
				if ( null != embeddableElement && null != embeddableElement.Editor &&
					embeddableElement.Editor.GetEmbeddableElementType( ) == embeddableElement.GetType( ) )
					return embeddableElement;

				while ( embeddableElement != null &&
					embeddableElement.Parent != null )
				{
					EmbeddableUIElementBase parentEmbeddableElement = 
						embeddableElement.Parent.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

					// The walk stops at the top. The result is null when there is no embeddable
					// ancestor at all.
					if ( null == parentEmbeddableElement )
						break;

					embeddableElement = parentEmbeddableElement;
				}

				return embeddableElement;
			}
		}

		/// <summary>
		/// Style for the Spin Button.
		/// </summary>
		protected internal override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// Precedence is: a non-standard display style forces Flat, then the button's own
				// non-Default style, then the owner's style if it supplies one, then the base
				// Button style.
				EmbeddableUIElementBase embeddableElem = this.HighestEditorElement;

				if ( null != embeddableElem )
				{
					EmbeddableElementDisplayStyle displayStyle = embeddableElem.Owner.GetDisplayStyle( embeddableElem.OwnerContext );

					if ( displayStyle != EmbeddableElementDisplayStyle.Standard )
						return UIElementButtonStyle.Flat;
				}

				if ( null != this.ButtonResolved && this.ButtonResolved.ButtonStyle != UIElementButtonStyle.Default )
				{
					return this.ButtonResolved.ButtonStyle;
				}

				if ( null != embeddableElem )
				{
					UIElementButtonStyle ubs = UIElementButtonStyle.Button3D;

					// The out value is used only when GetButtonStyle returns true.
					if ( embeddableElem.Owner.GetButtonStyle( embeddableElem.OwnerContext, out ubs ) )
						return ubs;
				}

				return base.ButtonStyle;
			}
		}

		/// <summary>
		/// The OnSpinEditorButtonPropChanged method.
		/// </summary>
		/// <param name="propChangeInfo">PropChangeInfo for the control properties.</param>
		protected virtual void OnButtonPropChanged( PropChangeInfo propChangeInfo )
		{
			// Invalidate the ChildElementsCollection to get the childelements updated.
			//
			if ( !this.childElementsCollectionDirty )
			{
				// The flag makes repeated property changes dirty the parent only once until the
				// children are rebuilt.
				this.childElementsCollectionDirty = true;

				if ( null != this.Parent )
					this.Parent.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// Handles what happens when a spin button is clicked.
		/// </summary>
		/// <param name="direction">The direction of the SpinButton. Up, Down, Left, Right.</param>
		/// <param name="buttonType">The button type, or spinning mode. Next/Previous Item, Next/Prev page, Min/Max.  Default is to spin next/previous items.</param>
		protected override void SpinButtonClick( ScrollButton direction, SpinButtonTypes buttonType )
		{
			// This behavior only exists for older style EditorButtons.  If the Button is null, we don't
			// need to do anything.
			//
			if ( null == this.Button )
				return;

			// A click outside edit mode throws rather than being ignored, so callers must enter
			// edit mode first.
			if ( !this.Button.Editor.IsInEditMode )
				throw new System.NotSupportedException( "The editor must be in edit mode." );

			SpinButtonItem spinMode;

			// Left and Down mean backward (previous or first); Up and Right mean forward (next or
			// last).
			switch ( buttonType )
			{
				case SpinButtonTypes.FirstOrLast:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						spinMode = SpinButtonItem.First;
					else
						spinMode = SpinButtonItem.Last;

					break;
				case SpinButtonTypes.NextOrPreviousItem:
				// The combined item and first/last value, and any unlisted value, are treated as
				// item spins.
				case SpinButtonTypes.NextOrPreviousItem | SpinButtonTypes.FirstOrLast:
				default:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						spinMode = SpinButtonItem.PreviousItem;
					else
						spinMode = SpinButtonItem.NextItem;

					break;
				case SpinButtonTypes.NextOrPreviousPage:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						spinMode = SpinButtonItem.PreviousPage;
					else
						spinMode = SpinButtonItem.NextPage;

					break;
			}

			EmbeddableUIElementBase embeddableElem = this.HighestEditorElement;

			// Owner and context are null when there is no embeddable ancestor.
			SpinButtonClickEventArgs sbea = new SpinButtonClickEventArgs(
				this.Button, null == embeddableElem ? null : embeddableElem.Owner,
				null == embeddableElem ? null : embeddableElem.OwnerContext, spinMode );

			this.Button.OnSpinButtonClick( sbea );
		}

		/// <summary>
		/// Determines if the control can spin.
		/// </summary>
		/// <param name="direction">The direction of the SpinButton. Up, Down, Left, Right.</param>
		/// <param name="buttonType">The type of Spinner next/previous item or page.</param>
		/// <returns>Whether a record can spin specified direction.</returns>
		protected override bool CanSpin( ScrollButton direction, Infragistics.Win.SpinButtonTypes buttonType )
		{
			// No button means no spinning. This also applies while the base constructor runs, so
			// the buttons start disabled until layout.
			if ( null == this.ButtonResolved )
				return false;

			// Uses the same direction and type mapping as SpinButtonClick, so enablement matches
			// the action a click would take.
			switch ( buttonType )
			{
				case SpinButtonTypes.FirstOrLast:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						return this.ButtonResolved.CanSpinFirst;
					else
						return this.ButtonResolved.CanSpinLast;
				case SpinButtonTypes.NextOrPreviousItem:
				case SpinButtonTypes.NextOrPreviousItem | SpinButtonTypes.FirstOrLast:
				default:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						return this.ButtonResolved.CanSpinPreviousItem;
					else
						return this.ButtonResolved.CanSpinNextItem;
				case SpinButtonTypes.NextOrPreviousPage:
					if ( direction == ScrollButton.Left || direction == ScrollButton.Down )
						return this.ButtonResolved.CanSpinPreviousPage;
					else
						return this.ButtonResolved.CanSpinNextPage;
			}
		}

		/// <summary>
		/// Creates spin scroll button. Meant to be overridden for derived spin buttons. This method should not be called.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Note:</b> This method is commonly overridden for custom derived spin buttons.
		/// </para>
		/// </remarks>
		/// <param name="direction">Direction of spin button.</param>
		/// <param name="autoRepeatDelay">Auto repeat delay.</param>
		/// <param name="initialDelay">Initial Delay.</param>
		/// <param name="buttonType">Spin button type.</param>
		/// <returns>Returns a SpinScrollButtonUIElement.</returns>
		protected override SpinScrollButtonUIElement CreateSpinScrollButton( 
			ScrollButton direction, int autoRepeatDelay, 
			int initialDelay, SpinButtonTypes buttonType )
		{
			// Buttons created here are EditorButtonSpinScrollButtonUIElement; the base layout and
			// click wiring apply to them unchanged.
			return new EditorButtonSpinScrollButtonUIElement( this, 
				direction, autoRepeatDelay, initialDelay, buttonType );
		}

		/// <summary>
		/// UIElement.PositionChildElements Override
		/// </summary>
		protected override void PositionChildElements()
		{
			// Base positions the spin buttons.
			//
			base.PositionChildElements( );
		}

	}
}
