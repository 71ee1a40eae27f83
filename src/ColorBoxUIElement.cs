using System;

namespace Infragistics.Win
{
	#region ColorBoxUIElement

	/// <summary>
	/// UIElement used to display a color box e.g. in WebColor-, ColorPicker and PropertyGrid controls
	/// </summary>
	public class ColorBoxUIElement : UIElement
	{
		#region Private Vars

		/// <summary>
		/// Shown until Color is assigned.
		/// </summary>
		private System.Drawing.Color color = System.Drawing.SystemColors.Control;

		#endregion // Private Vars

		#region Constructor
		/// <summary>
		/// Creates a new instance of the <see cref="ColorBoxUIElement"/>.&nbsp;
		/// </summary>
		/// <param name="parent">Parent element.&nbsp;</param>
		public ColorBoxUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		#region BorderStyle
		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{ 
			get
			{
				// Always solid, whatever the appearance requests.
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion // BorderStyle

		#region RequestedProps

		/// <summary>
		/// Initializes an appearance structure from the element.
		/// </summary>
		/// <param name="appearance">The AppearanceData object to be initialized.&nbsp;</param>
		/// <param name="requestedProps">The specific propetry values being requested.</param>
		/// <seealso cref="Infragistics.Win.AppearanceData"/>
		/// <seealso cref="Infragistics.Win.AppearanceData.Equals(AppearanceData)"/>
		/// <seealso cref="Infragistics.Win.AppearanceData.Merge(AppearanceData)"/>
		/// <seealso cref="UIElement.AppearanceChangeHandled('AppearanceData', AppearancePropFlags)"/>
		/// <seealso cref="UIElement.Appearance"/>
		/// <seealso cref="UIElement.InitAppearanceDelegate"/>
		/// <seealso cref="UIElement.InitElementAppearance"/>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The box's own color is written before the requested flags are looked at.
			appearance.BackColor = this.Color;
			
			if ( AppearancePropFlags.BackColor == (requestedProps & AppearancePropFlags.BackColor) && 
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = System.Drawing.Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Make the color box opaque
			appearance.BackColorAlpha = Alpha.Opaque;
			// BackColor and BackColor2 are removed from the requested flags, so this element does
			// not ask other sources for either.
			requestedProps &= ~AppearancePropFlags.BackColor;

			requestedProps &= ~AppearancePropFlags.BackColor2;
		}
		#endregion // RequestedProps
		
		#region Color

		internal System.Drawing.Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		#endregion // Color

		#endregion // Properties
	}

	#endregion // ColorBoxUIElement
}
