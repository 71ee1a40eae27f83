namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// This element class is used by embeddable editors.
	/// </summary>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="EmbeddableEditorBase"/>
	/// <seealso cref="EmbeddableUIElementBase"/>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		#region Member Variables

		private EmbeddableEditorOwnerBase owner = null;
		private EmbeddableEditorBase editor = null;
		private object ownerContext = null;
		private bool includeEditElements = false;
		private bool reserveSpaceForEditElements = false;
		private bool drawOuterBorders = false;
		private bool isToolTip = false;

		private EmbeddableMouseDownEventHandler	elementMouseDownDelegate = null;
		private EmbeddableMouseEventHandler elementMouseUpDelegate = null;
		private EmbeddableClickEventHandler elementDoubleClickDelegate = null;
		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		protected EmbeddableUIElementBase( UIElement parentElement, 
										   EmbeddableEditorOwnerBase owner,
										   EmbeddableEditorBase editor,
										   object ownerContext,
										   bool includeEditElements,
		                                   bool reserveSpaceForEditElements,
										   bool drawOuterBorders,
										   bool isToolTip ) : 
			                                   base( parentElement )
		{
			// All state is set through Initialize, so a reused element can be re-pointed at a
			// different owner, editor or context with the same call the constructor makes.
			this.Initialize( owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}
		#endregion Constructors

		#region Methods

		#region Overidden Methods


		/// <summary>
		/// Lets the element know that a mouse down event just occurred over this element.  
		/// </summary>
		/// <param name="e">Mouse event argument.</param>
		/// <param name="adjustableArea">Lets the element know whether the point happens to be in the portion of an element where clicking the left mouse button should have special behavior.</param>
		/// <param name="captureMouseForElement">Returns true if the object was implemented and and wants to capture the mouse.  In this case the element the specifed element becomes the 
		/// MouseActiveElement until UI Element has received the mouse up notification and then performed it's default processing for that event.</param>
		/// <returns>True if the message should be eaten and not passed onto the base control for default processing.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Plain WinForms mouse-downs are wrapped with isButton false, so handlers see them as
			// hits on the element body rather than on a button.
			EmbeddableMouseDownEventArgs mouseDownArgs = new EmbeddableMouseDownEventArgs( this, false, e, false, false );
			
			return this.OnMouseDown( mouseDownArgs, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Lets the element know that a mouse down event just occurred over this element.  
		/// </summary>
		/// <param name="e">Mouse event argument.</param>
		/// <param name="adjustableArea">Lets the element know whether the point happens to be in the portion of an element where clicking the left mouse button should have special behavior.</param>
		/// <param name="captureMouseForElement">Returns true if the object was implemented and and wants to capture the mouse.  In this case the element the specifed element becomes the 
		/// MouseActiveElement until UI Element has received the mouse up notification and then performed it's default processing for that event.</param>
		/// <returns>True if the message should be eaten and not passed onto the base control for default processing.</returns>
		internal bool OnMouseDown( EmbeddableMouseDownEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Don't allow editor to interact if the cell is disabled.  We do not expect messages to
			// even come through here if cell is disabled, but we want to ensure that the cell as still
			// alive since Paint can be called late in development mode.
			//
			if ( this.Owner != null && false == this.Owner.IsEnabled( this.OwnerContext ) )
			{
				// A disabled owner gets only default element handling: neither the owner nor the
				// MouseDown subscribers are notified.
				return base.OnMouseDown( e.MouseArgs, adjustableArea, ref captureMouseForElement );
			}

			// check for design mode.
			if ( this.Owner != null && true == this.Owner.DesignMode )
			{
				// In design mode the editor stays inert in the same way, so the designer keeps its
				// own mouse handling.
				return base.OnMouseDown( e.MouseArgs, adjustableArea, ref captureMouseForElement );
			}

			// Handlers run first because they decide, through NotifyParentElement and EatMessage,
			// how the rest of this method routes the message.
			this.RaiseMouseDownEvent( e );

			if ( e.NotifyParentElement )
			{
				return base.OnMouseDown( e.MouseArgs, adjustableArea, ref captureMouseForElement );
			}

			// The base handler is skipped here, so whatever EatMessage the handlers left is the
			// final answer to the control.
			return e.EatMessage;
		}

		/// <summary>
		/// Lets the element know that a mouse up event just occurred over this element.  
		/// </summary>
		/// <param name="e">Mouse event argument.</param>
		/// <returns>True if the message should be eaten and not passed onto the base control for default processing.</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// OnMouseUp is called whether the owner is disabled or not, so let's
			// throw an event in those cases too
			//
			this.RaiseMouseUpEvent( this, e, false );

			// Unlike mouse down, the base handler always runs after the event, whatever the
			// subscribers did.
			return base.OnMouseUp (e);
		}

		/// <summary>
		/// Lets the element know that a double click occurred in this element's bounds.
		/// </summary>
		/// <param name="adjustableArea">Lets the element know whether the point happens to be in the portion of an element where clicking the left mouse button should have special behavior.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// The base double-click handling is never called, so only the owner and the
			// DoubleClick subscribers react.
			this.RaiseDoubleClickEvent( this, false );
		}

		#endregion Overidden Methods

		#region Initialize

		/// <summary>
		/// Initializes the element.
		/// </summary>
		public void Initialize(EmbeddableEditorOwnerBase owner,
										EmbeddableEditorBase editor,
										object ownerContext,
										bool includeEditElements,
										bool reserveSpaceForEditElements,
										bool drawOuterBorders,
										bool isToolTip )
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
			this.includeEditElements = includeEditElements;
			this.reserveSpaceForEditElements = reserveSpaceForEditElements;
			this.drawOuterBorders = drawOuterBorders;
			this.isToolTip = isToolTip;
		}

		#endregion Initialize

		#region RaiseMouseDownEvent

		/// <summary>
		/// Raises the mouse down event.
		/// </summary>
		public bool RaiseMouseDownEvent(
			UIElement sender,
			System.Windows.Forms.MouseEventArgs mouseArgs,
			bool	isButton )
		{
			// One args object is shared by the owner and the subscribers, so a subscriber sees
			// what the owner set, and the returned EatMessage reflects both.
			EmbeddableMouseDownEventArgs e = new EmbeddableMouseDownEventArgs( this, 
																			isButton, 
																			mouseArgs,
																			false );
			if ( this.owner != null)
			{
				// The owner is always told before element-level subscribers, so its choices on the
				// args come first.
				this.owner.OnEditorMouseDown( this, e);
			}

			if ( this.elementMouseDownDelegate != null )
			{
				this.elementMouseDownDelegate( sender, e );
			}

			return e.EatMessage;
		}

		/// <summary>
		/// Raises the mouse down event.
		/// </summary>
		public void RaiseMouseDownEvent( EmbeddableMouseDownEventArgs e )
		{
			if ( this.owner != null)
			{
				this.owner.OnEditorMouseDown( this, e );
			}

			if ( this.elementMouseDownDelegate != null )
			{
				// The sender is the element stored in the args, which need not be this instance.
				this.elementMouseDownDelegate( e.EmbeddableElement, e );
			}
		}

		#endregion RaiseMouseDownEvent

		#region RaiseMouseUpEvent

		/// <summary>
		/// Raises the mouse up event.
		/// </summary>
		public void RaiseMouseUpEvent(
			UIElement sender,
			System.Windows.Forms.MouseEventArgs mouseArgs,
			bool	isButton )
		{
			if ( this.owner != null)
			{
				// The owner and the subscribers each get their own args object, so nothing the
				// owner changes reaches the subscribers.
				this.owner.OnEditorMouseUp( this, new EmbeddableMouseEventArgs(
					this, isButton, mouseArgs) );
			}

			if ( this.elementMouseUpDelegate != null )
			{
				this.elementMouseUpDelegate( sender,
					new EmbeddableMouseEventArgs( this, isButton, mouseArgs ) );
			}
		}

		#endregion RaiseMouseUpEvent

		#region RaiseDoubleClickEvent

		/// <summary>
		/// Raises the double click event.
		/// </summary>
		public void RaiseDoubleClickEvent(
			UIElement sender,
			bool	isButton )
		{
			if ( this.owner != null )
			{
				// As with mouse up, the owner and the subscribers receive separate args objects.
				this.owner.OnEditorDoubleClick( this,
					new EmbeddableClickEventArgs( this, isButton ) );
			}

			if ( this.elementDoubleClickDelegate != null )
			{
				this.elementDoubleClickDelegate( sender,
					new EmbeddableClickEventArgs( this, isButton ) );
			}
		}

		#endregion RaiseDoubleClickEvent

		#endregion Methods

		#region Properties

		/// <summary>
		/// Returns the element's owner
		/// </summary>
		/// <seealso cref="EmbeddableEditorOwnerBase"/>
		public EmbeddableEditorOwnerBase Owner
		{
			get
			{
				return this.owner;
			}
		}

		/// <summary>
		/// Returns the element's editor
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase"/>
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.editor;
			}
		}

		/// <summary>
		/// Returns the element's owner context 
		/// </summary>
		public object OwnerContext
		{
			get
			{
				return this.ownerContext;
			}
		}

		/// <summary>
		/// Determines whether the element should position edit mode elements.
		/// </summary>
		public bool IncludeEditElements
		{
			get
			{
				return this.includeEditElements;
			}
		}

		/// <summary>
		/// Determines whether the element should always reserve space for edit mode elements. If it
		/// is false then space for edit mode elements will only be created when the element is in 
		/// edit mode.
		/// </summary>
		public bool ReserveSpaceForEditElements
		{
			get
			{
				return this.reserveSpaceForEditElements;
			}
		}

		/// <summary>
		/// Determines whether the element should draw outer borders. Some elements will want to draw
		/// outer borders, while others - such as the one used by the cell, will not, since the cell
		/// draws its own border.
		/// </summary>
		public bool DrawOuterBorders
		{
			get
			{
				return this.drawOuterBorders;
			}
		}

		/// <summary>
		/// Determines whether the element is being used as a tooltip.
		/// </summary>
		public bool IsToolTip
		{
			get
			{
				return this.isToolTip;
			}
		}

		/// <summary>
		/// Returns true if hot tracking is enabled for the editor.
		/// </summary>
		public bool IsHotTracking
		{
			get
			{
				// Owner must be non-null here, since both parts call into it; the mouse test runs
				// first, so IsHotTrackingEnabled is skipped when the pointer is elsewhere.
				return (this.IsMouseOverElement && this.Owner.IsHotTrackingEnabled( this.OwnerContext ));
			}
		}

		/// <summary>
		/// Returns whether the mouse is over this element or not.
		/// </summary>
		public bool IsMouseOverElement
		{
			get
			{
				// With no control there is nowhere to map the pointer into, so the mouse counts as
				// not over the element.
				Control ctl = this.Owner.GetControl( this.OwnerContext );
				if ( null == ctl )
					return false;

				// The mouse position is in screen coordinates and Rect is tested against client
				// ones. With the pointer at screen (500,300) and the client origin at (400,200),
				// the tested point is (100,100).
				Point pt = Control.MousePosition;
				pt = ctl.PointToClient( pt );

				return this.Rect.Contains( pt );
			}
		}

		/// <summary>
		/// Returns whether the data in the element is fully visible or is partially clipped. 
		/// By default this is always true.
		/// </summary>
		public virtual bool IsDataFullyVisible
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true if the editor is in edit mode.
		/// </summary>
		public virtual bool IsInEditMode
		{
			get
			{
				// The editor can be shared by many elements, so this is true only for the one
				// element it is editing right now; Editor must be non-null.
				return this.Editor.IsInEditMode && this.Editor.ElementBeingEdited == this;
			}
		}

		#endregion Properties

		#region Events

			#region MouseDown Event

		/// <summary>
		/// Occurs when the mouse is down over this element.
		/// </summary>
		public event EmbeddableMouseDownEventHandler MouseDown
		{
			add
			{
				// The first handler is stored directly and later ones are combined; a remove with
				// nothing stored does nothing. MouseUp and DoubleClick follow the same pattern.
				if ( this.elementMouseDownDelegate == null )
				{
					this.elementMouseDownDelegate = value;
				}
				else
				{
					this.elementMouseDownDelegate += value;
				}
			}
			remove
			{
				if ( this.elementMouseDownDelegate != null )
				{
					this.elementMouseDownDelegate -= value;
				}
			}
		}
		
		#endregion MouseDown

			#region MouseUp Event

		/// <summary>
		/// Occurs when the mouse up is up over this element.
		/// </summary>
		public event EmbeddableMouseEventHandler MouseUp
		{
			add
			{
				if ( this.elementMouseUpDelegate == null )
				{
					this.elementMouseUpDelegate = value;
				}
				else
				{
					this.elementMouseUpDelegate += value;
				}
			}
			remove
			{
				if ( this.elementMouseUpDelegate != null )
				{
					this.elementMouseUpDelegate -= value;
				}
			}
		}
		
		#endregion MouseUp

			#region DoubleClick Event
		
		/// <summary>
		/// Occurs when the mouse is double clicked.
		/// </summary>
		public event EmbeddableClickEventHandler DoubleClick
		{
			add
			{
				if ( this.elementDoubleClickDelegate == null )
				{
					this.elementDoubleClickDelegate = value;
				}
				else
				{
					this.elementDoubleClickDelegate += value;
				}
			}
			remove
			{
				if ( this.elementDoubleClickDelegate != null )
				{
					this.elementDoubleClickDelegate -= value;
				}
			}
		}
		#endregion DoubleClick

		#endregion Events
	}
}
