using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A UI element that combines the functionality of <see cref="ImageAndTextUIElement"/> and <see cref="ButtonUIElementBase"/>.
	/// </summary>
	public class ImageAndTextButtonUIElement : ImageAndTextButtonUIElementBase, IUIElementImageAndTextProvider, IUIElementProvider 
	{
		#region Private Variables

		/// <summary>
		/// These fields back the public properties below. Every setter ignores a value equal to the
		/// current one, so assignments that change nothing cause no repaint or re-layout.
		/// </summary>
		TextPlacement textplacement;
		Size scaledSize;
		Image image;
		Size imagepadding;
		ScaleImage scaleimage;
		string text;
		System.Drawing.Text.HotkeyPrefix hotkey;
		bool wraptext;
		bool vertical;
		bool multiline;
		Size textpadding;
		bool shadowimage;
		Size padding;
		bool reserveShadowSpace;
		bool useTextPlacement;
		bool rotateText;
	
		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ImageAndTextButtonUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="buttonType">The type of the button.</param>
		public ImageAndTextButtonUIElement( UIElement parent, UIElementButtonType buttonType ) : base( parent, buttonType )
		{
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Returns or sets whether text should be rotated by DisplayTextRotation when drawing normal and pressed state. Default is false.
		/// When rotation position is specified as UIElementRotationPosition.None or as UIElementRotationPosition.Custom text will not be rotated.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="UIElement.DisplayTextRotation"/>
		/// <seealso cref="UIElement.DisplayTextRotationPosition"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public bool RotateText 
		{
			get
			{
				return this.rotateText;
			}
			set
			{
				if (this.rotateText == value)
					return;

				this.rotateText = value;

				// No invalidation is requested while the element is drawing. This holds for every
				// setter below that checks IsDrawing.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets whether text is positioned using TextPlacement. Default is false.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public bool UseTextPlacement
		{
			get
			{
				return this.useTextPlacement;
			}
			set
			{
				if ( this.useTextPlacement == value )
					return;

				this.useTextPlacement = value;

				// Changing UseTextPlacement changes how children are laid out, so the children are
				// dirtied rather than just repainted.
				if ( !this.IsDrawing )
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Returns or sets the the amount of space that will be added to the interior of the element's drawn area. Defaults to 0,0.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public Size Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				if ( this.padding == value )
					return;

				this.padding = value;

				// Unlike most setters here, this one calls DirtyChildElements even while drawing,
				// passing false for the argument in that case. A padding change always alters the
				// child layout.
				this.DirtyChildElements( !this.IsDrawing );
			}
		}

		/// <summary>
		/// Indicates whether the element should reserve enough space for its image to have a shadow. Default is false.
		/// It is only meaningful if <see cref="UIElement.ImageUIElement.Shadowed"/> is already false.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public bool ReserveShadowSpace
		{
			get
			{
				return this.reserveShadowSpace;
			}

			set
			{
				if (this.reserveShadowSpace == value)
					return;

				this.reserveShadowSpace = value;

				// Only a repaint is requested here. The value reaches the image and text element
				// through IUIElementImageAndTextProvider.ReserveShadowSpace, which reads the field
				// directly.
				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets whether a shadow should be drawn under the image. Default is false.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public bool ShadowImage
		{
			get
			{
				return this.shadowimage;
			}
			set
			{
				if ( this.shadowimage == value )
					return;

				// Because the setter returns early on an unchanged value, repeated calls from
				// VerifyShadowImageSetting dirty the children only when the shadow actually turns
				// on or off. When the change happens while drawing, no dirtying is requested at
				// all.
				this.shadowimage = value;

				if ( !this.IsDrawing )
					this.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Returns or sets how the text and image should be positioned and sized within the element's area.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public TextPlacement TextPlacement
		{
			get
			{
				return this.textplacement;
			}
			set
			{
				if ( this.textplacement == value )
					return;

				this.textplacement = value;

				// As with Padding, the children are dirtied even during drawing, with !IsDrawing
				// as the argument, because placement decides where the child elements go.
				this.DirtyChildElements( !this.IsDrawing  );
			}
		}

		/// <summary>
		/// Returns or sets the size of the element's image if the 'ScaleImage' property is set to true. Default is 0,0;
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public Size ScaledImageSize
		{
			get
			{
				return this.scaledSize;
			}
			set
			{
				if ( this.scaledSize == value )
					return;

				this.scaledSize = value;

				// The scaled size only affects drawing, so a repaint is enough and no re-layout is
				// requested.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets the image to be drawn for the element.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public new Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				if ( this.image == value )
					return;

				this.image = value;

				// Image has no value equality, so this compares references. Changing the pixels of
				// the same Image instance and assigning it again does nothing here. A new image
				// can change the layout, so the children are dirtied.
				if ( !this.IsDrawing )
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Returns or sets the amount of space to be added to the interior of the drawn image.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public Size ImagePadding
		{
			get
			{
				return this.imagepadding;
			}
			set
			{
				if ( this.imagepadding == value )
					return;

				this.imagepadding = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets how the image should be scaled during draw time.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public ScaleImage ScaleImage
		{
			get
			{
				return this.scaleimage;
			}
			set
			{
				if ( this.scaleimage == value )
					return;

				this.scaleimage = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets the text to be drawn for the element.
		/// </summary>
		public new string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				// String equality compares contents, so assigning equal text is ignored. Null and
				// an empty string count as different and trigger a repaint.
				if ( this.text == value )
					return;

				this.text = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets the amount of space to be added to the interior of the drawn text.
		/// </summary>
		/// <seealso cref="UIElement.RotateText"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.Padding"/>
		/// <seealso cref="ImageAndTextUIElement.SetTextArea"/>
		/// <seealso cref="ImageAndTextUIElement.TextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.ScaledImageSize"/>
		/// <seealso cref="ImageAndTextUIElement.ReserveShadowSpace"/>
		/// <seealso cref="ImageAndTextUIElement.ShadowImage"/>
		/// <seealso cref="ImageAndTextUIElement.Image"/>
		/// <seealso cref="ImageAndTextUIElement.ImagePadding"/>
		/// <seealso cref="ImageAndTextUIElement.ScaleImage"/>
		/// <seealso cref="ImageAndTextUIElement.Text"/>
		/// <seealso cref="ImageAndTextUIElement.TextPadding"/>
		/// <seealso cref="ImageAndTextUIElement.HotkeyPrefix"/>
		/// <seealso cref="ImageAndTextUIElement.MultiLine"/>
		/// <seealso cref="ImageAndTextUIElement.WrapText"/>
		/// <seealso cref="ImageAndTextUIElement.UseTextPlacement"/>
		/// <seealso cref="ImageAndTextUIElement.Vertical"/>
		public Size TextPadding
		{
			get
			{
				return this.textpadding;
			}
			set
			{
				if ( this.textpadding == value )
					return;

				this.textpadding = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets a value determining if the ampersand is displayed as-is, is used as an access key prefix or is displayed as underline (on keyboard events).
		/// </summary>
		public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
		{
			get
			{
				return this.hotkey;
			}
			set
			{
				if ( this.hotkey == value )
					return;

				this.hotkey = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Indicates whether the text spans multiple lines.
		/// </summary>
		public bool MultiLine
		{
			get
			{
				return this.multiline;
			}
			set
			{
				if ( this.multiline == value )
					return;

				this.multiline = value;
				
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Indicates whether the text should be drawn vertically. Default is false.
		/// </summary>
		public bool Vertical
		{
			get
			{
				return this.vertical;
			}
			set
			{
				if ( this.vertical == value )
					return;

				this.vertical = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Indicates whether text reaching the edge of the element's bounds will automatically wrap onto a new line.
		/// </summary>
		public bool WrapText
		{
			get
			{
				return this.wraptext;
			}
			set
			{
				if ( this.wraptext == value )
					return;

				this.wraptext = value;

				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		#endregion // Public Properties

		#region Base Class Overrides

		#region Provider

		/// <summary>
		/// Returns the object that supplies the image and text settings; this element itself.
		/// </summary>
		protected override IUIElementImageAndTextProvider Provider
		{
			get
			{
				// The element supplies its own image and text settings. The base reads them
				// through the explicit IUIElementImageAndTextProvider members below, which return
				// this element's properties.
				return this;
			}
		}

		#endregion // Provider

		#region VerifyShadowImageSetting

		/// <summary>
		/// Keeps ShadowImage in step with the button's state and style. For an Office XP toolbar
		/// button, the image gets a shadow only while ButtonState equals exactly one of MouseOver
		/// or MouseDown, and only if the element is enabled. An Office 2003 toolbar button never
		/// gets a shadow. Other styles keep whatever ShadowImage was last set to. This runs on
		/// every state change, check state change and layout pass, so it may assign the same value
		/// many times.
		/// </summary>
		private void VerifyShadowImageSetting()
		{
			// Office XP
			if ( UIElementButtonStyle.OfficeXPToolbarButton == this.ButtonStyle )
			{
				if (  (
						UIElementButtonState.MouseOver == this.ButtonState && 
						UIElementButtonState.MouseDown != this.ButtonState
					)
					||
					(
						UIElementButtonState.MouseOver != this.ButtonState && 
						UIElementButtonState.MouseDown == this.ButtonState
					)
				   )
				{
					// A disabled element gets no shadow even while hovered or pressed.
					this.ShadowImage = this.Enabled;
				}
				else
				{
					// In any other state, such as the normal state, the shadow is removed.
					this.ShadowImage = false;
				}
			}
			else if ( UIElementButtonStyle.Office2003ToolbarButton == this.ButtonStyle )
			{
				// Office 2003 toolbar buttons never show the image shadow, whatever their state.
				this.ShadowImage = false;
			}
		}

		#endregion // VerifyShadowImageSetting
        
        #region InitAppearance
        
        /// <summary>
		/// Initializes an appearance structure from the element.
		/// </summary>
		/// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> structure to initialize.</param>
		/// <param name="requestedProps">The flags indicating the requested <see cref="Infragistics.Win.AppearanceData"/> properties.</param>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// Only Office XP toolbar buttons get state-based back colors here. All other styles go
			// straight to the base.
			if ( UIElementButtonStyle.OfficeXPToolbarButton == this.ButtonStyle )
			{
				// The shadow setting is brought up to date before the colors are chosen, because
				// drawing may run before any layout pass has done so.
				this.VerifyShadowImageSetting();

				// This will be used to decide whether to do anything or not
				// If it is set to false at the end, just return early to avoid extra processing
				bool doNewCode = true;

				// Order matters: a pressed state button wins over the plain mouse-down and
				// mouse-over cases. If the mouse is also over it or down on it, it uses the
				// mouse-down highlight; otherwise it uses the pressed-state color.
				if ( this.IsStateButtonDown ) 
				{
					if ( this.IsMouseOver || this.IsMouseDown ) 
					{
						appearance.BackColor = Shared.XPItemColor.HighlightMouseDown;
					}
					else 
					{
						appearance.BackColor = Shared.XPItemColor.HighlightStateToolPressed;
					}
				}
				else if ( this.IsMouseDown ) 
				{
					appearance.BackColor = Shared.XPItemColor.HighlightMouseDown;
				}
				else if ( this.IsMouseOver ) 
				{
					appearance.BackColor = Shared.XPItemColor.HighlightMouseOver;
				}
				else 
				{
					// In the idle state no color is forced, and requestedProps is left as it is,
					// so the base and later merges resolve the back color normally.
					doNewCode = false;
				}

				if ( doNewCode ) 
				{
					// No gradient is drawn over the highlight color.
					appearance.BackGradientStyle = GradientStyle.None;
                    // BackColor and BackGradientStyle are cleared from requestedProps so that the
                    // base call below does not resolve them again over the highlight just set. The
                    // base still fills the remaining properties.
                    requestedProps = requestedProps & ~( AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle );
				}
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region OnButtonStateChange

		/// <summary>
		/// Called when the button state has been changed.  Resolves appearance as changed, resets TrackMouseDown flag if required and invalidates this element.
		/// </summary>
		protected override void OnButtonStateChange()
		{
			// The base runs first so that ButtonState already holds the new state when the shadow
			// setting is recomputed.
			base.OnButtonStateChange();

			// Veirfy that our ShadowImage setting is appropriate
			//
			this.VerifyShadowImageSetting();
		}

		#endregion OnButtonStateChange

		#region OnCheckStateChange

		/// <summary>
		/// Called when the value of CheckState has been changed.
		/// </summary>
		protected override void OnCheckStateChange()		
		{
			// The shadow is recomputed after the base has handled the new check state.
			base.OnCheckStateChange();

			// Verify that our ShadowImage setting is appropriate
			//
			this.VerifyShadowImageSetting();
		}

		#endregion // OnCheckStateChange

		#region PositionChildElements

		/// <summary>
		/// Invoked after the system has determined the element's rect and all
		/// of its children need to be positioned.
		/// </summary>
		protected override void PositionChildElements()
		{
			// This must run before the base positions the children, so that layout sees the
			// ShadowImage value for the current button state.
			this.VerifyShadowImageSetting();

			base.PositionChildElements ();		
		}

		#endregion PositionChildElements

		#endregion // Base Class Overrides

		#region IUIElementProvider Members

		/// <summary>
		/// All sides are reported, but GetBorderStyle returns None, so this provider supplies no
		/// visible border of its own.
		/// </summary>
		System.Windows.Forms.Border3DSide IUIElementProvider.GetBorderSides(UIElement element)
		{
			return Border3DSide.All;
		}

		UIElementBorderStyle IUIElementProvider.GetBorderStyle(UIElement element)
		{
			return UIElementBorderStyle.None;
		}
		

		/// <summary>
		/// Null means this provider names no cursor for the element.
		/// </summary>
		System.Windows.Forms.Cursor IUIElementProvider.GetCursor(UIElement element )
		{
			return null;
		}

		void IUIElementProvider.InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The element's own Appearance is merged before InitAppearance runs, and only when
			// UseDefaultAppearance is true and an Appearance exists.
			if ( this.UseDefaultAppearance && null != this.Appearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			// For an Office XP button that is pressed or under the mouse, InitAppearance then
			// assigns the highlight back color after this merge.
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion

		#region IUIElementImageAndTextProvider Members

		bool IUIElementImageAndTextProvider.ReserveShadowSpace( ImageAndTextUIElement element )
		{
			// This reads the field, not the public property, and returns the same value.
			return this.reserveShadowSpace;
		}

		bool IUIElementImageAndTextProvider.ShadowImage( ImageAndTextUIElement element )
		{
			// This value is the one VerifyShadowImageSetting last computed for the Office XP and
			// Office 2003 toolbar styles.
			return this.ShadowImage;
		}

		#region GetScaledImageSize
		Size IUIElementImageAndTextProvider.GetScaledImageSize( ImageAndTextUIElement element )
		{
			return this.ScaledImageSize;
		}
		#endregion // GetScaledImageSize

		TextPlacement IUIElementImageAndTextProvider.GetTextPlacement( ImageAndTextUIElement element )
		{
			return this.TextPlacement;
		}

		ScaleImage IUIElementImageAndTextProvider.ScaleImage( ImageAndTextUIElement element )
		{
			return this.ScaleImage;
		}

		Image IUIElementImageAndTextProvider.GetImage( ImageAndTextUIElement element )
		{
			return this.Image;
		}

		string IUIElementImageAndTextProvider.GetText( ImageAndTextUIElement element )
		{
			return this.Text;
		}

		bool IUIElementImageAndTextProvider.IsMultiLine( ImageAndTextUIElement element )
		{
			return this.MultiLine;
		}

		Size IUIElementImageAndTextProvider.GetTextPadding( ImageAndTextUIElement element )
		{
			return this.TextPadding;
		}

		Size IUIElementImageAndTextProvider.GetImagePadding( ImageAndTextUIElement element )
		{
			return this.ImagePadding;
		}

		#region AdjustTextDisplayRect
		void IUIElementImageAndTextProvider.AdjustTextDisplayRect( ImageAndTextUIElement element, ref Rectangle displayRect )
		{
			// The offset comes from the current button state, style and type, so text shifts when
			// the button is pressed. For example, an offset of (1,1) moves a display rect at
			// (10,5) to (11,6).
			Size s = DrawCache.GetButtonTextOffset( this.ButtonState, this.ButtonStyle, this.ButtonType );
			displayRect.Offset( s.Width, s.Height );
		}
		#endregion // AdjustTextDisplayRect

		#region AdjustImageDisplayRect
		void IUIElementImageAndTextProvider.AdjustImageDisplayRect( ImageAndTextUIElement element, ref Rectangle displayRect )
		{
			// Same rule as for the text rect, using the image offset from DrawCache. Text and
			// image can therefore shift by different amounts.
			Size s = DrawCache.GetButtonImageOffset( this.ButtonState, this.ButtonStyle, this.ButtonType );
			displayRect.Offset( s.Width, s.Height );
		}
		#endregion AdjustImageDisplayRect

		bool IUIElementImageAndTextProvider.IsVertical( ImageAndTextUIElement element )
		{
			return this.Vertical;
		}

		System.Drawing.Text.HotkeyPrefix IUIElementImageAndTextProvider.HotkeyPrefix( ImageAndTextUIElement element )
		{
			return this.HotkeyPrefix;
		}

		bool IUIElementImageAndTextProvider.WrapText( ImageAndTextUIElement element )
		{
			return this.WrapText;
		}

		Size IUIElementImageAndTextProvider.GetPadding( ImageAndTextUIElement element )
		{
			return this.Padding;
		}

		bool IUIElementImageAndTextProvider.UseTextPlacement( ImageAndTextUIElement element )
		{
			// This reads the field directly. When false, the TextPlacement value is not asked to
			// position the text by this flag.
			return this.useTextPlacement;
		}

		bool IUIElementImageAndTextProvider.RotateText( ImageAndTextUIElement element )
		{
			// This is the field set through RotateText. The rotation itself depends on
			// DisplayTextRotation and its position, as the property's summary states.
			return this.rotateText;
		}

		#endregion
	}
}
