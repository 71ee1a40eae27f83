using System;

using Infragistics.Shared;

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Design;

namespace Infragistics.Win
{
	#region InkEditorPopupButtonUIElement Class
	/// <summary>
	/// Popup button used by <see cref="Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit">UltraMaskedEdit</see>, <see cref="Infragistics.Win.UltraWinGrid.UltraGrid">UltraGrid</see>, <see cref="Infragistics.Win.UltraWinEditors.UltraTextEditor">UltraTextEditor</see>, <see cref="Infragistics.Win.UltraWinEditors.UltraSpinEditor">UltraSpinEditor</see>, <see cref="Infragistics.Win.UltraWinEditors.UltraCurrencyEditor">UltraCurrencyEditor</see>, <see cref="Infragistics.Win.UltraWinEditors.UltraPercentEditor">UltraPercentEditor</see> and <see cref="Infragistics.Win.UltraWinDateTimeEditor.UltraDateTimeEditor">UltraDateTimeEditor</see>.
	/// </summary>
	public class InkEditorPopupButtonUIElement : ImageAndTextButtonUIElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="InkEditorPopupButtonUIElement"/> class.
		/// </summary>
		/// <param name="parentElement">Parent UI element</param>
		/// <param name="image">Image to be placed in the button.</param>
		/// <param name="buttonType">Type of the button.</param>
		public InkEditorPopupButtonUIElement(UIElement parentElement, Image image, UIElementButtonType buttonType) : base(parentElement, buttonType)
		{
			this.Image = image;
			// The image is drawn at its native size inside the button.
			this.ScaleImage = ScaleImage.Never;

			this.UseTextPlacement = false;
		}
		#endregion //Constructor

		#region Base Class overrides

		#region InitAppearance
		/// <summary>
		/// Initializes the button's appearance.
		/// </summary>
		/// <param name="appearance">Appearance object to be initialized.</param>
		/// <param name="requestedProps">Appearance props that have been requested during resolve phase.</param>
		protected override void InitAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			// Always set ImageHAlign and ImageVAlign properties.
			//
			try
			{
				// The finally block applies the centered image alignment on every path, including
				// the early return when no editor element hosts this button.
				EmbeddableUIElementBase editorElement = this.GetEditorElement( );

				if ( null == editorElement )
				{
					base.InitAppearance( ref appearance, ref requestedProps );
					return;
				}

				EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

				switch ( displayStyle )
				{
					case EmbeddableElementDisplayStyle.Office2003:
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;

						// Reset the BackGradientStyle and BackColors
						// 
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;

						// Pressed means either the toggle state is down or the mouse is held down
						// over the button.
						bool isButtonDown = this.IsStateButtonDown || this.IsMouseDownAndOver;

						if ( Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement ) )
						{
							if ( ! isButtonDown )
							{
								appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
								appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
							}
							else
							{
								// The pressed gradient runs dark to light, the reverse of the
								// hover gradient.
								appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
								appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
							}

							requestedProps &= ~AppearancePropFlags.BackColor2;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}
						else
						{
							// An inactive editor shows the toolbar gradient whether or not the
							// button is pressed.
							appearance.BackColor = Office2003Colors.ToolbarGradientLight;
							appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;

							requestedProps &= ~AppearancePropFlags.BackColor;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						break;
					}
					case EmbeddableElementDisplayStyle.OfficeXP:
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;

						bool isButtonDown = this.IsStateButtonDown || this.IsMouseDownAndOver;

						if ( Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement ) )
						{
							if ( ! isButtonDown )
								appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
							else
								appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;

							requestedProps &= ~AppearancePropFlags.BackColor;

							// The HighlightText fore color is used only while pressed, with themes
							// off, and only on an UltraControlBase that has opted out of
							// SupportThemes. Other controls keep their fore color.
							if ( isButtonDown && ! XPThemes.IsThemeActive )
							{
								// Support for SupportThemes
								//
								UltraControlBase uce = this.Control as UltraControlBase;
								if ( null != uce && ! uce.SupportThemes )
								{
									appearance.ForeColor = SystemColors.HighlightText;
									requestedProps &= ~AppearancePropFlags.ForeColor;
								}
							}
						}

