namespace Infragistics.Win
{
	/// <summary>
	/// A boolean value that can also be left at its default.
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>
		/// Use the default value.
		/// </summary>
		Default = 0,

		/// <summary>
		/// True.
		/// </summary>
		True = 1,

		/// <summary>
		/// False.
		/// </summary>
		False = 2
	}
}
