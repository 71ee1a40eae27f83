using System;

namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButtonEventArgs

	/// <summary>
	/// Event arguments used by the <see cref="EditorButtonEventHandler"/> delegate.
	/// </summary>
	public class EditorButtonEventArgs : System.EventArgs
	{
		// <summary>
		// Constructor
		// </summary>
		public EditorButtonEventArgs( EditorButtonBase button, object context )
		{
			// With this constructor owner stays null, so the Context getter returns this value as
			// given and never consults an owner.
			this.button  = button;
			this.context = context;
		}
		
		/// <summary>
		/// Context is left null here so the first read of Context resolves it through
		/// owner.GetExternalContext(ownerContext) rather than at construction.
		/// </summary>
		public EditorButtonEventArgs( EditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
            // Internally we will have the owner and owner context set 
            // if we are raising the event during vb.net databinding where
            // buttons belong to the column - the context is the column - not the row.
            // Internally we have access to the owner/owner context and want
            // the button.Context to be resolved using those resolvable external objects.
            //
			this.button  = button;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		// <summary>
		// Spin Button
		// </summary>
		public EditorButtonBase Button { get { return this.button; } }
		
		// <summary>
		// Context associated with the cell where there spin button is raising an event.
		// </summary>
		public object Context
		{
			// Resolved lazily and cached in context. Null marks "not yet resolved", so if the
			// owner returns null the next read asks it again.
			get
			{
				// If we had an owner and owner context and no context,
				// then retrieve the external context from the owner.
				//
				if ( null == this.context && null != owner )
					this.context = owner.GetExternalContext( ownerContext );

				return this.context;
			}
		}

		#region Private Variables

		// <summary>
		// Master spin button
		// </summary>
		private EditorButtonBase button;

		// <summary>
		// Context associated with the cell where there spin button is raising an event.
		// </summary>
		private object context;

		// This will be the external object if we were
		// instantiated with an owner/ownerContext
		//
		private EmbeddableEditorOwnerBase owner;
		/// <summary>
		/// Kept only so it can be passed unchanged to owner.GetExternalContext when Context is
		/// first read.
		/// </summary>
		private object ownerContext;

		#endregion Private Variables

	}

	#endregion EditorButtonEventArgs

	#region CancelableEditorButtonEventArgs

	/// <summary>
	/// Event arguments used by the <see cref="CancelableEditorButtonEventHandler"/> delegate.
	/// </summary>
	public class CancelableEditorButtonEventArgs : System.ComponentModel.CancelEventArgs
	{
		// <summary>
		// Constructor
		// </summary>
		public CancelableEditorButtonEventArgs( EditorButtonBase button, object context )
		{
			this.button  = button;
			this.context = context;
		}
		
		/// <summary>
		/// This class derives from CancelEventArgs, not EditorButtonEventArgs, so the owner/context
		/// resolution has to be repeated here. Keep both classes in step when changing either.
		/// </summary>
		public CancelableEditorButtonEventArgs( EditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
            // Internally we will have the owner and owner context set 
            // if we are raising the event during vb.net databinding where
            // buttons belong to the column - the context is the column - not the row.
            // Internally we have access to the owner/owner context and want
            // the button.Context to be resolved using those resolvable external objects.
            //
			this.button  = button;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		// <summary>
		// Spin Button
		// </summary>
		public EditorButtonBase Button { get { return this.button; } }
		
		// <summary>
		// Context associated with the cell where there spin button is raising an event.
		// </summary>
		public object Context
		{
			get
			{
				// Same lazy rule as EditorButtonEventArgs.Context: resolved on first read, cached
				// unless the owner returns null.
				if ( null == this.context && null != owner )
					this.context = owner.GetExternalContext( ownerContext );

				return this.context;
			}
		}

		#region Private Variables

		// <summary>
		// Master spin button
		// </summary>
		private EditorButtonBase button;

		// <summary>
		// Context associated with the cell where there spin button is raising an event.
		// </summary>
		private object context;

		// This will be the external object if we were
		// instantiated with an owner/ownerContext
		//
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		#endregion Private Variables

	}

	#endregion CancelableEditorButtonEventArgs

	#region BeforeEditorButtonDropDownEventArgs

	/// <summary>
	/// Cancelable arguments for the moment before a drop down opens. Location has a setter, so what
	/// the raiser reads back after the event may differ from what it passed in.
	/// </summary>
	public class BeforeEditorButtonDropDownEventArgs : CancelableEditorButtonEventArgs
	{
		public BeforeEditorButtonDropDownEventArgs( DropDownEditorButtonBase button, object context, System.Drawing.Point location ) 
			: 
			base( button, context )
		{
			// Overwrites the Point.Empty field default with the position supplied by the raiser.
			this.location = location;
		}
		
		public BeforeEditorButtonDropDownEventArgs( DropDownEditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext, System.Drawing.Point location ) 
			: 
			base( button, owner, ownerContext )
		{
			this.location = location;
		}
		
		// The location at which the drop down is about to get poped up.
		public System.Drawing.Point Location 
		{ 
			get { return this.location; } 
			set { this.location = value; }
		}

		#region Private Data Members
		// The location at which the drop down is about to get poped up.
		private System.Drawing.Point location = System.Drawing.Point.Empty;
		#endregion Private Data Members
	}

	#endregion BeforeEditorButtonDropDownEventArgs

	#region SpinButtonClickEventArgs
	/// <summary>
	/// Event arguments used when notifying delegates of SpinEditorButton click events.
	/// </summary>
	public class SpinButtonClickEventArgs : EditorButtonEventArgs
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public SpinButtonClickEventArgs( SpinEditorButton button, object context, SpinButtonItem buttonType ) : base( button, context )
		{
			// ButtonType has no setter, so the clicked item is fixed for the lifetime of these
			// arguments.
			this.buttonType = buttonType;
		}	
		
		public SpinButtonClickEventArgs( SpinEditorButton button, EmbeddableEditorOwnerBase owner, object ownerContext, SpinButtonItem buttonType ) 
			: 
			base( button, owner, ownerContext )
		{
			this.buttonType = buttonType;
		}	
		#endregion Constructors

		#region Properties

		#region ButtonType
		// <summary>
		// Indicates the button that was clicked.
		// </summary>
		public SpinButtonItem ButtonType 
		{ 
			get { return this.buttonType; }
		}
		#endregion ButtonType

		#endregion Properties

		#region Private Variables

		// <summary>
		// Indicates the spin button that was clicked.
		// </summary>
		private SpinButtonItem buttonType;

		#endregion Private Variables

	}
	#endregion SpinButtonClickEventArgs

	#region InitializeCheckStateEventArgs
	/// <summary>
	/// Event arguments used when notifying delegates of <see cref="StateEditorButtonBase"/> control events.
	/// </summary>
	public class InitializeCheckStateEventArgs : EditorButtonEventArgs
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public InitializeCheckStateEventArgs( StateEditorButton button, object context, System.Windows.Forms.CheckState defaultState ) 
			: 
			base( button, context )
		{
			// Starts as the default state. Handlers may replace it through the CheckState setter
			// before the raiser reads it back.
			this.checkState = defaultState;
		}	

		public InitializeCheckStateEventArgs( StateEditorButton button, EmbeddableEditorOwnerBase owner, object ownerContext, System.Windows.Forms.CheckState defaultState ) 
			: 
			base( button, owner, ownerContext )
		{
			this.checkState = defaultState;
		}	
		#endregion Constructors

		#region Properties

		#region CheckState
		// <summary>
		// The <see cref="System.Windows.Forms.CheckState"/> that was used to initialize the new cell editor
		// associated with a state button.
		// </summary>
		/// <remarks>
		/// <p class="body">
		/// You can change this value to initialize the cell editor with a different 
		/// <see cref="System.Windows.Forms.CheckState"/> value.
		/// </p>
		/// </remarks>
		public System.Windows.Forms.CheckState CheckState
		{
			get { return this.checkState;  }
			set { this.checkState = value; }
		}
		#endregion CheckState

		#endregion Properties

		#region Private Variables

		// <summary>
		// The state that the button will be initialized with.
		// </summary>
		private System.Windows.Forms.CheckState checkState;

		#endregion Private Variables
	}
	#endregion InitializeCheckStateEventArgs

	#region BeforeCheckStateChangedEventArgs
	/// <summary>
	/// Event arguments used with the <see cref="StateEditorButtonBase.BeforeCheckStateChanged"/> event.
	/// </summary>
	public class BeforeCheckStateChangedEventArgs : CancelableEditorButtonEventArgs
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="BeforeCheckStateChangedEventArgs"/>.
		/// </summary>
		/// <param name="button">The <see cref="StateEditorButtonBase"/> instance that initiated the event.</param>
		/// <param name="newCheckState">The proposed <see cref="System.Windows.Forms.CheckState"/> of the button.</param>
		/// <param name="context">The context of the button.</param>
		public BeforeCheckStateChangedEventArgs( StateEditorButton button, System.Windows.Forms.CheckState newCheckState, object context ) 
			: 
			base( button, context )
		{
			// NewCheckState is settable as well as cancelable, so a handler can substitute a
			// different proposed state instead of cancelling.
			this.newCheckState = newCheckState;
		}	

		public BeforeCheckStateChangedEventArgs( StateEditorButton button, System.Windows.Forms.CheckState newCheckState, EmbeddableEditorOwnerBase owner, object ownerContext ) 
			: 
			base( button, owner, ownerContext )
		{
			this.newCheckState = newCheckState;
		}	
		#endregion Constructors

		#region Properties

		/// <summary>
		/// The proposed <see cref="System.Windows.Forms.CheckState"/> of the button.
		/// </summary>
		public System.Windows.Forms.CheckState NewCheckState
		{
			get { return this.newCheckState;  }
			set { this.newCheckState = value; }
		}

		#endregion Properties

		#region Private Variables

		private System.Windows.Forms.CheckState newCheckState;

		#endregion Private Variables
	}
	#endregion BeforeCheckStateChangedEventArgs

}
