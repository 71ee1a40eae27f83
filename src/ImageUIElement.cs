using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{


	#region ImageUIElement class

	/// <summary>
	/// Simple UIElement subclass to represent an image element in the UI.
	/// </summary>
	public class ImageUIElement : ImageUIElementBase
	{
		#region Constructors

		/// <summary>
		/// Constructs an image element with the given image.
		/// </summary>
		public ImageUIElement( UIElement parent, Image image )
			:base ( parent )
		{
			// The defaults are no border, with every side selected.
			this.InitImageElement( image );
		}


		#endregion Constructors
		
		#region Public Methods


		/// <summary>
		/// Entry point for initializing an image element that was built with the default constructor.
		/// </summary>
		protected void InitImageElement( Image image )
		{
			this.image = image;

			this.borderStyle = UIElementBorderStyle.None;
			// Every side, Middle included, is preselected, so a border style set later draws on
			// all of them.
			this.borderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom | Border3DSide.Middle;
		}
		
		#endregion Public Methods
		
		#region Base Class Overrides

		// We're implementing some abstract UIElement methods here.
		//

		/// <summary>
		/// The image.
		/// </summary>
		public override Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
				
				// Unless the client intentionally set the image during a repaint, we should trigger one here.
				//
				if ( this.Parent.IsDrawing == false )
					this.Invalidate( );
			}
		}


		/// <summary>
		/// Style of border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// Values outside the enumeration throw before the field is touched, so the old
				// style is kept.
				if ( !Enum.IsDefined( typeof(UIElementBorderStyle), value))
				{
					throw new ArgumentException( );
				}
				
				this.borderStyle = value;
			}
		}
		
		
		/// <summary>
		/// Sides on which to draw the borders (if an ImageUIElementBorderStyle was used).
		/// These are ORed together using the expression left | right | top | bottom.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return this.borderSides;
			}
			set
			{
				// The value is stored without any validation.
				this.borderSides = value;
			}
		}
		#endregion Base Class Overrides

		#region Data Members

		private Image image;
		private UIElementBorderStyle borderStyle;
		private Border3DSide borderSides;

		#endregion Data Members
	}


	#endregion ImageUIElement class

	#region DependentImageUIElement Class

	/// <summary>
	/// Simple UIElement subclass to paint an image based on an image store property of some kind.
	/// </summary>
	public class DependentImageUIElement : ImageUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Construct a DependentImageElement.
		/// </summary>
		public DependentImageUIElement( UIElement parent, IUIElementImageProvider provider )
			: base( parent )
		{
			// A provider is required; passing null throws.
			if ( provider == null )
				throw new ArgumentNullException( );

			this.provider = provider;
		}


		#endregion Constructor
		
		#region Public Properties

		/// <summary>
		/// The provider object.
		/// </summary>
		public IUIElementImageProvider Provider
		{
			get
			{
				return this.provider;
			}
		}


		#endregion Public Properties
				
		#region Base Class overrides

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The appearance comes entirely from the provider.
			if ( this.provider != null )
				this.provider.InitElementAppearance( this, ref appearance, ref requestedProps );
		}


		/// <summary>
		/// The image.
		/// </summary>
		public override Image Image
		{
			get
			{
				// The image is asked from the provider on every read and never cached.
				if ( this.provider != null )
					return this.provider.GetImage( this );

				return null;
			}
			set
			{
				// The image can only be changed through the provider; assigning it always throws.
				throw new NotSupportedException( );
			}
		}
  
		/// <summary>
		/// Virtual method that gets called just before the image is drawn in the DrawImage method. This method gives a
		/// derived element class an opportunity to change the DisplayRectangle that will be used when drawing the image.
		/// </summary>
		/// <param name="displayRect">The area in which the image will be drawn (in screen coordinates).</param>
		protected override void AdjustImageDisplayRect( ref Rectangle displayRect )
		{
			if ( this.provider != null )
				this.provider.AdjustImageDisplayRect( this, ref displayRect );
		}
  
		/// <summary>
		/// Style of border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( this.provider != null )
					return this.provider.GetBorderStyle( this );

				return UIElementBorderStyle.None;
			}
		}
		
  
		/// <summary>
		/// Sides on which to draw the borders (if an ImageUIElementBorderStyle was used).
		/// These are ORed together using the expression left | right | top | bottom.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				if ( this.provider != null )
					return this.provider.GetBorderSides( this );
				
				// 0 selects no sides.
				return 0;
			}
		}
		#endregion Base Class Overrides

		
		#region Data Members

		private IUIElementImageProvider provider;

		#endregion Data Members

	}

	#endregion DependentImageUIElement Class
}
