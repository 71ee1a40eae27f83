#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win;
using System.Runtime.InteropServices;

#endregion // Using directives

namespace Infragistics.Win
{
    #region UIElement Class (FxCop)

    /// <summary>
    /// The base class for all UI Elements. This class provides the basic drawing and manipulation logic
    /// for the UI elements.
    /// </summary>
    /// <seealso cref="ControlUIElementBase"/>
    public class UIElement : Infragistics.Shared.DisposableObject
	{
        #region Private Vars

		/// <summary>
		/// The child elements of this element.
		/// </summary>
        protected UIElementsCollection childElementsCollection = null;

        private object context;

		// rectangle set via the public Rect property
		//
        protected System.Drawing.Rectangle rectValue = new System.Drawing.Rectangle();

		// parent (owner) connection
		//
        protected UIElement parentElement;

		// Used for marking whether or not we need to position our child elements before
		// we draw. This flag will be set to true by the value assigned to the rectangle
		// property and whenever the Dirty methods are called. It is set to false by the
		// VerifyChildElements method.
		//
		/// <summary>
		/// This Element and all its children must be rebuilt
		/// </summary>
        protected bool childElementsCollectionDirty = true;

		// Stores whether this element is enabled. Initializes to true.
		//
        private bool enabled = true;

		// We cannot rely on the screen caches which do not know when drawing of
		// an element has begun and ended
		//
		///<summary>This Element is being drawn</summary>
        private bool drawing = false;

		// Store tooltip here
		//
        private IToolTipItem toolTipItem = null;


		internal UIElement ElementToReceiveMouseHover
		{
			get
			{
				// On layouts containing transparent elements, we need to pass the
				// the hover notification upwards to the parent element if the current
				// element doesn't want it.
				// 
				if ( this.WantsMouseHoverNotification )
					return this;

				// Hover climbs to the nearest ancestor that wants it, through elements that do
				// not. The result is null when none in the chain does.
				return null != this.parentElement ? this.parentElement.ElementToReceiveMouseHover : null;
			}
		}


		#endregion // Private Vars
   
		#region Constructors

        /// <summary>
        /// Hidden Constructor that does not initialize any members (for serialization creation)
        /// </summary>
        protected UIElement( )
		{
			// Repeats the field initializers, so the state does not depend on them.
			this.parentElement = null;
			this.context = null;
			this.childElementsCollection = null;
			this.enabled = true;
		}

        /// <summary>
        /// Initializes a new instance of the UIElement class.
        /// </summary>
        /// <param name="parent">The parent UIELement</param>
        /// <exception cref="System.ArgumentNullException">Thrown if parent is null and the object is not a ControlUIElementBase instance</exception>
        public UIElement( UIElement parent )
		{
			// Only a control element may be created without a parent, because it is the root of an
			// element tree.
			if ( parent == null && !(this is ControlUIElementBase) )
				throw new ArgumentNullException ();

			this.parentElement = parent;
			this.context = null;
			this.childElementsCollection = null;
			this.enabled = true;
		}

        #endregion // Constructors

		#region WantsMouseHoverNotification

		/// <summary>
		/// Indicates whether this element wants mouse hover notification.
		/// </summary>
		/// <returns>True if this element wants mouse hover notification.</returns>
        protected virtual bool WantsMouseHoverNotification
		{
			get
			{
				// By default only elements with a tooltip item want hover notification.
				return null != this.ToolTipItem;
			}
		}

		#endregion // WantsMouseHoverNotification

		#region IsDrawing

        /// <summary>
        /// Returns true if the element is being drawn (i.e. if <see cref="Draw(Graphics, Rectangle, bool, bool, bool)"/> or
        /// <see cref="Draw(Graphics, Rectangle, bool, bool)"/> methods are currently executing) or if any of the ancestors
        /// of this element are being drawn.
        /// </summary>
        public bool IsDrawing
        {
            get
            {
                // True while this element or any ancestor is inside DrawElement.
                if ( this.drawing )
                    return true;

                if ( null == this.parentElement )
                    return false;

                return parentElement.IsDrawing;
            }
        }

		#endregion // IsDrawing

		#region Dispose

		/// <summary>
		/// Release any resources owned by this element.
		/// </summary>
        protected override void OnDispose()
        {
			// The panning state is static and its timer handlers are bound to this element.
			// Disposing the panning element without stopping would leave the timers ticking
			// against it.
			if ( mousePanningParams.panningElement == this )
				this.StopPanning( );

			// Dispose of the child elements.
			//
			if ( null != this.childElementsCollection )
			{
				for ( int i = 0; i < this.childElementsCollection.Count; i++ )
				{
					UIElement child = this.childElementsCollection[i];
					if ( null != child )
						child.Dispose( );
				}

                this.childElementsCollection = null;
			}
        }

		#endregion // Dispose

		#region PositionChildElements

		/// <summary>
		/// Called when the element is effectively verified
		/// </summary>
		protected virtual void PositionChildElements() 
        {
		}

		#endregion // PositionChildElements

		#region VerifyChildElements (void)

        /// <summary>
        ///  Calls the <see cref="VerifyChildElements(Boolean)"/> method of this assuming recursing is to be used
        /// </summary>
        public void VerifyChildElements()
        {
            this.VerifyChildElements(true);
        }


        /// <summary>
        /// Verifies the child elements.
        /// </summary>
        /// <param name="recursive">True to recursively check child elements.</param>
		public void VerifyChildElements( bool recursive )
		{
            // Cache graphics while the elements are being verified.
            // 
            // NOTE: This will also cause any elements being verified below to be cached as well
            // because this is a nested caching operation
            //
            DrawUtility.BeginGraphicsCaching();

			// EndGraphicsCaching always pairs with the Begin call above, even when a creation
			// filter or PositionChildElements throws.
			try
			{
				// ControlElement is null for an element not attached to a control element. The
				// overload below dereferences it, so verification needs an attached element.
				this.VerifyChildElements( this.ControlElement, recursive );
			}
			finally
			{
                DrawUtility.EndGraphicsCaching();
			}
		}

        /// <summary>
        /// Used internamlly (and may be overriden by derived classes) to verify the child elements. If the child element is dirtied
        /// will call <see cref="PositionChildElements"/> to create/position child elements.
        /// </summary>
        /// <param name="controlElement">The containing control element </param>
        /// <param name="recursive">True to recursively call <see cref="VerifyChildElements(ControlUIElementBase,Boolean)"/> on child elements</param>
        protected virtual void VerifyChildElements( ControlUIElementBase controlElement, bool recursive )
		{
			// Do our children if we're dirty
			//
			bool dirty = this.childElementsCollectionDirty;

			// The dirty flag is reset before the creation filter is called so that the
			// filter gets a chance to be called the next time the element is dirtied.
			//
			if ( dirty )
			{
				// The flag is cleared before the creation filter runs. A filter that dirties the
				// element again then triggers another pass next time, instead of being lost.
				this.childElementsCollectionDirty = false;

				// Give the creation filter a chance to create the child elements itself.
				//
				if ( controlElement.UltraControl.CreationFilter != null )
				{
					// A filter that returns true replaces PositionChildElements.
					// AfterCreateChildElements is not called, and the children are not verified in
					// this pass.
					if ( controlElement.UltraControl.CreationFilter.BeforeCreateChildElements( this ) )
						return;
				}
				this.PositionChildElements();

				if ( controlElement.UltraControl.CreationFilter != null )
				{
					controlElement.UltraControl.CreationFilter.AfterCreateChildElements( this );
				}
            }

			// Having guaranteed that our sizes our correct,
			// ask our children to do the same
			//
			if ( recursive && null != childElementsCollection )
			{
				// The collection is read after PositionChildElements, so the recursion reaches the
				// children it has just built or repositioned.
				for ( int i = 0; i < childElementsCollection.Count; i ++ )
				{
					childElementsCollection[i].VerifyChildElements( controlElement, recursive );
				}
			}
		}


		#endregion // VerifyChildElements (void)

		#region Rect
		
		/// <summary>
        /// Returns the rect of the element as positioned relative to its parent.
		/// </summary>
		/// <remarks>
        /// <p class="body">
        /// When a rect is assigned to this method the <see cref="UIElement"/> will re-position itself and its child elements
        /// accordingly to fit within the new rect. Note that only the height and width of the provided rect will be used. 
        /// In other words, the elements Rect property itself cannot be be used to reposition an element.</p>
        /// <p class="body">
        /// <see cref="Offset(Int32,Int32,Boolean)"/> can be used to 
        /// reposition an element and optionally all its child elements instead if needed.
        /// </p></remarks>
        public virtual System.Drawing.Rectangle Rect
		{
			get{ return this.rectValue;	}
			set
			{
				// Setting Rect only marks the children dirty. It neither repaints nor repositions
				// anything until VerifyChildElements runs.
				this.rectValue = value;
				this.childElementsCollectionDirty = true;
			}
		}

		#endregion // Rect
		
		#region Offset

		/// <summary>
		/// Adjusts the bounds of this element and all child elements. This is equivalent to Offset(deltaX, deltaY, true)
		/// </summary>
		/// <param name="deltaX">Amount to offset the x coordinate left/right.</param>
		/// <param name="deltaY">Amount to offset the x coordinate up/down.</param>
        /// <seealso cref="Offset(Int32,Int32,Boolean)"/>
        public void Offset(int deltaX, int deltaY)
		{
			this.Offset( deltaX, deltaY, true );
		}

		/// <summary>
		/// Adjusts the bounds of the element. This can also be called to adjust all child rects.
		/// </summary>
		/// <param name="deltaX">Amount to offset the x coordinate left/right.</param>
		/// <param name="deltaY">Amount to offset the x coordinate up/down.</param>
        /// <param name="recursive">True to recursively call Offset to adjust child elements bounds. If this is false only the bounds of the element will be adjusted.</param>
		/// <seealso cref="Offset(Int32,Int32)"/>
		public virtual void Offset(int deltaX, int deltaY, bool recursive)
		{
			// Leave early if nothing is being done
			//
			if ( deltaX == 0 && deltaY == 0 )
				return;

			// Adjust this rectangle;
			//
			this.rectValue.Offset( deltaX, deltaY );

			// Adjust the children's rect as well if requested
			//
			if ( recursive && null != this.childElementsCollection )
			{
				// Child rects are not derived from the parent's, so they are moved by the same
				// amount. With recursive false, only this element moves and its children keep
				// their rects.
				for ( int i = 0; i < this.childElementsCollection.Count; i ++ )
				{
					this.childElementsCollection[i].Offset( deltaX, deltaY, recursive );
				}
			}
		}

		#endregion // Offset
		
		#region Parent
        
		/// <summary>
        /// Returns the parent <see cref="UIElement"/>
		/// </summary>
		public UIElement Parent
        {
			get{ return this.parentElement; }
		}


		#endregion // Parent

		#region SetParent

		/// <summary>
		/// Allows subclasses to change their parents directly. Used to maintain compatibility with old elements
		/// which may have been dynamically created to model new classes
		/// </summary>
		/// <param name="parent"></param>
        protected void SetParent( UIElement parent )
		{
			this.parentElement = parent;
		}

		#endregion SetParent
		
		#region InternalSetElementsChanged

		/// <summary>
		/// Called when the elements for an element have changed to either discard any child elements
		/// that may exist or to allow them to be redetermined
		/// </summary>
        protected virtual void InternalSetElementsChanged()
		{
			if ( null != this.parentElement )
				this.parentElement.InternalSetElementsChanged();
		}

		#endregion // InternalSetElementsChanged
		
		#region DirtyChildElements

		/// <summary>
		///  Equivalent to calling DirtyChildElements(true)
		/// </summary>
        public void DirtyChildElements()
		{
			this.DirtyChildElements( true );
		}

		/// <summary>
		/// Invalidate this's child elements.
		/// </summary>
		/// <param name="invalidate">True to invalidate the control region.</param>
		public void DirtyChildElements( bool invalidate )
		{
			// Marking dirty takes effect at the next VerifyChildElements, for example at the next
			// draw.
			this.childElementsCollectionDirty = true;

			if ( invalidate )
				this.Invalidate();

			// InternalSetElementsChanged climbs to the root, so overrides anywhere in the ancestor
			// chain are notified.
			this.InternalSetElementsChanged();
		}
		#endregion // DirtyChildElements

