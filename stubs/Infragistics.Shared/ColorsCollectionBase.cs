// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace Infragistics.Shared
{
	/// <summary>
	/// A read-only list of named colours.
	/// </summary>
	public abstract class ColorsCollectionBase : IEnumerable
	{
		private Color[] colors;

		/// <summary>
		/// Creates the collection over the colours that <see cref="LoadColors"/> gives.
		/// </summary>
		protected ColorsCollectionBase()
		{
			this.colors = this.LoadColors();
		}

		/// <summary>
		/// Returns the colours of the collection.
		/// </summary>
		protected abstract Color[] LoadColors();

		/// <summary>The number of colours.</summary>
		public int Count
		{
			get { return this.colors.Length; }
		}

		/// <summary>The colour at the specified index.</summary>
		public Color this[ int index ]
		{
			get { return this.colors[ index ]; }
		}

		/// <summary>Returns an enumerator over the colours.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.colors.GetEnumerator();
		}

		/// <summary>
		/// Returns the colours of the static Color properties of the type, in their order.
		/// </summary>
		protected static Color[] ColorsOfProperties( Type type )
		{
			ArrayList list = new ArrayList();

			foreach ( PropertyInfo property in type.GetProperties( BindingFlags.Public | BindingFlags.Static ) )
			{
				if ( property.PropertyType == typeof( Color ) )
					list.Add( (Color)property.GetValue( null, null ) );
			}

			return (Color[])list.ToArray( typeof( Color ) );
		}
	}

	/// <summary>
	/// The named web colours (those of System.Drawing.Color), Transparent excluded.
	/// </summary>
	public class WebColorsCollection : ColorsCollectionBase
	{
		/// <summary>
		/// Returns the web colours.
		/// </summary>
		protected override Color[] LoadColors()
		{
			ArrayList list = new ArrayList();

			foreach ( Color color in ColorsOfProperties( typeof( Color ) ) )
			{
				if ( color.A == 255 )
					list.Add( color );
			}

			return (Color[])list.ToArray( typeof( Color ) );
		}
	}

	/// <summary>
	/// The system colours (those of System.Drawing.SystemColors).
	/// </summary>
	public class SystemColorsCollection : ColorsCollectionBase
	{
		/// <summary>
		/// Returns the system colours.
		/// </summary>
		protected override Color[] LoadColors()
		{
			return ColorsOfProperties( typeof( SystemColors ) );
		}
	}
}
