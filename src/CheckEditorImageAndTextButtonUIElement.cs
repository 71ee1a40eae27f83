using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents the main UIElement of a <see cref="EmbeddableCheckUIElement"/>. The natural extension of <see cref="ImageAndTextButtonUIElement"/>.
	/// </summary>
	public class CheckEditorImageAndTextButtonUIElement : ImageAndTextButtonUIElement
	{
		/// <summary>
		/// Initializes a new <see cref="CheckEditorImageAndTextButtonUIElement"/> instance. 
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		/// <param name="buttonType">Button type.</param>
		public CheckEditorImageAndTextButtonUIElement(UIElement parent, UIElementButtonType buttonType) : base(parent, buttonType)
		{
		}

		#region Private Properties

		#region CheckUIElement

		/// <summary>
		/// Null when the parent is not an EmbeddableCheckUIElement. OnMouseDown,
		/// OnCheckStateChange, OnClick and InitAppearance use it without a check;
		/// PositionChildElements and ButtonStyle test it for null first.
		/// </summary>
		private EmbeddableCheckUIElement CheckUIElement
		{
			get
			{
				return this.parentElement as EmbeddableCheckUIElement;
			}
		}

		#endregion //CheckUIElement

		#endregion //Private Properties

		#region Base Class Overrides

		#region OnMouseDown

		/// <summary>
		/// Invoked when the left mouse button is pressed over the element. Returning false will cause <b>MouseDown</b> processing to stop with this element.
		/// </summary>
		/// <param name="e">MouseEventArgs arguments relating to the mouse down operation.</param>
		/// <param name="adjustableArea">Identifies whether the element processing the event can be adjusted</param>
		/// <param name="captureMouseForElement">Allows this element to take capture</param>
		/// <returns>Whether the element processed the event .  Returning false will cause the event to be passed on to the other elements.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e,
													 bool			adjustableArea,
													 ref UIElement	captureMouseForElement)
		{
			// If they pressed the left button raise the event and 
			// let the embeddable editor handle it if it is
			// in edit mode.
			if (MouseButtons.Left == e.Button)
			{
				// When RaiseMouseDownEvent returns true, the method returns true whether or not
				// base processing ran, so other elements do not see this press.
				if(this.CheckUIElement.RaiseMouseDownEvent(this, e, false))
				{
					// Base mouse-down handling runs only while the editor is in edit mode; outside
					// edit mode the button takes no press of its own.
					if (this.CheckUIElement.CheckEditor.IsInEditMode)
						base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

					return true;
				}

				if (this.CheckUIElement.CheckEditor.IsInEditMode)
					base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			} 

			// Reached for non-left buttons and when RaiseMouseDownEvent returns false, even if
			// base handling ran in edit mode.
			return false;
		}

		#endregion // OnMouseDown
        
        #region OnCheckStateChange

		/// <summary>
		/// Called when the check state has been changed.
		/// </summary>
		protected override void OnCheckStateChange()
		{
			// The editor advances its state only when a click flagged it; check-state changes with
			// no click before them leave the editor's state alone. The flag is not cleared here.
			if (this.CheckUIElement.CheckEditor.buttonStateDirty == true)
			{
				this.CheckUIElement.CheckEditor.SetNextState();
			}
		}

		#endregion //OnCheckStateChange

		#region OnClick

		/// <summary>
		/// Called when the user has indicated a click. The default implementation is to fire a click notification to the client application.&nbsp;
		/// </summary>
		protected internal override void OnClick()
		{
			// Set before base.OnClick so that a check-state change raised during the click reaches
			// SetNextState in OnCheckStateChange.
			this.CheckUIElement.CheckEditor.buttonStateDirty = true;

			base.OnClick();
		}

		#endregion //OnClick

		#region InitAppearance

		/// <summary>
		/// Initializes an appearance structure from the element.
		/// </summary>
		/// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> structure to initialize.</param>
		/// <param name="requestedProps">The flags indicating the requested <see cref="Infragistics.Win.AppearanceData"/> properties.</param>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// Editor appearance is resolved before the edited element's owner and the base, so
			// reordering changes which source fills a property first.
			this.CheckUIElement.CheckEditor.ResolveAppearance( ref appearance, ref requestedProps, this.IsMouseOver );

			EmbeddableUIElementBase cellElement = this.CheckUIElement.CheckEditor.ElementBeingEdited;
			if ( cellElement != null )
				cellElement.Owner.ResolveAppearance( cellElement.OwnerContext, ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements. Called by the framework when child elements need to be positioned.
		/// </summary>
		protected override void PositionChildElements() 
		{
			base.PositionChildElements();

			this.WrapText = true;

			if ( this.CheckUIElement != null )
			{
				bool showPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix( this.CheckUIElement.OwnerContext );
				this.HotkeyPrefix = showPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
			}
		}

		#endregion //PositionChildElements

		#region ButtonStyle

		/// <summary>
		/// Returns or sets a value that determines how the button will be drawn.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{ 
			get 
			{ 
				UIElementButtonStyle style;
				// The owner's style is used only when GetButtonStyle returns true; otherwise the
				// base style applies.
				if ( this.CheckUIElement != null && this.CheckUIElement.Owner.GetButtonStyle( this.CheckUIElement.OwnerContext, out style ) )
					return style;

				return base.ButtonStyle;
			} 
		}

		#endregion //ButtonStyle

		#endregion //Base Class Overrides
	}
}
