using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Identifies the properties of <see cref="UltraControlBase"/> in property change notifications.
	/// </summary>
	public enum UltraControlPropIds
	{
		/// <summary>
		/// The FlatMode property.
		/// </summary>
		FlatMode			= 0,

		/// <summary>
		/// The SupportThemes property.
		/// </summary>
		SupportThemes		= 1,

		/// <summary>
		/// The DrawFilter property.
		/// </summary>
		DrawFilter			= 2,

		/// <summary>
		/// The CreationFilter property.
		/// </summary>
		CreationFilter		= 3,

		/// <summary>
		/// The CursorFilter property.
		/// </summary>
		CursorFilter		= 4,

		/// <summary>
		/// The AlphaBlendEnabled property.
		/// </summary>
		AlphaBlendEnabled	= 5,

		/// <summary>
		/// The AlphaBlendMode property.
		/// </summary>
		AlphaBlendMode		= 6
	}
}
