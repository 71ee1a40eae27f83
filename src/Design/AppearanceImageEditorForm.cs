/*
 * Provides a design-time dialog for choosing a new image for a property: either a file loaded from
 * disk or an entry picked from a supplied ImageList. Both the current and the selected value can
 * be an Image or an int index into that ImageList, and GetImageResolved turns either form into a
 * drawable Image for the previews and list. List selection and file loading both set selectedImage
 * and then call OnNewImageSelected, which refreshes the preview and enables OK. The dialog's
 * position and size are read from the current user's registry on Load and written back on Closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Drawing.Imaging;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// AppearanceImageEditorForm is used to edit the Appearance.Image property of UltraExplorerBarItems
	/// at design time. It can select image files from disk, as well as select images from a user specified
	/// ImageList.
	/// </summary>
	internal class AppearanceImageEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstImages;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblCurrentImage;
		private System.Windows.Forms.Button cmdSelectFromFile;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Label lblPropertyName;
		private System.Windows.Forms.Label lblSelectedImagePreview;
		private System.Windows.Forms.GroupBox grpSelectNewImage;
		private System.Windows.Forms.Label lblSelectedImagePreviewLabel;
		private System.Windows.Forms.Label lblSelectFromFile;
		private System.Windows.Forms.Label lblSelectFromImagelist;
		private System.Windows.Forms.Label lblPropertyNameLabel;
		private System.Windows.Forms.Label lblCurrentImageLabel;

		/// <summary>
		/// Subkey under the current user's registry hive holding the dialog's saved bounds.
		/// </summary>
		internal static readonly string	REG_KEY				= @"Software\Infragistics\Win\AppearanceImageEditor";
		/// <summary>
		/// Pixels added on each side of an ImageList image, so a 16x16 list gives 16 + 2 * 3 = 22
		/// pixel cells.
		/// </summary>
		internal static readonly int IMAGE_PADDING			= 3;

		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList imageList = null;

		private string	propertyName = string.Empty;
		/// <summary>
		/// Holds null, an Image loaded from file, or an int index into imageList; callers read it
		/// through SelectedImage after the dialog closes.
		/// </summary>
		private System.Object selectedImage = null;
		private object currentImage = null;
		/// <summary>
		/// Suppresses exactly one SelectedIndexChanged event, so that a selection set from code
		/// does not overwrite selectedImage.
		/// </summary>
		private bool	ignoreNextImageSelection = false;

		internal AppearanceImageEditorForm( object currentImage, System.Windows.Forms.ImageList imageList, string propertyName ) 
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.currentImage = currentImage;
			this.imageList = imageList;
			this.propertyName = propertyName;

			// Runs after currentImage and imageList are assigned, because the list fill and the
			// initial selection read both fields.
			InitializeImageListbox();
			lblPropertyName.Text = propertyName;

			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstImages = new System.Windows.Forms.ListBox();
			this.lblCurrentImage = new System.Windows.Forms.Label();
			this.grpSelectNewImage = new System.Windows.Forms.GroupBox();
			this.lblSelectedImagePreviewLabel = new System.Windows.Forms.Label();
			this.lblSelectFromFile = new System.Windows.Forms.Label();
			this.lblSelectFromImagelist = new System.Windows.Forms.Label();
			this.cmdSelectFromFile = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lblSelectedImagePreview = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblPropertyNameLabel = new System.Windows.Forms.Label();
			this.lblCurrentImageLabel = new System.Windows.Forms.Label();
			this.lblPropertyName = new System.Windows.Forms.Label();
			this.grpSelectNewImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstImages
			// 
			this.lstImages.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right ) );
			this.lstImages.ColumnWidth = 40;
			this.lstImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstImages.HorizontalScrollbar = true;
			this.lstImages.IntegralHeight = false;
			this.lstImages.Location = new System.Drawing.Point( 16, 107 );
			this.lstImages.MultiColumn = true;
			this.lstImages.Name = "lstImages";
			this.lstImages.Size = new System.Drawing.Size( 224, 107 );
			this.lstImages.TabIndex = 8;
			this.lstImages.SelectedIndexChanged += new System.EventHandler( this.lstImages_SelectedIndexChanged );
			this.lstImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.lstImages_DrawItem );
			this.lstImages.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler( this.lstImages_MeasureItem );
			// 
			// lblCurrentImage
			// 
			this.lblCurrentImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCurrentImage.Location = new System.Drawing.Point( 136, 41 );
			this.lblCurrentImage.Name = "lblCurrentImage";
			this.lblCurrentImage.Size = new System.Drawing.Size( 32, 32 );
			this.lblCurrentImage.TabIndex = 3;
			this.lblCurrentImage.Paint += new System.Windows.Forms.PaintEventHandler( this.lblCurrentImage_Paint );
			// 
			// grpSelectNewImage
			// 
			this.grpSelectNewImage.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right ) );
			this.grpSelectNewImage.Controls.AddRange( new System.Windows.Forms.Control[] {
																							 this.lblSelectedImagePreviewLabel,
																							 this.lblSelectFromFile,
																							 this.lblSelectFromImagelist,
																							 this.cmdSelectFromFile,
																							 this.label3,
																							 this.lstImages,
																							 this.lblSelectedImagePreview} );
			this.grpSelectNewImage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpSelectNewImage.Location = new System.Drawing.Point( 16, 92 );
			this.grpSelectNewImage.Name = "grpSelectNewImage";
			this.grpSelectNewImage.Size = new System.Drawing.Size( 258, 275 );
			this.grpSelectNewImage.TabIndex = 4;
			this.grpSelectNewImage.TabStop = false;
			this.grpSelectNewImage.Text = "Select New Image";
			// 
			// lblSelectedImagePreviewLabel
			// 
			this.lblSelectedImagePreviewLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.lblSelectedImagePreviewLabel.Location = new System.Drawing.Point( 16, 240 );
			this.lblSelectedImagePreviewLabel.Name = "lblSelectedImagePreviewLabel";
			this.lblSelectedImagePreviewLabel.Size = new System.Drawing.Size( 144, 16 );
			this.lblSelectedImagePreviewLabel.TabIndex = 9;
			this.lblSelectedImagePreviewLabel.Text = "Selected Image Preview:";
			// 
			// lblSelectFromFile
			// 
			this.lblSelectFromFile.Location = new System.Drawing.Point( 16, 32 );
			this.lblSelectFromFile.Name = "lblSelectFromFile";
			this.lblSelectFromFile.Size = new System.Drawing.Size( 192, 16 );
			this.lblSelectFromFile.TabIndex = 5;
			this.lblSelectFromFile.Text = "&Select From File...";
			// 
			// lblSelectFromImagelist
			// 
			this.lblSelectFromImagelist.Location = new System.Drawing.Point( 16, 86 );
			this.lblSelectFromImagelist.Name = "lblSelectFromImagelist";
			this.lblSelectFromImagelist.Size = new System.Drawing.Size( 224, 16 );
			this.lblSelectFromImagelist.TabIndex = 7;
			this.lblSelectFromImagelist.Text = "Select From &Imagelist";
			// 
			// cmdSelectFromFile
			// 
			this.cmdSelectFromFile.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cmdSelectFromFile.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.cmdSelectFromFile.Location = new System.Drawing.Point( 216, 27 );
			this.cmdSelectFromFile.Name = "cmdSelectFromFile";
			this.cmdSelectFromFile.Size = new System.Drawing.Size( 24, 24 );
			this.cmdSelectFromFile.TabIndex = 6;
			this.cmdSelectFromFile.Text = "...";
			this.cmdSelectFromFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSelectFromFile.Click += new System.EventHandler( this.cmdSelectFromFile_Click );
			// 
			// label3
			// 
			this.label3.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) 
				| System.Windows.Forms.AnchorStyles.Top ) );
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point( 16, 71 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 224, 2 );
			this.label3.TabIndex = 3;
			this.label3.Text = "label3";
			// 
			// lblSelectedImagePreview
			// 
			this.lblSelectedImagePreview.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.lblSelectedImagePreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelectedImagePreview.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.lblSelectedImagePreview.Location = new System.Drawing.Point( 168, 230 );
			this.lblSelectedImagePreview.Name = "lblSelectedImagePreview";
			this.lblSelectedImagePreview.Size = new System.Drawing.Size( 32, 32 );
			this.lblSelectedImagePreview.TabIndex = 10;
			this.lblSelectedImagePreview.Paint += new System.Windows.Forms.PaintEventHandler( this.lblSelectedImagePreview_Paint );
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point( 290, 17 );
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size( 88, 24 );
			this.cmdOK.TabIndex = 11;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler( this.cmdOK_Click );
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point( 290, 48 );
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size( 88, 24 );
			this.cmdCancel.TabIndex = 12;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler( this.cmdCancel_Click );
			// 
			// lblPropertyNameLabel
			// 
			this.lblPropertyNameLabel.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.lblPropertyNameLabel.Location = new System.Drawing.Point( 16, 16 );
			this.lblPropertyNameLabel.Name = "lblPropertyNameLabel";
			this.lblPropertyNameLabel.Size = new System.Drawing.Size( 112, 16 );
			this.lblPropertyNameLabel.TabIndex = 0;
			this.lblPropertyNameLabel.Text = "Property Name:";
			// 
			// lblCurrentImageLabel
			// 
			this.lblCurrentImageLabel.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.lblCurrentImageLabel.Location = new System.Drawing.Point( 16, 51 );
			this.lblCurrentImageLabel.Name = "lblCurrentImageLabel";
			this.lblCurrentImageLabel.Size = new System.Drawing.Size( 112, 16 );
			this.lblCurrentImageLabel.TabIndex = 2;
			this.lblCurrentImageLabel.Text = "Current Image:";
			// 
			// lblPropertyName
			// 
			this.lblPropertyName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lblPropertyName.Location = new System.Drawing.Point( 136, 16 );
			this.lblPropertyName.Name = "lblPropertyName";
			this.lblPropertyName.Size = new System.Drawing.Size( 136, 16 );
			this.lblPropertyName.TabIndex = 1;
			this.lblPropertyName.Text = "Image";
			// 
			// AppearanceImageEditorForm
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 14 );
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size( 392, 380 );
			this.Controls.AddRange( new System.Windows.Forms.Control[] {
																		   this.lblPropertyName,
																		   this.lblCurrentImageLabel,
																		   this.lblPropertyNameLabel,
																		   this.cmdOK,
																		   this.grpSelectNewImage,
																		   this.cmdCancel,
																		   this.lblCurrentImage} );
			this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 400, 408 );
			this.Name = "AppearanceImageEditorForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Appearance Image Editor";
			this.Load += new System.EventHandler( this.AppearanceImageEditorForm_Load );
			this.Closed += new System.EventHandler( this.AppearanceImageEditorForm_Closed );
			this.grpSelectNewImage.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion

		private void AppearanceImageEditorForm_Load( object sender, System.EventArgs e )
		{
			ApplySettingsFromRegistry();
		}

		private void lblCurrentImage_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{
			// The current image is resolved on each paint, so an index that falls outside
			// imageList simply paints nothing.
			PaintImagePreview( this.CurrentImageResolved, lblCurrentImage.ClientRectangle, e.Graphics );
		}

		private void lblSelectedImagePreview_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{
			PaintImagePreview( this.SelectedImageResolved, lblSelectedImagePreview.ClientRectangle, e.Graphics );
		}

		private void lstImages_DrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e )
		{	
			// Check for valid index values
			if ( e.Index < 0 || e.Index > ((ListBox)sender).Items.Count )
				return;

			// Items hold the Image objects copied from imageList, not indices; the selected index
			// is what gets stored as the result.
			Image image = ((ListBox)sender).Items[e.Index] as Image;
				
			// If there's no image object for this index, return
			if ( image == null )
				return;

			// Every item is painted over the full cell background first, so only the selected cell
			// is filled with the highlight.
			Rectangle rectBackground = e.Bounds;

			// Clear the bg from the DrawItemEventArgs
			e.Graphics.FillRectangle( SystemBrushes.Window, rectBackground );

			// Clear the background and draw focus rect for the selected item
			if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
			{
				e.Graphics.FillRectangle( SystemBrushes.Highlight, rectBackground );
				ControlPaint.DrawFocusRectangle( e.Graphics, rectBackground, SystemColors.HighlightText, SystemColors.Highlight );
			}

			// Draw the image
			ImageAttributes imageAttributes = new ImageAttributes( );

			imageAttributes.ClearColorKey( );

			Color transparentColor = Color.Transparent;

			if ( this.imageList != null && this.imageList.TransparentColor != Color.Transparent )
				transparentColor = this.imageList.TransparentColor;

			// Pixels of the ImageList's transparent color are remapped to fully transparent,
			// matching how the ImageList itself would draw them.
			if ( transparentColor != Color.Transparent )
			{
				ColorMap colorMap = new ColorMap();
				colorMap.NewColor = Color.Transparent;
				colorMap.OldColor = transparentColor;
				imageAttributes.SetRemapTable( new ColorMap[]{ colorMap } );
			}
			
			// Centers the ImageList-sized image in the cell; a 22x22 cell with 16x16 images gives
			// offsets of (22 - 16) / 2 = 3.
			Rectangle rectImage = new Rectangle
				( 
					rectBackground.X + ( rectBackground.Width - this.imageList.ImageSize.Width ) / 2, 
					rectBackground.Y + ( rectBackground.Height - this.imageList.ImageSize.Height ) / 2, 
					this.imageList.ImageSize.Width, 
					this.imageList.ImageSize.Height
				);

			e.Graphics.DrawImage
				( 
					image, 
					rectImage, 
					0, 
					0, 
					rectImage.Width, 
					rectImage.Height, 
					GraphicsUnit.Pixel, 
					imageAttributes 
				);
		}

		private void lstImages_MeasureItem( object sender, System.Windows.Forms.MeasureItemEventArgs e )
		{
			if ( this.imageList != null )
			{
				// Cell size is the image size plus padding, or 32x32 when there is no ImageList.
				e.ItemHeight = this.imageList.ImageSize.Height + ( 2 * IMAGE_PADDING );
				e.ItemWidth = this.imageList.ImageSize.Width + ( 2 * IMAGE_PADDING );
			}
			else
			{
				e.ItemHeight = 32;
				e.ItemWidth = 32;
			}
		}

		private void lstImages_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// A selection made by InitializeImageListbox or OnNewImageSelected is consumed here
			// and leaves selectedImage unchanged.
			if ( this.ignoreNextImageSelection )
			{
				this.ignoreNextImageSelection = false;
				return;
			}

			if ( this.lstImages.SelectedIndex < 0 )
				this.selectedImage = null;
			else
				this.selectedImage = this.lstImages.SelectedIndex;

			OnNewImageSelected( );
		}

		private void cmdOK_Click( object sender, System.EventArgs e )
		{
			Close( );
		}

		private void cmdCancel_Click( object sender, System.EventArgs e )
		{
			// Clearing the selection makes SelectedImage return null after Cancel, in addition to
			// the button's Cancel DialogResult.
			this.selectedImage = null;
			Close( );
		}

		private void cmdSelectFromFile_Click( object sender, System.EventArgs e )
		{
			OpenFileDialog openFileDialog = new OpenFileDialog( );
			openFileDialog.Title = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectImageFileDialogTitle" );
			openFileDialog.Filter = "All image files(*.BMP;*.GIF;*.JPG;*.JPEG;*.PNG;*.ICO;*.EMF;*.WMF;)|*.BMP;*.GIF;*.JPG;*.JPEG;*.PNG;*.ICO;*.EMF;*.WMF";
			openFileDialog.AddExtension = false;
			openFileDialog.CheckFileExists = true;
			openFileDialog.RestoreDirectory = false;
			// The dialog result is not checked; a cancelled dialog is expected to leave FileName
			// empty, which skips the load below.
			openFileDialog.ShowDialog( );

			if ( openFileDialog.FileName != null && openFileDialog.FileName.Length > 0 )
			{
				Image image = null;

				// display a message box if the image file cannot be loaded
				try
				{
					// Any failure to decode the file is caught, reported in a message box, and
					// leaves the previous selection in place.
					image = Image.FromFile(openFileDialog.FileName);
				}
				catch
				{
					MessageBox.Show( this, Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectImageFileError", openFileDialog.FileName ), Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectImageFileErrorTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				if ( image != null )
				{
					this.selectedImage = image;
					OnNewImageSelected( );
				}
			}
		}

		private void AppearanceImageEditorForm_Closed( object sender, System.EventArgs e )
		{
			SaveSettingsToRegistry();
		}

		internal System.Object SelectedImage
		{
			get{ return this.selectedImage; }
		}

		internal Image CurrentImageResolved
		{
			// Resolved against the same imageList as the selection, so an int current value shows
			// the image at that index.
			get{ return GetImageResolved( this.currentImage ); }
		}

		internal Image SelectedImageResolved
		{
			get{ return GetImageResolved( this.selectedImage ); }
		}

		private void ApplySettingsFromRegistry()
		{
			try
			{
				// CreateSubKey creates the key when it is missing, which also lets
				// SaveSettingsToRegistry open it for writing on close.
				RegistryKey key = Registry.CurrentUser.CreateSubKey( AppearanceImageEditorForm.REG_KEY );
				if( key != null )
				{
					// Missing values fall back to the current location and to the minimum size;
					// any registry or conversion error is swallowed and keeps the defaults.
					Location = new Point( Convert.ToInt32( key.GetValue("DialogX", this.Location.X)),
						Convert.ToInt32( key.GetValue( "DialogY", this.Location.Y ) ) );

					Size = new Size( Convert.ToInt32( key.GetValue( "DialogWidth", this.MinimumSize.Width ) ),
						Convert.ToInt32( key.GetValue( "DialogHeight", this.MinimumSize.Height ) ) );
				}
			}
			catch {}
		}

		/// <summary>
		/// Returns the Image itself, the ImageList entry for an in-range int index, and null for
		/// null, an out-of-range index, no ImageList, or any other type.
		/// </summary>
		internal Image GetImageResolved( object image )
		{
			if ( image == null )
				return null;

			if ( image is Image )
				return image as Image;

			if ( image is int && this.imageList != null )
			{
				int index = (int)image;
				if ( index >= 0 && index < imageList.Images.Count )
					return imageList.Images[ (int)image ];
			}

			return null;
		}

		/// <summary>
		/// Replaces the layout's literal captions with strings looked up from the shared resource
		/// table.
		/// </summary>
		private void InitDialogStrings( )
		{
			this.lblPropertyNameLabel.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_PropertyNameLabel" );
			this.lblCurrentImageLabel.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_CurrentImageLabel" );
			this.grpSelectNewImage.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectNewImage" );
			this.lblSelectFromFile.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectFromFile" );
			this.lblSelectFromImagelist.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectFromImagelist" );
			this.lblSelectedImagePreviewLabel.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_SelectImageLabel" );
			this.cmdOK.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_OK" );
			this.cmdCancel.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_Cancel" );
			this.Text = Infragistics.Shared.SR.GetString( "AppearanceImageEditor_DialogTitle" );
		}

		private void InitializeImageListbox( )
		{
			if ( this.imageList != null )
			{
				// Item height and column width follow the ImageList image size plus padding on
				// each side, so the multi-column list shows one image per cell.
				this.lstImages.ItemHeight = this.imageList.ImageSize.Height + ( 2 * IMAGE_PADDING );
				this.lstImages.ColumnWidth = this.imageList.ImageSize.Width + ( 2 * IMAGE_PADDING );

				this.lstImages.Items.Clear( );
				for ( int i = 0; i < imageList.Images.Count; i++ )
					this.lstImages.Items.Add( this.imageList.Images[ i ] );

				// Only an int current value within the list range preselects an item; an Image or
				// out-of-range index leaves the list without a selection.
				if ( this.currentImage != null && this.currentImage.GetType( ) == typeof(int) && (int)this.currentImage < this.lstImages.Items.Count )
				{
					this.ignoreNextImageSelection = true;
					this.lstImages.SelectedIndex = (int)this.currentImage;
				}

				this.lstImages.Enabled = true;
			}
			else
			{
				// Without an ImageList the list is disabled, so images can only come from a file.
				this.lstImages.Enabled = false;
			}
		}

		private void OnNewImageSelected( )
		{
			// A file image or a cleared selection deselects the list item, so the list never shows
			// a highlight that disagrees with selectedImage.
			if ( this.selectedImage == null || this.selectedImage is Image )
				if ( this.lstImages.SelectedIndex > -1 )
				{
					this.ignoreNextImageSelection = true;
					this.lstImages.SelectedIndex = -1;
				}

			// OK stays disabled until something non-null is chosen; Refresh repaints the preview
			// at once instead of waiting for invalidation.
			this.cmdOK.Enabled = ( this.selectedImage != null );
			this.lblSelectedImagePreview.Refresh( );
		}

		private void PaintImagePreview( Image image, Rectangle rectBackground, System.Drawing.Graphics g )
		{
			if ( image == null || g == null )
				return;

			ImageAttributes imageAttributes = new ImageAttributes( );

			imageAttributes.ClearColorKey( );

			Color transparentColor = Color.Transparent;

			if ( this.imageList != null && this.imageList.TransparentColor != Color.Transparent )
				transparentColor = this.imageList.TransparentColor;

			if ( transparentColor != Color.Transparent )
			{
				ColorMap colorMap = new ColorMap();
				colorMap.NewColor = Color.Transparent;
				colorMap.OldColor = transparentColor;
				imageAttributes.SetRemapTable( new ColorMap[]{ colorMap } );
			}
			
			// Centers the image at its own size in the rectangle; a 16x16 image in a 32x32 area
			// starts 8 pixels in, and an image larger than the area overhangs both sides equally.
			Rectangle rectImage = new Rectangle
				( 
					rectBackground.X + ( rectBackground.Width - image.Size.Width ) / 2, 
					rectBackground.Y + ( rectBackground.Height - image.Size.Height ) / 2, 
					image.Size.Width, 
					image.Size.Height
				);

			g.DrawImage
				( 
					image, 
					rectImage, 
					0, 
					0, 
					rectImage.Width, 
					rectImage.Height, 
					GraphicsUnit.Pixel, 
					imageAttributes 
				);
		}

		private void SaveSettingsToRegistry()
		{
			try
			{
				// Opens for writing without creating; the key is expected to exist from
				// ApplySettingsFromRegistry, and errors are ignored so closing never fails here.
				RegistryKey key = Registry.CurrentUser.OpenSubKey( AppearanceImageEditorForm.REG_KEY, true );
				if( key != null )
				{
					key.SetValue( "DialogX", this.Location.X );
					key.SetValue( "DialogY", this.Location.Y );
					key.SetValue( "DialogWidth", this.Size.Width );
					key.SetValue( "DialogHeight", this.Size.Height );
				}
			}
			catch {}
		}
	}
}
