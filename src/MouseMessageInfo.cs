namespace Infragistics.Win
{
    using System.Windows.Forms;

	/// <summary>
	/// Represents the type of mouse message EmulateMouseMessage delivers.
	/// </summary>	
	public struct MouseMessageInfo
	{
		/// <summary>
		/// Fields are set only by the constructor and exposed read-only, so an instance never
		/// changes after creation; a default instance holds the zero value of every field.
		/// </summary>
		private MouseButtons buttons;
		private MouseMessageType mouseMessageType;
		private int x;
		private int y;

		/// <summary>
		/// Initializes a new instance of the MouseMessageInfo class.
		/// </summary>
		/// <param name="buttons">Button to emulate.</param>
		/// <param name="mouseMessageType">Event to emulate.</param>
		/// <param name="x">Mouse coordinate to emulate.</param>
		/// <param name="y">Mouse coordinate to emulate.</param>		
		public MouseMessageInfo( MouseButtons buttons, MouseMessageType mouseMessageType, int x, int y )
		{
			this.buttons				= buttons;
			this.mouseMessageType		= mouseMessageType;
			this.x						= x;
			this.y						= y;
		}

		/// <summary>
		/// Returns the mouse button to simulate.
		/// </summary>
		public MouseButtons Buttons
		{
			get
			{
				return this.buttons;
			}
		}

		/// <summary>
		/// Returns the mouse event to simulate.
		/// </summary>
		public MouseMessageType MouseMessageType
		{
			get
			{
				return this.mouseMessageType;
			}
		}

		/// <summary>
		/// X mouse coordinate
		/// </summary>
		public int X
		{
			get
			{
				return this.x;
			}
		}

		/// <summary>
		/// Y mouse coordinate
		/// </summary>
		public int Y
		{
			get
			{
				return this.y;
			}
		}
	}
}
