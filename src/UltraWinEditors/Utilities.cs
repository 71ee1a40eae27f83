#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	#region Utilities

	/// <summary>
	/// Helpers shared by the elements of the embeddable editors and their buttons: whether an editor
	/// element is drawn active, the borders of its buttons and the ink button.
	/// </summary>
	public sealed class Utilities
	{
		#region Constructor

		/// <summary>
		/// Only static members. The private constructor prevents instances.
		/// </summary>
		private Utilities()
		{
		}

		#endregion Constructor

		#region DrawAsActive

		/// <summary>
		/// Returns true if the specified editor element is drawn active in an Office display style: with its active borders and button look.
		/// </summary>
		/// <param name="element">The editor element, or null.</param>
		/// <returns>True if the element is drawn active.</returns>
		/// <remarks>
		/// <p class="body">The element is never drawn active in the <b>Standard</b> display style. In the other styles
		/// the owner's <see cref="EmbeddableEditorOwnerBase.DrawAsActive"/> decides if it is <b>True</b> or <b>False</b>; 
		/// otherwise the element is drawn active while it is in edit mode, or while the mouse is over it if the owner 
		/// enables hot tracking.</p>
		/// </remarks>
		public static bool DrawAsActive( EmbeddableUIElementBase element )
		{
			// Without an element, owner or editor, nothing is drawn active.
			if ( null == element || null == element.Owner || null == element.Editor )
				return false;

			EmbeddableEditorOwnerBase owner = element.Owner;
			object ownerContext = element.OwnerContext;

			// Standard is tested before the owner's setting, so an owner DrawAsActive of True has
			// no effect in Standard.
			if ( EmbeddableElementDisplayStyle.Standard == owner.GetDisplayStyle( ownerContext ) )
				return false;

			// An explicit True or False from the owner overrides edit mode and hot tracking. Only
			// Default falls through.
			DefaultableBoolean ownerSetting = owner.DrawAsActive( ownerContext );

			if ( DefaultableBoolean.True == ownerSetting )
				return true;

			if ( DefaultableBoolean.False == ownerSetting )
				return false;

			if ( element.IsInEditMode )
				return true;

			// Hot tracking needs both the owner enabling it and the mouse being over the element.
			return owner.IsHotTrackingEnabled( ownerContext ) && element.IsMouseOverElement;
		}

		#endregion DrawAsActive

		#region DrawButtonBorders

		/// <summary>
		/// Draws the borders of the button element being drawn (<see cref="UIElementDrawParams.Element"/>) as the display style of the specified editor element requires.
		/// </summary>
		/// <param name="drawParams">The draw parameters of the button element.</param>
		/// <param name="editorElement">The editor element the button belongs to, or null.</param>
		/// <param name="isButtonLeft">True if the button is on the left side of the editor, false if it is on the right side.</param>
		/// <remarks>
		/// <p class="body">In the <b>Standard</b> display style (or without an editor element) the button draws its borders
		/// as its button style and state require. In the Office styles the borders are only drawn while the editor
		/// element is drawn active (see <see cref="DrawAsActive"/>): in <b>Office2000</b> a raised border, or an inset
		/// one while the button is pressed; in <b>OfficeXP</b> and <b>Office2003</b> a solid line on the side of the button that faces the value.</p>
		/// </remarks>
		public static void DrawButtonBorders( ref UIElementDrawParams drawParams, EmbeddableUIElementBase editorElement, bool isButtonLeft )
		{
			UIElement element = drawParams.Element;

			if ( null == element )
				return;

			// Without an editor element or owner the style stays Standard, which falls to the
			// default branch.
			EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Standard;

			if ( null != editorElement && null != editorElement.Owner )
				displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

			ButtonUIElementBase buttonElement = element as ButtonUIElementBase;

			switch ( displayStyle )
			{
				case EmbeddableElementDisplayStyle.Office2000:
				{
					// In Office2000 an inactive editor draws no button borders at all.
					if ( ! Utilities.DrawAsActive( editorElement ) )
						return;

					// Pressed means either the mouse is down over the button or a state button is
					// held down. Each mask must be fully set, not just partly.
					bool pressed = null != buttonElement &&
						( ( buttonElement.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver ||
						( buttonElement.ButtonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown );

					drawParams.DrawBorders( pressed ? UIElementBorderStyle.Inset : UIElementBorderStyle.Raised, Border3DSide.All );
					break;
				}

				case EmbeddableElementDisplayStyle.OfficeXP:
				case EmbeddableElementDisplayStyle.Office2003:
				{
					if ( ! Utilities.DrawAsActive( editorElement ) )
						return;

					// Only the side facing the value is drawn: a button on the left draws its
					// right border, a button on the right its left border.
					drawParams.DrawBorders( UIElementBorderStyle.Solid, isButtonLeft ? Border3DSide.Right : Border3DSide.Left );
					break;
				}

				default:
				{
					// An element that is not a button gets plain borders.
					if ( null != buttonElement )
						drawParams.DrawButtonBorders( buttonElement.ButtonStyle, buttonElement.ButtonState, buttonElement.BorderSides, buttonElement.Rect, drawParams.InvalidRect );
					else
						drawParams.DrawBorders();
					break;
				}
			}
		}

		#endregion DrawButtonBorders

		#region ResolveShowInkButton

		/// <summary>
		/// Returns whether an editor shows the ink button, given its own <see cref="ShowInkButton"/> setting.
		/// </summary>
		/// <param name="showInkButton">The editor's setting. If it is <b>Default</b>, the owner's setting applies, and then the ink provider's.</param>
		/// <param name="inkProvider">The ink provider of the editor's control, or null: without one there is no ink button.</param>
		/// <param name="owner">The owner of the editor, or null.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>True if the ink button is shown: the resolved setting is <b>Always</b>, or it is <b>WhenInkAvailable</b> (or nothing specifies it) and ink recognition is available.</returns>
		public static bool ResolveShowInkButton( ShowInkButton showInkButton, IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// The editor's own setting comes first. With nothing specified anywhere, the button
			// shows when ink is available.
			return Utilities.ResolveShowInkButton( showInkButton, inkProvider, owner, ownerContext, true );
		}

		/// <summary>
		/// Returns whether an editor that has no <see cref="ShowInkButton"/> setting of its own shows the ink button: the owner's setting applies, and then the ink provider's.
		/// </summary>
		/// <param name="inkProvider">The ink provider of the editor's control, or null: without one there is no ink button.</param>
		/// <param name="owner">The owner of the editor, or null.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="showWhenInkAvailableByDefault">Determines the result when neither the owner nor the ink provider specify a setting: if true the button is shown when ink recognition is available, otherwise it is not shown.</param>
		/// <returns>True if the ink button is shown.</returns>
		public static bool ResolveShowInkButton( IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext, bool showWhenInkAvailableByDefault )
		{
			return Utilities.ResolveShowInkButton( ShowInkButton.Default, inkProvider, owner, ownerContext, showWhenInkAvailableByDefault );
		}

		private static bool ResolveShowInkButton( ShowInkButton showInkButton, IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext, bool showWhenInkAvailableByDefault )
		{
			// Without an ink provider there is never an ink button, even with Always.
			if ( null == inkProvider )
				return false;

			ShowInkButton resolved = showInkButton;

			// Order of resolution: the editor, then the owner, then the provider. Each Default
			// defers to the next.
			if ( ShowInkButton.Default == resolved && null != owner )
				resolved = owner.GetShowInkButton( ownerContext );

			if ( ShowInkButton.Default == resolved )
				resolved = inkProvider.ShowInkButton;

			switch ( resolved )
			{
				case ShowInkButton.Never:
					return false;

				case ShowInkButton.Always:
					return true;

				case ShowInkButton.WhenInkAvailable:
					return inkProvider.IsInkRecognitionAvailable;

				default:
					// Still Default after all three, or a value not listed:
					// showWhenInkAvailableByDefault decides.
					return showWhenInkAvailableByDefault && inkProvider.IsInkRecognitionAvailable;
			}
		}

		#endregion ResolveShowInkButton
	}

	#endregion Utilities
}
