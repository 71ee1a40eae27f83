using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// EmbeddableEditorOwnerBase
	/// </summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		#region Events

		/// <summary>
		/// The KeyDown event.
		/// </summary>
		public event System.Windows.Forms.KeyEventHandler KeyDown;

		/// <summary>
		/// The KeyPress event.
		/// </summary>
		public event System.Windows.Forms.KeyPressEventHandler KeyPress;

		/// <summary>
		/// The KeyUp event.
		/// </summary>
		public event System.Windows.Forms.KeyEventHandler KeyUp;
		#endregion //Events

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorOwnerBase"/> class.
		/// </summary>
		protected EmbeddableEditorOwnerBase()
		{
		}
		#endregion Constructor

		#region Abstract Methods

		/// <summary>
		/// Returns true if the owner is being used in design mode.
		/// </summary>
		public abstract bool DesignMode { get; }

		/// <summary>
		/// Returns the value to display. Called by the editor when it needs a value to display.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public abstract object GetValue( object ownerContext );

		/// <summary>
		/// Returns a reference to the last editor that was set with calls to SetEditor.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public abstract EmbeddableEditorBase GetEditor( object ownerContext );

		/// <summary>
		/// Returns the embeddable element associated with the owner context.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public abstract EmbeddableUIElementBase GetEditorElement( object ownerContext );
		#endregion Abstract Methods

		#region Virtual Methods

		/// <summary>
		/// Indicates if EmbeddableEditorBase should automatically enter edit mode when mouse is clicked down on it.
		/// </summary>
		/// <returns></returns>
		public virtual bool EnterEditModeOnClick( object ownerContext )
		{
			return true;
		}

		/// <summary>
		/// Called by the editor to get the Handle of its parent control.
		/// </summary>
		/// <returns></returns>
		public virtual System.Windows.Forms.Control GetControl( object ownerContext )
		{
			// Nearly every virtual below follows one rule. Ask the editor's default owner first,
			// and use the hard-coded value only when there is none. An override that does not call
			// base drops this forwarding for that query.
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetControl( ownerContext );

			// Fallback when no default owner exists: no parent control.
			return null;
		}

		/// <summary>
		/// Called by the editor to determine if it should be running in nullable mode.
		/// </summary>
		/// <returns></returns>
		public virtual bool IsNullable( object ownerContext )
		{
			// Forwarded so that an owner which does not override this answers the same as the
			// editor's default owner.
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsNullable( ownerContext );

			// Without a default owner, editors run nullable.
			return true;
		}

		/// <summary>
		/// Returns the data type of the value the editor works with.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual Type GetDataType( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetDataType( ownerContext );

			// Final fallback type when nothing in the chain supplies one. DefaultEditorOwner also
			// lands here when its settings give no DataType.
			return typeof( string );
		}

		/// <summary>
		/// Retrieves the format string.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="format"></param>
		/// <param name="provider"></param>
		public virtual void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
		{
			// Out parameters must be assigned on both branches. Forwarding assigns them through
			// the default owner's own call.
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				defaultOwner.GetFormatInfo( ownerContext, out format, out provider );
			else
			{
				format = null;
				provider = null;
			}
		}
		/// <summary>
		/// Called by the editor to determine if the it should be displayed as enabled
		/// </summary>
		/// <param name="ownerContext"></param>
		public virtual bool IsEnabled( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsEnabled( ownerContext );

			// Enabled unless an owner in the chain says otherwise.
			return true;
		}

		/// <summary>
		/// Used by the editor to determine the appropriate resolved appearance properties for the editor when it is 
		/// displaying the text in the normal state (i.e. not editing the text).
		/// </summary>
		/// <param name="ownerContext">Context instance for the associated UIElement.</param>
		/// <param name="appearance">An AppearanceData instance to be updated.</param>
		/// <param name="requestedProps">Indicates which specific properties should be resolved. You can check this
		/// parameter to only resolve what is necessary, or simply look at the AppearancePropFlags of the AppearanceData.</param>
		/// <returns></returns>
		public bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// All the non-virtual overloads funnel into the six-argument virtual one, so
			// overriding that one covers every entry point. Area Default, hotTracking false and a
			// null customArea are the values filled in.
			return this.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default );
		}

		/// <summary>
		/// Used by the editor to determine the appropriate resolved appearance properties for the editor when it is 
		/// displaying the text in the normal state (i.e. not editing the text).
		/// </summary>
		/// <param name="ownerContext">Context instance for the associated UIElement.</param>
		/// <param name="appearance">An AppearanceData instance to be updated.</param>
		/// <param name="requestedProps">Indicates which specific properties should be resolved. You can check this
		/// parameter to only resolve what is necessary, or simply look at the AppearancePropFlags of the AppearanceData.</param>
		/// <param name="hotTracking">Indicates whether the element is hot tracked.</param>
		/// <returns></returns>
		public bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking )
		{
			// Area is fixed to Default; only hotTracking passes through.
			return this.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, hotTracking );
		}

		/// <summary>
		/// Used by the editor to determine the appropriate resolved appearance properties for the editor when it is 
		/// displaying the text in the normal state (i.e. not editing the text).
		/// </summary>
		/// <param name="ownerContext">Context instance for the associated UIElement.</param>
		/// <param name="appearance">An AppearanceData instance to be updated.</param>
		/// <param name="requestedProps">Indicates which specific properties should be resolved. You can check this
		/// parameter to only resolve what is necessary, or simply look at the AppearancePropFlags of the AppearanceData.</param>
		/// <param name="area">Area for which to resolve the appearance.</param>
		/// <param name="hotTracking">Indicates whether the element is hot tracked.</param>
		/// <returns></returns>
		public bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking )
		{
			// The cast picks the string overload; a null customArea means no custom area.
			return this.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, area, hotTracking, (string)null );
		}

		/// <summary>
		/// Used by the editor to determine the appropriate resolved appearance properties for the editor when it is 
		/// displaying the text in the normal state (i.e. not editing the text).
		/// </summary>
		/// <param name="ownerContext">Context instance for the associated UIElement.</param>
		/// <param name="appearance">An AppearanceData instance to be updated.</param>
		/// <param name="requestedProps">Indicates which specific properties should be resolved. You can check this
		/// parameter to only resolve what is necessary, or simply look at the AppearancePropFlags of the AppearanceData.</param>
		/// <param name="area">Area for which to resolve the appearance.</param>
		/// <returns></returns>
		public bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area )
		{
			// Used when the caller has no hot-tracking state; it is passed as false.
			return this.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, area, false, (string)null );
		}

		/// <summary>
		/// Used by the editor to determine the appropriate resolved appearance properties for the editor when it is 
		/// displaying the text in the normal state (i.e. not editing the text).
		/// </summary>
		/// <param name="ownerContext">Context instance for the associated UIElement.</param>
		/// <param name="appearance">An AppearanceData instance to be updated.</param>
		/// <param name="requestedProps">Indicates which specific properties should be resolved. You can check this
		/// parameter to only resolve what is necessary, or simply look at the AppearancePropFlags of the AppearanceData.</param>
		/// <param name="area">Area for which to resolve the appearance.</param>
		/// <param name="hotTracking">Indicates whether the element is hot tracked.</param>
		/// <param name="customArea">If not nulll or empty then used to specify a custom area for the appearance.</param>
		/// <returns></returns>
		public virtual bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			// Arguments are passed on unchanged, including the ref parameters, so the default
			// owner updates the caller's AppearanceData directly.
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, 
					area, hotTracking, customArea );

			// False with appearance untouched tells the caller nothing was resolved here.
			return false;
		}

		/// <summary>
		/// Called by the editor to determine if it should draw a border in the cell when it has focus.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool ShouldDrawFocus( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.ShouldDrawFocus( ownerContext );

			return false;
		}

		/// <summary>
		/// Called by the editor to determine if it should be displayed vertically.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool IsVertical( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsVertical( ownerContext );

			return false;
		}

		/// <summary>
		/// Called by the editor to determine how characters entered are cased by it. 
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual CharacterCasing GetCharacterCasing( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetCharacterCasing( ownerContext );

			// Normal casing leaves typed characters as entered.
			return CharacterCasing.Normal;
		}

		/// <summary>
        /// Called by the editor to retrieve mask settings. Return true if the mask information is available otherwise false.
		/// </summary>
		/// <param name="ownerContext">Specified for documentation purposes..</param>
		/// <param name="mask"></param>
		/// <param name="dataMode"></param>
		/// <param name="displayMode"></param>
		/// <param name="clipMode"></param>
		/// <returns></returns>
		public virtual bool GetMaskInfo( object ownerContext, 
			out string mask, 
			out MaskMode dataMode, 
			out MaskMode displayMode, 
			out MaskMode clipMode )
		{
			// All four out values come from the default owner when one exists. They are not mixed
			// with the fallbacks below.
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetMaskInfo( ownerContext, out mask, out dataMode, out displayMode, out clipMode );

			// Raw modes go with a null mask and a false result. Callers should check the return
			// value before using any of the modes.
			mask = null;
			dataMode = MaskMode.Raw;
			displayMode = MaskMode.Raw;
			clipMode = MaskMode.Raw;
			return false;
		}


		/// <summary>
		/// Called by the editor to retrieve the maximum length.
		/// </summary>
		/// <param name="ownerContext">Specified for documentation purposes.</param>
		/// <param name="maxLength">Valid only if the function returns true.</param>
		/// <returns>Returns true if the maximum length is applicable or false otherwise.</returns>
		public virtual bool GetMaxLength( object ownerContext, out int maxLength )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetMaxLength( ownerContext, out maxLength );

			// maxLength is 0 only to satisfy the out parameter. The false result means no limit
			// applies.
			maxLength = 0;
			return false;
		}

		/// <summary>
        /// Returns the character code of the PadChar.
		/// </summary>
		/// <param name="ownerContext"></param>
        /// <param name="padChar"></param>
        /// <returns></returns>
        public virtual bool GetPadChar( object ownerContext, out Char padChar )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetPadChar( ownerContext, out padChar );

			// The char values below are placeholders for the out parameter. Only a true result
			// makes them meaningful.
			padChar = (Char)0;
			return false;
		}

		/// <summary>
        /// Indicates the character code of PromptChar that'll appear in the text field.   
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="promptChar"></param>
        /// <returns></returns>
        public virtual bool GetPromptChar( object ownerContext, out Char promptChar )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetPromptChar( ownerContext, out promptChar );

			promptChar = (Char)0;
			return false;
		}

		/// <summary>
        /// returns the character code of the Password character.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="passwordChar"></param>
        /// <returns></returns>
        public virtual bool GetPasswordChar( object ownerContext, out Char passwordChar )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetPasswordChar( ownerContext, out passwordChar );

			passwordChar = (Char)0;
			return false;
		}

		/// <summary>
		/// Indicates the maximum value that the user can select.  
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual object GetMaxValue( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetMaxValue( ownerContext );

			return null;
		}

		/// <summary>
		/// Indicates the minimum value that the user can select.   
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual object GetMinValue( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetMinValue( ownerContext );

			return null;
		}

		/// <summary>
		/// Called by the editor to retrieve the NullText.
		/// </summary>
		/// <param name="ownerContext">Specified for documentation purposes.</param>
		/// <param name="nullText">The NullText if the function returns true otherwise undefined. </param>
		/// <returns>Returns true if the NullText is set otherwise false.</returns>
		public virtual bool GetNullText( object ownerContext, out string nullText )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetNullText( ownerContext, out nullText );

			// Empty string, not null, so a caller that ignores the false result still gets a
			// usable string.
			nullText = string.Empty;
			return false;
		}

		/// <summary>
		/// Gets the associated ValueList.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual IValueList GetValueList( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetValueList( ownerContext );

			return null;
		}

		/// <summary>
		/// Determines whether the specified key data is mapped in the owner context.
		/// </summary>
		/// <param name="keyData">The data of the key to examine</param>
		/// <param name="element">The EmbeddableUIElementBase that is being processed.</param>
		/// <returns>true if the key is mapped, otherwise, false.</returns>
		public virtual bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			// Not forwarded to the default owner: with no override, no key is ever mapped.
			return false;
		}

		/// <summary>
		/// Called by the editor to determine if the Return key should be treated specially as in text area.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool IsMultiLine( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsMultiLine( ownerContext );

			return false;
		}

		/// <summary>
		/// Forwarded like the rest. Without a default owner the editor is not read-only.
		/// </summary>
		public virtual bool IsReadOnly( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsReadOnly( ownerContext );

			return false;
		}

		/// <summary>
		/// Called by the editor to determine if the user must select a value from the value list.
		/// </summary>
		/// <param name="ownerContext"></param>
		public virtual bool MustSelectFromList( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.MustSelectFromList( ownerContext );

			return false;
		}

		/// <summary>
		/// Classes that override this method must indicate whether the value contained in the editor must be one of the values
		/// defined in ValueList. If this method returns true then the editor will automatically cause the value to change
		/// based on what the user types.
		/// </summary>
		/// <returns>True then the value contained in the editor must always be one of the values defined in the ValueList otherwise false.</returns>
		public virtual bool MustDisplayFromList(object ownerContext)
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.MustDisplayFromList( ownerContext );
			
			// Falls back to MustSelectFromList, a virtual call. An override of MustSelectFromList
			// therefore also changes this result unless this method is overridden too.
			return this.MustSelectFromList( ownerContext );
		}

		/// <summary>
		/// Indicates if the value of the editor must be one of the values in the value list.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool EnsureValueIsInList( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.EnsureValueIsInList( ownerContext );

			return false;
		}

		/// <summary>
		/// Gets a flag indicating whether the text would wrap.
		/// </summary>
		/// <returns>Returns a value indicating whether the text would wrap.</returns>
		public virtual bool WrapText( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.WrapText( ownerContext );

			// Without a default owner, wrapping follows IsMultiLine, again through a virtual call.
			// Multi-line editors wrap by default.
			return this.IsMultiLine( ownerContext );
		}

		/// <summary>
		/// Gets the offset from lower left corner of the cell element to display the dropdown list.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual System.Drawing.Size GetDropDownListOffset( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetDropDownListOffset( ownerContext );

			// Size.Empty means no offset from the element's corner.
			return Size.Empty;
		}

		/// <summary>
		/// Called by the editor to specify how much additional space to allocate for the drop down 
		/// list in addition to the width of the editor that caused it to get dropped down.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual int GetDropDownListAdditionalWidth( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetDropDownListAdditionalWidth( ownerContext );

			// No extra width beyond the editor's own width.
			return 0;
		}

		/// <summary>
		/// Returns the actual object that's passed in to embeddable editor element methods
		/// as owner context.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual object GetExternalContext( object ownerContext )
		{
			// Not forwarded: the context passes through unchanged unless a subclass maps it.
			return ownerContext;
		}

		/// <summary>
		/// Called by the editor to get the assigned image list.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual ImageList GetImageList( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetImageList( ownerContext );
			
			return null;
		}

		/// <summary>
		/// Returns the ValueListsCollection that contains all the ValueLists.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual ValueListsCollection GetValueListsCollection( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetValueListsCollection( ownerContext );
			
			return null;
		}

		/// <summary>
		/// If owner returns true then editor uses this value or else it just uses the size of the image for reserved space.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="sizeOfImages"></param>
		/// <returns></returns>
		public virtual bool GetSizeOfImages( object ownerContext, out Size sizeOfImages )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetSizeOfImages( ownerContext, out sizeOfImages );
			
			// Size.Empty is only the out placeholder. False tells the editor to use the image's
			// own size.
			sizeOfImages = Size.Empty;
			return false;
		}

		/// <summary>
		/// Called by the editor to determine the BorderStyle that should be used when displaying in viewing mode.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="borderStyle"></param>
		/// <returns></returns>
		public virtual bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetBorderStyle( ownerContext, out borderStyle );

			// Default style with false means the owner defines no border style.
			borderStyle = UIElementBorderStyle.Default;
			return false;
		}

		/// <summary>
		/// ButtonStyle.
		/// </summary>
		/// <param name="ownerContext">The ownerContext.</param>
		/// <param name="buttonStyle">undefined if the method returns false otherwise ButtonStyle that should be used.</param>
		/// <returns>Returns true when owner defines a specific ButtonStyle otherwise false.</returns>
		public virtual bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetButtonStyle( ownerContext, out buttonStyle );
			
			buttonStyle = UIElementButtonStyle.Default;
			return false;
		}


		/// <summary>
		/// Indicates the color that'll be used in transparency calculations in the image.
		/// </summary>
		/// <param name="ownerContext">Specified for documentation purposes.</param>
		/// <returns>Color that'll be used in transparency calculations in the image.</returns>
		public virtual Color GetImageTransparentColor( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetImageTransparentColor( ownerContext );
			
			// Fallback color when nobody in the chain names one. DefaultEditorOwner returns the
			// same when its setting is Color.Empty.
			return Color.Transparent;
		}

		/// <summary>
		/// Determines if an element that is specialized for data entry should be displayed
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetDisplayStyle( ownerContext );
			
			return EmbeddableElementDisplayStyle.Standard;
		}

		/// <summary>
		/// Indicates if hot tracking is enabled.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool IsHotTrackingEnabled( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.IsHotTrackingEnabled( ownerContext );
			
			// Hot tracking is on unless some owner disables it.
			return true;
		}

		/// <summary>
		/// Determines if an element should be drawn with active appearance.  
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual DefaultableBoolean DrawAsActive( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.DrawAsActive( ownerContext );
			
			// Default leaves the active-drawing decision to the editor.
			return DefaultableBoolean.Default;
		}

		/// <summary>
		/// Forwarded like the other queries. Auto-edit is off without a default owner.
		/// </summary>
		public virtual bool GetAutoEdit( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetAutoEdit( ownerContext );
			
			return false;
		}

		/// <summary>
		/// Padding.
		/// </summary>
		/// <param name="ownerContext">The UIElement</param>
		/// <param name="padding">Called by cell editor element after the call to GetValue to determine if it should use a special padding when displaying their text.</param>
		/// <returns>True if the method returns a padding value otherwise false.</returns>
		public virtual bool GetPadding( object ownerContext, out System.Drawing.Size padding )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetPadding( ownerContext, out padding );
			
			// Size.Empty with false means no special padding.
			padding = Size.Empty;
			return false;
		}

		/// <summary>
		/// OnEnterEditor.
		/// </summary>
		/// <param name="editor"></param>
		public virtual void OnEnterEditor( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// OnLeaveEditor.
		/// </summary>
		/// <param name="editor"></param>
		public virtual void OnLeaveEditor( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// OnEditorGotFocus.
		/// </summary>
		/// <param name="editor"></param>
		public virtual void OnEditorGotFocus( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// OnEditorLostFocus.
		/// </summary>
		/// <param name="editor"></param>
		public virtual void OnEditorLostFocus( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// This event occurs on mouse down of the embeddable editor.
		/// </summary>
		/// <param name="embeddableElem"></param>
		/// <param name="e"></param>
		public virtual void OnEditorMouseDown( EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e )
		{
		}

		/// <summary>
		/// This event occurs on mouse up of the embeddable editor.
		/// </summary>
		/// <param name="embeddableElem"></param>
		/// <param name="e"></param>
		public virtual void OnEditorMouseUp( EmbeddableUIElementBase embeddableElem, EmbeddableMouseEventArgs e )
		{
		}

		/// <summary>
		/// This event occurs on double click of the embeddable editor.
		/// </summary>
		/// <param name="embeddableElem"></param>
		/// <param name="e"></param>
		public virtual void OnEditorDoubleClick( EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e )
		{
		}

		/// <summary>
		/// This event occurs before EmbeddableEditorBase enters edit mode.
		/// </summary>
		/// <param name="editor"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		protected internal virtual bool OnEditorBeforeEnterEditMode( EmbeddableEditorBase editor, EmbeddableUIElementBase element )
		{
			// Not forwarded; the base returns true for every editor and element.
			return true;
		}
		#endregion Virtual Methods

		#region Non-Virtual Methods
		
		#region RaiseKeyDown

		/// <summary>
		/// Raises KeyDown event.
		/// </summary>
		/// <param name="e"></param>
		public void RaiseKeyDown( System.Windows.Forms.KeyEventArgs	e )
		{
			// The sender is this owner, not the editor or element, so handlers see the owner that
			// raised the key event.
			if ( this.KeyDown != null )
				this.KeyDown(this, e);			
		}
		#endregion RaiseKeyDown

		#region RaiseKeyUp

		/// <summary>
		/// Raises KeyUp event.
		/// </summary>
		/// <param name="e"></param>
		public void RaiseKeyUp( System.Windows.Forms.KeyEventArgs	e )
		{
			// Raised only when a handler is attached; with none, the call does nothing.
			if ( this.KeyUp != null )
				this.KeyUp(this, e);
		}
		#endregion RaiseKeyUp

		#region RaiseKeyPress

		/// <summary>
		/// Raises KeyPress event.
		/// </summary>
		/// <param name="e"></param>
		public void RaiseKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// Same pattern as RaiseKeyDown; the args object is passed through, so handlers can
			// change its fields for the caller.
			if ( this.KeyPress != null )
				this.KeyPress(this, e);			
		}
		#endregion RaiseKeyPress

		#region GetDefaultOwner

		/// <summary>
		/// Returns the default owner of the editor associated with the owner context if it's different from this owner.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		private EmbeddableEditorOwnerBase GetDefaultOwner( object ownerContext )
		{
			// GetEditor is called on every forwarded query, so an override of GetEditor must not
			// call any of the forwarding virtuals in this class, or the two calls recurse without
			// end.
			EmbeddableEditorBase editor = this.GetEditor( ownerContext );
			// The check against this stops an owner that is itself the editor's DefaultOwner from
			// forwarding to itself forever. A null editor, or an editor with no DefaultOwner,
			// means there is no forwarding target.
			if ( null != editor && null != editor.DefaultOwner && this != editor.DefaultOwner )
				return editor.DefaultOwner;

			// With null the caller uses its own built-in fallback value.
			return null;
		}
		#endregion GetDefaultOwner

		#endregion Non-Virtual Methods

		#region EmbeddableEditorState Methods

		/// <summary>
		/// EmbeddableEditorOwnerBase plug-ins need to override this method if they need to determine 
		/// when the editor element should be displayed with an ink button. 
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>Returns a value indicating when the ink button should be displayed.</returns>
		public virtual ShowInkButton GetShowInkButton(object ownerContext)
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetShowInkButton( ownerContext );
			
			// Default leaves ink-button visibility to the editor's own setting.
			return ShowInkButton.Default;
		}

		/// <summary>
		/// EmbeddableEditorOwnerBase plug-ins need to override this method if they need to determine 
		/// the context menu, or determine at run-time the shortcut menu or context menu that appears 
		/// when the user clicks the right mouse button by directly overriding the 
		/// UIElement.GetPopupMenuItems method. 
		/// </summary>
		/// <param name="ownerContext">EmbeddableEditorOwnerBase plug-ins are created on a 'per-element-per-owner' basis. 
		/// Owner (the owner of the UIElement) passes this parameter to
		/// determine the shortcut menu or context menu of an UIElement on the thin client side.</param>
		/// <returns>Returns an instance of the .NET ContextMenu class which will be displayed as the shortcut
		/// menu or context menu of the element.</returns>
		public virtual System.Windows.Forms.ContextMenu GetContextMenu( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetContextMenu( ownerContext );

			// Null means the owner supplies no context menu.
			return null;
		}

		/// <summary>
		/// EmbeddableEditorOwnerBase plug-ins need to override this method if they need to determine 
		/// the if editor elements autoSize property should be overriden.
		/// </summary>
		/// <param name="ownerContext">EmbeddableEditorOwnerBase plug-ins are created on a 'per-element-per-owner' basis. 
		/// Determining if a particular element has to autosize or not should be done on 
		/// a 'per-element-per-owner' basis as well. Owner (the owner of the UIElement) passes this parameter to
		/// determine if the editor element should get auto-resized during edit mode.</param>
		/// <param name="autoSizeEdit">This out parameter needs to be set to true if the owner
		/// wishes to control the autosize functionality, default value is false.</param>
		/// <param name="startSize">This out parameter needs to be set with the intial size the 
		/// editor element should use when auto-sizing, default value is 0.</param>
		/// <param name="maxSize">This out parameter needs to be set with the maximum size the 
		/// editor element should occupy when auto-sizing, default value is 0.</param>
		/// <returns>Return true if ownerContext is aware of the autosize functionality of the editor element.</returns>
		public virtual bool GetAutoSizeEditInfo( object ownerContext, out bool autoSizeEdit, out Size startSize, out Size maxSize )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetAutoSizeEditInfo( ownerContext, out autoSizeEdit, out startSize, out maxSize );

			// All three out values are reset together. A false result means the owner does not
			// control auto-sizing, and the sizes are not meant to be used.
			autoSizeEdit = false;
			startSize	= Size.Empty;
			// The doubled semicolon is an empty statement and has no effect.
			maxSize		= Size.Empty;;
			return false;
		}
			
		/// <summary>
		/// EmbeddableEditorOwnerBase plug-ins need to override this method if they need to provide
		/// any extended information to the editors.
		/// </summary>
		/// <param name="ownerContext">EmbeddableEditorOwnerBase plug-ins are created on a 'per-element-per-owner' basis. 
		/// Owner (the owner of the UIElement) passes this parameter to
		/// retrieve extended information for the editor element.</param>
		/// <param name="info">An instance of the object with additional information.</param>
		/// <returns>True if UIElement has a ExtendedInfo object otherwise returns false.</returns>
		public virtual bool GetExtendedInfo( object ownerContext, ref object info )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetExtendedInfo( ownerContext, ref info );

			// Because info is ref, the fallback clears whatever the caller passed in, not only the
			// return flag.
			info = null;
			return false;
		}
		#endregion EmbeddableEditorState Methods

		#region UseDefaultEditorCursor

		/// <summary>
		/// UseDefaultEditorCursor.  An editor will use the default cursor if this is true otherwise will cause
		/// the base cursor to be displayed.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual bool UseDefaultEditorCursor( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.UseDefaultEditorCursor( ownerContext );

			// Editors use their default cursor unless an owner in the chain says otherwise.
			return true;
		}

		#endregion UseDefaultEditorCursor

		#region GetTextBoxScrollBars

		/// <summary>
		/// Returns the scrollbars style.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public virtual System.Windows.Forms.ScrollBars GetTextBoxScrollBars( object ownerContext )
		{
			EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner( ownerContext );
			if ( null != defaultOwner )
				return defaultOwner.GetTextBoxScrollBars( ownerContext );

			// 0 is the value of ScrollBars.None, so without a default owner no scroll bars are
			// shown.
			return 0;
		}

		#endregion GetTextBoxScrollBars
		
		#region EditorContext

		/// <summary>
		/// Retrieves the editor context.
		/// </summary>
		/// <param name="ownerContext"></param>
		public virtual object GetEditorContext( object ownerContext )
		{
			// Not forwarded, and the base stores nothing. A context set through SetEditorContext
			// comes back here only if both methods are overridden together.
			return null;
		}

		/// <summary>
		/// Associates the editor context with owner context.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="editorContext">The editor context.</param>
		public virtual void SetEditorContext(object ownerContext, object editorContext)
		{
		}

		#endregion EditorContext

        #region ShowHotkeyPrefix

        /// <summary>
        /// Indicates if hotkey prefixes should be shown.
        /// </summary>
        public virtual bool ShowHotkeyPrefix(object ownerContext)
        {
            // Forwarded like the other queries. Hotkey prefixes stay hidden by default.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);

            if (null != defaultOwner)
                return defaultOwner.ShowHotkeyPrefix(ownerContext);

            return false;
        }

        #endregion ShowHotkeyPrefix

		#region AccessibilityNotifyClients

		/// <summary>
		/// Notifies the accessibility clients of the specified accessible event.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="eventId">The accessible event.</param>
		public virtual void AccessibilityNotifyClients( object ownerContext, AccessibleEvents eventId )
		{
		}

		#endregion AccessibilityNotifyClients
	}
}
