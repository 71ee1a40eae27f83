using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// This class manages the <see cref="IDockingArea"/> instances for a given parent control.
	/// </summary>
	public sealed class DockingAreaManager 
	{
		#region Declarations/Properties

		/// <summary>
		/// Predefined priority level for <see cref="DockedWindow"/> instances
		/// </summary>
		public static readonly int PRIORITY_LEVEL_DOCKED_WINDOW = 100;

		/// <summary>
		/// Predefined priority level for horizontally oriented <see cref="TabGroup"/> instances.
		/// </summary>
		public static readonly int PRIORITY_LEVEL_UNPINNED_TAB_AREA_HORIZONTAL = 200;

		/// <summary>
		/// Predefined priority level for vertically oriented <see cref="TabGroup"/> instances.
		/// </summary>
		public static readonly int PRIORITY_LEVEL_UNPINNED_TAB_AREA_VERTICAL = 300;

		/// <summary>
		/// Predefined priority level for <b>vertically</b> docked instances of <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea"/>.
		/// </summary>
		public static readonly int PRIORITY_LEVEL_TOOLBAR_VERTICAL = 400;

		/// <summary>
		/// Predefined priority level for <b>horizontally</b> docked instances of <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea"/>.
		/// </summary>
		public static readonly int PRIORITY_LEVEL_TOOLBAR_HORIZONTAL = 500;

		/// <summary>
		/// Predefined priority level for .NET control instances of <see cref="System.Windows.Forms.StatusBar"/>.
		/// </summary>
		public static readonly int PRIORITY_LEVEL_STATUSBAR = 600;

		private static Hashtable controlDockingManagersHash = null;

		#endregion Declarations/Properties

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DockingAreaManager"/> class.
		/// </summary>
		public DockingAreaManager()
		{
		}
		#endregion // Constructor

		#region Helper Functions

		// This table is used to map parent controls to instances of
		// ControlDockingManager.
		private static Hashtable GetControlDockingManagersHash()
		{
			if (controlDockingManagersHash == null)
			{
				// We don't need to protect against a null control
				// because this is a private implementation.
				//
				Type type = typeof(DockingAreaManager);
				lock(type)
				{
					// The second check under the lock keeps two threads that both saw null from
					// each creating a table.
					if (controlDockingManagersHash == null)
						controlDockingManagersHash = new Hashtable();
				}
			}
			return controlDockingManagersHash;
		}

		private static ControlDockingManager GetControlDockingManager(Control dockingAreaParent, bool createIfNotFound)
		{
			ControlDockingManager manager = null;
			Hashtable controlDockingManagers = GetControlDockingManagersHash();
			if (controlDockingManagers != null)
			{
				Type type = typeof(DockingAreaManager);
				// The lookup and the insert run under one lock. Otherwise two callers could both
				// miss and both Add, and Hashtable.Add throws on a duplicate key.
				lock(type)
				{
					manager = controlDockingManagers[dockingAreaParent] as ControlDockingManager;
					if (manager == null)
					{
						if (createIfNotFound)
						{
							manager = new ControlDockingManager(dockingAreaParent);
							controlDockingManagers.Add(dockingAreaParent, manager);
						}
					}
				}
			}
			return manager;
		}

		private static void RemoveControlDockingManager(ControlDockingManager manager)
		{
			Hashtable controlDockingManagers = GetControlDockingManagersHash();
			if (controlDockingManagers != null)
			{
				Type type = typeof(DockingAreaManager);
				lock(type)
				{
					try
					{
						controlDockingManagers.Remove(manager.DockingAreaParent);
					}
					catch (Exception)
					{
						// Catch any exception related to the dispose.
					}
				}
			}
		}

		/// <summary>
		/// Registers a given control as the potential parent to docking areas.
		/// </summary>
		/// <param name="dockingAreaParent">Control to be used as a potential parent to docking areas.</param>
		/// <remarks>
		/// <para class="body">
		/// Dockable child windows may be parented by a form control or by another dockable window.
		/// </para>
		/// <para class="body">
		/// <b>RegisterDockingAreaParent</b> should be called to enable the windows management of them.
		/// </para>
		/// </remarks>
		public static void RegisterDockingAreaParent(Control dockingAreaParent)
		{
			ControlDockingManager manager = GetControlDockingManager(dockingAreaParent, true);
			if (manager != null)
				manager.Register();
		}

		/// <summary>
		/// Unregisters a given control as the potential parent to docking areas.
		/// </summary>
		/// <param name="dockingAreaParent">Control registered to be used as a potential parent to docking areas.</param>
		/// <seealso cref="RegisterDockingAreaParent"/>
		public static void UnregisterDockingAreaParent(Control dockingAreaParent)
		{
			// Passing false means unregistering a parent that was never registered does nothing.
			ControlDockingManager manager = GetControlDockingManager(dockingAreaParent, false);
			if (manager != null)
				manager.Unregister();
		}

		/// <summary>
		/// Returns the priority level used to order a given control among the docked controls of its parent.
		/// </summary>
		/// <param name="control">Control whose priority level is requested.</param>
		/// <returns>The priority level of the control, or 0 if it has none.</returns>
		public static int GetPriorityLevel(Control control)
		{
			// A control's own IDockingArea level takes precedence over any type-based level below.
			if (control is IDockingArea)
				return ((IDockingArea)control).PriorityLevel;

			// A ToolBar docked Fill or None gets level 0, so it is never reordered.
			if (control is ToolBar)
			{
				switch (control.Dock)
				{
					case DockStyle.Top:
					case DockStyle.Bottom:
						return PRIORITY_LEVEL_TOOLBAR_HORIZONTAL;
					case DockStyle.Left:
					case DockStyle.Right:
						return PRIORITY_LEVEL_TOOLBAR_VERTICAL;
					default:
						return 0;
				}
			}

			if (control is StatusBar)
			{
				if (control.Dock == DockStyle.None || control.Dock == DockStyle.Fill)
					return 0;

				return PRIORITY_LEVEL_STATUSBAR;
			}

			return 0;
		}

		private sealed class ControlDockingManager
		{
			internal ControlDockingManager(Control dockingAreaParent)
			{
				this.dockingAreaParent = dockingAreaParent;
			}

			internal Control DockingAreaParent
			{
				get { return this.dockingAreaParent; }
			}

			private void HookEvents()
			{
				if (!this.eventsHooked && this.dockingAreaParent != null)
				{
					// This is a private implementation, so we don't
					// need to protect ourselves from a null object.
					//
					Type type = typeof(DockingAreaManager);
					lock(type)
					{
						try
						{
							if (!this.eventsHooked && this.dockingAreaParent != null)
							{
								this.eventsHooked = true; 

								this.dockingAreaParent.Layout += new LayoutEventHandler(this.OnLayout);
								this.dockingAreaParent.Disposed += new EventHandler(this.OnControlDispose);
							}
						}
						catch (Exception)
						{
						}
					}

					// If successful, we should sort those controls within
					// the control collection of the parent control.
					//
					if (this.eventsHooked && this.dockingAreaParent != null)
						this.EnsureDockingOrder();
				}
			}

			private void UnhookEvents()
			{
				if (this.eventsHooked)
				{
					this.eventsHooked = false;
					this.dockingAreaParent.Layout -= new LayoutEventHandler(this.OnLayout);
					this.dockingAreaParent.Disposed -= new EventHandler(this.OnControlDispose);
				}
			}

			private void OnLayout(object sender, LayoutEventArgs e)
			{
				this.EnsureDockingOrder();
			}

			/// <summary>
			/// This method will ensure all controls which can be determined to implement
			/// IDockArea are positioned correctly with respect to all peer controls within
			/// the parent control's Control collection.
			/// </summary>
			private void EnsureDockingOrder()
			{
				if (this.adjustingDockPosition)
					return;

				if (this.dockingAreaParent == null || this.dockingAreaParent.Controls.Count < 2)
					return;

				// We must first get all of the allowed IDockingArea controls and cache their current
				// position with respect to their sibling controls. By doing this ourselves, we can deal
				// with controls which do not implement IDockingArea, but still, may have a dock
				// style that impacts the Z-order of a dock.
				// 
				DockOrderHolder holder;
				// The list is built in child-index order, so each holder records the index it
				// currently has. That index is the tie-breaker when two entries share a priority
				// level.
				ArrayList dockOrders = new ArrayList(this.dockingAreaParent.Controls.Count);
				for (int i=0; i<this.dockingAreaParent.Controls.Count; i++)
				{
					Control control = this.dockingAreaParent.Controls[i];
					IDockingArea dockingArea = GetDockingArea(control);
					// Only levels of 1 or more take part. Controls with level 0 or below keep
					// whatever index they have.
					if (dockingArea != null && dockingArea.PriorityLevel >= 1)
					{
						holder = new DockOrderHolder(dockingArea, i, control);
						dockOrders.Add(holder);
					}
				}

				// Now sort the list
				//
				if (dockOrders.Count > 1)
					dockOrders.Sort();

				// Compare the ordering
				//
				bool mismatch = false;
				for (int i=0; i<dockOrders.Count; i++)
				{
					holder = dockOrders[i] as DockOrderHolder;
					// The order is correct when the N ranked controls fill the last N indexes in
					// sorted order. For example, with 5 children and 2 ranked ones, sorted entry 0
					// must be at index 3 and entry 1 at index 4.
					if ((this.dockingAreaParent.Controls.Count - dockOrders.Count) + i != holder.OriginalOrder)
					{
						mismatch = true;
						break;
					}
				}

				if (!mismatch)
					return;

				try
				{
					// SetChildIndex and ResumeLayout can raise Layout on the parent, which calls
					// back into this method. The flag stays set until after ResumeLayout, so those
					// nested calls return early instead of reordering again.
					this.adjustingDockPosition = true;
					this.dockingAreaParent.SuspendLayout();

					for (int i=0; i<dockOrders.Count; i++)
					{
						holder = dockOrders[i] as DockOrderHolder;

						Control control = holder.Control;
						if (control != null)
							this.dockingAreaParent.Controls.SetChildIndex(control, this.dockingAreaParent.Controls.Count - 1);
					}
				}
				finally
				{
					this.dockingAreaParent.ResumeLayout();
					this.adjustingDockPosition = false;
				}
			}

			private static IDockingArea GetDockingArea(Control control)
			{
				if (control is IDockingArea)
					return control as IDockingArea;

				int priority = DockingAreaManager.GetPriorityLevel(control);
				// A control that does not implement IDockingArea but has a positive type-based
				// level gets a wrapper. This lets it be ranked alongside real docking areas.
				if (priority > 0)
					return new SurrogateDockingArea(control, priority);

				return null;
			}

			private class SurrogateDockingArea : IDockingArea
			{
				private Control control;
				private int priority;

				internal SurrogateDockingArea(Control control, int priority)
				{
					this.control = control;
					this.priority = priority;
				}

				internal Control Control { get { return this.control; } }

				int IDockingArea.PriorityLevel  
				{ 
					get 
					{ 
						return this.priority; 
					}
				}
			}

			private void OnControlDispose(object sender, EventArgs e)
			{
				// When the parent is disposed, the manager is dropped regardless of how many
				// registrations remain.
				this.Dispose();
			}

			internal void Register()
			{
				// Registration is counted, so every Register needs a matching Unregister. The
				// events are hooked only on the first call.
				this.registerCount++; 
				this.HookEvents();
			}
			
			internal void Unregister()
			{
				this.registerCount--;
				// When the count drops below 1, the manager is removed from the table. A later
				// Register then creates a new manager whose count starts at 0.
				if (this.registerCount < 1)
					this.Dispose();
			}

			private void Dispose()
			{
				// This is a private implementation, so we don't
				// need to protect ourselves from a null object.
				//
				Type type = typeof(DockingAreaManager);
				lock(type)
				{
					try
					{
						// This must run while dockingAreaParent is still set, because the table is
						// keyed by it and UnhookEvents uses it.
						DockingAreaManager.RemoveControlDockingManager(this);
						this.UnhookEvents();
					}
					catch (Exception)
					{
						// Catch any exception related to the dispose.
					}
				}
				this.dockingAreaParent = null;
			}

			Control dockingAreaParent;
			int registerCount = 0;
			bool eventsHooked = false;
			bool adjustingDockPosition = false;

			private sealed class DockOrderHolder: IComparable
			{
				internal DockOrderHolder(IDockingArea dockingArea, int originalOrder, Control control) 
				{
					this.dockingArea = dockingArea;
					this.originalOrder = originalOrder;
					this.control = control;
				}

				internal IDockingArea DockingArea {
					get { return this.dockingArea; }
				}

				internal int OriginalOrder {
					get { return this.originalOrder; }
				}

				internal Control Control {
					get { return this.control; }
				}

				int IComparable.CompareTo(object obj) 
				{
					DockOrderHolder dockOrder = obj as DockOrderHolder;
					if (dockOrder == null)
						throw new ArgumentException(SR.GetString("LE_ArgumentException_8"));

					// Now order the two based on their priority level and their original order
					//
					if (this.dockingArea.PriorityLevel < dockOrder.DockingArea.PriorityLevel)
						return -1;
					else if (this.dockingArea.PriorityLevel > dockOrder.DockingArea.PriorityLevel)
						return 1;
					else if (this.originalOrder > dockOrder.originalOrder)
						return 1;
					else if (this.originalOrder < dockOrder.originalOrder)
						return -1;
					else
						return 0;
				}

				private IDockingArea dockingArea;
				private int originalOrder;
				private Control control;
			}
		}
		#endregion // Helper functions
	}
}
