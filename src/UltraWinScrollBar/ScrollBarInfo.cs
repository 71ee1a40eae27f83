using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using Infragistics.Shared;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollBarInfo class

	/// <summary>
	/// Encapsulates a scroll bar control's scroll state.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>ScrollBarInfo</b> class is a collection of properties and events that can be added to any class (e.g. a model view) that may want to control a scroll bar. The view is responsible for displaying the scrollbar based on these values. When the <b>ScrollBarInfo</b> causes the ScrollBarInfo.Scroll
	/// or ScrollBarInfo.ValueChanged events to occur, the view then has the option to update the actual
	/// value of the scroll bar (based on what position the thumb of a scrollbar is dragged to, if the user clicks the plus or minus button of a scrollbar, etc). Those value
	/// changes are then fed back into an instance of this object.</p>
	/// <p class="body">Keyboard support for the scrollbar is performed through the SmallIncrement
	/// and LargeIncrement methods., which can be called by a view to make the scrollbar
	/// behave as if the user had pressed the plus or minus buttons of the scroll bar.</p>
	/// </remarks>
	[Serializable]
	public partial class ScrollBarInfo : SubObjectBase
	{
		internal const Orientation orientationDefault = Orientation.Horizontal;
		private const int minimumDefault = 0;
		private const int maximumDefault = 100;
		private const int scrollValueDefault = 0;
		private const int smallChangeDefault = 1;
		private const int largeChangeDefault = 10;

		/// <summary>
		/// Represents the minimum size a scrollbar "thumb" may be.
		/// </summary>
		public const int MinimumThumbSize = 8;
		private const RightToLeft rightToLeftDefault = RightToLeft.No;
		private const bool showFocusDefault = false;
		private const bool autoDisableDefault = false;
		private const int AutoRepeatDelayDefault = 50;
		private const bool PriorityScrollingDefault = false;

		private EventHandler enableChangedHandler;
		private SubObjectDisposedEventHandler subObjectDisposedHandler;
		private EventHandler rightToLeftChangedHandler;

		private Orientation orientation;
		private int minimum;
		private int maximum;
		private int scrollValue;
		/// <summary>
		/// The value the thumb is drawn at while dragging. GetScrollThumbRect uses it instead of
		/// Value while IsThumbInDrag is true.
		/// </summary>
		private int thumbDragScrollValue;
		private int smallChange;
		private int largeChange;
		private Size scrollThumbSize;
		/// <summary>
		/// The cached scrollThumbSize is recalculated only when scrollThumbSizeVersion differs from
		/// lastScrollThumbSizeVersion. Every change that affects thumb length must therefore bump
		/// the version.
		/// </summary>
		private int scrollThumbSizeVersion;
		private int lastScrollThumbSizeVersion;
			// We need to listen for User Preference Changed notifications to update
			// the scroll thumb rect.
			//
		private UserPreferenceChangedEventHandler userPreferenceChangedHandler;

		// Added this data member to keep track of the starting thumb
		// drag offset value (to fix the jiggling problem when there is
		// a dead zone).

		private int valueAtStartDrag;
		/// <summary>
		/// The mouse offset inside the thumb along the scroll axis at drag start. ThumbDragMove
		/// subtracts it so the grab point stays under the mouse. EndScroll resets it to 0.
		/// </summary>
		private int offsetAtStartDrag;


		/// <summary>
		/// Created on the first read of ScrollBarLook, and created again there if it has been
		/// disposed.
		/// </summary>
		private ScrollBarLook scrollBarLook;
		// The old model C++ treeview is using ScrollBarInfoType object instead of
		// ScrollBarInfo object. So we loose supporting right-to-left directionality
		// for the scroll bars because of that. So we need to store Control.RightToLeft
		// in the ScrollBarInfo class in Activate call just like we did for OffsetWhenOverBorders
		// before.
		//
		private RightToLeft rightToLeft;
		private UIElementButtonStyle buttonStyle;
		private Control owningControl;
		private bool draggingThumb;
		private bool showsFocus;
		private AppearancesCollection appearances;
		private Size scrollButtonSize;
		private bool visible;
		private bool enabled;
		private bool autoDisable;
		private bool scrollCancelled;
		private bool preventScrollNotifications;
		private bool scrollInProgress;
		private int autoRepeatDelay;
		private bool priorityScrolling;
		private bool forceMouseOverBorders;

		private UserPrefChangedEventSink userPreferenceEventSink;

		/// <summary>
		/// Held weakly so this info does not keep the element alive. ScrollBarElement returns null
		/// once the element has been collected.
		/// </summary>
		private WeakReference scrollBarElement;

		/// <summary>
		/// The rectangle last computed by GetScrollThumbRect, exposed as ThumbRect.
		/// </summary>
		private Rectangle lastThumbRect;

		// Accessibility related stuff.
		// 
		private string accessibleDescription;
		private string accessibleName;

		/// <summary>
		/// Returns the control that owns the used ScrollBarInfo object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The owning control the <b>ScrollBarInfo</b> or null if the <b>ScrollBarInfo</b> has not been activated.</p>
		/// </remarks>
		/// <seealso cref="OwningControl"/>
		public Control OwningControl { get { return owningControl; } }

		/// <summary>
		/// Indicates if the scroll bar is oriented horizontally or vertically.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can specify generic settings for all instances of the <b>ScrollBarInfo</b> object, either on the form level or through the DefaultScrollBarInfo object. </p>
		/// </remarks>
		/// <seealso cref="Orientation"/>
		/// <seealso cref="DefaultScrollBarInfo"/>

		[LocalizedDescription("LD_ScrollBarInfo_P_Orientation")]
		[LocalizedCategory("LC_Appearance")]
		public Orientation Orientation
		{
			get 
			{ 
				return orientation; 
			}
			set 
			{
				if (value == orientation)
					return;

				if (!Enum.IsDefined(typeof(Orientation),value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(Orientation));

				orientation = value;

				// We now need to update the scroll thumb size.
				//
				ScrollThumbVersionChanged( );

				NotifyPropChange( ScrollBarPropertyIds.Orientation );
			}
		}

		/// <summary>
		/// Indicates whether serialization code should serialize the Orientation property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeOrientation()
		{
			return Orientation.Horizontal != this.orientation;
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetOrientation()
		{
			this.Orientation = Orientation.Horizontal;
		}

		/// <summary>
		/// Minimum value that the scroll bar's value can be.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used to establish the minimum position of the scroll thumb.</p>
		/// </remarks>
		/// <seealso cref="Minimum"/>
		/// <seealso cref="Maximum"/>

		[LocalizedDescription("LD_ScrollBarInfo_P_Minimum")]
		[LocalizedCategory("LC_Behavior")]
		[RefreshProperties(RefreshProperties.All)]
		public int Minimum
		{
			get 
			{ 
				return minimum; 
			}
			set 
			{ 
				// Setting the same value does nothing. Raising Minimum above Maximum first raises
				// Maximum to match, and Value is then pulled up through the property so
				// ValueChanged fires. For example, a range of 0..100 with Minimum set to 150
				// becomes 150..150 with Value 150.
				if (minimum == value)
					return;

				// If the new minmum is larger than the max then
				// set the max to the new min
				if (value > maximum)
					this.Maximum = value;

				minimum = value; 

				// The assignment goes through Value, which requires the value to lie in
				// Minimum..Maximum. The field is stored first so that the new minimum passes that
				// check.
				if (Value < minimum) 
					Value = minimum;

				// We now need to update the scroll thumb size.
				//
				ScrollThumbVersionChanged( );

				NotifyPropChange( ScrollBarPropertyIds.Minimum );
			}
		}
	
		/// <summary>
		/// Indicates whether serialization code should serialize the Minimum property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMinimum()
		{
			return this.Minimum != minimumDefault;
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinimum()
		{
			// Resets to 0 unless Maximum is below 0. In that case Minimum becomes Maximum, so the
			// reset never moves Maximum.
			this.Minimum = Math.Min( minimumDefault, Maximum );
		}

		/// <summary>
		/// Maximum value that the scroll bar's value can be.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used to establish the maximum position of the scroll thumb.</p>
		/// </remarks>
		/// <seealso cref="Minimum"/>
		/// <seealso cref="Maximum"/>

		[RefreshProperties(RefreshProperties.All)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ScrollBarInfo_P_Maximum")]
		public int Maximum 
		{
			get { return maximum; }
			set 
			{
				if (maximum == value)
					return;

				// Lowering Maximum below Minimum first lowers Minimum to match. Value is then
				// pulled down through the property, which fires ValueChanged.
				if (value < minimum)
					this.Minimum = value;

				maximum = value;

				if (Value > maximum) 
					Value = maximum;
			
				// We now need to update the scroll thumb size.
				//
				ScrollThumbVersionChanged( );

				NotifyPropChange( ScrollBarPropertyIds.Maximum );
			}
		}
	
		/// <summary>
		/// Indicates whether serialization code should serialize the Maximum property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMaximum()
		{
			return this.Maximum != maximumDefault;
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaximum()
		{
			// If Minimum is above 100, the setter lowers Minimum to 100 as well.
			this.Maximum = maximumDefault;
		}

		/// <summary>
		/// Current value of the scroll bar.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is the value of the scroll bar and directly dictates where the thumb is positioned.</p>
		/// </remarks>
		/// <seealso cref="Value"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ScrollBarInfo_P_Value")]
		[Bindable(true)]
		public int Value
		{
			get 
			{ 
				return scrollValue; 
			}
			set 
			{
				// An unchanged value raises nothing. A new value must lie within Minimum..Maximum,
				// not merely up to MaximumDragValue. Listeners get the property change
				// notification before ValueChanged.
				if ( scrollValue == value )
					return;

				// Added check for maximum and minimum.
				//
				if ( value > this.Maximum || value < this.Minimum )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_106" ), SR.GetString("LE_ArgumentOutOfRangeException_107" ) );
								
				scrollValue = value;

				NotifyPropChange( ScrollBarPropertyIds.Value );

				// We have to fire a change event if the value changes (if the value gets changed externally.)
				//
				this.OnValueChanged( EventArgs.Empty );
			}
		}
		
		/// <summary>
		/// Indicates whether serialization code should serialize the Value property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeValue()
		{
			return this.scrollValue != scrollValueDefault;
		}
	
		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValue()
		{
			// Resets to Minimum rather than scrollValueDefault, since 0 may lie outside the
			// current range.
			this.Value = this.Minimum;
		}

		/// <summary>
		/// The amount by which to increment or decrement the value when the Scroll.ScrollTrackUIElement.ScrollArrowUIElement is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property dicates the amount by which to increment or decrement the value when the user clicks the up or down (left or right) buttons. Because the SmallChange is limited to the LargeChange, the value returned from SmallChange when it is getting read from a scroll bar will not necessarily be the same as was written to.</p>
		/// </remarks>
		/// <seealso cref="SmallChange"/>

		[LocalizedDescription("LD_ScrollBarInfo_P_SmallChange")]
		[LocalizedCategory("LC_Behavior")]
		public int SmallChange
		{
			// The stored value is kept as set, but reads are capped at LargeChange. For example,
			// SmallChange 15 with LargeChange 10 reads 10. The setter's equality check compares
			// against the stored value, not the capped one.
			get { return Math.Min(smallChange, this.LargeChange); }
			set 
			{
				if (smallChange == value)
					return;

				if (value < 0)
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_110" ), SR.GetString("LE_ArgumentOutOfRangeException_111" ) );

				smallChange = value;

				NotifyPropChange( ScrollBarPropertyIds.SmallChange );
			}
		}
		
		/// <summary>
		/// Indicates whether serialization code should serialize the SmallChange property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSmallChange()
		{
			// Compares the capped value read through SmallChange, not the stored field.
			return this.SmallChange != smallChangeDefault;
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSmallChange()
		{
			this.SmallChange = smallChangeDefault;
		}

		/// <summary>
		/// The amount to increment or decrement by when the Scroll.ScrollTrackUIElement.ScrollTrackSubAreaUIElement is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value dictated by this property will be used to increment or decrement the value of the scrollbar when the scrolltrack area is clicked.</p>
		/// <p class="body">The LargeChange property is limited to the range (Maximum - Minimum + 1), so after it has been set,
		/// the getter for this property will return the smaller of the value that it was set to and the range.</p>
		/// <p class="body">The LargeChange number basically determines the thumb size.</p>
		/// </remarks>
		/// <seealso cref="LargeChange"/>

		[LocalizedDescription("LD_ScrollBarInfo_P_LargeChange")]
		[LocalizedCategory("LC_Behavior")]
		[RefreshProperties(RefreshProperties.All)]
		public int LargeChange
		{
			// Set a maximum so we don't go over the specified range.
			get { return Math.Min(largeChange, this.Maximum - this.Minimum + 1); }
			set 
			{
				// The raw value is stored, and reads are capped at the range: Minimum 0 and
				// Maximum 4 with LargeChange 10 read 5. Changing it bumps the thumb version
				// because thumb length depends on it.
				if (largeChange == value)
					return;

				if (value < 0)
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112" ), SR.GetString("LE_ArgumentOutOfRangeException_111" ) );

				largeChange = value;

				// We now need to update the scroll thumb size.
				//
				ScrollThumbVersionChanged( );

				NotifyPropChange( ScrollBarPropertyIds.LargeChange );
			}
		}
	
		/// <summary>
		/// Indicates whether serialization code should serialize the LargeChange property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLargeChange()
		{
			return this.LargeChange != largeChangeDefault;
		}
	
		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLargeChange()
		{
			this.LargeChange = largeChangeDefault;
		}

		/// <summary>
		/// One cached delegate instance is used for every subscribe and unsubscribe on the look.
		/// </summary>
		private SubObjectDisposedEventHandler SubObjectDisposedHandler
		{
			get 
			{
				if ( this.subObjectDisposedHandler == null )
					this.subObjectDisposedHandler = new SubObjectDisposedEventHandler(OnSubObjectDisposed);
				return this.subObjectDisposedHandler;
			}
		}

		/// <summary>
		/// An ScrollBarLook object that defines the visual appearance of the scroll bar.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can specify generic settings for all ScrollBarInfo instances, either on the form level or through the DefaultScrollBarInfo object. </p>
		/// </remarks>
		/// <seealso cref="AppStyling"/>
		/// <seealso cref="DefaultScrollBarInfo"/>
		public ScrollBarLook ScrollBarLook
		{
			get { 
				// A disposed look is unhooked and replaced, so this getter never returns null or a
				// disposed look.
				if ( this.scrollBarLook == null || this.scrollBarLook.Disposed )
				{
					if ( this.scrollBarLook != null )
					{
						this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
						this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
					}
					this.scrollBarLook = new ScrollBarLook( this.appearances );
					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed   += this.SubObjectDisposedHandler;
				}
				return this.scrollBarLook;
			}
			set 
			{
				// Null may be assigned. The next read of ScrollBarLook then creates a fresh look.
				if ( value == this.scrollBarLook )
					return;

				if ( this.scrollBarLook != null )
				{
					this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
				}

				this.scrollBarLook = value;

				if ( this.scrollBarLook != null )
				{
					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed   += this.SubObjectDisposedHandler;

                    // A look assigned from outside is given this info's appearances collection
                    // when there is one.
                    if (this.appearances != null)
                        this.scrollBarLook.InitializeAppearances(this.appearances);
				}

				NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook );
			}
		}

		/// <summary>
		/// Indicates whether serialization code should serialize the ScrollBarLook property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeScrollBarLook()
		{
			// Checks the field rather than the property, so asking whether to serialize does not
			// create a look.
			return this.scrollBarLook != null && this.scrollBarLook.ShouldSerialize();
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		public void ResetScrollBarLook()
		{
			// Only an existing look is reset. None is created here.
			if ( this.scrollBarLook != null )
				this.scrollBarLook.Reset();
		}

		private RightToLeft RightToLeft
		{
			get { return rightToLeft; }
		}

		/// <summary>
		///  Specifies the appearance of the scroll bar's arrow buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property specifies how the control's buttons are drawn.</p>
		/// </remarks>
		/// <seealso cref="ButtonStyle"/>

		[LocalizedDescription("LD_ScrollBarInfo_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ButtonStyle
		{
			get 
			{ 
				return buttonStyle; 
			}
			set 
			{ 
				if (buttonStyle == value)
					return;

				// Validate value
				//
				if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

				buttonStyle = value;

				NotifyPropChange( ScrollBarPropertyIds.ButtonStyle ); 
			}
		}

		/// <summary>
		/// Indicates whether serialization code should serialize the <b>ButtonStyle</b> property. (Design-time use only.)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonStyle()
		{
			return buttonStyle != UIElementButtonStyle.Default;
		}

		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonStyle()
		{
			this.ButtonStyle = UIElementButtonStyle.Default;
		}
		
		/// <summary>
		/// Resolved <b>ButtonStyle</b> property.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ButtonStyleResolved</b> evaluates to Button3D when <b>ButtonStyle</b> is Default. Use this propety in this control to get button style.</p>
		/// </remarks>

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public UIElementButtonStyle ButtonStyleResolved 
		{ 
			get 
			{ 
				if ( UIElementButtonStyle.Default == this.ButtonStyle )
					return UIElementButtonStyle.Button3D;
				else
					return this.ButtonStyle;
			} 
		}

		private EventHandler RightToLeftChangedHandler
		{
			get
			{
				if ( this.rightToLeftChangedHandler == null )
					this.rightToLeftChangedHandler = new EventHandler(OnRightToLeftChanged);
				return this.rightToLeftChangedHandler;
			}
		}
		
		private EventHandler EnableChangedHandler
		{
			get
			{
				if ( this.enableChangedHandler == null )
					this.enableChangedHandler = new EventHandler(OnEnabledChanged);
				return this.enableChangedHandler;
			}
		}
		
		// Added routine to return whether the user is dragging the scroll thumb.
		//
		/// <summary>
		/// Read-only. Returns a boolean value indicating if the user is dragging the scroll thumb.
		/// </summary>
		public bool IsThumbInDrag
		{
			get
			{
				return this.draggingThumb;
			}
		}

		/// <summary>
		/// Indicates whether the scrollbar should show the blue focus rectangle. Scrollbars should show the focus rectangle only if it is a part of a larger control like a treeview (in fact that is the only supported way at the moment of using this rectangle).
		/// </summary>
		/// <remarks>
		/// <p class="body">The thumb will be outlined with a dark blue rectangle when true.</p>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool ShowsFocus
		{
			get { return showsFocus; }
			set 
			{
				if (showsFocus == value)
					return;

				showsFocus = value;

				NotifyPropChange( ScrollBarPropertyIds.ShowsFocus );
			}
		}

		/// <summary>
		/// Returns or sets whether the scrollbar is visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">When this value is true, the scrollbar is visible. If it is false, the scrollbar will not be visible.</p>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool Visible
		{
			get { return this.visible; }
			set 
			{
				if ( this.visible == value )
					return;

				this.visible = value;

				NotifyPropChange( ScrollBarPropertyIds.Visible );
			}
		}

		/// <summary>
		///  Upper limit of the thumb drag range: the maximum value this scrollbar's thumb can be moved to by dragging
		///  (if no other method such as a keyboard or mouse wheel is used to change the scroll position).
		/// </summary>
		/// <remarks>
		/// <p class="body">MaximumDragValue is the upper limit of the thumb drag range: the maximum value this scrollbar's thumb can be moved to by dragging. MaximumDragValue is lower than Maximum by one less than LargeChange, except if the minimum and maximum are equal or if LargeChange is 0, in which case MaximumDragValue equals Minimum and Maximum respectively.</p>
		/// <p class="body">This method will return a value for a ScrollBarInfo set to a Maximum from 0 to 100, and a LargeChange from 0 to 40. ;Others will also work.</p>
		/// <p class="jscript-indent">For example, if a scrollbar with a Maximum of 100 has a LargeChange of 40, it returns 61, so the thumb does not move all the way to the edge of the scrollTrack (it leaves room for the 40 units of LargeChange). Finally, if LargeChange is 0, the thumb is drawn all the way to the edge of the scrollTrack. So, for a scrollbar with a Minimum of 0 and a Maximum of 100, if LargeChange is 0, MaximumDragValue is also 100. If LargeChange is 40, MaximumDragValue is 61. If LargeChange is 99, MaximumDragValue is 2. If LargeChange is 100, MaximumDragValue is 1. See GetMaximumDragValue for a formula you can use.</p>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public int MaximumDragValue
		{
			// The max drag value will in most cases be less the value of the SimpleValue.Maximum
			// since we want to keep the thumb from running off the end of the scrolltrack.
			//
			// The true max drag value should be maximum - (largeChange - 1)
			//
			get 
			{ 
				// LargeChange is already capped at the range here, so the result never drops below
				// Minimum. A LargeChange of 0 gives Maximum + 1, which the Min brings back to
				// Maximum.
				int maxValue = this.Maximum - this.LargeChange + 1;

				return Math.Max( this.Minimum, Math.Min( maxValue, this.Maximum ) );
			}
		}

		/// <summary>
		/// Returns or sets whether this scrollbar is enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the Enabled property is false, the scrollbar is disabled.</p>
		/// </remarks>
		public bool Enabled
		{
			get 
			{ 
				return enabled; 
			}
			set
			{
				if (enabled == value)
					return;

				enabled = value;
				NotifyPropChange( ScrollBarPropertyIds.Enabled );
			}
		}

		/// <summary>
		/// Read-only. This property is used to determine whether or not the scrollbar is enabled (enabled == true), or should be drawn as disabled (enabled == false).
		/// </summary>
		/// <remarks>
		/// <p class="body">The Enabled property and the AutoDisable property are resolved to this single property. When AutoDisable is true, it will be true only if the LargeChange is less than the range (Maximum - Minimum + 1). </p>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool EnabledResolved
		{
			get
			{
				if ( !this.enabled )
					return false;

				// The owning control is just used to get the RTL. we do not
				// need to look at its enabled state.
				//
				if ( false == this.autoDisable )
					return true;
				
				// LargeChange reads at most the range, so this is false whenever the stored
				// largeChange is at least the range. For example, Minimum 0, Maximum 9 and
				// LargeChange 10 disable the bar.
				return ( this.Maximum - this.Minimum + 1 > this.LargeChange );
			}
		}

		/// <summary>
		/// Returns or sets whether the scrollbar will disable itself when its LargeChange spans its entire range.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ScrollBarInfo_P_AutoDisable")]
		public bool AutoDisable
		{
			get
			{
				return autoDisable; 
			}
			set
			{
				if (autoDisable == value)
					return;

				autoDisable = value;	
				NotifyPropChange( ScrollBarPropertyIds.AutoDisable );
			}
		}
		
		/// <summary>
		/// Resets this property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoDisable()
		{
			this.AutoDisable = ScrollBarInfo.autoDisableDefault;
		}

		/// <summary>
		/// Indicates if the scroll is in the process of being cancelled.
		/// </summary>
		[Browsable(false)]
		public bool IsScrollCancelled
		{
			get
			{
				return this.scrollCancelled;
			}
		}

		/// <summary>
		/// Returns the state of the scroll bar. A 'true' value indicates that the scroll bar has been pressed (clicked) and not relesed. The value is false if the mouse button is released or if the mouse leaves the scroll bar area (as long as the mouse button was not pressed inside the scroll bar). Actual scrolling can occure only while the scroll bar is in this 'pressed' state.
		/// </summary>

		[Browsable( false )]
		public bool IsScrollInProgress
		{
			get
			{
				return this.scrollInProgress;
			}
		}

		/// <summary>
		/// AutoRepeatDelay
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ScrollBarInfo_P_AutoRepeatDelay")]
		[DefaultValue( AutoRepeatDelayDefault )]
		public int AutoRepeatDelay
		{
			get
			{
				return autoRepeatDelay;
			}
			set
			{
				if ( value == autoRepeatDelay )
					return; 

				// Negative delays throw NotSupportedException. Zero is accepted.
				if ( value < 0 )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_113") );

				this.autoRepeatDelay = value;
				NotifyPropChange( ScrollBarPropertyIds.AutoRepeatDelay );
			}
		}

		/// <summary>
		/// Returns or sets whether priority scrolling is used.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ScrollBarInfo_P_PriorityScrolling")]
		[DefaultValue( PriorityScrollingDefault )]
		public bool PriorityScrolling
		{
			get
			{
				return this.priorityScrolling;
			}
			set
			{
				if ( value == this.priorityScrolling )
					return; 

				this.priorityScrolling = value;
				NotifyPropChange( ScrollBarPropertyIds.PriorityScrolling );
			}

		}

		internal bool ForceMouseOverBorders
			{
				get { return forceMouseOverBorders; }
				set { forceMouseOverBorders = value; }
			}

		internal UIElement ScrollBarElement
		{
			get
			{
				// Null when no element was set, when null was set, or once the element has been
				// collected.
				if ( null == scrollBarElement || !scrollBarElement.IsAlive )
					return null;

				return scrollBarElement.Target as UIElement;
			}
			set
			{
				scrollBarElement = new WeakReference( value );
			}
		}

		internal Rectangle ThumbRect
		{
			get
			{
				return this.lastThumbRect;
			}
		}

		/// <summary>
		/// Gets or sets the accessible name of the scrollbar.
		/// </summary>
		[ DefaultValue( null ) ]
		public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}
			set
			{
				this.accessibleName = value;
			}
		}


		/// <summary>
		/// Gets or sets the accessible description of the scrollbar.
		/// </summary>
		[ DefaultValue( null ) ]
		public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				this.accessibleDescription = value;
			}
		}

		/// <summary>
		/// Called when a scrollinfo is scrollable.
		/// </summary>
		public void Activate( Control owningControl )
		{
			// An info can be activated only once. A second call throws even with the same control,
			// while a null control returns quietly and leaves the info unactivated.
			if ( null != this.owningControl )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_114") );

			if ( null == owningControl )
				return;

			// From here on, the control's RightToLeft is tracked through the RightToLeftChanged
			// handler.
			this.owningControl = owningControl;
			// Added logic for right-to-left directionality for the scroll bars.
			// We need to store Control.RightToLeft in the ScrollBarInfo class, so
			// the old model tree view can support RTL scroll bars as well.
			//
			this.rightToLeft = this.owningControl.RightToLeft;

			// Attach event notifications
			//
			this.owningControl.RightToLeftChanged += this.RightToLeftChangedHandler;
			this.owningControl.EnabledChanged += this.EnableChangedHandler;
		}

		/// <summary>
		/// You can override this method to notified when a SubObject's property changes, provided
		/// you call this method in your override.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)		
		{
			// Only scroll bar property ids are handled here. Every such change from the look is
			// forwarded as a ScrollBarLook change that carries the nested info.
			if ( propChangeInfo.PropId is ScrollBarPropertyIds )
			{
				switch( (ScrollBarPropertyIds)propChangeInfo.PropId )
				{
						// We now need to update the scroll thumb size.
						//
					case ScrollBarPropertyIds.MinMaxButtonsVisible:
					// Arrow style and min/max buttons change the track length, so the cached thumb
					// size must be measured again.
					case ScrollBarPropertyIds.ScrollBarArrowStyle :
						ScrollThumbVersionChanged( );
						break;
				}

				this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook, propChangeInfo );
			}

			base.OnSubObjectPropChanged(propChangeInfo);
		}

		private void OnSubObjectDisposed( SubObjectBase subObject )
		{
			// Only the current look is dropped, and the next read of ScrollBarLook creates a new
			// one. No notification is raised while this info itself is being disposed.
			if ( subObject == this.scrollBarLook )
			{
				this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
				this.scrollBarLook = null;
				
				if ( !this.Disposed )
					this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook );
			}
		}

		private void OnRightToLeftChanged(object sender, EventArgs e)
		{
			// Notifications from any control other than the owning one are ignored.
			if ( sender != this.owningControl )
				return;

			// Added this to fix problem with offsets when the direction
			// of the client control changes.

			this.rightToLeft = this.OwningControl.RightToLeft;

			// Since we have RTL re-calculate the thumb rect.
			//
			this.NotifyPropChange( ScrollBarPropertyIds.RightToLeft );
		}

		private void OnEnabledChanged(object sender, EventArgs e)
		{
			if ( sender != this.owningControl )
				return;

			NotifyPropChange( ScrollBarPropertyIds.Enabled );
		}

		internal void ScrollBarResized( )
		{
			// We now need to update the scroll thumb size.
			//
			ScrollThumbVersionChanged( );
		}

		private bool DoesScrollThumbNeedRecalculation( )
		{
			return this.scrollThumbSizeVersion != this.lastScrollThumbSizeVersion;
		}

		/// <summary>
		/// Only inequality with lastScrollThumbSizeVersion matters, so the counter wraps from
		/// int.MaxValue to int.MinValue instead of overflowing.
		/// </summary>
		private void ScrollThumbVersionChanged( )
		{
			// Compare against int.MaxValue before incrementing instead of after
			// just to be safe.
			// 
			if ( int.MaxValue == this.scrollThumbSizeVersion )
				this.scrollThumbSizeVersion = int.MinValue;
			else
				this.scrollThumbSizeVersion++;
		}

		/// <summary>
		/// Computes the thumb rectangle inside scrollTrackRect and stores it as ThumbRect. The
		/// value range mapped onto the track is Minimum..Maximum + 1 - LargeChange; for example,
		/// 0..100 with LargeChange 10 maps 0..91.
		/// </summary>
		internal Rectangle GetScrollThumbRect( Rectangle scrollTrackRect )
		{
			// While dragging, the thumb follows thumbDragScrollValue instead of Value.
			int value = this.IsThumbInDrag ? this.thumbDragScrollValue : this.Value;
			int maximumDragValue = this.Maximum + 1 - this.LargeChange;
			int minimumDragValue = this.Minimum;
			int maximumMinimumDiff = maximumDragValue - minimumDragValue;
			int scrollTrackLength = this.orientation == Orientation.Vertical ? scrollTrackRect.Height : scrollTrackRect.Width;

			// The thumb size has to be recalculated when the metrics change.
			//
			Size thumbSize;
			int thumbLength;
			// The size is cached for the track size at the time of recalculation. A track resize
			// must therefore bump the version through ScrollBarResized.
			if ( this.DoesScrollThumbNeedRecalculation( ) )
			{
				// With LargeChange 0, the thumb is as long as the system scroll bar is thick.
				if ( this.LargeChange == 0 )
				{
					thumbLength = this.orientation == Orientation.Vertical ? 
						SystemInformation.HorizontalScrollBarHeight : SystemInformation.VerticalScrollBarWidth;
				}	
				else if ( this.Minimum == this.Maximum )
				{
					// With Minimum equal to Maximum, the thumb fills the track.
					thumbLength = scrollTrackLength;
				}
				else 
				{
					// Thumb length is LargeChange over the drag range plus LargeChange. For
					// example, Minimum 0, Maximum 100 and LargeChange 10 give 10 / 101 of a
					// 200-pixel track: 19.8 + 0.5, so 20 pixels. The result is clamped to
					// MinimumThumbSize and to the track length, and the track length wins when it
					// is shorter than 8.
					float thumbPercent = (float)this.LargeChange / (float)( maximumMinimumDiff + this.LargeChange );
					thumbLength = (int)( scrollTrackLength * thumbPercent + .5 );
					thumbLength = Math.Min( Math.Max( ScrollBarInfo.MinimumThumbSize, thumbLength ), scrollTrackLength );
				}

				if ( this.orientation == Orientation.Vertical )
					thumbSize = new Size( scrollTrackRect.Width, thumbLength );
				else
					thumbSize = new Size( thumbLength, scrollTrackRect.Height );

				this.lastScrollThumbSizeVersion = this.scrollThumbSizeVersion;
				this.scrollThumbSize = thumbSize;
			}
			else
			{
				thumbSize = this.scrollThumbSize;
				thumbLength = this.orientation == Orientation.Vertical ? thumbSize.Height : thumbSize.Width;
			}

			// Value may lie above the last drag position, since it can be set up to Maximum.
			// Capping at maximumMinimumDiff keeps the fraction at most 1, and a drag range of 0
			// leaves the thumb at the start.
			double percentFromStart = 0;
			if ( maximumMinimumDiff != 0 )
			{
				// Make sure the current value is within the range.
				//
				percentFromStart = (double)Math.Min( value - minimumDragValue, maximumMinimumDiff ) / (double)maximumMinimumDiff;
			}

			// Make it fill the entire extent. This is necessary for scroll thumb to show when
			// the thumb size is at its minimum and the current scroll value produces only part
			// of the track size.
			//
			int thumbStart = (int)( percentFromStart * ( scrollTrackLength - thumbLength + 1 ) + .5 );
			Point thumbLocation;

			// In right-to-left mode a horizontal thumb is measured from the right edge. Vertical
			// placement is the same in both modes.
			if ( this.RightToLeft == RightToLeft.No )
			{
				// Compute the location of the thumb (top,left)
				thumbLocation = (this.orientation == Orientation.Vertical) 
					? new Point(scrollTrackRect.X, scrollTrackRect.Y + thumbStart)
					: new Point(scrollTrackRect.X + thumbStart, scrollTrackRect.Y);
			}
			else
			{
				thumbLocation = (this.orientation == Orientation.Vertical) 
					? new Point(scrollTrackRect.X, scrollTrackRect.Y + thumbStart)
					: new Point(scrollTrackRect.Right - ( thumbStart + thumbLength ), scrollTrackRect.Y );
			}

			Rectangle currThumbRect = new Rectangle( thumbLocation, thumbSize );
			Rectangle oldThumbRect = this.lastThumbRect;
			this.lastThumbRect = currThumbRect;

			// lastThumbRect is updated on every call, but a ThumbRect change is announced only
			// when ShowsFocus is on.
			if ( currThumbRect != oldThumbRect && this.ShowsFocus )
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbRect );

			return this.lastThumbRect;
		}
			
		// Public method to initialize the properties. Checks the parameters,
		// especially to make sure that the maximum value is greater than the
		// minimum value.
		//
		/// <summary>
		/// Sets the minimum, maximum, smallChange and largeChange properties in a mode that fires only one event for all property changes, avoiding unnecessary UI updates and events.
		/// </summary>
		public void Initialize(int minimum, int maximumDragValue, int smallChange, int largeChange)
		{
			// All validation runs before any field changes, so a rejected call leaves the info
			// untouched. Example: minimum 0, maximumDragValue 91 and largeChange 10 make Maximum
			// 100.
			if ( smallChange < 0 )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_110" ), smallChange, SR.GetString("LE_ArgumentOutOfRangeException_115" ) );

			if ( largeChange < 0 )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112" ), largeChange, SR.GetString("LE_ArgumentOutOfRangeException_116" ) );

			if ( maximumDragValue < minimum )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_117" ), maximumDragValue, SR.GetString("LE_ArgumentOutOfRangeException_118" ) );

			// Actual maximum is the maximum drag value plus large change minus one.
			//
			int maximum;
			if ( 0 == largeChange )
				maximum = maximumDragValue;
			else
				maximum = maximumDragValue - 1 + largeChange;

			// With maximumDragValue at or above minimum and largeChange at least 1, this fires
			// only when the sum wraps past int.MaxValue.
			if ( maximum < minimum )
			{
				string msg = SR.GetString("LE_ArgumentException_185", maximum );
				throw new ArgumentException( msg );
			}

			bool minSet = this.minimum != minimum;
			bool maxSet = this.maximum != maximum;
			bool smallChangeSet = this.smallChange != smallChange;
			bool largeChangeSet = this.largeChange != largeChange;

			// Fields are written directly, skipping the setters' cross-adjustment. The thumb
			// version is then bumped at most once, and each changed property notifies once, after
			// all four are stored.
			this.minimum = minimum;
			this.maximum = maximum;
			this.smallChange = smallChange;
			this.largeChange = largeChange;

			// We now need to update the scroll thumb size.
			//
			if ( minSet || maxSet || largeChangeSet )
				ScrollThumbVersionChanged( );
	
			// Notify.
			if ( minSet )
				this.NotifyPropChange( ScrollBarPropertyIds.Minimum );
			if ( maxSet )
				this.NotifyPropChange( ScrollBarPropertyIds.Maximum );
			if ( largeChangeSet )
				this.NotifyPropChange( ScrollBarPropertyIds.LargeChange );
			if ( smallChangeSet )
				this.NotifyPropChange( ScrollBarPropertyIds.SmallChange );

			// Since the values may not always be in range, set the current scroll value to be
			// within the range.
			//
			if ( this.scrollValue > maximumDragValue )
			{
				// Clamped to maximumDragValue, not Maximum. Only the property change is raised
				// here; ValueChanged is not.
				this.scrollValue = maximumDragValue;
				this.NotifyPropChange( ScrollBarPropertyIds.Value );
			}
			else if ( this.scrollValue < minimum )
			{
				this.scrollValue = minimum;
				this.NotifyPropChange( ScrollBarPropertyIds.Value );
			}
		}

		// Public method to get the maximum drag value since this is a calculated
		// value based on the min, max and largeChange properties

		/// <summary>
		/// Computes the maximum drag value from the supplied Minimum, Maximum and LargeChange values.
		/// </summary>
		/// <param name="minimum">Minimum value.</param>
		/// <param name="maximum">Maximum value.</param>
		/// <param name="largeChange">LargeChange value.</param>
		public int GetMaximumDragValue(int minimum, int maximum, int largeChange)
		{
			// Doing some verification regarding the values that are going to be passed in.
			//
			if ( largeChange < 0 )
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112"), largeChange, SR.GetString("LE_ArgumentOutOfRangeException_111") );
								
			// If the min is >= the max and this method is called, return the 
			// max value.
			// This basically happens during loading the workspace when we're setting
			// the min/max/change in different orders. Its possible that we have
			// the change set but not the min or max or vice versa.
			if ( minimum >= maximum )
				return maximum;

			// If the largeChange is 0, then don't reduce the maximum value by 1.
			//
			if ( largeChange == 0 )
				return maximum;

			// Largechange can never be greater than the range of the scrollbar.
			// Just don't want to reduce the maximum because of that.
			//
			// Using the "largeChange" value passed in rather than our one. This makes this
			// method to be independant of the class's largeChange.
			//
			int largeChangeCap = Math.Min( largeChange, maximum - minimum + 1 );

			// Uses only its arguments, not this info's state. Example: 0, 100, 40 give 61. A
			// largeChange of 500 is capped at the range of 101 and gives 0. When minimum is at or
			// above maximum, maximum is returned.
			return maximum - largeChangeCap + 1;
		}

		// Added this routine to be able to fire the appropriate events
		// needed to go to a maximum or minimum direction.
		//
		internal void MinMaxButtonPressed( ScrollButton direction )
		{
			int newValue = this.Value;
		
			// Directions are swapped for right-to-left first, so Left goes toward the maximum
			// there.
			direction = this.ToggleDirectionForRightToLeft( direction );
			ScrollEventType type;

			switch ( direction )
			{
					// Max
				case ScrollButton.Right			: 
				case ScrollButton.Down			: 
					// Scroll by the maximum value -- Maximum - LargeChange + 1.
					//
					newValue = this.Maximum + 1 - this.LargeChange;
					type = ScrollEventType.Last;
					break;

					// Min
				case ScrollButton.Left			:
				case ScrollButton.Up			:
				// Any direction other than Right or Down goes to Minimum.
				default:
					newValue = this.Minimum;
					type = ScrollEventType.First;
					break;
			}

			// LargeChange 0 makes the target Maximum + 1, which this clamp brings back to Maximum.
			// Unlike LargeIncrement, the scroll event is raised even when the value does not
			// change.
			newValue = Math.Min( Math.Max( newValue, this.Minimum ), this.Maximum );
			OnScroll( new ScrollEventArgs( type, newValue ) );
		}

		/// <summary>
		/// Moves by SmallChange and keeps the result within Minimum..MaximumDragValue. With 0..100,
		/// LargeChange 10 and SmallChange 1, 90 goes to 91 and 91 stays at 91. The upper cap
		/// applies to decrements too, so a Value of 100 set through Value drops to 91 on a
		/// decrement.
		/// </summary>
		internal void SmallIncrement( ScrollButton direction )
		{
			int newValue = this.Value;
		
			direction = this.ToggleDirectionForRightToLeft( direction );
			ScrollEventType type;

			switch ( direction )
			{
					// Inc
				case ScrollButton.Right			: 
				case ScrollButton.Down			: 
					// Skip this is we are at the max already
					if ( newValue <= this.Maximum )
						newValue += this.SmallChange;
					type = ScrollEventType.SmallIncrement;
					break;

					// Dec
				case ScrollButton.Left			:
				case ScrollButton.Up			:
				default:
					// Skip this is we are at the min already
					if ( newValue >= this.Minimum )
						newValue -= this.SmallChange;
					type = ScrollEventType.SmallDecrement;
					break;
			}

			// Make the code in which we cap the min and max the same 
			// as in LargeIncrement
			//
			// Making sure that the new value is going to be in valid range of the
			// scroll bar taking into account the large change value.
			//
			if ( newValue > this.Maximum - this.LargeChange )
				newValue = this.Maximum - this.LargeChange + 1;

			// Make the left end be a special case
			//
			if ( newValue < this.Minimum )
				newValue = this.Minimum;

			newValue = Math.Min( Math.Max( newValue, this.Minimum ), this.Maximum );
			// The scroll event is raised even when the value is unchanged, e.g. at either end.
			OnScroll( new ScrollEventArgs( type, newValue ) );
		}

		/// <summary>
		/// Applies the same caps as SmallIncrement. With 0..100 and LargeChange 10, 85 + 10 = 95 is
		/// capped to 91.
		/// </summary>
		internal void LargeIncrement( ScrollButton direction )
		{
			int newValue = this.Value;
		
			direction = this.ToggleDirectionForRightToLeft( direction );
			ScrollEventType type;

			switch ( direction )
			{
					// Inc
				case ScrollButton.Right			: 
				case ScrollButton.Down			: 
					// Skip this is we are at the max already
					if ( newValue <= this.Maximum )
						newValue += this.LargeChange;
					type = ScrollEventType.LargeIncrement;
					break;

					// Dec
				case ScrollButton.Left			:
				case ScrollButton.Up			:
				default:
					// Skip this is we are at the min already
					if ( newValue >= this.Minimum )
						newValue -= this.LargeChange;
					type = ScrollEventType.LargeDecrement;
					break;
			}


			// Making sure that the new value is going to be in valid range of the
			// scroll bar taking into account the large change value.
			//
			if ( newValue > this.Maximum - this.LargeChange )
				newValue = this.Maximum - this.LargeChange + 1;

			// Make the left end be a special case
			//
			if ( newValue < this.Minimum )
				newValue = this.Minimum;

			newValue = Math.Min( Math.Max( newValue, this.Minimum ), this.Maximum );

			// Unlike SmallIncrement, no event is raised when the value would not change.
			if ( this.Value == newValue )
				return;

			OnScroll( new ScrollEventArgs( type, newValue ) );
		}
		
		// Added method to fire an end scroll event
		//
		internal void EndScroll( )
		{
			// OnScroll treats EndScroll as the end of the cycle and clears IsScrollInProgress and
			// the cancel state there.
			this.OnScroll( new ScrollEventArgs( ScrollEventType.EndScroll, this.Value ) );

			// Resetting the offset.
			//
			offsetAtStartDrag = 0;
		}
		
		// Added method to notify the scrollbar that a thumb drag ahs started
		//
		internal void StartThumbDrag( int offsetX, int offsetY )
		{
			// A new drag clears any suppression left by CancelScroll(true), so its events are
			// raised.
			this.preventScrollNotifications = false;

			// Kept so ThumbDragMove can snap back to it when the mouse strays far from the bar.
			valueAtStartDrag = this.Value;
			// Initialize this at the beginning of the drag
			thumbDragScrollValue = this.Value;
			this.draggingThumb = true;

			// Store the starting drag offset.
			//
			if ( orientation == Orientation.Vertical )
				offsetAtStartDrag = offsetY;
			else
				offsetAtStartDrag = offsetX;

			this.OnScroll( new ScrollEventArgs( ScrollEventType.ThumbTrack, this.Value ) );
		}

		// Added method to notify the scrollbar that a mouse
		// move occurred while the thumb is being dragged
		//
		internal void ThumbDragMove( ScrollTrackUIElement trackElement, int x, int y )
		{
			if ( trackElement == null )
				return;

			// Store ui elements rect as its bounds for use 
			// later in this method
			ScrollBarUIElement scrollBarElement = trackElement.GetAncestor( typeof(ScrollBarUIElement) ) as ScrollBarUIElement;
			if ( scrollBarElement == null )
				return;

			Rectangle uiElementBounds = scrollBarElement.Rect;
			Point mousePosition = new Point( x, y );

			// Inflate grows each side. A vertical bar 17 pixels wide therefore tolerates the mouse
			// up to 136 pixels to either side, and along the scroll axis the allowance is two
			// system scroll bar thicknesses.
			if ( orientation == Orientation.Vertical )
				uiElementBounds.Inflate(8 * scrollBarElement.Rect.Width, 2 * SystemInformation.HorizontalScrollBarHeight);
			else
				uiElementBounds.Inflate(2 * SystemInformation.VerticalScrollBarWidth, 8 * scrollBarElement.Rect.Height);

			int value;

			if ( ! uiElementBounds.Contains(mousePosition) )
			{
				// What we need to do here is to pass the starting scroll value
				// instead of just using this.Value since the this.Value will
				// change only when the values change.
				//
				value = valueAtStartDrag;
			}
			else
			{
				// Get the rectangle inside the borders
				Rectangle rect = trackElement.RectInsideBorders;

				int available;
				int pos;

				if ( orientation == Orientation.Vertical )
				{
					// Need to set the y-coordinate to the current mouse position minus the starting
					// calculated offset value.
					//
					mousePosition.Y = mousePosition.Y - offsetAtStartDrag;
					// Matches the span GetScrollThumbRect spreads the thumb start over: track
					// length less thumb length plus 1.
					available = rect.Height - this.scrollThumbSize.Height + 1;
					pos = mousePosition.Y - rect.Top;
				}
				else 
				{
					// Need to set the x-coordinate to the current mouse position minus the starting
					// calculated offset value.
					//
					mousePosition.X = mousePosition.X - offsetAtStartDrag;
					
					// In right-to-left mode the position is measured from the right edge to the
					// thumb's far end, mirroring GetScrollThumbRect.
					if (this.RightToLeft == RightToLeft.No)
						pos = mousePosition.X - rect.Left;
					else
						// we have to take thumb width into account otherwise the end of the thumb will 
						// exceed bounds by thumb.width and also cause scrollbar jiggling
						pos = rect.Right - mousePosition.X - this.scrollThumbSize.Width;

					available = rect.Width  - this.scrollThumbSize.Width + 1;
				}

				// Need to clip pos to 0
				pos = Math.Max(Math.Min(available, pos),0);

				// clip pixel position to available space, and
				// get value proportional to position in track rect

				int maximumDragValue = this.Maximum + 1 - this.LargeChange;
				int minimum = this.Minimum;
				int maximumMinimumDiff = maximumDragValue - minimum;
				int range = available;		// I renamed this to range, because available is confusingly named.

				// Example: a 200-pixel track with a 20-pixel thumb gives a range of 181. With
				// 0..100 and LargeChange 10 the drag range is 91, so pos 90 maps to 91 * 90 / 181
				// + 0.5 = 45.7, truncated to 45.
				value = (int)( (float)maximumMinimumDiff * (float)pos / range + 0.5f ) + minimum;

				// Make sure that the value is in range.
				//
				value = Math.Min( Math.Max( value, minimum ), maximum );
			}

			// Only save thumb drag value once we detect a change
			if ( value == this.Value )
				return;

			// Only reposition the thumb IF the values are different. We shouldn't have
			// to do that if the values are the same.
			//
			// This is to prevent infinite recursion when an accessibility object is set
			// on the scroll bar info.
			// 
			this.thumbDragScrollValue = value;
			this.NotifyPropChange( ScrollBarPropertyIds.ThumbReposition );

			// Unless notifications are suppressed, OnScroll ends by assigning the event's NewValue
			// to Value.
			this.OnScroll( new ScrollEventArgs( ScrollEventType.ThumbTrack, value) );

			// Adding this so all the painting here and there is final by the end of leaving
			// this routine.
			//
			if ( null != OwningControl )
				OwningControl.Update( );
		}

		// Added a method to handle when the mouse is let go of and we need to
		// make sure that the painting is done correctly.
		//
		internal void EndThumbDrag( )
		{
			// Cleared before the events so thumb placement goes back to following Value.
			this.draggingThumb = false;

			this.OnScroll( new ScrollEventArgs( ScrollEventType.ThumbPosition, this.Value ) );
			this.EndScroll( );
		}

			// Added method to toggle direction for RTL.
			//
		private ScrollButton ToggleDirectionForRightToLeft( ScrollButton direction )
		{
			// Only Left and Right are swapped. Up and Down are unaffected by right-to-left.
			if ( this.RightToLeft == RightToLeft.Yes )
			{
				switch ( direction )
				{
					case ScrollButton.Right :
						return ScrollButton.Left;

					case ScrollButton.Left :
						return ScrollButton.Right;
				}
			}
		
			return direction;
		}
		
		/// <summary>
		/// Indicates whether any property values need to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeLargeChange()
					|| this.ShouldSerializeMaximum()
					|| this.ShouldSerializeMinimum()
					|| this.ShouldSerializeOrientation()
					|| this.ShouldSerializeSmallChange()
					|| this.ShouldSerializeScrollBarLook()
					|| this.ShouldSerializeButtonStyle()
					|| this.ShouldSerializeValue()
					|| this.ShouldSerializeAutoDisable( )
					|| null != this.accessibleDescription
					|| null != this.accessibleName 
					|| !this.AutoRepeatDelay.Equals( ScrollBarInfo.AutoRepeatDelayDefault );
		}

		/// <summary>
		/// Resets all serializable properties of this object to their default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Reset() 
		{
			ResetOrientation();

			ResetButtonStyle();
			// Widening the range first lets the resets below start clean. ResetMinimum reaches 0
			// even if the old Maximum was below it; an old range of -50..-10 would otherwise reset
			// Minimum to -10. Neither setter skips its notification as unchanged.
			this.minimum = int.MinValue;
			this.maximum = int.MaxValue;
			this.AutoRepeatDelay = AutoRepeatDelayDefault;

			ResetMinimum();
			ResetMaximum();
			ResetValue();
			ResetLargeChange();
			ResetSmallChange();
			this.ResetAutoDisable( );
			this.accessibleDescription = null;
			this.accessibleName = null;
		}

		/// <summary>
		/// This call base class's OnDispose and perform cleanup.
		/// </summary>
		protected override void OnDispose( ) 
		{
			if ( null != this.owningControl )
			{
				this.owningControl.EnabledChanged -= EnableChangedHandler;
				this.owningControl.RightToLeftChanged -= this.RightToLeftChangedHandler;
				this.owningControl = null;
			}

			if ( this.scrollBarLook != null )
			{
				this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
				this.scrollBarLook = null;
			}

			// Remove the user preference changed event notifications.
			//
			try
			{
				// The assert covers unhooking SystemEvents. Any exception here is swallowed so
				// base.OnDispose still runs.
				UIPermission p = new UIPermission(UIPermissionWindow.AllWindows);
				p.Assert();

				DisposeUserPrefChanged( );
			}
			catch{}

			base.OnDispose( );
		}

		private void DisposeUserPrefChanged( )
		{
			if ( null != this.userPreferenceChangedHandler )
			{
				if ( null != this.userPreferenceEventSink )
				{
					this.userPreferenceEventSink.Release( );
					this.userPreferenceEventSink = null;
				}

				this.userPreferenceChangedHandler = null;
			}
		}

		/// <summary>
		/// Causes the scrollbar to display itself.
		/// </summary>
		public void Show( )
		{
			this.Visible = true;
		}

		/// <summary>
		/// Causes the scrollbar to no longer display.
		/// </summary>
		public void Hide(  )
		{
			this.Visible = false;
		}

		// Added method to initialize the user preference changed event
		// notification structure.
		//
		private void InitUserPreferenceChanged( )
		{
			// The field keeps the delegate alive for as long as this info lives, because the sink
			// holds it only weakly.
			this.userPreferenceChangedHandler = new UserPreferenceChangedEventHandler( this.OnUserPreferenceChanged );
			this.userPreferenceEventSink = new UserPrefChangedEventSink( this.userPreferenceChangedHandler ); 
		}

		/// <summary>
		/// Cancels a scrolling operation if one is in progress.
		/// </summary>
		public void CancelScroll( )
		{
			this.CancelScroll( true );
		}

		/// <summary>
		/// Cancels a scrolling operation if one is in progress.
		/// </summary>
		/// <param name="preventScrollNotifications">When this parameter is true, cancelling stops any further event notifications from occurring.</param>
		public void CancelScroll( bool preventScrollNotifications )
		{
			// Does nothing unless a scroll is in progress. With preventScrollNotifications true,
			// OnScroll raises nothing and stops updating Value until the next StartThumbDrag or
			// EndScroll, and that EndScroll is itself suppressed.
			if ( !this.IsScrollInProgress )
				return;

			this.preventScrollNotifications = preventScrollNotifications;
			this.scrollCancelled = true;
			this.draggingThumb = false;

			this.NotifyPropChange( ScrollBarPropertyIds.CancelScroll );
		}

		/// <summary>
		/// Creates a new accessibility object for the scrollbar.
		/// </summary>
		/// <remarks><p class="note"><b>Note: </b> AccessibleObject derived instances can be passed to the <a href="GLOBALS_T_Infragistics_Shared_AccessibleObjectWrapper.htm">AccessibleObjectWrapper</a> constructor.</p></remarks>
		public virtual AccessibleObject CreateAccessibilityInstance( AccessibleObject parent )
		{
			return new ScrollBarAccessibleObject( this, parent ).AccessibleObject;
		}

		/// <summary>
		/// Creates a new accessibility object for the scrollbar without a parent.
		/// </summary>
		public AccessibleObject CreateAccessibilityInstance( )
		{
			return this.CreateAccessibilityInstance( null );
		}

		#region ScrollBarAccessibleObject class

		/// <summary>
		/// The accessible object for a ScrollBarInfo.
		/// </summary>
		public class ScrollBarAccessibleObject : AccessibleObjectWrapper
		{
			#region Fields
			private ScrollBarInfo scrollInfo;
			private AccessibleObject parent;
			private ScrollBarItemAccessibleObject[] items;
			private ItemType[] itemTypes;
			private bool hasMinMax;
			private ScrollBarArrowStyle arrowStyle;
			
			#endregion //Fields

			#region Constructor
			/// <summary>
			/// Constructor for a scroll bar accessibility object.
			/// </summary>
			/// <param name="scrollInfo">The ScrollBarInfo</param>
			/// <param name="parent">The parent object.</param>
			public ScrollBarAccessibleObject(ScrollBarInfo scrollInfo, AccessibleObject parent)
			{
				this.scrollInfo = scrollInfo;
				this.parent = parent;
			} 
			#endregion //Constructor

			#region Bounds
			
			/// <summary>
			/// Returns the bounds of the object.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					UIElement uiElement = this.scrollInfo.ScrollBarElement;

					if (uiElement == null)
						return Rectangle.Empty;

					Control ctrl = uiElement.Control;

					if (ctrl == null)
						return Rectangle.Empty;

					return ctrl.RectangleToScreen(uiElement.Rect);
				}
			}
			#endregion //Bounds

			#region GetMarshallingControl
			
			/// <summary>
			/// Returns the control to be used for marshalling.
			/// </summary>
			/// <returns></returns>
			protected override Control GetMarshallingControl()
			{
				// Falls back to the owning control once the element is gone or disposed.
				UIElement element = this.scrollInfo.ScrollBarElement;

				if (element != null && !element.Disposed)
					return element.Control;
				
				return this.scrollInfo.OwningControl;
			}
			#endregion //GetMarshallingControl

			#region Name
			/// <summary>
			/// Gets or sets the name.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// An explicitly set name wins, then AccessibleName, then a localized name
					// chosen by orientation.
					if (name != null && name.Length > 0)
						return name;
					else if (this.scrollInfo.AccessibleName != null)
						return this.scrollInfo.AccessibleName;

                    // Made the scroll bar name and description localizable. 
                    // 
                    if ( scrollInfo.Orientation == Orientation.Vertical )
                        return SR.GetString( "AccessibleNameScrollbar_Vert" );
                    else
                        return SR.GetString( "AccessibleNameScrollbar_Horz" );
				}
				set
				{
					base.Name = value;
				}
			}
			#endregion //Name

			#region Navigate
			/// <summary>
			/// Navigates from the element.
			/// </summary>
			/// <param name="navdir">The navigation direction.</param>
			/// <returns></returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UIElement uiElement = this.scrollInfo.ScrollBarElement;

				if (uiElement != null &&
					!uiElement.Disposed)
					return uiElement.Navigate(navdir);

				return base.Navigate(navdir);
			}

			#endregion //Navigate

			#region Parent
			/// <summary>
			/// Returns the accessible parent for the embeddable element.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// don't use the base's parent since it doesn't seem 
					// to like returning itself as its own parent
					if (this.parent != null)
						return this.parent;

					UIElement element = this.scrollInfo.ScrollBarElement;

					if (element != null &&
						element.Parent != null)
						return element.Parent.AccessibilityInstanceResolved;

					return null;
				}
			}
			#endregion //Parent

			#region Role
			/// <summary>
			/// Returns the role of the object.
			/// </summary>
			public override AccessibleRole Role 
			{ 
				get { return AccessibleRole.ScrollBar; }
			}
			#endregion //Role

			#region State
			/// <summary>
			/// Returns the state of the accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UIElement uiElement = this.scrollInfo.ScrollBarElement;

					// Reported invisible when there is no element or its clip rectangle has no
					// size.
					if (uiElement == null ||
						uiElement.ClipRect.Size.IsEmpty)
						state |= AccessibleStates.Invisible;

					if (false == this.scrollInfo.EnabledResolved ||
						uiElement != null && uiElement.Enabled == false)
						state |= AccessibleStates.Unavailable;

					// Only a bar that shows focus reports itself focusable.
					if (this.scrollInfo.ShowsFocus)
					{
						state |= AccessibleStates.Focusable;

						if (uiElement != null && uiElement.Control.Focused)
							state |= AccessibleStates.Focused;
					}

					return state;
				}
			}
			#endregion //State

			#region Description
			/// <summary>
			/// Returns the description.
			/// </summary>
			public override string Description
			{
				get
				{
					if (this.scrollInfo.AccessibleDescription != null)
						return this.scrollInfo.AccessibleDescription;

                    // Made the scroll bar name and description localizable. 
                    // 
                    if ( scrollInfo.Orientation == Orientation.Vertical )
                        return SR.GetString( "AccessibleDescScrollbar_Vert" );
                    else
                        return SR.GetString( "AccessibleDescScrollbar_Horz" );
				}
			}
			#endregion //Description

			#region Value

			/// <summary>
			/// Gets or sets the scroll bar's value.
			/// </summary>
			public override string Value
			{
				get
				{
					return this.scrollInfo.Value.ToString();
				} 
				set
				{
					// The string is parsed with the current culture and assigned through Value. A
					// non-numeric string throws from Convert.ToInt32, and a number outside
					// Minimum..Maximum throws from the Value setter.
					int intValue = Convert.ToInt32( value, System.Globalization.CultureInfo.CurrentCulture );

					this.scrollInfo.Value = intValue;
				}
			}
			#endregion //Value

			#region GetChild
			/// <summary>
			/// Returns the child at the specified position.
			/// </summary>
			/// <param name="index">The index.</param>
			/// <returns></returns>
			public override AccessibleObject GetChild(int index)
			{
				// 11 is the largest child count: 3 track items plus 4 buttons at each end when
				// BothAtEachEnd shows min/max buttons.
				if (null == this.items)
					this.items = new ScrollBarItemAccessibleObject[11];

				if (index >= 0 &&
					index < this.GetChildCount())
				{
					// Item objects hold only an index, and what they stand for is looked up each
					// time. Cached items therefore stay usable when the button layout changes.
					if (null == this.items[index])
						this.items[index] = new ScrollBarItemAccessibleObject(this, index);

					return this.items[index].AccessibleObject;
				}

				return null;
			}
			#endregion //GetChild

			#region GetChildCount
			/// <summary>
			/// Returns the number of child elements.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				// 3 covers the two page areas and the thumb. Each button group adds two arrows,
				// plus two min/max buttons when visible, and BothAtEachEnd has two groups.
				// Example: OneAtEachEnd without min/max gives 5.
				int returnValue = 3;

				ScrollBarLook look = this.scrollInfo.ScrollBarLook;

				if (look != null)
				{
					int perSide = (look.MinMaxButtonsVisible ? 2 : 0) + 2;

					switch (look.ScrollBarArrowStyle)
					{
						case ScrollBarArrowStyle.None:
							break;
						case ScrollBarArrowStyle.BothAtEachEnd:
							returnValue += perSide * 2;
							break;
						case ScrollBarArrowStyle.OneAtEachEnd:
						case ScrollBarArrowStyle.BothAtLeftTop:
						case ScrollBarArrowStyle.BothAtRightBottom:
							returnValue += perSide;
							break;
					}
				}

				return returnValue;
			}
			#endregion //GetChildCount

			#region VerifyItemTypeCache

			private void VerifyItemTypeCache()
			{
				ScrollBarArrowStyle arrowStyle = this.scrollInfo.ScrollBarLook.ScrollBarArrowStyle;
				bool hasMinMax = this.scrollInfo.ScrollBarLook.MinMaxButtonsVisible;

				// Rebuilt only when the arrow style or min/max visibility changed. The list length
				// must agree with GetChildCount.
				if (this.itemTypes != null &&
					this.hasMinMax == hasMinMax &&
					this.arrowStyle == arrowStyle)
					return;

				bool leftTop = true;
				bool rightBottom = true;
				bool both = false;

				switch (this.scrollInfo.ScrollBarLook.ScrollBarArrowStyle)
				{
					case ScrollBarArrowStyle.None:
						leftTop = rightBottom = false;
						break;
					case ScrollBarArrowStyle.BothAtEachEnd:
						both = true;
						break;
					case ScrollBarArrowStyle.BothAtLeftTop:
						leftTop = true;
						rightBottom = false;
						both = true;
						break;
					case ScrollBarArrowStyle.BothAtRightBottom:
						both = true;
						leftTop = false;
						rightBottom = true;
						break;
					default: // assume OneAtEachEnd
						break;
				}

				// Items are listed left to right, or top to bottom. For example, BothAtEachEnd
				// with min/max gives Min, Previous, Next, Max, PreviousPage, Thumb, NextPage, Min,
				// Previous, Next, Max.
				ArrayList items = new ArrayList(6);

				if (leftTop)
				{
					if (hasMinMax)
						items.Add(ItemType.Min);

					items.Add(ItemType.Previous);

					if (both)
					{
						items.Add(ItemType.Next);

						if (hasMinMax)
							items.Add(ItemType.Max);
					}
				}

				items.Add(ItemType.PreviousPage);
				items.Add(ItemType.Thumb);
				items.Add(ItemType.NextPage);

				if (rightBottom)
				{
					if (both)
					{
						// The non-specified arrow buttons come before the specified ones,
						// so the navigation sequence within the scrollbar is left to right.
						if (hasMinMax)
						{
							items.Add(ItemType.Min);
						}

						items.Add(ItemType.Previous);
					}

					items.Add(ItemType.Next);

					if (hasMinMax)
						items.Add(ItemType.Max);
				}

				this.itemTypes = (ItemType[])items.ToArray(typeof(ItemType));
				this.arrowStyle = arrowStyle;
				this.hasMinMax = hasMinMax;
			}
			#endregion //VerifyItemTypeCache

			#region GetItemType
			private ItemType GetItemType(int index)
			{
				// An index past the count yields (ItemType)(-1), which matches no case in GetName
				// or GetDescription, so they return null.
				if (index >= this.GetChildCount())
					return (ItemType)(-1);
				
				this.VerifyItemTypeCache();

				return this.itemTypes[index];
			}
			#endregion //GetItemType

			#region Direction
			private enum ItemType
			{
				Min,
				Previous,
				PreviousPage,
				Thumb,
				NextPage,
				Next,
				Max,
			}
			#endregion //Direction

			#region GetBounds
			private Rectangle GetBounds(int childIndex)
			{
				UIElement uiElement = this.GetItemElement(childIndex);
				Control ctrl = uiElement != null ? uiElement.Control : null;

				// No bounds are reported until the control's handle exists.
				if (ctrl != null && ctrl.IsHandleCreated)
					return ctrl.RectangleToScreen(uiElement.Rect);

				return Rectangle.Empty;
			} 
			#endregion //GetBounds

			#region GetName
			private string GetName(int childIndex)
			{
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;

				switch (this.GetItemType(childIndex))
				{
					case ItemType.Min:
						// Made the scroll bar name and description localizable. 
						// 
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarMin_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarMin_Horz" );
					case ItemType.Previous:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarPrev_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarPrev_Horz" );
					case ItemType.PreviousPage:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarPrevPage_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarPrevPage_Horz" );
					case ItemType.Thumb:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarThumb_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarThumb_Horz" );
					case ItemType.NextPage:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarNextPage_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarNextPage_Horz" );
					case ItemType.Next:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarNext_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarNext_Horz" );
					case ItemType.Max:
						if ( vertical )
							return SR.GetString( "AccessibleNameScrollbarMax_Vert" );
						else
							return SR.GetString( "AccessibleNameScrollbarMax_Horz" );
				}

				return null;
			}
			#endregion //GetName

			#region GetRole
			private AccessibleRole GetRole(int childIndex)
			{
				ItemType itemType = this.GetItemType(childIndex);
				
				return itemType == ItemType.Thumb 
					? AccessibleRole.Indicator
						: AccessibleRole.PushButton;
			}
			#endregion //GetRole

			#region DoDefaultAction
			private void DoDefaultAction(int childIndex)
			{
				ItemType itemType = this.GetItemType(childIndex);
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;

				// The thumb has no default action. Every other item is followed by EndScroll,
				// which closes the scroll cycle the action opened.
				switch (itemType)
				{
					case ItemType.Min:
					case ItemType.Max:
					{
						// Screen directions are passed here, and the scroll methods swap Left and
						// Right for right-to-left.
						ScrollButton direction = (itemType == ItemType.Min)
							? vertical ? ScrollButton.Up : ScrollButton.Left
							: vertical ? ScrollButton.Down : ScrollButton.Right;

						this.scrollInfo.MinMaxButtonPressed(direction);
						this.scrollInfo.EndScroll();
						break;
					}

					case ItemType.Previous:
					case ItemType.Next:
					{
						ScrollButton direction = (itemType == ItemType.Previous)
							? vertical ? ScrollButton.Up : ScrollButton.Left
							: vertical ? ScrollButton.Down : ScrollButton.Right;
	
						this.scrollInfo.SmallIncrement(direction);
						this.scrollInfo.EndScroll();
						break;
					}

					case ItemType.PreviousPage:
					case ItemType.NextPage:
					{
						ScrollButton direction = (itemType == ItemType.PreviousPage)
                            ? vertical ? ScrollButton.Up : ScrollButton.Left
                            : vertical ? ScrollButton.Down : ScrollButton.Right;

						this.scrollInfo.LargeIncrement(direction);
						this.scrollInfo.EndScroll();
						break;
					}
				}
			}
			#endregion //DoDefaultAction

			#region Navigate
			private AccessibleObject Navigate(AccessibleNavigation direction, int childIndex)
			{
				int delta;

				// Previous, Left and Up step back one child; Next, Right and Down step forward.
				// Other directions are unsupported.
				switch (direction)
				{
					// this one is relativeish
					//
					case AccessibleNavigation.Previous:

					// these two are unions
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Up:
						delta = -1;
						break;

					// this one is relativeish
					case AccessibleNavigation.Next:

					// these two are unions
					//
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Down:
						delta = 1;
						break;

					default:
						// not supported
						return null;
				}


				// make sure they are navigating in the right direction otherwise we can go from here into
				// the combo within us and such
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;

				if (vertical)
				{
					if (direction == AccessibleNavigation.Left ||
						direction == AccessibleNavigation.Right)
						return null;
				}

				if (!vertical)
				{
					if (direction == AccessibleNavigation.Up ||
						direction == AccessibleNavigation.Down)
						return null;
				}


				int desiredIndex = childIndex + delta;

				// Stepping past either end returns null rather than wrapping.
				if (desiredIndex >= 0 && desiredIndex < this.GetChildCount())
					return this.GetChild(desiredIndex);

				return null;
			} 
			#endregion //Navigate

			#region GetDescription
			private string GetDescription(int childIndex)
			{
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;

				switch (this.GetItemType(childIndex))
				{
					case ItemType.Min:
						// Made the scroll bar name and description localizable. 
						// 
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarMin_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarMin_Horz" );
					case ItemType.Previous:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarPrev_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarPrev_Horz" );
					case ItemType.PreviousPage:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarPrevPage_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarPrevPage_Horz" );
					case ItemType.Thumb:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarThumb_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarThumb_Horz" );
					case ItemType.NextPage:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarNextPage_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarNextPage_Horz" );
					case ItemType.Next:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarNext_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarNext_Horz" );
					case ItemType.Max:
						if ( vertical )
							return SR.GetString( "AccessibleDescScrollbarMax_Vert" );
						else
							return SR.GetString( "AccessibleDescScrollbarMax_Horz" );
				}

				return null;
			}
			#endregion //GetDescription

			#region GetDefaultAction
			private string GetDefaultAction(int childIndex)
			{
				ItemType itemType = this.GetItemType(childIndex);

				if (itemType == ItemType.Thumb)
					return null;

				return SR.GetString( "AccessibleActionPush" );
			}
			#endregion //GetDefaultAction

			#region GetItemElement
			private UIElement GetItemElement(int childIndex)
			{
				UIElement uiElement = this.scrollInfo.ScrollBarElement;

				if (uiElement == null)
					return null;

				// GetItemType refreshes the cached arrowStyle that is read below.
				ItemType itemType = this.GetItemType(childIndex);

				if (itemType == ItemType.Thumb)
					return uiElement.GetDescendant(typeof(ScrollThumbUIElement));

				// get the button direction
				ScrollButton pseudoDirection;

				// is this horizontal or vertical?
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;

				// Next, NextPage and Max lie toward Down or Right. All other items lie toward Up
				// or Left.
				switch (itemType)
				{
					case ItemType.NextPage:
					case ItemType.Next:
					case ItemType.Max:
						pseudoDirection = vertical ? ScrollButton.Down : ScrollButton.Right;
						break;
                    default:
						pseudoDirection = vertical ? ScrollButton.Up : ScrollButton.Left;
						break;
				}

				if (itemType == ItemType.PreviousPage ||
					itemType == ItemType.NextPage)
				{
					// page items are children of the scroll track
					//
					ScrollTrackUIElement trackElement = (ScrollTrackUIElement)uiElement.GetDescendant(typeof(ScrollTrackUIElement));

					if (trackElement == null)
						return null;

					foreach (UIElement child in trackElement.ChildElements)
					{
						ScrollTrackSubAreaUIElement subAreaElement = child as ScrollTrackSubAreaUIElement;

						if (subAreaElement != null &&
							subAreaElement.Direction == pseudoDirection)
							// An exact match.
							return subAreaElement;
					}

					// match not found
					//
					return null;
				}

				// if there's no min/max, then the first item
				// maps to our buttons
				bool firstButtonMatches = childIndex > 3 && this.arrowStyle == ScrollBarArrowStyle.BothAtEachEnd;

				// left/up or right/down
				bool leftRight = itemType == ItemType.Min || itemType == ItemType.Max;

				// find the arrow or minmax button
				foreach (UIElement child in uiElement.ChildElements)
				{
					// leftRight is true for Min and Max, which are searched among the min/max
					// buttons; other items are searched among the arrows. With BothAtEachEnd,
					// button indexes above 3 belong to the second group, so the first child with
					// the wanted direction is skipped and the second is returned.
					if (child is ButtonUIElementBase)
					{
						// process minmax button - find first one with the correct direction setting
						//
						if (leftRight && child is MinMaxButtonUIElement)
						{
							MinMaxButtonUIElement mmb = child as MinMaxButtonUIElement;

							if (mmb.Direction != pseudoDirection)
								continue;

							if (firstButtonMatches)
							{
								firstButtonMatches = false;
								continue;
							}

							// An exact match.
							return mmb;
						}
						else if (!leftRight && child is ScrollArrowUIElement)
						{
							ScrollArrowUIElement arrowElement = child as ScrollArrowUIElement;

							if (arrowElement.Direction == pseudoDirection)
							{
								if (firstButtonMatches)
									firstButtonMatches = false;
								else
									// An exact match.
									return arrowElement;
							}
						}
					}
				}

				// not found
				return null;
			}
			#endregion //GetItemElement

			#region GetState
			private AccessibleStates GetState(int childIndex)
			{
				AccessibleStates state = AccessibleStates.None;

				AccessibleStates state1 = this.State;

				// The whole bar's Unavailable state carries over to every item.
				if ((state1 & AccessibleStates.Unavailable) != 0)
					state |= AccessibleStates.Unavailable;

				// native reports not-floats as invisible (grayed) 		
				UIElement uiElement = this.GetItemElement(childIndex);

				if (uiElement == null ||
					uiElement.ClipRect.Size.IsEmpty)
					state |= AccessibleStates.Invisible;
				else if (uiElement != null && uiElement.Enabled == false)
					state |= AccessibleStates.Unavailable;

				// report 'extra' states if we're not unavailable
				//
				if ((state & AccessibleStates.Unavailable) == 0)
				{
					// check for focus
					ItemType itemType = this.GetItemType(childIndex);

					// The extra states are reported only for available items. The thumb is
					// reported as focused whenever the bar shows focus, and pressed takes
					// precedence over hot-tracked.
					if (itemType == ItemType.Thumb && this.scrollInfo.ShowsFocus)
						state |= AccessibleStates.Focused;

					// check to see if we're presssed (mouse down _and_ over)
					//
					ButtonUIElementBase element = uiElement as ButtonUIElementBase;

					if (element != null)
					{
						if (element.IsMouseDownAndOver)
							state |= AccessibleStates.Pressed;
						else if (element.IsMouseOver)
							state |= AccessibleStates.HotTracked;
					}
				}

				return state;
			}
			#endregion //GetState

			#region ScrollBarItemAccessibleObject Class

			/// <summary>
			/// Accessible object for items within a ScrollBarInfo.
			/// </summary>
			internal class ScrollBarItemAccessibleObject : AccessibleObjectWrapper
			{
				#region Member Variables

				private ScrollBarAccessibleObject parent;
				private int index;
				#endregion //Member Variables

				#region Constructor
				internal ScrollBarItemAccessibleObject(ScrollBarAccessibleObject parent, int index)
				{
					this.index = index;
					this.parent = parent;
				} 
				#endregion //Constructor

				#region Bounds
				/// <summary>
				/// Returns the bounds of the object.
				/// </summary>
				public override Rectangle Bounds
				{
					get { return this.parent.GetBounds(this.index); }
				}
				#endregion //Bounds

				#region GetMarshallingControl
				/// <summary>
				/// Returns the control to be used for marshalling.
				/// </summary>
				/// <returns></returns>
				protected override Control GetMarshallingControl()
				{
					return this.parent.GetMarshallingControl();
				}
				#endregion //GetMarshallingControl

				#region Name
				/// <summary>
				/// Gets or sets the name.
				/// </summary>
				public override string Name
				{
					get
					{
						// An explicit name wins. Otherwise the parent's per-index name is used,
						// which is null past the child count.
						string thisName = base.Name;

						if (thisName == null)
							thisName = this.parent.GetName(this.index);
						
						return thisName;	
					}
					set
					{
						base.Name = value;						
					}
				}
				#endregion //Name

				#region Parent
				/// <summary>
				/// Returns the accessible parent for the embeddable element.
				/// </summary>
				public override AccessibleObject Parent
				{
					get { return this.parent.AccessibleObject; }
				}
				#endregion //Parent

				#region Role
				/// <summary>
				/// Returns the role of the object.
				/// </summary>
				public override AccessibleRole Role
				{
					get
					{
						return this.parent.GetRole(this.index);
					}
				}
				#endregion //Role

				#region DoDefaultAction
				/// <summary>
				/// Performs the default action.
				/// </summary>
				public override void DoDefaultAction()
				{
					this.parent.DoDefaultAction(this.index);
				}
				#endregion //DoDefaultAction

				#region GetChildCount
				/// <summary>
				/// Returns a count of the sub-elements owned by this object.
				/// </summary>
				/// <returns></returns>
				public override int GetChildCount()
				{
					return 0;
				}
				#endregion //GetChildCount

				#region Navigate
				/// <summary>
				/// Navigates from the element.
				/// </summary>
				/// <param name="navdir">The navigation direction.</param>
				/// <returns></returns>
				public override AccessibleObject Navigate(AccessibleNavigation navdir)
				{
					return this.parent.Navigate(navdir, this.index);
				}
				#endregion //Navigate

				#region DefaultAction
				/// <summary>
				/// Returns the default action.
				/// </summary>
				public override string DefaultAction
				{
					get
					{
						return this.parent.GetDefaultAction(this.index);
					}
				}
				#endregion //DefaultAction

				#region Description
				/// <summary>
				/// Returns the description.
				/// </summary>
				public override string Description
				{
					get
					{
						return this.parent.GetDescription(this.index);
					}
				}
				#endregion //Description

				#region State
				/// <summary>
				/// Returns the state of the accessible object.
				/// </summary>
				public override AccessibleStates State
				{
					get
					{
						return this.parent.GetState(this.index);
					}
				}
				#endregion //State
			}
			#endregion //ScrollBarItemAccessibleObject Class

		}
		#endregion //ScrollBarAccessibleObject class

		#region UserPrefChangedEventSink

		/// <summary>
		/// SystemEvents.UserPreferenceChanged is static and holds its subscribers strongly. This
		/// sink holds only a weak reference to the real handler, so the ScrollBarInfo can still be
		/// collected; the sink unhooks itself on the first notification after that.
		/// </summary>
		internal class UserPrefChangedEventSink	
		{
			private WeakReference handlerRef = null;
		
			internal UserPrefChangedEventSink(UserPreferenceChangedEventHandler handler) 
			{
				this.handlerRef = new WeakReference(handler);
				SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
			}

			// Check the invoke on the windows user preferences delegate. If the target has been garbage 
			// collected, unhook the UserPreferences delegate.
			//
			private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
			{
				// Null once Release has run.
				if (handlerRef == null)
					return;

				if ( !handlerRef.IsAlive )
				{
					Release();
					return;
				}
				
				UserPreferenceChangedEventHandler realHandler = handlerRef.Target as UserPreferenceChangedEventHandler;

				if( realHandler != null )
					realHandler(sender, e);
			}

			private void UnhookUserPreferenceChanged()
			{
				// A new delegate with the same target and method compares equal, so this removes
				// the one added in the constructor.
				SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);		
			}

			internal void Release()
			{
				// Cleared first so that notifications arriving during or after unhooking are
				// ignored. Exceptions from unhooking are swallowed.
				handlerRef = null;
	
				try
				{
					UIPermission p = new UIPermission(UIPermissionWindow.AllWindows);
					p.Assert();

					UnhookUserPreferenceChanged();
				}
				catch{}
			}
		}
		#endregion UserPrefChangedEventSink

		#region	Events and Methods

		/// <summary>
		/// Indicates that the scroll value has changed.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarInfo_E_Scroll")]
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Indicates that the scroll value has changed.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarInfo_E_ValueChanged")]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Called to notify the listeners that the scroll value has changed.
		/// </summary>		
		protected virtual void OnScroll(ScrollEventArgs e)
		{
			// Save current settings of preventScrollNotifications flag and 
			// sample event delegate before the notification since they could
			// get impacted by hte notification .

			bool prevent = this.preventScrollNotifications;

			bool instrumented = this.Scroll != null && !prevent;

			// EndScroll clears IsScrollInProgress before listeners run. IsScrollCancelled stays
			// set for them and is cleared afterwards, or at once when nobody listens.
			if ( e.Type == ScrollEventType.EndScroll )
			{
				this.scrollInProgress = false;

				// Only reset the cancel flag if there were 
				// no event listeners
				//
				if (!instrumented)
					this.scrollCancelled = false;

				this.preventScrollNotifications = false;
			}
			else
				this.scrollInProgress = true;

			// Suppressed notifications skip both the event and the Value update.
			if ( prevent ) 
				return;

			if ( !instrumented )
			{
				// With no Scroll listeners, the new value is applied directly.
				this.Value = e.NewValue;
				return;
			}
			
			try
			{
				this.Scroll(this, e);
			}
			finally
			{
				if ( e.Type == ScrollEventType.EndScroll )
				{
					this.scrollInProgress = false;
					this.scrollCancelled = false;
					this.preventScrollNotifications = false;
				}

				// Applied even if a handler throws. ScrollEventArgs.NewValue is settable, so a
				// handler can change the value applied here, and it must lie within
				// Minimum..Maximum or the setter throws.
				this.Value = e.NewValue;
			}
		}
		
		/// <summary>
		/// Called to notify the listeners that the scroll value has changed.
		/// </summary>		
		protected virtual void OnValueChanged(EventArgs e)
		{
			if ( this.ValueChanged == null )
				return;

			try
			{
				this.ValueChanged(this, e);
			}
			catch ( Exception )
			{
				throw;
			}
		}

		#endregion	// Events and Methods

		#endregion // ScrollBarInfo class

	}
}
