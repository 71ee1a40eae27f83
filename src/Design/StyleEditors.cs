using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// Summary description for StyleEditors.
    /// </summary>
    [ ComVisible( false ) ]
	public abstract class AppearanceEnumStyleEditor : UITypeEditor
	{
		#region Overridden UITypeEditor Members


		/// <summary>
		/// Gets whether a preview of the specified value should be displayed.
		/// </summary>
		/// <param name="context">Context information.</param>
		/// <returns>True if the instance being edited is an appearance.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			// The preview is drawn with the colors of the appearance being edited, so it is
			// offered only when that instance is an appearance.
			return null != context && context.Instance is AppearanceBase;
		}

		/// <summary>
		/// Paints a preview of the current style.
		/// </summary>
		/// <param name="e">A PaintValueEventArgs used to gain access to the value, bounds and context of the layout</param>
		/// <remarks>
		/// <p class="body">This method is called when a UI element needs to redraw itself, as when a layout style is selected from the drop down list.
		/// You will most likely not need to call this method directly, as it is usually called by the Environment.</p>
		/// </remarks>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if ( null == e.Value )
				return;

			// Colors are refreshed before every paint so the preview follows the appearance's
			// current BackColor and BackColor2.
			this.InitializeMembers( e.Context );

			this.PaintEnum( (Enum)e.Value, e.Bounds, e.Graphics );
		}


		/// <summary>
		/// Retrieves the editing style of the Edit method.
		/// </summary>
		/// <param name="context">Context information is used to extract additional information relevant to this editor instance.</param>
		/// <returns>DropDown.</returns>
		/// <remarks>
		/// <p class="body">This method returns <b>DropDown</b> to indicate that a drop down will be used for selecting a layout style.</p>
		/// </remarks>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
            
		}


		/// <summary>
		/// Edits the specified object's value using the editor style indicated by GetEditStyle.
		/// </summary>
		/// <param name="context">Context information is used to extract additional information relevant to this editor instance.</param>
		/// <param name="provider">A service provider for requesting supportive services for editing.</param>
		/// <param name="value">An instance of the object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		/// <remarks>
		/// <p class="body">This method displays a drop down with the enum values when called. If a value is selected, value 
		///  will be replaced with the value selected from the drop down box.</p>
		/// </remarks>
		public override object EditValue( ITypeDescriptorContext context,
			IServiceProvider provider,
			object value )
		{
			if ( null != context && null != context.Instance && null != provider )
			{
				this.edSvc          = (IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) );
				// The boxed value's type must equal EnumType exactly. Any other type returns the
				// value unchanged without a drop-down.
				if ( null != this.edSvc && 
					null != value && 
					value.GetType() == this.EnumType)
				{
					// Must run before the list is shown, because OnDrawItem previews each item
					// with these colors.
					this.InitializeMembers( context );

					DropDownListBox listButtonPanel = this.CreateListBox( (Enum)value );

					if ( listButtonPanel.PreferredHeight < listButtonPanel.Height )
						listButtonPanel.Height = listButtonPanel.PreferredHeight;

					this.edSvc.DropDownControl( listButtonPanel );

					// A selection counts only when an item was clicked; dismissing the drop-down
					// keeps the original value.
					if ( null != listButtonPanel.SelectedItem && listButtonPanel.WasItemClicked )
					{
						value = listButtonPanel.SelectedItem;
					}
				}
			}
			return value;
		}

		#endregion


		#region Private Properties
		/// <summary>
		/// Retrieves the enumeration type that this editor is associated with.
		/// </summary>
		/// <value>The enumeration type that this editor is associated with.</value>
		/// <remarks>
		/// <p class="body">
		/// This property is used by the GradientStyleEditor and BackHatchStyleEditor.
		/// </p>
		/// </remarks>
		protected abstract System.Type EnumType
		{
			get;
		}

		/// <summary>
		/// Retrieves or sets the back color.
		/// </summary>
		/// <value>The back color of the appearance being edited.</value>
		protected System.Drawing.Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}
		/// <summary>
		/// Retrieves or sets the back color 2.
		/// </summary>
		/// <value>The back color 2 of the appearance being edited.</value>
		protected System.Drawing.Color BackColor2
		{
			get
			{
				return this.backColor2;
			}
			set
			{
				this.backColor2 = value;
			}
		}



		#endregion


		#region Private/Protected Methods

		/// <summary>
		/// Initializes the back colors for and appearance being edited.
		/// </summary>
		/// <param name="context">
		/// The context is used to retrieve the back colors from the appearance being edited. 
		/// </param>
		/// <remarks>
		/// <p class="body">
		/// Initializes the BackColor and BackColor2 members. If a valid context is supplied, the
		/// style's back colors will be set to the appearance's back color and back color 2.
		/// </p>
		/// </remarks>
		protected virtual void InitializeMembers( ITypeDescriptorContext context )
		{
			// The colors live in fields. When the context has no appearance, the colors from the
			// previous call are kept.
			if( context != null )
			{
				AppearanceBase appearance = context.Instance as AppearanceBase;
				if( appearance != null )
				{
					this.backColor = appearance.BackColor;
					this.backColor2 = appearance.BackColor2;
				}
			}

			// An empty color falls back to a system color so the two-color previews always have
			// something to draw. The two fallbacks differ, so a gradient between them stays
			// visible.
			if( this.backColor.IsEmpty )
				this.backColor = SystemColors.Control;

			if( this.backColor2.IsEmpty )
				this.backColor2 = SystemColors.ControlText;
		}

		/// <summary>
		/// Initializes the list box to display the enum values.
		/// </summary>
		/// <param name="listbox">
		/// The listbox used to display the enum values.
		/// </param>
		protected virtual void InitializeListBox( ListBox listbox )
		{
			// Matches the swatch in OnDrawItem: an 18-pixel row leaves a 16-pixel swatch with a
			// 1-pixel margin above and below.
			listbox.ItemHeight = 18;
		}

		/// <summary>
		/// Occurs when an Owner Drawn ListBox is drawn.
		/// </summary>
		/// <param name="sender">The object the triggered teh event.</param>
		/// <param name="e">Event arguments contain information for drawing the item.</param>
		/// <remarks>
		/// <p class="body">
		/// This event handler is used to draw the owner drawn list box items for the 
		/// drop down list box.
		/// </p>
		/// </remarks>
		protected virtual void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if( listBox == null )
				return;

			e.DrawBackground();

			Enum enumValue = (Enum)listBox.Items[e.Index];
			// The swatch is 20 by (row height - 2) pixels, moved 1 pixel right and down from the
			// row's corner. For a row at X 0 it spans X 1 to 21.
			Size gradientRegionSize = new Size(20, e.Bounds.Height - 2);
			Rectangle gradientRegion = new Rectangle(e.Bounds.Location, gradientRegionSize );
			gradientRegion.Offset( 1, 1 );

			this.PaintEnum( enumValue, gradientRegion, e.Graphics );

			StringFormat stringFormat = new StringFormat();

			System.Drawing.StringFormatFlags formatFlags = System.Drawing.StringFormatFlags.NoWrap;
			stringFormat.FormatFlags = formatFlags;
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Near;

			Type type = enumValue.GetType();
			string name = Enum.GetName( type, (object)enumValue );
			Brush textBrush = Utilities.CreateSolidBrush( e.ForeColor );

			// Text starts 1 pixel past the swatch. For a row at X 0 that is X 22, with width
			// Bounds.Width - 22. NoWrap with vertical centering keeps each name on one centered
			// line.
			Rectangle textRegion = new Rectangle( 
				gradientRegion.Right + 1, 
				e.Bounds.Top,  
				e.Bounds.Width - ( gradientRegion.Right + 1 ), 
				e.Bounds.Height);

			e.Graphics.DrawString( name, e.Font, textBrush, textRegion, stringFormat );

			// Both are created for each drawn item and disposed here every time.
			textBrush.Dispose();
			stringFormat.Dispose();

			// Drawn last so the focus rectangle sits over both the swatch and the text.
			if((e.State & DrawItemState.Focus) != 0) 
				e.DrawFocusRectangle();
		}
		
		/// <summary>
		/// Draws an enum member in the drop down list.
		/// </summary>
		/// <param name="value">The enum member to draw</param>
		/// <param name="rect">The region where the enum member must me drawn.</param>
		/// <param name="g">The object used to draw the enum member.</param>
		/// <remarks>
		/// <p>This method is called for every style member so that the style editor can draw the styles in a 
		/// drop down list.</p>
		/// </remarks>
		protected virtual void PaintEnum( Enum value, Rectangle rect, Graphics g )
		{
		}

		/// <summary>
		/// Creates the drop down ListBox for the enum values.
		/// </summary>
		/// <param name="defaultItem">
		/// The value being edited.
		/// </param>
		/// <returns>
		/// A DropDownListBox that is used to select a value.
		/// </returns>
		private DropDownListBox CreateListBox( Enum defaultItem )
		{
			DropDownListBox listBox		= null;
			object[] enumValues			= this.GetEnumValues( defaultItem );
			listBox						= new DropDownListBox( enumValues, defaultItem, false );
			listBox.Click				+= new EventHandler( this.OnListClick );
			listBox.DrawItem			+= new DrawItemEventHandler( this.OnDrawItem );
			// OwnerDrawFixed makes the list raise DrawItem and use one ItemHeight for every row.
			// InitializeListBox runs afterwards so a derived editor can override the height.
			listBox.DrawMode			= DrawMode.OwnerDrawFixed;

			this.InitializeListBox( listBox );

			return listBox;
		}

		/// <summary>
		/// Retrieves all the enum values for the enum being edited
		/// </summary>
		/// <param name="defaultItem">The item that is in use.</param>
		/// <returns>The values for the enumeration.</returns>
		/// <remarks>
		/// <p class="body">
		/// Returns an aray of the values for this enum type. This method is used by the CreateListBox method
		/// to retrieve the available enum values for the type being edited.
		/// </p>
		/// </remarks>
		private object[] GetEnumValues( Enum defaultItem )
		{
			System.Collections.ArrayList values = new ArrayList();

			Type enumType	= defaultItem.GetType();
			Array convert	= Enum.GetValues( enumType );
			// Each value is unboxed as int and turned back into an enum member with Enum.ToObject.
			// The list therefore holds enum-typed items that OnDrawItem can cast to Enum. The
			// enum's underlying type must be int.
			foreach (int i in convert )
			{
				values.Add( Enum.ToObject( enumType, i ) );
			}
			
			return (object[])values.ToArray( typeof( object ) );
		}
		#endregion 


		#region Event Handlers

		/// <summary>
		/// Handles the click event of the list box.
		/// </summary>
		/// <param name="sender">List box that raised the event.</param>
		/// <param name="e">Event arguments</param>
		/// <remarks>
		/// <p class="body">
		/// This method closes the drop down list box.
		/// </p>
		/// </remarks>
		private void OnListClick(object sender, EventArgs e)
		{
			if ( null != this.edSvc )
				this.edSvc.CloseDropDown( );
		}
		#endregion 
		

		#region Private Members
		private IWindowsFormsEditorService edSvc		= null;
		private System.Drawing.Color	backColor		= Color.Empty;
		private System.Drawing.Color	backColor2		= Color.Empty;
		#endregion 
	}


	/// <summary>
	/// Summary description for GradientStyleEditor.
	/// </summary>
    [ ComVisible( false ) ]
	public class GradientStyleEditor : AppearanceEnumStyleEditor
	{
		#region Properties

		/// <summary>
		/// Retrieves the enumeration type that this editor is associated with.
		/// </summary>
		/// <value>The enumeration type that this editor is associated with.</value>
		/// <remarks>
		/// <p class="body">
		/// This property retrieves the GradientStyle type as the type the editor is displaying and editing.
		/// </p>
		/// </remarks>
		protected override System.Type EnumType
		{
			get
			{
				return typeof( Infragistics.Win.GradientStyle );
			}
		}
		#endregion



		#region Protected and Private Methods

		/// <summary>
		/// Draws an enum member in the drop down list;
		/// </summary>
		/// <param name="value">The enum member to draw</param>
		/// <param name="rect">The region where the enum member must me drawn.</param>
		/// <param name="g">The object used to draw the enum member.</param>
		/// <remarks>
		/// <p>This method is called for every style member so that the style editor can draw the styles in a 
		/// drop down list. This method draws the appearance gradient member onto the surface supplied.</p>
		/// </remarks>
		protected override void PaintEnum( Enum value, Rectangle rect, Graphics g )
		{
			GradientStyle layoutGradientStyle = (GradientStyle)value;

			// Default and None get no swatch; only the name is drawn beside the empty space.
			if( layoutGradientStyle == GradientStyle.Default || layoutGradientStyle == GradientStyle.None )
				return;


			// A fresh AppearanceData carries only the two back colors and the style, so nothing
			// else of the edited appearance affects the swatch.
			AppearanceData appData = new AppearanceData( );
			appData.BackColor				= this.BackColor;
			appData.BackColor2				= this.BackColor2;
			appData.BackGradientStyle		= layoutGradientStyle;

			DrawUtility.DrawBackColor( null, g, ref appData, rect, rect, true );

		}
		#endregion // Protected and Private Methods
	}


	/// <summary>
	/// Summary description for BackHatchStyleEditor.
	/// </summary>
    [ ComVisible( false ) ]
	public class BackHatchStyleEditor : AppearanceEnumStyleEditor
	{
		#region Protected and Private Members

		/// <summary>
		/// Retrieves the enumeration type that this editor is associated with.
		/// </summary>
		/// <value>The enumeration type that this editor is associated with.</value>
		/// <remarks>
		/// <p class="body">
		/// This property retrieves the BackHatchStyle type as the type the editor is displaying and editing.
		/// </p>
		/// </remarks>
		protected override System.Type EnumType
		{
			get
			{
				return typeof( Infragistics.Win.BackHatchStyle );
			}
		}

		/// <summary>
		/// Draws an enum member in the drop down list;
		/// </summary>
		/// <param name="value">The enum member to draw</param>
		/// <param name="rect">The region where the enum member must me drawn.</param>
		/// <param name="g">The object used to draw the enum member.</param>
		/// <remarks>
		/// <p>This method is called for every style member so that the style editor can draw the styles in a 
		/// drop down list. This method draws the hatch style member onto the surface supplied.</p>
		/// </remarks>
		protected override void PaintEnum( Enum value, Rectangle rect, Graphics g )
		{
			BackHatchStyle hatchStyle = (BackHatchStyle)value;

			// Default and None leave the swatch blank, as in GradientStyleEditor.
			if( hatchStyle == BackHatchStyle.Default || hatchStyle == BackHatchStyle.None )
				return;
			
			// As in GradientStyleEditor, only the back colors and the hatch style reach the
			// swatch.
			AppearanceData appData = new AppearanceData( );
			appData.BackColor				= this.BackColor;
			appData.BackColor2				= this.BackColor2;
			appData.BackHatchStyle			= hatchStyle;

			DrawUtility.DrawBackColor( null, g, ref appData, rect, rect, true );
		}

		#endregion // Protected and Private Members
	}


	/// <summary>
	/// Summary description for ImageEditor.
	/// </summary>
    [ ComVisible( false ) ]
	public class AppearanceImageEditor : System.Drawing.Design.ImageEditor
	{
		#region Base Class Property/Method Overrides
        /// <summary>
        /// Overrides the GetEditStyle method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// If no image list is found through the appearance's collections, the stock image
			// editor's style is used. Otherwise editing happens in a modal dialog built with that
			// image list.
			if (this.ShouldUseBaseEditor(context))
				return base.GetEditStyle (context);

			return UITypeEditorEditStyle.Modal;
		}
        /// <summary>
        /// Overrides the EditValue method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, 
										IServiceProvider provider, 
										object value)
		{
			// ShouldUseBaseEditor also stores the image list found for this context, and the
			// dialog below is built with it. With a null context that check is skipped and the
			// value is returned unchanged.
			if ( null != context && this.ShouldUseBaseEditor(context))
				return base.EditValue(context, provider, value);
			
			if ((context != null) && (context.Instance != null) && (provider != null))
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService));
				if (this.edSvc == null)
					return value;
				
				// An int is taken as an index into the image list, an Image as the image itself,
				// and null as no image yet. Anything else is returned unchanged.
				if (value == null || value.GetType() == typeof(int) || value is Image )
				{
					AppearanceBase appearance = this.AppearanceFromContext(context);
					
					if ( null != appearance )
					{
						this.appearanceImageEditorForm	= new AppearanceImageEditorForm( value, this.imageList,( (MemberDescriptor)context.PropertyDescriptor).DisplayName );
                        this.appearanceImageEditorForm.Closing += new CancelEventHandler(this.OnEditorFormClosing);
						this.edSvc.ShowDialog( this.appearanceImageEditorForm );

						// selectedImage is filled by OnEditorFormClosing; while it is null the
						// value stays as it was.
						if ( null != this.selectedImage )
							value = this.selectedImage;
					}
				}
			}
			return value;
		}

		#endregion

        #region GetPaintValueSupported
        /// <summary>
        /// Overrides the GetPaintValueSupported method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			// Always return true regardless of data type
			return true;
		}
		#endregion GetPaintValueSupported

		#region PaintValue

        /// <summary>
        /// Overrides the PaintValue method
        /// </summary>
        /// <param name="e"></param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if ( e.Value == null )
				return;

			// Supports both images and indexes into the associated image list. 
			// Only call the base implementation if the value is neither an int or an Image
			//
			Image sourceImage = null;

			// An int value shows the index glyph and an Image value shows the image glyph. Every
			// other type falls through to the base preview.
			if ( e.Value is int )
				sourceImage = this.ImageSetToIndexGraphic;
			else if ( e.Value is Image )
				sourceImage = this.ImageSetToImageGraphic;
			else
			{
				base.PaintValue(e);
				return;
			}

			ImageAttributes attributes = new ImageAttributes();

			attributes.ClearColorKey();

			ColorMap cmap = new ColorMap();

			cmap.NewColor = Color.Transparent;
			// Magenta pixels in the glyph bitmaps are drawn as transparent.
			cmap.OldColor = Color.Magenta;

			attributes.SetRemapTable(new ColorMap[] {cmap} );

			// The glyph is drawn at its own size from the top-left of the graphics surface, not
			// scaled to e.Bounds.
			Rectangle destRect = new Rectangle(0,0,sourceImage.Size.Width, sourceImage.Size.Height);
			e.Graphics.DrawImage(sourceImage, destRect, 0,0,destRect.Width, destRect.Height, GraphicsUnit.Pixel, attributes);
		}

		#endregion PaintValue

		#region Private Properties
		
		private  Bitmap   ImageSetToImageGraphic
		{
			get
			{
				// Loaded once from the embedded resource and shared by all editor instances
				// through the static field. If the resource stream is missing, the field stays
				// null and loading is retried on the next call.
				if ( null == AppearanceImageEditor.imageSetToImageGraphic )
				{
					System.IO.Stream stream = typeof( AppearanceUITypeEditor ).Module.Assembly.GetManifestResourceStream( typeof( Appearance ), "ImageSetToImage.bmp" );
					if ( null != stream )
						AppearanceImageEditor.imageSetToImageGraphic = new Bitmap( stream );
				}
				return AppearanceImageEditor.imageSetToImageGraphic;
			}
		}
	
		private Bitmap ImageSetToIndexGraphic
		{
			get
			{
				// Uses the same lazy, shared loading as ImageSetToImageGraphic.
				if ( null == AppearanceImageEditor.imageSetToIndexGraphic)
				{
					System.IO.Stream stream = typeof( AppearanceUITypeEditor ).Module.Assembly.GetManifestResourceStream( typeof( Appearance ), "ImageSetToIndex.bmp" );
					if ( null != stream )
						AppearanceImageEditor.imageSetToIndexGraphic = new Bitmap( stream );
				}
				return AppearanceImageEditor.imageSetToIndexGraphic;
			}
		}
		#endregion
		#region Private Methods
		private AppearanceBase AppearanceFromContext(ITypeDescriptorContext context)
		{
			// cast the value param as our type
            return context == null ? null : context.Instance as AppearanceBase;
		}
		
		#endregion

		#region Event Handlers

		/// <summary>
		/// Read as the form closes, on every path that closes it.
		/// </summary>
		private void OnEditorFormClosing(object sender, CancelEventArgs e)
		{
			this.selectedImage			= this.appearanceImageEditorForm.SelectedImage;
		}
		#endregion	

		#region Private Methods

		/// <summary>
		/// Looks for an image list in a fixed order: the appearance's own collection, then its
		/// holder's collection. For a LinkedAppearance it checks the same two places on its
		/// RootAppearance. The first provider with a non-null ImageList wins and is kept in
		/// imageList. If none is found, or the context holds no appearance, the base editor is
		/// used.
		/// </summary>
		private bool ShouldUseBaseEditor( ITypeDescriptorContext context )
		{
			// Cleared first so an image list found for an earlier context is never reused.
			this.imageList	= null;
			
			AppearanceBase appearance = this.AppearanceFromContext( context );

			if ( null == appearance )
				return true;
	
			Appearance vla			= appearance as Appearance;

			if ( null != vla )
			{
				if ( null != vla.Collection && 
					null != vla.Collection.ImagelistProvider &&
					null != vla.Collection.ImagelistProvider.ImageList )
				{
					this.imageList	= vla.Collection.ImagelistProvider.ImageList;

					return false;
				}
				else if ( null != vla.Holder &&
					null != vla.Holder.Collection &&
					null != vla.Holder.Collection.ImagelistProvider &&
					null != vla.Holder.Collection.ImagelistProvider.ImageList )
				{
					this.imageList	= vla.Holder.Collection.ImagelistProvider.ImageList;
					
					return false;
				}
			}
			else
			{
				LinkedAppearance lla = appearance as LinkedAppearance;

				if ( null != lla )
				{
					if ( null != lla.RootAppearance && 
						null != lla.RootAppearance.Collection && 
						null != lla.RootAppearance.Collection.ImagelistProvider &&
						null != lla.RootAppearance.Collection.ImagelistProvider.ImageList )
					{
						this.imageList	= lla.RootAppearance.Collection.ImagelistProvider.ImageList;

						return false;
					}
					else if ( null != lla.RootAppearance && 
						null != lla.RootAppearance.Holder &&
						null != lla.RootAppearance.Holder.Collection &&
						null != lla.RootAppearance.Holder.Collection.ImagelistProvider &&
						null != lla.RootAppearance.Holder.Collection.ImagelistProvider.ImageList )
					{
						this.imageList	= lla.RootAppearance.Holder.Collection.ImagelistProvider.ImageList;	
						
						return false;
					}
				}
			}

			return true;
		}

		#endregion

		#region Private Members

        private static  Bitmap imageSetToImageGraphic = null;
        private static  Bitmap imageSetToIndexGraphic = null;
		private IWindowsFormsEditorService edSvc		= null;
		private ImageList imageList					= null;

		private AppearanceImageEditorForm appearanceImageEditorForm			= null;

		private object selectedImage				= null;
		#endregion
	}
	/// <summary>
	/// Drop down editor for alpha level values.
	/// </summary>
    [ ComVisible( false ) ]
	public class AlphaLevelEditor : UITypeEditor
	{
		#region Base Class Property/Method Overrides

		/// <summary>
		/// Overrides base method
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		/// <summary>
		/// Overrides base method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, 
			object value)
		{
			if ((context != null) && (context.Instance != null) && (provider != null))
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService));
				if (this.edSvc == null)
					return value;
				
				// Only an exact boxed short is edited; other types pass through unchanged.
				if(value.GetType() == typeof(short))
				{
					// -1 marks "no change". Only OnAlphaLevelChanged replaces it, so a drop-down
					// closed without moving the trackbar keeps the original value.
					this.selectedAlphaLevel = -1;

					//panel with alpha-transparency selection trackbar
					this.alphaLevelEditorForm = new AlphaLevelEditorForm((short)value);
					// A form must be non-top-level before it can be hosted as the drop-down
					// control.
					this.alphaLevelEditorForm.TopLevel = false;
					this.alphaLevelEditorForm.OnAlphaLevelChanged += new AlphaLevelEditorForm.OnAlphaLevelChangedEventHandler(this.OnAlphaLevelChanged);
					
					//show it as dropdown
					this.edSvc.DropDownControl(this.alphaLevelEditorForm);

					//after user click on trackbar editor save the
					//selected alpha level
					if(this.selectedAlphaLevel > -1)
					{
						// The result stays a boxed short, matching the type that was edited.
						value = this.selectedAlphaLevel;
					}
				}
			}
			return value;
		}


		/// <summary>
		/// Overriden method. false
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			// No preview is painted for alpha levels.
			return false;
		}

		#endregion

		/// <summary>
		/// Event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAlphaLevelChanged(object sender, 
			AlphaLevelEditorForm.AlphaLevelChangedEventArgs e)
		{
			this.selectedAlphaLevel = e.AlphaLevel;
		}

		private IWindowsFormsEditorService edSvc = null;
		//panel with alpha-transparency editor
		private AlphaLevelEditorForm alphaLevelEditorForm = null;
		
		private short selectedAlphaLevel = -1;
	}
}	
