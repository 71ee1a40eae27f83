namespace Infragistics.Win
{
    /// <summary>
    /// Controls how the embeddable element instance is drawn.
    /// </summary>
    public enum EmbeddableElementDisplayStyle
    {
        /// <summary>
        /// Standard Windows appearance; raised and 3D with accent colors controlled by the
        /// user's active color scheme.
        /// </summary>
        Standard = 0,
        /// <summary>
        /// Office 2000 appearance; flat with a highligt border and fill colors.
        /// </summary>
        Office2000 = 1,
        /// <summary>
        /// Office XP appearance; flat with a highligt border and fill colors.
        /// </summary>
        OfficeXP = 2,
        /// <summary>
        /// Office 2003 appearance; flat with a highligt border and fill colors.
        /// </summary>
        Office2003 = 3
    }
}
