namespace Infragistics.Win
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	#endregion // Using directives

	#region EmbeddableEditorRendererControl

	/// <summary>
	/// A control that renders the element of one embeddable editor, for one owner and owner context, read-only.
	/// </summary>
	/// <remarks>
	/// <p class="body">After <see cref="Initialize"/> the control asks the editor for its embeddable element, as the element of a
	/// tool tip, without edit elements (buttons) or outer borders, and fills its client area with it. The control does not pass
	/// the mouse or the keyboard to the element, so the editor never enters edit mode through it; it cannot take the focus.
	/// <see cref="ToolTip"/> hosts it in its form to show the value of an editor.</p>
	/// </remarks>
	/// <seealso cref="EmbeddableEditorRendererControlEx"/>
	/// <seealso cref="ToolTip"/>
	[ ToolboxItem( false ) ]
	public class EmbeddableEditorRendererControl : UltraControlBase
	{
		#region Private Members

		private EmbeddableEditorBase editor = null;
		private EmbeddableEditorOwnerBase owner = null;
		private object ownerContext = null;
		private RendererControlUIElement controlElement = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorRendererControl"/> class.
		/// </summary>
		public EmbeddableEditorRendererControl()
		{
			// Neither selectable nor a tab stop, so clicking or tabbing never gives this control
			// the focus and the editor cannot enter edit mode through it.
			this.SetStyle( ControlStyles.Selectable, false );
			// The element fills the whole client area, so double buffering keeps each repaint from
			// flickering.
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			// Any resize repaints everything, because the editor element is stretched to the new
			// client rect.
			this.SetStyle( ControlStyles.ResizeRedraw, true );

			this.TabStop = false;
		}

		#endregion // Constructor

		#region Properties

		#region Editor

		/// <summary>
		/// Returns the editor whose element is rendered, or null before <see cref="Initialize"/>.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		#endregion // Editor

		#region Owner

		/// <summary>
		/// Returns the owner that supplies the value and settings of the rendered element, or null before <see cref="Initialize"/>.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		#endregion // Owner

		#region OwnerContext

		/// <summary>
		/// Returns the owner context of the rendered element.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		#endregion // OwnerContext

		#region EditorElement

		/// <summary>
		/// Returns the element of the editor that the control displays, or null if there is none.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableUIElementBase EditorElement
		{
			get
			{
				// No element exists after Dispose or before the first ControlUIElement access, and
				// none is positioned before Initialize.
				if ( null == this.controlElement || null == this.editor )
					return null;

				// Repositions the children if Initialize marked them dirty, so the returned
				// element belongs to the current editor and owner.
				this.controlElement.VerifyChildElements();

				return this.controlElement.EditorElement;
			}
		}

		#endregion // EditorElement

		#endregion // Properties

		#region Methods

		#region Initialize

		/// <summary>
		/// Sets the editor, owner and owner context of the element to render, and redraws the control.
		/// </summary>
		/// <param name="editor">The editor whose element is rendered.</param>
		/// <param name="owner">The owner that supplies the value and settings of the element.</param>
		/// <param name="ownerContext">The owner context.</param>
		public void Initialize( EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.editor = editor;
			this.owner = owner;
			this.ownerContext = ownerContext;

			// Marking the children dirty makes the next verify call PositionChildElements with the
			// new editor. When no element exists yet, it is positioned on first creation anyway.
			if ( null != this.controlElement )
				this.controlElement.DirtyChildElements();

			this.Invalidate();
		}

		#endregion // Initialize

		#endregion // Methods

		#region Base Class Overrides

		#region ControlUIElement

		/// <summary>
		/// Returns the main element of the control, which holds the editor's element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created lazily. After Dispose it is not recreated, and the property returns
				// null.
				if ( null == this.controlElement && ! this.IsDisposed )
					this.controlElement = new RendererControlUIElement( this );

				return this.controlElement;
			}
		}

		#endregion // ControlUIElement

		#region Dispose

		/// <summary>
		/// Releases the resources of the control and its elements.
		/// </summary>
		/// <param name="disposing">True when called from Dispose.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.controlElement )
				{
					// Disposing the main element also drops the editor element it holds. The
					// references below are cleared so the control keeps no editor or owner alive.
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				this.editor = null;
				this.owner = null;
				this.ownerContext = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#endregion // Base Class Overrides

		#region RendererControlUIElement

		// The main element of the renderer: it holds the editor's element in its whole
		// rect. It does not hook the control's mouse and focus events, so the element
		// only draws.
		//
		private class RendererControlUIElement : ControlUIElementBase
		{
			private EmbeddableUIElementBase editorElement = null;

			internal RendererControlUIElement( EmbeddableEditorRendererControl control ) : base( control, control, false )
			{
			}

			internal EmbeddableUIElementBase EditorElement
			{
				get { return this.editorElement; }
			}

			private EmbeddableEditorRendererControl Renderer
			{
				get { return this.Control as EmbeddableEditorRendererControl; }
			}

			protected override void PositionChildElements()
			{
				// Cleared first so that an early return below leaves no element of a previous
				// editor in place.
				this.ChildElements.Clear();

				EmbeddableEditorRendererControl renderer = this.Renderer;

				if ( null == renderer || null == renderer.Editor || null == renderer.Owner )
				{
					this.editorElement = null;
					return;
				}

				// Passing the previous element lets the editor reuse it. The flags ask for no edit
				// elements, no space reserved for them, no outer borders, and tool tip drawing.
				this.editorElement = renderer.Editor.GetEmbeddableElement( this,
					renderer.Owner,
					renderer.OwnerContext,
					false,
					false,
					false,
					true,
					this.editorElement );

				if ( null == this.editorElement )
					return;

				// The editor element takes the whole rect of the main element, which is the client
				// area.
				this.editorElement.Rect = this.Rect;

				this.ChildElements.Add( this.editorElement );
			}
		}

		#endregion // RendererControlUIElement
	}

	#endregion // EmbeddableEditorRendererControl
}
