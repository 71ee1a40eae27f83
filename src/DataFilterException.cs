using System;

namespace Infragistics.Win
{
	#region DataFilterException

	/// <summary>
	/// The exception thrown by an editor when the <see cref="IEditorDataFilter"/> associated with it
	/// throws an exception while converting a value.
	/// </summary>
	/// <remarks>
	/// <p class="body">The exception thrown by the data filter's <see cref="IEditorDataFilter.Convert"/>
	/// method is available through the <see cref="Exception.InnerException"/> property.</p>
	/// </remarks>
	public class DataFilterException : Exception
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataFilterException"/>.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception thrown by the data filter.</param>
		public DataFilterException( string message, Exception innerException ) : base( message, innerException )
		{
		}

		#endregion Constructor
	}

	#endregion DataFilterException
}
