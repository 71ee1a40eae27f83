using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A button element whose image and text information is supplied by an <see cref="IUIElementImageAndTextProvider"/>.
	/// </summary>
	public class DependentImageAndTextButtonUIElement : ImageAndTextButtonUIElementBase
	{

		private IUIElementImageAndTextProvider provider = null;
	
		/// <summary>
		/// Creats a new instance of DependentImageAndTextButtonUIElement.
		/// </summary>
		/// <param name="provider">Provides image and text information for this element.</param>
		/// <param name="parent">The <see cref="UIElement"/> that contains this element.</param>
		/// <example>
		/// <code>
		///    this.DependentImageAndTextButtonUIElement = new DependentImageAndTextButtonUIElement(this, Parent);
		/// </code>
		/// </example>
		public DependentImageAndTextButtonUIElement( IUIElementImageAndTextProvider provider, UIElement parent ) : base(parent)
		{
			this.InitProvider(provider);
		}

		/// <summary>
		/// Creats a new instance of DependentImageAndTextButtonUIElement.
		/// </summary>
		/// <param name="provider">The <see cref="IUIElementImageAndTextProvider"/> that will provide image and text information for this UIElement</param>
		/// <param name="parent">The <see cref="UIElement"/> that contains this element.</param>
		/// <param name="buttonType">The <see cref="UIElementButtonType"/> for this element (Default,Toggle,Radio,Check)</param>
		/// <example>
		/// <code>
		///    this.DependentImageAndTextButtonUIElement = new DependentImageAndTextButtonUIElement(this, Parent, UIElementButtonType.Toggle);
		/// </code>
		/// </example>
		public DependentImageAndTextButtonUIElement( IUIElementImageAndTextProvider provider, UIElement parent, UIElementButtonType buttonType ) : base(parent, buttonType)
		{
			this.InitProvider(provider);
		}

		/// <summary>
		/// Initializes the element with its provider instance.
		/// </summary>
		/// <param name="provider">The <see cref="IUIElementImageAndTextProvider"/> that will provide image and text information for this UIElement</param>
		public void InitProvider(IUIElementImageAndTextProvider provider)
		{
			// Both constructors route through here, so a null provider throws at construction and
			// Provider never returns null afterwards.
			if(provider == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_40"));

			// InitProvider is public, so the provider can be replaced after construction, and
			// Provider reports the latest one from then on.
			this.provider = provider;
		}

		/// <summary>
		/// Provides image and text information for this element.
		/// </summary>
		protected override IUIElementImageAndTextProvider Provider
		{
			// The base class gets its image and text through this override, so every content
			// lookup goes to the current provider.
			get { return provider; }
		}
	}
}
