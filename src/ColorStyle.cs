namespace Infragistics.Win
{
    /// <summary>
    /// Defines a set of color sets that should be exposed by an ultracolorpickereditor
    /// </summary>
   public enum ColorStyle
    {
        /// <summary>
        /// Show the web colors
        /// </summary>
        WebColors = 1,
        /// <summary>
        /// Show the system colors
        /// </summary>
        SystemColors = 2
    }
}
