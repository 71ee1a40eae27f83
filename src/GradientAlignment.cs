namespace Infragistics.Win
{
    /// <summary>
    /// Defines the alignment of gradient colors
    /// </summary>
    public enum GradientAlignment
    {
        /// <summary>
        /// Default alignment. Gradients are drawn relative to the element's rect.
        /// </summary>
        Default,
        /// <summary>
        /// Element alignment. Gradients are drawn relative to the element's rect.
        /// </summary>
        Element,
        /// <summary>
        /// Form alignment. Gradients are drawn relative to the form's client rect.
        /// </summary>
        Form,
        /// <summary>
        /// Container alignment. Gradients are drawn relative to the first parent embeddable element's rect.
        /// </summary>
        Container,
        /// <summary>
        /// Client alignment. Gradients are drawn relative to the parent control's client rect.
        /// </summary>
        Client
    }
}
