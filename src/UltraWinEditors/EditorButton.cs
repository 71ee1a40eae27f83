#region Using directives
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;
using Infragistics.Shared;
using ComponentModel = System.ComponentModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButton
	/// <summary>
	/// A push button that can be embedded into an editor.
	/// </summary>
	public class EditorButton : EditorButtonBase
	{
		#region Private Vars
		/// <summary>
		/// Created on first use by the PressedAppearance getter or setter. Null means no pressed
		/// appearance has been asked for, and HasPressedAppearance reads as false without creating
		/// one.
		/// </summary>
		private AppearanceHolder		pressedAppearanceHolder = null;
		private string text;
		private UIElementButtonStyle	buttonStyle = UIElementButtonStyle.Default;
		/// <summary>
		/// Snapshot of the appearance used for the last text measurement. CalculateTextSize
		/// compares its font data with the current appearance to decide whether cachedTextSize is
		/// still valid.
		/// </summary>
		private AppearanceData			cachedAppearance;
		/// <summary>
		/// Empty means "not measured". CalculateTextSize therefore measures again whenever the
		/// cached size is empty, including when a real measurement came out empty.
		/// </summary>
		private System.Drawing.Size		cachedTextSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Text that cachedTextSize was measured for. A change of Text forces a new measurement
		/// even if the font is the same.
		/// </summary>
		private string					cachedText = null;

		#endregion Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the EditorButton
		/// </summary>
		public EditorButton() : base( )
		{
		}

		/// <summary>
		/// Initializes a new instance of the EditorButton class with the specified key.
		/// </summary>
		public EditorButton( string key ) : base( key )
		{
		}

		#endregion Constructors

		#region Appearance

		/// <summary>
		/// Returns or sets the appearance used when the button is in pressed state.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_EditorButton_P_PressedAppearance") ]
		public AppearanceBase PressedAppearance
		{
			get
			{
                // Reading this property creates the holder as a side effect. Code that only needs
                // to know whether a pressed appearance exists should use HasPressedAppearance,
                // which never creates it.
                if ( this.pressedAppearanceHolder == null )
				{
					this.pressedAppearanceHolder = new AppearanceHolder( );
					this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
					
				// The collection is reassigned on every read so the holder follows the button's
				// current Appearances collection, even if that collection was swapped after the
				// holder was made.
				this.pressedAppearanceHolder.Collection = this.Appearances;

				return this.pressedAppearanceHolder.Appearance;
			}

			set
			{
				// Only a real change raises a notification. The HasAppearance test makes sure that
				// assigning into a holder that exists but is empty still stores the value and
				// notifies.
				if ( this.pressedAppearanceHolder == null || 
					!this.pressedAppearanceHolder.HasAppearance ||
					value != this.pressedAppearanceHolder.Appearance )
				{ 
					if ( this.pressedAppearanceHolder == null )
					{
						this.pressedAppearanceHolder = new AppearanceHolder( );
						this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					// Kept in step with the getter, so the holder is bound to the current
					// collection before the new appearance is stored.
					this.pressedAppearanceHolder.Collection = this.Appearances;
					this.pressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if a pressed appearance object has been created.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearance
		{
			get
			{
				return ( null != this.pressedAppearanceHolder && 
					this.pressedAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Determines whether properties are serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializePressedAppearance( )
		{
			// HasPressedAppearance is tested first, so asking whether to serialize never creates a
			// holder and never dereferences a null one.
			return this.HasPressedAppearance && this.pressedAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the pressed Appearance.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearance( )
		{
			// Does nothing, and raises no notification, when there is no pressed appearance.
			// Resetting therefore never creates a holder.
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset( );
				this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance );
			}
		}

		#endregion Appearance

		#region OnDispose

		protected override void OnDispose( )
		{
			// null out the member objects.
			//
			if ( null != this.pressedAppearanceHolder )
			{
				// Unhooked before the reference is dropped. Otherwise the holder keeps a delegate
				// to this disposed button and can still call into it.
				this.pressedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.pressedAppearanceHolder	= null;
			}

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
			// Only changes that come from the pressed appearance's root are reported again as
			// PressedAppearance changes. Every change, whatever its source, still reaches the base
			// class below.
			if ( this.HasPressedAppearance && propChange.Source == this.pressedAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance, propChange );
			}
			// now call the base class to let it fire any events
			//
			base.OnSubObjectPropChanged( propChange );
		}

		#endregion OnSubObjectPropChanged

		#region UIElementType
		/// <summary>
		/// Returns the type of the UI Element associated with this object.
		/// </summary>
		protected internal override Type UIElementType
		{
			get
			{
				return typeof( EditorButtonUIElement );
			}
		}
		#endregion UIElementType

		#region ButtonStyle
		/// <summary>
		/// Specifies the appearance of the button in its normal state.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_EditorButton_P_ButtonStyle") ]
		[ DefaultValue(UIElementButtonStyle.Default) ]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				// The equality test comes first, so assigning the current style does nothing. An
				// undefined value throws InvalidEnumArgumentException and leaves the style
				// unchanged.
				if ( this.buttonStyle == value )
					return;

				if ( ! Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value,
						typeof( UIElementButtonStyle ) );

				this.buttonStyle = value;

				this.NotifyPropChange( EditorButtonPropertyId.ButtonStyle );
			}

		}
		#endregion ButtonStyle

		#region Text
		/// <summary>
		/// Returns or sets the text associated with this button.
		/// </summary>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_EditorButton_P_Text") ]
		[ DefaultValue( null ) ]
		public string Text
		{
			get
			{
				return this.text;
			}

			set
			{
				// String equality compares values. Null and "" count as different here, although
				// HasText treats both as "no text".
				if ( this.text == value )
					return;

				this.text = value;

				this.NotifyPropChange( EditorButtonPropertyId.Text );
			}
		}

		#endregion Text

		#region HasImage
		internal bool HasImage
		{
			get
			{
				// An image can come from either the normal or the pressed appearance. The Has
				// checks stop this test from creating either appearance object.
				if ( this.HasAppearance && this.Appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					return true;

				if ( this.HasPressedAppearance && this.PressedAppearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					return true;

				return false;
			}
		}
		#endregion HasImage

		#region HasText
		internal bool HasText
		{
			get
			{
				return ( this.text != null ) && ( this.text.Length > 0 );
			}
		}
		#endregion HasText

		#region AccessibleRole
		/// <summary>
		/// Gets the AccessibleRole
		/// </summary>
		protected override AccessibleRole AccessibleRole
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}
		#endregion AccessibleRole

		#region GetDefaultAction
		/// <summary>
		/// Returns the default action of the button.
		/// </summary>
		/// <param name="button">Specifies the associated AccessibleObject that should be queried</param>
		/// <returns>"Push"</returns>
		protected override string GetDefaultAction( AccessibleObject button )
		{
			return SR.GetString( "AccessibleActionPush" );
		}
		#endregion GetDefaultAction

		#region CreateUIElement
		/// <summary>
		/// Called to create an instance of the UIElement that will be used to display this button.
		/// </summary>
		/// <param name="previousElement">The previously created UIElement</param>
		/// <param name="parentElement">The parent UIElement of the button UIElement</param>
		/// <returns>The embeddable UIElement that represents this button.</returns>
		protected internal override UIElement CreateUIElement( UIElement previousElement, UIElement parentElement )
		{
			EditorButtonUIElement	element;
				
			element = previousElement as EditorButtonUIElement;
				
			// The previous element is reused only if it is an EditorButtonUIElement under the same
			// parent. Otherwise a new element is made for parentElement.
			if ( null == element || 
				element.Parent != parentElement ) 
				element = new EditorButtonUIElement( parentElement );
			
			element.Button		= this;
			element.Enabled		= this.Enabled;
			// A plain button never auto-repeats. AutoRepeatEditorButton.CreateUIElement sets this
			// back to true after calling here.
			element.AutoScrollEnabled = false;

			return element;
		}
		#endregion CreateUIElement
		
		#region InitializeAppearances
		/// <summary>
		/// Called when the Appearances collection changes, derived classes can override this method to
		/// be informed when the collection changes.
		/// </summary>
		protected override void InitializeAppearances( )
		{
			// Only an existing holder is rebound. No holder is created just because the collection
			// changed.
			if ( null != this.pressedAppearanceHolder )
                this.pressedAppearanceHolder.Collection = this.Appearances;

			base.InitializeAppearances( );
		}
		#endregion InitializeAppearances
		
		#region Clone
		/// <summary>
		/// Returns a copy of this object
		/// </summary>
		/// <returns>A copy of this object</returns>
		public override object Clone( )
		{
			EditorButton copy	= new EditorButton();
			copy.InitializeFrom( this );

			return copy;
		}

		#endregion Clone

		#region InitializeFrom
		/// <summary>
		/// Initializes this instance from another instance.
		/// </summary>
        /// <param name="button">The EditorButton object from which to initialize the instance.</param>
        protected internal override void InitializeFrom( EditorButtonBase button )
		{
			base.InitializeFrom( button );

			EditorButton src	= button as EditorButton;

			if ( src == null ) return;

			if ( src.HasPressedAppearance )
			{
				// Reading PressedAppearance creates the holder and binds it to this button's
				// collection. Without this, pressedAppearanceHolder could still be null on the
				// next line.
				AppearanceBase apr =  this.PressedAppearance;
				this.pressedAppearanceHolder.InitializeFrom( src.pressedAppearanceHolder );
			}
			else
				this.ResetPressedAppearance(); 

			// Assigned straight to the fields, so copying raises no Text or ButtonStyle change
			// notifications.
			this.text				= src.text;
			this.buttonStyle		= src.buttonStyle;
		}
		#endregion InitializeFrom
		#region OnClick
		/// <summary>
		/// Raises the Click event.
		/// </summary>
		/// <param name="e">An EditorButtonEventArgs that contains the event data.</param>
		protected virtual void OnClick( EditorButtonEventArgs e )
		{
			if ( this.clickDelegate != null )
			{
				this.clickDelegate( this, e );
			}
		}
		#endregion OnClick

		#region CreateInstanceDescriptor
		/// <summary>
		/// Returns instance descriptor for serialization purpose.
		/// </summary>
		/// <param name="context">Context at which conversion is taking place.</param>
		/// <returns>Instance descriptor for serialization purpose.</returns>
		protected override InstanceDescriptor CreateInstanceDescriptor( ITypeDescriptorContext context )
		{
			Type instanceType = typeof( EditorButton );

			// A non-empty Key makes the designer emit the (string key) constructor; otherwise the
			// parameterless one is used. isComplete is false, so the remaining properties are
			// serialized separately.
			if ( this.Key != null && this.Key.Length > 0 )
			{
				ConstructorInfo constructor = instanceType.GetConstructor( new Type[]{ typeof( string ) } );
				object[] paramValues = new object[]{ this.Key };

				return new InstanceDescriptor( constructor, paramValues, false );
			}
			else
			{
				ConstructorInfo constructor = instanceType.GetConstructor( new Type[]{} );
				object[] paramValues = new object[]{};

				return new InstanceDescriptor( constructor, paramValues, false );
			}
		}
		#endregion CreateInstanceDescriptor
		#region ResolveAppearance
		/// <summary>
		/// Called by the UIElement to build its final appearance.
		/// </summary>
        /// <param name="state">The state of the button</param>
        /// <param name="appearance">AppearanceData structure which is passed by reference.</param>
        /// <param name="requestedPropFlags">A bitwise collection describing which properties of the AppearanceData should be resolved. If a property has been resolved, it is removed from 
        /// this AppearancePropFlags enumeration.</param>
		protected internal virtual void ResolveAppearance( UIElementButtonState state, 
																			ref AppearanceData	appearance,
																			ref AppearancePropFlags  requestedPropFlags)
		{
			// A state that mixes several flags still counts, because each flag is tested on its
			// own.
			bool isMouseDown = (state & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
			bool isMouseOver = (state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;

			// handle the pressed state
			//
			if ( isMouseDown )
			{
				// for now the pressed state only applies to mouse over
				//
				if ( isMouseOver )
				{
					// The pressed appearance applies only while the mouse is both down and over
					// the button. It is merged before Appearance, and MergeData removes resolved
					// properties from requestedPropFlags, so pressed values take priority.
					if ( this.HasPressedAppearance )
						this.PressedAppearance.MergeData( ref appearance, 
							ref requestedPropFlags );
				}
			}

			// Fills in only the properties the pressed appearance did not already resolve.
			if ( this.HasAppearance )
				this.Appearance.MergeData(ref appearance, ref requestedPropFlags );
		}
		#endregion ResolveAppearance
		#region InvokeClick
		internal void InvokeClick( EditorButtonEventArgs e )
		{
			this.OnClick( e );
		}
		#endregion InvokeClick
		#region CalculatePreferredSize
		/// <summary>
		/// Calculates the size of this button based on the resolved attributes, button style, button type, and text
		/// </summary>
		/// <param name="buttonInfo">ButtonInfo object which contains the managed gdi objects to measure the strings</param>
		/// <returns>A System.Drawing.Size object that represents the dimensions of the button</returns>
		protected override System.Drawing.Size CalculatePreferredSize( EditorButtonInfo buttonInfo )
		{
			// we need to cache the buton size so that we can speed up the rendering of editors with lots of button
			// buttons
			int vScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
			
			bool hasText = this.HasText;
			bool hasImage = this.HasImage;

			// With neither text nor image the button is a square as wide as a vertical scroll bar.
			// For example, a width of 17 gives a 17 by 17 button.
			if ( !hasText && !hasImage )
				return new System.Drawing.Size(vScrollBarWidth, vScrollBarWidth);

			System.Drawing.Size textSize = this.CalculateTextSize( buttonInfo );

			ContentAlignment contentAlign;

			Size imageSize = hasImage ? buttonInfo.ImageSize : Size.Empty;

			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			// State 0 means the pressed appearance never affects the measured size. Only
			// Appearance and buttonInfo contribute.
			this.ResolveAppearance( 0, ref appearance, ref flags );

			buttonInfo.MergeData( ref appearance );

			contentAlign = AppearanceData.ContentAlignmentFromHVAlign(
				appearance.ImageHAlign,
				appearance.ImageVAlign );
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Default is measured as a normal Button, so the size always has a concrete style to
			// go by.
			if ( buttonStyle == UIElementButtonStyle.Default)
				buttonStyle = UIElementButtonStyle.Button;

			return ImageAndTextUIElement.CalculateButtonImageAndTextSize( 
				imageSize,
				textSize,
				Size.Empty,
				Size.Empty,
				Size.Empty,
				false,
				buttonStyle,
				UIElementButtonType.PushButton,
				Border3DSide.All,
				contentAlign );
		}
		#endregion CalculatePreferredSize
		#region CalculateTextSize
		/// <summary>
		/// Calculates and returns the size of this button's text.
		/// </summary>
		/// <param name="buttonInfo">ButtonInfo object which contains the managed gdi objects to measure the strings</param>
		/// <returns>A System.Drawing.Size object that represents the measured size of the button's text</returns>
		protected System.Drawing.Size CalculateTextSize( EditorButtonInfo buttonInfo )
		{
			// With no text the cache is cleared to Empty, which also forces a fresh measurement
			// once text is set again.
			if ( !this.HasText )
			{
				this.cachedTextSize = System.Drawing.Size.Empty;
			}
			else
			{
				AppearanceData appearance = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.AllRender;
				
				// for now make sure the style is up-to-date(it may have been resolved lasttime using a hot appearance)
				this.ResolveAppearance( 0, ref appearance, ref flags );

				// merge in the appearance with the base appearance
				//
				buttonInfo.MergeData( ref appearance );

				// check to see if we need to recalc it
				//
				bool hasFontData = appearance.HasFontData;

				// Measures again when there is no cached size, the text changed, font data
				// appeared or disappeared, or the font data differs. Otherwise the cached size is
				// returned unchanged.
				if ( this.cachedTextSize.IsEmpty ||
					this.cachedText != this.text ||
					this.cachedAppearance.HasFontData != appearance.HasFontData ||
					( hasFontData && EditorButtonInfo.IsFontDataDifferent( appearance.FontData,
					this.cachedAppearance.FontData ) ) )
				{
					this.cachedText = this.text;

					// A null FontData tells MeasureString that no font data was resolved.
					FontData fontData = ! appearance.HasFontData ? null : appearance.FontData;

					this.cachedTextSize = buttonInfo.MeasureString( fontData, this.text );

					// The whole resolved appearance is stored so its font data can be compared on
					// the next call.
					this.cachedAppearance = appearance;
				}
			}

			return this.cachedTextSize;
		}

		#endregion CalculateTextSize
		#region DoDefaultAction
		/// <summary>
		/// Performs the default action associated with the associated AccessibleObject.
		/// </summary>
		/// <param name="buttonAccessibleObject">The associated AccessibleObject whose default action is being performed</param>
		protected override void DoDefaultAction( AccessibleObject buttonAccessibleObject )
		{
			// Only wrappers for editor-button accessible objects can be acted on. Anything else
			// leaves the button unclicked.
			EditorButtonBase.EditorButtonBaseAccessibleObject wrapper = AccessibleObjectWrapper.FromAccessibleObject( buttonAccessibleObject ) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			if ( wrapper == null )
				return;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editor = wrapper.InternalParent;
			if ( editor == null )
				return;

			// The click is raised only if the editor actually entered edit mode. If that fails, no
			// event is raised.
			if ( !editor.EnterEditMode() )
				return;

			// Send out the directive Invoke - I'm interpreting Invoke as Click, but other options may exist
			this.OnClick( new EditorButtonEventArgs( this, editor.Owner, editor.OwnerContext ) );
		}
		#endregion DoDefaultAction
		#region Click Event
		/// <summary>
		/// Single delegate backing the Click event. OnClick checks it for null because it is null
		/// while nobody is subscribed.
		/// </summary>
		private EditorButtonEventHandler clickDelegate = null;


		/// <summary>
		/// Occurs when the button is clicked.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ) ]
		[ LocalizedDescription("LD_EditorButton_E_Click") ]
		public event EditorButtonEventHandler Click
		{
			add
			{
                this.clickDelegate += value;
			}
			remove
			{
                this.clickDelegate -= value;
			}
		}
		#endregion Click Event
	}
	#endregion
	#region AutoRepeatEditorButton
	/// <summary>
	/// A button similar to an EditorButton, however the button's Click event is repeatedly raised if the mouse remains down over the button.
	/// This is great for spin buttons or instances where you want to know when a button is being pressed and held.
	/// </summary>
	public class AutoRepeatEditorButton : EditorButton
	{
		/// <summary>
		/// Milliseconds before repeating starts. This is also the DefaultValue used for
		/// serialization.
		/// </summary>
		private const int InitialDelayDefault = 250;
		/// <summary>
		/// Milliseconds between repeated clicks. This is also the DefaultValue used for
		/// serialization.
		/// </summary>
		private const int IntervalDefault = 100;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the AutoRepeatEditorButton
		/// </summary>
		public AutoRepeatEditorButton() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the AutoRepeatEditorButton class with the specified key.
		/// </summary>
		public AutoRepeatEditorButton( string key ) : base( key )
		{
		}

		#endregion Constructors

		#region Private Vars

		private int initialDelay = InitialDelayDefault;
		private int interval = IntervalDefault;

		#endregion Private Vars
	
		#region InitialDelay

		/// <summary>
		/// Returns or sets the initial delay in milliseconds before the button's click event starts being continuously raised. Must be at least 0.
		/// </summary>
		[ DefaultValue( InitialDelayDefault ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription("LD_AutoRepeatEditorButton_P_InitialDelay") ]
		public int InitialDelay
		{
			get
			{
				return this.initialDelay;
			}
			set
			{
				if ( this.initialDelay == value )
					return;

				// Range check after the equality test. A negative value throws and the old delay
				// is kept.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "value", value,
						"'InitialDelay' must be at least 0." );

				this.initialDelay = value;

				this.NotifyPropChange( EditorButtonPropertyId.InitialDelay );
			}
		}
		#endregion InitialDelay

		#region Interval

		/// <summary>
		/// Returns or sets the amount of time in milliseconds between the click event being continously raised. Must be at least -1.
		/// </summary>
		[ DefaultValue( IntervalDefault ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription("LD_AutoRepeatEditorButton_P_Interval") ]
		public int Interval
		{
			get
			{
				return this.interval;
			}
			set
			{
				if ( this.interval == value )
					return;

				// -1 is the lowest value accepted; anything lower throws and the old interval is
				// kept.
				if ( value < -1 )
					throw new ArgumentOutOfRangeException( "value", value,
						"'Interval' must be at least -1." );

				this.interval = value;

				this.NotifyPropChange( EditorButtonPropertyId.Interval );
			}
		}

		#endregion Interval

		#region Clone

		/// <summary>
		/// Returns a copy of this object
		/// </summary>
		/// <returns>A copy of this object</returns>
		public override object Clone( )
		{
			// Creates the subclass, so the AutoRepeatEditorButton overload of InitializeFrom also
			// copies the delay and interval.
			AutoRepeatEditorButton copy	= new AutoRepeatEditorButton();

			copy.InitializeFrom( this );

			return copy;
		}

		#endregion Clone

		#region InitializeFrom

		/// <summary>
		/// Initializes this instance from another instance.
		/// </summary>
        /// <param name="button">The EditorButton object from which to initialize the instance.</param>
        protected internal override void InitializeFrom( EditorButtonBase button )
		{
			base.InitializeFrom( button );

			AutoRepeatEditorButton src = button as AutoRepeatEditorButton;

			if ( src == null ) return;

			// Direct field copies skip validation and notifications. The source values already
			// passed the property setters.
			this.interval = src.interval;
			this.initialDelay = src.initialDelay;
	}

		#endregion InitializeFrom

		#region CreateInstanceDescriptor
		/// <summary>
		/// Returns instance descriptor for serialization purpose.
		/// </summary>
		/// <param name="context">Context at which conversion is taking place.</param>
		/// <returns>Instance descriptor for serialization purpose.</returns>
		protected override InstanceDescriptor CreateInstanceDescriptor( ITypeDescriptorContext context )
		{
			Type instanceType = typeof( AutoRepeatEditorButton );

			// Same key rule as EditorButton, but with this type, so the designer recreates an
			// AutoRepeatEditorButton rather than the base class.
			if ( this.Key != null && this.Key.Length > 0 )
			{
				ConstructorInfo constructor = instanceType.GetConstructor( new Type[]{ typeof( string ) } );
				object[] paramValues = new object[]{ this.Key };

				return new InstanceDescriptor( constructor, paramValues, false );
			}
			else
			{
				ConstructorInfo constructor = instanceType.GetConstructor( new Type[]{} );
				object[] paramValues = new object[]{};

				return new InstanceDescriptor( constructor, paramValues, false );
			}
		}
		#endregion CreateInstanceDescriptor

		#region CreateUIElement
		/// <summary>
		/// Called to create an instance of the UIElement that will be used to display this button.
		/// </summary>
		/// <param name="previousElement">The previously created UIElement</param>
		/// <param name="parentElement">The parent UIElement of the button UIElement</param>
		/// <returns>The embeddable UIElement that represents this button.</returns>
		protected internal override UIElement CreateUIElement( UIElement previousElement, UIElement parentElement )
		{
			// The base method reuses or creates the element. The repeat settings below are pushed
			// again on every call, so a changed delay reaches an element that is being reused.
			UIElement element = base.CreateUIElement( previousElement, parentElement );

			EditorButtonUIElement button = element as EditorButtonUIElement;

			// Another element type is returned unchanged, without repeat settings.
			if ( button != null )
			{
				button.InitialAutoRepeatDelay = this.InitialDelay;
				button.AutoRepeatDelay = this.Interval;
				button.AutoScrollEnabled = true;
			}

			return element;
		}
		#endregion CreateUIElement
	}
	#endregion AutoRepeatEditorButton
}