		#region InternalCursorFromAppearance

		/// <summary>
		/// Returns the cursor given the appearance
		/// </summary>
		/// <param name="appData">Appearance data object to pull the information from.</param>
		/// <returns>Cursor for given Appearance object.</returns>
        protected Cursor InternalCursorFromAppearance( AppearanceData appData )
		{	
			return null;
		}
		#endregion // InternalCursorFromAppearance

		#region Control

		/// <summary>
		/// Get the Control associated with this UIElement. This may be null.
		/// </summary>
		public virtual System.Windows.Forms.Control Control
		{
			get
			{
				if ( null != this.parentElement )
					return this.parentElement.Control;

				return null;
			}
		}
		#endregion // Control

		#region ContinueDescendantSearch

		/// <summary>
		/// Helper method indicating if an element that does not have the primary context should continue
		/// the descendant search
		/// </summary>
		/// <param name="type">Type of element being searched for.</param>
		/// <param name="contexts">
		/// Associated contexts with the type parameter. The structure information includes more information.
		/// The description of the parameter is as follows:
		/// 
		/// If contexts are supplied:
		/// Each context and its associated type are checked. If a supplied type matches the type of an elements primary context then the supplied
		/// context must match the associated primary context for the element to be returned. If no match is found
		/// for a supplied type, then the element is returned. For example, if the GetDescendant method is called with
		/// a GridBag type and a specific GridBag and that GridBag is not part of the rows collection, then each row
		/// does not have the primary context (i.e. a GridBag context) and the element is returned. It is also important
		/// to note that a context as well as any cell elements that were created are also returned when a context parameter
		/// is included with the type. So if the GetDescendant is called with a Row and a specific row, and the row is located
		/// as part of the GridBag, then other GridBags will also return a match and the cell elements will be included with
		/// the GridBag element as part of the descendant search.
		/// </param>
		/// <returns>
		/// If the element is not the descendant type searched for but should continue 
		/// searching its child elements it returns true. It should return false when it does
		/// not have the primary context of any of the types supplied in the contexts parameter.
		/// </returns>
        protected virtual bool ContinueDescendantSearch(System.Type type, object[] contexts)
		{
			// Without a primary context or any contexts to filter on, nothing can rule this
			// subtree out.
			if ( (this.context == null) || (contexts == null) )
				return true;

			Type primaryContext = this.context.GetType();

			// give DateTime elements the benefit of this if you pass in null as the context
			// this will cause all dates to be returned but give the calendar the ability to
			// return custom elements per day
			//
			if ( primaryContext == typeof(System.DateTime) )
                return true;

			// Entries in contexts must not be null, because GetType is called on each one.
			for ( int i = 0; i < contexts.Length; ++i )
			{
				if ( primaryContext == contexts[i].GetType() )
					return (this.context == contexts[i]);
			}
			
			return true;
		}
		#endregion // ContinueDescendantSearch

		#region GetDescendant

		/// <summary>
		/// Returns the first child element (or descendant) that matches or is of the specified type. 
		/// </summary>
		/// <param name="type">Type of element being searched for.</param>
		/// <param name="context">Context of the element being searched for.</param>
		/// <returns>
		/// The first element matching or descendant of the specified type and contexts. If no element is found, null is returned. Be sure to carefully
		/// test against null when using this method to determine if a specific element type and the
		/// associated context was found. The UIElements themselves may return null on some occasions 
		/// and may be affected by the context as settings on the element may vary based on the associated 
		/// context values.
		/// </returns>
		public virtual UIElement GetDescendant( System.Type type, Object context )
		{
			// A null context means no context filtering, not a search for a null context.
			object[] contexts = null;
			if ( context != null )
			{
				contexts = new object[1];
				contexts[0] = context;
			}
			return this.GetDescendant( type, contexts );
		}

		/// <summary>
		/// Returns the first child element (or descendant) that matches or is of the specified type. 
		/// </summary>
		/// <param name="type">Type of element being searched for.</param>
		/// <returns>
		/// The first element matching or descendant of the specified type. If no element is found, null is returned. Be sure to carefully
		/// test against null when using this method to determine if a specific element type was found. The UIElements
		/// themselves may return null on some occasions and may be affected by the context as
		/// settings on the element may vary based on the associated context values. For example,
		/// the following method GetDescendant( typeof( UltraGridCell )) which would return the cell element that
		/// does not take any context values into account when searching for a specific descendant element. Other elements
		/// such as GetDescendant( typeof( UltraGridRow )) could return different elements depending on the context (i.e. the
		/// grid bag that the rows were a part of when it was called or null if the above method was used).
		/// </returns>
		public virtual UIElement GetDescendant( System.Type type )
		{
			return this.GetDescendant( type, (object[])null );
		}

		/// <summary>
		/// Returns the first child element (or descendant) that matches or is of the specified type. 
		/// </summary>
		/// <param name="type">Type of element being searched for.</param>
		/// <param name="contexts">
		/// Associated contexts with the type parameter. The structure information includes more information.
		/// The description of the parameter is as follows:
		/// 
		/// If contexts are supplied:
		/// Each context and its associated type are checked. If a supplied type matches the type of an elements primary context then the supplied
		/// context must match the associated primary context for the element to be returned. If no match is found
		/// for a supplied type, then the element is returned. For example, if the GetDescendant method is called with
		/// a GridBag type and a specific GridBag and that GridBag is not part of the rows collection, then each row
		/// does not have the primary context (i.e. a GridBag context) and the element is returned. It is also important
		/// to note that a context as well as any cell elements that were created are also returned when a context parameter
		/// is included with the type. So if the GetDescendant is called with a Row and a specific row, and the row is located
		/// as part of the GridBag, then other GridBags will also return a match and the cell elements will be included with
		/// the GridBag element as part of the descendant search.
		/// </param>
		/// <returns>
		/// The first element matching or descendant of the specified type and contexts. If no element is found, null is returned. Be sure to carefully
		/// test against null when using this method to determine if a specific element type and the
		/// associated context was found. The UIElements themselves may return null on some occasions 
		/// and may be affected by the context as settings on the element may vary based on the associated 
		/// context values.
		/// </returns>
		public virtual UIElement GetDescendant( System.Type type, Object[] contexts )
		{
			// check the type of context against each of the contexts passed in to
			// make sure ours matches
			//
			if ( IsContextOfType(this, type) )
			{
				// Every supplied context must be found on this element or an ancestor, through
				// HasContext. A type match with any context mismatch returns null without
				// searching this element's children.
				bool isMatch = true;
				for ( int i = 0; (contexts != null) && (i < contexts.Length); i++ )
				{
					if ( !this.HasContext( contexts[i] ) )
					{
						isMatch = false;
						break;
					}
				}
				if ( !isMatch )
					return null;
				else
					return this;
			}
				
			// process only if these are children
			//
			if ( this.HasChildElements )
			{
				// The pruning check runs only when there are children, and only for elements that
				// are not of the searched type.
				if ( !this.ContinueDescendantSearch(type, contexts) )
					return null;

				// iterate each child
				//
				for ( int i = 0; i < this.childElementsCollection.Count; i++ )
				{
					// recurse and check
					//
					UIElement retElement = childElementsCollection[i].GetDescendant( type, contexts);

					if ( null != retElement )
						return retElement;
				}
			}

			return null;
		}
		#endregion // GetDescendant

		#region HasContext

		/// <summary>
		/// Return true if the specified context is the element's context, or
		/// if the element is a child of the element with context.
		/// </summary>
		/// <param name="context">Object with which to compare to the local context.</param>
		/// <returns>True if it has the specified context.</returns>
        public bool HasContext(object context)
		{
			return this.HasContext( context, true );
		}
		#endregion // HasContext

		#region SelectableItem
		/// <summary>
		/// ISelectableItem associated with this element or the parent element, which is selectable (implements ISelectableItem)
		/// </summary>
		public virtual Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				// The nearest context in the chain that implements ISelectableItem is returned,
				// starting with this element's own.
				if ( null != this.context && this.context is Infragistics.Shared.ISelectableItem )
				{
					return (Infragistics.Shared.ISelectableItem)this.context;
				}

				if ( null != this.parentElement )
					return this.parentElement.SelectableItem;

