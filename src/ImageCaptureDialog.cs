/*
 * Lets the user press the mouse on a small borderless topmost form, drag across the screen and
 * capture a fixed-size screen region centred on the pointer. Mouse down resizes the form around
 * the preview control and starts the nested ScreenSnapshot. On each mouse move the snapshot
 * recomputes the rectangle, captures it, raises ImageChanged (copied into the preview) and draws a
 * reversible frame, raising BeforeDrawScreenFrame first so the form can move off the capture area.
 * Mouse up closes with OK and Escape closes with Cancel. A timer hands mouse capture to
 * screenPictureBox and ends the capture once no button is held.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;


namespace Infragistics.Win {
	/// <summary>
	/// A dialog that displays captured image.
	/// </summary>
	public partial class ImageCaptureDialog : System.Windows.Forms.Form {

		private System.Windows.Forms.Label labelDirections;
		private System.Windows.Forms.Timer captureTimer;
		private System.Windows.Forms.PictureBox screenPictureBox;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.ImagePreview imagePreview1;
		private ScreenSnapshot snapShot;


		#region Constructors

		/// <summary>
		/// Creates new instance with specified image size. 
		/// </summary>
		/// <param name="imageSize">Size of image to capture.</param>
		public ImageCaptureDialog( Size imageSize )
			: this() {
			// Runs after the parameterless constructor, so this size replaces whatever
			// ScreenSnapshot starts with; mouse down later copies it into the preview.
			this.snapShot.ImageSize = imageSize;
		}

		/// <summary>
		/// Creates new instance of <B>ImageCaptureDialog</B>.
		/// </summary>
		public ImageCaptureDialog( ) {

			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
			// Initialize properties
			//
			this.StartPosition = FormStartPosition.Manual;
			// The form starts at the top-left of the primary working area; FindSafePosition may
			// later move it to another corner.
			this.Location = Screen.PrimaryScreen.WorkingArea.Location;
			this.TopMost = true;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Size = new Size( 156, 188 );


			// Create helper classes
			//
			this.snapShot = new ScreenSnapshot();

			this.snapShot.BeforeDrawScreenFrame += new EventHandler(this.OnBeforeDrawScreenFrame);
			this.snapShot.ImageChanged += new EventHandler(this.OnCapturedImageChanged);

			
			// Initialize controls
			//
			this.labelDirections.Text = SR.GetString( "ImageCaptureDialogDirections" );

			this.captureTimer = Utilities.CreateTimer( this.components );

			// Every 250 ms the tick checks the mouse buttons and which control holds mouse capture
			// while a drag is in progress.
			this.captureTimer.Interval = 250;
			this.captureTimer.Tick +=new EventHandler(captureTimer_Tick);

			
		}


		#endregion // Constructors


		#region Base Class Overrides

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ImageCaptureDialog"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false </b>to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && this.components != null ) {
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}


		#endregion // Base Class Overrides


		#region Component Designer Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageCaptureDialog));
			this.labelDirections = new System.Windows.Forms.Label();
			this.screenPictureBox = new System.Windows.Forms.PictureBox();
			this.imagePreview1 = new Infragistics.Win.ImagePreview();
			((System.ComponentModel.ISupportInitialize)(this.imagePreview1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDirections
			// 
			this.labelDirections.Location = new System.Drawing.Point(28, 8);
			this.labelDirections.Name = "labelDirections";
			this.labelDirections.Size = new System.Drawing.Size(120, 28);
			this.labelDirections.TabIndex = 7;
			this.labelDirections.Text = "Click and drag to select image";
			this.labelDirections.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.labelDirections.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.labelDirections.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// screenPictureBox
			// 
			this.screenPictureBox.Image = ((System.Drawing.Bitmap)(resources.GetObject("screenPictureBox.Image")));
			this.screenPictureBox.Location = new System.Drawing.Point(8, 12);
			this.screenPictureBox.Name = "screenPictureBox";
			this.screenPictureBox.Size = new System.Drawing.Size(16, 16);
			this.screenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.screenPictureBox.TabIndex = 6;
			this.screenPictureBox.TabStop = false;
			this.screenPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.screenPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.screenPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// imagePreview1
			// 
			this.imagePreview1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imagePreview1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.imagePreview1.Image = ((System.Drawing.Bitmap)(resources.GetObject("imagePreview1.Image")));
			this.imagePreview1.ImageSize = new System.Drawing.Size(16, 16);
			this.imagePreview1.Location = new System.Drawing.Point(4, 40);
			this.imagePreview1.Name = "imagePreview1";
			this.imagePreview1.Size = new System.Drawing.Size(148, 148);
			this.imagePreview1.TabIndex = 8;
			this.imagePreview1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.imagePreview1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.imagePreview1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// ImageCaptureDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(156, 192);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.imagePreview1,
																		  this.labelDirections,
																		  this.screenPictureBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1, 1);
			this.Name = "ImageCaptureDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageCaptureDialog_KeyDown);
			this.Load += new System.EventHandler(this.ImageCaptureDialog_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageCaptureDialog_Paint);
			((System.ComponentModel.ISupportInitialize)(this.imagePreview1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		
		#region Event Handlers

		/// <summary>
		/// Only the left button starts a capture. The preview is moved to (5,5) and the form is
		/// sized to the preview plus 10 each way, so a 148x148 preview gives a 158x158 form with a
		/// 5-pixel margin. The label and icon are hidden.
		/// </summary>
		private void imagePreview_MouseDown( object sender, MouseEventArgs e ) {
			if (e.Button == MouseButtons.Left) {
				this.imagePreview1.Location = new Point( 5, 5 );
				this.imagePreview1.Image = null;
				this.imagePreview1.ImageSize = this.snapShot.ImageSize;

				Size imgSize = this.imagePreview1.Size;
				this.labelDirections.Visible = false;
				this.screenPictureBox.Visible = false;

				this.Size = new Size( imgSize.Width + 10, imgSize.Height + 10 );


				// Repaints the outset border drawn by the Paint handler at the new size.
				this.Invalidate();

				// BeginCapture captures at the current pointer position straight away, and the
				// timer then starts polling.
				this.snapShot.BeginCapture();
				this.captureTimer.Enabled = true;
			}
		}

		/// <summary>
		/// All three child controls share these mouse handlers. ProcessCapture returns early when
		/// the rectangle is unchanged, so small moves can be cheap.
		/// </summary>
		private void imagePreview_MouseMove( object sender, MouseEventArgs e ) {
			if (this.snapShot.IsCapturing) {
				this.snapShot.UpdateCapture();
			}
		}

		/// <summary>
		/// Stops polling, then EndCapture erases the frame and takes one last capture before the
		/// dialog closes with OK.
		/// </summary>
		private void imagePreview_MouseUp( object sender, MouseEventArgs e ) {
			if (this.snapShot.IsCapturing) {

				this.captureTimer.Enabled = false;

				this.snapShot.EndCapture();

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	

		/// <summary>
		/// Does nothing unless the form overlaps the last captured rectangle. Otherwise it tries
		/// the working-area corners in this order: top-left, bottom-left, top-right, bottom-right.
		/// It moves to the first corner clear of that rectangle, and stays put if all four overlap.
		/// </summary>
		void FindSafePosition() {
			Rectangle lastRect = this.snapShot.LastImageRect;
			Rectangle bounds = this.Bounds;

			if (!bounds.IntersectsWith(lastRect)) {
				return;
			}

			Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;

			for (int i = 0; i < 4; i++) {
				switch (i) {
					case 0:
						bounds.Location = screenRect.Location;
						break;
					case 1:
						bounds.Location = new Point( screenRect.X, screenRect.Bottom - bounds.Height );
						break;
					case 2:
						bounds.Location = new Point( screenRect.Right - bounds.Width, screenRect.Y );
						break;
					case 3:
						bounds.Location = new Point( screenRect.Right - bounds.Width, screenRect.Bottom - bounds.Height );
						break;
					
				}

				// Checks the candidate bounds at this corner; the first corner with no overlap
				// wins.
				if (!bounds.IntersectsWith(lastRect)) {
					this.Location = bounds.Location;

					// give the os time to paint under us.
					System.Threading.Thread.Sleep(0);
					return;
				}
			}
		}

		private void imagePreview_BeforeDrawScreenFrame( object sender, EventArgs e ) {
			FindSafePosition();
		}

		/// <summary>
		/// Escape cancels whether or not a capture has begun; ending an active capture first erases
		/// the reversible frame from the screen.
		/// </summary>
		private void ImageCaptureDialog_KeyDown( object sender, KeyEventArgs e ) {
			if (e.KeyCode == Keys.Escape) {
				
				if (this.snapShot.IsCapturing) {
					this.snapShot.EndCapture();
				}

				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Polling catches a mouse release that the form's handlers may not see. If no button is
		/// down, the capture ends and the form closes without setting DialogResult.
		/// </summary>
		private void captureTimer_Tick(object sender, EventArgs e) {
			// the snapshot and timer might be disposed.
			if( this.snapShot == null )
				return;

			if( this.snapShot.IsCapturing == false )
				return;

			if( Control.MouseButtons == MouseButtons.None ) {
				this.snapShot.EndCapture();
				this.Close();
			}

			// if any controls on the form have the capture 
			// do not delegate the mouse capture to the screen
			foreach( Control ctrl in this.Controls ) {
				if( ctrl.Capture )
					return;
			}

			// Gives mouse capture to the icon only when no child already holds it. Moves and the
			// release outside the form then still reach the shared handlers.
			this.screenPictureBox.Capture = true;
		}
		#endregion

		/// <summary>
		/// Centres the preview horizontally, and vertically in the space below the label. With a
		/// 156x188 form and a 148x148 preview, xPos = 4, totalHeight = 188 - 36 - 1 = 151 and
		/// yOffset = 36 + 1 = 37.
		/// </summary>
		private void ImageCaptureDialog_Load( object sender, EventArgs e ) {
			int xPos = (this.Width - this.imagePreview1.Width) / 2;
			int totalHeight = this.Height - this.labelDirections.Bottom - 1;
			int yOffset = this.labelDirections.Bottom + (totalHeight - this.imagePreview1.Height) / 2;

			this.imagePreview1.Location = new Point( xPos, yOffset );
		}

		/// <summary>
		/// Raised by ProcessCapture after the screen grab but before the new frame is drawn, so the
		/// form moves off the capture area before the frame appears.
		/// </summary>
		private void OnBeforeDrawScreenFrame( object sender, System.EventArgs e ) {
			FindSafePosition();
		}

		/// <summary>
		/// Gets the <see cref="Bitmap"/> that this instance has captured.
		/// </summary>
		public Bitmap Image {
			// Returns null until a capture has run, because only ProcessCapture assigns the
			// snapshot's image.
			get {
				return this.snapShot.Image;
			}
		}

		/// <summary>
		/// Each new capture replaces the preview image, so the preview follows the pointer during
		/// the drag.
		/// </summary>
		private void OnCapturedImageChanged( object sender, EventArgs e ) {
			this.imagePreview1.Image = this.snapShot.Image;
		}

		private void ImageCaptureDialog_Paint( object sender, PaintEventArgs e ) {
			// The form has no border style, so this draws its only visible edge.
			ControlPaint.DrawBorder( e.Graphics, this.DisplayRectangle, this.BackColor, ButtonBorderStyle.Outset );
		}

		#region Nested Classes
		
		
		internal partial class ScreenSnapshot:DisposableObject {


			/// <summary>
			/// lastRect is the enlarged frame currently drawn on screen, or Empty when none is
			/// drawn. lastImageRect is the unenlarged rectangle that was last captured.
			/// </summary>
			private Rectangle lastRect;
			private bool captureStarted;
			private Size imageSize;
			private Bitmap image;
			private Rectangle lastImageRect;


			#region Constructors

			/// <summary>
			/// Creates new instance with specified image size.
			/// </summary>
			/// <param name="imageSize">Size of image to capture.</param>
			public ScreenSnapshot( Size imageSize )
				: this() {
				this.imageSize = imageSize;
			}

			#endregion // Constructors


			#region Properties

			public Size ImageSize {
				get {
					return this.imageSize;
				}
				set {
					this.imageSize = value;
				}
			}

			public bool IsCapturing {
				get {
					return this.captureStarted;
				}
			}

			public Bitmap Image {
				get {
					return this.image;
				}
			}

			public Rectangle LastImageRect {
				get {
					return this.lastImageRect;
				}
			}

			#endregion


			#region Methods

			public void BeginCapture() {
				this.BeginCapture(this.imageSize);
			}

			/// <summary>
			/// Calling again at the same size while capturing does nothing. A different size ends
			/// the current capture, which erases its frame, and restarts at the new size.
			/// </summary>
			public void BeginCapture( Size imageSize ) {
				if ( this.IsCapturing ) {
					if (imageSize == this.imageSize) {
						return;
					}
					this.EndCapture();
					this.imageSize = imageSize;
				} else {
					this.imageSize = imageSize;
				}

				this.captureStarted = true;
				this.ProcessCapture(false);
			}

			public void EndCapture() {
				if (!this.IsCapturing) {
					return;
				}

				this.captureStarted = false;
				this.ProcessCapture(true);
			}


			public void UpdateCapture() {
				if (this.IsCapturing) {
					this.ProcessCapture(false);
				}
			}
			

			/// <summary>
			/// clear is true only when called from EndCapture; the capture still happens, but no
			/// new frame is drawn.
			/// </summary>
			private void ProcessCapture( bool clear ) {

				Rectangle newRect = this.GetRect( Control.MousePosition, this.imageSize );

				if (this.lastRect == newRect) {
					return;
				}

				// Drawing the same reversible frame a second time restores the screen, so this
				// erases the previous frame.
				ControlPaint.DrawReversibleFrame( this.lastRect, Color.Transparent, FrameStyle.Thick );
				
				this.image = Utilities.CaptureScreen( newRect );
				this.lastImageRect = newRect;
				this.OnImageChanged(EventArgs.Empty);

				if (!clear && this.IsCapturing ) {
					// The frame is drawn just outside the captured pixels. A 16x16 rectangle at
					// (100,100) becomes (99,99,18,18) after Inflate, then (99,99,19,19).
					newRect.Inflate( 1, 1 );
					newRect.Width += 1;
					newRect.Height += 1;

					this.OnBeforeDrawScreenFrame( EventArgs.Empty );
					ControlPaint.DrawReversibleFrame( newRect, Color.Transparent, FrameStyle.Thick );
					this.OnAfterDrawScreenFrame( EventArgs.Empty );
					
					// Stored so the next call erases exactly this frame.
					this.lastRect = newRect;
				} else {
					this.lastRect = Rectangle.Empty;
				}
			}

			/// <summary>
			/// Centre (100,100) with size 16x16 gives (92,92,16,16). A width of 15 offsets by 7,
			/// because integer division truncates. A zero or negative size gives Rectangle.Empty.
			/// </summary>
			private Rectangle GetRect( Point centerPt, Size size ) {

				if ( size.Width <= 0 || size.Height <= 0 ) {
					return Rectangle.Empty;
				}
				centerPt.Offset( -size.Width / 2, -size.Height / 2 );
				return new Rectangle( centerPt, size );
			}

			/// <summary>Method to be overridden. Releases resources specific to derived classes. Must be coded so that it may be called more than once without error.</summary>
			protected override void OnDispose() {

				// Ends any active capture so no frame is left drawn on the screen.
				if ( this.IsCapturing ) {
					this.EndCapture();
				}

			}

			#endregion // Methods


			#region Events


			public event EventHandler		BeforeDrawScreenFrame;
			public event EventHandler		AfterDrawScreenFrame;
			public event EventHandler		ImageChanged;


			#region OnEventMethods


			/// <summary>
			/// Invokes BeforeDrawScreenFrame event.
			/// </summary>
			protected virtual void OnBeforeDrawScreenFrame( EventArgs e ) {
				// Each event is raised only when it has subscribers.
				if ( this.BeforeDrawScreenFrame != null ) {
					this.BeforeDrawScreenFrame( this, e );
				}
			}


			/// <summary>
			/// Invokes AfterDrawScreenFrame event.
			/// </summary>
			protected virtual void OnAfterDrawScreenFrame( EventArgs e ) {
				if ( this.AfterDrawScreenFrame != null ) {
					this.AfterDrawScreenFrame( this, e );
				}
			}


			/// <summary>
			/// Invokes ImageChanged event.
			/// </summary>
			protected virtual void OnImageChanged( EventArgs e ) {
				if ( this.ImageChanged != null ) {
					this.ImageChanged( this, e );
				}
			}


			#endregion // OnEventMethods


			#endregion // Events


		}


		#endregion Nested Classes
	}
}
