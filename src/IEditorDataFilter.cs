using System;

namespace Infragistics.Win
{
    /// <summary>
    /// Interface that provides for filtering of data between the editor and it owner.
    /// </summary>
	public interface IEditorDataFilter
	{
        /// <summary>
        /// Invoked to convert values between the editor and it's owner.
        /// </summary>
        /// <param name="conversionArgs">An EditorDataConversionArgs instance.</param>
        /// <returns>The converted data to return.</returns>
		object Convert( EditorDataFilterConvertArgs conversionArgs );
	}
}
