using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;


namespace Infragistics.Win
{
	/// <summary>
	/// UIElement used to display an image and text with some flexible options.
	/// </summary>
	public class ImageAndTextUIElementEx : ImageAndTextUIElement, IUIElementImageAndTextProvider, IUIElementProvider
	{
		/// <summary>
		/// The fields below back the public properties and are handed to the base element through
		/// the IUIElementImageAndTextProvider members further down.
		/// </summary>
		TextPlacement textplacement;
		Size scaledSize;
		Image image;
		Size imagepadding;
		ScaleImage scaleimage;

		string text;
		HotkeyPrefix hotkey;

		bool wraptext;
		bool vertical;
		bool multiline;
		Size textpadding;
		bool shadowimage;
		Size padding;
		
		bool reserveShadowSpace;
		bool useTextPlacement;
		bool rotateText;

		HAlign imageHAlign;
		VAlign imageVAlign;
		HAlign textHAlign;
		VAlign textVAlign;

		int angle;
		GraphicsContainer graphicsContainer;

		/// <summary>
		/// Creates a new ImageAndTextUIElementEx that supplies its own image and text.
		/// </summary>
		/// <param name="parent">The <see cref="UIElement"/> that contains this element.</param>
		public ImageAndTextUIElementEx( UIElement parent ) : base( null, parent )
		{
			// The base receives no provider, and this element then registers itself. Every image
			// and text query from the base is therefore answered by this element's own properties.
			this.InitProvider( this );
		}

