namespace Infragistics.Win
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The toggle button that an <see cref="EmbeddableCheckUIElement"/> shows for the 
	/// <b>Custom</b> style of a <see cref="CheckEditor"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">Like the button of the <b>Button</b> style (see 
	/// <see cref="CheckEditorImageAndTextButtonUIElement"/>), a click toggles the check state 
	/// of the editor. The <see cref="EmbeddableCheckUIElement"/> sets the image, the text and 
	/// the other settings of the button but not its check state: the button takes the check 
	/// state from the owner of the editor each time it positions its child elements, so that it 
	/// is drawn pressed while the value is checked.</p>
	/// </remarks>
	public class CustomToggleButton : CheckEditorImageAndTextButtonUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CustomToggleButton"/>.
		/// </summary>
		/// <param name="parent">The check element that shows the button.</param>
		/// <param name="buttonType">The type of the button (<b>Toggle</b>).</param>
		public CustomToggleButton( EmbeddableCheckUIElement parent, UIElementButtonType buttonType ) : base( parent, buttonType )
		{
		}

		#endregion Constructor

		#region Image

		/// <summary>
		/// Returns or sets the image of the button. It may be set to an <see cref="System.Drawing.Image"/> 
		/// or, as an appearance holds it, to an index into the image list of the owner of the editor.
		/// </summary>
		public new object Image
		{
			get
			{
				return base.Image;
			}
			set
			{
				EmbeddableCheckUIElement checkElement = this.Parent as EmbeddableCheckUIElement;
				ImageList imageList = null;

				// The owner's image list is looked up only for an int index, since an Image object
				// needs no list. Without a check element or owner, imageList stays null.
				if ( value is int && null != checkElement && null != checkElement.Owner )
					imageList = checkElement.Owner.GetImageList( checkElement.OwnerContext );

				// A temporary appearance resolves the value the same way an appearance resolves
				// its own Image, so both an Image and an index are handled by one call.
				AppearanceData appearance = new AppearanceData();
				appearance.Image = value;

				base.Image = appearance.GetImage( imageList );
			}
		}

		#endregion // Image

		#region Base Class Overrides

		#region PositionChildElements

		/// <summary>
		/// Takes the check state from the owner of the editor and positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The parent may not be a check element, or may have no owner. Then the check state is
			// left as it was.
			EmbeddableCheckUIElement checkElement = this.Parent as EmbeddableCheckUIElement;

			// set without the change notifications, which would toggle the editor again
			//
			if ( null != checkElement && null != checkElement.Owner )
				this.InitializeCheckState( checkElement.GetOwnerCheckState() );

			// The check state is taken first so that the child elements are positioned for the
			// current pressed state.
			base.PositionChildElements();
		}

		#endregion // PositionChildElements

		#endregion Base Class Overrides
	}
}
