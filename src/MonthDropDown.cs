#region Using directives

using System;
using System.Drawing;
using System.Timers;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using Infragistics.Win.UltraWinMaskedEdit;

using Infragistics.Shared;
#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// The drop down calendar used by UltraDateTimeEditor.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class MonthDropDown : System.Windows.Forms.MonthCalendar
	{
		#region MonthDropDown

		#region member variables

		private DateTimeEditor editor = null;
		internal System.Windows.Forms.Timer dropdownButtonTimer = null;

		internal bool valueWasInvalidOnDropDown = false;

		protected System.Windows.Forms.Control ownerControl = null;

		internal bool dateWasSelectedByUser = false;

		// True while OnDateChanged is executing.
		// 
		internal bool isInOnDateChanged = false;

		// Shows the window without activating it.
		private const int SW_SHOWNA = 8;

		#endregion // member variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="editor"></param>
		public MonthDropDown(DateTimeEditor editor) : base()
		{
			this.editor = editor;
            // Only one date can be selected; closing the drop-down commits that single date.
            this.MaxSelectionCount = 1;
			// Reading Handle forces the native window to be created now. The value itself is
			// discarded.
			this.Handle.ToInt32();
		}
		#endregion //Constructor

		#region DoDropDown

		internal void DoDropDown( EmbeddableUIElementBase element )
		{
			this.editor = element.Editor as DateTimeEditor;

			// Kept so DoCloseUp can still reach the owner control when the editor no longer has an
			// element being edited.
			this.ownerControl = element.Owner.GetControl( element.OwnerContext ); 

			// Resolve the drop down appearance first and fall back to the
			// owner's default appearance.
			AppearanceData editAppearance = new AppearanceData();
			AppearancePropFlags editPropFlags = 
				AppearancePropFlags.BackColor |
				AppearancePropFlags.ForeColor |
				AppearancePropFlags.FontName |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize |
				AppearancePropFlags.Cursor;

			EmbeddableEditorOwnerBase owner = this.editor.ElementBeingEdited.Owner;
			// The appearance for the drop-down area is tried first. When that resolves nothing,
			// the owner's general appearance is used instead.
			if ( owner.ResolveAppearance( 
				this.editor.ElementBeingEdited.OwnerContext, 
				ref editAppearance, 					
				ref editPropFlags, 
				EmbeddableEditorArea.DropDown ) == false )
				owner.ResolveAppearance( this.editor.ElementBeingEdited.OwnerContext, ref editAppearance, ref editPropFlags );

			// Alpha is forced to 255 unless the control supports a transparent back color. For
			// example, ARGB (128, 10, 20, 30) becomes (255, 10, 20, 30).
			editAppearance.BackColor = this.VerifyColorOpacity( editAppearance.BackColor );
			editAppearance.ForeColor = this.VerifyColorOpacity( editAppearance.ForeColor );

			if ( editAppearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				this.BackColor	= editAppearance.BackColor;
			if ( editAppearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				this.ForeColor	= editAppearance.ForeColor;

			if ( editAppearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
				this.Cursor		= editAppearance.Cursor;

			// We'll always copy the font of the control where the drop-down is located
			this.Font       = this.ownerControl != null ? this.ownerControl.Font : this.Font;
			// The control keeps a clone, and the font returned here is disposed at once. The
			// control therefore owns its own font instance.
			Font resolvedFont = editAppearance.FontData.CreateFont( this.Font );
			if ( null != resolvedFont )
				this.Font = resolvedFont.Clone() as Font;
			if ( null != resolvedFont )
				resolvedFont.Dispose();
			
			// Two pixels are added to each side of a single month. For example, 178 x 154 gives
			// 180 x 156.
			Size size = new Size( this.SingleMonthSize.Width + 2, this.SingleMonthSize.Height + 2 );
			// The calendar opens below the element's bottom-left corner. That point is in the
			// owner control's coordinates and is converted to screen coordinates before the offset
			// is applied.
			Point location = new Point( element.Rect.Left, element.Rect.Bottom );
			location = element.Owner.GetControl( element.OwnerContext ).PointToScreen( location );

			Size dropDownListOffset = element.Owner.GetDropDownListOffset( element.OwnerContext );
			location.X += dropDownListOffset.Width;
			location.Y += dropDownListOffset.Height;

			// Right alignment lines up the right edges. An element 100 wide with a month 180 wide
			// moves X left by 80. Center alignment puts both centers together: X of 10 becomes 10
			// + 50 - 90 = -30.
			if ( this.editor.DropDownListAlignment == DropDownListAlignment.Right )
				location.X -= ( this.SingleMonthSize.Width - element.Rect.Width );
			else if ( this.editor.DropDownListAlignment == DropDownListAlignment.Center )
				location.X = location.X + element.Rect.Width / 2 - this.SingleMonthSize.Width / 2;

			
			DateTime now = System.DateTime.Today;
			// The flag is set whenever the editor value cannot give a date. The calendar then
			// starts on today, and close-up treats picking today as a real choice.
			this.valueWasInvalidOnDropDown = false;

			if ( this.editor.IsValid && null != this.editor.EditorWithMaskValue && 
				this.editor.EditorWithMaskValue != System.DBNull.Value )
			{
				if ( this.editor.EditorWithMaskValue is string )
				{
					string text = this.editor.EditorWithMaskValue as string;
					string format = null;
					IFormatProvider formatProvider = null;
					this.editor.ElementBeingEdited.Owner.GetFormatInfo( this.editor.ElementBeingEdited.OwnerContext, out format, out formatProvider );

					try
					{
						// The editor.ElementBeingEdited could be null.
						//
						if ( null != this.editor.ElementBeingEdited )
						{
							// Use the maskmode of the EditorWithMask and get the
							// editor text in that maskmode which we can then parse.
							//
							string editMask = null;
							MaskMode mode;
							MaskMode literalsMode;
							MaskMode promptMode;
							this.editor.ElementBeingEdited.Owner.GetMaskInfo( editor.ElementBeingEdited.OwnerContext, out editMask, out mode, out literalsMode, out promptMode );
							if ( null != editMask )
							{
								// When a mask is in use, the text is taken in the owner's mask
								// mode, so DateTime.Parse sees the form that mode produces.
								string maskedText = this.editor.GetText( mode );
								if ( null != maskedText )
									text = maskedText;
							}
						}

						now = DateTime.Parse( text, formatProvider );
					}
					catch
					{
						now = DateTime.Today;
						this.valueWasInvalidOnDropDown = true;
					}
				}
				else
				{
					try
					{
						now = (DateTime)this.editor.EditorWithMaskValue;
					}
					catch
					{
						now = DateTime.Today;
						this.valueWasInvalidOnDropDown = true;
					}
				}
			}
			else
			{
				this.valueWasInvalidOnDropDown = true;
			}

			// Use MaxDate and MinDate instead of UpperBound and LowerBound. The
			// UpperBound and LowerBound are legacy properties and obsolete.
			//
			this.MinDate = this.editor.MinDate;
			// The range is set before SetDate, so both the range check and the selection use the
			// editor's limits.
			this.MaxDate = this.editor.MaxDate;

			// A date outside the range is shown as MaxDate, whether it lies before MinDate or
			// after MaxDate.
			if ( this.editor.IsDateInRange( now ) )
				this.SetDate( now );
			else
				this.SetDate( this.editor.MaxDate );
			
			
			Rectangle elementScreenRect = element.Control.RectangleToScreen( element.Rect );

			// Reset before showing, so only choices made during this drop-down count.
			this.dateWasSelectedByUser = false;

			DropDownManager.DropDown( 
				element.Owner.GetControl( element.OwnerContext ) , this, null, 
				new System.EventHandler( this.OnDropDownManagerCloseUp ), 
				elementScreenRect, size, location, false );

			// Display the calendar with out changing the focus.
			// -----------------------------------------------------
            NativeWindowMethods.ShowWindow(this.Handle.ToInt32(), SW_SHOWNA);

			// Flash the drop down button when the drop down is opened so user knows
			// what the month is just dropped down for.
			//
			DateTimeEditorDropDownButtonUIElement dropDownButton = 
				element.GetDescendant( typeof( DateTimeEditorDropDownButtonUIElement ) )
				as DateTimeEditorDropDownButtonUIElement;
			if ( null != dropDownButton )
			{
				// A 150 ms one-shot timer. The tick handler unhooks and disposes it after the
				// first tick.
				this.dropdownButtonTimer = Utilities.CreateTimer();				
				this.dropdownButtonTimer.Tick += new EventHandler( this.OnDropDownButtonTimerTick );
				this.dropdownButtonTimer.Interval = 150;
				this.dropdownButtonTimer.Enabled = true;
			}
		}

		// Flash the drop down button when the drop down is opened so user knows
		// what the month is just dropped down for.
		//
		internal void OnDropDownButtonTimerTick( object sender, EventArgs e )
		{
			// Highlight the drop down button for a short time.
			// 
			if ( null != this.editor.ElementBeingEdited )
			{
				DateTimeEditorDropDownButtonUIElement buttonUIElement = 
					this.editor.ElementBeingEdited.GetDescendant( typeof( DateTimeEditorDropDownButtonUIElement ) )
					as DateTimeEditorDropDownButtonUIElement;

				if ( null != buttonUIElement )
				{
					buttonUIElement.ButtonState = UIElementButtonState.MouseOver;
					buttonUIElement.Invalidate( );
				}
			}

			// The timer is unhooked and disposed after one tick, so the highlight is applied only
			// once per drop-down.
			this.dropdownButtonTimer.Tick -= new EventHandler( this.OnDropDownButtonTimerTick );
			this.dropdownButtonTimer.Dispose( );
			this.dropdownButtonTimer = null;
		}

		internal void OnDropDownManagerCloseUp( object sender, EventArgs e )
		{
			// When the value was invalid, the calendar already shows today. Choosing today does
			// not change the selection, so no DateChanged is raised. Raising it here lets that
			// choice set the editor value.
			if ( this.valueWasInvalidOnDropDown && this.SelectionStart == System.DateTime.Today
                && this.dateWasSelectedByUser )
			{
				// Fire the OnDateChanged which will cause the value to get set.
				// 
				this.OnDateChanged( new DateRangeEventArgs( this.SelectionStart, this.SelectionEnd ) );
			}

			// The drop-down manager is the one closing, so it is not asked to close again.
			this.DoCloseUp( false, true ); 
		}

		internal void DoCloseUp( bool closeDropDownManager, bool callEditorCloseUp )
		{
			// Falls back to the owner control saved in DoDropDown when no element is being edited.
			EmbeddableUIElementBase element = this.editor.ElementBeingEdited;
			Control ownerControl = null != element ? element.Owner.GetControl( element.OwnerContext ) : this.ownerControl;
			if ( closeDropDownManager )
				DropDownManager.CloseDropDown( ownerControl );

			if ( callEditorCloseUp && null != this.editor )
				this.editor.CloseUp( );

			// Runs last, because the editor disposes this drop-down, and nothing after it may use
			// this instance.
			if ( null != this.editor ) 
				this.editor.DisposeMonthDropDown( );
		}
		#endregion //DoDropDown

		#region OnKeyDown

		/// <summary>
		/// Overridden. Called when key is pressed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// The key first goes through the editor's KeyDown event, so handlers can mark it
			// handled and stop all processing here.
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyDownEvent( e );

			if ( e.Handled )
				return;

			// Outside edit mode, any key closes the drop-down.
			if ( null == this.editor.ElementBeingEdited 
				|| false == this.editor.ElementBeingEdited.Editor.IsInEditMode )
			{
				this.DoCloseUp( true, true );
				e.Handled = true;
				return;
			}


			// check for the keys to close the drop down
			else if ( (( e.KeyData & Keys.Alt ) == Keys.Alt && ( ( e.KeyData & Keys.Down ) == Keys.Down || ( e.KeyData & Keys.Up ) == Keys.Up ) )
				|| e.KeyData == Keys.F4)
			{
				this.DoCloseUp( true, true );
				e.Handled = true;
				return;
			}
			else
			{
				switch ( e.KeyData )
				{
					case Keys.Return:
					case Keys.Escape:
						// Return and Escape close the drop-down. The key is marked handled but is
						// still passed to the base class.
						this.DoCloseUp( true, true );
						e.Handled = true; 
						break;
				}
			}

			base.OnKeyDown( e );
		}

		/// <summary>
		/// Overridden. Called when key is released.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyUp( KeyEventArgs e )
		{
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyUpEvent( e );

			if ( e.Handled )
				return;

			base.OnKeyUp( e );
		}

		/// <summary>
		/// Overridden. Called when a key press is registered.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress( KeyPressEventArgs e )
		{
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyPressEvent( e );

			if ( e.Handled )
				return;
			
			base.OnKeyPress( e );
		}
		#endregion //OnKeyDown

		#region OnMouseUp

		/// <summary>
		/// processes a mouse up message.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			System.Windows.Forms.MonthCalendar.HitTestInfo ht = this.HitTest( e.X, e.Y );

			// Clicking a date, a date in the next or previous month, or the today link closes the
			// drop-down. Other areas, such as the month arrows, leave it open.
			if ( ( ht.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date 
				|| ht.HitArea == System.Windows.Forms.MonthCalendar.HitArea.NextMonthDate
				|| ht.HitArea == System.Windows.Forms.MonthCalendar.HitArea.PrevMonthDate
				|| ht.HitArea == System.Windows.Forms.MonthCalendar.HitArea.TodayLink)  
			)
			{
				// The flag is set before DoCloseUp, so the close-up path commits today when the
				// value was invalid and today was clicked.
				if ( this.valueWasInvalidOnDropDown && ht.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date 
					&& this.SelectionStart == System.DateTime.Today )
				{
					this.dateWasSelectedByUser = true;
				}

				this.DoCloseUp( true, true );
			}

			base.OnMouseUp( e );
		}
		#endregion //OnMouseUp

		#region OnDateChanged

		/// <summary>
		/// Overridden. Raises DateChanged event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDateChanged( System.Windows.Forms.DateRangeEventArgs e )
		{
			try
			{
				this.isInOnDateChanged = true;

				// Paired with ResumeCloseOnDeactivate in the finally block, so the resume runs
				// even after the early return or an exception.
				DropDownManager.SuspendCloseOnDeactivate( );

				this.dateWasSelectedByUser = true;

				if ( null == this.editor.ElementBeingEdited )
					return;

				// Raised only while dropped down, before the editor value changes.
				if ( this.editor.IsDroppedDown )
					this.editor.RaiseSelectionChangedEvent( );

				System.DateTime newDate = e.Start;

				try
				{
					System.DateTime oldDate = (System.DateTime)this.editor.EditorWithMaskValue;
					// A time of day on the old value is kept. For example, an old value of
					// 15:45:10 with March 2 picked gives March 2 at 15:45:10. Milliseconds are not
					// carried over. A value that is not a DateTime, such as DBNull, leaves the new
					// date at midnight.
					if ( oldDate.Hour != 0 || oldDate.Minute != 0 || oldDate.Second != 0 )
						newDate = new DateTime( newDate.Year, newDate.Month, newDate.Day, oldDate.Hour, oldDate.Minute, oldDate.Second );
				}
				catch
				{
					// ignoring exceptions
				}

				this.editor.EditorWithMaskValue = newDate;
				
				this.editor.ElementBeingEdited.DirtyChildElements( );
			}
			finally
			{
				// Placed in finally, so the DateChanged event is raised even when no element is
				// being edited.
				base.OnDateChanged( e );

				this.isInOnDateChanged = false;

				DropDownManager.ResumeCloseOnDeactivate( );
			}
		}
		#endregion //OnDateChanged

		#region IsInputKey
		/// <summary>
        /// Overridden. Called from ProccessDialogKey to determine if the key that was/is being processed is a input key that the control wants or not.
		/// </summary>
		/// <param name="keyData">The key to check if the control wants.</param>
		/// <returns>True if control wants the key otherwise false.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// Outside edit mode the drop-down claims no input keys.
			if ( null == this.editor || ! this.editor.IsInEditMode )
				return false;

			if ( base.IsInputKey( keyData ) )
				return true;

			// Keys mapped by the owner, or wanted by the editor, are also treated as input keys,
			// so they reach OnKeyDown and are not taken as dialog keys.
			if ( this.editor.ElementBeingEdited.Owner.IsKeyMapped( keyData, this.editor.ElementBeingEdited ) )
				return true;

			if ( this.editor.IsInputKey( keyData ) )
				return true;

			return false;
		}
		#endregion IsInputKey

		#region VerifyColorOpacity

		internal Color VerifyColorOpacity( Color color )
		{
			if ( GetStyle( ControlStyles.SupportsTransparentBackColor ) )
				return color;
			else
				return Color.FromArgb(255, color);
		}
		#endregion //VerifyColorOpacity

		#endregion MonthDropDown
	} // MonthDropDown

	// Some environments strip the WS_BORDER style from the calendar, so the
	// style is added explicitly here.
	// 
	/// <summary>
	/// Drop down calendar that explicitly includes the WS_BORDER window style.
	/// </summary>
	[ System.ComponentModel.ToolboxItem( false ) ]
	[ System.Runtime.InteropServices.ComVisible(false) ]
	public class MonthDropDownWithUIPermissions : MonthDropDown
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="editor"></param>
		public MonthDropDownWithUIPermissions( DateTimeEditor editor ) : base( editor )
		{
		}
		
		const int WS_BORDER = 0x00800000;

		#region CreateParams

		/// <summary>
		/// Specifies required creation information when creating a control.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// The OR adds the border bit and keeps every style the base class set.
				createParams.Style |= WS_BORDER;
				return createParams;
			}
		}
		#endregion // CreateParams
	}

	#region DateTimeEditorUIElement

	/// <summary>
	/// The main UIElement for UltraDateTimeEditor.
	/// </summary>
	public class DateTimeEditorUIElement : EmbeddableUIElementBase, ISupportsActiveBorders
	{
		/// <summary>
		/// Comments on the class: this element lays out the drop-down button and the mask element
		/// inside itself, and hands appearance, mouse and theme handling to the owner.
		/// </summary>
		internal const int interElementPadding = 1;

		private DateTimeEditor dateTimeEditor = null;
		private bool mouseOver = false;
		private EmbeddableMouseDownEventHandler editorWithMaskMouseDownHandler = null;

		// Prevents PositionChildElements from getting called recursively.
		// 
		private bool inPositionChildElements = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="owner"></param>
		/// <param name="editor"></param>
		/// <param name="ownerContext"></param>
		/// <param name="includeEditElements"></param>
		/// <param name="reserveSpaceForEditElements"></param>
		/// <param name="drawOuterBorders"></param>
		/// <param name="isToolTip"></param>
		public DateTimeEditorUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip ) 
		{
			this.dateTimeEditor = editor as DateTimeEditor;
		}

		#region InitAppearance

		/// <summary>
		/// Deletegated to by the AppearanceHolder to initialize the given instance of the AppearanceData structure with info based on the given flags.
		/// </summary>
		/// <param name="appearance">AppearanceData structure that will be initialized with info.</param>
		/// <param name="requestedPropFlags">Flags indicating what info is requested to be retreived.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			if ( this.IsToolTip )
			{
				// Tooltips use the system info colors. The flags are then cleared so that owner
				// resolution below does not replace them. AlphaLevel is cleared as well, so
				// tooltip colors stay opaque.
				if ( ( AppearancePropFlags.BackColor == ( AppearancePropFlags.BackColor & requestedPropFlags ) ) )
					appearance.BackColor = System.Drawing.SystemColors.Info;

				if ( ( AppearancePropFlags.ForeColor == ( AppearancePropFlags.ForeColor & requestedPropFlags ) ) )
					appearance.ForeColor = System.Drawing.SystemColors.InfoText;

				requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.ForeColor;
				requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.BackColor;
				requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.AlphaLevel;
			}

			// Office XP
			if ( this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP || this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
                // In Office styles the border color is fixed, and its flag is cleared so the owner
                // cannot override it.
                if (this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003)
                    appearance.BorderColor = Office2003Colors.ToolBorder;
                else
				    appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
				requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.BorderColor;
			}

			Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, this.IsHotTracking );

			// AppStyling - Support Theming in this element
			UltraControlBase ultraControl = this.Owner.GetControl( this.OwnerContext ) as UltraControlBase;
			if ( this.DrawOuterBorders && XPThemes.IsThemeActive && ultraControl != null && ultraControl.SupportThemes )
			{
				bool readOnly = this.Owner.IsReadOnly( this.OwnerContext );

				// The theme fill applies only when BackColor is still requested and was not set by
				// the owner.
				if ( ( requestedPropFlags & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = readOnly ? 
						XPThemes.Edit.EditFillColorReadOnly
						: XPThemes.Edit.EditFillColor;

					requestedPropFlags &= ~AppearancePropFlags.BackColor;
				}
			}
		}
		#endregion // InitAppearance

		#region PositionChildElements
		
		/// <summary>
		/// override - Implement this function to position any child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The inPositionChildElements flag prevents PositionChildElements
			// from getting called recursively.
			// 
			try
			{
				this.inPositionChildElements					= true;

				UIElementsCollection oldChildElements			= this.childElementsCollection;
				DateTimeEditor dateTimeEditor					= this.Editor as DateTimeEditor;
				EmbeddableElementDisplayStyle displayStyle		= this.DisplayStyle;

				// Cleared so ChildElements starts empty. Elements from the old collection are
				// reused through ExtractExistingElement.
				if( null != this.childElementsCollection ) 
					this.childElementsCollection				= null;

				// get all the feature info
				dateTimeEditor.UpdateEditorWithMaskSpinButtonDisplayStyle( this );

				// AppStyling
				EditorWithMaskEmbeddableUIElement editorWithMaskElement 
					= (EditorWithMaskEmbeddableUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( EditorWithMaskEmbeddableUIElement ), true );

				if ( null == editorWithMaskElement )
					editorWithMaskElement = new EditorWithMaskEmbeddableUIElement( this, this.Owner, this.Editor, this.OwnerContext, 
						this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip );

				else
				{
					// The old subscription is removed before a new one is added, so a reused
					// element always has exactly one mouse-down handler.
					editorWithMaskElement.MouseDown -= this.editorWithMaskMouseDownHandler;
					editorWithMaskElement.Initialize( this.Owner, this.Editor, this.OwnerContext, 
						this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip );

					this.editorWithMaskMouseDownHandler = new EmbeddableMouseDownEventHandler( this.OnEditorWithMaskMouseDown );
					editorWithMaskElement.MouseDown += this.editorWithMaskMouseDownHandler;
				}

				// Matches how far ClientRect shrinks the rectangle on each side: 2 for Office2000,
				// 1 for OfficeXP and Office2003, and 0 otherwise.
				int borderWidth = 0;
				if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
					borderWidth = 2;
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003)
					borderWidth = 1;

				int dropDownButtonElementWidth = 0;
				if ( this.IncludeEditElements
					&& this.ShouldDisplayDropDownButton )
				{
					// AppStyling
					DateTimeEditorDropDownButtonUIElement dropDownButtonElement 
						= (DateTimeEditorDropDownButtonUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( DateTimeEditorDropDownButtonUIElement ), true );

					if ( null == dropDownButtonElement )
						dropDownButtonElement = new DateTimeEditorDropDownButtonUIElement( this );

					dropDownButtonElementWidth = dropDownButtonElement.ButtonWidth;

					// AppStyling
					if ( DisplayStyle == EmbeddableElementDisplayStyle.Standard )
					{
						// Alignment of the drop down button.
						// 
						int left = this.ClientRect.Right - dropDownButtonElementWidth;
						if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
							left = this.ClientRect.Left;
						
						// In Standard style the button sits inside the borders at full client
						// height.
						dropDownButtonElement.Rect = new Rectangle( left, this.ClientRect.Top, dropDownButtonElementWidth, this.ClientRect.Height );
					}
					else
					{
						// Alignment of the drop down button.
						// 
						int left = this.Rect.Right - dropDownButtonElementWidth - borderWidth;
						if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
							left = this.Rect.Left + borderWidth;
						
						// AppStyling
						dropDownButtonElement.Rect = new Rectangle( left, this.Rect.Top + borderWidth, dropDownButtonElementWidth, this.Rect.Height - 2 * borderWidth );
					}

					// The button is added before the mask element.
					this.ChildElements.Add( dropDownButtonElement );
				}


				int editorWithMaskElementWidth = 0;
				if ( ( this.IncludeEditElements && this.ShouldDisplayDropDownButton )
					|| this.ReserveSpaceForEditElements )
					editorWithMaskElementWidth = dropDownButtonElementWidth;

				int contentAreaParticipatingSpace = 0;
				if ( this.IsToolTip || ( this.ShouldDisplaySpinButtons && dateTimeEditor.SpinButtonAlignment == ButtonAlignment.Left ) )
				{
					contentAreaParticipatingSpace = 0;
				}

				Rectangle clientRect = this.ClientRect;
				int left_editMask = clientRect.Left + contentAreaParticipatingSpace;

				// AppStyling
				if ( displayStyle == EmbeddableElementDisplayStyle.Standard )
				{
					// Alignment of the drop down button.
					// 
					if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
						left_editMask += editorWithMaskElementWidth;

					// borderWidth is always 0 in Standard style, so the mask element takes the
					// client width minus the button. For example, 116 - 17 gives 99.
					editorWithMaskElement.Rect = new Rectangle( left_editMask, clientRect.Top, 
						clientRect.Width - ( editorWithMaskElementWidth + contentAreaParticipatingSpace ) - borderWidth,
						clientRect.Height );
				}
				else
				{
					// Alignment of the drop down button.
					// 
					if ( dateTimeEditor.DropDownButtonAlignment == ButtonAlignment.Left )
						left_editMask += editorWithMaskElementWidth;

					// For example, with Rect 120 wide, a 17-pixel button and a 1-pixel border, the
					// width is 120 - 17 - 2 = 101.
					editorWithMaskElement.Rect = new Rectangle( left_editMask, this.Rect.Top + borderWidth, 
						this.Rect.Width - editorWithMaskElementWidth - 2 * borderWidth, this.Rect.Height - 2 * borderWidth );
				}

				this.ChildElements.Add( editorWithMaskElement );
			}
			finally
			{
				this.inPositionChildElements			= false;
			}
		}
		#endregion PositionChildElements

		#region ShouldDisplayDropDownButton
		internal bool ShouldDisplayDropDownButton
		{
			get
			{
				DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

				if ( null == dateTimeEditor )
					return false;

				if ( dateTimeEditor.DropDownButtonDisplayStyle == ButtonDisplayStyle.Always )
					return true;
				else if ( dateTimeEditor.DropDownButtonDisplayStyle == ButtonDisplayStyle.Never )
					return false;
				else if ( dateTimeEditor.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter )
				{
					// With OnMouseEnter, the button is always shown in design mode and in edit
					// mode. Otherwise it is shown only while the mouse is over the element.
					// Unrecognized styles hide it.
					if ( this.Owner.DesignMode
						|| dateTimeEditor.IsInEditMode )
						return true;

					return this.IsMouseOver;
				}
				else
					return false;
			}
		}
		#endregion // ShouldDisplayDropDownButton
		
		#region ShouldDisplaySpinButtons
		internal bool ShouldDisplaySpinButtons
		{
			get
			{
				DateTimeEditor dateTimeEditor = this.Editor as DateTimeEditor;

				if ( null == dateTimeEditor )
					return false;

				if ( dateTimeEditor.GetSpinButtonDisplayStyle( ) == ButtonDisplayStyle.Always )
					return true;
				else if ( dateTimeEditor.GetSpinButtonDisplayStyle( ) == ButtonDisplayStyle.Never )
					return false;
				else if ( dateTimeEditor.GetSpinButtonDisplayStyle( ) == ButtonDisplayStyle.OnMouseEnter )
				{
					// The rule for OnMouseEnter is the same as for the drop-down button.
					if ( this.Owner.DesignMode
						|| dateTimeEditor.IsInEditMode )
						return true;

					return this.IsMouseOver;
				}
				else
					return false;
			}
		}
		#endregion // ShouldDisplaySpinButtons

		#region OnBeforeDraw
		
		// Reposition the child elements before drawing unless positioning is
		// already in progress.
		// 
		/// <summary>
		/// Called before Draw.
		/// </summary>
		protected override void OnBeforeDraw( )
		{
			if ( ! this.inPositionChildElements )
				this.DirtyChildElements( false );

			base.OnBeforeDraw( );
		}
		#endregion // OnBeforeDraw

		#region OnEditorWithMaskMouseDown
		private void OnEditorWithMaskMouseDown( object sender, EmbeddableMouseDownEventArgs e )
		{
			// The editor goes into the edit mode when it gets left clicked on,
			// irrespective of the value of EnterEditModeOnClick property.
			//
			if ( MouseButtons.Left == e.MouseArgs.Button )
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;
				if ( ! editor.IsInEditMode )
					editor.EnterEditMode( this );
			}
		}
		#endregion //OnEditorMouseDown

		#region ISupportsActiveBorders
		//AppStyling - Implement interface to provide the DisplayStyle and MouseOver values;
		EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
		{
			get
			{
				return this.DisplayStyle;
			}
		}

		bool ISupportsActiveBorders.IsMouseOver
		{
			get
			{
				return this.IsMouseOver;
			}
		}

		Color ISupportsActiveBorders.BackColor
		{
			get
			{
				return this.GetBackColor( );
			}
		}

		void ISupportsActiveBorders.ResolveButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// When the owner resolves nothing for the button area, the editor's default button
			// appearance is used.
			if ( !this.Owner.ResolveAppearance( this.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking ) )
				this.dateTimeEditor.ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
		}
		#endregion // ISupportsActiveBorders		

		/// <summary>
		/// Returns the display style of the UltraEditor.
		/// </summary>
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}

		/// <summary>
		/// Specifies if mouse is over the element or not.
		/// </summary>
		internal bool IsMouseOver
		{
			get
			{
				return this.mouseOver;
			}
		}

		internal Color GetBackColor( )
		{
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor;

			this.InitAppearance( ref appearance, ref flags );

			return appearance.BackColor;
		}

		internal Color GetForeColor( )
		{
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.ForeColor;

			this.InitAppearance( ref appearance, ref flags );

			return appearance.ForeColor;
		}

		internal Rectangle ClientRect
		{
			get
			{
				if( DisplayStyle == EmbeddableElementDisplayStyle.Standard )
					return this.RectInsideBorders;

				Rectangle clientRect = this.Rect;

				// For example, a 120 x 20 rectangle shrinks to 118 x 18 in OfficeXP and
				// Office2003, and to 116 x 16 in Office2000.
				if( this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP || this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003)
					clientRect.Inflate( -1, -1 );
				else if( DisplayStyle == EmbeddableElementDisplayStyle.Office2000 )
					clientRect.Inflate( -2, -2 );

				return clientRect;
			}
		}

		/// <summary>
		/// Overridden. Called when this element gets hot tracked.
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			// The flag is set before repositioning, because whether an OnMouseEnter button is
			// shown depends on IsMouseOver.
			this.mouseOver = true;

			base.OnMouseEnter( );

			this.DirtyChildElements( );
		}
		
		/// <summary>
		/// Overridden. Called when this element gets un hot tracked.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			// Cleared before repositioning, so an OnMouseEnter button is hidden again.
			this.mouseOver = false;

			base.OnMouseLeave( );

			this.DirtyChildElements( );
		}

		// AppStyling
		// Expose the border style explicitly
		//
		/// <summary>
		/// Gets or sets the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return EditorWithText.CalculateBorderStyle( this );
			}
			// The border style is always computed, so an assigned value has no effect.
			set
			{
				// do nothing
			}
		}
		
		/// <summary>
		/// Overridden. Used by the element to notify the parent element that a mouse down action occured on it.
		/// </summary>
		/// <param name="e">Contains information about what mouse buttons were down and the location of the mouse event.</param>
		/// <param name="adjustableArea">This parameter indicates whether or not the mouse is in a resizing area between two elements.</param>
		/// <param name="captureMouseForElement">UIElement to capture the mouse for. The UIElementsCollection will automatically set the CaptureMouse property on this UIElement.</param>
		/// <returns>True if the element has handled the mouse down message and no futher processing is nessesary by its parent.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// In design mode the mouse-down event is not raised and edit mode is not entered.
			if ( this.Owner != null && this.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			bool notifyParentElement = false;
			bool eatMessage = false;

			EmbeddableMouseDownEventArgs mouseDownArgs 
				= new EmbeddableMouseDownEventArgs( this, false, e, false, false );
			// Raised first, so handlers can set EatMessage or NotifyParentElement before the
			// default handling runs.
			this.RaiseMouseDownEvent( mouseDownArgs );
			eatMessage = mouseDownArgs.EatMessage;
			notifyParentElement = mouseDownArgs.NotifyParentElement;

			if ( MouseButtons.Left == e.Button )
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;

				// Check for the EnterEditModeOnClick before entering edit mode.
				// 
				if ( ! editor.IsInEditMode && this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
					editor.EnterEditMode( this );

				// When the message is eaten, or the parent is not to be notified, the base class
				// is skipped.
				if ( eatMessage || ! notifyParentElement )
					return eatMessage;

				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}
			else
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Determines whether the editor is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Indicates whether the data is fully visible. It compares the size needed by the 
		/// data to the size in which the data is going to be drawn. If the size needed by
		/// the data exceeds the available size, then it is not fully visible. This is useful in
		/// deciding whether to display tool tips or not. 
		/// </summary>
		/// <remarks>
        /// <p class="body">This property is used by UltraWinGrid to decide whether to display the tool tip. If a cell's element is 
        /// fully visible then we don't display a tool tip. This property is also used by the elements to decide whether
        /// to provide the texts being displayed in a separate property.</p>
        /// <p class="body">AccessibleObject also uses this property to determine if the text string is truncated and should be returned
        /// in the accessibility TextValue property.</p>
		/// </remarks>
		public override bool IsDataFullyVisible
		{
			get
			{
                // Without a mask element there is nothing to measure, so the data counts as not
                // fully visible.
                if ((this.GetDescendant(typeof(EditorWithMaskEmbeddableUIElement)) as EditorWithMaskEmbeddableUIElement) == null)
				    return false;

				return ( (EmbeddableUIElementBase)this.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) ) ).IsDataFullyVisible;
			}
		}

		// AppStyling - Support Theming in this element
		//
		/// <summary>
		/// Called to allow an element to draw according to the requirements of the current theme, whatever it might be.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> object encapsulating parameters that may be used in the drawing.</param>
		/// <returns>A value of true indicates that the element has been successfully drawn, and that no further default drawing is necessary. 
		/// This value is ignored if <see cref="ControlUIElementBase.VS2005Style"/> mode is turned on.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			UltraControlBase ultraControl = this.Control as UltraControlBase;
			// Themed drawing is used only for an UltraControlBase with themes on, in Standard
			// style, with outer borders drawn. In every other case it returns false so the default
			// drawing runs.
			if ( ultraControl == null || !ultraControl.SupportThemes )
				return false;

			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			if ( !this.DrawOuterBorders )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
			{
				editState = ThemedEdit.EditState.ReadOnly;
			}

			// Checked after read-only, so a control that is both disabled and read-only is drawn
			// as disabled.
			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
			{
				editState = ThemedEdit.EditState.Disabled;
			}

			return XPThemes.Edit.DrawEditArea( editState, ref drawParams, this.Rect, drawParams.InvalidRect );
		}
	}
	#endregion	
}
