using Infragistics.Shared;

using System.Windows.Forms;
using System.ComponentModel;

namespace Infragistics.Win
{
    /// <summary>
    /// Interface that provides access to an image list.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IImageListProvider
	{
        /// <summary>
        /// Returns the image list.
        /// </summary>		
		ImageList ImageList{ get; }
	}
}
