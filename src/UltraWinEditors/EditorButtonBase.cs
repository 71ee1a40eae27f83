#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using ComponentModel = System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButtonBase

	/// <summary>
	/// This is an abstract base class for those sub-objects that can be associated with an editor. For
	/// example, spin buttons and custom buttons are implemented.
	/// </summary>
	/// <seealso cref="Infragistics.Win.UltraWinEditors.EditorButton"/>
	/// <seealso cref="Infragistics.Win.UltraWinEditors.AutoRepeatEditorButton"/>
	[ TypeConverter( typeof( EditorButtonBase.EditorButtonBaseConverter ) ) ]
	public abstract class EditorButtonBase : KeyedSubObjectBase, ICloneable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the EditorButtonBase class.
		/// </summary>
		protected EditorButtonBase( ) { }

		/// <summary>
		/// Initializes a new instance of the EditorButtonBase class.
		/// </summary>
		/// <param name="key">string</param>
		protected EditorButtonBase( string key ) : base( key ) { }

		#endregion Constructors

		#region Tracking Variables

		private AppearanceHolder appearanceHolder = null;
		private AppearancesCollection appearances = null;
		private EmbeddableEditorBase editor = null;
		private bool enabled = true;
		private bool visible = true;
		private int width;
		private System.Drawing.Size preferredSize;
		private string accessibleName;
		private string accessibleDescription;

		/// <summary>
		/// This is also the designer default, so a width of 0 is not serialized.
		/// </summary>
		private const int WidthDefault = 0;

		#endregion Tracking Variables

		#region Appearance

		/// <summary>
		/// Returns or sets the Appearance object associated with the item.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_EditorButtonBase_P_Appearance") ]
		public AppearanceBase Appearance
		{
			get
			{
                if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
					
				// The collection is reassigned on every read because InitializeAppearances only
				// updates an existing holder. A holder created after Appearances was set still
				// picks up the current collection here.
				this.appearanceHolder.Collection = this.appearances;

				// Creating a reference to the appearance because someone might want to append 
				// more format data.
				//
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The assignment and notification are skipped only when a holder exists, already
				// has an appearance, and receives that same appearance again. A null value on a
				// holder without an appearance still notifies.
				if ( this.appearanceHolder == null || 
					!this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{ 
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					this.appearanceHolder.Collection = this.appearances;
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( EditorButtonPropertyId.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance object has been created.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get
			{
				return ( null != this.appearanceHolder && 
					this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Determines whether properties are serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeAppearance( )
		{
			// Both conditions are required: a holder may exist without an appearance, and an
			// appearance may have nothing to serialize.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the Appearance.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance( )
		{
			// When no appearance exists there is nothing to reset, and no notification is raised.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( EditorButtonPropertyId.Appearance );
			}
		}

		#endregion Appearance
		
		#region Appearances

		/// <summary>
		/// Returns/sets the collection of appearances that should be used to resolve appearances.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public AppearancesCollection Appearances
		{
			get
			{
				return this.appearances;
			}

			set
			{
				// Setting the same collection instance again is a no-op and raises no
				// notification.
				if ( value == this.appearances )
					return;

				this.appearances = value;

				// The holder is repointed before listeners are notified, so handlers of the change
				// already resolve against the new collection.
				this.InitializeAppearances();

				this.NotifyPropChange( EditorButtonPropertyId.Appearances );
			}
		}

		#endregion Appearances

		#region Editor

		/// <summary>
		/// Returns the editor that is associated with this button.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public EmbeddableEditorBase Editor
		{
			get  
			{
				return this.editor;
			}
		}

		#endregion Editor

		#region Enabled

		/// <summary>
		/// Indicates if the button will respond to user interactions.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ DefaultValue( true ) ]
		[ LocalizedDescription("LD_EditorButtonBase_P_Enabled") ]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}

			set
			{
				if ( this.enabled == value )
					return;

				this.enabled = value;

				this.NotifyPropChange( EditorButtonPropertyId.Enabled );
			}
		}

		#endregion Enabled

		#region Visible

		/// <summary>
		/// Indicates if the button is visible or not.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ DefaultValue( true ) ]
		[ LocalizedDescription("LD_EditorButtonBase_P_Visible") ]
		public bool Visible
		{
			get
			{
				return this.visible;
			}

			set
			{
				if ( this.visible == value )
					return;

				this.visible = value;

				this.NotifyPropChange( EditorButtonPropertyId.Visible );
			}
		}

		#endregion Visible

		#region Width

		/// <summary>
		/// Returns or sets the width in screen pixels. Set to 0 the default width is used.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_EditorButtonBase_P_Width") ]
		[ DefaultValue( EditorButtonBase.WidthDefault ) ]
		public int Width
		{
			get
			{
				return this.width;
			}

			set
			{
				if ( this.width == value )
					return;

				// The equality check runs first, so validation only applies to an actual change. A
				// value of 0 is allowed and means "use the preferred width".
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "value",
						value, "The 'Width' property must be at least 0." );

				this.width = value;

				this.NotifyPropChange( EditorButtonPropertyId.Width );
			}
		}

		/// <summary>
		/// Returns the resolved value of the width in screen pixels. 
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public int WidthResolved
		{
			get
			{
				// A width of 0 falls back to the cached preferred width. For example, Width 0 with
				// a cached size of 17x20 resolves to 17. Before CachePreferredSize runs, the
				// cached size is empty, so this resolves to 0.
				if ( this.width > 0 )
					return this.width;

				return this.preferredSize.Width;
			}
		}

		#endregion Width

		#region AccessibleName

		/// <summary>
		/// Indicates the name of the object as seen by assistive technology.
		/// </summary>
		[ LocalizedDescription("LD_EditorButtonBase_P_AccessibleName") ]
		[ LocalizedCategory( "LC_Accessibility" ) ]
		[ DefaultValue( null ) ]
		[ Localizable( true ) ]
		public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}
			set
			{
                // String.Compare treats two nulls as equal and null as less than any string.
                // Setting null over null therefore raises no notification. The comparison follows
                // the current culture's rules.
                if (0 == String.Compare(value, this.accessibleName))
                    return;

				this.accessibleName = value;

				this.NotifyPropChange( EditorButtonPropertyId.AccessibleName );
			}
		}

		#endregion AccessibleName

		#region AccessibleDescription

		/// <summary>
		/// Indicates the description of the object as seen by assistive technology.
		/// </summary>
		[ LocalizedCategory( "LC_Accessibility" ) ]
		[ LocalizedDescription("LD_EditorButtonBase_P_AccessibleDescription") ]
		[ DefaultValue( null ) ]
		[ Localizable( true ) ]
		public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
                if (0 == String.Compare(value, this.accessibleDescription))
                    return;

				this.accessibleDescription = value;

				this.NotifyPropChange( EditorButtonPropertyId.AccessibleDescription );
			}
		}
		#endregion AccessibleDescription

		#region GetDefaultAction

		/// <summary>
		/// Returns the default action of the button.
		/// </summary>
		/// <param name="button">Specifies the associated AccessibleObject that should be queried</param>
		/// <returns>The default accessibility of the button</returns>
		protected virtual string GetDefaultAction( AccessibleObject button )
		{
			// With no default action, a button can override this together with DoDefaultAction.
			return null;
		}

		#endregion GetDefaultAction

		#region OnDispose

		/// <summary>
		/// Called when [dispose].
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.appearanceHolder )
			{
				// Unhooking removes the holder's reference back to this button through the event.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder = null;
			}

			// null out the reference to the collection if set.
			this.appearances	= null;

			base.OnDispose();
		}

		#endregion OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object has notified us of a property change
		/// </summary>
		/// <param name="propChange">Describes the property change, including indication of the exact sub object and property that was changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes that come from this button's own root appearance are re-raised as an
			// Appearance change, with the original change chained. All other changes go to the
			// base unchanged.
			if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( EditorButtonPropertyId.Appearance, propChange );
			}
			
			// now call the base class to let it fire any events
			//
			base.OnSubObjectPropChanged( propChange );
		}

		#endregion OnSubObjectPropChanged

		#region IsInputKey

		/// <summary>
		/// Called by the editor to check if a particular key should be pre-processed by the button.
		/// </summary>
		/// <param name="keyData">The key that is being queried.</param>
		/// <returns>Returns true if a particular key should be routed to the button via ProcessKeyUp or ProcessKeyDown.</returns>
		protected internal virtual bool IsInputKey( Keys keyData )
		{
			// By default a button takes no keys, so the editor never routes ProcessKeyDown or
			// ProcessKeyUp to it.
			return false;
		}

		#endregion IsInputKey

		#region ProcessKeyDown

		/// <summary>
		/// Called by the editor if it has pre-processed a key down event that the button said it was interested in 
		/// by returning true from a previous call to IsInputKey.
		/// </summary>
		/// <param name="e">The KeyEventArgs object associated with a KeyDown event</param>
		protected internal virtual void ProcessKeyDown( KeyEventArgs e )
		{
		}

		#endregion ProcessKeyDown

		#region ProcessKeyUp

		/// <summary>
		/// Called by the editor if it has pre-processed a key up event that the button said it was interested in 
		/// by returning true from a previous call to IsInputKey.
		/// </summary>
		/// <param name="e">The KeyEventArgs object associated with a KeyUp event</param>
		protected internal virtual void ProcessKeyUp( KeyEventArgs e )
		{
		}

		#endregion ProcessKeyUp

		#region InitializeAppearances

		/// <summary>
		/// Called when the Appearances collection changes, derived classes can override this method to
		/// be informed when the collection changes.
		/// </summary>
		protected virtual void InitializeAppearances( )
		{
			// Without a holder there is nothing to update; the Appearance getter assigns the
			// collection when it creates one.
			if ( null != this.appearanceHolder )
                this.appearanceHolder.Collection = this.Appearances;
		}

		#endregion InitializeAppearances

		#region InitializeFrom

		/// <summary>
		/// Initializes this instance from another instance.
		/// </summary>
        /// <param name="button">The EditorButtonBase object from which to initialize the instance.</param>
        protected internal virtual void InitializeFrom( EditorButtonBase button )
		{
			if ( button == null ) return;

			if ( button.HasAppearance )
			{
				// Reading Appearance creates the holder if it does not exist yet, so
				// appearanceHolder is non-null on the next line.
				AppearanceBase apr =  this.Appearance;
				this.appearanceHolder.InitializeFrom( button.appearanceHolder );
			}
			else
				this.ResetAppearance(); 

			// Fields are assigned directly, bypassing the property setters, so no property change
			// notifications are raised for them. The Appearances collection reference is shared
			// with the source button, not duplicated.
			this.appearances		= button.appearances;
			this.enabled			= button.enabled;
			this.tagValue			= button.tagValue;
			this.visible			= button.visible;
			this.width				= button.width;

			// The key is assigned through the base, which owns it.
			base.Key				= button.Key;
			this.tagValue			= button.tagValue;
		}

		/// <summary>
		/// Initializes the editor.
		/// </summary>
		/// <param name="editor">The EmbeddableEditorBase object from which to initialize the instance.</param>
		protected internal virtual void InitializeEditor( EmbeddableEditorBase editor )
		{
			// Only stores the reference; no property change notification is raised.
			this.editor = editor;
		}

		#endregion InitializeFrom

		#region ToString
		public override string ToString( )
		{
			// Returns the runtime type's name, not the Key, so buttons of the same type display
			// identically.
			return this.GetType().Name;
		}
		#endregion ToString

		#region CachePreferredSize

		/// <summary>
		/// Must run before WidthResolved is read for a button whose Width is 0. Otherwise the
		/// resolved width stays at the previous or empty size.
		/// </summary>
		internal void CachePreferredSize( EditorButtonInfo buttonInfo )
		{
			this.preferredSize = this.CalculatePreferredSize( buttonInfo );
		}

		#endregion CachePreferredSize

		#region CalculatePreferredSize
		/// <summary>
		/// Abstract method which will be implemented to calculate the preeferred size of the button
		/// </summary>
		/// <param name="buttonInfo">ButtonInfo object which contains the managed gdi objects to measure the strings</param>
		/// <returns>The preferred size of the button</returns>
		protected abstract System.Drawing.Size CalculatePreferredSize( EditorButtonInfo buttonInfo );

		#endregion CalculatePreferredSize

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates an instance of AccessibleObject.
		/// </summary>
		/// <param name="parent">The parent EmbeddableEditorAccessibleObject.</param>
		/// <returns>Returns an instance of EditorButtonBaseAccessibleObject.</returns>
		protected internal virtual AccessibleObject CreateAccessibilityInstance( EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent )
		{
			// The wrapper keeps only a weak reference to this button; the AccessibleObject it
			// exposes is what the editor's accessibility tree receives.
			return new EditorButtonBaseAccessibleObject( parent, this ).AccessibleObject;
		}

		#endregion // CreateAccessibilityInstance

		#region DoDefaultAction

		/// <summary>
		/// Performs the default action associated with the specified AccessibleObject.
		/// </summary>
		/// <param name="button">The associated AccessibleObject whose default action is being performed</param>
		protected virtual void DoDefaultAction( AccessibleObject button )
		{
		}

		#endregion DoDefaultAction

		#region UIElementType

		/// <summary>
		/// Returns the type of the UI Element associated with this object.
		/// </summary>
		protected internal abstract System.Type UIElementType
		{
			get;
		}

		#endregion UIElementType

		#region GetAccessibilityObject

		/// <summary>
		/// Returns the AccessibleRole of the button.
		/// </summary>
		protected abstract AccessibleRole AccessibleRole
		{
			get;
		}

		#endregion GetAccessibilityObject

		#region CreateUIElement

		/// <summary>
		/// Called to create an instance of the UIElement that will be used to display this button.
		/// </summary>
		/// <param name="previousElement">The previously created UIElement</param>
		/// <param name="parentElement">The parent UIElement of the button UIElement</param>
		/// <returns>The embeddable UIElement that represents this button.</returns>
		protected internal abstract UIElement CreateUIElement( UIElement previousElement, UIElement parentElement );

		#endregion CreateUIElement

		#region Clone

		/// <summary>
		/// Returns a copy of this object
		/// </summary>
		/// <returns>A copy of this object</returns>
		public abstract object Clone( );

		#endregion Clone

		#region EditorButtonBaseConverter
		/// <summary>
		/// Type converter that creates instance descriptors for editor buttons.
		/// </summary>
		public class EditorButtonBaseConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determines whether this object can convert.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <param name="destinationType">Type of the destination.</param>
			/// <returns>
			/// 	<c>true</c> if this instance can convert; otherwise, <c>false</c>.
			/// </returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// InstanceDescriptor support lets designer code serialization rebuild the button
				// through the descriptor the concrete type supplies.
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			/// <summary>
			/// Converts to.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <param name="culture">The culture.</param>
			/// <param name="value">The value.</param>
			/// <param name="destinationType">Type of the destination.</param>
			/// <returns>The converted object.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				// validate
				if ( destinationType == null )
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_0" ) );

				// Building the descriptor is left to the concrete button. If it returns null, the
				// base conversion handles the value instead.
				if ( destinationType == typeof( InstanceDescriptor ) && value is EditorButtonBase )
				{
					InstanceDescriptor instanceDesc = ( (EditorButtonBase)value ).CreateInstanceDescriptor(context);

					if ( instanceDesc != null )
						return instanceDesc;				
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion EditorButtonBaseConverter

		/// <summary>
		/// Returns instance descriptor for serialization purpose.
		/// </summary>
		/// <param name="context">Context at which conversion is taking place.</param>
		/// <returns>Instance descriptor for serialization purpose.</returns>
		protected abstract InstanceDescriptor CreateInstanceDescriptor( ITypeDescriptorContext context );

		#region EditorButtonBaseAccessibleObject
		/// <summary>
		/// EditorButtonBaseAccessibleObject used as the accessible object for button and base button objects which are hosted within an editor.
		/// </summary>
		protected internal class EditorButtonBaseAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject.EditorChildAccessibleObject
		{
            #region Member Variables

            /// <summary>
            /// A weak reference, so an accessibility client holding this object does not keep the
            /// button alive. Once the button is collected, Button returns null.
            /// </summary>
            private WeakReference btnReference;

            #endregion //Member Variables	
		
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="T:EditorButtonBaseAccessibleObject"/> class.
			/// </summary>
			/// <param name="parent">The accessible object to use as the parent.</param>
			/// <param name="button">The EditorButton whose accessible information will be exposed.</param>
			public EditorButtonBaseAccessibleObject( EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent, EditorButtonBase button )
				: base( parent )
			{
                this.btnReference = new WeakReference( button );
			}

			#endregion	//Constructor
			
			#region Role
			/// <summary>
			/// Gets the accessible role.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return this.Button.AccessibleRole;
				}
			}
			#endregion	//Role

			#region State
			/// <summary>
			/// Gets the state.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					// Rules, in order: a collected button reports only Unavailable. A hidden or
					// undisplayed button is Invisible. Pressed takes precedence over HotTracked. A
					// toggle adds Checked or Mixed. A disabled button is Unavailable; otherwise it
					// inherits ReadOnly and Unavailable from the parent.
					AccessibleStates state = AccessibleStates.None;

					EditorButtonBase editorButton = this.Button;

					// If the button is deactivated, return StateSystem.Unavailable.
					if ( editorButton == null )
						return state | AccessibleStates.Unavailable;

					// If the button is not visible, return StateSystem.Invisible.
					if ( false == editorButton.Visible )
					{
						state |= AccessibleStates.Invisible;
					}
					else
					{
						// If the button is not currently displayed, return StateSystem.Invisible.
						UIElement element = this.UIElement;
						// An element with an empty Rect is treated like a missing one, because the
						// button takes up no space on screen.
						if ( element == null || element.Rect.IsEmpty )
						{
							state |= AccessibleStates.Invisible;
						}
						else if ( element is ButtonUIElementBase )
						{
							// If the button has the mouse over it, return StateSystem.Hottracked. If the mouse button is
							// pressed, return StateSystem.Pressed.
							ButtonUIElementBase buttonUIElement = element as ButtonUIElementBase;

							if ( buttonUIElement.IsMouseDownAndOver )
							{
								state |= AccessibleStates.Pressed;
							}
							else if ( buttonUIElement.IsMouseOver )
							{
								state |= AccessibleStates.HotTracked;
							}

							// If the button is a Toggle and is checked, return StateSystem.Checked.
							if ( buttonUIElement.ButtonType == UIElementButtonType.Toggle )
							{
								if ( buttonUIElement.CheckState == CheckState.Checked )
								{
									state |= AccessibleStates.Checked;
								}
								else if ( buttonUIElement.CheckState == CheckState.Indeterminate )
								{
									state |= AccessibleStates.Mixed;
								}
							}
						}
					}

					// If the button is not enabled, return StateSystem.Unavailable.
					if ( false == editorButton.Enabled )
					{
						state |= AccessibleStates.Unavailable;
					}
					else
					{
						// Carry over the read-only and unavailable states of the parent
						AccessibleStates tempState = this.Parent.State;
							
						if ( (tempState & AccessibleStates.ReadOnly) != 0 )
							state |= AccessibleStates.ReadOnly;

						if ( (tempState & AccessibleStates.Unavailable) != 0 )
							state |= AccessibleStates.Unavailable;
					}

					return state;
				}
			}
			#endregion //State

			#region Name
            /// <summary>
            /// Gets or sets the object name. This class can not set the name.
            /// </summary>
			public override string Name
			{
				get
				{
					// Return base.Name unless null. If so, return the button's name.
					String baseName = base.Name;

					// A name set through the setter is kept by the base and takes precedence; the
					// button's AccessibleName is only the fallback.
					if ( baseName == null )
						baseName = this.Button.AccessibleName;

					return baseName;
				}
                set
                {
                    base.Name = value;
                }
			}
			#endregion //Name

			#region DefaultAction
			/// <summary>
			/// The default action of the button.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return this.Button.GetDefaultAction( this.AccessibleObject );
				}
			}
			#endregion //DefaultAction
			#region DoDefaultAction
			/// <summary>
			/// Invokes the default action of the control.
			/// </summary>
			public override void DoDefaultAction()
			{
				this.Button.DoDefaultAction( this.AccessibleObject );
			}
			#endregion //DoDefaultAction

			#region CanPerformDefaultAction
			/// <summary>
			/// Indicates whether the default action can be performed.
			/// </summary>
			protected override bool CanPerformDefaultAction
			{
				get
				{
					EditorButtonBase editorButton = this.Button;

					// A collected or disabled button never allows the default action, whatever the
					// base class would report.
					if ( editorButton == null || false == editorButton.Enabled )
						return false;

					return base.CanPerformDefaultAction;
				}
			}
			#endregion	//CanPerformDefaultAction

			#region Button
			/// <summary>
			/// Gets the EditorButton associated with this accessible object.
			/// </summary>
			protected internal EditorButtonBase Button
			{
				get
				{
                    // The target can be collected between the IsAlive check and the Target read;
                    // Target then returns null, so this still yields null rather than a stale
                    // button.
                    return this.btnReference.IsAlive
                        ? this.btnReference.Target as EditorButtonBase
                        : null;
				}
			}
			#endregion	//Button

			#region IsSameButton

			internal bool IsSameButton( EditorButtonBase button )
			{
                // Once the button has been collected, this compares equal only to a null argument.
                return this.Button == button;
			}
			#endregion IsSameButton
		}
		#endregion
	}

	#endregion	//EditorButtonBase
}
