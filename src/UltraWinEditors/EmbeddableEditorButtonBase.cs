#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	#region EmbeddableEditorButtonBase

	/// <summary>
	/// Abstract base class for the embeddable editors that display editor buttons to the left and
	/// to the right of their value.
	/// </summary>
	/// <remarks>
	/// <p class="body">The buttons are held in the <see cref="ButtonsLeft"/> and <see cref="ButtonsRight"/>
	/// collections. A button added to either collection is associated with the editor (its
	/// <see cref="EditorButtonBase.Editor"/> returns the editor) and the editor listens to its events:
	/// the click of an <see cref="EditorButton"/>, the spin of a <see cref="SpinEditorButton"/>, the drop down and
	/// close up of a <see cref="DropDownEditorButtonBase"/> and the check state of a <see cref="StateEditorButton"/>
	/// are raised again by the editor, as <see cref="EditorButtonClick"/>, <see cref="EditorSpinButtonClick"/>,
	/// <see cref="BeforeEditorButtonDropDown"/>, <see cref="AfterEditorButtonCloseUp"/>,
	/// <see cref="InitializeEditorButtonCheckState"/>, <see cref="BeforeEditorButtonCheckStateChanged"/> and
	/// <see cref="AfterEditorButtonCheckStateChanged"/>, so that the control hosting the editor can raise them to its
	/// own listeners. A button removed from the collections is released from the editor.</p>
	/// </remarks>
	/// <seealso cref="EditorButtonsCollection"/>
	/// <seealso cref="EmbeddableEditorButtonUIElementBase"/>
	public abstract class EmbeddableEditorButtonBase : EmbeddableEditorBase
	{
		#region Event Keys

		/// <summary>
		/// Each key is a distinct object shared by all editors. Handlers are stored per editor in
		/// the events dictionary, under these keys.
		/// </summary>
		private static readonly object EVENT_EDITORBUTTONCLICK = new object();
		private static readonly object EVENT_EDITORSPINBUTTONCLICK = new object();
		private static readonly object EVENT_BEFOREEDITORBUTTONDROPDOWN = new object();
		private static readonly object EVENT_AFTEREDITORBUTTONCLOSEUP = new object();
		private static readonly object EVENT_INITIALIZEEDITORBUTTONCHECKSTATE = new object();
		private static readonly object EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED = new object();
		private static readonly object EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED = new object();

		#endregion Event Keys

		#region Private Members

		private EditorButtonsCollection buttonsLeft = null;
		private EditorButtonsCollection buttonsRight = null;
		private EventHandlerDictionary events = null;

		#endregion Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorButtonBase"/> class.
		/// </summary>
		protected EmbeddableEditorButtonBase() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorButtonBase"/> class with the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The owner used by the editor when it has not been initialized from an <see cref="EmbeddableUIElementBase"/>.</param>
		protected EmbeddableEditorButtonBase( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		#endregion Constructors

		#region Properties

		#region ButtonsLeft

		/// <summary>
		/// Returns the collection of the buttons displayed on the left side of the editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">The buttons are displayed from left to right in the order of the collection.</p>
		/// </remarks>
		/// <seealso cref="HasButtonsLeft"/>
		/// <seealso cref="ButtonsRight"/>
		[ Description( "The buttons displayed on the left side of the editor." ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ MergableProperty( false ) ]
		public EditorButtonsCollection ButtonsLeft
		{
			get
			{
				// The collection is created on first access, and its events are hooked at that
				// moment. Code that only needs to know whether buttons exist should use
				// HasButtonsLeft, which never creates the collection.
				if ( null == this.buttonsLeft )
					this.buttonsLeft = this.CreateButtonsCollection();

				return this.buttonsLeft;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ButtonsLeft"/> collection holds at least one button.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasButtonsLeft
		{
			get
			{
				// Returns false without creating the collection, both when it was never created
				// and when it is empty.
				return null != this.buttonsLeft && this.buttonsLeft.Count > 0;
			}
		}

		#endregion ButtonsLeft

		#region ButtonsRight

		/// <summary>
		/// Returns the collection of the buttons displayed on the right side of the editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">The buttons are displayed from left to right in the order of the collection, so the
		/// last button of the collection is the one next to the right edge of the editor.</p>
		/// </remarks>
		/// <seealso cref="HasButtonsRight"/>
		/// <seealso cref="ButtonsLeft"/>
		[ Description( "The buttons displayed on the right side of the editor." ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ MergableProperty( false ) ]
		public EditorButtonsCollection ButtonsRight
		{
			get
			{
				if ( null == this.buttonsRight )
					this.buttonsRight = this.CreateButtonsCollection();

				return this.buttonsRight;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ButtonsRight"/> collection holds at least one button.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasButtonsRight
		{
			get
			{
				return null != this.buttonsRight && this.buttonsRight.Count > 0;
			}
		}

		#endregion ButtonsRight

		#region Events (handler list)

		private EventHandlerDictionary Events
		{
			get
			{
				if ( null == this.events )
					this.events = new EventHandlerDictionary( 7 );

				return this.events;
			}
		}

		#endregion Events (handler list)

		#endregion Properties

		#region Events

		#region EditorButtonClick

		/// <summary>
		/// Occurs when an <see cref="EditorButton"/> of the editor is clicked.
		/// </summary>
		public event EditorButtonEventHandler EditorButtonClick
		{
			add { this.Events.AddHandler( EVENT_EDITORBUTTONCLICK, value ); }
			remove { this.Events.RemoveHandler( EVENT_EDITORBUTTONCLICK, value ); }
		}

		#endregion EditorButtonClick

		#region EditorSpinButtonClick

		/// <summary>
		/// Occurs when an item of a <see cref="SpinEditorButton"/> of the editor is clicked.
		/// </summary>
		public event SpinButtonClickEventHandler EditorSpinButtonClick
		{
			add { this.Events.AddHandler( EVENT_EDITORSPINBUTTONCLICK, value ); }
			remove { this.Events.RemoveHandler( EVENT_EDITORSPINBUTTONCLICK, value ); }
		}

		#endregion EditorSpinButtonClick

		#region BeforeEditorButtonDropDown

		/// <summary>
		/// Occurs before a <see cref="DropDownEditorButtonBase"/> of the editor drops down its control. The drop down can be cancelled.
		/// </summary>
		public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown
		{
			add { this.Events.AddHandler( EVENT_BEFOREEDITORBUTTONDROPDOWN, value ); }
			remove { this.Events.RemoveHandler( EVENT_BEFOREEDITORBUTTONDROPDOWN, value ); }
		}

		#endregion BeforeEditorButtonDropDown

		#region AfterEditorButtonCloseUp

		/// <summary>
		/// Occurs after the control of a <see cref="DropDownEditorButtonBase"/> of the editor has closed up.
		/// </summary>
		public event EditorButtonEventHandler AfterEditorButtonCloseUp
		{
			add { this.Events.AddHandler( EVENT_AFTEREDITORBUTTONCLOSEUP, value ); }
			remove { this.Events.RemoveHandler( EVENT_AFTEREDITORBUTTONCLOSEUP, value ); }
		}

		#endregion AfterEditorButtonCloseUp

		#region InitializeEditorButtonCheckState

		/// <summary>
		/// Occurs when the check state of a <see cref="StateEditorButton"/> of the editor is initialized for the element it is displayed in.
		/// </summary>
		public event InitializeCheckStateEventHandler InitializeEditorButtonCheckState
		{
			add { this.Events.AddHandler( EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value ); }
			remove { this.Events.RemoveHandler( EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value ); }
		}

		#endregion InitializeEditorButtonCheckState

		#region BeforeEditorButtonCheckStateChanged

		/// <summary>
		/// Occurs before the check state of a <see cref="StateEditorButton"/> of the editor changes. The change can be cancelled.
		/// </summary>
		public event BeforeCheckStateChangedEventHandler BeforeEditorButtonCheckStateChanged
		{
			add { this.Events.AddHandler( EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED, value ); }
		}

		#endregion BeforeEditorButtonCheckStateChanged

		#region AfterEditorButtonCheckStateChanged

		/// <summary>
		/// Occurs after the check state of a <see cref="StateEditorButton"/> of the editor has changed.
		/// </summary>
		public event EditorButtonEventHandler AfterEditorButtonCheckStateChanged
		{
			add { this.Events.AddHandler( EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED, value ); }
		}

		#endregion AfterEditorButtonCheckStateChanged

		#endregion Events

		#region Event Raising Methods

		/// <summary>
		/// Raises the <see cref="EditorButtonClick"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnEditorButtonClick( EditorButtonEventArgs e )
		{
			// The handler is read once into a local. It is null when nothing has subscribed, and
			// then the event is skipped.
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[ EVENT_EDITORBUTTONCLICK ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="EditorSpinButtonClick"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnEditorSpinButtonClick( SpinButtonClickEventArgs e )
		{
			SpinButtonClickEventHandler handler = (SpinButtonClickEventHandler)this.Events[ EVENT_EDITORSPINBUTTONCLICK ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeEditorButtonDropDown"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnBeforeEditorButtonDropDown( BeforeEditorButtonDropDownEventArgs e )
		{
			BeforeEditorButtonDropDownEventHandler handler = (BeforeEditorButtonDropDownEventHandler)this.Events[ EVENT_BEFOREEDITORBUTTONDROPDOWN ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterEditorButtonCloseUp"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnAfterEditorButtonCloseUp( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[ EVENT_AFTEREDITORBUTTONCLOSEUP ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="InitializeEditorButtonCheckState"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnInitializeEditorButtonCheckState( InitializeCheckStateEventArgs e )
		{
			InitializeCheckStateEventHandler handler = (InitializeCheckStateEventHandler)this.Events[ EVENT_INITIALIZEEDITORBUTTONCHECKSTATE ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="BeforeEditorButtonCheckStateChanged"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnBeforeEditorButtonCheckStateChanged( BeforeCheckStateChangedEventArgs e )
		{
			BeforeCheckStateChangedEventHandler handler = (BeforeCheckStateChangedEventHandler)this.Events[ EVENT_BEFOREEDITORBUTTONCHECKSTATECHANGED ];
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises the <see cref="AfterEditorButtonCheckStateChanged"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected virtual void OnAfterEditorButtonCheckStateChanged( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[ EVENT_AFTEREDITORBUTTONCHECKSTATECHANGED ];
			if ( null != handler )
				handler( this, e );
		}

		#endregion Event Raising Methods

		#region Button Event Handlers

		/// <summary>
		/// The editor raises its own event with itself as sender, but passes the button's args
		/// object unchanged. A cancel or value set by the editor's listeners is therefore set on
		/// the args the button raised.
		/// </summary>
		private void OnButtonClick( object sender, EditorButtonEventArgs e )
		{
			this.OnEditorButtonClick( e );
		}

		private void OnButtonSpinButtonClick( object sender, SpinButtonClickEventArgs e )
		{
			this.OnEditorSpinButtonClick( e );
		}

		private void OnButtonBeforeDropDown( object sender, BeforeEditorButtonDropDownEventArgs e )
		{
			this.OnBeforeEditorButtonDropDown( e );
		}

		private void OnButtonAfterCloseUp( object sender, EditorButtonEventArgs e )
		{
			this.OnAfterEditorButtonCloseUp( e );
		}

		private void OnButtonInitializeCheckState( object sender, InitializeCheckStateEventArgs e )
		{
			this.OnInitializeEditorButtonCheckState( e );
		}

		private void OnButtonBeforeCheckStateChanged( object sender, BeforeCheckStateChangedEventArgs e )
		{
			this.OnBeforeEditorButtonCheckStateChanged( e );
		}

		private void OnButtonAfterCheckStateChanged( object sender, EditorButtonEventArgs e )
		{
			this.OnAfterEditorButtonCheckStateChanged( e );
		}

		#endregion Button Event Handlers

		#region Button Hook-up

		#region CreateButtonsCollection

		/// <summary>
		/// Each new collection is hooked exactly once here. ReleaseButtonsCollection has to remove
		/// the same four handlers.
		/// </summary>
		private EditorButtonsCollection CreateButtonsCollection()
		{
			EditorButtonsCollection buttons = new EditorButtonsCollection();

			buttons.ItemAdded += new EditorButtonEventHandler( this.OnButtonAdded );
			buttons.ItemRemoved += new EditorButtonEventHandler( this.OnButtonRemoved );
			buttons.CollectionClearing += new EventHandler( this.OnButtonsClearing );
			// Property changes of the collection and its buttons reach the editor through the
			// handler the base exposes, which leads to OnSubObjectPropChanged.
			buttons.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			return buttons;
		}

		#endregion CreateButtonsCollection

		#region ReleaseButtonsCollection

		private void ReleaseButtonsCollection( EditorButtonsCollection buttons )
		{
			if ( null == buttons )
				return;

			// Removing a newly built delegate works because delegates compare equal by target and
			// method. These lines must name the same handlers that CreateButtonsCollection adds.
			buttons.ItemAdded -= new EditorButtonEventHandler( this.OnButtonAdded );
			buttons.ItemRemoved -= new EditorButtonEventHandler( this.OnButtonRemoved );
			buttons.CollectionClearing -= new EventHandler( this.OnButtonsClearing );
			buttons.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// The buttons are left in the collection and only released from the editor. The
			// collection handlers are detached first, so nothing here triggers OnButtonAdded or
			// OnButtonRemoved.
			for ( int i = 0; i < buttons.Count; i++ )
				this.UnhookButton( buttons[ i ] );
		}

		#endregion ReleaseButtonsCollection

		#region Collection Event Handlers

		private void OnButtonAdded( object sender, EditorButtonEventArgs e )
		{
			this.HookButton( e.Button );
		}

		private void OnButtonRemoved( object sender, EditorButtonEventArgs e )
		{
			// The button may be null, and nothing is done for it then.
			EditorButtonBase button = e.Button;

			// A button may be held by both collections: it stays associated with
			// the editor as long as one of them holds it.
			//
			if ( null == button || this.ContainsButton( button ) )
				return;

			this.UnhookButton( button );
		}

		private void OnButtonsClearing( object sender, EventArgs e )
		{
			EditorButtonsCollection buttons = sender as EditorButtonsCollection;

			if ( null == buttons )
				return;

			// Clearing is reported before the buttons leave the collection, so they can still be
			// read here. A button that the other collection also holds keeps its association and
			// its handlers.
			EditorButtonsCollection otherButtons = buttons == this.buttonsLeft ? this.buttonsRight : this.buttonsLeft;

			for ( int i = 0; i < buttons.Count; i++ )
			{
				EditorButtonBase button = buttons[ i ];

				// Only the other collection is checked. Clearing one collection never unhooks a
				// button the editor still shows on the other side.
				if ( null != otherButtons && otherButtons.Contains( button ) )
					continue;

				this.UnhookButton( button );
			}
		}

		#endregion Collection Event Handlers

		#region ContainsButton

		private bool ContainsButton( EditorButtonBase button )
		{
			return ( null != this.buttonsLeft && this.buttonsLeft.Contains( button ) ) ||
				( null != this.buttonsRight && this.buttonsRight.Contains( button ) );
		}

		#endregion ContainsButton

		#region HookButton

		private void HookButton( EditorButtonBase button )
		{
			if ( null == button )
				return;

			// unhook first so that a button added twice is only listened to once
			//
			this.UnhookButtonEvents( button );

			// The association is set after the old handlers are removed. A button added a second
			// time ends up with exactly one set of handlers and the editor still set.
			button.InitializeEditor( this );

			// The type checks are independent rather than else-if. A button type that derives from
			// more than one of these classes gets every matching set of handlers.
			EditorButton editorButton = button as EditorButton;
			if ( null != editorButton )
				editorButton.Click += new EditorButtonEventHandler( this.OnButtonClick );

			DropDownEditorButtonBase dropDownButton = button as DropDownEditorButtonBase;
			if ( null != dropDownButton )
			{
				dropDownButton.BeforeDropDown += new BeforeEditorButtonDropDownEventHandler( this.OnButtonBeforeDropDown );
				dropDownButton.AfterCloseUp += new EditorButtonEventHandler( this.OnButtonAfterCloseUp );
			}

			StateEditorButton stateButton = button as StateEditorButton;
			if ( null != stateButton )
			{
				stateButton.InitializeCheckState += new InitializeCheckStateEventHandler( this.OnButtonInitializeCheckState );
				stateButton.BeforeCheckStateChanged += new BeforeCheckStateChangedEventHandler( this.OnButtonBeforeCheckStateChanged );
				stateButton.AfterCheckStateChanged += new EditorButtonEventHandler( this.OnButtonAfterCheckStateChanged );
			}

			SpinEditorButton spinButton = button as SpinEditorButton;
			if ( null != spinButton )
				spinButton.SpinButtonClick += new SpinButtonClickEventHandler( this.OnButtonSpinButtonClick );
		}

		#endregion HookButton

		#region UnhookButton

		private void UnhookButton( EditorButtonBase button )
		{
			if ( null == button )
				return;

			this.UnhookButtonEvents( button );

			// The association is reset only if it still points at this editor. A button that has
			// since been initialized with another editor keeps that association.
			if ( button.Editor == this )
				button.InitializeEditor( null );
		}

		private void UnhookButtonEvents( EditorButtonBase button )
		{
			// The removals must mirror HookButton exactly, type for type. A handler left attached
			// would keep the editor raising events for a button it no longer holds.
			EditorButton editorButton = button as EditorButton;
			if ( null != editorButton )
				editorButton.Click -= new EditorButtonEventHandler( this.OnButtonClick );

			DropDownEditorButtonBase dropDownButton = button as DropDownEditorButtonBase;
			if ( null != dropDownButton )
			{
				dropDownButton.BeforeDropDown -= new BeforeEditorButtonDropDownEventHandler( this.OnButtonBeforeDropDown );
				dropDownButton.AfterCloseUp -= new EditorButtonEventHandler( this.OnButtonAfterCloseUp );
			}

			StateEditorButton stateButton = button as StateEditorButton;
			if ( null != stateButton )
			{
				stateButton.InitializeCheckState -= new InitializeCheckStateEventHandler( this.OnButtonInitializeCheckState );
				stateButton.BeforeCheckStateChanged -= new BeforeCheckStateChangedEventHandler( this.OnButtonBeforeCheckStateChanged );
				stateButton.AfterCheckStateChanged -= new EditorButtonEventHandler( this.OnButtonAfterCheckStateChanged );
			}

			SpinEditorButton spinButton = button as SpinEditorButton;
			if ( null != spinButton )
				spinButton.SpinButtonClick -= new SpinButtonClickEventHandler( this.OnButtonSpinButtonClick );
		}

		#endregion UnhookButton

		#endregion Button Hook-up

		#region Button Sizes

		#region CalculateButtonExtent

		/// <summary>
		/// Returns the total width, in pixels, of the visible buttons of the editor, left and right, as they are displayed for the specified owner.
		/// </summary>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>The width taken up by the buttons.</returns>
		protected internal virtual int CalculateButtonExtent( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// With no buttons the result is 0, and the owner is not touched.
			if ( ! this.HasButtonsLeft && ! this.HasButtonsRight )
				return 0;

			// Sizes are cached first because the widths read below come from each button's
			// WidthResolved. Those widths have to reflect this owner's font and appearance.
			this.CacheButtonPreferredSizes( owner, ownerContext );

			int extent = 0;

			if ( this.HasButtonsLeft )
				extent += EmbeddableEditorButtonBase.GetButtonsExtent( this.buttonsLeft );

			if ( this.HasButtonsRight )
				extent += EmbeddableEditorButtonBase.GetButtonsExtent( this.buttonsRight );

			return extent;
		}

		/// <summary>
		/// Only visible buttons count. For example, left buttons of widths 20 and 30 (the 30
		/// hidden), plus one right button whose WidthResolved is 0, give 20 plus the system
		/// vertical scroll bar width.
		/// </summary>
		private static int GetButtonsExtent( EditorButtonsCollection buttons )
		{
			int extent = 0;

			for ( int i = 0; i < buttons.Count; i++ )
			{
				EditorButtonBase button = buttons[ i ];

				if ( null != button && button.Visible )
					extent += EmbeddableEditorButtonBase.GetButtonWidth( button );
			}

			return extent;
		}

		#endregion CalculateButtonExtent

		#region CacheButtonPreferredSizes

		// Has each button measure its preferred size (text, image and style) with the
		// owner's font and button appearance.
		//
		internal void CacheButtonPreferredSizes( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// With no owner or no buttons nothing is measured. Any sizes the buttons cached
			// earlier are left as they were.
			if ( null == owner || ( ! this.HasButtonsLeft && ! this.HasButtonsRight ) )
				return;

			// the buttons measure their text with the owner control's graphics and font
			//
			Control control = owner.GetControl( ownerContext );
			// Measuring needs a live control. When the control is missing or disposed, the step is
			// skipped and earlier cached sizes stay in use.
			if ( null == control || control.IsDisposed )
				return;

			EditorButtonInfo buttonInfo = new EditorButtonInfo( owner, ownerContext );

			// The finally block disposes the button info even if one button's measurement throws.
			// The buttons left unmeasured keep their old sizes.
			try
			{
				if ( this.HasButtonsLeft )
					EmbeddableEditorButtonBase.CacheButtonPreferredSizes( this.buttonsLeft, buttonInfo );

				if ( this.HasButtonsRight )
					EmbeddableEditorButtonBase.CacheButtonPreferredSizes( this.buttonsRight, buttonInfo );
			}
			finally
			{
				buttonInfo.Dispose();
			}
		}

		private static void CacheButtonPreferredSizes( EditorButtonsCollection buttons, EditorButtonInfo buttonInfo )
		{
			for ( int i = 0; i < buttons.Count; i++ )
			{
				EditorButtonBase button = buttons[ i ];

				// Hidden buttons are not measured, which matches GetButtonsExtent ignoring them.
				if ( null != button && button.Visible )
					button.CachePreferredSize( buttonInfo );
			}
		}

		#endregion CacheButtonPreferredSizes

		#region GetButtonWidth

		// The width of a button as it is displayed: its Width, else its preferred width,
		// else the width of a scroll bar arrow.
		//
		internal static int GetButtonWidth( EditorButtonBase button )
		{
			int width = button.WidthResolved;

			// Zero or negative widths fall back to the scroll bar width, so a button that has no
			// size yet still takes up room.
			if ( width <= 0 )
				width = SystemInformation.VerticalScrollBarWidth;

			return width;
		}

		#endregion GetButtonWidth

		#endregion Button Sizes

		#region ResolveShowInkButton

		/// <summary>
		/// Returns whether the ink button is shown for the specified owner, from the owner's setting and then the ink provider's.
		/// </summary>
		/// <param name="inkProvider">The <see cref="IInkProvider"/> associated with the editor, or null.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="showWhenInkAvailableByDefault">Determines the result when neither the owner nor the ink provider specify a setting: if true the button is shown when ink recognition is available, otherwise it is not shown.</param>
		/// <returns>True if the ink button is to be shown.</returns>
		/// <seealso cref="Utilities.ResolveShowInkButton(IInkProvider, EmbeddableEditorOwnerBase, object, bool)"/>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool ResolveShowInkButton( IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext, bool showWhenInkAvailableByDefault )
		{
			// All resolution is done by Utilities.ResolveShowInkButton. An override can change the
			// result for this editor type.
			return Utilities.ResolveShowInkButton( inkProvider, owner, ownerContext, showWhenInkAvailableByDefault );
		}

		#endregion ResolveShowInkButton

		#region Base Class Overrides

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a button collection of the editor, or one of its buttons, has changed. The editor notifies its listeners with <see cref="EditorButtonPropertyId.EditorButton"/>.
		/// </summary>
		/// <param name="propChange">Describes the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes whose source is one of the two button collections are reported as
			// EditorButton changes. Every other sub-object change goes to the base.
			if ( null != propChange &&
				( ( null != this.buttonsLeft && propChange.Source == this.buttonsLeft ) ||
				( null != this.buttonsRight && propChange.Source == this.buttonsRight ) ) )
			{
				this.NotifyPropChange( EditorButtonPropertyId.EditorButton, propChange );
				// The return keeps a button change from also being reported by the base.
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion OnSubObjectPropChanged

		#region OnBeforeExitEditMode

		/// <summary>
		/// Called before the editor exits edit mode. Closes up the drop down editor buttons that are dropped down, if the exit is not cancelled.
		/// </summary>
		/// <param name="cancel">Set to true to cancel the exit.</param>
		/// <param name="forceExit">True if the editor must exit edit mode.</param>
		/// <param name="applyChanges">True if the changes are to be applied.</param>
		protected override void OnBeforeExitEditMode( ref bool cancel, bool forceExit, bool applyChanges )
		{
			// The base runs first so it can set cancel. The drop downs are closed only once the
			// outcome is known.
			base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

			// A cancelled exit leaves the drop downs open. A forced exit closes them even when
			// cancel was set.
			if ( cancel && ! forceExit )
				return;

			// a drop down button can only close up its control while the element is
			// still being edited
			//
			EmbeddableEditorButtonBase.CloseUpDropDownButtons( this.buttonsLeft );
			EmbeddableEditorButtonBase.CloseUpDropDownButtons( this.buttonsRight );
		}

		private static void CloseUpDropDownButtons( EditorButtonsCollection buttons )
		{
			if ( null == buttons )
				return;

			for ( int i = 0; i < buttons.Count; i++ )
			{
				DropDownEditorButtonBase dropDownButton = buttons[ i ] as DropDownEditorButtonBase;

				if ( null != dropDownButton && dropDownButton.IsDroppedDown )
					dropDownButton.CloseUp();
			}
		}

		#endregion OnBeforeExitEditMode

		#region OnOwnerKeyDown / OnOwnerKeyUp

		/// <summary>
		/// Called when the owner receives a key down while the editor is in edit mode. Hands the key to the first visible and enabled button that wants it (see <see cref="EditorButtonBase.IsInputKey"/>).
		/// </summary>
		/// <param name="sender">The owner.</param>
		/// <param name="e">The key event arguments.</param>
		protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
			// The base sees the key first. If it marks the key handled, no button gets it.
			base.OnOwnerKeyDown( sender, e );

			if ( e.Handled )
				return;

			// The button is looked up again on key up rather than remembered from key down. If a
			// button's visibility, enabled state or IsInputKey answer changes in between, key up
			// can go to a different button or to none.
			EditorButtonBase button = this.GetButtonForKey( e.KeyData );

			if ( null != button )
				button.ProcessKeyDown( e );
		}

		/// <summary>
		/// Called when the owner receives a key up while the editor is in edit mode. Hands the key to the first visible and enabled button that wants it (see <see cref="EditorButtonBase.IsInputKey"/>).
		/// </summary>
		/// <param name="sender">The owner.</param>
		/// <param name="e">The key event arguments.</param>
		protected override void OnOwnerKeyUp( object sender, KeyEventArgs e )
		{
			base.OnOwnerKeyUp( sender, e );

			if ( e.Handled )
				return;

			EditorButtonBase button = this.GetButtonForKey( e.KeyData );

			if ( null != button )
				button.ProcessKeyUp( e );
		}

		private EditorButtonBase GetButtonForKey( Keys keyData )
		{
			// Left buttons are searched before right buttons, and each collection in order. The
			// first button that accepts the key wins.
			EditorButtonBase button = EmbeddableEditorButtonBase.GetButtonForKey( this.buttonsLeft, keyData );

			if ( null == button )
				button = EmbeddableEditorButtonBase.GetButtonForKey( this.buttonsRight, keyData );

			return button;
		}

		private static EditorButtonBase GetButtonForKey( EditorButtonsCollection buttons, Keys keyData )
		{
			if ( null == buttons )
				return null;

			for ( int i = 0; i < buttons.Count; i++ )
			{
				EditorButtonBase button = buttons[ i ];

				// A button must be visible and enabled as well as accept the key.
				if ( null != button && button.Visible && button.Enabled && button.IsInputKey( keyData ) )
					return button;
			}

			return null;
		}

		#endregion OnOwnerKeyDown / OnOwnerKeyUp

		#region InitializeFrom

		/// <summary>
		/// Initializes the editor from the properties of another: the buttons of a <see cref="EmbeddableEditorButtonBase"/> are copied.
		/// </summary>
		/// <param name="source">The editor to copy from.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EmbeddableEditorButtonBase sourceEditor = source as EmbeddableEditorButtonBase;

			// The guard against copying from itself matters because otherwise the collections
			// below could be initialized from themselves.
			if ( null == sourceEditor || sourceEditor == this )
				return;

			// The ButtonsLeft property creates the collection when the source has buttons. When
			// the source has none, an existing collection is cleared, which unhooks its buttons
			// through OnButtonsClearing, but no empty collection is created.
			if ( sourceEditor.HasButtonsLeft )
				this.ButtonsLeft.InitializeFrom( sourceEditor.buttonsLeft );
			else if ( null != this.buttonsLeft )
				this.buttonsLeft.Clear();

			if ( sourceEditor.HasButtonsRight )
				this.ButtonsRight.InitializeFrom( sourceEditor.buttonsRight );
			else if ( null != this.buttonsRight )
				this.buttonsRight.Clear();
		}

		#endregion InitializeFrom

		#region OnDispose

		/// <summary>
		/// Called when the editor is disposed: its buttons are released from it.
		/// </summary>
		protected override void OnDispose()
		{
			// The buttons are released before the base is disposed. They stay in their collections
			// but are no longer associated with this editor.
			this.ReleaseButtonsCollection( this.buttonsLeft );
			this.ReleaseButtonsCollection( this.buttonsRight );

			// Dropping the dictionary drops every handler. A later subscription through Events
			// would start a new, empty dictionary.
			this.events = null;

			base.OnDispose();
		}

		#endregion OnDispose

		#endregion Base Class Overrides

		#region EditorWithButtonsAccessibleObject

		/// <summary>
		/// The accessible object of an editor with buttons: it gives derived accessible objects the
		/// accessible objects of the left and right buttons, and the elements that display them.
		/// </summary>
		public class EditorWithButtonsAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
		{
			#region Private Members

			// the accessible object of each button, so that the same one is returned each time
			private Hashtable buttonAccessibleObjects = null;

			#endregion Private Members

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="EditorWithButtonsAccessibleObject"/> class.
			/// </summary>
			/// <param name="parent">The parent accessible object.</param>
			/// <param name="editor">The editor represented.</param>
			/// <param name="owner">The owner of the editor.</param>
			/// <param name="ownerContext">The owner context.</param>
			public EditorWithButtonsAccessibleObject( AccessibleObject parent, EmbeddableEditorButtonBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
			}

			#endregion Constructor

			#region ButtonEditor

			private EmbeddableEditorButtonBase ButtonEditor
			{
				// This is null when the editor is not an EmbeddableEditorButtonBase, and then both
				// counts below are 0.
				get { return this.Editor as EmbeddableEditorButtonBase; }
			}

			#endregion ButtonEditor

			#region ButtonLeftCount / ButtonRightCount

			/// <summary>
			/// Returns the number of buttons in the <see cref="EmbeddableEditorButtonBase.ButtonsLeft"/> collection of the editor.
			/// </summary>
			protected int ButtonLeftCount
			{
				get
				{
					EmbeddableEditorButtonBase editor = this.ButtonEditor;
					// HasButtonsLeft is checked first, so accessibility queries never create the
					// collection.
					return null != editor && editor.HasButtonsLeft ? editor.ButtonsLeft.Count : 0;
				}
			}

			/// <summary>
			/// Returns the number of buttons in the <see cref="EmbeddableEditorButtonBase.ButtonsRight"/> collection of the editor.
			/// </summary>
			protected int ButtonRightCount
			{
				get
				{
					EmbeddableEditorButtonBase editor = this.ButtonEditor;
					return null != editor && editor.HasButtonsRight ? editor.ButtonsRight.Count : 0;
				}
			}

			#endregion ButtonLeftCount / ButtonRightCount

			#region GetEditorButtonLeft / GetEditorButtonRight

			/// <summary>
			/// Returns the accessible object of the button at the specified index of the <see cref="EmbeddableEditorButtonBase.ButtonsLeft"/> collection.
			/// </summary>
			/// <param name="index">The index of the button.</param>
			/// <returns>The accessible object of the button, or null if there is no button at the index.</returns>
			protected AccessibleObject GetEditorButtonLeft( int index )
			{
				// An index out of range returns null instead of throwing.
				if ( index < 0 || index >= this.ButtonLeftCount )
					return null;

				return this.GetButtonAccessibleObject( this.ButtonEditor.ButtonsLeft[ index ] );
			}

			/// <summary>
			/// Returns the accessible object of the button at the specified index of the <see cref="EmbeddableEditorButtonBase.ButtonsRight"/> collection.
			/// </summary>
			/// <param name="index">The index of the button.</param>
			/// <returns>The accessible object of the button, or null if there is no button at the index.</returns>
			protected AccessibleObject GetEditorButtonRight( int index )
			{
				if ( index < 0 || index >= this.ButtonRightCount )
					return null;

				return this.GetButtonAccessibleObject( this.ButtonEditor.ButtonsRight[ index ] );
			}

			private AccessibleObject GetButtonAccessibleObject( EditorButtonBase button )
			{
				if ( null == button )
					return null;

				// The table is keyed by button, so the same accessible object is returned for a
				// button on every call. It is created the first time the button is asked for.
				if ( null == this.buttonAccessibleObjects )
					this.buttonAccessibleObjects = new Hashtable();

				AccessibleObject accessibleObject = this.buttonAccessibleObjects[ button ] as AccessibleObject;

				if ( null == accessibleObject )
				{
					// The new accessible object is given this object as its parent.
					accessibleObject = button.CreateAccessibilityInstance( this );
					this.buttonAccessibleObjects[ button ] = accessibleObject;
				}

				return accessibleObject;
			}

			#endregion GetEditorButtonLeft / GetEditorButtonRight

			#region GetChildUIElement

			/// <summary>
			/// Returns the element that displays the specified child: for a button, the button's element within the editor's element.
			/// </summary>
			/// <param name="child">The child accessible object.</param>
			/// <returns>The element of the child, or null if it is not displayed.</returns>
			protected internal override UIElement GetChildUIElement( AccessibleObjectWrapper child )
			{
				EditorButtonBase.EditorButtonBaseAccessibleObject buttonChild = child as EditorButtonBase.EditorButtonBaseAccessibleObject;

				if ( null != buttonChild )
				{
					EditorButtonBase button = buttonChild.Button;
					UIElement element = this.UIElement;

					// Without a live editor element there is nothing to search, so the button is
					// reported as not displayed.
					if ( null == button || null == element || element.Disposed )
						return null;

					// The button's element is found among the editor element's descendants by the
					// button's element type, with the button as context.
					return element.GetDescendant( button.UIElementType, button );
				}

				return base.GetChildUIElement( child );
			}

			#endregion GetChildUIElement
		}

		#endregion EditorWithButtonsAccessibleObject
	}

	#endregion EmbeddableEditorButtonBase
}
