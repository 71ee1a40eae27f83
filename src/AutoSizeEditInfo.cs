using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Tracks auto-size state for one EmbeddableTextBox. A size equal to Size.Empty means that size
	/// was not given, so a 0x0 size counts as unset.
	/// </summary>
	internal class AutoSizeEditInfo
	{
		private bool autoSize = false;
		private Size startSize = Size.Empty;
		private Size maxSize = Size.Empty;

		private EmbeddableTextBox control = null;

        private bool processingAutoEdit = false;

		public AutoSizeEditInfo( EmbeddableTextBox control ) 
		{ 
			this.control = control; 
		}
		public bool AutoSize { get { return this.autoSize; } }
		public Size StartSize { get { return this.startSize; } }
		public Size MaxSize { get { return this.maxSize; } }
		public bool HasMaxSize 
		{
			get { return ( this.maxSize != Size.Empty ); }
		}
		public bool HasStartSize 
		{
			get { return ( this.startSize != Size.Empty ); }
		}

        /// <summary>
        /// Returns true if it's currently processing auto sizing edit. Used to prevent
        /// auto-sizing edits from getting in infinite loop or getting out of controls
        /// on their own when a new value is set on the control.
        /// </summary>
        public bool ProcessingAutoEdit
        {
            get { return this.processingAutoEdit; }
            set { this.processingAutoEdit = value; }
        }

		/// <summary>
		/// Initializes this object.
		/// </summary>
		/// <param name="startSize">The starting size of the control.</param>
		/// <param name="maxSize">The maximum size the control can grow to.</param>
		public void Initialize( Size startSize, Size maxSize )
		{
			// No owning element? Can't autostart.
			if ( control.OwningElement == null )
				return;

			// Reached only when an owning element exists; otherwise the object stays dormant and
			// keeps its sizes unset.
			this.autoSize = true;

			// save the control's starting and max size
			this.startSize = startSize;
			this.maxSize   = maxSize;
				
			// don't let the starting size exceed the max size
			if ( this.HasStartSize &&
				 this.HasMaxSize )
			{
				// Each dimension is clamped separately: start 300x20 with max 200x50 gives 200x20.
				this.startSize.Width  = Math.Min( this.StartSize.Width, this.MaxSize.Width );
				this.startSize.Height = Math.Min( this.StartSize.Height, this.MaxSize.Height );
			}

			// size the control to be bigger
			if ( this.HasStartSize )
				control.SetBounds(control.Left, control.Top, this.StartSize.Width, this.StartSize.Height ); 

			// check if control fits in its element, and turn on the border for it
			int maxWidth  = control.OwningElement.Rect.Right  - control.Left;
			// Room left from the control's position to the element's right and bottom edges. A
			// start size beyond this overhangs the element, so a border is shown.
			int maxHeight = control.OwningElement.Rect.Bottom - control.Top;
			if ( this.StartSize.Width > maxWidth || this.StartSize.Height > maxHeight )
				 control.SetBorderStyle( BorderStyle.Fixed3D );
		}

		// reset the state of the object to dormant
		public void Reset( )
		{
			this.autoSize = false;
			this.startSize = Size.Empty;
			this.maxSize   = Size.Empty;

            // Clears the guard so a later edit can auto-size again.
            this.processingAutoEdit = false;
			
            // Turn off the border for the control    
			if ( null != this.control && !this.control.IsDisposed && !this.control.Disposing )
				control.SetBorderStyle( BorderStyle.None );
		}
	}
}
