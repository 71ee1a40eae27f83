namespace Infragistics.Win
{
    /// <summary>
    /// Unique identifiers for the serialized properties of the Appearance class. Used primarily
    /// for serialization/deserialization.
    /// </summary>
    public enum AppearancePropIds
    {
        /// <summary>
        /// BackColor Appearance Serialization Id.
        /// </summary>
        BackColor				= 1,
        /// <summary>
        /// ForeColor Appearance Serialization Id.
        /// </summary>
        ForeColor				= 2,
        /// <summary>
        /// BorderColor Appearance Serialization Id.
        /// </summary>
        BorderColor				= 3,
        /// <summary>
        /// FontData Appearance Serialization Id.
        /// </summary>
        FontData				= 4,
        /// <summary>
        /// TextHAlign Appearance Serialization Id.
        /// </summary>
        TextHAlign				= 5,
        /// <summary>
        /// TextVAlign Appearance Serialization Id.
        /// </summary>
        TextVAlign				= 6,
        /// <summary>
        /// ImageHAlign Appearance Serialization Id.
        /// </summary>
        ImageHAlign				= 7,
        /// <summary>
        /// ImageVAlign Appearance Serialization Id.
        /// </summary>
        ImageVAlign				= 8,
        /// <summary>
        /// Image Appearance Serialization Id.
        /// </summary>
        Image					= 9,
        /// <summary>
        /// ImageBackgroundOrigin Appearance Serialization Id.
        /// </summary>
        ImageBackgroundOrigin	= 11,
        /// <summary>
        /// ImageBackgroundStyle Appearance Serialization Id.
        /// </summary>
        ImageBackgroundStyle	= 12,
        /// <summary>
        /// ImageBackground Appearance Serialization Id.
        /// </summary>
        ImageBackground			= 13,
        /// <summary>
        /// ImageBackgroundAlpha Appearance Serialization Id.
        /// </summary>
        ImageBackgroundAlpha	= 14,
        /// <summary>
        /// ImageAlpha Appearance Serialization Id.
        /// </summary>
        ImageAlpha				= 15,
        /// <summary>
        /// AlphaLevel Appearance Serialization Id.
        /// </summary>
        AlphaLevel				= 16,
        /// <summary>
        /// BackColorAlpha Appearance Serialization Id.
        /// </summary>
        BackColorAlpha			= 17,
        /// <summary>
        /// ForegroundAlpha Appearance Serialization Id.
        /// </summary>
        ForegroundAlpha			= 18,
        /// <summary>
        /// BorderAlpha Appearance Serialization Id.
        /// </summary>
        BorderAlpha				= 19,
        /// <summary>
        /// Cursor Appearance Serialization Id.
        /// </summary>
        Cursor				    = 20,
        /// <summary>
        /// ForeColorDisabled Appearance Serialization Id.
        /// </summary>
        ForeColorDisabled		= 21,
        /// <summary>
        /// BackColorDisabled Appearance Serialization Id.
        /// </summary>
        BackColorDisabled		= 22,
        /// <summary>
        /// BackColor2 Appearance Serialization Id.
        /// </summary>
        BackColor2				= 23,
        /// <summary>
        /// BackColorDisabled2 Appearance Serialization Id.
        /// </summary>
        BackColorDisabled2		= 24,
        /// <summary>
        /// BackGradientStyle Appearance Serialization Id.
        /// </summary>
        BackGradientStyle		= 25,
        /// <summary>
        /// TextTrimming Appearance Serialization Id.
        /// </summary>
		TextTrimming			= 26,
        /// <summary>
        /// BorderColor3DBase Appearance Serialization Id.
        /// </summary>
		BorderColor3DBase		= 27,
        /// <summary>
        /// ThemedElementAlpha Appearance Serialization Id.
        /// </summary>
		ThemedElementAlpha		= 28,
        /// <summary>
        /// BackHatchStyle Appearance Serialization Id.
        /// </summary>
		BackHatchStyle			= 29,
        /// <summary>
        /// BackGradientAlignment Appearance Serialization Id.
        /// </summary>
		BackGradientAlignment	= 30,
        /// <summary>
        /// AppearancesCollection Appearance Serialization Id.
        /// </summary>
        AppearancesCollection   = 1000,
        /// <summary>
        /// Appearance Appearance Serialization Id.
        /// </summary>
        Appearance              = 1001
    }
}
