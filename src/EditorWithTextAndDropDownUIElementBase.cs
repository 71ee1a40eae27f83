#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// The embeddable element of the editors that show a text with a drop down button: it holds
	/// the <see cref="EditorWithTextUIElement"/> that shows the text and the
	/// <see cref="EditorWithTextBaseDropDownButtonUIElement"/> that drops the editor down, and
	/// draws the borders around both.
	/// </summary>
	/// <remarks>
	/// <p class="body">Derived elements may place elements of their own before and after the text
	/// element: when <see cref="InvokePositionElements"/> returns true,
	/// <see cref="PositionElements"/> is called once for each <see cref="ChildElementPhase"/>.</p>
	/// </remarks>
	public abstract class EditorWithTextAndDropDownUIElementBase : EmbeddableUIElementBase, ISupportsActiveBorders
	{
		#region ChildElementPhase

		/// <summary>
		/// Identifies the points of <see cref="PositionChildElements"/> at which
		/// <see cref="PositionElements"/> is called.
		/// </summary>
		public enum ChildElementPhase
		{
			/// <summary>
			/// After the drop down button has been placed and before the text element is: the work
			/// rectangle is the area left for the text.
			/// </summary>
			BeforeTextElement,

			/// <summary>
			/// After the text element has been placed: the work rectangle is the area of the text element.
			/// </summary>
			AfterTextElement
		}

		#endregion // ChildElementPhase

		#region Private Members

		private bool mouseOver = false;

		// Prevents PositionChildElements from getting called recursively.
		// 
		private bool inPositionChildElements = false;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="EditorWithTextAndDropDownUIElementBase"/>.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="editor">The editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="includeEditElements">True to create the elements that are shown only in edit mode, such as the drop down button.</param>
		/// <param name="reserveSpaceForEditElements">True to keep the space of those elements even when they are not shown.</param>
		/// <param name="drawOuterBorders">True to draw the outer borders.</param>
		/// <param name="isToolTip">True if the element is shown in a tool tip.</param>
		protected EditorWithTextAndDropDownUIElementBase( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion // Constructor

		#region Members for derived elements

		#region CreateDropDownButton

		/// <summary>
		/// Creates the element of the drop down button, or takes it out of the old elements.
		/// </summary>
		/// <param name="oldElements">The child elements of the previous positioning. The elements reused are removed from it; what is left is disposed.</param>
		/// <returns>The element of the drop down button.</returns>
		protected virtual EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton( UIElementsCollection oldElements )
		{
			// The button element is reused across layouts. Passing true takes it out of
			// oldElements, so it escapes the disposal at the end of PositionChildElements.
			EditorWithTextBaseDropDownButtonUIElement buttonElement = (EditorWithTextBaseDropDownButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( EditorWithTextBaseDropDownButtonUIElement ), true );

			if ( null == buttonElement )
				buttonElement = new EditorWithTextBaseDropDownButtonUIElement( this );

			return buttonElement;
		}

		#endregion // CreateDropDownButton

		#region ButtonAlignment

		/// <summary>
		/// Returns the side of the element on which the drop down button is placed.
		/// </summary>
		protected internal virtual ButtonAlignment ButtonAlignment
		{
			get
			{
				EditorWithTextAndDropDownBase editor = this.Editor as EditorWithTextAndDropDownBase;

				// Editors of other types put the button on the right.
				return null != editor ? editor.ButtonAlignment : ButtonAlignment.Right;
			}
		}

		#endregion // ButtonAlignment

		#region IncludeDropDownButton

		/// <summary>
		/// Returns true if the drop down button is shown.
		/// </summary>
		protected virtual bool IncludeDropDownButton
		{
			get
			{
				EditorWithTextAndDropDownBase editor = this.Editor as EditorWithTextAndDropDownBase;

				// Editors of other types always show the button.
				return null == editor || editor.IncludeDropDownButton;
			}
		}

		#endregion // IncludeDropDownButton

		#region ApplyDefaultButtonAppearance

		/// <summary>
		/// Applies the default appearance of the drop down button to the properties the owner left unresolved.
		/// </summary>
		/// <param name="appData">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve; those set are removed.</param>
		protected virtual void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			EditorWithTextAndDropDownBase editor = this.Editor as EditorWithTextAndDropDownBase;

			if ( null != editor )
				editor.ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
		}

		#endregion // ApplyDefaultButtonAppearance

		#region PositionElements

		/// <summary>
		/// Places the elements of a derived element. Called for each <see cref="ChildElementPhase"/>
		/// when <see cref="InvokePositionElements"/> returns true.
		/// </summary>
		/// <param name="workRect">The area still free.</param>
		/// <param name="phase">The point of the positioning that has been reached.</param>
		/// <param name="oldElements">The child elements of the previous positioning.</param>
		/// <returns>The area left free after the elements placed.</returns>
		protected virtual Rectangle PositionElements( Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements )
		{
			return workRect;
		}

		/// <summary>
		/// Returns true if <see cref="PositionElements"/> is to be called. The default is false.
		/// </summary>
		protected virtual bool InvokePositionElements
		{
			get { return false; }
		}

		#endregion // PositionElements

		#endregion // Members for derived elements

		#region Properties

		#region IsMouseOver

		/// <summary>
		/// Returns true if the mouse is over the element.
		/// </summary>
		public bool IsMouseOver
		{
			get { return this.mouseOver; }
		}

		#endregion // IsMouseOver

		#region DisplayStyle

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get { return this.Owner.GetDisplayStyle( this.OwnerContext ); }
		}

		#endregion // DisplayStyle

		#region ClientRect

		// The area inside the borders.
		//
		internal Rectangle ClientRect
		{
			get
			{
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Standard style uses the real border width. OfficeXP and Office2003 remove 1
				// pixel per side and Office2000 removes 2, so a 100x20 rect becomes 96x16 at
				// offset 2,2. Any other style uses the full rect.
				if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
					return this.RectInsideBorders;

				Rectangle clientRect = this.Rect;

				if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle )
					clientRect.Inflate( -1, -1 );
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
					clientRect.Inflate( -2, -2 );

				return clientRect;
			}
		}

		#endregion // ClientRect

		#region BorderStyle

		/// <summary>
		/// Returns the border style the editor calculates for the element; setting it is ignored.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The border style is always calculated. The setter discards values, so assigning this
			// property has no effect.
			get { return EditorWithText.CalculateBorderStyle( this ); }
			set { }
		}

		#endregion // BorderStyle

		#region Enabled

		/// <summary>
		/// Returns true if the owner is enabled.
		/// </summary>
		public override bool Enabled
		{
			get { return this.Owner.IsEnabled( this.OwnerContext ); }
			// The getter reads only the owner, so a value stored through the setter does not
			// change what Enabled returns.
			set { base.Enabled = value; }
		}

		#endregion // Enabled

		#region IsDataFullyVisible

		/// <summary>
		/// Returns true if the text element shows all of its text.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				EditorWithTextUIElement textElement = this.GetDescendant( typeof( EditorWithTextUIElement ) ) as EditorWithTextUIElement;

				return null != textElement && textElement.IsDataFullyVisible;
			}
		}

		#endregion // IsDataFullyVisible

		#endregion // Properties

		#region Overrides

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the element from the owner, then from the defaults of the editor.
		/// </summary>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedPropFlags">The properties still to resolve.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Tool tips use the system info colours. The flags are cleared so the owner cannot
			// override these colours.
			if ( this.IsToolTip )
			{
				appearance.BackColor = SystemColors.Info;
				appearance.ForeColor = SystemColors.InfoText;

				requestedPropFlags &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor );
			}

			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			// The Office border colour is set before the owner resolves. Because the flag is
			// cleared, the owner cannot replace it.
			if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle )
			{
				appearance.BorderColor = EmbeddableElementDisplayStyle.Office2003 == displayStyle
					? Office2003Colors.ToolBorder
					: Infragistics.Shared.XPItemColor.HighlightBorder;

				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}

			bool resolved = this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Default, this.IsHotTracking );

			UltraControlBase ultraControl = this.Owner.GetControl( this.OwnerContext ) as UltraControlBase;

			// The themed fill is used only when BackColor is still requested and the owner did not
			// set one, so an explicit owner colour wins.
			if ( this.DrawOuterBorders && XPThemes.IsThemeActive && null != ultraControl && ultraControl.SupportThemes &&
				0 != ( requestedPropFlags & AppearancePropFlags.BackColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.Owner.IsReadOnly( this.OwnerContext )
					? XPThemes.Edit.EditFillColorReadOnly
					: XPThemes.Edit.EditFillColor;

				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			EditorWithText editorWithText = this.Editor as EditorWithText;

			// The editor defaults apply only when the owner reports that it did not fully resolve
			// the appearance.
			if ( !resolved && null != editorWithText )
				editorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Places the drop down button, the elements of a derived element and the text element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// PositionChildElements can be reached again while it runs (OnBeforeDraw dirties the
			// children), so a nested call returns at once and leaves the layout to the outer call.
			if ( this.inPositionChildElements )
				return;

			try
			{
				this.inPositionChildElements = true;

				// The previous children are held apart in oldElements so they can be reused or
				// disposed while the new child list is built.
				UIElementsCollection oldElements = this.childElementsCollection;
				this.childElementsCollection = null;

				Rectangle workRect = this.ClientRect;
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// The drop down button, on the side the alignment asks for.
				//
				bool includeButton = this.IncludeEditElements && this.IncludeDropDownButton;

				// With ReserveSpaceForEditElements the button's width is taken even when no button
				// is added, so the text keeps the same position whether or not the edit elements
				// are shown.
				if ( includeButton || this.ReserveSpaceForEditElements )
				{
					// Clamped so a narrow element never gets a negative text width. If the button
					// width is 17 and the client area is 12 wide, the button gets 12 and the text
					// gets 0.
					int buttonWidth = Math.Min( workRect.Width, EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth( displayStyle ) );

					Rectangle buttonRect = new Rectangle( workRect.Right - buttonWidth, workRect.Top, buttonWidth, workRect.Height );

					if ( ButtonAlignment.Left == this.ButtonAlignment )
					{
						buttonRect.X = workRect.Left;
						workRect.X += buttonWidth;
					}

					// The width is reduced for both alignments. With X=2, Width=100 and a 17 pixel
					// button, Left puts the button at 2 and the text at X=19, W=83. Right puts the
					// button at 85 and the text at X=2, W=83.
					workRect.Width -= buttonWidth;

					if ( includeButton )
					{
						EditorWithTextBaseDropDownButtonUIElement buttonElement = this.CreateDropDownButton( oldElements );
						buttonElement.Rect = buttonRect;
						this.ChildElements.Add( buttonElement );
					}
				}

				// A derived element may claim part of the area left after the button. The
				// rectangle it returns becomes the text's area.
				if ( this.InvokePositionElements )
					workRect = this.PositionElements( workRect, ChildElementPhase.BeforeTextElement, oldElements );

				// The text element takes the rest.
				//
				EditorWithTextUIElement textElement = (EditorWithTextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( EditorWithTextUIElement ), true );

				// A reused text element is reinitialized with the current owner, editor and
				// context, because this element may now show a different cell or owner than it did
				// at the last layout.
				if ( null == textElement )
					textElement = new EditorWithTextUIElement( this, this.Owner, this.Editor, this.OwnerContext,
						this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip );
				else
					textElement.Initialize( this.Owner, this.Editor, this.OwnerContext,
						this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip );

				textElement.Rect = workRect;
				this.ChildElements.Add( textElement );

				// In this phase the returned rectangle is ignored: the text element has already
				// been placed.
				if ( this.InvokePositionElements )
					this.PositionElements( workRect, ChildElementPhase.AfterTextElement, oldElements );

				// Dispose the old elements that were not reused.
				//
				if ( null != oldElements )
				{
					// Leftovers are disposed only when they are not among the new children. This
					// covers old elements that a derived PositionElements re-adds without
					// extracting them from oldElements.
					for ( int i = 0; i < oldElements.Count; i++ )
					{
						UIElement element = oldElements[i] as UIElement;

						if ( null != element && !this.ChildElements.Contains( element ) )
							element.Dispose();
					}

					// Cleared so that no element remains referenced from both the old list and the
					// new one.
					oldElements.Clear();
				}
			}
			finally
			{
				// The guard is reset in finally, so an exception during layout does not block
				// every later positioning.
				this.inPositionChildElements = false;
			}
		}

		#endregion // PositionChildElements

		#region OnBeforeDraw

		/// <summary>
		/// Repositions the child elements before the element is drawn, so that the drop down button
		/// follows the state of the editor and the mouse.
		/// </summary>
		protected override void OnBeforeDraw()
		{
			// Dirtying the children here makes the button follow editor and mouse state changes on
			// every draw. This is skipped while a layout is in progress.
			if ( !this.inPositionChildElements )
				this.DirtyChildElements( false );

			base.OnBeforeDraw();
		}

		#endregion // OnBeforeDraw

		#region OnMouseEnter, OnMouseLeave

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// Set before the children are dirtied, so that the new layout and IsMouseOver already
			// see the mouse state.
			this.mouseOver = true;

			base.OnMouseEnter();

			this.DirtyChildElements();
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;

			base.OnMouseLeave();

			this.DirtyChildElements();
		}

		#endregion // OnMouseEnter, OnMouseLeave

		#region DrawTheme

		/// <summary>
		/// Draws the themed edit area when the control supports themes.
		/// </summary>
		/// <param name="drawParams">The parameters of the drawing.</param>
		/// <returns>True if the themed area was drawn.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			UltraControlBase ultraControl = this.Control as UltraControlBase;

			// Themed drawing applies only to the Standard style with outer borders. Returning
			// false leaves drawing to the normal border path.
			if ( null == ultraControl || !ultraControl.SupportThemes ||
				EmbeddableElementDisplayStyle.Standard != this.DisplayStyle || !this.DrawOuterBorders )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			// Disabled is checked after ReadOnly, so a disabled read-only owner draws as Disabled.
			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				editState = ThemedEdit.EditState.ReadOnly;

			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
				editState = ThemedEdit.EditState.Disabled;

			return XPThemes.Edit.DrawEditArea( editState, ref drawParams, this.Rect, drawParams.InvalidRect );
		}

		#endregion // DrawTheme

		#endregion // Overrides

		#region ISupportsActiveBorders

		EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
		{
			get { return this.DisplayStyle; }
		}

		bool ISupportsActiveBorders.IsMouseOver
		{
			get { return this.IsMouseOver; }
		}

		Color ISupportsActiveBorders.BackColor
		{
			get
			{
				// Only BackColor is requested, and it goes through the same resolution as the
				// element. If nothing sets it, the result is whatever a new AppearanceData holds.
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.BackColor;

				this.InitAppearance( ref appearance, ref flags );

				return appearance.BackColor;
			}
		}

		void ISupportsActiveBorders.ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The button area resolves from the owner first. Defaults fill in only what the owner
			// left unresolved.
			if ( !this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking ) )
				this.ApplyDefaultButtonAppearance( ref appearance, ref requestedProps );
		}

		#endregion // ISupportsActiveBorders
	}
}