				return null;
			}
		}
		#endregion SelectableItem
		
		#region HasContext

		/// <summary>
		/// Return true if the specified context has the passed in context as its
		/// PrimaryContext, or if an ancestor element has that context.
		/// </summary>
		/// <param name="context">Object with which to compare to the local context.</param>
		/// <param name="checkParentElementContexts">check parent elements</param>
		/// <returns>True if it has the specified context.</returns>
        public bool HasContext(object context, bool checkParentElementContexts)
		{
			// context must not be null, because Equals and GetType are called on it. The lookup is
			// by the context's exact runtime type, through IsContextOfType, so a context of a
			// derived type also matches.
			return (context.Equals( this.GetContext( context.GetType(), checkParentElementContexts ) ));
		}
		#endregion // HasContext

		#region GetContext(void)

		/// <summary>
		/// Returns the context for this element. This will either be the context for this
		/// element itself which was assigned when the element is created in CreateChildElements
		/// or the context for an ancestor.
		/// </summary>
		/// <returns>The context for this element or an ancestor.</returns>
        public object GetContext()
		{
			return this.GetContext(null);
		}
		#endregion // GetContext(void)

		#region GetContext(Type)

		/// <summary>
		/// Returns the context for this element. This will either be the context for this
		/// element itself which was assigned when the element is created in CreateChildElements
		/// or the context for an ancestor but is filtered to only return a context for the
		/// specified type.
		/// GetContext(type) is hierarchical since it will search its parent contexts for a
		/// matching type if it or its immediate context is not the correct type. So, for example,
		/// if a cell cannot find a column context it will go up to its row parent and search
		/// its context and then up the chain of its grandparents (band, rowsCollection, gridBag) in
		/// search of a match. This is also true for a GridBag looking for a context of type RowScrollRegion.
		/// </summary>
		/// <returns>The context for this element or an ancestor matching a specified type.</returns>
        public object GetContext(System.Type type)
		{
			return this.GetContext(type, true);
		}
		#endregion // GetContext(Type)

		#region GetContext(Type, Boolean)

		/// <summary>
		/// Returns the context for this element. This will either be the context for this
		/// element itself which was assigned when the element is created in CreateChildElements
		/// or the context for an ancestor but is filtered to only return a context for the
		/// specified type.
		/// GetContext(type) is hierarchical since it will search its parent contexts for a
		/// matching type if it or its immediate context is not the correct type. So, for example,
		/// if a cell cannot find a column context it will go up to its row parent and search
		/// its context and then up the chain of its grandparents (band, rowsCollection, gridBag) in
		/// search of a match. This is also true for a GridBag looking for a context of type RowScrollRegion.
		/// </summary>
		/// <param name="type">Type of element on which to base the context determination.</param>
        /// <param name="checkParentElementContexts">Set to true to check parent element contexts.</param>
		/// <returns>The context for this element or an ancestor matching a specified type.</returns>
        public virtual object GetContext(System.Type type, bool checkParentElementContexts)
		{
			// If we have a context and either the passed in type is null or our context
			// match the passed in type then return our context.
			// if no type was passed in or if our context does not match the passed in type then,
			// recursively call this method on our parent element if we have one using the
			// same logic to determine if we have a context to return.
			//
			if ( null != this.context && (null == type || IsContextOfType(this.context, type)) )
				return this.context;

			// The parent call goes through GetContext(type), which always checks further
			// ancestors. checkParentElementContexts therefore only controls whether the search
			// leaves this element.
			if ( null != this.parentElement && checkParentElementContexts )
                return this.parentElement.GetContext( type );

			// as a last resort, return null
			//
			return null;
		}

		#endregion // GetContext(Type)

		#region HasChildElements

		// determine whether we have children
		//
		/// <summary>
		/// Returns true if there are child elements
		/// </summary>
		public bool HasChildElements
        {
			get{ return null != childElementsCollection && childElementsCollection.Count > 0; }
		}
		#endregion // HasChildElements

		#region HasChildElementsCollection
	    
		/// <summary>
		/// Internal indication of whether the child element collection has been created.
		/// </summary>
        internal bool HasChildElementsCollection
		{
			get{ return this.childElementsCollection != null; }
		}
		#endregion // HasChildElementsCollection

		#region Cursor
		/// <summary>
		/// Cursor Associated with the element
		/// </summary>
		public virtual Cursor Cursor
		{
			get
			{
				// A fresh appearance is built on each read, and only the Cursor property is
				// requested. Without a cursor the parent's is used, and the result is null at the
				// root.
				AppearanceData appData = new AppearanceData(); 
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;

				this.InitAppearance( ref appData, ref requestedProps );

				if ( appData.Cursor != null )
					return appData.Cursor;
				
				// if we dont have a cursor value then return the cursor of the parent
				//
				if ( null !=  this.parentElement )
					return this.parentElement.Cursor;

				return null;
			}
		}
		#endregion // Cursor

		#region OnMouseDown
		/// <summary>
		/// Called when the mouse is pressed down while over this element
		/// </summary>
		/// <param name="e">An object containing information about the event.</param>
		/// <param name="adjustableArea">The element is adjustable.</param>
		/// <param name="captureMouseForElement">If an element should capture the mouse it should be assigned here</param>
        /// <returns>Returns true if the event has been handled</returns>
        protected internal virtual bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
			// The cursor is saved on every mouse down, not only for middle-button panning.
			// StopPanning restores it on every mouse up and capture abort.
			mousePanningParams.oldCursor = Cursor.Current;

			bool supportsVerticalPanning = this.SupportsVerticalMousePanning;
			bool supportsHorizontalPanning = this.SupportsHorizontalMousePanning;

			if ( supportsVerticalPanning || supportsHorizontalPanning )
				if ( e.Button == MouseButtons.Middle )
				{
					// A middle-button press on an element that pans starts panning here. The
					// element takes capture, the marker is shown at the current screen position,
					// and the event is not passed to the parent.
					mousePanningParams.originMarker = new OriginMarker( this.Control as UltraControlBase, supportsVerticalPanning, supportsHorizontalPanning );
					captureMouseForElement = this;

					// OnDispose compares against this to stop panning when the panning element
					// goes away. Otherwise the timers would keep calling handlers bound to a
					// disposed element.
					mousePanningParams.panningElement = this;

					mousePanningParams.origin = System.Windows.Forms.Cursor.Position;
					mousePanningParams.originMarker.ShowMarker( mousePanningParams.origin );

					System.Windows.Forms.Cursor.Current = this.GetPanCursor( supportsVerticalPanning, supportsHorizontalPanning );

					if ( supportsVerticalPanning )
					{
						mousePanningParams.vertTimer = Utilities.CreateTimer( );
						mousePanningParams.vertTimerTickHandler = new EventHandler( this.OnVertTimerTick );
						mousePanningParams.vertTimer.Tick += mousePanningParams.vertTimerTickHandler;
						// A 1 ms first interval makes the first tick come almost at once. Each
						// tick then sets the real interval from the pointer distance.
						mousePanningParams.vertTimer.Interval = 1;
						mousePanningParams.vertTimer.Start( );
					}

					if ( supportsHorizontalPanning )
					{
						mousePanningParams.horzTimer = Utilities.CreateTimer( );
						mousePanningParams.horzTimerTickHandler = new EventHandler( this.OnHorzTimerTick );
						mousePanningParams.horzTimer.Tick += mousePanningParams.horzTimerTickHandler;
						mousePanningParams.horzTimer.Interval = 1;
						mousePanningParams.horzTimer.Start( );
					}

					return true;
				}

			if ( this.parentElement != null )
                return this.parentElement.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            return false;
        }

		#endregion // OnMouseDown

		#region OnMouseMove
        /// <summary>
        /// Called when the mouse is moved over this element
        /// </summary>
        /// <param name="e">An object containing information about the event.</param>
        protected internal virtual void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
        {
            if ( this.parentElement != null )
                this.parentElement.OnMouseMove( e );
        }
		#endregion // OnMouseMove

		#region OnMouseUp
        /// <summary>
        /// Called when the mouse button has been lifted over this element.
        /// </summary>
        /// <param name="e">An object containing information about the event.</param>
        protected internal virtual bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
			// Every mouse up ends any active pan, whichever element receives it.
			this.StopPanning( );

            return this.parentElement != null && this.parentElement.OnMouseUp( e );
        }
		#endregion // OnMouseUp

		#region OnMouseWheel
		/// <summary>
		/// Called when the mouse wheel spins over this element; the default hands it to the parent element.
		/// </summary>
		/// <returns>True if the wheel was handled.</returns>
		protected internal virtual bool OnMouseWheel( System.Windows.Forms.MouseEventArgs e, int scrollLines, int scrollChars )
		{
			return this.parentElement != null && this.parentElement.OnMouseWheel( e, scrollLines, scrollChars );
		}
		#endregion // OnMouseWheel

		#region OnMouseHover
        /// <summary>
        /// Called when the mouse hovers over the element
        /// </summary>
        protected internal virtual void OnMouseHover( )
        {
            if ( this.parentElement != null )
                this.parentElement.OnMouseHover( );
        }
		#endregion // OnMouseHover

		#region OnMouseEnter
        /// <summary>
        /// Called when the mouse moves into the element
        /// </summary>
        protected internal virtual void OnMouseEnter()
        {
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave
        /// <summary>
        /// Called when the mouse moves back out of the element
        /// </summary>
        protected internal virtual void OnMouseLeave()
        {
		}
		#endregion // OnMouseLeave

		#region OnClick

		/// <summary>
		/// Called when an element is clicked on. When this is overridden an element can determine if it should handle the
		/// click event or pass this call up to its parent.
		/// </summary>
        protected internal virtual void OnClick()
		{
			// Pass this to our parent if we have one.
			//
			if( this.parentElement != null )
				this.parentElement.OnClick( );
		}
		#endregion // OnClick

		#region OnDoubleClick
		/// <summary>
		/// Called when a double click occurs and this element is the ElementFromPoint
		/// </summary>
		/// <param name="adjustableArea">True if mouse cursor is over an adjustable area</param>
        protected internal virtual void OnDoubleClick( bool adjustableArea )
        {
			// Pass this to our parent if we have one.
			//
			if( this.parentElement != null )
				this.parentElement.OnDoubleClick( false );

		}
		#endregion // OnDoubleClick

		#region OnCaptureAborted

		/// <summary>
		/// Invoked when the element had mouse capture but the capture was aborted
		/// </summary>
        protected internal virtual void OnCaptureAborted( )
		{
			this.StopPanning( );

			if ( null != this.parentElement )
				this.parentElement.OnCaptureAborted( );
		}		

		#endregion OnCaptureAborted
		
		#region Invalidate
		/// <summary>
		/// Equivalent to calling Invalidate(false)
		/// </summary>
        public virtual void Invalidate()
		{
			this.Invalidate( false );
		}

		/// <summary>
		/// Invalidate the associated control region based on the Rect property.
		/// </summary>
		/// <param name="update">True to perform an immediate update.</param>
        public virtual void Invalidate( bool update )
		{
			Control control = this.Control;

			// don't bother invalidating the control if it is currently being updated
			//
			UltraControlBase ultraControl = control as UltraControlBase;
			// No invalidation while the owning control reports that it is updating.
			if ( null != ultraControl && ultraControl.IsUpdating )
				return;

			// If the owning control is null then cannot invalidate its
			// associated region.
			//
			if ( null != control)
			{
				// Rect must not be empty or invalidation is not required.
				//
				if (!this.Rect.Size.IsEmpty)
				{
					// Rect is passed as-is to the control, so it is treated as the control's
					// client coordinates.
					control.Invalidate(this.Rect);
					if (update)
						control.Update();
				}
			}
		}
		#endregion // Invalidate

		#region GetCommonAncestor

		/// <summary>
		/// Returns the first ancestor that both UIElements have in common, or null if neither has
		/// been attached to a control yet
		/// </summary>
		/// <param name="element1">UIElement for which to find its lineage.</param>
		/// <param name="element2">Another UIElement for which to find its lineage.</param>
        public static UIElement GetCommonAncestor(UIElement element1, UIElement element2)
		{
			// Each element's depth counts the levels up to its root, which has depth 0.
			if (element1 == null || element2 == null)
				return null;

			// get the nest depth of each
			//
			int nestDepth1 = element1.NestDepth;
			int nestDepth2 = element2.NestDepth;

			// reduce the deeper one until we have the levels equal
			//
			while (nestDepth1 != nestDepth2)
			{
				if (nestDepth1 > nestDepth2)
				{
					element1 = element1.parentElement;
					nestDepth1--;
				}
				else
				{
					element2 = element2.parentElement;
					nestDepth2--;
				}
			}

			// if they're equal now then we're done
			//
			if (element1 != element2)
			{
				// otherwise reduce them both and compare till they're equal
				//
				for ( ; nestDepth1 > 0; nestDepth1--, nestDepth2--)
				{
					element1 = element1.parentElement;
					element2 = element2.parentElement;
					if (element1 == element2)
						return element1;
				}

				return null;
			}
			return element1;
		}
		#endregion // GetCommonAncestor

		#region NestDepth

		/// <summary>
		/// Returns the number of levels from the parent ControlElement (ControlElement = 0)
		/// </summary>
        public int NestDepth
		{
			get
			{
				if (this.parentElement == null)
				{
					return 0;
				}
				else
				{
					// Recomputed on every read by walking to the root, so the cost grows with the
					// depth.
					return this.parentElement.NestDepth + 1;
				}
			}
		}
		#endregion // NestDepth

		#region GetAncestor

		/// <summary>
		/// Returns the nearest ancestor (include self) of the specified type.
		/// </summary>
		/// <param name="type">Type of Ultra elements returned from this method. e.g. &lt;c&gt;typeof(UltraDropDownEditorElement)&lt;/c&gt;.</param>
		/// <returns>The nearest element of the specified type, or null.</returns>
		public UIElement GetAncestor( Type type )
		{
			// The element itself is checked first, and subclasses and implemented interfaces also
			// match.
			if ( UIElement.IsContextOfType(this, type) )
				return this;
			else
			{
				if ( null == this.parentElement )
					return null;

				return this.parentElement.GetAncestor( type );
			}
		}

		#endregion GetAncestor

		#region HasAncestor

		/// <summary>
		/// Returns true if the specified UIElement is an ancestor of this element.
		/// </summary>
		/// <param name="ancestor">Element which to find in the ancestors</param>
		/// <returns>Whether ancester. true if found. False otherwise</returns>
        public bool HasAncestor( UIElement ancestor )
        {
            // A null ancestor matches the null parent at the root, so HasAncestor(null) is true
            // for any element.
            if ( ancestor == this.parentElement )
                return true;

            if ( null == this.parentElement )
                return false;

            return this.parentElement.HasAncestor( ancestor );
        }

		#endregion HasAncestor

		#region GetAdjustmentRange
		/// <summary>
		/// Returns the range in pixels in which an element MAY be adjusted
		/// </summary>
		/// <param name="point">(In control coordinces) The mouse position to check.</param>
		/// <param name="range">Start and end of the range within which this element may be adjusted</param>
		public virtual void GetAdjustmentRange( System.Drawing.Point point, out UIElementAdjustmentRangeParams range )
		{
			range = new UIElementAdjustmentRangeParams();
		}
		#endregion // GetAdjustmentRange

		#region GetAdjustableCursor
		/// <summary>
		/// Returns the Cursor that should be used if the given point is in an adjustable area
		/// </summary>
		/// <param name="point">Point to check for adjustment</param>
		/// <returns>Cursor if point is in the adjustable area, null otherwise</returns>
        public virtual Cursor GetAdjustableCursor(Point point)
		{
			// return null to indicate default treatment
			//
			return null;
		}
		#endregion // GetAdjustableCursor

		#region ChildElements

		/// <summary>
		/// Returns the collection of child elements. This will verify the existence of the element.
		/// </summary>
		public UIElementsCollection ChildElements
        {
			get
			{
				// Created on first access with ChildElementArrayCapacity. Use HasChildElements or
				// HasChildElementsCollection to test without creating it.
				if ( null == this.childElementsCollection )
				{
					this.childElementsCollection = new UIElementsCollection( this.ChildElementArrayCapacity );
				}

				return this.childElementsCollection;
			}
		}
		#endregion // ChildElements

		#region ChildElementArrayCapacity

		/// <summary>
		/// Returns the initial capacity of the child elements array. 
		/// </summary>
        protected virtual int ChildElementArrayCapacity
		{
			// Most elements have few children, so the collection starts small.
			get{ return 3; }
		}
		#endregion // ChildElementArrayCapacity

		#region PrimaryContext
		// a protected property to set and return the context
		//
		/// <summary>
		/// Gets/sets the primary context for this UIElement that is initialized by the constructor.
		/// This value is considered the primary context and will be cached by virtue of the parent
		/// hierarchy in the GetContext( Type ) method when searching for a particular context type.
		/// This allows the user to search against parent contexts by calling GetContext( Type )
		/// versus having this one stored in a container and checking against those values.
		/// </summary>
        protected object PrimaryContext
        {
            get
            {
                return this.context;
            }
            set
            {
                this.context = value;
            }
        }
		#endregion // PrimaryContext

		#region ControlElement

		/// <summary>
		/// Returns the control element that contains this element (or this element if it is the control element).
		/// </summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				if ( this is ControlUIElementBase )
					return this as ControlUIElementBase;

				if ( null != this.parentElement )
					return this.parentElement.ControlElement;

				return null;
			}
		}

		#endregion // ControlElement

		#region Print

		/// <summary>
		/// Draws this element for printing without double buffering or alpha blending.
		/// </summary>
		/// <param name="graphics">Object to draw on.</param>
		/// <param name="clipText">True to clip the text.</param>
		public virtual void Print( Graphics graphics, bool clipText )
		{
			// Printing uses the element's Rect as the invalid area, with no double buffering and
			// alpha blending disabled.
			DrawHelper(graphics, this.Rect, false, AlphaBlendMode.Disabled, clipText, false);
		}

		#endregion // Print

		#region Draw

		/// <summary>
		/// Draw's this element.
		/// </summary>
		/// <param name="graphics">Object to draw on.</param>
		/// <param name="invalidRectangle">Invalid rectangle in which to paint.</param>
		/// <param name="doubleBuffer">True to double buffer the drawing of the element.</param>
		/// <param name="isAlphaBlendingSupported">Enables/disables the use of alpha blending during drawing.</param>
		/// <param name="forceDrawAsFocused">Flag that is used to force the rendering of the element as if it has focus.</param>
        [Obsolete("This method has been deprecated. Additional overloads that accept an 'AlphaBlendMode' have been added and should be used instead.", false )]
        public virtual void Draw( System.Drawing.Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, bool isAlphaBlendingSupported, bool forceDrawAsFocused )
		{
            // The obsolete bool maps to Enabled or Disabled, and text is not clipped.
            DrawHelper(graphics, invalidRectangle, doubleBuffer, isAlphaBlendingSupported ? AlphaBlendMode.Enabled : AlphaBlendMode.Disabled, false, forceDrawAsFocused);
		}

		/// <summary>
		/// Draw's this element.
		/// </summary>
		/// <param name="graphics">Object to draw on.</param>
		/// <param name="invalidRectangle">Invalid rectangle in which to paint.</param>
		/// <param name="doubleBuffer">True to double buffer the drawing of the element.</param>
		/// <param name="isAlphaBlendingSupported">Enables/disables the use of alpha blending during drawing.</param>
		[Obsolete("This method has been deprecated. Additional overloads that accept an 'AlphaBlendMode' have been added and should be used instead.", false) ]
        public virtual void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, bool isAlphaBlendingSupported )
		{
		    DrawHelper(graphics, invalidRectangle, doubleBuffer, isAlphaBlendingSupported ? AlphaBlendMode.Enabled : AlphaBlendMode.Disabled, false, false);
		}

		/// <summary>
		/// Draw's this element.
		/// </summary>
		/// <param name="graphics">Graphcis object on which to draw.</param>
		/// <param name="invalidRectangle">Invalid rectange in which to paint.</param>
		/// <param name="doubleBuffer">True to double buffer the drawing of the element.</param>
		/// <param name="alphaBlendMode">Specifies how alpha blending is used on the element.</param>
		/// <param name="forceDrawAsFocused">Flag that is used to force the rendering of the element as if it has focus.</param>
        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool forceDrawAsFocused)
		{
            DrawHelper(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, forceDrawAsFocused);
		}

		/// <summary>
		/// Draw's this element.
		/// </summary>
		/// <param name="graphics">Object to draw on.</param>
		/// <param name="invalidRectangle">Invalid rectangle in which to paint.</param>
		/// <param name="doubleBuffer">True to double buffer the drawing of the element.</param>
		/// <param name="alphaBlendMode">Specifies how alpha blending is used on the element.</param>
		public virtual void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
		    DrawHelper(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, false);
		}

        private void DrawHelper(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool clipText, bool forceDrawAsFocused)
        {
            AppearanceData appearanceData = new AppearanceData();
            DrawCache drawCache = new DrawCache(graphics, this, alphaBlendMode, doubleBuffer);
            // Only use themes if the drawing control uses themes.
            bool drawWithThemes = !this.ControlElement.IsPrint && this.ControlElement.UltraControl.SupportThemes && XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed;
            UIElementDrawParams drawParams = new UIElementDrawParams(this, drawCache, invalidRectangle, ref appearanceData, clipText, drawWithThemes, forceDrawAsFocused);

            // A root element draws with an empty default appearance. Any other element starts from
            // its ancestors' resolved appearance, so drawing a subtree alone looks the same as
            // drawing it within the whole control.
            if (this.Parent != null)
                drawParams.AppearanceData = this.ResolveParentAppearance();

            // Cleared so that only elements drawn in this pass can set it again in DrawElement.
            drawParams.ControlElement.LastElementWithFocus = null;
            
            // The cache is disposed once the whole subtree has been drawn, even if drawing throws.
            using(drawCache)
            this.DrawElement(ref drawParams);
        }

        /// <summary>
        /// The ancestors are pushed from the parent up, so popping applies the root first. Each
        /// nearer ancestor's own appearance then overrides what it inherits. The result becomes the
        /// default for this element in DrawHelper.
        /// </summary>
        private AppearanceData ResolveParentAppearance()
        {
            // build up the hierarchy of the elements
            Stack parents = new Stack(this.NestDepth);
            UIElement element;

            for (element = this.Parent; element != null; element = element.Parent)
                parents.Push(element);

            AppearanceData appData = new AppearanceData();

            // go through each parent from the top down
            while (parents.Count > 0)
            {
                element = parents.Pop() as UIElement;

                if (element != null)
                    appData = element.InitializeDrawAppearance(ref appData);
            }
            return appData;
        }
	
		#endregion // Draw

		#region ClipSelf

		/// <summary>
		/// Returns true to have the region retrieved by the Region property used to restrict drawing
		/// to the element and any child elements as well as restrict hit testing to the region.
		/// </summary>
        protected virtual bool ClipSelf
        {
			get{ return false; }
		}
		#endregion // ClipSelf

		#region ClipChildren

		/// <summary>
		/// Returns true if the ClipRectChildren should be used to restrict the drawing
		/// of the children and to restrict hit testing.
		/// </summary>
        protected virtual bool ClipChildren
        {
			get{ return false; }
		}
		#endregion // ClipChildren

		#region ClipRectChildren

		/// <summary>
		/// Returns the rectangle to use to clip the drawing of child elements 
		/// and child hit testing. This is only used if ClipChildren returns true.
		/// </summary>
        protected virtual Rectangle ClipRectChildren
        {
			get{ return this.RectInsideBorders; }
		}
		#endregion // ClipRectChildren

		#region IsFullyVisible

		/// <summary>
		/// Returns true if the element is not clipped by any of its ancestors.
		/// </summary>
        public bool IsFullyVisible
        {
            get
            {
                // True only when no ancestor cuts off any part of Rect.
                return this.ClipRect.Equals(this.Rect);
            }
        }
		#endregion // IsFullyVisible

		#region Enabled

		/// <summary>
		/// Indicates whether this element is has been enabled.
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> by default the value of this property is true.</p>
		/// </remarks>
        public virtual bool Enabled
        {
			get
			{
				// The element is considered to be enabled if the local value for the enabled property is
				// true and the parent element is enabled.
				//
				if ( this.enabled  && null != this.parentElement )
					return this.parentElement.Enabled;
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}
		#endregion Enabled

		#region ClipRect

		private void IntersectClipRectWithParents(ref System.Drawing.Rectangle intersectRect)
        {
			// The result is the part of this element's Rect that lies inside every ancestor's
			// Rect.
			intersectRect.Intersect(this.Rect);
			// we don't need to recurse if the sub rect is empty.
			if (intersectRect.IsEmpty)
				return;
			
			if (this.parentElement != null)
				this.parentElement.IntersectClipRectWithParents(ref intersectRect);
		}

		/// <summary>
		/// Gets a rectangle defines the area of the screen that can be rendered into.  
		/// This will be the Intersection of the Rect of this Element and all its ancestors'
		/// Rect.
		/// </summary>
        public Rectangle ClipRect
        {
			get
			{
				System.Drawing.Rectangle retRect = this.Rect;
				this.IntersectClipRectWithParents(ref retRect);

				return retRect;
			}
		}

		#endregion // ClipRect

		#region ParentClipRegion

		private Region ParentClipRegion
		{
			get
			{
				Rectangle rectangle;
				if (this.parentElement != null)
				{
					if (this.parentElement.ClipChildren)
						rectangle = this.parentElement.ClipRectChildren;
					else if (this.parentElement.ClipSelf)
						rectangle = this.parentElement.ClipRect;
					else
						return this.parentElement.ParentClipRegion;
				}
				else
				{
					rectangle = this.Rect;
				}
				// Each call returns a new Region that the caller must dispose.
				return new Region(rectangle);
			}
		}

		#endregion // ParentClipRegion

		#region Region

		/// <summary>
		/// Returns the clip Region of the element.  By default, this is the Rect of the
		/// element, but can be overriden by sub classes for special cases.
		/// Region is useful in painting to know what region a given UIElement can render into.  
		/// Though an element itself may be 100 pixels wide, if it's in a Row that only has 80 pixels
		/// the Rect should be 80 and Region should be 80, since part of it will be clipped by the control.
		/// </summary>
        public virtual Region Region
        {
			get
			{
				// A new Region on each call. DrawElement disposes it after applying it as a clip.
				Region region = new Region(this.Rect);
				return region;
			}
		}

		#endregion // Region

		#region IsElementDrawn

		/// <summary>
		/// Indicates whether the element itself should be drawn (by UltraGrid) before calling the DrawElement method.
		/// </summary>
        public virtual bool IsElementDrawn
        {
			get{ return true; }
		}
		#endregion // IsElementDrawn

		#region FilterPhaseHelper

		private bool FilterPhaseHelper(DrawPhase currentPhase, IUIElementDrawFilter drawFilter, DrawPhase phasesToFilter, ref UIElementDrawParams drawParams)
		{
			// The phase is set before the alpha check, so DrawPhaseAlphaLevel reflects the phase
			// being tested.
			drawParams.SetDrawPhase(currentPhase);
			// A level below 1 returns true, which callers treat as handled, so the default drawing
			// for that phase is skipped without asking the filter.
			if (drawParams.DrawPhaseAlphaLevel < 1)
				return true;

			if (null == drawFilter)
				return false;
			else
				return ((phasesToFilter & currentPhase) != 0 ? drawFilter.DrawElement(currentPhase, ref drawParams) : false);
		}

		#endregion //FilterPhaseHelper

		#region OnBeforeDraw
		/// <summary>
		/// Called immediately before drawing a UIElement that has encapsulated drawing logic.
		/// </summary>
        protected virtual void OnBeforeDraw()
        {
        }
		#endregion //OnBeforeDraw

        #region OnAfterDraw

		/// <summary>
		/// Called directly after drawing a UIElement that has encapsulated drawing logic.
		/// </summary>
		/// <param name="defaultDrawParams">An UIElementDrawParams object containing information necessary to draw an element.</param>
        protected virtual void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
		{
		}
		#endregion //OnAfterDraw

		#region InitializeDrawAppearance

		// Alpha related appearance properties that are not taken from the default appearance.
		private const long AlphaPropsMask = 0x31C001000L;

        /// <summary>
        /// Builds this element's appearance over defaultAppearance. InitAppearance fills what it
        /// can and leaves in requestedProps the properties still wanted. The AlphaPropsMask bits
        /// are then cleared, so alpha-related properties are never taken from the default
        /// appearance, and only the remaining flags are merged in.
        /// </summary>
        private AppearanceData InitializeDrawAppearance(ref AppearanceData defaultAppearance)
		{
            AppearanceData newAppData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

			// allow the object to initialize the newly created appdata struct
			//
			this.InitAppearance(ref newAppData, ref requestedProps);

			// the alpha values are never used from the default appearance
			// (e.g. backcolor has no alpha blending for selection)
			//
            requestedProps &= (AppearancePropFlags)(~AlphaPropsMask);


			// only init the remaining properties if the ones that we requested were left unused
			//
			if (requestedProps != 0)
				AppearanceData.Merge(ref newAppData, ref defaultAppearance, ref requestedProps);
			return newAppData;
		}
		#endregion // InitializeDrawAppearance
		
		#region DrawElement
	    
		/// <summary>
		/// Draws this element using the UIElementDrawParams
		/// structure to avoid passing individual params
		/// </summary>
		/// <param name="drawParams">Structure to use</param>
        private void DrawElement(ref UIElementDrawParams drawParams)
        {
			// Returning here also skips the children, so an element that is not drawn hides its
			// whole subtree.
			if ( !this.IsElementDrawn )
                return;

            // ok, we are actually drawing now, set drawing to true
            drawing = true;

            try
            {
                // invoke the before draw call
                this.OnBeforeDraw();

				// Make sure the child elements are up to date before drawing them.
				//
				this.VerifyChildElements(drawParams.ControlElement, true);

                // Save and intersect the invalid rect with the cliprect
                //
                System.Drawing.Rectangle invalidRect = this.IntersectInvalidRect(drawParams.InvalidRect);

                // Nothing in the subtree is drawn when the element lies outside the invalid area.
                // Filters, OnAfterDraw and the child phases are all skipped.
                if (invalidRect.IsEmpty || invalidRect.Height == 0 || invalidRect.Width == 0)
                    return;

                UIElementDrawParams defaultDrawParams = drawParams;
                defaultDrawParams.SetDrawPhase(DrawPhase.BeforeDrawElement);
                // this sets the default draw params
                defaultDrawParams.InitUIElement(this, invalidRect);

                // The appearance resolved for the parent chain is the default, and this element's
                // own values override it.
                defaultDrawParams.AppearanceData = this.InitializeDrawAppearance(ref drawParams.AppearanceData);

				DrawPhase phasesToFilter = DrawPhase.None;
				// GetPhasesToFilter is asked once per element. FilterPhaseHelper only consults the
				// filter for phases included in that mask.
				IUIElementDrawFilter drawFilter = defaultDrawParams.ControlElement.UltraControl.DrawFilter;
				if (null != drawFilter)
					phasesToFilter = drawFilter.GetPhasesToFilter( ref defaultDrawParams );

				// if the subclass prohibits drawing, then skip it
				//
				if (FilterPhaseHelper(DrawPhase.BeforeDrawElement, drawFilter, phasesToFilter, ref defaultDrawParams))
                    return;

                Region oldRegion			= null;
                Region currentRegion		= null;

				if (this.ClipSelf)
				{
					// Graphics.Clip returns a copy, so the original clip can be restored at the
					// end and this copy disposed.
					oldRegion = defaultDrawParams.Graphics.Clip;
					currentRegion = this.Region;
					defaultDrawParams.Graphics.IntersectClip(currentRegion);
					// IntersectClip has already applied the region, so this element's Region can
					// be released straight away.
					currentRegion.Dispose();
				}
                
				// see if theming is requested and perform it if successful
				bool drawnWithTheme = false;
                if (defaultDrawParams.UsesThemes)
				{
					// The theme path replaces all five classic phases below, but only when
					// DrawTheme reports success.
					if (!FilterPhaseHelper(DrawPhase.BeforeDrawTheme, drawFilter, phasesToFilter, ref defaultDrawParams))
						drawnWithTheme = this.DrawTheme( ref defaultDrawParams );
					FilterPhaseHelper(DrawPhase.AfterDrawTheme, drawFilter, phasesToFilter, ref defaultDrawParams);
				}

				if( !drawnWithTheme )
				{
					if (!FilterPhaseHelper(DrawPhase.BeforeDrawBackColor, drawFilter, phasesToFilter, ref defaultDrawParams))
						this.DrawBackColor(ref defaultDrawParams);
					FilterPhaseHelper(DrawPhase.AfterDrawBackColor, drawFilter, phasesToFilter, ref defaultDrawParams);

					if (!FilterPhaseHelper(DrawPhase.BeforeDrawImageBackground, drawFilter, phasesToFilter, ref defaultDrawParams))
						this.DrawImageBackground(ref defaultDrawParams);
					FilterPhaseHelper(DrawPhase.AfterDrawImageBackground, drawFilter, phasesToFilter, ref defaultDrawParams);

					if (!FilterPhaseHelper(DrawPhase.BeforeDrawBorders, drawFilter, phasesToFilter, ref defaultDrawParams))
						this.DrawBorders(ref defaultDrawParams);
					FilterPhaseHelper(DrawPhase.AfterDrawBorders, drawFilter, phasesToFilter, ref defaultDrawParams);

					if (!FilterPhaseHelper(DrawPhase.BeforeDrawImage, drawFilter, phasesToFilter, ref defaultDrawParams))
						this.DrawImage(ref defaultDrawParams);
					FilterPhaseHelper(DrawPhase.AfterDrawImage, drawFilter, phasesToFilter, ref defaultDrawParams);

					if (!FilterPhaseHelper(DrawPhase.BeforeDrawForeground, drawFilter, phasesToFilter, ref defaultDrawParams))
						this.DrawForeground(ref defaultDrawParams);
					FilterPhaseHelper(DrawPhase.AfterDrawForeground, drawFilter, phasesToFilter, ref defaultDrawParams);
				}

				if (!FilterPhaseHelper(DrawPhase.BeforeDrawChildElements, drawFilter, phasesToFilter, ref defaultDrawParams))
				{
					if (this.HasChildElements)
					{
						if (this.ClipChildren)
						{
							// The clip is saved only if ClipSelf has not already saved it, so the
							// restore below returns to the clip that was in place before either
							// intersection.
							if (oldRegion == null)
								oldRegion = defaultDrawParams.Graphics.Clip;
							Region childrenRegion = new Region(this.ClipRectChildren);
							defaultDrawParams.Graphics.IntersectClip(childrenRegion);
							childrenRegion.Dispose();
						}

						this.DrawChildElements(ref defaultDrawParams);
					}
				}
				FilterPhaseHelper(DrawPhase.AfterDrawChildElements, drawFilter, phasesToFilter, ref defaultDrawParams);

                // set the last element with focus so we can scroll it into view
				if (this.DrawsFocusRect)
				{
					// The element is recorded even when the control is not focused. DrawHelper
					// clears this first, so after a pass it names the last focus-drawing element
					// drawn in that pass.
					defaultDrawParams.ControlElement.LastElementWithFocus = this;

					// if we have focus then draw a dashed border
					if (defaultDrawParams.ControlElement.Control.Focused || defaultDrawParams.ForceDrawAsFocused)
					{
						if (!FilterPhaseHelper(DrawPhase.BeforeDrawFocus, drawFilter, phasesToFilter, ref defaultDrawParams))
							this.DrawFocus(ref defaultDrawParams);
					}
				}
				FilterPhaseHelper(DrawPhase.AfterDrawElement, drawFilter, phasesToFilter, ref defaultDrawParams);

				this.OnAfterDraw(ref defaultDrawParams);
                
                // The clip is restored only on the normal path. The early returns above either
                // come before any clip change or after the children have drawn.
                if (oldRegion != null)
                {
                    defaultDrawParams.Graphics.Clip = oldRegion;
                    oldRegion.Dispose();
                }
            }
            finally
            {
                drawing = false;
            }
        }
		#endregion // DrawElement

		#region DrawsFocusRect

		/// <summary>
		/// Indicates if the element should draw it's focusRect on the element.
		/// If so, then the element will be set as the LastElementWithFocus.
		/// </summary>
        protected virtual bool DrawsFocusRect
        {
            get
            {
                return false; // base implementation returns false
            }
        }

		#endregion //DrawsFocusRect

		#region InitAppearance

		/// <summary>
		/// Called during element drawing to set up the appearance of an element
		/// </summary>
		/// <param name="appearance">Unitialized AppearanceData structure that is populated with the apperance for the appropriate element type</param>
		/// <param name="requestedProps">AppearancePropFlags enumeration that indicates which properties will be required by the caller</param>
        /// <remarks>
        /// <p class="body">This method should be overridden by UIElement derived classes 
        /// to provide custom <see cref="AppearanceData"/> for the element if needed.</p>
        /// </remarks>
        protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// implemented in derived
		}
		#endregion // InitAppearance

		#region DrawBackColor

		/// <summary>
		/// Called during element drawing to draw the element background color. Can be overriden
		/// to change the manner in which the back color is drawn.
		/// </summary>
		/// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Only the invalid part of the element is filled, not the whole Rect.
			drawParams.DrawBackColor(drawParams.InvalidRect);
		}
		#endregion // DrawBackground

		#region DrawImageBackground

		/// <summary>
		/// Called during element drawing to draw the possible image background of the element.
		/// Can be overriden to change the manner in which the image background is drawn.
		/// </summary>
		/// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
			drawParams.DrawImageBackground();
		}
		#endregion // DrawImageBackground

		#region BorderStyle

		/// <summary>
		/// Get the <see cref="UIElementBorderStyle"/>
		/// </summary>
        public virtual UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
            // The base element has no border, and its style cannot be set.
            set { throw new NotSupportedException(); }
		}
		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets or sets which sides of the border are to be drawn
		/// </summary>
		/// <remarks>
        /// <p class="body">The setter of this property is meant to be used by derived classes
        /// and an exception will be thrown if called on an instance of this class.</p>
        /// </remarks>
        public virtual Border3DSide BorderSides
        {
            get { return Border3DSide.All; }
            set { throw new NotSupportedException(); }
        }
		#endregion // BorderSides

		#region GetBorderWidths

		/// <summary>
		/// Calculates the widths of each side of the border and returns.
		/// </summary>
		/// <param name="style">Border style whose widths are to be calculated.</param>
		/// <param name="sides">Border sides whose widths are to be calculated.</param>
		/// <returns>Struct containing the widths of the border sides.</returns>
        public virtual UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			return DrawUtility.CalculateBorderWidths( style, sides, this );
		}
		#endregion // GetBorderWidths

		#region RectInsideBorders

		/// <summary>
		/// Returns the rectangle for the area inside of the borders.
		/// </summary>
        public virtual Rectangle RectInsideBorders
        {
            get
            {
                Rectangle rect = this.Rect;

                Border3DSide borderSides = this.BorderSides;

				// Return the rect as is if there are no border sides.
				//
                if (borderSides != 0)
                {
                    UIElementBorderStyle style = this.BorderStyle;

                    if (UIElementBorderStyle.None != style)
                    {
						UIElementBorderWidths borderWidths = this.GetBorderWidths(style, borderSides);

                        // With equal opposite widths, Inflate with negated widths shrinks each
                        // side by its width. Example: Rect (0,0,100,50) with Left/Right 2 and
                        // Top/Bottom 1 gives (2,1,96,48).
                        if ( borderWidths.Left == borderWidths.Right && borderWidths.Top == borderWidths.Bottom )
                        {
                            rect.Inflate( new Size( -borderWidths.Left, -borderWidths.Top ) );
                        }
                        else
                        {
                            // Unequal widths are applied side by side. Left and top move the
                            // origin and shrink the size, while right and bottom only shrink.
                            // Example: Left 3 and Right 1 on (0,0,100,50) give (3,0,96,50).
                            if ( borderWidths.Left > 0 )
                            {
                                rect.Width -= borderWidths.Left;
                                rect.Offset( borderWidths.Left, 0 );
                            }

                            if ( borderWidths.Top > 0 )
                            {
                                rect.Height -= borderWidths.Top;
                                rect.Offset( 0, borderWidths.Top );
                            }

                            if ( borderWidths.Right > 0 )
                            {
                                rect.Width -= borderWidths.Right;
                            }

                            if ( borderWidths.Bottom > 0 )
                            {
                                rect.Height -= borderWidths.Bottom;
                            }
                        }
                    }
				}

                return rect;

            }
		}
		#endregion // RectInsideBorders

		#region PointInElement

		/// <summary>
		/// Returns true if the point is contained in the element
		/// or any of its child elements
		/// </summary>
		/// <param name="point">Point to check</param>
		/// <returns>True if child element containes point</returns>
		/// <remarks>
		/// <p class="body">Please see <see cref="PointInElement(Point,Boolean)"/> for more details</p>
		/// </remarks>
        public bool PointInElement(Point point)
		{
			return this.PointInElement(point, true);
		}

		/// <summary>
		/// Returns true if the given point is contained in the elemnt.
		/// </summary>
		/// <param name="point">(in control coordinates) The point to check</param>
		/// <param name="excludeOverlappingSiblings">If set to true excludes those children that overlap the ones that will be drawn after.</param>
        /// <returns>True if child element containes point and falls within the <see cref="UIElement.ClipRect"/>.</returns>
        /// <seealso cref="Contains(Point)"/>
        /// <seealso cref="Contains(Point,Boolean)"/>
        /// <seealso cref="PointInElement(Point)"/>
        /// <seealso cref="PointInElement(Point,Boolean,Boolean)"/>
        /// <seealso cref="ElementFromPoint(Point)"/>
        /// <seealso cref="ElementFromPoint(Point,Boolean)"/>
        public bool PointInElement(Point point, bool excludeOverlappingSiblings)
		{
			return this.PointInElement(point, excludeOverlappingSiblings, false);
		}

		/// <summary>
		/// Returns true if teh given point is contained in the element or its child elements.
		/// </summary>
		/// <param name="point">Point to check.</param>
		/// <param name="excludeOverlappingSiblings">If set to true excludes those children that overlap the ones that will be drawn after.</param>
		/// <param name="ignoreClipping">If set to true, ignores the clip rectangle and checks child elements in their entirety.</param>
		/// <returns>True if child element containes point and falls within the <see cref="UIElement.ClipRect"/> or the specified
        /// <paramref name="ignoreClipping"/> flag allows the clip rect to be ignored for testing.</returns>
		public bool PointInElement(Point point, bool excludeOverlappingSiblings, bool ignoreClipping)
		{
			if (!this.Contains(point, ignoreClipping))
				return false;

			if (!excludeOverlappingSiblings || null == this.parentElement)
				return true;

			if (this.parentElement.HasChildElements)
			{
				// Siblings later in the collection are drawn after this one (DrawChildElements
				// goes forward), so they lie on top. Any of them containing the point hides this
				// element there. The scan stops on reaching this element.
				for (int i = this.parentElement.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement element = this.parentElement.childElementsCollection[i];
					if (element == this)
						break;
					// Siblings are tested against their clip rect, whatever the ignoreClipping
					// flag for this element.
					if (element.Contains(point))
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Indicates whether the specified point is contained in the element's bounds.
		/// </summary>
		/// <param name="point">The point to check.</param>
		/// <returns>True if the point is in the element rectangle.</returns>
		/// <seealso cref="ElementFromPoint(Point)"/>
		/// <seealso cref="ElementFromPoint(Point,Boolean)"/>
		/// <seealso cref="PointInElement(Point)"/>
		/// <seealso cref="PointInElement(Point,Boolean)"/>
		/// <seealso cref="PointInElement(Point,Boolean,Boolean)"/>
		/// <remarks>
		/// <p class="body">This method relies on the element's clip rectangle to determine
		/// whether the specified <see cref="Point"/> is contained within the element.</p>
		/// </remarks>
        public virtual bool Contains( Point point )
        {
			return this.Contains( point, false );
        }

		/// <summary>
		/// Indicates whether the specified point is contained in the element's bounds with the option of allowing the clip rect to be ignored for the test.
		/// </summary>
		/// <param name="point">The point to check.</param>
		/// <param name="ignoreClipping">The flag that indicates whether the clip rect of the element should be ignored.</param>
		/// <returns>True if the point is in the element rectangle.</returns>
		/// <seealso cref="ElementFromPoint(Point)"/>
		/// <seealso cref="ElementFromPoint(Point,Boolean)"/>
		/// <seealso cref="PointInElement(Point)"/>
		/// <seealso cref="PointInElement(Point,Boolean)"/>
		/// <seealso cref="PointInElement(Point,Boolean,Boolean)"/>
        public virtual bool Contains( Point point, bool ignoreClipping )
        {
			if (ignoreClipping)
				return this.Rect.Contains(point);
			else
				return this.ClipRect.Contains(point);
        }
		#endregion // PointInElement

		#region Adjustable
		/// <summary>
		/// Returns true if this element is adjustable, i.e. if some portion of it adjusts another element (vertically or horizontally).
		/// </summary>
        public virtual bool Adjustable
        {
			get{ return false; }
		}
		#endregion // Adjustable

		#region PointInAdjustableArea
		/// <summary>
		/// Indicates whether the point is located within an adjustable portion of the element (ex. a splitter)
		/// </summary>
		/// <param name="point">Point to be checked</param>
		/// <returns>True if the point is within the adjustable area.</returns>
        public virtual bool PointInAdjustableArea(Point point)
		{
			return false;
		}
		#endregion // PointInAdjustableArea

		#region AdjustableElementFromPoint
		/// <summary>
		/// Returns the element capable of adjustment that is contained in or is the provided point
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public UIElement AdjustableElementFromPoint(Point point)
		{
			// if the element itself is adjustable and the point is in an
			// adjustable area then return it as the result
			//
			if (this.Adjustable && this.PointInAdjustableArea(point))
				return (UIElement)this;

			// Inflate the rect by 3, so that fast adjusting can be possible.
			//
			System.Drawing.Rectangle rect = this.Rect;
			// Width and height grow but X and Y do not, so only the right and bottom edges gain 3
			// px. Example: Rect (10,10,100,20) accepts X from 10 to 112.
			rect.Width += 3;
			rect.Height += 3;

			// See if this point is inside the element, else abort.
			//
			if ( !rect.Contains( point ) )
				return null;

			// see if it has a child that is adjustable whose adjustable
			// area contains the point
			//
			if (this.HasChildElements)
			{
				// The last child is tested first, matching drawing order. A hit in any descendant
				// ends the search.
				for ( int i = this.childElementsCollection.Count - 1; i >= 0; i-- )
				{
					// ask this child element to return its adjustable 
					// element this may be one of its child elements that
					// is adjustable or this one
					//
					UIElement childElement = this.childElementsCollection[i];
					childElement = childElement.AdjustableElementFromPoint( point);

					// if an element is returned then return it since we are
					// done checking children
					//
					if (null != childElement)
						return childElement;
				}
			}

			// otherwise return null to indicate that we found no adjustable
			// elements
			//
			return null;
		}
		#endregion // AdjustableElementFromPoint

		#region ElementFromPoint

		/// <summary>
		/// Returns the lowest element contained in the point, in order of z-order (Last Child first), and then deepest.
		/// </summary>
		/// <param name="point">(In control coordinates) The mouse position to check.</param>
		/// <returns>The lowest element contained in the point</returns>
        public UIElement ElementFromPoint(Point point)
        {
			return this.ElementFromPoint( point, false );
		}
	    
		/// <summary>
		/// Returns the lowest element contained in the point, in order of z-order (Last Child first), and then deepest.
		/// </summary>
		/// <param name="point">(In control coordinates) The mouse position to check.</param>
		/// <param name="ignoreClipping">If set to true ignores the clip rectangle father nested in the rectangle.</param>
		/// <returns>The lowest element contained in the point</returns>
        public UIElement ElementFromPoint( Point point, bool ignoreClipping )
        {
			// Overlapping later siblings are always excluded here. This element reports no hit
			// where a later sibling covers the point.
			if ( !this.PointInElement(point, true, ignoreClipping) )
				return null;

			// contained in children?
			//
			if ( HasChildElements)
			{
				// The last child is tested first because it is drawn on top. The first child that
				// returns a hit wins.
				for ( int i = this.childElementsCollection.Count - 1; i >= 0; i-- )
				{
					// ask this child element to return the deepest element
					// that contains the point
					//
					UIElement childElement = this.childElementsCollection[i];

					// Children are always tested with clipping ignored, whatever the flag passed
					// to this call.
					childElement = childElement.ElementFromPoint( point, true);

					// if an element is returned then return it since we are
					// done checking children
					//
					if (null != childElement)
						return childElement;
				}
			}
	        
			return this;
		}
		#endregion // ElementFromPoint

		#region DrawBorders
	    
		/// <summary>
		/// Draws the element border. This is only done if the BorderStyle and BorderSides
		/// properties do not indicate that no border is to be drawn.
		/// </summary>
		/// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
        {
            drawParams.DrawBorders();
        }
		#endregion // DrawBorders

        #region DrawForeground

        /// <summary>
        /// Called during element drawing to draw the element foreground (text).
        /// </summary>
        /// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
        {
        }
        #endregion // DrawForeground
		
		#region DrawImage

		/// <summary>
		/// Draws an image onto the element
		/// </summary>
		/// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual void DrawImage( ref UIElementDrawParams drawParams )
        {
        }
		#endregion // DrawImage

		#region DrawFocus
		/// <summary>
		/// Draws the focus rectangle of the element.
		/// </summary>
		/// <param name="drawParams"></param>
        protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
        {
			drawParams.DrawFocusRectangle();
		}
		#endregion // DrawFocus

		#region ChildElementsDirty

		// standard property
		//
		/// <summary>
		/// Indicates whether the child elements need to be verifyied by VerifyChildElements
		/// </summary>
        public bool ChildElementsDirty
        {
			get { return this.childElementsCollectionDirty; }
		}
		#endregion // ChildElementsDirty
		
		#region ExtractExistingElement

		/// <summary>
		/// Returns an element that was previously returned to allow it to be reused without
		/// requiring it to be disposed.
		/// </summary>
		/// <param name="existingElements"></param>
		/// <param name="type"></param>
		/// <param name="removeExtractedElement"></param>
		/// <returns></returns>
        protected static object ExtractExistingElement(System.Collections.ArrayList existingElements
            , System.Type type
            , bool removeExtractedElement)
		{
			return ExtractExistingElement(existingElements, type, removeExtractedElement, null);
		}

		/// <summary>
		/// Returns an element that was previously returned to allow it to be reused without
		/// requiring it to be disposed.
		/// </summary>
		/// <param name="existingElements"></param>
		/// <param name="type"></param>
		/// <param name="removeExtractedElement"></param>
		/// <param name="context"></param>
		/// <returns></returns>
        protected static object ExtractExistingElement(System.Collections.ArrayList existingElements
                                                        , System.Type type
                                                        , bool removeExtractedElement
                                                        , object context)
		{
			if (null == existingElements)
				return null;

			for ( int i = 0; i < existingElements.Count; i++ )
			{
				object element = existingElements[i];

				if ( null != element )
				{
					// Disposed elements are never reused. Objects that are not DisposableObject
					// are accepted as they are.
					if ( ! (element is Infragistics.Shared.DisposableObject) || ! ((Infragistics.Shared.DisposableObject)element).Disposed )
					{
						// check the same type or subtype dont assume subtype ok, 
						// may have additional properties,
						//
						if (element.GetType() == type)
						{
							// check the context as well if the contextObject is not null
							//
							if (context == null || !(element is UIElement) || ((UIElement)element).HasContext(context))
							{
								// The slot is set to null instead of being removed, so indices in
								// the list stay valid and later calls skip the entry.
								if ( removeExtractedElement )
									existingElements[ i ] = null;

								return element;
							}
						}
					} 
				}
			}

			return null;
		}
		#endregion // ExtractExistingElement

		#region GetDeskTopWorkArea
		/// <summary>
		/// Return the Working Area of the screen based on the rectangle
		/// </summary>
		/// <param name="rect"></param>
		/// <returns></returns>
        public static System.Drawing.Rectangle GetDeskTopWorkArea(System.Drawing.Rectangle rect)
		{
			return Utilities.ScreenFromRectangle( rect ).WorkingArea;

		}
		#endregion // GetDeskTopWorkArea

		#region SupportsVerticalMousePanning

		/// <summary>
		/// Determines whether this UIElement supports vertical panning via the mouse.  
		/// UIElement derived classes that wish to panning functionality must override this property.
		/// Base class <see cref="UIElement"/> always returns false.
		/// </summary>
		protected virtual bool SupportsVerticalMousePanning
		{
			get
			{
				return false;
			}
		}

		#endregion SupportsVerticalMousePanning 

		#region SupportsHorizontalMousePanning

		/// <summary>
		/// Determines whether this UIElement supports horizontal panning via the mouse.  
		/// UIElement derived classes that wish to panning functionality must override this property.
		/// Base class <see cref="UIElement"/> always returns false.
		/// </summary>
		protected virtual bool SupportsHorizontalMousePanning
		{
			get
			{
				return false;
			}
		}

		#endregion SupportsHorizontalMousePanning 

		#region OnMousePanHorizontal
		/// <summary>
		/// Called when this element is panned horizontally.
		/// </summary>
		/// <param name="delta">Amount of pan.</param>
		protected virtual void OnMousePanHorizontal( int delta )
		{

		}
		#endregion OnMousePanHorizontal

		#region OnMousePanVertical
		/// <summary>
		/// Called when this element is panned vertically.
		/// </summary>
		/// <param name="delta">Amount of pan.</param>
		protected virtual void OnMousePanVertical( int delta )
		{

		}
		#endregion OnMousePanVertical

		#region ResetOriginMarker
		private void ResetOriginMarker( bool supportsVerticalPanning, bool supportsHorizontalPanning )
		{
			// Applies which axes pan to the existing marker. The marker must already exist,
			// because it is not checked for null here.
			mousePanningParams.originMarker.ResetVerticalPanning  ( supportsVerticalPanning );
			mousePanningParams.originMarker.ResetHorizontalPanning( supportsHorizontalPanning );
		}
		#endregion ResetOriginMarker

		#region GetPanCursor
		private Cursor GetPanCursor( bool supportsVerticalPanning, bool supportsHorizontalPanning )
		{
			// If neither are supported then use the elements' cursor
			//
			if ( ! supportsVerticalPanning   &&  
				 ! supportsHorizontalPanning )
				return this.Cursor;

			// both directions
			if ( supportsVerticalPanning  &&  supportsHorizontalPanning  &&  
				 this.GetHorizontalDelta( ) == 0  &&  this.GetVerticalDelta( )  == 0 )
				return Cursors.NoMove2D;

				// vertical only directions
			if ( supportsVerticalPanning  &&  ! supportsHorizontalPanning  &&  
				 this.GetVerticalDelta( )  == 0 )
				return Cursors.NoMoveVert;

				// horizontal only directions
			if ( supportsHorizontalPanning  &&  ! supportsVerticalPanning  &&  
				 this.GetHorizontalDelta( ) == 0 )
				return Cursors.NoMoveHoriz;

			int horzDelta = System.Math.Abs( this.GetHorizontalDelta( ) );
			int vertDelta = System.Math.Abs( this.GetVerticalDelta( ) );

			if ( ! supportsVerticalPanning )
				vertDelta = 0;

			if ( ! supportsHorizontalPanning )
				horzDelta = 0;

			// On a tie vertical wins. Only the axes that pan contribute, because the other delta
			// was zeroed above.
			if ( vertDelta >= horzDelta )
			{
				if ( this.GetVerticalDelta( ) < 0 )
					return Cursors.PanNorth;
				else
					return Cursors.PanSouth;
			}
			else
			{
				if ( this.GetHorizontalDelta( ) < 0 )
					return Cursors.PanWest;
				else
					return Cursors.PanEast;
			}
		}
		#endregion GetPanCursor

		#region GetHorizontalDelta
		private int GetHorizontalDelta( )
		{
			Point pos = Cursor.Position;

			if ( pos.X == mousePanningParams.origin.X )
				return 0;

			// The result is the full distance from the origin, not the distance beyond the
			// threshold. Example: origin X 100, pointer at 103 gives 0, and pointer at 90 gives
			// -10.
			int delta = System.Math.Abs( mousePanningParams.origin.X - pos.X );

			if ( delta < UIElement.MousePanningParams.panThreshold )
				return 0;

			// Negative means left of the origin. GetPanCursor and OnMousePanHorizontal rely on
			// this sign.
			if ( pos.X < mousePanningParams.origin.X )
				return - delta;

			return delta;
		}
		#endregion GetHorizontalDelta

		#region GetVerticalDelta
		private int GetVerticalDelta( )
		{
			Point pos = Cursor.Position;

			if ( pos.Y == mousePanningParams.origin.Y )
				return 0;

			int delta = System.Math.Abs( mousePanningParams.origin.Y - pos.Y );

			if ( delta < UIElement.MousePanningParams.panThreshold )
				return 0;

			// Negative means above the origin.
			if ( pos.Y < mousePanningParams.origin.Y )
				return - delta;

			return delta;
		}
		#endregion GetVerticalDelta

		#region GetVertTimerInterval
		private int GetVertTimerInterval()
		{
			int tMax = 500;
			int tMin = 5;
			// tMax / tMin is integer division, 500 / 5 = 100, so div = ln 100, about 4.605.
			double div = Math.Log( tMax / tMin );

			double ratio = (double)this.GetVerticalDelta() / (double)this.GetPanningScreenHeight();
			ratio = Math.Abs( ratio * div );

			// time = tMax * 100^(-ratio). Example: a working area 1000 px high gives a panning
			// height of 400 px. A 200 px delta gives ratio 0.5 and time = 500 / 10 = 50 ms. A 400
			// px delta gives 5 ms, and no delta gives the full 500 ms.
			int time = (int)(tMax / Math.Pow(Math.E, ratio));
			// Larger deltas drive the exponent up and the result below 1 ms, so the interval is
			// clamped to 1.
			if (time < 1)
				time = 1;

			return time;
		}
		#endregion GetVertTimerInterval

		#region GetHorzTimerInterval
		private int GetHorzTimerInterval()
		{
			int tMax = 500;
			int tMin = 5;
			double div = Math.Log( tMax / tMin );

			// Same curve as GetVertTimerInterval but measured against 40% of the working-area
			// width. Example: 1920 px gives 768 px, so a 384 px delta gives 50 ms.
			double ratio = (double)this.GetHorizontalDelta() / (double)this.GetPanningScreenWidth();

			ratio = Math.Abs(ratio * div);

			int time = (int)(tMax / Math.Pow(Math.E, ratio));
			if (time < 1)
				time = 1;

			return time;
		}
		#endregion GetHorzTimerInterval

		#region GetPanningScreenWidth

		private int GetPanningScreenWidth( )
		{
			int area = Screen.PrimaryScreen.WorkingArea.Width;

			// 40% of the primary screen's working area, whichever monitor the pointer is on.
			// Example: 1920 gives 768.
			return (int)( area * 0.4f );
		}

		#endregion GetPanningScreenWidth

		#region GetPanningScreenHeight

		private int GetPanningScreenHeight( )
		{
			int area = Screen.PrimaryScreen.WorkingArea.Height;

			return (int)( area * 0.4f );
		}

		#endregion GetPanningScreenHeight

		#region StopPanning

		private void StopPanning( )
		{
			if ( null != mousePanningParams.horzTimer )
			{
				// The tick handler is removed before the timer is dropped, so the shared timer no
				// longer references this element.
				mousePanningParams.horzTimer.Tick -= mousePanningParams.horzTimerTickHandler;
				mousePanningParams.horzTimer.Stop( );
				mousePanningParams.horzTimerTickHandler = null;
				mousePanningParams.horzTimer = null;
			}

			if ( null != mousePanningParams.vertTimer )
			{
				mousePanningParams.vertTimer.Tick -= mousePanningParams.vertTimerTickHandler;
				mousePanningParams.vertTimer.Stop( );
				mousePanningParams.vertTimerTickHandler = null;
				mousePanningParams.vertTimer = null;
			}

			if ( mousePanningParams.oldCursor != null )
				Cursor.Current = mousePanningParams.oldCursor;

			if ( null != mousePanningParams.originMarker )
			{
				mousePanningParams.originMarker.Hide( );

				if ( null != mousePanningParams.originMarker )
					mousePanningParams.originMarker.Dispose( );

				mousePanningParams.originMarker = null;
			}

			// Cleared last, so OnDispose on this element will not call StopPanning again.
			mousePanningParams.panningElement = null;
		}

		#endregion StopPanning

		#region OnVertTimerTick

		/// <summary>
		/// Invoked by the vertTimer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected void OnVertTimerTick( object sender, EventArgs args )
		{
			if ( mousePanningParams.vertTimer == null )
				return;

			int   delta   = this.GetVerticalDelta( );
			bool  horzSupported = this.SupportsHorizontalMousePanning;

			bool useHorzTimer = false;

			// When the horizontal movement is larger, the vertical timer stops itself and hands
			// off to the horizontal timer. From then on only one of the two timers keeps firing,
			// and each tick can hand back again.
			if ( horzSupported && 
				Math.Abs( this.GetHorizontalDelta( ) ) > Math.Abs( delta ) )
				useHorzTimer = true;

			Cursor.Current = this.GetPanCursor( true, horzSupported );

			if ( useHorzTimer )
			{
				mousePanningParams.vertTimer.Stop( );

				if ( mousePanningParams.horzTimer != null )
				{
					mousePanningParams.horzTimer.Interval = this.GetHorzTimerInterval( );
					mousePanningParams.horzTimer.Start( );
				}
			}
			else
			{
				// The GetPanCursor call above can run arbitrary Cursor code, and panning may have
				// been stopped meanwhile, so the timer is checked again before it is used.
				if ( mousePanningParams.vertTimer == null )
					return;

				// The interval is recomputed on every tick, so the pan speed follows the current
				// pointer distance from the origin.
				mousePanningParams.vertTimer.Interval = this.GetVertTimerInterval( );

				// Inside the dead zone the timer keeps ticking but no pan is reported.
				if ( delta != 0 )
					this.OnMousePanVertical( delta );
			}
		}

		#endregion OnVertTimerTick

		#region OnHorzTimerTick

		/// <summary>
		/// Invoked by the horzTimer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected void OnHorzTimerTick( object sender, EventArgs args )
		{
			if ( mousePanningParams.horzTimer == null )
				return;

			int   delta   = this.GetHorizontalDelta( );
			bool  vertSupported = this.SupportsVerticalMousePanning;

			bool useVertTimer = false;

			// Mirror of OnVertTimerTick. A dominant vertical movement stops this timer and
			// restarts the vertical one at a freshly computed interval.
			if ( vertSupported &&
				Math.Abs( this.GetVerticalDelta( ) ) > Math.Abs( delta ) )
				useVertTimer = true;

			Cursor.Current = this.GetPanCursor( vertSupported, true );

			if ( useVertTimer )
			{
				mousePanningParams.horzTimer.Stop( );
				if ( mousePanningParams.vertTimer != null )
				{
					mousePanningParams.vertTimer.Interval = this.GetVertTimerInterval( );
					mousePanningParams.vertTimer.Start( );
				}
			}
			else
			{
				if ( mousePanningParams.horzTimer == null )
					return;

				mousePanningParams.horzTimer.Interval = this.GetHorzTimerInterval( );

				if ( delta != 0 )
					this.OnMousePanHorizontal( delta );
			}
		}
		#endregion OnHorzTimerTick

		#region HasCapture
		/// <summary>
		/// Indicates whether this element is capturing the mouse.
		/// </summary>
        protected bool HasCapture
		{
			get
			{
				ControlUIElementBase primaryControlElement = this.ControlElement;
				// False for an element not attached to a control element.
				return primaryControlElement != null && primaryControlElement.ElementWithMouseCapture == this;
			}
		}
		#endregion // HasCapture

		#region CancelCaptureOnEscape

		/// <summary>
		/// Indicates whether this element should cancel capture when ESCAPE is hit.
		/// </summary>
        public virtual bool CancelCaptureOnEscape
		{
			get
			{
				return true;
			}
		}

		#endregion // CancelCaptureOnEscape

		#region DrawTheme

		/// <summary>
		/// Called if the element supports theming to draw the element using themes.
		/// Returns true if theme drawing was successful. Default implementation returns false.
		/// </summary>
		/// <param name="drawParams">Contains information (UIElement, graphics, etc.) about the drawing of the element.</param>
        protected virtual bool DrawTheme(ref UIElementDrawParams drawParams)
        {
			return false;
        }
		#endregion // DrawTheme

		#region DrawChildElements
		/// <summary>
		/// Draw child elements (if any)
		/// </summary>
		protected virtual void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			// Callers must ensure the collection exists. DrawElement calls this only when
			// HasChildElements is true. Children are drawn in collection order, so later children
			// paint over earlier ones.
			int len = this.childElementsCollection.Count;

			for ( int i = 0; i < len; i++ )
			{
				UIElement child = this.childElementsCollection[i];

				child.DrawElement(ref drawParams);
			}
		}
		#endregion // DrawChildElements

		#region IntersectInvalidRect
		/// <summary>
		/// Helper method for the derived UIElements that may override the clip rect property and need
		/// to set the invalid rect for a hdc even if another element has not yet done so. In this case
		/// the clip rect of the invalid rects is modified by the element that has overridden the clip
		/// rect property.
		/// </summary>
		/// <param name="invalidRect">Invalid rect to intersected</param>
		/// <returns>Result of the invalid rect intersected with this's Rect property</returns>
		protected virtual Rectangle IntersectInvalidRect( Rectangle invalidRect )
		{
			// Everything outside this element's Rect is dropped. An empty result makes DrawElement
			// skip the element and its subtree.
			return Rectangle.Intersect(invalidRect, this.Rect );
		}
		#endregion // IntersectInvalidRect

		#region IsContextOfType

		/// <summary>
		/// Returns true if the object is of the specified type.
		/// </summary>
		/// <param name="context">Object to check.</param>
		/// <param name="typeToCheck">Type to check.</param>
		/// <returns>True if the object being checked matches the specified type.</returns>
        public static bool IsContextOfType(object context, Type typeToCheck)
		{
			if ( null != context && null != typeToCheck )
			{
				// type is the same, return it
				//
				Type checkingType = context.GetType();
				// IsSubclassOf does not cover interfaces, so those are checked separately below. A
				// null context or a null type always gives false.
				if ( checkingType == typeToCheck || 
					// or derived from the same type is ok
					checkingType.IsSubclassOf( typeToCheck ) )
					return true;

				if ( typeToCheck.IsInterface && typeToCheck.IsAssignableFrom(checkingType))
					return true;
			}
 
			return false;
		}

		#endregion // IsContextOfType

		#region ToolTipItem
		/// <summary>
		/// Returns/sets the item that indicates what tip to display when the element is hovered over.
		/// </summary>
        public IToolTipItem ToolTipItem
		{
			get{ return this.toolTipItem;	}
			set{ this.toolTipItem = value;		}
		}
		#endregion // ToolTipItem 

		#region InkProvider

		/// <summary>
		/// IInkProvider which will be used to provide mouse and keyboard messages when ink is being used.
		/// </summary>
        protected virtual IInkProvider InkProvider
		{
			get
			{
				// get the root element
				UIElement root = this;

				// The root is reached by walking parent links. The ink provider comes only from a
				// root that is a control element, and is null otherwise.
				while ( null != root.parentElement )
					root = root.parentElement;

				// check to see if it is the control element
				ControlUIElementBase contolElement = root as ControlUIElementBase;

				return contolElement != null ? contolElement.GetInkProvider():null;
			}
		}
		#endregion //InkProvider

		#region UI for the Blind 

		/// <summary>
		/// Returns bool indicating if the element should be read out by screen reader applications.
		/// </summary>
		public virtual bool IsAccessibleElement
		{
			get
			{
				return false;
			}

		}

		/// <summary>
		/// Returns an accessibility object for the UIElement which implements the AccessibleObject class. 
		/// </summary>
		public virtual System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns an accessibility object for the UIElement which implements the AccessibleObject class. 
		/// If the underlying element doesn't have an Accessibilty Object, it will help us in returning 
		/// the accessibility object of parent who implements this property.
		/// </summary>
		public System.Windows.Forms.AccessibleObject AccessibilityInstanceResolved
		{
			get
			{
				// An element without its own accessibility object defers to the nearest ancestor
				// that has one, and the result is null at the root.
				System.Windows.Forms.AccessibleObject accessibleObject = this.AccessibilityInstance;

				if( accessibleObject != null )
					return accessibleObject;

				if( this.parentElement != null )
					return this.parentElement.AccessibilityInstanceResolved;

				return null;
			}
		}

		/// <summary>
		/// Navigates the accessible element programatically
		/// </summary>
		/// <param name="navdir"></param>
		/// <returns></returns>		
		public virtual System.Windows.Forms.AccessibleObject Navigate( System.Windows.Forms.AccessibleNavigation navdir )
		{
			switch( navdir )
			{
				case System.Windows.Forms.AccessibleNavigation.Up:
				case System.Windows.Forms.AccessibleNavigation.Down:
				case System.Windows.Forms.AccessibleNavigation.Left:
				case System.Windows.Forms.AccessibleNavigation.Right:
					// The first pass only considers siblings overlapping this element on the
					// perpendicular axis. If none qualifies, the second pass drops that
					// requirement.
					System.Windows.Forms.AccessibleObject obj = this.DirectionNavigateHelper( navdir, true );
					
					if( obj == null )
						obj = this.DirectionNavigateHelper( navdir, false );

					return obj;
                    
				
				case System.Windows.Forms.AccessibleNavigation.Next:
				case System.Windows.Forms.AccessibleNavigation.Previous:
					// Next and Previous scan the siblings in collection order from this element,
					// skip the ones that are not accessible, and return the first accessible one
					// found.
					if( this.Parent == null )
						return null;

					int currentindex = this.Parent.ChildElements.IndexOf( this );
					int step;
					int end;

					// end is one past the last index in the direction of travel: -1 going back,
					// Count going forward.
					if( navdir == System.Windows.Forms.AccessibleNavigation.Previous )
					{
						step = -1;
						end = -1;
					}
					else
					{
						step = 1;
						end = this.Parent.ChildElements.Count;
					}

					int iterindex = currentindex + step;
					while( iterindex != end )
					{
						UIElement element = this.Parent.ChildElements[ iterindex ];
						if( element != null && element.IsAccessibleElement )
							return element.AccessibilityInstance;
						iterindex += step;
					}

					break;

				case System.Windows.Forms.AccessibleNavigation.FirstChild:
                    
					// FirstChild and LastChild come from the accessibility object's children, not
					// from the child elements.
					if( this.AccessibilityInstance != null )
					{
						if( this.AccessibilityInstance.GetChildCount() > 0 )
							return this.AccessibilityInstance.GetChild(0);
					}
			
					break;

				case System.Windows.Forms.AccessibleNavigation.LastChild:

					if( this.AccessibilityInstance != null )
					{
						int childcount = this.AccessibilityInstance.GetChildCount();
						if( childcount > 0 )
							return this.AccessibilityInstance.GetChild( childcount - 1 );
					}
					break;				
			}
			
			return null;
		}

		private System.Windows.Forms.AccessibleObject DirectionNavigateHelper( System.Windows.Forms.AccessibleNavigation navdir, bool withinOppositeBounds )
		{

			if( this.Parent == null )
				return null;
        
			// parentrect holds this element's own Rect, which is the reference for choosing a
			// neighbour.
			Rectangle parentrect = this.Rect;
			UIElement nearestelement = null;

			foreach( UIElement element in this.Parent.ChildElements )
			{
				if( element != this && element != null && element.IsAccessibleElement )
				{
					Rectangle currentrect = element.Rect;

					switch( navdir )
					{
                            
						case System.Windows.Forms.AccessibleNavigation.Up:

							// An Up candidate must start above this element's top. The nearest is
							// the one whose top is largest.
							if( ( withinOppositeBounds && ( ( currentrect.Right < parentrect.Left ) || ( currentrect.Left > parentrect.Right ) ) ) || ( currentrect.Top >= parentrect.Top ) )
								continue;
							else
							{
								if( nearestelement == null )
									nearestelement = element;
								else
								{
									if( nearestelement.Rect.Top < currentrect.Top )
										nearestelement = element;
								}
							}

							break;
							
						case System.Windows.Forms.AccessibleNavigation.Down:

							// A Down candidate must start below this element's top. The nearest is
							// the one whose top is smallest.
							if( ( withinOppositeBounds && ( ( currentrect.Right < parentrect.Left ) || ( currentrect.Left >= parentrect.Right ) ) ) || ( currentrect.Top <= parentrect.Top ) )
								continue;
							else
							{
								if( nearestelement == null )
									nearestelement = element;
								else
								{
									if( nearestelement.Rect.Top > currentrect.Top )
										nearestelement = element;
								}
							}

							break;

						case System.Windows.Forms.AccessibleNavigation.Left:

							// A Left candidate must start left of this element's left edge. The
							// nearest is the one whose left is largest.
							if( ( withinOppositeBounds && ( ( currentrect.Bottom < parentrect.Top ) || ( currentrect.Top >= parentrect.Bottom ) ) ) || ( currentrect.Left >= parentrect.Left ) )
								continue;
							else
							{
								if( nearestelement == null )
									nearestelement = element;
								else
								{
									if( nearestelement.Rect.Left < currentrect.Left )
										nearestelement = element;
								}
							}

							break;

						case System.Windows.Forms.AccessibleNavigation.Right:

							// A Right candidate must start right of this element's left edge. The
							// nearest is the one whose left is smallest.
							if( ( withinOppositeBounds && ( ( currentrect.Bottom < parentrect.Top ) || ( currentrect.Top >= parentrect.Bottom ) ) ) || ( currentrect.Left <= parentrect.Left ) )
								continue;
							else
							{
								if( nearestelement == null )
									nearestelement = element;
								else
								{
									if( nearestelement.Rect.Left > currentrect.Left )
										nearestelement = element;

								}
							}

							break;
					}

				}

			}

			if( nearestelement != null && nearestelement.IsAccessibleElement )
				return nearestelement.AccessibilityInstance;
    
			return null;
		}

		/// <summary>
		/// Returns the accessible object of the element at the specified screen coordinates.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public virtual System.Windows.Forms.AccessibleObject HitTest( int x, int y ) 
		{
			Control control = this.Control;

			// Screen coordinates can only be converted once the control has a live handle.
			if( control == null || control.IsDisposed || !control.IsHandleCreated )
				return null;

			// x and y are screen coordinates. ElementFromPoint expects client coordinates.
			Point pt = control.PointToClient( new Point( x,y ) );
        
			UIElement element = this.ElementFromPoint( pt );

			// The search starts at the deepest element under the point and climbs to the nearest
			// accessible element with an accessibility object. It stops at this element and never
			// goes above it.
			while( element != null )
			{
				if( element.IsAccessibleElement )
				{
					AccessibleObject accobj = element.AccessibilityInstance;

					if( accobj != null )
						return accobj;
				}

				if( element == this )
					break;

				element = element.Parent;
			}

			return null;
		}
		#endregion

		/// <summary>
		/// All panning state is static, so only one element in the process can pan at a time.
		/// mousePanningParams.panningElement records which element owns the timers, marker and
		/// saved cursor.
		/// </summary>
		private static UIElement.MousePanningParams mousePanningParams;

		/// <summary>
		/// The members are always written through the static field, as in
		/// mousePanningParams.vertTimer = ..., so each write changes the shared state in place.
		/// Copying the struct into a local and writing to that copy would leave the shared state
		/// unchanged.
		/// </summary>
		private struct MousePanningParams
		{
			/// <summary>
			/// Dead zone in pixels around the origin. GetHorizontalDelta and GetVerticalDelta
			/// report 0 until the pointer has moved at least this far on that axis.
			/// </summary>
			public const int panThreshold = 4;
			public const int originMarkSize = 28;

			public const int maxPanTime = 500;
			public const int minPanTime = 5;

			public System.Windows.Forms.Timer		horzTimer;
			public System.Windows.Forms.Timer		vertTimer;
			public System.EventHandler				horzTimerTickHandler;
			public System.EventHandler				vertTimerTickHandler;
			public Point							origin;
			public Cursor							oldCursor;

			public OriginMarker						originMarker;
			public UIElement						panningElement;
		}		
	}

	#endregion // UIElement Class (FxCop)
}
