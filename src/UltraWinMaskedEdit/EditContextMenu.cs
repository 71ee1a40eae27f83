/*
 * A Windows Forms context menu with cut, copy, paste and select all for an EditorWithMask. Each
 * click handler forwards to the matching ContextMenu_ method on the editor passed to the
 * constructor. OnPopup recomputes every item's Enabled state just before the menu shows, from the
 * editor's edit mode and the EditInfo of the element being edited.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Utilized by MaskedEdit in its own popup context menu the same way a bonafide
	/// TextBox control would respond to the default context menu.
	/// </summary>
	internal class EditContextMenu : ContextMenu
	{
		#region Private Vars

		/// <summary>
		/// Set once in the constructor; all handlers and enable checks read it through the
		/// MaskedEdit property.
		/// </summary>
		EditorWithMask maskedEdit = null;
		MenuItem cutMenuItem = null;
		MenuItem copyMenuItem = null;
		MenuItem pasteMenuItem = null;
		MenuItem selectAllMenuItem = null;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Creates the context menu for the specified editor.
		/// </summary>
		internal EditContextMenu( EditorWithMask maskedEdit )
		{
			this.maskedEdit = maskedEdit;

			// Each item is stored in its field in the same expression that adds it, so OnPopup can
			// enable or disable it later.
			this.MenuItems.Add( this.cutMenuItem = 
				new System.Windows.Forms.MenuItem( Shared.SR.GetString("EditContextMenuCut"), new EventHandler( CutEventHandler ) ) );
			this.MenuItems.Add( this.copyMenuItem = 
				new System.Windows.Forms.MenuItem( Shared.SR.GetString("EditContextMenuCopy"), new EventHandler( CopyEventHandler ) ) );
			this.MenuItems.Add( this.pasteMenuItem = 
				new System.Windows.Forms.MenuItem( Shared.SR.GetString("EditContextMenuPaste"), new EventHandler( PasteEventHandler ) ) );
			// Adding the text "-" puts a separator between paste and select all.
			this.MenuItems.Add( "-" ); 
			this.MenuItems.Add( this.selectAllMenuItem = 
				new System.Windows.Forms.MenuItem( Shared.SR.GetString("EditContextMenuSelectAll"), new EventHandler( SelectAllEventHandler ) ) );
		}

		#endregion Constructor

		#region Event Handlers

		private void CutEventHandler( object sender, EventArgs e )
		{
			this.MaskedEdit.ContextMenu_CutEventHandler();
		}
		private void CopyEventHandler( object sender, EventArgs e )
		{
			this.MaskedEdit.ContextMenu_CopyEventHandler();
		}
		private void PasteEventHandler( object sender, EventArgs e )
		{
			this.MaskedEdit.ContextMenu_PasteEventHandler();
		}
		private void SelectAllEventHandler( object sender, EventArgs e )
		{
			this.MaskedEdit.ContextMenu_SelectAllEventHandler();
		}

		#endregion Event Handlers

		#region Internal Properties 

		private EditorWithMask MaskedEdit
		{
			get{ return this.maskedEdit; }
		}

		#endregion Internal Properties 
		
		#region Overrides
		
		/// <summary>
		/// The override which resolves the state of the menu items to the edit
		/// type action to provide
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPopup(EventArgs e)
		{
			// Paste needs clipboard data and an element in edit mode that isn't read-only; the &&
			// chain reads EditInfo only after IsInEditMode and the null check have passed.
			if ( this.pasteMenuItem != null )
			{
				this.pasteMenuItem.Enabled = 
					Clipboard.GetDataObject( ) != null &&
					this.MaskedEdit.IsInEditMode &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo != null &&
					! this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.ReadOnly;
			}

			if ( this.copyMenuItem != null )
			{
				// Copy needs only a selection, so read-only text can still be copied.
				this.copyMenuItem.Enabled =  
					this.MaskedEdit.IsInEditMode &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo != null &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsAnyTextSelected;
			}

			if ( this.cutMenuItem != null )
			{
				// Cut removes text, so it needs both a selection and write access.
				cutMenuItem.Enabled =  
					this.MaskedEdit.IsInEditMode &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo != null &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsAnyTextSelected &&
					! this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.ReadOnly;
			}

			if ( this.selectAllMenuItem != null )
			{
				// Select all is enabled only when some display char is left unselected: with 8
				// chars, start 0 and length 8 disables it, while start 0 length 5, or start 2,
				// enables it.
				this.selectAllMenuItem.Enabled = 
					this.MaskedEdit.IsInEditMode &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo != null &&
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsInitialized &&
					(	this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.SelectionStart > 0 ||
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.SelectionLength <
					this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.GetTotalNumberOfDisplayChars()	);
			}	

			// Called after the states are set, so Popup event handlers see the updated Enabled
			// values.
			base.OnPopup(e);
		}
		
		#endregion Overrides
	}
}
