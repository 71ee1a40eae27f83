using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Example
{
	/// <summary>
	/// A container of the caller's own that lays its child controls out with a
	/// GridBagLayoutManager, as a program that uses the library's layout managers writes it:
	/// each child goes to the manager as a layout item with its constraint, the container gives
	/// the manager the area to lay out in and moves each child where the manager places it,
	/// and every layout of the container (a resize, a child shown or hidden) lays them out again.
	/// </summary>
	public class LayoutContainer : Panel, ILayoutContainer
	{
		private GridBagLayoutManager layoutManager = new GridBagLayoutManager();
		private Hashtable items = new Hashtable();

		/// <summary>
		/// The layout manager that lays out the children.
		/// </summary>
		public GridBagLayoutManager LayoutManager
		{
			get { return this.layoutManager; }
		}

		/// <summary>
		/// Adds a child control that is laid out by the constraint; its size now is the size it
		/// prefers, its MinimumSize the smallest it can have.
		/// </summary>
		public void Add( Control control, GridBagConstraint constraint )
		{
			ControlLayoutItem item = new ControlLayoutItem( control );

			// the manager refuses a wrong constraint before the control is taken in
			this.layoutManager.LayoutItems.Add( item, constraint );
			this.items[ control ] = item;
			this.Controls.Add( control );
			this.PerformLayout();
		}

		/// <summary>
		/// Returns the layout item of a child control, or null.
		/// </summary>
		public ILayoutItem GetLayoutItem( Control control )
		{
			return (ILayoutItem)this.items[ control ];
		}

		protected override void OnLayout( LayoutEventArgs e )
		{
			base.OnLayout( e );

			// the items' sizes and visibility may have changed since the grid was measured
			this.layoutManager.InvalidateLayout();
			this.layoutManager.LayoutContainer( this, null );
		}

		#region ILayoutContainer

		Rectangle ILayoutContainer.GetBounds( object containerContext )
		{
			return this.DisplayRectangle;
		}

		void ILayoutContainer.PositionItem( ILayoutItem item, Rectangle rect, object containerContext )
		{
			( (ControlLayoutItem)item ).Control.Bounds = rect;
		}

		#endregion ILayoutContainer

		#region ControlLayoutItem

		// a child control as the layout manager sees it
		private class ControlLayoutItem : ILayoutItem
		{
			internal readonly Control Control;
			private Size preferredSize;

			internal ControlLayoutItem( Control control )
			{
				this.Control = control;
				this.preferredSize = control.Size;
			}

			public Size PreferredSize
			{
				get { return this.preferredSize; }
			}

			public Size MinimumSize
			{
				get { return this.Control.MinimumSize; }
			}

			// every child reads as hidden while its container is not shown, so then it is laid
			// out as visible; once the container shows, a child the program hid takes no space
			public bool IsVisible
			{
				get { return this.Control.Visible || null == this.Control.Parent || !this.Control.Parent.Visible; }
			}
		}

		#endregion ControlLayoutItem
	}
}
