using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Shared; 
using System.Drawing.Drawing2D;
using Infragistics.Win;

namespace Infragistics.Win
{
    #region EmbeddableColorPickerUIElement Class

    /// <summary>
    /// Represents the UI element of an <see cref="EmbeddableColorPickerEditor"/> object.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// <see cref="EmbeddableColorPickerUIElement"/> objects are usually created by an
    /// <see cref="EmbeddableColorPickerEditor"/> object within a call to the editor object's
    /// <see cref="EmbeddableEditorBase.GetEmbeddableElement"/> method. When deriving from the
    /// <see cref="EmbeddableColorPickerEditor"/> object you are required to implement your own
    /// <see cref="EmbeddableUIElementBase"/> object and override the
    /// <see cref="EmbeddableColorPickerEditor.GetEmbeddableElement"/> and 
    /// <see cref="EmbeddableColorPickerEditor.GetEmbeddableElementType"/> methods to provide the
    /// functionality to display and maintain your editor object.
    /// </p>
    /// </remarks>
    public class EmbeddableColorPickerUIElement : EditorWithTextAndDropDownUIElementBase
    {
        #region Private Members

        // Color box should display the same way as the text (gray out when disabled, etc...)
        //
        private ColorBoxUIElement colorBoxUIElement = null;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor. Initializes a new instance of <see cref="EmbeddableColorPickerUIElement"/>.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> passed in.</param>
        /// <param name="editor">The <see cref="EmbeddableEditorBase"/> passed in.</param>
        /// <param name="ownerContext">The owner context object.</param>
        /// <param name="includeEditElements">Determines whether or not to include the edit elements 
        /// in the UI.
        /// </param>
        /// <param name="reserveSpaceForEditElements">Determine whether to reserve space for edit 
        /// elements such as crenelated buttons and the spin up/down buttons.
        /// </param>
        /// <param name="drawOuterBorders">Whether to draw outer borders.</param>
        /// <param name="isToolTip">Whether the UIElement is a ToolTip.</param>
        public EmbeddableColorPickerUIElement(UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            EmbeddableEditorBase editor,
            object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }
        #endregion	//Constructor

        #region Public Methods

        /// <summary>
        /// Returns a friendly name of the specified color.
        /// </summary>
        /// <param name="color">Color structure whose friendly name is to be obtained.</param>
        /// <returns>Returns a friendly name of the specified color.</returns>
        public static string GetColorName( Color color )
        {
            // If it has a known name or if it's a known or a system color then
            // return the Name.
            //
            if ( color.IsKnownColor || color.IsNamedColor || color.IsSystemColor )
                return color.Name;

            else if ( color.IsEmpty )
                return String.Empty;

            // If none match above criteria, then ToString() the r, g, b components separated
            // by comma.
            //
            String name = color.R.ToString( );
            // Colors with no name become "R, G, B". For example, FromArgb(255, 128, 0) gives "255,
            // 128, 0". Alpha is dropped, so colors that differ only in alpha get the same name.
            name += ", ";
            name += color.G.ToString( );
            name += ", ";
            name += color.B.ToString( );

            return name;
        }

        #endregion // Public Methods

        #region Protected Methods

        #region OnDispose

        /// <summary>
        /// Disposes of the object.
        /// </summary>
        protected override void OnDispose()
        {
            // Release the color box too as part of the cleanup.
            //
            if (null != this.colorBoxUIElement)
            {
                this.colorBoxUIElement.Dispose();
                // Cleared so the getter builds a fresh box if this element is laid out again.
                this.colorBoxUIElement = null;
            }
        }
        #endregion // OnDispose

        #region ColorBoxUIElement

        /// <summary>
        /// Gets the <see cref="ColorBoxUIElement"/> object associated with this embeddable UI element.
        /// </summary>
        protected ColorBoxUIElement ColorBoxUIElement
        {
            get
            {
                // Created once and reused, so every layout pass adds the same child instance.
                if ( null == this.colorBoxUIElement )
                    this.colorBoxUIElement = new ColorBoxUIElement( this );

                return this.colorBoxUIElement;
            }
        }

