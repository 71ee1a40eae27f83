using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButtonInfo

	/// <summary>
	/// Utility class used to determine the appearance of an embeddable editor button.
	/// </summary>
	public class EditorButtonInfo : DisposableObject
	{
		#region Constructor

		internal EditorButtonInfo( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.owner = owner;
			this.ownerContext = ownerContext;

			// Graphics caching starts here and ends only in OnDispose, so every instance must be
			// disposed or the begin/end pair stays unbalanced.
			DrawUtility.BeginGraphicsCaching();
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Cached control used for GetCachedGraphics and the font.
		/// </summary>
		public Control Control
		{
			get
			{
				if ( null == this.ownerControl )
					this.ownerControl = this.owner.GetControl( this.ownerContext );

				return this.ownerControl;
			}
		}

		/// <summary>
		/// Returns the owner for the editor button
		/// </summary>
		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }

		/// <summary>
		/// Returns the context for the associated owner
		/// </summary>
		public object OwnerContext { get { return this.ownerContext; } }

		/// <summary>
		/// Returns the size of the buttons' images: the owner's size of images if it specifies one, else the image size of the owner's image list, else 16 by 16.
		/// </summary>
		public Size ImageSize
		{
			get
			{
				if ( !this.resolvedImageSize )
				{
					// A reported size with a zero or negative side counts as no size. For example,
					// an owner size of 0 by 20 falls back to the image list's size, or to 16 by 16
					// when there is no list.
					if ( !this.owner.GetSizeOfImages( this.ownerContext, out this.imageSize ) || this.imageSize.Width <= 0 || this.imageSize.Height <= 0 )
					{
						ImageList imageList = this.owner.GetImageList( this.ownerContext );
						this.imageSize = null != imageList ? imageList.ImageSize : new Size( 16, 16 );
					}

					// Resolved once per instance, so later changes to the owner's sizes are not
					// picked up.
					this.resolvedImageSize = true;
				}

				return this.imageSize;
			}
		}

		#endregion Properties

		#region Methods

		#region ResolveOwnerButtonAppearance

		private void ResolveOwnerButtonAppearance()
		{
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.owner.ResolveAppearance( this.ownerContext, ref this.buttonAppearance, ref flags, EmbeddableEditorArea.Button );
		}

		#endregion ResolveOwnerButtonAppearance

		#region IsFontDataDifferent

		/// <summary>
		/// Two nulls are equal and one null is different. NonDefaultSettings is compared first, so
		/// a difference there skips the per-property checks.
		/// </summary>
		internal static bool IsFontDataDifferent( FontData font1, FontData font2 )
		{
			if ( font1 == null && font2 == null)
				return false;

			if ( font1 == null || font2 == null )
				return true;

			if ( font1.NonDefaultSettings != font2.NonDefaultSettings )
				return true;

			return	font1.Bold != font2.Bold ||
				font1.Italic != font2.Italic ||
				font1.SizeInPoints != font2.SizeInPoints ||
				font1.Strikeout != font2.Strikeout ||
				font1.Underline != font2.Underline ||
				font1.Name != font2.Name;
		}

		#endregion //IsFontDataDifferent

		#region MergeData

		internal void MergeData( ref AppearanceData destination )
		{
			// The owner's button appearance is resolved only once per instance, then merged on
			// every call.
			if ( !this.resolvedAppearance )
			{
				this.ResolveOwnerButtonAppearance();
				this.resolvedAppearance = true;
			}

			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			AppearanceData.Merge( ref destination, ref this.buttonAppearance, ref requestedProps );
		}

		#endregion MergeData

		#region MeasureString

		internal Size MeasureString( FontData fontData, string text )
		{
			// Null or empty text, or a disposed instance, measures as Size.Empty without touching
			// the control or the graphics.
			if ( null == text || 0 == text.Length || this.Disposed )
				return Size.Empty;

			Control ownerControlAsComputed = this.Control;

			Font font = null;
			Font controlFont = ownerControlAsComputed.Font;
			// Reuses the cached font when the requested data matches the data it was built from.
			// Two nulls count as equal, so null after null reuses the control's font.
			if ( null != this.lastFont && !IsFontDataDifferent( fontData, this.lastFontData ) )
				font = this.lastFont;
			else if ( null == fontData )
				font = controlFont;
			else
				font = fontData.CreateFont( controlFont );
			
			// Calculate the display text size.
			
			if ( null == this.graphics )
				this.graphics = DrawUtility.GetCachedGraphics( ownerControlAsComputed );

			AppearanceData appearance = new AppearanceData( );

			Size retValue = ImageAndTextUIElement.CalculateTextSize( text
                , HotkeyPrefix.Hide, false, this.graphics, font, ref appearance, null);

			if ( font != this.lastFont )
			{
				if ( null != this.lastFont && this.wasLastFontCreated )
					this.lastFont.Dispose();

				this.lastFont = font;
				this.lastFontData = fontData;
				// The font counts as created only when it is not the control's own font, so the
				// control's font is never disposed here; only fonts this instance built are
				// disposed on replacement or disposal.
				this.wasLastFontCreated = font != controlFont;
			}

			return retValue;
		}

		#endregion // MeasureString

		#region OnDispose

		/// <summary>
		/// Called from Dispose
		/// </summary>
		protected override void OnDispose()
		{
			// Clear our fontdata
			//
			if (null != this.lastFontData)
				this.lastFontData = null;

			// If we created the last font, we need to dispose of it.
			//
			if (null != this.lastFont)
			{
				if (this.wasLastFontCreated)
					this.lastFont.Dispose();

				this.lastFont = null;
			}

			if ( null != this.graphics )
				this.graphics = null;

			DrawUtility.EndGraphicsCaching();
		}

		#endregion // OnDispose

		#endregion Methods

		#region Data Members

		private EmbeddableEditorOwnerBase owner;

		private object ownerContext;

		private AppearanceData buttonAppearance;

		private bool resolvedAppearance;

		private Size imageSize;

		private bool resolvedImageSize;

		private Control ownerControl;

		// Cached font data and font used to calculate (caching) font sizes.
		//
		private FontData lastFontData;
		private Font lastFont;

		private bool wasLastFontCreated;

		private Graphics graphics;

		#endregion Data Members
	}

	#endregion EditorButtonInfo
}