						// Use the default back color when the back color has not been set.
						// 
						if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) 
							&& 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
						{
							// These fallbacks apply only when nothing above set the property and
							// it is still requested, so the highlight colors chosen earlier win.
							appearance.BackColor = SystemColors.Control;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						// Use the default fore color when the fore color has not been set.
						// 
						if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
							&& 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
						{
							appearance.ForeColor = SystemColors.ControlText;
							requestedProps &= ~AppearancePropFlags.ForeColor;
						}

						break;
					}
					case EmbeddableElementDisplayStyle.Standard:
					default:
					{
						// The Standard style defers to the owner's button appearance, including
						// hot tracking, then lets the base class fill in whatever is still
						// requested.
						editorElement.Owner.ResolveAppearance( editorElement.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Button, editorElement.IsHotTracking );
						base.InitAppearance( ref appearance, ref requestedProps );
						break;
					}
				}
			}
			finally
			{
				// The image is centered only if no earlier step set or settled the alignment.
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) && 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) )
				{
					appearance.ImageHAlign = HAlign.Center;
					requestedProps &= ~AppearancePropFlags.ImageHAlign;
				}

				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) && 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) )
				{
					appearance.ImageVAlign = VAlign.Middle;
					requestedProps &= ~AppearancePropFlags.ImageVAlign;
				}
			}
		}
		#endregion //InitAppearance

		#region OnMouseDown
		/// <summary>
		/// Called when mouse button is pressed while the mouse pointer is over the element.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <param name="adjustableArea">False if the point is contained within the border of the Element; otherwise, it is true.</param>
		/// <param name="captureMouseForElement">UI element that mouse capture should be set for. This is set to null by default.</param>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			EmbeddableUIElementBase editorElement = this.GetEditorElement( );

			IInkProvider inkProvider = this.InkProvider;

			EmbeddableEditorBase editor = null != editorElement ? editorElement.Editor : null;

			// Without an editor element, an ink provider and an editor, the button behaves as a
			// plain button.
			if ( null == editorElement || null == inkProvider || null == editor )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// Fire MouseDown notification so we get clicks notification on the element.
			//
			bool handled = false;
			// The mouse-down event is raised before the enabled and read-only check, so the owner
			// sees clicks even on a disabled or read-only editor.
			handled = editorElement.RaiseMouseDownEvent( this, e, true );
			
			if ( ! editorElement.Owner.IsEnabled( editorElement.OwnerContext ) || editorElement.Owner.IsReadOnly( editorElement.OwnerContext ) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// A left click on a clickable button never reaches base.OnMouseDown. The button's own
			// press handling is skipped and the ink panel takes over.
			if ( MouseButtons.Left == e.Button && this.CanClickButton )
			{
				// While the pen input panel is already shown, the click is swallowed and nothing
				// else happens.
				if ( !inkProvider.IsUltraPenInputPanelPoppedUp )
				{
					// Only enter edit mode if getting into edit mode when clicking.
					//
					bool inEditMode = editor.IsInEditMode && editorElement == editor.ElementBeingEdited;
					if ( !inEditMode && editorElement.Owner.EnterEditModeOnClick( editorElement.OwnerContext ) )
					{
						editor.EnterEditMode( editorElement );

						// EnterEditMode can fail or be cancelled. In that case no panel is shown.
						if ( ! editor.IsInEditMode )
							return handled;
					}

					if ( editor.IsInEditMode )
					{
						inkProvider.PopupUltraPenInputPanel( this );
						return true;
					}

					return handled;
				}

				return handled;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion //OnMouseDown

		#region OnMouseUp
		/// <summary>
		/// Called when mouse button is released while the mouse pointer is over the element.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns>Whether there were any state changes that occured as a result of this call.</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			EmbeddableUIElementBase editorElement = this.GetEditorElement( );

			// Fire MouseUp notification so we get clicks notification on the element.
			//
			if ( MouseButtons.Left == ( MouseButtons.Left & e.Button ) && null != editorElement )
			{
				editorElement.RaiseMouseUpEvent( this, e, true );

				// Element consumes the mouse up event.
				//
				return false;
			}

			return base.OnMouseUp(e);
		}
		#endregion //OnMouseUp

		#region OnDoubleClick
		/// <summary>
		/// Overridden. Called when the mouse pointer is double-clicked while it is over the element
		/// </summary>
		/// <param name="adjustableArea">True if the mouse was double-clicked in the borders of the element.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			EmbeddableUIElementBase editorElement = this.GetEditorElement( );

			// Also fire DoubleClick notification.
			//
			if ( null != editorElement )
				editorElement.RaiseDoubleClickEvent( this, true );

			// The base double-click runs whether or not an editor element exists.
			base.OnDoubleClick( adjustableArea );
		}
		#endregion //OnDoubleClick

		#region ButtonStyle
		/// <summary>
		/// Returns the ButtonStyle applicable for this element.		
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				EmbeddableUIElementBase editorElement = this.GetEditorElement( );

				if ( null != editorElement )
				{
					EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

					// Office2003 and OfficeXP styles always draw flat. Standard asks the owner and
					// falls back to the base style when the owner supplies none.
					if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
					{
						UIElementButtonStyle buttonStyle = UIElementButtonStyle.Button3D;
						if ( editorElement.Owner.GetButtonStyle( editorElement.OwnerContext, out buttonStyle ) )
							return buttonStyle;
					}
					else 
						return UIElementButtonStyle.Flat; // always use flat style in case of office 2003 or office xp style display styles
				}

				return base.ButtonStyle;
			}
		}
		#endregion //ButtonStyle

		#region DrawBorders
		/// <summary>
		/// Draws the borders.
		/// </summary>
		/// <param name="drawParams">Reference to the drawing parameters.(This member is reference type) </param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// The borders are not inset again.
			// 
			bool insetBorders = false;

			// The borders are drawn in place rather than inset again inside the button bounds.
			Infragistics.Win.UltraWinEditors.Utilities.DrawButtonBorders( ref drawParams, this.GetEditorElement( ), insetBorders );
		}
		#endregion //DrawBorders
		#endregion //Base Class overrides

		#region Methods

		#region Public methods
		/// <summary>
		/// Initializes the <see cref="InkEditorPopupButtonUIElement.Image"/> property.
		/// </summary>
		/// <param name="image">Image to be associated with button.</param>
		public void Initialize( Image image )
		{
			this.Image = image;
		}
		#endregion //Public methods

		#region Private methods

		private EmbeddableUIElementBase GetEditorElement( )
		{
			EmbeddableUIElementBase editorElement = this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
			
			if ( null != editorElement )
			{
				// If the editor uses a derived embeddable element type, return the
				// ancestor of that type.
				//
				Type embeddableElementType = editorElement.Editor.GetEmbeddableElementType( );
				// The nearest embeddable ancestor may be a nested element of another type. When
				// the editor's own element type differs, the search continues upward for that
				// type, and the nearest one is kept if none is found.
				if ( embeddableElementType != editorElement.GetType( ) )
				{
					EmbeddableUIElementBase calendarElement = editorElement.GetAncestor( embeddableElementType ) as EmbeddableUIElementBase;
					if ( null != calendarElement )
						return calendarElement;
				}
			}

			return editorElement;
		}
		#endregion //Private methods

		#endregion //Methods
	}

	#endregion //InkEditorPopupButtonUIElement Class
}
