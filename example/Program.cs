using System;
using System.Windows.Forms;

namespace Example
{
	/// <summary>
	/// Starts the example: one form that shows the library's controls and editors at work.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run( new ExampleForm() );
		}
	}
}
