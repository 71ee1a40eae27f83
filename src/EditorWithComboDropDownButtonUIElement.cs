/*
 * Declares a drop down button element that adds nothing to its base; the constructor only hands
 * the parent editor element on.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// Mouse handling, borders and appearance all come from the base button class; the date-time
    /// editor's button derives from this one.
    /// </summary>
    public class EditorWithComboDropDownButtonUIElement : EditorWithTextBaseDropDownButtonUIElement
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentElement"></param>
        public EditorWithComboDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
        }
    }
}
