namespace Infragistics.Win.UltraWinProgressBar
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Infragistics.Shared;
	using Infragistics.Win.UltraWinProgressBar;
	using System.Text;
    
	using System.Globalization;

	/// <summary>
	/// Represents the borders of a ProgressBar
	/// </summary>
	public class ProgressBarUIElement : UIElement
	{
		/// <summary>
		/// Never null once constructed, because both the constructor and Initialize reject null.
		/// </summary>
		private IProgressBarInfo progressInfo = null;

		private TextUIElement textElement = null;
		private ProgressBarFillUIElement fillElement = null;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="info">Contains display information about this element</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="info" /> is a null reference (<b>Nothing</b> in Visual Basic).</exception>
		public ProgressBarUIElement( UIElement parent, IProgressBarInfo info ) : base( parent )
		{
			// BorderStyle, DrawTheme and InitAppearance read ProgressInfo without a null check, so
			// a null here would fail later during layout or painting.
			if (info == null)
				throw new System.ArgumentNullException();

			this.progressInfo = info;
		}

		/// <summary>
		/// Gets the ProgressBarInfo 
		/// </summary>
		protected internal IProgressBarInfo ProgressInfo
		{
			get 
			{ 
				return this.progressInfo;
			}
		}

		/// <summary>
		/// Get the text to be displayed
		/// </summary>
		public string Text
		{
			get
			{
				// Empty until InitAppearance has run InitializeText, since the text element starts
				// with string.Empty.
				return this.TextElement.Text;
			}
		}

		/// <summary>
		/// Returns the percent complete
		/// </summary>
		public int Percent
		{
			get
			{
				IProgressBarInfo progressInfo =  this.ProgressInfo;

				if ( null == progressInfo )
					return 0;

				// A zero range yields 0 rather than throwing. The decimal division keeps the
				// fraction and the int cast truncates: Minimum 0, Maximum 3, Value 1 gives 0.333
				// and 33. No clamping is applied, so a Value outside the range gives below 0 or
				// above 100.
				decimal divideByZeroPrevention = ( progressInfo.Maximum - progressInfo.Minimum );
				decimal calcPercent = ( divideByZeroPrevention == 0 ) ? 0 : ( (decimal)(progressInfo.Value - progressInfo.Minimum) / divideByZeroPrevention );
				int percentComplete = (int)(calcPercent * 100);
				return percentComplete;
			}
		}

		#region Private Properties

		/// <summary>
		/// Created once on first use and reused whenever PositionChildElements rebuilds the child
		/// list.
		/// </summary>
		private TextUIElement TextElement
		{
			get
			{
				if (this.textElement == null)
					this.textElement = new TextUIElement( this, string.Empty );

				return this.textElement;
			}
		}

		private ProgressBarFillUIElement FillElement
		{
			get
			{
				if ( null == this.fillElement )
					this.fillElement = new ProgressBarFillUIElement( this );

				return this.fillElement;
			}
		}

		private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get 
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion Private Properties

		/// <summary>
		/// Internal method used to initialize the ProgressBar
		/// </summary>
		/// <param name="progressInfo">An Instance of IProgressBarInfo</param>
		public void Initialize( IProgressBarInfo progressInfo )
		{
			if ( progressInfo == null )
				throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_147") );

			this.progressInfo = progressInfo;
		}

		/// <summary>
		/// Any sub-object property change marks the child elements dirty so they are rebuilt.
		/// </summary>
		private void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
			this.DirtyChildElements();
		}
		
		private void InitializeText()
		{
			string newText = UltraProgressBar.FormatText(this.ProgressInfo, null);
 
			// Case-sensitive, culture-aware comparison; the text element is assigned only when the
			// text really changed.
			if ( String.Compare(newText, this.TextElement.Text, false, CultureInfo.CurrentCulture) != 0 )
				this.TextElement.Text = newText;
		}

		/// <summary>
		/// Called to initialize the appearance info for the element
		/// </summary>
		/// <param name="appearance">appearance info to be resolved</param>
		/// <param name="requestedProps">indicates which AppearanceData props are to be resolved.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="appearance"/> parameter is null.</exception>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Get the requested properties.
			//
			bool hAlignProp = ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) );
			bool vAlignProp = ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) );

			// The align flags were read before this call because resolving may clear those bits
			// from requestedProps.
			if ( null != this.ProgressInfo )
				this.ProgressInfo.ResolveAppearance( ref appearance, ref requestedProps );

			// If text h align prop was requested, set it.
			//
			if ( hAlignProp )
				this.TextElement.TextHAlign = appearance.TextHAlign;

			// If text v align prop was requested, set it.
			//
			if ( vAlignProp )
				this.TextElement.TextVAlign = appearance.TextVAlign;
			
			// The text is recomputed on every appearance pass, so it follows the current value.
			this.InitializeText();

			// Vertical orientation makes the text both vertical and rotated; each property is
			// assigned only when it differs.
			bool vertical = Orientation.Vertical == this.ProgressInfo.Orientation;
			if ( this.TextElement.Vertical != vertical )
				this.TextElement.Vertical = vertical;
			if ( this.TextElement.Rotated != vertical )
				this.TextElement.Rotated = vertical;
		}

		/// <summary>
		/// Called to position child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect = this.RectInsideBorders;

			// The child list is rebuilt on every layout. The text and fill share the same
			// rectangle inside the borders, and the text is added first.
			this.ChildElements.Clear();

			this.TextElement.Rect = rect;
			this.ChildElements.Add( this.TextElement );

			this.FillElement.Rect = rect;
			this.ChildElements.Add( this.FillElement );
		}

		/// <summary>
		/// Overridden. Draws the element's comomn appearance features.
		/// </summary>
		/// <param name="drawParams">Options for drawing the element</param>	
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return XPThemes.ProgressBar.DrawProgressBarBorder( this.ProgressInfo.Orientation,
				ref drawParams, this.Rect, drawParams.InvalidRect );
		}

		/// <summary>
		/// Gets the ProgressBar’s border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.ProgressInfo.BorderStyle;
			}
		}

		/// <summary>
		/// Draws the element’s background color
		/// </summary>
		/// <param name="drawParams">Describes the options for drawing the element</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor( ref drawParams );
		}
	}
}
