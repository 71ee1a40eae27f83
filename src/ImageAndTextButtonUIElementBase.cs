/*
 * A button element that fills the area inside its borders with one image-and-text child, whose
 * content comes from the provider each subclass supplies. The child is built on first access or
 * after it is disposed; otherwise each access re-binds it to the current provider. Image attribute
 * changes made while the child draws are routed back to a virtual hook on the button.
 */
namespace Infragistics.Win {
    using System.Drawing;
    using System.Drawing.Imaging;

    public abstract class ImageAndTextButtonUIElementBase : ButtonUIElementBase {
        private ImageAndTextUIElement imageAndtextElement = null;
        private UIElementButtonStyle style = UIElementButtonStyle.Button;
        private bool useDefaultAppearance = true;
        protected ImageAndTextButtonUIElementBase( UIElement parent ) : base( parent ) {
        }
        protected ImageAndTextButtonUIElementBase( UIElement parent, UIElementButtonType buttonType ) : base( parent ) {
            this.ButtonType = buttonType;
        }
        public bool UseDefaultAppearance {
            get {
                return this.useDefaultAppearance;
            }
            set {
                this.useDefaultAppearance = value;
            }
        }
        public UIElementButtonStyle Style {
            get {
                return this.style;
            }
            set {
                if ( this.style == value )
                    return;
                // An equal value has already returned early, so only a real change reaches here;
                // child elements are not dirtied while drawing is in progress.
                this.style = value;
                if ( !this.IsDrawing )
                    this.DirtyChildElements();
            }
        }
        public override UIElementButtonStyle ButtonStyle {
            get {
                return this.Style;
            }
        }
        public ImageAndTextUIElement ImageAndTextElement {
            get {
                // A missing or disposed child is replaced with a new one; a live child keeps its
                // identity and only gets InitProvider with the current provider.
                if ( this.imageAndtextElement == null || this.imageAndtextElement.Disposed )
                    this.imageAndtextElement = new ImageAndTextButtonUIElementBase.ImageAndTextUIElementEx( 
                        this, this.Provider, this );
                else
                    this.imageAndtextElement.InitProvider( this.Provider );
                return this.imageAndtextElement;
            }
        }
        protected abstract IUIElementImageAndTextProvider Provider {
            get;
        }

        /// <summary>
        /// Does nothing here; subclasses override it to alter the attributes the nested child uses
        /// for its image.
        /// </summary>
        internal protected virtual void AdjustImageAttributes(ref UIElementDrawParams drawParams, ImageAttributes attributes)
        {

        }

        private sealed class ImageAndTextUIElementEx : ImageAndTextUIElement {
            private ImageAndTextButtonUIElementBase owner;
            internal ImageAndTextUIElementEx( ImageAndTextButtonUIElementBase owner, IUIElementImageAndTextProvider imageAndtextProvider, UIElement parent ) : base( imageAndtextProvider, parent ) {
                this.owner = owner;
            }

            protected internal override void AdjustImageAttributes(ref UIElementDrawParams drawParams, ImageAttributes attributes)
            {
                this.owner.AdjustImageAttributes(ref drawParams, attributes);
            }
        }
        protected override void PositionChildElements() {
            this.ChildElements.Clear();
            Rectangle rect = this.RectInsideButtonBorders;
            // Each access of ImageAndTextElement re-runs the getter, but both calls return the
            // same instance.
            this.ImageAndTextElement.Rect = rect;
            this.ChildElements.Add( this.ImageAndTextElement );
        }
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) {
            // When false, the base resolution is skipped, so the appearance keeps only what the
            // caller already set.
            if ( this.useDefaultAppearance == false )
                return;
            base.InitAppearance( ref appearance, ref requestedProps );
        }
    }
}
