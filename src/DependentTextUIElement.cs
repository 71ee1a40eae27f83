using System.Drawing.Design;
using System.Security.Permissions;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// This ui element is designed to work in conjunction with a
	/// IUIElementTextProvider to provide borderless non-editable text display
	/// exhibiting partial embeddable ui element behavioral characteristics.
	/// </summary>
	/// <remarks>
	/// <p class="body">When supplied with a custom <see cref="IUIElementTextProvider"/> this
	/// element is very flexible in that the supplied <b>IUIElementTextProvider</b> may
	/// return displaytext and border information as well as resolve an appearance 
	/// data object on any absolute or relative basis that the provider component failed.
	/// For example, a dependent text element that paints text, where the text represents the 
	/// name of the Tab, may take its forecolor from its parent which takes it forecolor 
	/// from its parent automatically, using the expected inheritance mechanisms.
	/// </p>
	/// </remarks>
	public class DependentTextUIElement : TextUIElementBase
	{
		private IUIElementTextProvider provider;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent element containing this element</param>
		/// <param name="provider">The provider that will supply the rquired info</param>
		/// <remarks>
		/// <p class="body">When supplied with a custom <see cref="IUIElementTextProvider"/> this
		/// element is very flexible in that the supplied <b>IUIElementTextProvider</b> may
		/// return displaytext and border information as well as resolve an appearance 
		/// data object on any absolute or relative basis that the provider component failed.
		/// For example, a dependent text element that paints text, where the text represents the 
		/// name of the Tab, may take its forecolor from its parent which takes it forecolor 
		/// from its parent automatically, using the expected inheritance mechanisms.
		/// </p>
		/// </remarks>
		public DependentTextUIElement(UIElement parent, IUIElementTextProvider provider ) : base(parent)
		{
			// This throws ArgumentNullException for a null provider, so a constructed element
			// always has one.
			InitProvider(provider);
		}

		/// <summary>
		/// returns the provider that this element uses to interact with its text and border
		/// data
		/// </summary>
		public IUIElementTextProvider Provider
		{
			get { return provider; }
		}
		
		/// <summary>
		/// Initialize the text provider to be used for this element
		/// </summary>
		/// <param name="provider">The provider that will supply the required info</param>
		public void InitProvider( IUIElementTextProvider provider )
		{
			if ( null == provider )
				throw new System.ArgumentNullException();
			// The base constructor runs before InitProvider, so provider is null until then. In
			// that state the members below fall back to empty text, false, zero padding and no
			// border.
			this.provider = provider;
		}
		
		/// <summary>
		/// This method is overridden to provide a couple of dependent appearance properties
		/// </summary>
		/// <param name="appearance">The appearance being resolved</param>
		/// <param name="requestedProps">The appearance properties being resolved</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The provider receives both values by ref, so it can change the appearance and the
			// set of properties still to be resolved. Without a provider, nothing is changed here.
			if ( null != this.provider )
				this.provider.InitElementAppearance ( this, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The text to be displayed for this element.  It is the responsibility of the
		/// IUIElementTextProvider
		/// </summary>
		public override string Text
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetText( this );
				else
					return string.Empty;
			}
			set
			{
				// Every setter in this class throws. Text, layout flags, padding and hotkey
				// handling can only change through the provider.
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns whether text provided by the provider is multiline.
		/// </summary>
		public override bool MultiLine
		{
			get
			{
				// MultiLine, WrapText and Vertical are false without a provider, and && keeps the
				// provider from being called then.
				return ( null != this.provider ) &&( this.provider.IsMultiLine(this) );
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns whether the text is to be wrapped
		/// </summary>
		public override bool WrapText
		{
			get
			{
				return ( null != this.provider ) &&( this.provider.WrapText(this) );
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns whether the text is to be displayed vertically
		/// </summary>
		public override bool Vertical
		{
			get
			{
				return ( null != this.provider ) &&( this.provider.IsVertical(this) );
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns the padding
		/// </summary>
		public override System.Drawing.Size Padding
		{
			get
			{
				// Padding starts at zero, so a provider that leaves the size untouched, as
				// TextProviderBase does, gives no padding.
				System.Drawing.Size ret = new System.Drawing.Size(0,0);
				if ( null != this.provider )
					provider.GetTextPadding( this, ref ret );
				return ret;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Lets the provider adjust the rectangle available for drawing text.
		/// </summary>
		/// <param name="displayRect"></param>
		protected override void AdjustTextDisplayRect(ref System.Drawing.Rectangle displayRect)
		{
			// The rectangle is passed by ref; without a provider it is used unchanged.
			if ( null != this.provider )
				this.provider.AdjustTextDisplayRect( this,ref displayRect );
		}

		/// <summary>
		/// Returns the border style of this element.  This property is overriden to 
		/// allow the provider to drive the border style of this element.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetBorderStyle(this);
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Returns the border sides of this element.  This property is overriden to 
		/// allow the provider to drive the border sides of this element.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetBorderSides(this);
				// Zero sets no Border3DSide flags.
				return (System.Windows.Forms.Border3DSide)0; 
			}
		}

		/// <summary>
		/// Returns the hotkey prefix handling of this element.  This property is overriden to 
		/// allow the provider to drive the hotkey prefix of this element.
		/// </summary>
		public override System.Drawing.Text.HotkeyPrefix HotkeyPrefix
		{
			get
			{
				if ( null != this.provider )
					return this.provider.HotkeyPrefix(this);
				return HotkeyPrefix.None;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}
	}
}
