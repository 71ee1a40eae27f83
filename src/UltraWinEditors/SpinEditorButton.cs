using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel.Design.Serialization;
using System.Reflection;


namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// An EditorButton subclass that is used to spin editor tools.
	/// </summary>
	public class SpinEditorButton : EditorButtonBase
	{
		#region Private members

		// default values 
		//
		private const int	 InitialDelayDefault	= 250;
		private const int   IntervalDefault         = 100;
		private const bool	CanSpinDefault			= true;
		private const Orientation OrientationDefault	= Orientation.Vertical;
		private const SpinButtonTypes SpinButtonTypeDefault	= SpinButtonTypes.NextOrPreviousItem;

		/// <summary>
		/// Backing delegate for the <see cref="SpinButtonClick"/> event.
		/// </summary>
		private SpinButtonClickEventHandler spinButtonClickDelegate = null;

		// member variables
		//
		private int         initialDelay            = SpinEditorButton.InitialDelayDefault;
		private int         interval                = SpinEditorButton.IntervalDefault;
		private bool		canSpinNextItem			= SpinEditorButton.CanSpinDefault;
		private bool		canSpinPreviousItem		= SpinEditorButton.CanSpinDefault;
		private bool		canSpinNextPage			= SpinEditorButton.CanSpinDefault;
		private bool		canSpinPreviousPage		= SpinEditorButton.CanSpinDefault;
		private bool		canSpinFirst			= SpinEditorButton.CanSpinDefault;
		private bool		canSpinLast				= SpinEditorButton.CanSpinDefault;
		private Orientation orientation				= SpinEditorButton.OrientationDefault;
		private SpinButtonTypes  spinButtonType		= SpinEditorButton.SpinButtonTypeDefault;
		private UIElementButtonStyle buttonStyle	= UIElementButtonStyle.Default;

		#endregion Private members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SpinEditorButton"/>
		/// </summary>
		public SpinEditorButton( )
		{
		}

        /// <summary>
        /// Initializes a new <see cref="SpinEditorButton"/>
        /// </summary>
        /// <param name="key">The key for the editor button.</param>
		public SpinEditorButton( string key ) : base(key)
		{
		}
		#endregion Constructor

		#region Public methods and properties

		#region CanSpinNextItem

		/// <summary>
		/// Gets or sets whether the object can be spun down (i.e. the value can be decremented) by clicking on the down arrow button.
		/// </summary>
		/// <remarks>
		/// <p class="body">If set to False, no more increments are possible. The button will be disabled (grayed) if the value is incremented to its maximum.</p>
		/// <p class="body">The default is <b>True</b>.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinNextItem")]
		[DefaultValue(true)]
		public bool CanSpinNextItem
		{
			get
			{
				return this.canSpinNextItem;
			}
			set
			{
				// A notification is raised only when the value actually changes; setting the same
				// value again is a no-op.
				if ( this.canSpinNextItem != value )
				{
					this.canSpinNextItem = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinNextItem );
				}
			}
		}

		#endregion CanSpinNextItem

		#region CanSpinPreviousItem

		/// <summary>
		/// Gets or sets whether the object can be spun down (i.e. the value can be incremented) by clicking on the up arrow button.
		/// </summary>
		/// <remarks>
		/// <p class="body">If set to False, no more decrements are possible. The button will be disabled (grayed) if the value is decremented to its minimum.</p>
		/// <p class="body">The default is <b>True</b>.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinPreviousItem")]
		[DefaultValue(true)]
		public bool CanSpinPreviousItem
		{
			get
			{
				return this.canSpinPreviousItem;
			}
			set
			{
				if ( this.canSpinPreviousItem != value )
				{
					this.canSpinPreviousItem = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinPreviousItem );
				}
			}
		}

		#endregion CanSpinPreviousItem

		#region CanSpinNextPage

		/// <summary>
		/// Gets or sets whether you can spin down.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinNextPage")]
		[DefaultValue(true)]
		public bool CanSpinNextPage
		{
			get
			{
				return this.canSpinNextPage;
			}
			set
			{
				if ( this.canSpinNextPage != value )
				{
					this.canSpinNextPage = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinNextPage );
				}
			}
		}

		#endregion CanSpinNextPage

		#region CanSpinPreviousPage

		/// <summary>
		/// Gets or sets whether you can spin up.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinPreviousPage")]
		[DefaultValue(true)]
		public bool CanSpinPreviousPage
		{
			get
			{
				return this.canSpinPreviousPage;
			}
			set
			{
				if ( this.canSpinPreviousPage != value )
				{
					this.canSpinPreviousPage = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinPreviousPage );
				}
			}
		}

		#endregion CanSpinPreviousPage

		#region CanSpinFirst

		/// <summary>
		/// Gets or sets whether you can spin down.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinFirst")]
		[DefaultValue(true) ]		
		public bool CanSpinFirst
		{
			get
			{
				return this.canSpinFirst;
			}
			set
			{
				if ( this.canSpinFirst != value )
				{
					this.canSpinFirst = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinFirst );
				}
			}
		}

		#endregion CanSpinFirst

		#region CanSpinLast

		/// <summary>
		/// Gets or sets whether you can spin up.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpinEditorButton_P_CanSpinLast")]
		[DefaultValue(true)]
		public bool CanSpinLast
		{
			get
			{
				return this.canSpinLast;
			}
			set
			{
				if ( this.canSpinLast != value )
				{
					this.canSpinLast = value;

					this.NotifyPropChange( EditorButtonPropertyId.CanSpinLast );
				}
			}
		}

		#endregion CanSpinLast

		#region Orientation

		/// <summary>
		/// Gets or sets the orientation of the spin buttons.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_SpinEditorButton_P_Orientation")]
		[DefaultValue(Orientation.Vertical)]
		public Orientation Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				if ( this.orientation != value )
				{
					// The value is validated before it is stored, so an undefined value leaves the
					// field unchanged and raises no notification.
					if ( !Enum.IsDefined( typeof(Orientation), value) )
						throw new InvalidEnumArgumentException( "value", (int)value
							, typeof(Orientation));

					this.orientation = value;

					this.NotifyPropChange( EditorButtonPropertyId.Orientation );
				}
			}
		}

		#endregion Orientation

		#region SpinButtonType
		/// <summary>
		/// Determines what type of buttons to use.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_SpinEditorButton_P_SpinButtonType")]
		[DefaultValue(SpinButtonTypes.NextOrPreviousItem)]
		public SpinButtonTypes SpinButtonType
		{
			get
			{
				return this.spinButtonType;
			}
			set
			{
				// The value is not checked with Enum.IsDefined, which would reject values made by
				// combining flags, such as those tested in CalculatePreferredSize.
				if ( this.spinButtonType != value )
				{
					this.spinButtonType = value;
					this.NotifyPropChange( EditorButtonPropertyId.SpinButtonType );
				}
			}
		}
		#endregion //SpinButtonType

		#region UIElementType
		/// <summary>
		/// Returns the <see cref="EditorButtonBaseUIElement"/>.
		/// </summary>
		protected internal override Type UIElementType
		{
			get
			{ 
				// CreateUIElement builds and reuses elements of this type, so the two must stay in
				// step.
				return typeof(EditorButtonSpinButtonUIElement);
			}
		}
		#endregion // UIElementType

		#region ButtonStyle
		/// <summary>
		/// Gets or sets the button style.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property uses the <see cref="T:Infragistics.Win.UIElementButtonStyle"/> enumeration
		/// to specify the style of the spin buttons.  Typically you will use <see cref="F:Infragistics.Win.UIElementButtonStyle.ThreeD"/>
		/// for a 3D look, <see cref="F:Infragistics.Win.UIElementButtonStyle.Flat"/>
		/// for a flat look, and <see cref="F:Infragistics.Win.UIElementButtonStyle.Border3D"/>
		/// with flat scrollbars.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_SpinEditorButton_P_ButtonStyle")]
		[DefaultValue(UIElementButtonStyle.Default)]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				if ( this.buttonStyle != value )
				{
					// The value is validated before it is stored, so an undefined value leaves the
					// field unchanged and raises no notification.
					if ( !Enum.IsDefined( typeof(UIElementButtonStyle), value) )
						throw new InvalidEnumArgumentException( "value", (int)value
							, typeof(UIElementButtonStyle));

					this.buttonStyle = value;

					this.NotifyPropChange( EditorButtonPropertyId.ButtonStyle );
				}
			}
		}
		#endregion // ButtonStyle

		#region AccessibleRole
		/// <summary>
		/// Returns the accessible role for the <see cref="SpinEditorButton"/>.
		/// </summary>
		protected override AccessibleRole AccessibleRole
		{
			get
			{
				return AccessibleRole.SpinButton;
			}
		}
		#endregion AccessibleRole

		#region OnSpinButtonClick

		/// <summary>
		/// Method for raising the <see cref="SpinButtonClick"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void OnSpinButtonClick( SpinButtonClickEventArgs e )
		{
			// With no subscribers the event is silently skipped.
			if (this.spinButtonClickDelegate != null)
				this.spinButtonClickDelegate(this, e);
		}

		#endregion // OnSpinButtonClick

		#endregion Public methods and properties 
	
		#region Private Methods

		#region CreateUIElement
		/// <summary>
		/// Creates a new spin button ui element.
		/// </summary>
		/// <param name="previousElement">The previously created element, which is reused when it belongs to the same parent.</param>
		/// <param name="parentElement">The owning parent element.</param>
		/// <returns>A SpinButtonUIElement object.</returns>
		protected internal override UIElement CreateUIElement( UIElement previousElement, UIElement parentElement )
		{
			EditorButtonSpinButtonUIElement buttonElement = previousElement as EditorButtonSpinButtonUIElement;

			// The previous element is reused only when it belongs to the same parent. The
			// interval, the initial delay and the starting button type are passed only when a new
			// element is built, while the assignments below refresh a reused element on every
			// call.
			if ( buttonElement == null 
				|| buttonElement.Parent != parentElement 
				)
			{
				buttonElement = new EditorButtonSpinButtonUIElement( this.orientation, parentElement, this.interval, this.initialDelay, this.spinButtonType );
			}

			buttonElement.Button				= this;
			buttonElement.Enabled				= this.Enabled;
			buttonElement.Orientation			= this.orientation;
			buttonElement.SpinButtonTypes		= this.SpinButtonType;

			return buttonElement;
		}
		#endregion // CreateUIElement
		#region Clone

		/// <summary>
				/// Returns a copy of this SpinEditorButton.
				/// </summary>
				public override object Clone( ) 
				{
					SpinEditorButton clone = new SpinEditorButton();
					clone.InitializeFrom(this);
					return clone;
				}
		#endregion // Clone 
        #region InitializeFrom
		protected internal override void InitializeFrom(EditorButtonBase button)
		{
			// The base state is copied first. A source that is not a SpinEditorButton contributes
			// only that base state.
			base.InitializeFrom (button);

			SpinEditorButton spinButton = button as SpinEditorButton;

			if ( spinButton == null )
				return;

			// Fields are assigned directly, so no property-change notifications are raised while
			// copying.
			this.canSpinFirst		= spinButton.canSpinFirst;
			this.canSpinLast = spinButton.canSpinLast;
			this.canSpinNextPage		= spinButton.canSpinNextPage;
			this.canSpinPreviousPage		= spinButton.canSpinPreviousPage;
			this.canSpinPreviousItem		= spinButton.canSpinPreviousItem;
			this.canSpinNextItem		= spinButton.canSpinNextItem;
			this.spinButtonType		= spinButton.spinButtonType;
			this.orientation		= spinButton.orientation;

			this.initialDelay		= spinButton.initialDelay;
			this.interval = spinButton.interval;
			this.buttonStyle		= spinButton.buttonStyle;
		}
        #endregion // InitializeFrom
		#region CreateInstanceDescriptor
		/// <summary>
		/// Returns the instance descriptor used to serialize the button.
		/// </summary>
		/// <returns>An InstanceDescriptor for one of the public constructors.</returns>
		protected override InstanceDescriptor CreateInstanceDescriptor( System.ComponentModel.ITypeDescriptorContext context )
		{
			Type type = typeof(SpinEditorButton);

			// A button with a non-empty key is serialized through the string constructor and any
			// other button through the parameterless one. Passing false marks the descriptor as
			// incomplete, so the remaining properties are serialized separately.
			if ( this.Key != null && this.Key.Length > 0 )
				return new InstanceDescriptor( type.GetConstructor(new Type[]{typeof(string)}),new object[]{this.Key}, false  );
			
			return new InstanceDescriptor( type.GetConstructor( new Type[]{} ),new object[]{}, false  );
		}
		#endregion //CreateInstanceDescriptor
		#region CalculatePreferredSize
		/// <summary>
		/// Calculates the preferred size based on the current settings.
		/// </summary>
		/// <returns>The preferred size</returns>
		protected override Size CalculatePreferredSize( EditorButtonInfo buttonInfo )
		{
			int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;

			switch ( this.Orientation )
			{
				// Vertical buttons are stacked inside one square cell the width of a scroll bar.
				case Orientation.Vertical:
					return new Size( scrollBarWidth, scrollBarWidth );

				case Orientation.Horizontal:
					int buttonCount = 0;

					// Each flag counts only when its whole mask is present. For example,
					// FirstOrLast | NextOrPreviousItem gives 4 buttons, so the width is 4 × the
					// scroll bar width. When no flag matches the width is 0.
					if ((this.spinButtonType & SpinButtonTypes.FirstOrLast) == SpinButtonTypes.FirstOrLast)
						buttonCount += 2;

					if ((this.spinButtonType & SpinButtonTypes.NextOrPreviousItem) == SpinButtonTypes.NextOrPreviousItem)
						buttonCount += 2;

					if ((this.spinButtonType & SpinButtonTypes.NextOrPreviousPage) == SpinButtonTypes.NextOrPreviousPage)
						buttonCount += 2;

					return new Size( buttonCount * SystemInformation.VerticalScrollBarWidth, scrollBarWidth );
			}

			// Orientation values that are not handled above get the same square size as Vertical.
			return new Size( scrollBarWidth, scrollBarWidth );
		}

		#endregion //CalculatePreferredSize
		#region ResolveAppearance
		/// <summary>
		/// Returns the resolved appearance for the specified appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the <see cref="EditorButton"/> has an <see cref="Appearance"/> instance
		/// then this appearance will be merged with <paramref name="appearance"/> 
		/// and the propertyflags will be updated to reflect those properties that are now resolved.</p>
		/// </remarks>
		/// <param name="state">The state for which the appearance is to be resolved.</param>
		/// <param name="appearance">The current resolved appearance.</param>
		/// <param name="requestedPropFlags">The set of appearance properties that must be resolved.</param>
		protected internal virtual void ResolveAppearance(
			UIElementButtonState state,
			ref AppearanceData appearance,	
			ref AppearancePropFlags requestedPropFlags )
		{
			// When the button has no appearance, both the appearance data and the requested flags
			// are left untouched.
			if ( this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedPropFlags );
		}
		#endregion //ResolveAppearance
		#region CreateAccessibilityInstance
		/// <summary>
		/// Creates the <see cref="EditorButtonBase.EditorButtonBaseAccessibleObject"/> instance.
		/// </summary>
		/// <param name="parent">The parent AccessibleObject for this instance</param>
		/// <returns>An EditorButtonBaseAccessibleObject</returns>
		protected internal override AccessibleObject CreateAccessibilityInstance( EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent )
		{
			// The wrapper's AccessibleObject is returned rather than the wrapper itself.
			return new SpinEditorButtonAccessibleObject( parent, this ).AccessibleObject;
		}
		#endregion // CreateAccessibilityInstance

		#region DoDefaultAction
		/// <summary>
		/// Performs the default action for a spin item by entering edit mode and raising the <see cref="SpinButtonClick"/> event.
		/// </summary>
		/// <param name="buttonAccessibleObject">The accessible object of the spin button.</param>
		/// <param name="item">The spin item whose action is performed.</param>
		protected virtual void DoDefaultAction( AccessibleObject buttonAccessibleObject, SpinButtonItem item )
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAccessible = AccessibleObjectWrapper.FromAccessibleObject( buttonAccessibleObject ) as EditorButtonBase.EditorButtonBaseAccessibleObject;

			if ( buttonAccessible == null )
				return;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editorAccessible = buttonAccessible.InternalParent;

			if ( editorAccessible == null )
				return;

			// The click event is raised only after edit mode is successfully entered. A missing
			// accessible wrapper, a missing parent or a refused edit-mode request ends the call
			// without raising it.
			if ( !editorAccessible.EnterEditMode() )
				return;

			this.OnSpinButtonClick( new SpinButtonClickEventArgs( this, editorAccessible.Owner, editorAccessible.OwnerContext, item ) );
		}
		#endregion // DoDefaultAction

		#region SpinEditorButtonAccessibleObject
		/// <summary>
		/// A class that implements accessibility for the <see cref="SpinEditorButton"/> class.
		/// </summary>
		protected internal class SpinEditorButtonAccessibleObject : EditorButtonBase.EditorButtonBaseAccessibleObject
		{
			#region Constants

			/// <summary>
			/// The slot order is First, PreviousPage, PreviousItem, NextItem, NextPage, Last;
			/// GetButton, IndexOf and GetChild all rely on this order.
			/// </summary>
			private const int ButtonCount = 6; // First, PreviousPage, PreviousItem, NextItem, NextPage, Last

			#endregion // Constants
			#region private members

			private SpinButtonItemAccessibleObject[]	buttons = null;

			#endregion // private members
			#region Constructor

			/// <summary>
			/// Creates a new instance of the class.
			/// </summary>
			/// <param name="parent">The container's accessible object.</param>
			/// <param name="button">The <see cref="EditorButtonBase"/> for which this accessible object will represent.</param>
			public SpinEditorButtonAccessibleObject(EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent, SpinEditorButton button) : base(parent, button)
			{
			}
			#endregion Constructor
			#region GetChild
			/// <summary>
			/// Returns the child accessible object at the specified index.
			/// </summary>
			/// <param name="index">The index of the child</param>
			/// <returns>For a spin button, the 0 based index is for First (0), PreviousPage (1), PreviousItem (2), NextItem (3), NextPage(4) and Last(5).</returns>
			public override AccessibleObject GetChild( int index )
			{
				// An index of ButtonCount gets past this check, but GetButton returns null for any
				// index at or past the end of its array.
				if ( index < 0 || index > ButtonCount )
					return null;

				return this.GetButton( index );
			}
			#endregion GetChild

			#region GetChildCount
			/// <summary>
			/// Returns the child count
			/// </summary>
			/// <returns>Returns 6 on top of the base since there are 6 buttons.</returns>
			public override int GetChildCount()
			{
				// The six item buttons are counted in addition to whatever children the base
				// reports.
				return base.GetChildCount() + ButtonCount;
			}
			#endregion GetChildCount

			#region GetButton
			/// <summary>
			/// Returns the button at the specfied index.
			/// </summary>
			/// <param name="index">The 0 based index</param>
			/// <returns>For a spin button, the 0 based index is for First (0), PreviousPage (1), PreviousItem (2), NextItem (3), NextPage(4) and Last(5).</returns>
			private AccessibleObject GetButton( int index )
			{
				if ( this.buttons == null )
					this.buttons = new SpinButtonItemAccessibleObject[ ButtonCount ];

				if (index >= this.buttons.Length)
					return null;

				SpinEditorButton owner = (SpinEditorButton)this.Button;
				
				if (owner.Orientation == Orientation.Vertical)
				{
					// the order is flipped when vertical
					//
					index = ButtonCount - 1 - index;
				}

				// Each item's accessible object is built the first time its slot is asked for and
				// is then reused, so callers keep getting the same instance.
				if (this.buttons[index] == null)
				{
					SpinButtonItem spinItem;

					switch (index)
					{
						case 0: spinItem = SpinButtonItem.First; break;
						case 1: spinItem = SpinButtonItem.PreviousPage; break;
						case 2: spinItem = SpinButtonItem.PreviousItem; break;
						case 3: spinItem = SpinButtonItem.NextItem; break;
						case 4: spinItem = SpinButtonItem.NextPage; break;
						case 5: spinItem = SpinButtonItem.Last; break;
						default: spinItem = SpinButtonItem.PreviousItem; break;
					}
					
					this.buttons[ index ] = new SpinButtonItemAccessibleObject(this, spinItem);
				}

				return this.buttons[index].AccessibleObject;
			}
			#endregion GetButton

			#region GetSpinItemElement
			/// <summary>
			/// Returns the ui element for the spin item
			/// </summary>
			/// <param name="item">The item for which to return the element</param>
			/// <returns>A UIElement or null</returns>
			internal UIElement GetSpinItemElement(SpinButtonItem item)
			{
				SpinButtonUIElement spinButtonUIElement = this.UIElement as SpinButtonUIElement;

				if (spinButtonUIElement == null)
					return null;

				// The element is found by mapping each child's direction and button type back to
				// an item. This returns null when the element is not a SpinButtonUIElement or when
				// no child matches.
				foreach( UIElement uiElement in spinButtonUIElement.ChildElements)
				{
					SpinScrollButtonUIElement spinUIElement = uiElement as SpinScrollButtonUIElement;

					if (spinUIElement != null && item == GetSpinButtonItem(spinUIElement.Direction, spinUIElement.SpinButtonType))
						return uiElement;
				}

				return null;
			}
			#endregion GetSpinItemElement

			#region GetSpinButtonItem
			private static SpinButtonItem GetSpinButtonItem(ScrollButton direction, SpinButtonTypes buttonType)
			{
				switch(buttonType)
				{
					case SpinButtonTypes.FirstOrLast:
						// A Down or Left arrow maps to the lower item of each pair (First,
						// PreviousPage, PreviousItem), and any other direction maps to the upper
						// item.
						return direction == ScrollButton.Down || direction == ScrollButton.Left ?
								SpinButtonItem.First : 
								SpinButtonItem.Last;

					case SpinButtonTypes.NextOrPreviousPage:
						return direction == ScrollButton.Down || direction == ScrollButton.Left ?
								SpinButtonItem.PreviousPage: 
								SpinButtonItem.NextPage;

					// The combined Item|FirstOrLast value and any unlisted value are treated as
					// the Next/Previous item pair.
					case SpinButtonTypes.NextOrPreviousItem:
					case SpinButtonTypes.NextOrPreviousItem | SpinButtonTypes.FirstOrLast:
					default:
						return direction == ScrollButton.Down || direction == ScrollButton.Left ?
								SpinButtonItem.PreviousItem: 
								SpinButtonItem.NextItem;
				}
			}
			#endregion GetSpinButtonItem

			#region IndexOf
			private static int IndexOf(SpinButtonItem item, bool isVertical)
			{
				// This mirrors the flip in GetButton, so the index it returns is the slot that
				// GetChild uses for the item; for example Last is 5 when horizontal and 0 when
				// vertical.
				int vertIndex = (ButtonCount - 1) - IndexOf(item);

				return (isVertical) ? vertIndex : IndexOf(item);
			}

			private static int IndexOf(SpinButtonItem item)
			{
				switch (item)
				{
					case SpinButtonItem.First:			return 0;
					case SpinButtonItem.PreviousPage:	return 1;
					case SpinButtonItem.PreviousItem:	return 2;
					case SpinButtonItem.NextItem:		return 3;
					case SpinButtonItem.NextPage:		return 4;
					case SpinButtonItem.Last:			return 5;
				}

				// Items outside the six known values map to 2, the same PreviousItem slot that
				// GetButton falls back to.
				return 2;
			}
			#endregion IndexOf

			#region PerformChildNavigation

			internal AccessibleObject PerformChildNavigation( SpinButtonItemAccessibleObject child, 
																AccessibleNavigation direction ) 
			{
				switch( direction ) 
				{
					// FirstChild and LastChild are handed to the child itself, and they return
					// null when it has no children.
					case AccessibleNavigation.FirstChild:
					{
						int childCount = child.GetChildCount();

						return childCount > 0 
							? child.GetChild( 0 )
							: null;
					}

					case AccessibleNavigation.LastChild:
					{
						int childCount = child.GetChildCount();

						return childCount > 0 
							? child.GetChild( childCount )
							: null;
					}
				}

				// After this mapping, "forward" stands for Down or Up, "backward" for Right or
				// Left, and stopAtEndsBehavior means a step toward the lower index. Next and
				// Previous set neither flag, so the orientation filter below never blocks them.
				bool	forward			= false,
						backward		= false,
						stopAtEndsBehavior = false;

				// map the navigation direction into a common set of values
				//
				switch( direction )
				{
					case AccessibleNavigation.Down :
					case AccessibleNavigation.Right :
					{
						forward				= direction == AccessibleNavigation.Down;
						backward			= !forward;
						stopAtEndsBehavior	= false;
						break;
					}

					case AccessibleNavigation.Up :
					case AccessibleNavigation.Left :
					{
						forward				= direction == AccessibleNavigation.Up;
						backward			= !forward;
						stopAtEndsBehavior	= true;
						break;
					}

					case AccessibleNavigation.Next :
					case AccessibleNavigation.Previous :
					{
						forward				= false;
						backward			= false;
						stopAtEndsBehavior	= direction == AccessibleNavigation.Previous;
						break;
					}
				}

				SpinEditorButton spinButton = this.Button as SpinEditorButton;
				
				if ( spinButton == null )
					return null;

				bool isVertical = spinButton.Orientation == Orientation.Vertical;

				// Vertical buttons reject Right and Left, and horizontal buttons reject Down and
				// Up.
				if ( isVertical )
				{
					// vertical buttons don't navigate left or right
					//
					if ( backward )
						return null;
				}
				else
				{
					// horizontal buttons don't navigate up or down
					//
					if ( forward )
						return null;
				}

				// The index and the GetChild call below both use the orientation-adjusted slot
				// order. For example, horizontal NextItem is slot 3, so Left returns GetChild(2),
				// PreviousItem. cc counts the base children as well as the six buttons.
				int	index			= IndexOf( child.Id, isVertical ),
					cc				= this.GetChildCount();

				// Moving toward the lower index stops at slot 0, and moving the other way stops at
				// cc - 1. At either end the method returns null instead of wrapping.
				if ( index < 0 || 
					( stopAtEndsBehavior && index == 0 ) || 
					( !stopAtEndsBehavior && ( index == (cc - 1) ) )
					)
					return null;
				
				return this.GetChild( stopAtEndsBehavior ? index - 1 : index + 1 );
			}
			#endregion PerformChildNavigation
		}
		#endregion // SpinEditorButtonAccessibleObject

		#region SpinButtonItemAccessibleObject

		internal class SpinButtonItemAccessibleObject : AccessibleObjectWrapper
		{
			#region Private Members

			private SpinEditorButtonAccessibleObject	parent;
			private SpinButtonItem						item;

			#endregion // Private Members

			#region Constructor
			internal SpinButtonItemAccessibleObject(SpinEditorButtonAccessibleObject parent, SpinButtonItem item)
			{
				this.parent = parent;
				this.item = item;
			}

			#endregion Constructor

			#region GetMarshallingControl

			protected override Control GetMarshallingControl()
			{
				// Marshalling goes through the parent button's control, because an item has no
				// control of its own.
				return this.parent.MarshallingControl;
			}

			#endregion // GetMarshallingControl

			#region Role
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PushButton;
				}
			}
			#endregion Role
			
			#region Parent

			public override AccessibleObject Parent
			{
				get
				{
					return this.parent.AccessibleObject;
				}
			}
			#endregion Parent

			#region Bounds

			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.parent.GetSpinItemElement(this.item);
					if ( element != null )
					{
						Control ctrl = element.Control;
						
						// Bounds are in screen coordinates. They are Empty when the element is
						// missing or its control is disposed or being disposed.
						if (ctrl != null && !ctrl.IsDisposed && !ctrl.Disposing )
							return ctrl.RectangleToScreen(element.Rect);
					}

					return Rectangle.Empty;
				}
			}

			#endregion Bounds

			#region State

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					SpinEditorButton spinButton = this.parent.Button as SpinEditorButton;

					// Without a SpinEditorButton owner, only Unavailable is reported.
					if (spinButton == null)
						return state | AccessibleStates.Unavailable;

					if (!spinButton.Visible)
						state |= AccessibleStates.Invisible;
					else
					{
						bool visible = true;

						switch (this.item)
						{
							case SpinButtonItem.First:
							case SpinButtonItem.Last:
								// Visibility here is true when any bit of the pair's flag is set.
								// The size calculation, by contrast, requires the whole mask.
								visible = (spinButton.SpinButtonType & SpinButtonTypes.FirstOrLast) != 0;
								break;

							case SpinButtonItem.PreviousItem:
							case SpinButtonItem.NextItem:
								visible = (spinButton.SpinButtonType & SpinButtonTypes.NextOrPreviousItem) != 0;
								break;
							
							case SpinButtonItem.PreviousPage:
							case SpinButtonItem.NextPage:
								visible = (spinButton.SpinButtonType & SpinButtonTypes.NextOrPreviousPage) != 0;
								break;
						}

						if (!visible)
							state |= AccessibleStates.Invisible;
						else
						{
							UIElement uiElement = this.parent.GetSpinItemElement(this.item);

							// An item with no element or an empty rectangle is reported as
							// invisible even when its flag is set.
							if (uiElement == null || uiElement.Rect.IsEmpty)
							{
								state |= AccessibleStates.Invisible;
							}
							else if (uiElement is ButtonUIElementBase)
							{
								ButtonUIElementBase buttonUIElement = uiElement as ButtonUIElementBase;

								if (buttonUIElement.IsMouseDownAndOver)
									state |= AccessibleStates.Pressed;
								else if (buttonUIElement.IsMouseOver)
									state |= AccessibleStates.HotTracked;
							}
						}
					}

					// The order matters here: a disabled button, or an item whose CanSpin property
					// is false, returns Unavailable at once, and the parent's ReadOnly and
					// Unavailable bits are merged only for enabled items.
					if (!spinButton.Enabled)
						return state |= AccessibleStates.Unavailable;

					bool enabled = false;
						
					switch (this.item)
					{
						case SpinButtonItem.First:
							enabled = spinButton.CanSpinFirst;
							break;
						case SpinButtonItem.Last:
							enabled = spinButton.CanSpinLast;
							break;
						case SpinButtonItem.NextItem:
							enabled = spinButton.CanSpinNextItem;
							break;
						case SpinButtonItem.PreviousItem:
							enabled = spinButton.CanSpinPreviousItem;
							break;
						case SpinButtonItem.NextPage:
							enabled = spinButton.CanSpinNextPage;
							break;
						case SpinButtonItem.PreviousPage:
							enabled = spinButton.CanSpinPreviousPage;
							break;
					}

					if (!enabled)
						return state |= AccessibleStates.Unavailable;

					AccessibleStates parentState = this.parent.State;

					if ((parentState & AccessibleStates.ReadOnly) != 0)
						state |= AccessibleStates.ReadOnly;

					if ((parentState & AccessibleStates.Unavailable) != 0)
						state |= AccessibleStates.Unavailable;

					return state;
				}
			}
			#endregion State

			#region Name
			public override string Name
			{
				get
				{
					string name = base.Name;

					// An explicitly set name takes precedence; only when none is set is a
					// localized name derived from the item.
					if (name == null)
					{
						switch (this.item)
						{
							case SpinButtonItem.First:
								return SR.GetString( "AccessibleActionSpinFirst" );
							case SpinButtonItem.Last:
								return SR.GetString( "AccessibleActionSpinLast" );
							case SpinButtonItem.NextItem:
								return SR.GetString( "AccessibleActionSpinNextItem" );
							case SpinButtonItem.NextPage:
								return SR.GetString( "AccessibleActionSpinNextPage" );
							case SpinButtonItem.PreviousItem:
								return SR.GetString( "AccessibleActionSpinPreviousItem" );
							case SpinButtonItem.PreviousPage:
								return SR.GetString( "AccessibleActionSpinPreviousPage" );
						}
					}

					return name;
				}

				set
				{
					base.Name = value;
				}
			}
			#endregion Name

			#region DefaultAction
			public override string DefaultAction
			{
				get
				{
					switch (this.item)
					{
						case SpinButtonItem.First:
							return SR.GetString( "AccessibleActionSpinFirst" );
						case SpinButtonItem.Last:
							return SR.GetString( "AccessibleActionSpinLast" );
						case SpinButtonItem.NextItem:
							return SR.GetString( "AccessibleActionSpinNextItem" );
						case SpinButtonItem.NextPage:
							return SR.GetString( "AccessibleActionSpinNextPage" );
						case SpinButtonItem.PreviousItem:
							return SR.GetString( "AccessibleActionSpinPreviousItem" );
						case SpinButtonItem.PreviousPage:
							return SR.GetString( "AccessibleActionSpinPreviousPage" );
					}

					// Items outside the six known values have no default action text.
					return string.Empty;
				}
			}
			#endregion DefaultAction

			#region DoDefaultAction
			public override void DoDefaultAction()
			{
				SpinEditorButton spinButton = this.parent.Button as SpinEditorButton;

				if ( spinButton == null )
					return;

				// The accessible object passed in is the parent button's, not this item's, because
				// DoDefaultAction resolves the editor through it.
				spinButton.DoDefaultAction( this.parent.AccessibleObject, this.item );		
			}
			#endregion DoDefaultAction

			#region Navigate

			public override AccessibleObject Navigate( AccessibleNavigation direction )
			{
				return this.parent.PerformChildNavigation( this, direction );
			}

			#endregion Navigate

			#region CanPerformDefaultAction
			
			protected override bool CanPerformDefaultAction
			{
				get
				{
					// A disabled owning button blocks the default action whatever the base class
					// would allow.
					if ( !this.parent.Button.Enabled )
						return false;

					return base.CanPerformDefaultAction;
				}
			}

			#endregion CanPerformDefaultAction

			#region Id

			internal SpinButtonItem Id
			{
				get { return this.item; }
			}

			#endregion Id
		}
		#endregion // SpinButtonItemAccessibleObject
		#endregion Private Methods

		#region Events

		#region SpinButtonClick

		/// <summary>
		/// Event that is fired when the spin editor button is clicked.
		/// </summary>
		public event SpinButtonClickEventHandler SpinButtonClick
		{
			add 
			{
				// The first handler is stored directly, and later handlers are combined with it
				// into a multicast delegate.
				if ( this.spinButtonClickDelegate == null )
					this.spinButtonClickDelegate = value;
				else
					this.spinButtonClickDelegate += value;
			}


			remove
			{
				// Removing a handler before any has been added is ignored.
				if (this.spinButtonClickDelegate != null)
					this.spinButtonClickDelegate -= value;    
            }
		}
		#endregion SpinButtonClick

		#endregion Events
    }
}
