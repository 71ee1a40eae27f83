#region Using directives

using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;

#endregion //Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// Accessibility wrapper object for an <see cref="UIElement"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>UIElementAccessibleObject</b> class forms the basis of providing 
    /// accessibility at the user interface element level. It wraps standard accessibility properties such 
    /// as <see cref="AccessibleObject.Navigate"/> and <see cref="AccessibleObject.HitTest"/>.</p>
    /// </remarks>
    public class UIElementAccessibleObject : AccessibleObjectWrapper
    {
        UIElement       element;

        private string defaultName;
        private string defaultDescription;

        /// <summary>
        /// A role of -1 marks that no role was supplied; Role reports it as None.
        /// </summary>
        private AccessibleRole role = (AccessibleRole)(-1);

        #region Constructors
        //
        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        /// <param name="role">The <see cref="AccessibleRole"/>.</param>
        /// <param name="defaultName">The default name for this object.</param>
        /// <param name="defaultDescription">The default description for this object.</param>
        public UIElementAccessibleObject(UIElement element, AccessibleRole role, string defaultName, string defaultDescription) 
        {
            this.element = element;
            this.role = role;
            this.defaultName = defaultName;
            this.defaultDescription = defaultDescription;
        }
        
        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        /// <param name="role">The <see cref="AccessibleRole"/>.</param>
        /// <param name="defaultName">The default name for this object.</param>
        public UIElementAccessibleObject(UIElement element, AccessibleRole role, string defaultName)
            : this(element, role, defaultName, null)
        {
        }

        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        /// <param name="defaultName">The default name for this object.</param>
        /// <param name="defaultDescription">The default description for this object.</param>
        public UIElementAccessibleObject(UIElement element, string defaultName, string defaultDescription)
            : this(element, (AccessibleRole)(-1), defaultName, defaultDescription)
        {
        }

        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        /// <param name="defaultName">The default name for this object.</param>
        public UIElementAccessibleObject(UIElement element, string defaultName)
            : this(element, (AccessibleRole)(-1), defaultName, null)
        {
        }

        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        /// <param name="role">The <see cref="AccessibleRole"/>.</param>
        public UIElementAccessibleObject(UIElement element, AccessibleRole role)
            : this(element, role, null, null)
        {
        }

        /// <summary>
        /// Constructor for the <see cref="UIElementAccessibleObject"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> that the object is being created for.</param>
        public UIElementAccessibleObject(UIElement element) : this(element, (AccessibleRole)(-1), null, null)
        {
        }
        #endregion

        #region GetMarshallingControl

        /// <summary>
        /// Uses the element's own control first. Otherwise it falls back to the parent wrapper's
        /// marshalling control, and returns null when neither exists.
        /// </summary>
        protected override System.Windows.Forms.Control GetMarshallingControl( )
        {
            // Get the control from the UI element.
            //
            System.Windows.Forms.Control control = this.element.Control;

            if ( null != control )
                return control;

            // If it's null, call to get the control from the parent.
            //
            AccessibleObjectWrapper parent = AccessibleObjectWrapper.FromAccessibleObject( this.Parent );
            if ( null != parent )
                return parent.MarshallingControl;

            return null;
        }

        #endregion // GetMarshallingControl

        #region Accessibility
        #region Public Methods

        /// <summary>
        /// Hit testing is delegated to the element. The base class only answers once no element is
        /// attached.
        /// </summary>
        public override AccessibleObject HitTest(int x, int y)
        {
            if (this.element != null)
                return this.element.HitTest(x, y);
            else
                return base.HitTest(x, y);
        }

        /// <summary>
        /// Navigation is delegated to the element in the same way as hit testing.
        /// </summary>
        public override AccessibleObject Navigate(AccessibleNavigation navdir)
        {
            if (this.element != null)
                return this.element.Navigate(navdir);
            else
                return base.Navigate(navdir);
        }

        /// <summary>
        /// The index counts only non-null children whose IsAccessibleElement is true. With children
        /// A (accessible), B (not) and C (accessible), index 1 returns C. An index past the last
        /// accessible child goes to the base implementation.
        /// </summary>
        public override AccessibleObject GetChild(int index)
        {
            if ( this.element.HasChildElements )
            {
                int count = 0;

                foreach ( UIElement ele in this.element.ChildElements )
                {
                    // This filter must stay identical to the one in GetChildCount, or child
                    // indexes and the reported count will disagree.
                    if ( ele != null && ele.IsAccessibleElement )
                    {
                        if ( count == index )
                            return ele.AccessibilityInstance;

                        count++;
                    }
                }
            }

            return base.GetChild( index );
        }

        public override int GetChildCount()
        {
            // Returns 0 when there are no child elements or none of them is accessible.
            int count = 0;

            if ( this.element.HasChildElements )
            {
                foreach ( UIElement ele in this.element.ChildElements )
                {
                    if ( ele != null && ele.IsAccessibleElement )
                        count++;
                }
            }

            return count;
        }

        #endregion //Public Methods
        #region Public Properties

        #region Accessor

        public override Rectangle Bounds
        {
            get
            {
                // A hidden element reports empty bounds, so clients never receive a screen
                // rectangle for something not shown.
                if (!this.IsVisible)
                    return Rectangle.Empty;

                // The element's Rect is relative to its control, so the control is needed to map
                // it to screen coordinates.
                Control control = this.element.Control;

                // control being disposed may cause an exception
                if (control != null && !control.IsDisposed && !control.Disposing)
                {
                    // convert the element's client rect to screen coordinates
                    return control.RectangleToScreen(this.element.Rect);
                }
            
                return Rectangle.Empty;
            }
        }

        public override AccessibleObject Parent
        {
            get
            {
                // At the root element there is no parent, and null is returned.
                UIElement parent = this.element.Parent;

                // AccessibilityInstanceResolved is used here, whereas GetChild returns
                // AccessibilityInstance.
                return (null != parent) ? parent.AccessibilityInstanceResolved : null;
            }
        }

        public override AccessibleRole Role
        {
            get
            {
                // The -1 sentinel must never reach callers, so it is replaced with None.
                if (this.role != (AccessibleRole)(-1))
                    return this.role;
                else
                    return AccessibleRole.None;
            }
        }

        public override AccessibleStates State
        {
            get
            {
                AccessibleStates state = AccessibleStates.None;

                bool visible = this.IsVisible;

                // Invisible also implies Unavailable below, so a hidden element is never reported
                // as usable.
                if (!visible)
                    state |= AccessibleStates.Invisible;

                if (!visible || !this.element.Enabled)
                    state |= AccessibleStates.Unavailable;
                
                // Selectable and Selected are only reported when the element exposes a selectable
                // item.
                ISelectableItem item = element.SelectableItem;

                if (item != null)
                {
                    if ( item.IsSelectable )
                        state |= AccessibleStates.Selectable;

                    // if there is no parent or the parent doesn't reference the same
                    // item, then report the item's selection state on this element
                    if ( ( null == this.element.Parent || this.element.Parent.SelectableItem != item ) && item.IsSelected )
                        state |= AccessibleStates.Selected;
                }

                return state;
            }
        }


        public override string Name 
        { 
            get
            {
                // A name set on the base takes priority. The constructor's default name is used
                // only when the base name is null, and null is returned if both are null.
                string defName = base.Name;

                if (defName != null)
                    return defName;

                // use passed in name if it exists
                if (this.defaultName != null)
                    return this.defaultName;

                return defName;
            }
            set
            {
                base.Name = value;
            }
        }

        #endregion // Accessor

        #endregion // Public Properties
        #endregion // Accessibility

        #region Accessibility 2

        /// <summary>
        /// Indicates whether the accessiblity object is visible. This default implementation checks the
        /// element's <see cref="UIElement.ClipRect"/>, whether each parent's <see cref="UIElement.ChildElements"/>
        /// contains the element and whether the control is visible.
        /// </summary>
        protected virtual bool IsVisible
        {
            get
            {
                // An element whose clip rectangle has no size is treated as hidden, even if its
                // control is visible.
                if ( this.element.ClipRect.Size.IsEmpty )
                    return false;

                UIElement child = this.element;

                for (UIElement parent = child.Parent; parent != null; parent = parent.Parent)
                {
                    // Each ancestor must still list the current element among its children. An
                    // element no longer in the tree is therefore reported as invisible.
                    if ( !parent.ChildElements.Contains( child ) )
                        return false;

                    child = parent;
                }

                // The walk ends at the topmost ancestor. The element is visible only if that root
                // is a ControlUIElementBase whose control is visible.
                return child is ControlUIElementBase && ((ControlUIElementBase)child).Control.Visible;
            }
        }
        
        /// <summary>
        /// Gets a description of what the object does or how the object is used.
        /// </summary>
        /// <returns>A string that describes what the object does.</returns>
        public override string Description
        {
            get
            {
                // Only the constructor's description is returned, so this is null when none was
                // given.
                return this.defaultDescription;
            }
        }

        /// <summary>
        /// Returns the <see cref="UIElement"/> associated with this object.
        /// </summary>
        public UIElement UIElement 
        { 
            get { return this.element; }
        }

        #endregion //Accessibility 2
    }
}