		/// <summary>
		/// Indicates whether to rotate the element clockwise.
		/// </summary>
		public bool RotateText
		{
			get { return this.rotateText; }
			set
			{
				if (this.rotateText == value)
					return;

				this.rotateText = value;

				// A change made while drawing skips invalidation, so a value set during a paint
				// pass only shows on a later draw.
				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Indicates whether to take advantage of TextPlacement
		/// </summary>
		public bool UseTextPlacement
		{
			get { return this.useTextPlacement; }
			set
			{
				if (this.useTextPlacement == value)
					return;

				this.useTextPlacement = value;

				if (!this.IsDrawing)
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Gets/Sets the padding around the inside of the element.
		/// </summary>
		public Size Padding
		{
			get { return this.padding; }
			set
			{
				if (this.padding == value)
					return;

				this.padding = value;
				// Child elements are always dirtied here, even mid-draw; the argument is false
				// only while drawing.
				this.DirtyChildElements(!this.IsDrawing);
			}
		}


		/// <summary>
		/// Gets/Sets whether space that would be used for a drop-shadow on the image is also reserved.
		/// </summary>
		public bool ReserveShadowSpace
		{
			get { return this.reserveShadowSpace; }
			set
			{
				if (this.reserveShadowSpace == value)
					return;

				this.reserveShadowSpace = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}


		/// <summary>
		/// Gets/Sets whether a drop-shadow is drawn with the image.
		/// </summary>
		public bool ShadowImage
		{
			get { return this.shadowimage; }
			set
			{
				if (this.shadowimage == value)
					return;

				this.shadowimage = value;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Returns the TextPlacement for this UIElement.
		/// </summary>
		public TextPlacement TextPlacement
		{
			get { return this.textplacement; }
			set
			{
				if (this.textplacement == value)
					return;

				this.textplacement = value;
				this.DirtyChildElements(!this.IsDrawing);
			}
		}


		/// <summary>
		/// Returns the width and height at which the image should be displayed
		/// </summary>
		public Size ScaledImageSize
		{
			get { return this.scaledSize; }
			set
			{
				if (this.scaledSize == value)
					return;

				this.scaledSize = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}


		/// <summary>
		/// Gets/Sets the image that will be displayed.
		/// </summary>
		public Image Image
		{
			get { return this.image; }
			set
			{
				// This is a reference comparison. A different Image instance with identical pixels
				// still counts as a change and dirties the children.
				if (this.image == value)
					return;

				this.image = value;

				if (!this.IsDrawing)
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Gets/Sets additional padding around the outsize of the image.
		/// </summary>
		public Size ImagePadding
		{
			get { return this.imagepadding; }
			set
			{
				if (this.imagepadding == value)
					return;

				this.imagepadding = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets whether to scale the image.
		/// </summary>
		public ScaleImage ScaleImage
		{
			get { return this.scaleimage; }
			set
			{
				if (this.scaleimage == value)
					return;

				this.scaleimage = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets the text that will be displayed with the image.
		/// </summary>
		public string Text
		{
			get { return this.text; }
			set
			{
				// String equality compares by value, so assigning an equal string does not
				// invalidate.
				if (this.text == value)
					return;

				this.text = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets additional padding around the text.
		/// </summary>
		public Size TextPadding
		{
			get { return this.textpadding; }
			set
			{
				if (this.textpadding == value)
					return;

				this.textpadding = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets how to handle the accelerator in the text.
		/// </summary>
		public HotkeyPrefix HotkeyPrefix
		{
			get { return this.hotkey; }
			set
			{
				if (this.hotkey == value)
					return;

				this.hotkey = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets whether autowrap should be used on the text.
		/// </summary>
		public bool MultiLine
		{
			get { return this.multiline; }
			set
			{
				if (this.multiline == value)
					return;

				this.multiline = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets whether the text will be rotated 90 degrees.
		/// </summary>
		public bool Vertical
		{
			get { return this.vertical; }
			set
			{
				if (this.vertical == value)
					return;

				this.vertical = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets whether the text should be be allowed to wrap to another line.
		/// </summary>
		public bool WrapText
		{
			get { return this.wraptext; }
			set
			{
				if (this.wraptext == value)
					return;

				this.wraptext = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets the horizontal position of the image.
		/// </summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set
			{
				if (value == this.imageHAlign)
					return;

				this.imageHAlign = value;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Gets/Sets the vertical position of the image.
		/// </summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set
			{
				if (value == this.imageVAlign)
					return;

				this.imageVAlign = value;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Gets/Sets the horizontal position of the text.
		/// </summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set
			{
				if (value == this.textHAlign)
					return;

				this.textHAlign = value;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Gets/Sets the vertical position of the text.
		/// </summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set
			{
				if (value == this.textVAlign)
					return;

				this.textVAlign = value;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}
		
		/// <summary>
		/// Gets/Sets the angle (Z-axis) at which the element is rendered.
		/// </summary>
		public int Angle
		{
			get { return this.angle; }
			set 
			{ 
				// The raw value is compared before it is normalized. Setting 370 while the angle
				// is 10 still passes this check, stores 10 again and dirties the children.
				if (value == angle)
					return;

				// C# % keeps the sign of the dividend, so the extra +360 keeps the result within
				// 0..359. For example, -90 becomes 270, 450 becomes 90 and 720 becomes 0.
				this.angle = ((value % 360) + 360) % 360;

				if (!this.IsDrawing)
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Angled drawing is suppressed whenever RotateText or Vertical is on, because those
		/// options rotate the text by their own means.
		/// </summary>
		private bool DrawUsingAngle
		{
			get { return this.angle != 0 && !this.RotateText && !this.Vertical; }
		}

		#region IUIElementProvider Members

		Border3DSide IUIElementProvider.GetBorderSides(UIElement element)
		{
			// All sides are reported, but GetBorderStyle returns None, so no border is drawn.
			return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom | Border3DSide.Middle;
		}

		UIElementBorderStyle IUIElementProvider.GetBorderStyle(UIElement element)
		{
			return UIElementBorderStyle.None;
		}

		Cursor IUIElementProvider.GetCursor(UIElement element)
		{
			return null;
		}

		void IUIElementProvider.InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// An alignment already set on the appearance wins over this element's property. The
			// flag is cleared from requestedProps so later resolution does not overwrite the value
			// filled in here.
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) &&
				0 != (requestedProps & AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = this.ImageHAlign;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) &&
				0 != (requestedProps & AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = this.ImageVAlign;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) &&
				0 != (requestedProps & AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = this.TextHAlign;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) &&	
				0 != (requestedProps & AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = this.TextVAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
		#endregion

		#region IUIElementImageAndTextProvider Members

		bool IUIElementImageAndTextProvider.ReserveShadowSpace(ImageAndTextUIElement element)
		{
			return this.reserveShadowSpace;
		}

		bool IUIElementImageAndTextProvider.ShadowImage(ImageAndTextUIElement element)
		{
			return this.ShadowImage;
		}

		Size IUIElementImageAndTextProvider.GetScaledImageSize(ImageAndTextUIElement element)
		{
			return this.ScaledImageSize;
		}

		TextPlacement IUIElementImageAndTextProvider.GetTextPlacement(ImageAndTextUIElement element)
		{
			return this.TextPlacement;
		}

		ScaleImage IUIElementImageAndTextProvider.ScaleImage(ImageAndTextUIElement element )
		{
			return this.ScaleImage;
		}

		Image IUIElementImageAndTextProvider.GetImage(ImageAndTextUIElement element )
		{
			return this.Image;
		}

		string IUIElementImageAndTextProvider.GetText(ImageAndTextUIElement element )
		{
			return this.Text;
		}

		bool IUIElementImageAndTextProvider.IsMultiLine(ImageAndTextUIElement element )
		{
			return this.MultiLine;
		}

		Size IUIElementImageAndTextProvider.GetTextPadding(ImageAndTextUIElement element )
		{
			return this.TextPadding;
		}

		Size IUIElementImageAndTextProvider.GetImagePadding(ImageAndTextUIElement element )
		{
			return this.ImagePadding;
		}

		void IUIElementImageAndTextProvider.AdjustTextDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect)
		{
			// Inside a button, the text moves by an offset that depends on the button state, style
			// and type. Outside a button, the rect is left as is.
			ButtonUIElementBase buttonElement = this.parentElement as ButtonUIElementBase;

			if (null != buttonElement)
			{
				Size offset = DrawCache.GetButtonTextOffset(buttonElement.ButtonState, buttonElement.ButtonStyle, buttonElement.ButtonType);
				displayRect.Offset(offset.Width, offset.Height);
			}
		}

		void IUIElementImageAndTextProvider.AdjustImageDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect)
		{
			ButtonUIElementBase buttonElement = this.parentElement as ButtonUIElementBase;

			if (null != buttonElement)
			{
				// This is the image counterpart of the text offset above, so image and text shift
				// with the button state together.
				Size offset = DrawCache.GetButtonImageOffset(buttonElement.ButtonState, buttonElement.ButtonStyle, buttonElement.ButtonType);
				displayRect.Offset(offset.Width, offset.Height);
			}
		}

		bool IUIElementImageAndTextProvider.IsVertical(ImageAndTextUIElement element)
		{
			return this.Vertical;
		}

		HotkeyPrefix IUIElementImageAndTextProvider.HotkeyPrefix(ImageAndTextUIElement element)
		{
			return this.HotkeyPrefix;
		}
		
		bool IUIElementImageAndTextProvider.WrapText(ImageAndTextUIElement element)
		{
			return this.WrapText;
		}

		Size IUIElementImageAndTextProvider.GetPadding(ImageAndTextUIElement element)
		{
			return this.Padding;
		}
		bool IUIElementImageAndTextProvider.UseTextPlacement(ImageAndTextUIElement element)
		{
			return this.useTextPlacement;
		}
		#region IUIElementImageAndTextProvider Members

		bool IUIElementImageAndTextProvider.RotateText(ImageAndTextUIElement element)
		{
			return this.rotateText;
		}

		#endregion

		#endregion IUIElementImageAndTextProvider Members

		
		#region Base class overrides

		// If we're going to use the clip rect to support 
		// the angled drawing within a toolbar, then we
		// need to set the clip before we draw if any of the
		// child elements need an expanded clippling region.
		//
		protected override bool ClipChildren
		{
			// Clipping is always on; ClipRectChildren decides whether the clip grows to cover
			// angled drawing.
			get { return true; }
		}

		// If we're going to use the clip rect to support 
		// the angled drawing within a toolbar, then we
		// need to set the clip before we draw if any of the
		// child elements need an expanded clippling region
		// returning the parent's rect rather than our bounding
		// rect.
		//
		protected override Rectangle ClipRectChildren
		{
			get
			{
				// only apply this type of clipping when we have an angle and
				// a parent and we're not rotating the text since rotating the
				// text only occurs when we are going to draw an image using
				// an angle.
				//
				if (!this.DrawUsingAngle || this.Parent == null)
					return base.ClipRectChildren;

				// The result is clipped to the parent's interior so the rotated area never spills
				// past the parent.
				Rectangle parentRect = this.Parent.RectInsideBorders;

				Rectangle rect = this.RectInsideBorders;

				// create a matrix
				Point point = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

				Matrix matrix = new Matrix();
				matrix.RotateAt(this.angle, point);

				// transform the points
				Point[] points = new Point[4] { rect.Location,
					new Point(rect.Right, rect.Bottom),
					new Point(rect.Left, rect.Bottom),
					new Point(rect.Right, rect.Top) };

				// The four corners are transformed and their bounding box is taken. Rotating the
				// 20x10 example by 90 degrees gives x 5..15 and y -5..15, which is 10 wide and 20
				// high.
				matrix.TransformPoints(points);

				// determine the new bounds
				int minX = System.Math.Min(System.Math.Min(System.Math.Min(points[0].X, points[1].X), points[2].X), points[3].X);
				int minY = System.Math.Min(System.Math.Min(System.Math.Min(points[0].Y, points[1].Y), points[2].Y), points[3].Y);
				int maxX = System.Math.Max(System.Math.Max(System.Math.Max(points[0].X, points[1].X), points[2].X), points[3].X);
				int maxY = System.Math.Max(System.Math.Max(System.Math.Max(points[0].Y, points[1].Y), points[2].Y), points[3].Y);

				// the invalidated area can be no larger than the parent's area
				return Rectangle.Intersect(Rectangle.FromLTRB(minX, minY, maxX, maxY), parentRect);
			}
		}

		protected override Rectangle IntersectChildElementInvalidRect( UIElement element, Rectangle invalidRect )
		{
			// only intersect with our client rect when we're going
			// to apply an angle
			//
			if (!this.DrawUsingAngle)
				return base.IntersectChildElementInvalidRect (element, invalidRect);

			// When angled, a child's invalid area is limited to this element's interior rather
			// than the base behaviour.
			return Rectangle.Intersect(invalidRect, this.RectInsideBorders);
		}

		protected override void BeforeDrawChild(ref Infragistics.Win.UIElementDrawParams drawParams, DrawPhase phase)
		{
			// if we have an angle, then we'll rotate the
			// graphics by the specified angle
			//
			if ( this.angle != 0 )
			{
				// The container saves the graphics state so AfterDrawChild can undo the rotation
				// for each child.
				this.graphicsContainer = drawParams.Graphics.BeginContainer();

				Rectangle rect = this.Rect;

				// create a transformation matrix that will 
				// rotate the transformed points by the specified angle
				Point[] points = new Point[1] { new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2) };
				Matrix matrix = drawParams.Graphics.Transform;

				// Prepend applies the rotation in element coordinates, before any transform
				// already on the Graphics.
				matrix.RotateAt(this.angle, points[0], MatrixOrder.Prepend);
				
				drawParams.Graphics.Transform = matrix;

				// The Transform getter returns a copy and the setter copies its argument, so
				// disposing here leaves the applied transform intact.
				matrix.Dispose();
			}
		}


		protected override void AfterDrawChild(ref Infragistics.Win.UIElementDrawParams drawParams, DrawPhase phase)
		{
			// ensure we restore the graphics object
			if (this.graphicsContainer != null)
			{
				drawParams.Graphics.EndContainer(this.graphicsContainer);
				this.graphicsContainer = null;
			}
		}

		protected override bool WantsDrawNotifications
		{
			// If the parent element is a button, then we need some drawing notifications to adjust the text offset.
			get { return this.angle != 0 || this.parentElement is ButtonUIElementBase; }
		}
		#endregion
	}
}
