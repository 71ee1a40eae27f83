using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The Ink provider manager.
	/// </summary>
	public class InkProviderManager
	{
        /// <summary>
        /// Starts at 1 and rises on every successful register or unregister. Listeners receive it
        /// to tell whether their cached provider data is stale.
        /// </summary>
        private static int inkProviderListVersion = 1;
		private static Hashtable inkProviderList = null;

		/// <summary>
		/// InkProviderListVersion.
		/// </summary>
		public static int InkProviderListVersion
		{
			get { return InkProviderManager.inkProviderListVersion; }
		}
	
		private static Hashtable InkProviderList
		{
			get {
				// Created on first access with capacity 5, under the type lock that the other
				// writers also take.
				if ( null == InkProviderManager.inkProviderList )
				{
					Monitor.Enter( typeof( InkProviderManager ) );

					try
					{
						InkProviderManager.inkProviderList = new Hashtable( 5 );
					}
					finally
					{
						Monitor.Exit( typeof( InkProviderManager ) );
					}
				}
				return InkProviderManager.inkProviderList;
			}
		}

		/// <summary>
		/// Returns the ink provider associated with the control by looking up in the inkProviderList hashtable for an ink provider from the specified control's ancestor controls. If not found, null is returned.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static IInkProvider GetInkProvider( Control control )
		{	
			Control container = control;

			// execute the following lines assertng UIPermission - the container here 
			// is of UserControl or Form type - none of which is considered unsafe.
			//
			try 
			{
				UIPermission UIPerm = new UIPermission( UIPermissionWindow.SafeTopLevelWindows );
				UIPerm.Assert();
				
				// Stops at the nearest UserControl or Form, including the control itself. If none
				// is found, the control passed in remains the lookup key.
				while ( null != control )
				{
					if ( control is UserControl || control is Form )
					{
						container = control;
						break;
					}

					control = control.Parent;			
				}		
			
				UIPermission.RevertAssert();
			}
			catch ( SecurityException ) 
			{

			}
			
			// Only that exact container is looked up. A provider registered on an outer Form is
			// not found when a UserControl lies in between. A null control returns null.
			return null != container && InkProviderManager.InkProviderList.ContainsKey( container ) 
				? InkProviderManager.InkProviderList[ container ] as IInkProvider : null;
		}

		/// <summary>
		/// Registers an ink provider for an ink provider container. If the container already has an ink provider registered, but differs from the passed in one, the ink provider who was registered first is automatically un-registered first. 
		///	If the passed in ink provider is null and the container already has a provider registered, the registered provider is removed.
		///	<returns>Whether the registration was successful.</returns>
		/// </summary>
		/// <param name="inkProvider">Ink provider to be registered - can be null.</param>
		/// <param name="inkProviderContainer">Container for which to register the ink provider - cannot be null.</param>
		/// <returns></returns>
		public static bool RegisterInkProvider( IInkProvider inkProvider, ContainerControl inkProviderContainer )
		{
			if ( InkProviderManager.InkProviderList.ContainsKey( inkProviderContainer ) )
			{
				// don't re-register if the provider is the same one
				if ( InkProviderManager.InkProviderList[ inkProviderContainer ] == inkProvider )
				{
					// Need to invalidate so ink provider related data structures are updated.
					//
					InkProviderManager.DirtyUltraControlElementsInContainer( inkProviderContainer, true );

					return true;
				}

				else
					InkProviderManager.UnRegisterInkProvider( inkProviderContainer );
			}
			try
			{
				
				Monitor.Enter( typeof( InkProviderManager ) );
				
				try
				{
					// Hashtable.Add throws for a null container. The catch below then turns that
					// into a false result.
					InkProviderManager.InkProviderList.Add( inkProviderContainer, inkProvider );
				}
				finally
				{
					Monitor.Exit( typeof( InkProviderManager ) );
				}
				
				InkProviderManager.BumpInkProviderListVersionNumber();

				// Notify the ultracontrols that a provider has been registered.
				// 
				InkProviderManager.NotifyIUltraControlElementsOfRegChange( inkProvider, inkProviderContainer );
				return true;
			}
			catch { return false; }
		}
		
		/// <summary>
		/// Unregisters the provider associated with the container.
		/// </summary>
		/// <param name="inkProviderContainer"></param>
		/// <returns>True unless an error occurred while unregistering.</returns>
		public static bool UnRegisterInkProvider( ContainerControl inkProviderContainer )
		{
			// Unregistering a container that was never registered counts as success and leaves the
			// version unchanged.
			if ( !InkProviderManager.InkProviderList.ContainsKey( inkProviderContainer ) )
				return true;
	
			try 
			{
				Monitor.Enter( typeof( InkProviderManager ) );
				
				try
				{
					InkProviderManager.InkProviderList.Remove( inkProviderContainer );
				}	
				finally
				{
					Monitor.Exit( typeof( InkProviderManager ) );
				}
				
				InkProviderManager.BumpInkProviderListVersionNumber();

				// Notify the ultracontrols that a provider has been unregistered.
				// 
				InkProviderManager.NotifyIUltraControlElementsOfRegChange( null, inkProviderContainer );
				return true;
			}
			catch { return false; }
		}


		private static void BumpInkProviderListVersionNumber()
		{
			
			Monitor.Enter( typeof( InkProviderManager ) );
			
			try
			{
				InkProviderManager.inkProviderListVersion++;
			}
			finally
			{
				Monitor.Exit( typeof( InkProviderManager ) );
			}
		}

		// Marks ink provider related data structures on ultra control elements
		// as dirty and optionally invalidates them.
		// 
		#region DirtyUltraControlElementsInContainer

		/// <summary>
		/// Called by InkProviderManager class to notify IUltraControlElements in the 
		/// specified container (and its sub containers) about changes in the ink providers.
		/// </summary>
		/// <param name="inkProviderContainer"></param>
		/// <param name="invalidate"></param>
		public static void DirtyUltraControlElementsInContainer( ContainerControl inkProviderContainer, bool invalidate )
		{
			// Nothing is dirtied unless this exact container has a registered provider.
			if ( ! InkProviderManager.InkProviderList.ContainsKey( inkProviderContainer ) )
				return;

			InkProviderManager.InternalDirtyUltraControlElementsInContainer( inkProviderContainer, invalidate );
		}

		private static void InternalDirtyUltraControlElementsInContainer( Control inkProviderContainer, bool invalidate )
		{
			foreach ( Control child in inkProviderContainer.Controls )
			{
				IUltraControlElement ice = child as IUltraControlElement;
				
				if ( null != ice )
					ice.MainUIElement.OnInkProviderStateChange( invalidate );

				// Recursion reaches every descendant control, not only direct children, depth
				// first.
				InternalDirtyUltraControlElementsInContainer( child, invalidate );
			}
		}

		#endregion // DirtyUltraControlElementsInContainer

		#region NotifyIUltraControlElementsOfRegChange

		private static void NotifyIUltraControlElementsOfRegChange( IInkProvider inkProvider, Control inkProviderContainer )
		{
			foreach ( Control child in inkProviderContainer.Controls )
			{
				IUltraControlElement ice = child as IUltraControlElement;
				
				if ( null != ice )
					ice.MainUIElement.OnInkProviderRegistrationChanged( inkProvider, InkProviderManager.InkProviderListVersion );

				InkProviderManager.NotifyIUltraControlElementsOfRegChange( inkProvider, child );
			}
		}

		#endregion // NotifyIUltraControlElementsOfRegChange
	}
}