        #endregion // ColorBoxUIElement

        #region PositionElements
        /// <summary>
        /// Positions child UI elements if the <see cref="InvokePositionElements"/> property is true.
        /// </summary>
        /// <param name="workRect">The work rectangle used to position child elements.</param>
        /// <param name="phase">The current phase, e.g., <see cref="ChildElementPhase.BeforeTextElement"/>, <see cref="ChildElementPhase.AfterTextElement"/>, etc. or custom phases 
        /// defined by editors that overrode this property.
        /// </param>
        /// <param name="oldElements">The old child elements, not the ones from the <see cref="UIElement.ChildElements"/>.</param>
        /// <returns>The workRect minus the area used by any newly created child elements.</returns>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="EmbeddableUIElementBase.PositionChildElements"/> method and owner's 
        /// <see cref="EmbeddableEditorOwnerBase.PositionChildElements"/> are called only if the 
        /// <see cref="InvokePositionElements"/> returns true.
        /// </p>
        /// <p class="body">
        /// This method can be called multiple times with different phases. 
        /// </p>
        /// </remarks>
        protected override Rectangle PositionElements( Rectangle workRect, 
            EditorWithTextAndDropDownUIElementBase.ChildElementPhase phase, 
            Infragistics.Win.UIElementsCollection oldElements )
        {
			// Only this phase places the box, which puts it left of the text. Other phases return
			// workRect unchanged.
			if (phase == ChildElementPhase.BeforeTextElement)
            {
                // The color is refreshed on every layout. The cast throws InvalidCastException if
                // Editor is not a ColorPickerEditor.
                this.ColorBoxUIElement.Color = ((ColorPickerEditor)this.Editor).GetElementDisplayColor( this );

                Rectangle innerRect = workRect;
                // Inflating by -1 shrinks the height by 2 and moves Y down 1. A workRect of
                // (0,0,100,20) gives a box of (1,1,20,18) after the width and X changes below.
                innerRect.Inflate( 0, -1 );

                innerRect.Width = 20;

				innerRect.X += 1;
                this.ColorBoxUIElement.Rect = innerRect;
                this.ChildElements.Add( this.ColorBoxUIElement );
                
                // The text is shifted by colorBoxWidth, not by the 20 pixels plus 1-pixel offset
                // used for the box itself.
                workRect.Width -= ColorPickerEditor.colorBoxWidth;
                workRect.X += ColorPickerEditor.colorBoxWidth;                
            }

            return workRect;
        }
        #endregion // PositionElements

        #region InvokePositionElements

        /// <summary>
        /// This is a virtual property that may be overridden by derived classes to return if the 
        /// <see cref="PositionElements"/> should be called. Derived classes should override this property
        /// to return other relevant point and edit elements.
        /// </summary>
		/// <seealso cref="PositionElements"/>
        protected override bool InvokePositionElements
        {
            // Always true, so PositionElements runs in every phase.
            get { return true; }
        }
        #endregion // InvokePositionElements

        #region GetEditorWithTextChildUIElement
        private EditorWithTextUIElement GetEditorWithTextChildUIElement( )
        {
            for ( int i = 0; i < this.ChildElements.Count; i++ )
            {
                // An exact type match, so elements of types derived from EditorWithTextUIElement
                // are skipped. Returns null when none match.
                if ( typeof( EditorWithTextUIElement ) == this.ChildElements[i].GetType( ) )
                    return this.ChildElements[i] as EditorWithTextUIElement;
            }

            return null;
        }
        #endregion // GetEditorWithTextChildUIElement

        #endregion // Protected Methods
    }

    #endregion // EmbeddableColorPickerUIElement Class
}
