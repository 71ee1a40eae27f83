using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Holds a custom color and its index.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CustomColor
	{
		#region Data Members

		private Color color = Color.Empty;
		/// <summary>
		/// -1 means no index was given, as in the color-only constructor.
		/// </summary>
		private int index = -1;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance with the specified color.
		/// </summary>
		/// <param name="color">The color.</param>
		public CustomColor( Color color )
		{
			this.index = -1;
			this.color = color;
		}

		/// <summary>
		/// Initializes a new instance with the specified index.
		/// </summary>
		/// <param name="index">The index of the color.</param>
		public CustomColor( int index )
		{
			this.index = index;
			this.color = Color.FromArgb( 0x00FFFFFF );
		}

		/// <summary>
		/// Initializes a new instance with the specified color and index.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="index">The index of the color.</param>
		public CustomColor( Color color, int index )
		{
			this.index = index;
			this.color = color;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Returns or sets the color.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		internal int Index
		{
			get { return this.index; }
			set { this.index = value; }
		}

		internal bool ColorShouldSerialize
		{
			// Matches the value that the index constructor and Reset assign, so a color left at
			// that default is not serialized. All three places must use the same value.
			get { return this.Color != Color.FromArgb( 0x00FFFFFF ); }
		}

		#endregion // Properties

		#region Methods

		internal void Reset()
		{
			// Index is left unchanged, so a reset instance keeps its position.
			this.color = Color.FromArgb( 0x00FFFFFF );
		}

		#endregion // Methods
	}
}
