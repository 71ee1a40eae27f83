using System.Drawing;

namespace Infragistics.Win.Layout
{
    /// <summary>
    /// Base layout manager class.
    /// </summary>
    public abstract class LayoutManagerBase
    {
        #region Member Variables

        /// <summary>
        /// Created on the first read of LayoutItems and bound to this manager through the
        /// constructor argument.
        /// </summary>
        private LayoutItemsCollection layoutItems = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Creates an instance of the layout manager.
        /// </summary>
        public LayoutManagerBase()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns a collection that contains layout items and constraints associated with each item.
        /// </summary>
        public LayoutItemsCollection LayoutItems
        {
            get
            {
                if (layoutItems == null)
                    layoutItems = new LayoutItemsCollection(this);
                // Later reads return the same instance.
                return layoutItems;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when the layout needs to be calculated.
        /// </summary>
        public abstract void LayoutContainer( ILayoutContainer container, object containerContext );

        /// <summary>
        /// Invalidates the layout of the container.
        /// </summary>
        public virtual void InvalidateLayout()
        {
        }

        /// <summary>
        /// Called when the layout changes.
        /// </summary>
        protected virtual void OnLayoutChanged()
        {
            // Overrides that skip the base call also skip this invalidation. The base
            // InvalidateLayout does nothing, so derived managers supply the actual work.
            this.InvalidateLayout();
        }

        /// <summary>
        /// These internal wrappers let other types in the assembly reach protected members without
        /// widening their access.
        /// </summary>
        internal void InternalValidateConstraints(object constraint)
        {
            this.ValidateConstraintObject(constraint);
        }
        internal void InternalOnLayoutChanged()
        {
            this.OnLayoutChanged();
        }

        /// <summary>
        /// Layout managers can override this method and validate the constraint.
        /// </summary>
        protected abstract void ValidateConstraintObject(object constraint);

        /// <summary>
        /// Determines the minimum amount of space required in which to layout a rectangle.
        /// </summary>
        /// <param name="container">Container providing the layout.</param>
        /// <param name="containerContext"></param>
        /// <returns>Size of the container.</returns>
        public abstract Size CalculateMinimumSize( ILayoutContainer container, object containerContext );

        /// <summary>
        /// Determines the preferred size needed to layout a rectangle.
        /// </summary>
        /// <param name="container">Container providing the layout.</param>
        /// <param name="containerContext">An object passed along from the container and its layout manager.</param>
        public abstract Size CalculatePreferredSize( ILayoutContainer container, object containerContext );

        #endregion
    }
}
