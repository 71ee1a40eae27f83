/*
 * Shows a tooltip window in one of two modes. When a custom ToolTipForm can be created it holds
 * either text, which is split into lines, measured, framed by a border and margins and placed on
 * screen, or a hosted editor renderer control. When form creation fails, a plain WinForms ToolTip
 * attached to the owning control is used instead. Every Show overload computes bounds, usually
 * through LocationAdjustInfo and FitRectOnDesktop, and then ends in DelayAndShow, which either
 * shows at once or arms an initial-delay timer. ShowNoActivate starts the auto-pop timer, whose
 * tick calls Hide. The measured size is cached until a layout property sets requiredSizeDirty.
 */
namespace Infragistics.Win
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Security;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Shared;

	#endregion // Using directives
#pragma warning disable 0618
	public partial class ToolTip : Infragistics.Shared.DisposableObject
	{
		#region Private/Internal Methods

		#region Private Methods
		#region ToolTipForm Creation
		/// <summary>
		/// Tries ToolTipFormEx first with UnmanagedCode asserted. If anything throws, it reverts
		/// that assert and tries a plain ToolTipForm with AllWindows UI permission asserted. It
		/// returns null only when both attempts throw, and the constructor treats null as the
		/// signal to fall back to a WinForms ToolTip.
		/// </summary>
		private ToolTipForm GetNewToolTipForm( Control owningControl )
		{
			// Records whether the first Assert succeeded, so the catch block only reverts an
			// assert that is actually in place.
			bool revertAssert = false;
			try
			{
				// let's try to create the form with assert unmanaged code
				//
				SecurityPermission secPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				secPermission.Assert();
				revertAssert = true;
				return CreateToolTipFormEx( owningControl );
			}
			catch ( Exception )
			{
				try
				{
					// A stack frame can hold only one active Assert, so the first one must be
					// reverted before the UI permission is asserted.
					if ( revertAssert ) 
						CodeAccessPermission.RevertAssert();

					UIPermission uiPerm =  new UIPermission( UIPermissionWindow.AllWindows );
					uiPerm.Assert();
					return CreateToolTipForm( owningControl );
				}
				catch ( Exception )
				{}
			}
			// Reached only when both creation attempts threw.
			return null;
		}

		private ToolTipForm CreateToolTipFormEx( Control owningControl )
		{
			return new ToolTipFormEx( this, owningControl );
		}

		private ToolTipForm CreateToolTipForm( Control owningControl )
		{
			return new ToolTipForm( this, owningControl );
		}
		#endregion	ToolTipForm Creation

		/// <summary>
		/// Marks the cached size as stale. The next CalcRequiredSize or AdjustDimensions call then
		/// measures the text again instead of reusing lastCalculatedRequiredSize.
		/// </summary>
		private void DirtyRequiredSize ()
		{
			requiredSizeDirty = true;
		}

		private bool IsRequiredSizeDirty
		{
			get
			{
				return requiredSizeDirty;
			}
		}

		#endregion	//Private Methods

		#region Internal Methods
		internal void Reset()
		{
			ResetAdjustInfo();
		}

		/// <summary>
		/// Restores the default placement: no maximum width, X, Y and width all adjusted, no
		/// exclusion area, no target location, and right alignment following the system menu
		/// alignment.
		/// </summary>
		internal void ResetAdjustInfo()
		{
			adjustInfo = CreateDefaultAdjustInfo();
		}

		private LocationAdjustInfo CreateDefaultAdjustInfo()
		{
			return CreateAdjustInfo( 0, true, true, true, Rectangle.Empty, false, false, Point.Empty, SystemInformation.RightAlignedMenus );
		}
		#endregion	//Internal Methods

		#endregion	//Private/Internal Methods
		
	#region Private Variables

		#region Nested Structs

		/// <summary>
		/// Placement rules for a tooltip rectangle. The adjust flags let FitRectOnDesktop push each
		/// axis back onto the screen and clamp the width. The exclude flags with exclusionRect keep
		/// the rectangle beside that area. originalTargetLocation with rightAligned lets
		/// AdjustDimensions move the rectangle left by its own width. The whole struct is also
		/// handed to CalcLineRect when lines are measured.
		/// </summary>
		private struct LocationAdjustInfo
		{
			internal bool adjustX;
			internal bool adjustY;
			internal bool adjustWidth;
			internal int  maxWidth;
			internal bool excludeX;
			internal bool excludeY;
			internal Rectangle exclusionRect;
			internal Point originalTargetLocation;
			internal bool rightAligned;
		}

		/// <summary>
		/// Placement from the last text Show or Reset. OnPropertyChanged reuses it to re-lay out a
		/// visible form, and OnPaint uses it to measure lines. Show(Point, bool) replaces only the
		/// target location and alignment and keeps the other fields.
		/// </summary>
		private LocationAdjustInfo adjustInfo;
		#endregion // Nested Structs

		#region Instance Variable Declarations
		/// <summary>
		/// Null means fallback mode. In that mode ttp is the object that actually shows the text,
		/// and every form-based property becomes a no-op.
		/// </summary>
		private ToolTipForm form					 = null;
		private System.Windows.Forms.ToolTip ttp	 = null;
		private Control owningControl			 = null;
		private string  toolTipText				 = null;
		private StringFormat stringFormat		 = null;

		// Margins
		private int leftMargin = 1, rightMargin = 1, topMargin = 1, bottomMargin = 1;
	
		// Timer-ish stuff
		private int autoPopDelay	= 5000;
		/// <summary>
		/// Auto-pop timer, created on first use by StartAutoPopTimer. Its tick hides the tooltip.
		/// </summary>
		private System.Windows.Forms.Timer timer  = null;
		/// <summary>
		/// Created on first use by DelayAndShow when InitialDelay is not zero. It is restarted on
		/// every show request.
		/// </summary>
		private System.Windows.Forms.Timer initialDelayTimer  = null;
		/// <summary>
		/// Delay in milliseconds before showing. Zero makes DelayAndShow show immediately.
		/// </summary>
		private int initialDelay				= 0;
		
		// Some display related info
		private ToolTipBorderStyle	borderStyle	 = ToolTipBorderStyle.Solid;
		private Font toolTipFont				 = null;
		private Color backColor					 = SystemColors.Info;
		private Color foreColor					 = SystemColors.InfoText;
		private EmbeddableEditorRendererControl embeddableEditorRendererControl = null;

		// local state
		private bool requiredSizeDirty			= true;
		/// <summary>
		/// Meaningful only while requiredSizeDirty is false. Only CalcRequiredSize clears that flag
		/// and stores this size.
		/// </summary>
		private Size lastCalculatedRequiredSize	= Size.Empty;

		private int tmp = 0;

		// SetWindowPos arguments
		private const int HWND_TOPMOST			= -1;
		/// <summary>
		/// These are combined in NativeShowWindow so that SetWindowPos shows the window topmost
		/// without moving, sizing or activating it and without reordering its owner.
		/// </summary>
		private const int SWP_NOSIZE			= 0x0001;
		private const int SWP_NOMOVE			= 0x0002;
		private const int SWP_NOACTIVATE		= 0x0010;
		private const int SWP_SHOWWINDOW		= 0x0040;
		private const int SWP_NOOWNERZORDER		= 0x0200;
		private const int SWP_NOSENDCHANGING	= 0x0400;
		#endregion	//Instance Variables
        #endregion //Private Variables
#pragma warning restore 0618
		#region Constructor

		/// <summary>
		/// The form is created first, and if that fails the WinForms ToolTip is set up instead.
		/// Reset runs last so adjustInfo holds the default placement before any Show overload reads
		/// it.
		/// </summary>
		public ToolTip( Control owningControl )
		{
			form = GetNewToolTipForm( owningControl );
			if ( form == null )
            {
				ttp = new System.Windows.Forms.ToolTip();
				// Setting AutomaticDelay to zero also sets the ToolTip's derived delay values to
				// zero.
				ttp.AutomaticDelay = 0;
			}
			else
			{
				form.AccessibleName = this.ToolTipText;
			}
			
			this.owningControl = owningControl;

			Reset();
		}

		#endregion	//Constructor

	#region Properties

		#region Public Properties

        /// <summary>
        /// Forwards to the form. In fallback mode it reads false and ignores writes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool DisplayShadow
        {
            get
            {
                if (null == this.form)
                    return false;
                return this.form.DisplayShadow;
            }
            set
            {
                if (null != this.form)
                    this.form.DisplayShadow = value;
            }
        }

		/// <summary>
		/// Returns the tooltip form itself, not the owning control, so it is null in fallback mode.
		/// InitialDelayExpired checks this value for disposal.
		/// </summary>
		public Control Control
		{
			get
			{
				return form;
			}
		}

		/// <summary>
		/// Setting the same non-null text returns early. A null value always passes that check and
		/// is stored as an empty string. Any change dirties the cached size and, if the form is
		/// visible, re-lays out and repaints it at once.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				return toolTipText;
			}
			set
			{
				if(value != null && value.Equals(toolTipText))
					return;

				toolTipText = null == value ? string.Empty : value;
				if ( form != null )
					form.AccessibleName = value;

				OnPropertyChanged();
			}
		}

		public System.Windows.Forms.Form Owner
		{
			get
			{
				if ( form == null )
					return null;

				return form.Owner;
			}
			set
			{
				if ( form != null )
					form.Owner = value;
			}
		}

		public Control OwningControl
		{
			get
			{
				return owningControl;
			}
		}

		/// <summary>
		/// Colors are read only by OnPaint, so a change shows on the next paint and does not affect
		/// the cached size.
		/// </summary>
		public Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				backColor = value;
			}
		}

		public Color ForeColor
		{
			get
			{
				return foreColor;
			}
			set
			{
				foreColor = value;
			}
		}

		/// <summary>
		/// Forwards to the form. In fallback mode it reads false and ignores writes.
		/// </summary>
		public bool TopMost
		{
			get
			{
				if ( form == null )
					return false;
				return form.TopMost; 
			}
			set 
			{
				if ( form != null )
					form.TopMost = value;
			}
		}

		#endregion //Public Properties

		#region Private Properties


		/// <summary>
		/// Called by every layout-affecting setter. If the form is visible, its current screen
		/// bounds are re-measured with the stored adjustInfo, and Invalidate followed by Update
		/// repaints it synchronously instead of waiting for the message queue.
		/// </summary>
		private void OnPropertyChanged ()
		{
			DirtyRequiredSize();

			if ( form != null && form.Visible )
			{
				ReAdjustForm( InternalAbsoluteBounds, adjustInfo );
				form.Invalidate();
				form.Update();
			}
		}

		/// <summary>
		/// Created once on first use and shared by every DrawString call in OnPaint. Text is drawn
		/// from the top-left corner and trimmed at word boundaries, and trailing spaces count
		/// toward the measured width.
		/// </summary>
		private StringFormat StringFormat
		{
			get
			{
				if ( stringFormat == null )
				{
					stringFormat = new StringFormat( StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.FitBlackBox );
					stringFormat.Alignment	   = StringAlignment.Near;
					stringFormat.LineAlignment   = StringAlignment.Near;
					stringFormat.Trimming		   = StringTrimming.Word;
				}

				return stringFormat;
			}
		}
		#endregion	//Private Properties
		#endregion	//Properties

	#region Methods

		#region Public Methods

		#region Public Instance Methods
		/// <summary>
		/// Assigns all four margins with a single re-layout when any of them differs. Unlike the
		/// individual margin setters, it does not reject negative values.
		/// </summary>
		public void SetMargin( int leftMargin, int rightMargin, int topMargin, int bottomMargin )
		{
			if ( this.leftMargin != leftMargin || this.rightMargin != rightMargin || this.topMargin != topMargin || this.bottomMargin != bottomMargin )
			{
				this.leftMargin = leftMargin;
				this.rightMargin = rightMargin;
				this.topMargin = topMargin;
				this.bottomMargin = bottomMargin;

				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Negative values throw, and assigning the current value does not trigger a re-layout. The
		/// other three margin properties follow the same rules.
		/// </summary>
		public int LeftMargin
		{
			get
			{
				return this.leftMargin;
			}
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException(
						SR.GetString("LE_ArgumentOutOfRangeException_93"), value,
						SR.GetString("LE_ArgumentOutOfRangeException_94") );

				if ( this.leftMargin != value )
				{
					this.leftMargin = value;  

					OnPropertyChanged();
				}
			}
		}

		public int RightMargin
		{
			get
			{
				return this.rightMargin;
			}
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_95"),
							value, SR.GetString("LE_ArgumentOutOfRangeException_96"));

				if ( this.rightMargin != value )
				{
					this.rightMargin = value;  

					OnPropertyChanged();
				}
			}
		}

		public int TopMargin
		{
			get
			{
				return this.topMargin;
			}
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_97"), value,
										SR.GetString("LE_ArgumentOutOfRangeException_98"));

				if ( this.topMargin != value )
				{
					this.topMargin = value;  

					OnPropertyChanged();
				}
			}
		}

		public int BottomMargin
		{
			get
			{
				return this.bottomMargin;
			}
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_99"), value,
										SR.GetString("LE_ArgumentOutOfRangeException_100"));

				if ( this.bottomMargin != value )
				{
					this.bottomMargin = value;  

					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Read by DelayAndShow when a show is requested. Changing it does not alter an
		/// initial-delay timer that is already running.
		/// </summary>
		public int InitialDelay
		{
			get
			{
				return this.initialDelay;
			}
			set
			{
				this.initialDelay = value;
			}
		}

		/// <summary>
		/// Read only at paint time. The border thickness used in layout is always one pixel
		/// whatever style is chosen.
		/// </summary>
		public ToolTipBorderStyle BorderStyle
		{
			get 
			{ 
				return borderStyle; 
			}
			set 
			{ 
				borderStyle = value; 
			}
		}

		/// <summary>
		/// In fallback mode this reads Control.DefaultFont and ignores writes. The setter gives the
		/// form a copy of the font, so the caller keeps ownership of the original. The copy is
		/// tracked in toolTipFont, the previous copy is disposed, and OnDispose disposes the last
		/// one.
		/// </summary>
		public Font Font
		{
			get
			{ 
				if ( form != null )
					return form.Font;
				else
					return Control.DefaultFont;
			}
			set
			{
				if ( form == null )
					return;

				if ( value != form.Font )
				{
					form.Font = new Font( value, value.Style );
					if ( !object.ReferenceEquals( toolTipFont, form.Font ) )
					{
						// dispose earlier font that we created in the prop setter 
						if ( toolTipFont != null )
							toolTipFont.Dispose();

						toolTipFont = form.Font;
					}
				}
			}
		}
		#endregion	//Public Instance Methods

		#endregion	//Public Methods

		#region Internal Methods

		#region Internal Static Methods

		/// <summary>
		/// Fits the rectangle on screen with width clamping and no exclusion area.
		/// </summary>
		internal static void FitRectOnDesktop( ref Rectangle rect, bool adjustX, bool adjustY  )
		{
			FitRectOnDesktop( ref rect, adjustX, adjustY, true, Rectangle.Empty, false, false );
		}

		/// <summary>
		/// Wraps the arguments in a LocationAdjustInfo with maxWidth 0 and no target location, then
		/// runs the shared fitting logic.
		/// </summary>
		internal static void FitRectOnDesktop( ref Rectangle rect, bool adjustX, bool adjustY, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			LocationAdjustInfo adjustInfo = CreateAdjustInfo( 0, adjustX, adjustY, adjustWidth, exclusionRect, excludeX, excludeY, Point.Empty, SystemInformation.RightAlignedMenus );
			FitRectOnDesktop( ref rect, adjustInfo );
		}

		/// <summary>
		/// The working area is used as the limit only when it already contains the rectangle;
		/// otherwise the full screen bounds are used. For each enabled axis the rectangle is first
		/// pushed off the exclusion area toward the side it started on, then shifted back inside
		/// the desktop edge and pushed off again. If it still overflows, it is placed against the
		/// exclusion area's other side. Example on desktop 0..1000 with exclusion 900..960: X 950
		/// width 100 moves to 960, is pulled back to 900, is pushed to 960 again, and ends at
		/// 800..900.
		/// </summary>
		private static void FitRectOnDesktop( ref Rectangle rect, LocationAdjustInfo adjustInfo )
		{
			Screen screen = Utilities.ScreenFromRectangle( rect );

			Rectangle desktop;
			// Contains is true only when the whole rectangle lies inside the working area, so a
			// rectangle already crossing the taskbar is fitted against the full screen.
			if ( screen.WorkingArea.Contains( rect ) )
				desktop = screen.WorkingArea;
			else
				desktop = screen.Bounds;

			if ( adjustInfo.adjustX )
			{
				// Make sure the rect shows up relative to the exclusion rect 
				// and do not try to fit the rest of window on the desktop since this
				// would force the exclusion rect to be overridden
				//
				if ( adjustInfo.excludeX )
				{
					if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
					{
						if ( rect.Left < adjustInfo.exclusionRect.Left )
							rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
						else
							rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );
					}
				}
				
				if ( desktop.Right < rect.Right )
				{
					rect.Offset( ( desktop.Right - rect.Right ), 0 );
					if ( adjustInfo.excludeX )
					{
						if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Left < adjustInfo.exclusionRect.Left )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
							else
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );

							// if this was a forced adjustment and we can't fully fit it,
							// let's overlap the exclusionRect
							if ( desktop.Right < rect.Right )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
						}
					}
				}

				if ( desktop.Left > rect.Left )
				{
					rect.Offset( ( desktop.Left - rect.Left ), 0 );
					if ( adjustInfo.excludeX )
					{
						if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Left < adjustInfo.exclusionRect.Left )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
							else
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );

							// if this was a forced adjustment and we can't fully fit it,
							// let's overlap the exclusionRect
							if ( desktop.Left > rect.Left )
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );
						}
					}
				}
				
			}

			if ( adjustInfo.adjustY )
			{
				// Make sure the rect shows up relative to the exclusion rect 
				// and do not try to fit the rest of window on the desktop since this
				// would force the exclusion rect to be overridden
				//
				if ( adjustInfo.excludeY )
				{
					if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
					{
						if ( rect.Top < adjustInfo.exclusionRect.Top )
							rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
						else
							rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );
					}
				}

				if ( desktop.Bottom < rect.Bottom )
				{
					rect.Offset( 0, ( desktop.Bottom - rect.Bottom ) );
					if ( adjustInfo.excludeY )
					{
						if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Top < adjustInfo.exclusionRect.Top )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
							else
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );

							// if this was a forced adjustment and we can't fully fit it,
							// let's overlap the exclusionRect
							if ( desktop.Bottom < rect.Bottom )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
						}
					}
				}

				if ( desktop.Top > rect.Top )
				{
					rect.Offset( 0, ( desktop.Top - rect.Top ) );
					if ( adjustInfo.excludeY )
					{
						if ( !System.Drawing.Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Top < adjustInfo.exclusionRect.Top )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
							else
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );

							// if this was a forced adjustment and we can't fully fit it,
							// let's overlap the exclusionRect
							if ( desktop.Top > rect.Top )
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );
						}
					}
				}
			}

			// Runs after both axes have been positioned. Width is clamped to the desktop width,
			// and if the X axis was not adjusted, a right edge past the desktop is trimmed by
			// shrinking the width.
			if ( adjustInfo.adjustWidth )
			{
				if ( desktop.Width < rect.Width )
					rect.Width = desktop.Width;

				if ( rect.Right > desktop.Right && !adjustInfo.adjustX )
					rect.Width = desktop.Right - rect.Left;

				if ( rect.Right > desktop.Right && !adjustInfo.adjustY )
					rect.Height = desktop.Bottom - rect.Top;
			}
		}
		#endregion	//Internal Static Methods

		#region Internal Instance Methods
		/// <summary>
		/// Draws the border for the chosen style. If the editor renderer control is hosted in the
		/// form, it stops there because that child paints the contents. Otherwise it fills the area
		/// inside the border and draws each text line below the previous one. Each line is measured
		/// by CalcLineRect at its screen position with adjustInfo, the same kind of coordinates
		/// AdjustDimensions measured with, and then moved back to client coordinates for drawing.
		/// </summary>
		internal void OnPaint( Graphics g, Rectangle rect )
		{
			switch ( borderStyle )
			{
				case ToolTipBorderStyle.Solid:
					ControlPaint.DrawBorder( g, rect, SystemColors.ControlText, ButtonBorderStyle.Solid );
					break;
				case ToolTipBorderStyle.Raised:
					// The Raised style draws light lines along the top and left edges and dark
					// lines one pixel in from the bottom and right edges of the clip bounds. Both
					// pens are disposed before leaving the case.
					Pen darkPen  = Utilities.CreatePen(Color.Black);
					Pen lightPen = Utilities.CreatePen(SystemColors.ControlLight);

					g.DrawLine( lightPen, new Point((int)g.ClipBounds.Left, (int)g.ClipBounds.Bottom), new Point((int)g.ClipBounds.Left, (int)g.ClipBounds.Top));
					g.DrawLine( lightPen, new Point((int)g.ClipBounds.Left, (int)g.ClipBounds.Top), new Point((int)g.ClipBounds.Right, (int)g.ClipBounds.Top));
					g.DrawLine( darkPen,  new Point((int)g.ClipBounds.Left, (int)g.ClipBounds.Bottom - 1), new Point((int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Bottom - 1));
					g.DrawLine( darkPen,  new Point((int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Bottom - 1), new Point((int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Top));
					lightPen.Dispose();
					darkPen.Dispose();
					break;
				case ToolTipBorderStyle.None:
					break;
			}
			// the hosted editor control paints the contents itself
			//
			if ( embeddableEditorRendererControl != null && form != null && form.Controls.Contains( embeddableEditorRendererControl ) )
				return;

			Rectangle backRect = rect;
			// Leaves the one-pixel border unpainted by the background fill.
			backRect.Inflate( -Border, -Border );
			SolidBrush backBrush = new SolidBrush( BackColor == Color.Transparent ? BackColor : DrawUtility.GetNearestColor( g, Utilities.GetNonSystemColor(BackColor) ) ) ;

			try
			{
				SolidBrush foreBrush = new SolidBrush( ForeColor == Color.Transparent ? ForeColor : DrawUtility.GetNearestColor( g, Utilities.GetNonSystemColor( ForeColor) ) );

				try
				{
					g.FillRectangle( backBrush, backRect );
					string[] lines = GetTextLines();
					// A factor of -1 removes the border and the top and bottom margins. With
					// margins of 1, Y moves down by 2 and the height shrinks by 4.
					AdjustHeightForBorderAndMargin( ref rect, -1 );

					Point pt = form.PointToScreen( rect.Location );
					for ( int i = 0; lines != null && i < lines.Length; i++ )
					{
						Rectangle lineRect = new Rectangle( pt.X, pt.Y, rect.Width, 0 );
						CalcLineRect( ref lineRect, g, lines[i], adjustInfo );
						lineRect.X = rect.X;
						lineRect.Y = rect.Y;
						lineRect.Width = rect.Width;
						// The measured width and position are discarded. Only the height is kept,
						// and the line is indented by the border and the left margin.
						lineRect.X += this.Border + LeftMargin;
						g.DrawString( lines[i], form.Font, foreBrush, lineRect, StringFormat );
						rect.Y += lineRect.Height;
						pt.Y   += lineRect.Height;
					}
				}
				finally
				{
					if ( foreBrush != null )
						foreBrush.Dispose();
				}
			}
			finally
			{
				if ( backBrush != null )
					backBrush.Dispose();
			}
		}

		/// <summary>
		/// Splits on '\n' only, so with "\r\n" endings every line except the last keeps a trailing
		/// '\r'. Null text gives null, which paints no lines and leaves AdjustDimensions' rectangle
		/// unchanged. Empty text gives one empty line.
		/// </summary>
		private string[] GetTextLines()
		{
			if ( toolTipText == null )
				return null;

			return toolTipText.Split( '\n' );
		}

		/// <summary>
		/// Fixed one-pixel border thickness, used for layout, painting and placing the editor
		/// control.
		/// </summary>
		private int Border
		{
			get 
			{
				return 1; 
			}
		}
		
		/// <summary>
		/// A factor of 1 grows the rectangle outward by the border plus the left and right margins,
		/// and -1 shrinks it by the same amount. Example with X 100, width 50 and margins 2 and 3
		/// at factor 1: X becomes 97 and the width 57.
		/// </summary>
		private void AdjustWidthForBorderAndMargin( ref Rectangle rect, int factor )
		{
			rect.Inflate( factor * Border, 0 );
			rect.X		-= factor * LeftMargin;
			rect.Width  += factor * ( RightMargin + LeftMargin );
		}

		/// <summary>
		/// The vertical counterpart of the width adjustment, using the top and bottom margins.
		/// Calling it with 1 exactly undoes a call with -1.
		/// </summary>
		private void AdjustHeightForBorderAndMargin( ref Rectangle rect, int factor )
		{
			rect.Inflate( 0, factor * Border );
			rect.Y	     -= factor * TopMargin;
			rect.Height  += factor * ( BottomMargin + TopMargin );
		}

		/// <summary>
		/// Computes the tooltip's screen rectangle. Multi-line text gets the widest line's width
		/// and the sum of the line heights, plus border and margins, but never less than the
		/// incoming height. The result is then fitted on the desktop without clamping the width.
		/// This method never clears requiredSizeDirty; only CalcRequiredSize does.
		/// </summary>
		private void AdjustDimensions( ref Rectangle rect, Graphics g, LocationAdjustInfo adjustInfo )
		{
			// if the last calculated size still fits and no layout related members have changed, 
			// there is no point in recalculating the size
			if ( requiredSizeDirty == false &&
				 rect.Size.Width <= lastCalculatedRequiredSize.Width &&
				 rect.Size.Height <= lastCalculatedRequiredSize.Height )
			{
				// Cache shortcut: when the size is not dirty and the requested rectangle is no
				// larger than the cached size, the cached size is used and only positioned on the
				// desktop.
				rect.Size = lastCalculatedRequiredSize;

				LocationAdjustInfo cachedAdjustInfoReduced = adjustInfo;
				// need to fit it to the desktop 
				cachedAdjustInfoReduced.adjustWidth = false;
				FitRectOnDesktop( ref rect, cachedAdjustInfoReduced );

				// if the fitting didn't change the size, we are done
				if ( lastCalculatedRequiredSize == rect.Size )
					return;
			}
			
			Rectangle originalRect = rect;
			string[] lines = GetTextLines();

			if ( lines == null )
				return;

			// Single line: the rectangle is shrunk to the content area, measured, and grown back
			// by the border and margins.
			if ( lines.Length == 1 )
			{
				Rectangle lineRect = rect;
				AdjustHeightForBorderAndMargin( ref lineRect, -1 );
				CalcLineRect( ref lineRect, g, lines[0], adjustInfo );
				AdjustHeightForBorderAndMargin( ref lineRect, 1 );

				if ( lineRect.Height < originalRect.Height )
					lineRect.Height = originalRect.Height;

				rect = lineRect;
			}
			else
			{
				// Multi-line: measuring starts at the top of the content area with zero height.
				// Each line's height is added, and the width grows to the widest line. Example:
				// two 13-pixel lines with margins of 1 give 26 + 2 + 2 = 30.
				Rectangle returnRect = rect;
				AdjustHeightForBorderAndMargin( ref returnRect, -1 );
				returnRect.Height = 0;
				for ( int i = 0; i < lines.Length; i++ )
				{
					Rectangle lineRect = returnRect;
					lineRect.Height = 0;
					CalcLineRect( ref lineRect, g, lines[i], adjustInfo );
					returnRect.X	  = lineRect.X;
					returnRect.Y	  = lineRect.Y;
					returnRect.Height+= lineRect.Height;

					if ( returnRect.Width < lineRect.Width  )
						returnRect.Width = lineRect.Width;
				}
				AdjustHeightForBorderAndMargin( ref returnRect, 1 );

				if ( returnRect.Height < originalRect.Height )
					returnRect.Height = originalRect.Height;

				rect = returnRect;
			}

			// Make sure it doesn't extend past the desktop.
			// The width adjustment is skipped since it was handled in the CalcLineRect
			//
			LocationAdjustInfo adjustInfoReduced = adjustInfo;
			adjustInfoReduced.adjustWidth = false;

			// if the calculated rect is right-aligned with respect to the initial target rect, 
			// we need to move it to the left by the amount of its width
			if ( adjustInfo.rightAligned && !adjustInfo.originalTargetLocation.IsEmpty )
			{
				rect.X -= rect.Width;
			}

			FitRectOnDesktop( ref rect, adjustInfoReduced );
		}

		/// <summary>
		/// Assigns every field, which the compiler requires before returning a struct declared
		/// without new.
		/// </summary>
		private static LocationAdjustInfo CreateAdjustInfo( int maxWidth, bool adjustX, bool adjustY, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, Point originalTargetLocation, bool rightAligned )
		{
			LocationAdjustInfo adjustInfo;

			adjustInfo.maxWidth = maxWidth;
			adjustInfo.adjustX = adjustX;
			adjustInfo.adjustY = adjustY;
			adjustInfo.adjustWidth = adjustWidth;
			adjustInfo.exclusionRect = exclusionRect;
			adjustInfo.excludeX = excludeX;
			adjustInfo.excludeY = excludeY;
			adjustInfo.originalTargetLocation = originalTargetLocation;
			adjustInfo.rightAligned = rightAligned;

			return adjustInfo;
		}
		/// <summary>
		/// Measures the text from an empty rectangle at the origin with the default placement,
		/// using the form's cached Graphics. It stores the result and clears the dirty flag, so
		/// repeated calls return the cached size until a layout property changes.
		/// </summary>
		public Size CalcRequiredSize()
		{
			// the tooltip size is cached and simply returned if the tooltip is not dirty
			if ( requiredSizeDirty == false )
				return lastCalculatedRequiredSize;

			LocationAdjustInfo adjustInfo = CreateDefaultAdjustInfo();
			Rectangle rect = Rectangle.Empty;
			Graphics g = DrawUtility.GetCachedGraphics( form );
			AdjustDimensions( ref rect, g, adjustInfo );
			DrawUtility.ReleaseCachedGraphics( g );

			// we calculated the new  required size, we can unmark the required size being dirty
			requiredSizeDirty = false;
			lastCalculatedRequiredSize = rect.Size;

			return rect.Size;
		}

		/// <summary>
		/// Does nothing in fallback mode. Otherwise it measures the given rectangle and applies the
		/// result directly as the form's screen bounds.
		/// </summary>
		private void ReAdjustForm( Rectangle rect, LocationAdjustInfo adjustInfo )
		{
			if ( form == null )
				return;
			Graphics g = DrawUtility.GetCachedGraphics( form );
			AdjustDimensions( ref rect, g, adjustInfo );
			DrawUtility.ReleaseCachedGraphics( g );

			InternalAbsoluteBounds = rect;
		}
			
		/// <summary>
		/// Shows at the cursor position offset by the system tooltip offset.
		/// </summary>
		public void Show()
		{
			Show( SystemInformation.RightAlignedMenus );
		}

		public void Show( bool rightAlign )
		{
			Point displayLocation = Cursor.Position;
			Point toolTipOffset = NativeWindowMethods.ToolTipOffset;
			displayLocation.Offset( toolTipOffset.X, toolTipOffset.Y );
			Show( displayLocation, rightAlign );
		}

		public void Show( Rectangle displayRect, bool calculateEmbeddableEditorSize, bool adjustX, bool adjustY, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			Show( displayRect, calculateEmbeddableEditorSize, adjustX, adjustY, exclusionRect, excludeX, excludeY, editor, owner, ownerContext, SystemInformation.RightAlignedMenus );
		}

		public void Show( Rectangle displayRect, bool calculateEmbeddableEditorSize, 
						bool adjustX, bool adjustY, Rectangle exclusionRect, 
						bool excludeX, bool excludeY, EmbeddableEditorBase editor, 
						EmbeddableEditorOwnerBase owner, object ownerContext, bool rightAlign )
		{
			Show( displayRect, calculateEmbeddableEditorSize, adjustX, adjustY, exclusionRect, excludeX, excludeY, editor, owner, ownerContext, rightAlign, 0 );
		}

		/// <summary>
		/// Editor mode. The editor and owner must be non-null. In fallback mode the owner's value
		/// is converted to text and shown as ordinary tooltip text. Otherwise the form is sized to
		/// the editor, fitted on the desktop using a local LocationAdjustInfo (the stored field is
		/// not changed), and filled by the renderer control before the normal delayed show.
		/// </summary>
		public void Show( Rectangle displayRect, bool calculateEmbeddableEditorSize, bool adjustX, bool adjustY, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext, bool rightAlign, int maxWidth )
		{
			if (editor == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_165"), SR.GetString("LE_ArgumentNullException_166"));

			if ( owner == null )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_67"), SR.GetString("LE_ArgumentNullException_167"));

			// Without a tooltip form, set the tool tip text to the text 
			// representation of the value.
			//
			if ( form == null )
			{
				Object oValue = owner.GetValue(ownerContext);
				String sText = editor.DataValueToText(oValue, owner, ownerContext);
				if ( null == sText )
					sText = "";

				this.ToolTipText = sText;

				// Call DelayAndShow which will consider the InitialDelay and
				// AutoPopupDelay properties.
				//
				this.DelayAndShow();

				// Since the tooltip doesn't actually handle the embeddable editor
				// in this case, just simply return.
				//
				return;
			}

			Rectangle adjustedRect = displayRect;

			// If the size should be calculated or no rect was supplied, get the required 
			// size for the editor and enlarge the rect if we need to.
			//
			if ( calculateEmbeddableEditorSize || adjustedRect.IsEmpty )
			{
				// Adds the border on both sides. Example: a required size of 100x20 becomes
				// 102x22, and a 80x30 display rectangle is enlarged to 102x30.
				Size requiredSize = editor.GetSize( owner, ownerContext, true, true, false, maxWidth );
				// Don't forget to include the border
				//
				requiredSize.Width += 2 * this.Border;
				requiredSize.Height += 2 * this.Border;

				if ( adjustedRect.Width < requiredSize.Width ) 
					adjustedRect.Width = requiredSize.Width;

				if ( adjustedRect.Height < requiredSize.Height ) 
					adjustedRect.Height = requiredSize.Height;

				// Right alignment is applied here only when the size was computed, shifting X left
				// by the final width.
				if ( rightAlign )
				{
					adjustedRect.X -= adjustedRect.Width;
				}
			}

			LocationAdjustInfo adjustInfo = CreateAdjustInfo( maxWidth, adjustX, adjustY, true, exclusionRect, excludeX, excludeY, displayRect.Location,  rightAlign );

			// Need to fit it to the desktop 
			FitRectOnDesktop( ref adjustedRect,  adjustInfo );

			InternalAbsoluteBounds = adjustedRect;

			// The renderer control is created once and reused across calls. The Ex variant is
			// tried with UnmanagedCode asserted, and the plain control is used if that fails.
			if ( this.embeddableEditorRendererControl == null )
			{
                try
                {
                    SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                    perm.Assert();
                    embeddableEditorRendererControl = GetRendererControlEx();
                }
                catch
                {}

				if ( embeddableEditorRendererControl == null )
					embeddableEditorRendererControl = new EmbeddableEditorRendererControl();
			}

			embeddableEditorRendererControl.Initialize( editor, owner, ownerContext );

			// we add the control at the zero origin. we already offset the rect
			// by 1 so the editor will show inside the border
			//
			if ( !form.Contains( embeddableEditorRendererControl ) )
				form.Controls.Add( embeddableEditorRendererControl );

			// The child is placed inside the one-pixel border that OnPaint still draws before it
			// returns early for hosted editors.
			embeddableEditorRendererControl.SetBounds(Border, Border, adjustedRect.Width - 2 * Border, adjustedRect.Height - 2 * Border);

			embeddableEditorRendererControl.Visible = true;

			InternalAbsoluteBounds = adjustedRect;

			DelayAndShow();		//refreshes the control
		}

		private EmbeddableEditorRendererControl GetRendererControlEx()
		{
			return new EmbeddableEditorRendererControlEx();
		}

		public void Show( Rectangle displayRect, int maxWidth, bool adjustX, bool adjustY, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			Show( displayRect, maxWidth, adjustX, adjustY, adjustWidth, exclusionRect, excludeX, excludeY, Point.Empty, SystemInformation.RightAlignedMenus );
		}

		/// <summary>
		/// Text mode. Removing the editor control lets OnPaint draw text again. The adjust info is
		/// stored in the field so later repaints and property changes lay out the same way.
		/// </summary>
		public void Show( Rectangle displayRect, int maxWidth, bool adjustX, bool adjustY, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, Point targetPoint, bool rightAlign )
		{
			RemoveEmbeddableEditorRendererControl();
			adjustInfo = CreateAdjustInfo( maxWidth, adjustX, adjustY, adjustWidth, exclusionRect, excludeX, excludeY, targetPoint, rightAlign );  
			ReAdjustForm( displayRect, adjustInfo );
			DelayAndShow();		
		}

		/// <summary>
		/// The point is both the rectangle's origin and the target location, so right alignment can
		/// shift the tooltip left of it.
		/// </summary>
		public void Show( Point displayLocation, int maxWidth, bool adjustX, bool adjustY, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			Show( new Rectangle(displayLocation, Size.Empty), maxWidth, adjustX, adjustY, adjustWidth, exclusionRect, excludeX, excludeY, displayLocation, SystemInformation.RightAlignedMenus );
		}

		/// <summary>
		/// The form's screen bounds. In fallback mode it reads empty and ignores writes.
		/// </summary>
		private Rectangle InternalAbsoluteBounds
		{
			get
			{
				if ( form == null )
					return Rectangle.Empty;

				return form.Bounds;
			}
			set
			{
				if ( form != null )
					form.Bounds = value;
			}
		}

		/// <summary>
		/// Does nothing unless some form of the application is active. With zero InitialDelay it
		/// shows immediately and restores the bounds if showing changed them. Otherwise the
		/// initial-delay timer is restarted from the full interval, so repeated requests postpone
		/// the show.
		/// </summary>
		private void DelayAndShow()
		{
			if ( Form.ActiveForm == null )
				return;

			//
			// Bring up the tooltip . .
			//
			if ( InitialDelay == 0 )
			{
				if ( form == null )
				{
					this.ShowNoActivate();
					return;
				}

				Rectangle r = InternalAbsoluteBounds;
				ShowNoActivate();
				if ( r != InternalAbsoluteBounds )
					InternalAbsoluteBounds = r;
			}
			else
			{
				if ( initialDelayTimer == null )
				{
					initialDelayTimer = Utilities.CreateTimer();
					initialDelayTimer.Tick += new System.EventHandler( InitialDelayExpired );
				}

				// First disable the timer incase it is already ticking
				if (initialDelayTimer.Enabled)
					initialDelayTimer.Enabled = false;

				initialDelayTimer.Interval = InitialDelay;
				initialDelayTimer.Enabled  = true;
			}
		}

		/// <summary>
		/// Single-shot: the timer is disabled on its first tick. Nothing is shown if the tooltip
		/// form has been disposed in the meantime.
		/// </summary>
		private void InitialDelayExpired( object source, EventArgs e	)
		{
			// This could already be disabled if its due to the parent enabled prop
			// being set to false
			if (!initialDelayTimer.Enabled)
				return;

			initialDelayTimer.Enabled = false;

			// When the initial delay expires, we need to make sure that the
			// control tied to this tooltip is still valid.
			//
			if ( this.Control != null && this.Control.IsDisposed )
				return;

			ShowNoActivate();
		}


		/// <summary>
		/// Starts the auto-pop timer, then shows the window topmost without activation. If the
		/// native call throws (including in fallback mode, where form is null), the catch path
		/// either makes the form visible and focuses the Owner or the form found by FindForm, or in
		/// fallback mode hands the text to ttp.SetToolTip. Errors on that path are ignored.
		/// </summary>
		internal void ShowNoActivate()
		{
			StartAutoPopTimer();

			try 
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();
				NativeShowWindow();
			}
			catch ( Exception )
			{
				CodeAccessPermission.RevertAssert();
				// did we somehow dispose of the form?
				VerifyFormNotDisposed();

				if ( this.form != null )
				{
					// A disposed form cannot be shown, so the method gives up here.
					if ( this.form.IsDisposed || this.form.Disposing )
					{
						return;
					}
				}

				try
				{
					if ( form != null )
					{
						form.Visible = true;

						if ( Owner != null )
						{
							try
							{
								UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
								perm.Assert();

								Owner.Focus();

								CodeAccessPermission.RevertAssert();
							}
							catch ( Exception )
							{
							}
						}
						else
						{
							try
							{
								UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
								perm.Assert();

								Form parentForm = Control.FindForm();
								if ( parentForm != null )
									parentForm.Focus();

								CodeAccessPermission.RevertAssert();
							}
							catch ( Exception )
							{
							}
						}
					}
					else
						ttp.SetToolTip( owningControl, ToolTipText );
				}
				catch ( Exception )
				{
				}
			}
		}

		/// <summary>
		/// Calls SetWindowPos with HWND_TOPMOST and no move, size or activation, then sets Visible
		/// so the WinForms state matches the native window.
		/// </summary>
		private void NativeShowWindow()
		{
			NativeWindowMethods.SetWindowPos( form.Handle.ToInt32(), HWND_TOPMOST, 0, 0, 0, 0, 
						SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE | SWP_NOOWNERZORDER
						| SWP_NOSENDCHANGING | SWP_SHOWWINDOW );

			form.Visible = true;
		}

		/// <summary>
		/// Uses the rectangle's width as maxWidth and turns off every adjustment, so
		/// FitRectOnDesktop leaves the position alone.
		/// </summary>
		public void Show( Rectangle displayRect )
		{
			RemoveEmbeddableEditorRendererControl();
			adjustInfo = CreateAdjustInfo( displayRect.Width, false, false, false, new Rectangle(0, 0, 0, 0), false, false, Point.Empty, SystemInformation.RightAlignedMenus );
			ReAdjustForm( displayRect, adjustInfo );
			DelayAndShow();		
		}

		public void Show( Point displayLocation )
		{
			Show( displayLocation, SystemInformation.RightAlignedMenus );
		}

		/// <summary>
		/// Replaces only the target location and alignment in the stored adjust info. Adjust flags
		/// and the exclusion area from the previous Show or Reset still apply.
		/// </summary>
		public void Show( Point displayLocation, bool rightAlign )
		{
			RemoveEmbeddableEditorRendererControl();

			// If the alignment is different, readjust it.
			//
			adjustInfo.originalTargetLocation = displayLocation;
			adjustInfo.rightAligned = rightAlign;
			ReAdjustForm( new Rectangle(displayLocation, Size.Empty), adjustInfo );

			DelayAndShow();
		}


		/// <summary>
		/// Hides and detaches the renderer control but keeps the instance for reuse by later editor
		/// shows.
		/// </summary>
		private void RemoveEmbeddableEditorRendererControl()
		{
			if ( embeddableEditorRendererControl != null )
			{
				embeddableEditorRendererControl.Visible = false;
				if ( form != null && form.Controls.Contains( embeddableEditorRendererControl ) )
					form.Controls.Remove( embeddableEditorRendererControl );
			}
		}

		/// <summary>
		/// In fallback mode this only clears the WinForms tooltips. Otherwise it hides the form,
		/// detaches the editor control and stops both timers, so a pending initial delay cannot
		/// show the form again and the auto-pop timer cannot fire later.
		/// </summary>
		public void Hide()
		{
			if ( form == null )
			{
				ttp.RemoveAll();
				return;
			}
			form.Hide();

			RemoveEmbeddableEditorRendererControl();

			// We need to kill the timers because otherwise 
			// we will fire off and close an instantiated
			// tooltip form.
			//
			if (timer != null)
				timer.Enabled = false;

			if (initialDelayTimer != null)
				initialDelayTimer.Enabled = false;
		}

		/// <summary>
		/// Milliseconds before the tooltip hides itself. Zero keeps it visible until Hide is
		/// called.
		/// </summary>
		public int AutoPopDelay
		{
			get
			{	
				return autoPopDelay; 
			}
			set 
			{	
				autoPopDelay = value; 
			}
		}

		//
		// Timer stuff
		//
		private void StartAutoPopTimer()
		{
			// Otherwise the timer is restarted from the full AutoPopDelay on every show.
			if( AutoPopDelay == 0 )
				return;

			if(timer == null)
			{
				timer = Utilities.CreateTimer();
				timer.Tick += new System.EventHandler( AutoPopTimeOut );
			}

			// First disable the timer incase it is already ticking
			if (timer.Enabled)
				timer.Enabled = false;

			timer.Interval = AutoPopDelay;
			timer.Enabled = true;
		}
	
		/// <summary>
		/// Single-shot: the timer is stopped on the first tick, then the tooltip is hidden.
		/// </summary>
		private void AutoPopTimeOut( object source, EventArgs e)
		{
			// Disable the timer. We want to kill the timer the very
			// first time it fires.
			//
			timer.Enabled = false;

			Hide();
		}
		#endregion	//Internal Instance Methods

		#endregion	//Internal Methods

	#endregion	//Methods
		
	#region IDisposable Overrides
		/// <summary>
		/// Unhooks and disposes both timers, detaches and disposes the renderer control, and
		/// disposes the form, the fallback ToolTip and the font copy made by the Font setter.
		/// </summary>
		override protected void OnDispose()
		{
			if ( timer != null )
			{
				timer.Enabled = false;
				timer.Tick -= new System.EventHandler(AutoPopTimeOut);
				timer.Dispose();
			}

			if ( embeddableEditorRendererControl != null )
			{
				if ( form != null && form.Controls.Contains( embeddableEditorRendererControl ) )
					form.Controls.Remove( embeddableEditorRendererControl );

				embeddableEditorRendererControl.Dispose();
				embeddableEditorRendererControl = null;
			}

			if ( form != null )
				form.Dispose();

			if ( ttp != null )
			{
				ttp.Dispose();
				ttp = null;
			}
			
			if ( initialDelayTimer != null )
			{
				initialDelayTimer.Enabled = false;
				initialDelayTimer.Tick -= new System.EventHandler( this.InitialDelayExpired );
				initialDelayTimer.Dispose();
			}

			if ( toolTipFont != null )
				toolTipFont.Dispose();
		}
	#endregion //IDisposable Overrides

		#region VerifyFormNotDisposed
		private void VerifyFormNotDisposed()
		{
		}
		#endregion	//VerifyFormNotDisposed
    }
}
