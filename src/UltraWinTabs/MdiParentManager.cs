using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Helper class that managers the relationship between a specific ITabbedMdiManager class
    /// and a given Form.
    /// </summary>
    /// <remarks>
    /// <p class="body">This class is used to create a connection between an ITabbedMdiManager 
    /// and the associated Form. This relationship data is maintained in a static table
    /// internally.</p>
    /// </remarks>
    /// <seealso cref="ITabbedMdiManager"/>
    public sealed class MdiParentManager
    {
        /// <summary>
        /// This field is static, so registrations last as long as the type stays loaded. Each entry
        /// holds references to its form and manager until UnregisterTabbedMdiManager removes it.
        /// </summary>
        private static HybridDictionary formManagerHash = null;

        // Static methods only
        private MdiParentManager() { }

        /// <summary>
        /// Only read inside the typeof(MdiParentManager) lock, so the lazy creation below does not
        /// race.
        /// </summary>
        private static HybridDictionary FormManagerHashTable
        {
            get
            {
                if (formManagerHash == null)
                    formManagerHash = new HybridDictionary(3);

                return formManagerHash;
            }
        }

        /// <summary>
        /// Assigns a ITabbedMdiManager instance to the specified Form.
        /// </summary>
        /// <remarks>
        /// 	<p class="body">This method associates the specifed ITabbedMdiManager with the 
        /// specified Form. Subsequent calls to <b>GetTabbedMdiManager</b> with the Form 
        /// will return the specified ITabbedMdiManager.</p>
        /// </remarks>
        /// <param name="mdiManager">The ITabbedMdiManager instance to register. <b>Cannot be null</b>.</param>
        /// <param name="form">The Form instance to associate the ITabbedMdiManager instance with. <b>Cannot be null</b>.</param>
        /// <exception cref="System.ArgumentNullException">If 'mdiManager' parameter is null.<br/>
        /// If 'form' parameter is null.</exception>
        /// <exception cref="System.NotSupportedException">If another ITabbedMdiManager has been already associated with the specified Form.</exception>
        /// <seealso cref="ITabbedMdiManager"/>
        public static void RegisterTabbedMdiManager( ITabbedMdiManager mdiManager, Form form )
        {
            if ( mdiManager == null )
                throw new ArgumentNullException( "mdiManager", "A valid 'ITabbedMdiManager' instance must be specified" );

            if ( form == null )
                throw new ArgumentNullException( "form", "A valid 'Form' instance must be specified" );

            // The register, unregister and lookup methods all lock on this same Type object, so
            // none of them sees the table half-changed. Any other code locking the same Type also
            // waits on it.
            Type typeLock = typeof( MdiParentManager );

            // make this method thread safe
            //
            lock ( typeLock )
            {
                ITabbedMdiManager currentManager = GetRegisteredTabbedMdiManager( form );

                // Reference comparison, so registering the same manager twice for a form does
                // nothing.
                if ( currentManager == mdiManager )
                    // registration is for the same object,
                    // this is a no-op
                    //
                    return;

                // This check must precede the Add below, because HybridDictionary.Add throws
                // ArgumentException for a key already present. This path reports the conflict as
                // NotSupportedException instead.
                if ( currentManager != null )
                    // some other object is already bound to that form
                    //
                    throw new NotSupportedException( "Another 'ITabbedMdiManager' class is already associated with the specified form." );


                // no object is bound or there was no entry for the form
                //
                FormManagerHashTable.Add( form, mdiManager );
            }
        }

        /// <summary>
        /// Disassociates the specified Form from the current ITabbedMdiManager instance.
        /// </summary>
        /// <remarks>
        /// 	<p class="body">Subsequent calls to GetTabbedMdiManager() with the given Form
        /// will return a null reference. Calls to HasTabbedMdiManager() return the opposite
        /// values after this call is made. This method removes the relationship between the
        /// ITabbedMdiManager and the Form instances created by the RegisterTabbedMdiManager()
        /// method.</p>
        /// </remarks>
        /// <param name="mdiManager">The ITabbedMdiManager to disassociate. <b>Cannot be null</b>.</param>
        /// <param name="form">The Form to disassociated from the managed ITabbedMdiManager instance. <b>Cannot be null</b>.</param>
        /// <exception cref="System.ArgumentNullException">If 'mdiManager' parameter is null.<br/>
        /// If 'form' parameter is null.</exception>
        /// <exception cref="System.InvalidOperationException">If another ITabbedMdiManager has been already associated with the specified Form.</exception>
        /// <seealso cref="ITabbedMdiManager"/>
        /// <seealso cref="GetTabbedMdiManager"/>
        /// <seealso cref="HasTabbedMdiManager"/>
        public static void UnregisterTabbedMdiManager( ITabbedMdiManager mdiManager, Form form )
        {
            if ( mdiManager == null )
                throw new ArgumentNullException( "mdiManager", "A valid 'ITabbedMdiManager' instance must be specified" );

            if ( form == null )
                throw new ArgumentNullException( "form", "A valid 'Form' instance must be specified" );

            Type typeLock = typeof( MdiParentManager );

            // Provided for thread-safe operation.
            // 
            lock ( typeLock )
            {
                // Unregistering a form that was never registered does nothing. Naming a different
                // manager throws, so one manager cannot remove another's registration.
                ITabbedMdiManager currentManager = GetRegisteredTabbedMdiManager( form );

                // just exit if the form wasn't registered
                if ( currentManager == null )
                    return;

                // specified object is not associated with form
                //
                if ( currentManager != mdiManager )
                    throw new InvalidOperationException( "A different 'ITabbedMdiManager' instance than the one specified is associated with the specified form." );
                //
                // remove the form/manager reference
                //
                FormManagerHashTable.Remove( form );
            }
        }

        /// <summary>
        /// Returns the ITabbedMdiManager instance associated with the specified Form.
        /// </summary>
        /// <remarks>
        /// <p class="body">Returns the ITabbedMdiManager associated with the specified Form.
        /// If no ITabbedMdiManager instance is associated with the Form, a null reference
        /// is returned. The <b>HasTabbedMdiManager</b> method can be used to determine this.</p></remarks>
        /// <param name="form">The Form object to get an ITabbedMdiManager instance.</param>
        /// <returns>The ITabbedMdiManager instance associated with the form or null if 'from' paramter is null.</returns>
        /// <seealso cref="ITabbedMdiManager"/>
        /// <seealso cref="RegisterTabbedMdiManager"/>
        /// <seealso cref="HasTabbedMdiManager"/>
        public static ITabbedMdiManager GetTabbedMdiManager( Form form )
        {
            Type typeLock = typeof( MdiParentManager );

            // synch the call to get/check for the Form
            //
            lock ( typeLock )
            {
                // The return happens inside the lock, and the lock is released on exit either way.
                return GetRegisteredTabbedMdiManager( form );
            }
        }

        /// <summary>
        /// Determines if a specific ITabbedMdiManager is associated with the Form. Returns 
        /// TRUE if an ITabbedMdiManager is associated, otherwise it returns FALSE.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is used to determine if an ITabbedMdiManager has been 
        /// associated with the specified Form.</p></remarks>
        /// <param name="form">The Form object to check for ITabbedMdiManager.</param>
        /// <returns>The status of the existence of an ITabbedMdiManager for the specified Form.</returns>
        /// <seealso cref="ITabbedMdiManager"/>
        /// <seealso cref="GetTabbedMdiManager"/>
        /// <seealso cref="RegisterTabbedMdiManager"/>
        public static bool HasTabbedMdiManager( Form form )
        {
            // The lock is taken through GetTabbedMdiManager. The answer can change as soon as it
            // is released if another thread registers or unregisters.
            return ( GetTabbedMdiManager( form ) != null );
        }

        /// <summary>
        /// Returns the mdi manager that the specified form is associated with
        /// or null if the form doesn't have a mdi manager associated with it.
        /// </summary>
        /// <param name="form">Form for which to get the tabbed mdi manager</param>
        /// <returns>The tabbed mdi manager associated with the form or null</returns>
        private static ITabbedMdiManager GetRegisteredTabbedMdiManager( Form form )
        {
            // The field is read instead of the property, so a lookup never creates the table. A
            // null form returns null here because HybridDictionary's indexer throws
            // ArgumentNullException for a null key.
            if ( formManagerHash == null || form == null )
                return null;

            object mdiManagerObj = FormManagerHashTable[ form ];
            // A missing key yields null from the indexer, and the as cast passes that null
            // through.
            return mdiManagerObj as ITabbedMdiManager;
        }
    }
}
