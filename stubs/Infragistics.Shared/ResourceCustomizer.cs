// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Lets a program replace the library's localized strings: a string set here by its
	/// resource name is returned in place of the resource text.
	/// </summary>
	public class ResourceCustomizer
	{
		private Hashtable strings = new Hashtable();

		/// <summary>
		/// Sets the text to use for the specified resource name.
		/// </summary>
		public void SetCustomizedString( string name, string customizedText )
		{
			if ( null == customizedText )
				this.strings.Remove( name );
			else
				this.strings[ name ] = customizedText;
		}

		/// <summary>
		/// Returns the text set for the resource name, or null.
		/// </summary>
		public string GetCustomizedString( string name )
		{
			return null == name ? null : this.strings[ name ] as string;
		}
	}
}
