using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Event argument containing InvalidOperation information 
	/// (such as message to display and whether to produce a beep)
	/// </summary>
	public class InvalidOperationEventArgs : EventArgs
	{ 
		#region member variables

		/// <summary>
		/// This may be null as passed in; Message hides that from callers.
		/// </summary>
		private string message = null;
		/// <summary>
		/// Beep defaults to true. A handler sets Beep to false to keep the control from beeping.
		/// </summary>
		private bool beep = true;

		#endregion // member variables

		#region constructor

		/// <summary>
		/// Initializes a new EditControl.InvalidOperationEventArgs instance.
		/// <br>An Invalid operation occurs when masking rules are not followed.</br>
		/// </summary>
		/// <param name="message">message indicating Invalid operation</param>
		internal InvalidOperationEventArgs( string message )
		{
			this.message = message;
		}

		#endregion // constructor

		#region properties

		/// <summary>
		/// Gets message indicating Invalid operation.
		/// </summary>
		public string Message
		{
			get
			{
				// Message never returns null; a null message reads as String.Empty.
				if ( this.message == null )
					return String.Empty;

				return this.message;
			}
		}

        // allow the action producing the InvalidOperationEventArgs
        // to control whether or not the control will beep.
        //
        /// <summary>
        /// Gets or sets whether or not to beep.
        /// </summary>
        public bool Beep
        {
            get{return beep;}
            set{beep = value;}
        }
		#endregion // properties
	} 

	/// <summary>
	/// Event argument containing InvalidChar information 
	/// (typed char and DisplayChar information)
	/// </summary>
	public class InvalidCharEventArgs : EventArgs
	{ 
		#region Instance Members

		/// <summary>
		/// Both values are stored exactly as passed, with no null check on dc.
		/// </summary>
		private char c;
		private DisplayCharBase dc;
		/// <summary>
		/// Same default as InvalidOperationEventArgs: it beeps unless a handler clears the flag.
		/// </summary>
		private bool beep = true;
        
		#endregion // Instance Members

		#region Constructor

		///	<summary>
		///	Initializes a new EditControl.InvalidCharEventArgs instance.
		///	<br>An invalid char occurs when char cannot be output to a DisplayChar that 
		///	is not ignorable.</br>
		///	</summary>
		///	<param name="c">char that has no output</param>
		///	<param name="dc">DisplayChar that could not output char</param>
		internal InvalidCharEventArgs( char c, DisplayCharBase dc )
		{
			this.c = c;
			this.dc = dc;
		}
		#endregion // Constructor

		#region Properties 

		///	<summary>
		///	Gets invalid char (char that has no output).
		///	</summary>
		public char Char
		{
			get
			{
				return this.c;
			}
		}

		///	<summary>
		///	Gets DisplayChar (DisplayChar that cannot output char).
		///	</summary>
		public DisplayCharBase DisplayChar
		{
			get
			{
				return this.dc;
			}
		}

        // allow the action producing the InvalidCharEventArgs
        // to control whether or not the control will beep.
        //
        /// <summary>
        /// Gets or sets whether or not to beep.
        /// </summary>
        public bool Beep
        {
            get{return beep;}
            set{beep = value;}
        }
		#endregion // Properties
	} 
}
