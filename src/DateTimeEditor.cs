namespace Infragistics.Win
{
	#region Using directives
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security;
	using System.Security.Permissions;
	using System.ComponentModel.Design;
	using System.Runtime.InteropServices;
	using System.Windows.Forms.VisualStyles;

    using Infragistics.Shared;

	#endregion Using directives

	/// <summary>
	/// DateTimeEditor class
	/// </summary>
	public class DateTimeEditor : EditorWithMask, ICloneable
	{
		#region Private Members

		// Ideal width of the drop down reflecting the month layout.
		private const int idealWidth = 121;

		private MonthDropDown monthDropDown = null;
		private ButtonDisplayStyle dropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
		private ButtonDisplayStyle spinButtonDisplayStyle = ButtonDisplayStyle.Never;
		private ButtonAlignment dropDownButtonAlignment = ButtonAlignment.Right;
		private ButtonAlignment spinButtonAlignment = ButtonAlignment.Right;
		private Infragistics.Win.DropDownListAlignment dropdownListAlignment = DropDownListAlignment.Right;

        // Set while the month drop down is being dropped down so that value changes
        // raised during that time can be suppressed.
        internal bool suppressValueChangedEvent = true;

		// Keeps the current month drop down from being recreated while the value
		// is being pushed into it.
		private bool keepMonthDropDownAlive = false;

		#endregion Private Members

		#region Constructor/destructor

		/// <summary>
		/// Initializes a new <see cref="DateTimeEditor"/>
		/// </summary>
		public DateTimeEditor()
		{
			// The expected type is DateTime, matching the types CanEditType and CanRenderType
			// accept without a data filter.
			this.ExpectedType = typeof(System.DateTime);
		}

		/// <summary>
		/// Initializes a new <see cref="DateTimeEditor"/>
		/// </summary>
		/// <param name="defaultOwner">Default owner for the editor</param>
		public DateTimeEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.ExpectedType = typeof(System.DateTime);
		}

		/// <summary>
		/// Called from Dispose. Perform the necessary clean up in this when editor is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Clean up the month drop down otherwise it becomes un-referencable by the
			// garbage collector and thus couldn't be reachable but can't be garbage 
			// collected since its referenced by a global message filter.
			//
			if ( null != this.monthDropDown )
				this.monthDropDown.Dispose();

			base.OnDispose( );
		}
		#endregion Constructor/destructor		

		#region MinDate

		internal System.DateTime MinDate
		{
			get
			{
				// Outside edit mode both MinDate and MaxDate are DateTime(1,1,1). IsValueInRange
				// only uses them in edit mode, so this value is not used as a real range there.
				if ( ! this.IsInEditMode )
					return new DateTime( 1, 1, 1 );

				object minValue = this.ElementBeingEdited.Owner.GetMinValue( this.ElementBeingEdited.OwnerContext );
				// When the owner reports no minimum, the default lower bound is 1753-01-01. An
				// owner value that is not a DateTime makes the cast below throw
				// InvalidCastException.
				if ( null == minValue )
					return new DateTime( 1753, 1, 1 );
				
				return (DateTime)minValue;
			}
		}

		#endregion // MinDate

		#region MaxDate

		internal System.DateTime MaxDate
		{
			get
			{
				if ( ! this.IsInEditMode )
					return new DateTime( 1, 1, 1 );

                object maxValue = this.ElementBeingEdited.Owner.GetMaxValue(this.ElementBeingEdited.OwnerContext);
				// When the owner reports no maximum, the default upper bound is 9998-12-31.
				if ( null == maxValue )
					return new DateTime( 9998, 12, 31 );

				return (DateTime)maxValue;
			}
		}

		#endregion // MaxDate

		#region IsDateInRange

		internal bool IsDateInRange( System.DateTime dateValue )
		{
			// Both ends are inclusive, so the min and max dates themselves are accepted.
			return dateValue >= this.MinDate && dateValue <= this.MaxDate;
		}

		// a date being edited lies within MinDate and MaxDate
		internal override bool IsValueInRange( object value, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// Only a DateTime value in edit mode is checked against MinDate and MaxDate.
			// Everything else goes to the base check.
			if ( value is System.DateTime && this.IsInEditMode )
				return this.IsDateInRange( (System.DateTime)value );

			return base.IsValueInRange( value, owner, ownerContext );
		}

		#endregion // IsDateInRange

		#region ApplyDefaultButtonAppearance

		internal void ApplyDefaultButtonAppearance( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps )
		{
			// Each default is applied only if the property was requested and not already set. The
			// request flag is then cleared, so later appearance resolution does not override it.
			if ( (  0 != ( requestedProps & AppearancePropFlags.BackColor ) 				&& 
				! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) )
			{
				appData.BackColor = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if( ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) 				&& 
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) ) )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if( ( 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled ) 				&& 
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) ) )
			{
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColorDisabled;
			}

			if( ( 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) 				&& 
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) ) )
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColorDisabled;
			}
		}
		#endregion // ApplyDefaultButtonAppearance

		#region UpdateEditorWithMaskSpinButtonDisplayStyle

		internal void UpdateEditorWithMaskSpinButtonDisplayStyle( DateTimeEditorUIElement element )
		{
			EditorWithMask editor = this;

			if ( null == editor || null == element )
                return;
			
			// A display style other than Never, Always or OnMouseEnter leaves the masked editor's
			// SpinButtonDisplayStyle unchanged. So does an alignment other than Left or Right.
			if ( this.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.Never )
			{
				editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
				return;
			}
			
			if ( this.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.Always )
			{
				if ( this.SpinButtonAlignment == ButtonAlignment.Left )
                    editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
				else if ( ButtonAlignment.Right == this.SpinButtonAlignment )
					editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
				
				return;
			}

			if ( this.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.OnMouseEnter )
			{
                // With OnMouseEnter, the spin buttons show while the pointer is over this element
                // or while it is the element in edit mode. They are hidden otherwise.
                bool showSpinButton = element.IsMouseOver || element == this.ElementBeingEdited;

				if ( showSpinButton )
				{
					if ( this.SpinButtonAlignment == ButtonAlignment.Left )
						editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
					else if ( ButtonAlignment.Right == this.SpinButtonAlignment )
						editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
					return;
				}
				else
				{
					editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
					return;
				}
			}
		}

		#endregion // UpdateEditorWithMaskSpinButtonDisplayStyle

		#region ProcessKey

		private bool ProcessKey( System.Windows.Forms.Keys keyData )
		{
			// Up and Down arrows can trigger spins in this editor as well, so Alt+Up and Alt+Down
			// toggle the dropdown open and closed.
			if ( ( keyData & Keys.Alt ) == Keys.Alt &&
				( ( keyData & Keys.KeyCode ) == Keys.Up || ( keyData & Keys.KeyCode ) == Keys.Down ) )
			{
				if( this.IsDroppedDown )
					this.CloseUp();
				else
					this.DropDown();

				return true;
			}

			switch( keyData )
			{
				case Keys.F4:
				{
					if( this.IsDroppedDown )
						this.CloseUp();
					else
						this.DropDown();

					return true;
				}
				case Keys.Enter:
				// Enter and Escape are consumed only to close an open drop down. When it is closed
				// they return false, so the owner still gets them.
				case Keys.Escape:
				{
					if( this.IsDroppedDown )
					{
						this.CloseUp();
						return true;
					}
					else
						return false;
				}
				case Keys.Up:
				{
					if( !this.IsDroppedDown )
						return false;

					// Up and Down move the selection by a week (7 days) and Left and Right by one
					// day. AddDays throws ArgumentOutOfRangeException if this steps past
					// DateTime.MinValue or DateTime.MaxValue.
					monthDropDown.SelectionStart = monthDropDown.SelectionStart.AddDays( -7 );
					return true;
				}
				case Keys.Down:
				{
					if ( ! this.IsDroppedDown )
						return false;
					
					this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( 7 );
					return true;
				}
				case Keys.Left:
				{
					if( !this.IsDroppedDown )
						return false;

					monthDropDown.SelectionStart = monthDropDown.SelectionStart.AddDays( -1 );
					return true;
				}
				case Keys.Right:
				{
					if ( ! this.IsDroppedDown )
						return false;

					monthDropDown.SelectionStart = monthDropDown.SelectionStart.AddDays( 1 );
					return true;
				}
				default:
				{
					return false;
				}
			}
		}

		#endregion // ProcessKey

		#region GetEmbeddableElementType

		/// <summary>
		/// Returns the type of the embeddable element associated with this editor.
		/// </summary>
		public override Type GetEmbeddableElementType( )
		{
			return typeof( Infragistics.Win.DateTimeEditorUIElement );	
		}

		#endregion GetEmbeddableElementType
		
		#region GetEmbeddableElement

		/// <summary>
		/// Returns an embeddable element to display the editor's contents
		/// </summary>
		/// <param name="parentElement">Parent UIElement</param> 
		/// <param name="previousElement">If an existing embeddable element is passed, it can be resued for performance improvements. Optional parameter. Can be null</param>
		/// <param name="owner">The owner</param> 
		/// <param name="ownerContext">Owner context</param>		
		/// <param name="drawOuterBorders">True will draw the outer borders around editor element</param>
		/// <param name="includeEditElements">Flag that determines if the element will contain child element(s) that will allow the user to interact with actual editing</param>
		/// <param name="isToolTip">A flag that determines if the element being created is a tooltip</param>
		/// <param name="reserveSpaceForEditElements">True will cause display of unused edit elements to reserve space. False will cause display of unused element to ebe suppressed, and no space reserved for them.</param>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders, bool isToolTip,
			EmbeddableUIElementBase previousElement)
		{
			// resue current elment
			if( previousElement != null && previousElement == this.ElementBeingEdited )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}
				// reuse previous element
			else if( previousElement != null && previousElement.Parent == parentElement && previousElement is Infragistics.Win.DateTimeEditorUIElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}
			else
				return new Infragistics.Win.DateTimeEditorUIElement( 
					parentElement, 
					owner,
					this,
					ownerContext, 
					includeEditElements,
					reserveSpaceForEditElements, 
					drawOuterBorders, 
					isToolTip );
		}
		#endregion // GetEmbeddableElement

		#region GetSize

		/// <summary>
		/// Returns the optimal size to display the contents
		/// </summary>
		/// <param name="owner">The owner</param> 
		/// <param name="ownerContext">Owner context</param>
		/// <param name="valueOnly">Determines if the size returned will only be the value, with no path to edit it</param>
		/// <param name="full">Determines if the size returned will be the full size of the element, or the size needed to display all of its contents</param>
		/// <param name="maxTextWidth">Byval parameter specifying a width value for the maximum width any text would be (i.e. multi-line test which wraps at a specified width)</param>
		/// <param name="includeBorders">Determines if the returned size should include the editor element's borders.</param>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth )
		{
			// Call the base class so that maxTextWidth is passed along.
			//
			Size size = base.GetSize( owner, ownerContext, valueOnly, full, includeBorders, maxTextWidth );

			// The drop down button is given the width of a vertical scroll bar whenever it can be
			// shown at all. With valueOnly, no button space is added.
			if ( ! valueOnly &&
				( this.DropDownButtonDisplayStyle != Infragistics.Win.ButtonDisplayStyle.Never ) )
                size.Width += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
			
			// Two extra pixels are added when there are no spin buttons or they sit on the right.
			if ( ! valueOnly 
				&& ( ( Infragistics.Win.SpinButtonDisplayStyle.None == this.SpinButtonDisplayStyle ) 
				|| ( Infragistics.Win.ButtonAlignment.Right == this.SpinButtonAlignment ) ) )
				size.Width += 2;

			// Owner borders are added after the button widths, so they wrap the whole editor.
			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			return size;
		}
		#endregion // GetSize

		#region OnAfterEnterEditMode

		/// <summary>
		/// Called just after entering edit mode
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// Set the flag to dirty the child element(s)
			this.ElementBeingEdited.DirtyChildElements( true );			

			base.OnAfterEnterEditMode( );
		}

		#endregion OnAfterEnterEditMode

		#region DoDropDown
		/// <summary>
		/// Actual implementation of the drop down of the drop down list.
		/// </summary>
		/// <returns>True if opened successfully, false if otherwise</returns>
		protected override bool DoDropDown()
		{
            try
            {
                // The flag is cleared in the finally, so it is false after every call. That
                // includes the early return for a disabled or read-only owner, which leaves the
                // button untouched and returns false.
                this.suppressValueChangedEvent = true;

                if (!this.ElementBeingEdited.Owner.IsEnabled(this.ElementBeingEdited.OwnerContext) ||
                    this.ElementBeingEdited.Owner.IsReadOnly(this.ElementBeingEdited.OwnerContext))
                    return false;

                // Mark the drop down button as pushed
                DateTimeEditorDropDownButtonUIElement dropDownButton
                    = this.ElementBeingEdited.GetDescendant(
                        typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

                if (null != dropDownButton)
                {
                    dropDownButton.Pushed = true;
                    dropDownButton.ButtonState = UIElementButtonState.MouseDownAndOver;
                    dropDownButton.Invalidate();
                }
                
                this.MonthDropDown.DoDropDown(this.ElementBeingEdited);

                return true;
            }
            finally
            {
                this.suppressValueChangedEvent = false;
            }
		}
		#endregion DoDropDown		

		#region DoCloseUp
		/// <summary>
		/// Closes the drop down of the drop down list.
		/// </summary>
		protected override void DoCloseUp()
		{
			// The drop down is closed before the button is unpressed, so the button does not look
			// released while the drop down is still open.
			this.MonthDropDown.DoCloseUp( true, false );

			// Unpress the drop down button
			DateTimeEditorDropDownButtonUIElement dropDownButton
				= this.ElementBeingEdited.GetDescendant(
					typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

			if ( null != dropDownButton )
			{
				dropDownButton.Pushed = false;
				dropDownButton.Invalidate();
			}
		}		
		#endregion DoCloseUp		
		
		#region CanEditType

		/// <summary>
		/// Indicates if the editor can render the specified data type
		/// </summary>
		/// <param name="type">Data Value</param>
		/// <returns>True if the editor can edit the specified data type</returns>

		public override bool CanEditType( Type type )
		{
			// With a data filter, any type is accepted, since the filter does the conversion.
			// Without one, editing needs a converter for the type that can convert from DateTime.
			if( this.DataFilter != null )
				return true;

			if( type == typeof(System.DateTime) ) return true;
			if( type == typeof(string) ) return true;
			return System.ComponentModel.TypeDescriptor.GetConverter( type ).CanConvertFrom( typeof(System.DateTime) );
		}
		#endregion CanEditType

		#region CanRenderType
		/// <summary>
		/// Indicates if the editor can edit the specified data type
		/// </summary>
		/// <param name="type">Data Value</param>
		/// <returns>True if the editor can render the specified data type</returns>
		public override bool CanRenderType( Type type )
		{
			if( this.DataFilter != null )
				return true;
			if(  type == typeof(System.DateTime) ) return true;

			if( type == typeof(string) ) return true;
			// Rendering needs the opposite direction, a converter that can convert the type to
			// DateTime.
			return System.ComponentModel.TypeDescriptor.GetConverter( type ).CanConvertTo( typeof(System.DateTime) );
		}
		#endregion CanRenderType

		#region Value 

		/// <summary>
		/// Returns or sets the contents of the editor
		/// </summary>
		[ System.ComponentModel.EditorBrowsable( EditorBrowsableState.Never ) ]
		public override object Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				base.Value = value;

				// The value is read back rather than using the one assigned, so the drop down
				// shows what the base actually stored. When the stored value is null, the drop
				// down is left alone.
				object val = this.Value;
                
				if ( this.IsDroppedDown && null != val )
				{
                    try
                    {
                        // SelectionStart and SelectionEnd are set in one statement that reads
                        // MonthDropDown twice. The flag keeps both reads on the same instance, and
                        // it is still set while the catch runs, because the finally clears it
                        // last.
                        keepMonthDropDownAlive = true;

                        // The cast throws when the stored value is not a DateTime, and the catch
                        // then selects today instead.
                        this.MonthDropDown.SelectionStart = this.MonthDropDown.SelectionEnd = (DateTime)val;
                    }
                    catch
                    {
						this.MonthDropDown.SelectionStart = this.MonthDropDown.SelectionEnd = DateTime.Today;
                    }
                    finally
                    {
                        keepMonthDropDownAlive = false;
                    }
				}
			}
		}

		#endregion Value	

		#region IsInputKey
		/// <summary>
		/// Indicates if the specified key is one the editor uses
		/// </summary>
		/// <param name="keyData">Key to test</param>
		/// <returns>True if the specified key is a known key, false if otherwise</returns>
		public override bool IsInputKey( System.Windows.Forms.Keys keyData )
		{
			if (  ! this.IsInEditMode )
				return false;

			if( ! this.IsDroppedDown )
			{
				// Up and Down arrows can trigger spins in this editor as well, so we need to allow the dropdown to be toggled open and closed
				if ( keyData == ( Keys.Alt | Keys.Down ) || keyData == ( Keys.Alt | Keys.Up ) )
				{
					return true;
				}

				if ( keyData == Keys.F4 )
				{
					return true;
				}

				switch ( keyData )
				{
					case Keys.Up:
					case Keys.Down:
					case Keys.Left:
					case Keys.Right:
						return true;
				}

				return base.IsInputKey( keyData );
			}

			// While dropped down, only the keys the drop down handles are claimed, and the base is
			// not consulted. Any other key returns false.
			switch( keyData )
			{
				case Keys.F4:
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Escape:
				case Keys.Enter:
				{
					return true;
				}
				default:
				{
					return false;
				}
			}
		}
		#endregion IsInputKey

		#region Focused

		/// <summary>
		/// Determines if the editor element has focus
		/// </summary>
		/// <returns>True if the editor element has focus</returns>
		public override bool Focused
		{
			get
			{
				// Focused and CanFocus always report false, and Focus never takes focus. Keyboard
				// focus stays with the edit element.
				return false;
			}
		}
		#endregion Focused		
		
		#region CanFocus

		/// <summary>
		/// Determines if the editor element can obtain the focus
		/// </summary>
		/// <returns>True if the element can obtain the focus, false if it cannot</returns>
		public override bool CanFocus
		{
			get
			{
				return false;
			}
		}			
		#endregion CanFocus

		#region Focus

		/// <summary>
		/// Causes the editor to obtain the keyboard focus
		/// </summary>
		/// <returns>True if the editor successfully obtained the focus, false if it failed</returns>
		/// <remarks>Returns false in this implemetation - we never want to forfeit focus from the
		/// edit element.</remarks>
		public override bool Focus()
		{
			return false;
		}

		#endregion Focus	
		
		#region GetDefaultInputMask

		/// <summary>
		/// Returns the default mask used to edit various filter reset data types.
		/// </summary>
		/// <param name="formatProvider">IFormatProvider of the target - i.e. Value being masked.</param>
		protected internal override string GetDefaultInputMask( IFormatProvider formatProvider )
		{
			EditorWithMask editor = this;

			// The default mask is the date mask computed for the given format provider.
			if( editor != null )
				return editor.CalcDefaultDateMask(formatProvider);

			return null;
		}

		#endregion // GetDefaultInputMask

		#region MonthDropDown

		internal MonthDropDown MonthDropDown
		{
			get
			{
				// Every read outside these two flags disposes the current drop down and builds a
				// new one. The existing instance is kept only while it is raising its own date
				// change, or while the Value setter is pushing a date into it. Otherwise a second
				// read in the same statement would land on a different instance.
				if ( null != this.monthDropDown &&
					( this.monthDropDown.isInOnDateChanged || this.keepMonthDropDownAlive ) )
					return this.monthDropDown;

				if ( null != this.monthDropDown )
					this.monthDropDown.Dispose();

				try
				{
					// The unmanaged code assert applies only to this frame and what it calls. If
					// the assert itself throws, the catch below still leaves a usable drop down.
					SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					permission.Assert();
					// Building the permissioned drop down in its own method means a failure to
					// load or create that type is raised inside this try. The catch can then fall
					// back to a plain MonthDropDown instead of leaving the field unset.
					this.CreateMonthDropDownWithUIPermissions();
				}
				catch
				{
					this.monthDropDown = new MonthDropDown( this );
				}

				return this.monthDropDown;
			}
		}

		private void CreateMonthDropDownWithUIPermissions()
		{
			this.monthDropDown = new MonthDropDownWithUIPermissions( this );
		}

		#endregion // MonthDropDown

		#region DisposeMonthDropDown

		internal void DisposeMonthDropDown()
		{
			if ( null == this.monthDropDown )
				return;

			if ( null != this.monthDropDown.dropdownButtonTimer )
			{
				// The Tick handler is removed before the timer is disposed, so a tick already
				// queued cannot reach a drop down that is being cleaned up.
				this.monthDropDown.dropdownButtonTimer.Tick -= new EventHandler( this.monthDropDown.OnDropDownButtonTimerTick );
				this.monthDropDown.dropdownButtonTimer.Dispose();
				this.monthDropDown.dropdownButtonTimer = null;

				DateTimeEditorDropDownButtonUIElement dropDownButton
					= this.ElementBeingEdited.GetDescendant(
						typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

				if ( null != dropDownButton )
				{
					// This is the only place the button's MouseDownAndOver state from DoDropDown
					// is set back to MouseOver. DoCloseUp only clears Pushed.
					dropDownButton.ButtonState = UIElementButtonState.MouseOver;
					dropDownButton.Invalidate();
				}
			}

			// A drop down that is inside its own date changed handler must not be disposed from
			// under itself. Its button timer is still torn down, but the instance stays alive.
			if ( this.monthDropDown.isInOnDateChanged )
				return;

			this.monthDropDown.Parent = null;
			this.monthDropDown.Dispose();
			this.monthDropDown = null;
		}

		#endregion // DisposeMonthDropDown
		
		#region DropDownButtonDisplayStyle
		/// <summary>
		/// Indicates when the drop down button is displayed
		/// </summary>
		/// <value>Drop down button display style</value>
		public ButtonDisplayStyle DropDownButtonDisplayStyle
		{
			get
			{
				return this.dropDownButtonDisplayStyle;
			}

			set
			{
				// The element is dirtied only on a real change, so setting the same value again
				// does not rebuild child elements.
				if ( this.dropDownButtonDisplayStyle != value )
				{
					this.dropDownButtonDisplayStyle = value;

					if ( null != this.ElementBeingEdited )
					{
						this.ElementBeingEdited.DirtyChildElements( true );
					}
				}
			}
		}
		#endregion DropDownButtonDisplayStyle

		#region SpinButtonDisplayStyle
		/// <summary>
		/// Indicates when the spin button is displayed
		/// </summary>
		/// <returns>Spin button display style</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public ButtonDisplayStyle GetSpinButtonDisplayStyle()
		{
			return this.spinButtonDisplayStyle;
		}

		/// <summary>
		/// Sets when the spin button is displayed
		/// </summary>
		/// <param name="newVal">Spin button display style</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void SetSpinButtonDisplayStyle( ButtonDisplayStyle newVal )
		{
			// Unlike the property setters, this always dirties the child elements, even when the
			// style is unchanged.
			this.spinButtonDisplayStyle = newVal;
			if ( null != this.ElementBeingEdited )
			{
				this.ElementBeingEdited.DirtyChildElements( true );
			}
		}

		#endregion SpinButtonDisplayStyle

		#region DropDownButtonAlignment
		/// <summary>
		/// Indicates where the drop down button will be displayed
		/// </summary>
		/// <value>Drop Down button alignment</value>
		public ButtonAlignment DropDownButtonAlignment
		{
			get
			{
				return this.dropDownButtonAlignment;
			}
			set
			{
				if ( this.dropDownButtonAlignment != value )
				{
					this.dropDownButtonAlignment = value;
					if ( null != this.ElementBeingEdited )
						this.ElementBeingEdited.DirtyChildElements( true );
				}
			}
		}
		#endregion DropDownButtonAlignment

		#region SpinButtonAlignment
		/// <summary>
		/// Indicates where the spin button will be displayed
		/// </summary>
		/// <value>Spin button alignment</value>
		public ButtonAlignment SpinButtonAlignment
		{
			get
			{
				return this.spinButtonAlignment;
			}
			set
			{
				if( this.spinButtonAlignment != value )
				{
					this.spinButtonAlignment = value;
					if ( null != this.ElementBeingEdited )
						this.ElementBeingEdited.DirtyChildElements( true );
				}
			}
		}
		#endregion SpinButtonAlignment

		#region EditorWithMaskValue
		/// <summary>
		/// Indicates the edit value of EditorWithMask.
		/// </summary>
		internal object EditorWithMaskValue
		{		
			get
			{
				return this.GetEditorValue();
			}
			set
			{
				this.EnsureInEditMode();
				MaskedEditElementBeingEdited.SyncOwnerInfo();
				MaskedEditElementBeingEdited.EditInfo.Value = value;
			}
		}
		#endregion EditorWithMaskValue

		#region DropDownListAlignment
		/// <summary>
		/// Drop down list alignment
		/// </summary>
		public Infragistics.Win.DropDownListAlignment DropDownListAlignment
		{
			get { return this.dropdownListAlignment; }
			set
			{
				if ( value != this.dropdownListAlignment )
				{
					// An open drop down is closed before the alignment changes, so it is never
					// shown with the old alignment.
					if ( this.IsInEditMode && this.IsDroppedDown )
					{
						this.CloseUp();
					}
					this.dropdownListAlignment = value;
				}
			}
		}
		#endregion DropDownListAlignment

		/// <summary>
		/// Called when the month display, which is a child of the month drop down called MonthDropDownControl,
		/// looses focus.
		/// </summary>
		internal protected void OnMonthDropDownLeave( )
		{
			// Losing focus in the month display closes the drop down the same way as the close
			// button.
			this.DoCloseUp( );
		}
		
		#region WantsOwnerKeyEvents
		/// <summary>
		/// Indicates that this editor would like to hook into the KeyDown event of
		/// the owner in order to handle specific key combinations.
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				return true;
			}
		}
		#endregion WantsOwnerKeyEvents

		/// <summary>
		/// Implement to handle when the owner's key down event is hooked.  Called only if this editor 
		/// returns true from WantsOwnerKeyEvents.
		/// NOTE: This is only called when the editor is not in edit mode which is part of the optimization
		/// preformed by the ownerKeyDownHook -- the assumption is that when the editor is in edit mode
		/// the editor is the control that has focus and therefore will get/process its own key down
		/// events.
		/// </summary>
		protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
			// A key ProcessKey handles is marked handled and not passed to the base.
			if( ProcessKey( e.KeyData ) )
			{
				e.Handled = true;
				return;
			}
			
			base.OnOwnerKeyDown( sender, e );
		}

		#region SupportsDropDown
		/// <summary>
		/// Determines if the editor supports a drop down window.  If true, the editor will automatically
		/// display a drop down button on an embeddable element of this editor.  If false, the user will
		/// not be able to drop down or close up the editor using any embedded elements.
		/// </summary>
		public override bool SupportsDropDown
		{
			get
			{
				return true;
			}
		}
		#endregion SupportsDropDown

		#region OnBeforeExitEditMode

		/// <summary>
		/// Called before edit mode is exited
		/// </summary>
		/// <param name="cancel">Set to true so that we don't exit edit mode</param>
		/// <param name="forceExit">FocusLost/Hide - Editor is no longer visible. Since this editor has a dropdown it needs to cancel</param>
		/// <param name="applyChanges">Use the value within this method to determine if changes made to the contents should be applied to the data.</param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			// The base may cancel the exit. Then the drop down stays open and the button stays
			// pushed.
			base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);

			if ( cancel )
                return;

			if ( this.ElementBeingEdited != null )
			{
				DateTimeEditorDropDownButtonUIElement ddButton =
					this.ElementBeingEdited.GetDescendant(
						typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

				if ( null != ddButton )
				{
					if ( ddButton.Pushed )
						ddButton.Pushed = false;
				}
			}

			// Closing last means the drop down never outlives edit mode once the exit goes ahead.
			this.CloseUp();
		}

		#endregion // OnBeforeExitEditMode

		#region ICloneable Members

		object ICloneable.Clone()
		{
			DateTimeEditor editor = new DateTimeEditor();
			editor.InitializeFrom(this);
			return editor;
		}

		#endregion

		#region InitializeFrom

		/// <summary>
		/// Initializes this editor from the specified source.
		/// </summary>
		/// <param name="source">Source editor to initialize from.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom (source);

			DateTimeEditor sourceDateTimeEditor = source as DateTimeEditor;

			// A source that is not a DateTimeEditor copies only the base settings. These five
			// button and alignment settings keep their defaults.
			if( sourceDateTimeEditor != null )
			{
				this.dropDownButtonAlignment = sourceDateTimeEditor.dropDownButtonAlignment;
				this.dropDownButtonDisplayStyle = sourceDateTimeEditor.dropDownButtonDisplayStyle;
				this.spinButtonDisplayStyle = sourceDateTimeEditor.spinButtonDisplayStyle;
				this.spinButtonAlignment = sourceDateTimeEditor.spinButtonAlignment;
				this.dropdownListAlignment = sourceDateTimeEditor.dropdownListAlignment;
			}
		}

		#endregion InitializeFrom	
		
		#region Clone

		/// <summary>
		/// Creates a copy of this editor with the specified owner.
		/// </summary>
		/// <param name="defaultOwner">Default owner for the new editor.</param>
		/// <returns>New editor instance.</returns>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			DateTimeEditor editor = new DateTimeEditor( defaultOwner );
			editor.InitializeFrom( this );
			return editor;
		}
		
		#endregion // Clone	 
		
		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessible object that represents this editor.
		/// </summary>
		/// <returns>The <see cref="AccessibleObject"/> of a new <see cref="DateTimeEditorAccessibleObject"/>.</returns>
		public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new DateTimeEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
		}

		#region DateTimeEditorAccessibleObject class

		/// <summary>
		/// AccessibleObject implementation for a <see cref="DateTimeEditor"/>'s UI element.
		/// </summary>
		protected class DateTimeEditorAccessibleObject : EditorWithMask.EditorWithMaskAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new <see cref="DateTimeEditorAccessibleObject"/>.
			/// </summary>
			/// <param name="parent">The parent of the </param>
			public DateTimeEditorAccessibleObject(AccessibleObject parent, DateTimeEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext) : base(parent, editor, owner, ownerContext)
			{
			}

			#endregion Constructor

			#region Base Overrides

			#region Role

			/// <summary>
			/// Gets the <see cref="AccessibleRole"/> of the object.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.ComboBox; }
			}

			#endregion Role

			#region GetChild

			/// <summary>
			/// Retrieves a child accessible object.
			/// </summary>
			/// <param name="index">The index of the child object. </param>
			/// <returns>The <see cref="System.Windows.Forms.AccessibleObject"/> of the child object with the specified index. </returns>
			public override AccessibleObject GetChild(int index)
			{
				// If the DD button is on the left, at the first child
				bool ddOnleft = ((DateTimeEditor)this.Editor).DropDownButtonAlignment == ButtonAlignment.Left;
				// When the drop down button is on the left, it is child 0 and the base children
				// shift up by one. For example, with 3 base children, index 0 is the button and
				// 1..3 map to base 0..2. With the button on the right, 0..2 are the base children
				// and 3 is the button.
				if (ddOnleft && index == 0)
					return this.DropDownButton;

				// Otherwise, take off one of the children if on the left
				if (ddOnleft)
					index--;

				// If the index is now past the embedded editor's children, return the DD button
				int editorChildrenCount = base.GetChildCount();
				if (index == editorChildrenCount && ! ddOnleft)
					return this.DropDownButton;

				// Otherwise, return the child of the embedded editor.
				return base.GetChild(index);
			}

			#endregion GetChild

			#region GetChildCount

			/// <summary>
			/// Retrieves the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// The extra child is the drop down button. It is counted whatever the button's
				// display style.
				return base.GetChildCount() + 1;
			}

			#endregion GetChildCount

			#region GetChildUIElement

			/// <summary>
			/// Gets the child <see cref="UIElement"/> associated with the specified child object.
			/// </summary>
			/// <param name="child">Child object to retrieve the <see cref="UIElement"/> for.</param>
			/// <returns>A <see cref="UIElement"/> or null</returns>
			protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
			{
				if ( dropdownButton != null )
				{
					// This is a reference comparison against the single wrapper kept in
					// dropdownButton. It only matches because DropDownButton creates that wrapper
					// once and reuses it.
					if ((object)this.dropdownButton == (object)child)
					{
						UIElement element = this.UIElement;
						if (element != null)
							return element.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement));
						
						return null;
					}
				}
				return base.GetChildUIElement(child);
			}

			#endregion GetChildUIElement

			#endregion Base Overrides

			#region Properties

			#region DropDownButton

			private AccessibleObject DropDownButton
			{
				get
				{
					// The wrapper is created lazily and then reused, so repeated GetChild calls
					// hand out the same accessible object.
					if (this.dropdownButton == null)
						this.dropdownButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject(this);

					return this.dropdownButton.AccessibleObject;
				}
			}

			#endregion DropDownButton

			#endregion Properties

			#region Private Properties

			private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;

			#endregion Private Properties
		}

		#endregion DateTimeEditorAccessibleObject class

		#endregion // CreateAccessibilityInstance
	}
}
