#region Using directives

using System;
using Infragistics.Shared;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Imaging;

using System.Reflection.Emit;

#endregion // Using directives

namespace Infragistics.Win
{	
	/// <summary>
	/// Editor for select a single item from a list of radio buttons.
	/// </summary>
	public partial class OptionSetEditor : EmbeddableEditorBase, IValueListOwner
	{
		#region Private Members

		private int verticalItemSpacing;
		private int horizontalItemSpacing;
		private Point itemOrigin;
		private int textIndentation;
		private int focusedIndex;
		/// <summary>
		/// Holds the value during editing. It is set on entering edit mode, updated by selection
		/// changes unless suppressed, and null otherwise.
		/// </summary>
		private object currentValue;

		/// <summary>
		/// The option button's side in pixels. It serves both as the minimum row height and as the
		/// button's share of the width.
		/// </summary>
		internal static readonly int OPTION_BUTTON_SIZE = 13;

		/// <summary>
		/// True only while OnBeforeExitEditMode clears the selection.
		/// </summary>
		private bool suppressEventFiring;

		private const int defaultHorizontalItemSpacing = 0;
		private const int defaultVerticalItemSpacing = 0;
		private const int defaultTextIndentation = 0;

		#endregion // Private Members

		#region IValueListOwner Members

		void IValueListOwner.OnCloseUp()
		{
		}

		void IValueListOwner.OnSelectedItemChanged()
		{
			if ( null != this.ElementBeingEdited )
			{
				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object ownerContext = this.ElementBeingEdited.OwnerContext;
				IValueList valueList = owner.GetValueList(ownerContext);

				if ( null == valueList )
					return;

				// Skipped while OnBeforeExitEditMode clears the selection, so leaving edit mode
				// never reports a selection change to listeners.
				if (!suppressEventFiring)
					this.RaiseSelectionChangedEvent();

				// The accessibility selection notice is sent whether or not events are suppressed.
				owner.AccessibilityNotifyClients(ownerContext, AccessibleEvents.Selection);

				// SelectedItemIndex of -1 means no item is selected, and maps to a null value.
				object newVal = valueList.SelectedItemIndex == -1 ? null : valueList.GetValue(valueList.SelectedItemIndex);

				// currentValue is left untouched while suppressed, so the value captured during
				// the edit survives the selection reset on exit. ValueChanged is raised only when
				// the new value really differs from the current one.
				if (!suppressEventFiring && !OptionSetEditor.AreValuesEqual(newVal, this.CurrentValue))
				{
					this.currentValue = newVal;
					this.RaiseValueChangedEvent();
				}

				// Runs even when events are suppressed, so the buttons are always redrawn to match
				// the list's selection.
				this.ElementBeingEdited.DirtyChildElements ( true );
			}
		}

		void IValueListOwner.OnSelectionChangeCommitted()
		{			
		}

		void IValueListOwner.ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
		}

		Control IValueListOwner.Control
		{
			get 
			{ 
				// This owner supplies no control or edit control to the value list.
				return null;
			}
		}

		Control IValueListOwner.EditControl
		{
			get { return null; }
		}

		ImageList IValueListOwner.ImageList
		{
			get 
			{ 
				if ( null != this.ElementBeingEdited )
					return this.ElementBeingEdited.Owner.GetImageList(this.ElementBeingEdited.OwnerContext);

				return null;
			}
		}

		bool IValueListOwner.IsDropDownList
		{
			get { return false; }
		}

		Size IValueListOwner.SizeOfImages
		{
			get { return Size.Empty; }
		}

		ValueListsCollection IValueListOwner.ValueLists
		{
			// There is no collection of value lists here; the list always comes from the owner for
			// the context.
			get { return null; }
		}

		void IValueListOwner.OnListGotFocus()
		{
		}

		#endregion //IValueListOwner Members

		#region EmbeddableEditorBase overrides

		/// <summary>
		/// Returns true if the editor knows how to directly edit data associated with the specified type.
		/// </summary>
		/// <param name="type">Type of object we need an editor for</param>
		/// <returns>True if the editor knows how to directly edit the type</returns>
		/// <remarks>This overload always returns true for this editor</remarks>
		public override bool CanEditType(Type type)
		{
			// we have a value list, we can always edit
			return true;
		}

		/// <summary>
		/// Returns true if the editor can assume the focus.
		/// </summary>
		public override bool CanFocus
		{
			// The editor reports it can focus, yet Focus and Focused refuse it; keyboard input
			// reaches it only through the owner key events below.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true the editor knows how to render a value of the specified type directly
		/// </summary>
		/// <param name="type">Type of object we need to render</param>
		/// <remarks>This overload always returns true for this editor</remarks>
		public override bool CanRenderType(Type type)
		{
			// we have a value list, we can always edit
			return true;
		}

		/// <summary>
		/// Assumes the focus.
		/// </summary>
		public override bool Focus()
		{
			// return false to indicate that we don't assume the focus.
			return false;
		}

		/// <summary>
		/// Returns whether the editor has the focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				// return false to indicate that we don't assume the focus.
				return false;
			}
		}

		/// <summary>
		/// Returns the type of UIElement this type of editor uses to display it's value
		/// </summary>
		public override Type GetEmbeddableElementType()
		{
			return typeof(OptionSetEmbeddableUIElement);
		}

		/// <summary>
		/// Returns or creates and initializes a UIElement used for display/editing of the specified value
		/// </summary>
		/// <param name="parentElement">The parent element for the returned element</param>
		/// <param name="owner">The owner object we are getting the element for (can be any type that implements IEmbeddableEditorOwner or EmbeddableEditorOwner (True Windows tools only).</param>
		/// <param name="ownerContext">Object representing the context within the owner whose value will display through this element. If the owner only supplies one value, this will be null.</param>
		/// <param name="includeEditElements">If true, elements associated with edit operations should be created (such as spin buttons and up/down arrows that appears before dropping down an editor).</param>
		/// <param name="reserveSpaceForEditElements">If true, element buton areas and other associated edit elements should be reserved even if they are not initially visible.</param>
		/// <param name="drawOuterBorders">If true, should draw a border around the outer edges of the element. Typically the owner's area is not bordered when we draw the data elements.</param>
		/// <param name="isToolTip">True if the element is being used in a tooltip</param>
		/// <param name="previousElement">A previously used element that may be reused. If this element is not appropriate for reuse, this method will return a different element or null.</param>
		/// <returns>Null or an instance of EmbeddableUIElementBase (or derived class) that can be used to display/edit the specified value</returns>
		public override EmbeddableUIElementBase GetEmbeddableElement( 
								UIElement parentElement, 
								EmbeddableEditorOwnerBase owner, 
								object ownerContext, 
								bool includeEditElements, 
								bool reserveSpaceForEditElements, 
								bool drawOuterBorders, 
								bool isToolTip,
								EmbeddableUIElementBase previousElement )
		{
			OptionSetEmbeddableUIElement optionSetElement = null;
			// Only the exact element type is reused; a subclass of OptionSetEmbeddableUIElement is
			// not.
			if ( previousElement != null && previousElement.GetType() == typeof( OptionSetEmbeddableUIElement ) )
				optionSetElement = previousElement as OptionSetEmbeddableUIElement;

			// if they are asking for the type we used to return in the last call, 
			// then re-use it (saves us from doing any comparison testing below).
			//
			if ( previousElement != null && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				
				return previousElement as OptionSetEmbeddableUIElement;
			}
			else
			{
				// if the typed matched the last request
				//
				if ( optionSetElement != null && optionSetElement.Parent == parentElement && previousElement is OptionSetEmbeddableUIElement ) 
				{
					previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
					
					return previousElement as OptionSetEmbeddableUIElement;
				}
			}
		
			
			// Otherwise we just create a virgin brand new UIElement
			// 
			OptionSetEmbeddableUIElement element = new OptionSetEmbeddableUIElement( 
				parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );

			return element;
		}

		/// <summary>
		/// Returns the size of the data area of this editor (based on it's owner)
		/// </summary>
		/// <param name="owner">The owner object we are sizing for (can be any type that implements IEmbeddableEditorOwner or EmbeddableEditorOwner (True Windows tools only).</param>
		/// <param name="ownerContext">Object representing the context within the owner whose value will be sized. If the owner only supplies one value, this will be null.</param>
		/// <param name="valueOnly">If true only the data area (not inculding button area for example) should be returned.</param>
		/// <param name="full">If true the size needs to support all items - false if enough to support the currently displayed context values</param>
		/// <param name="borders">If true margins and borders around the data element must be included in the calculation.</param>
		/// <param name="maxTextWidth">If non-zero, this value is the maximizing width of the text</param>
		/// <returns></returns>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders, int maxTextWidth )
		{
            // The owner can be null when resolving the Appearance, so we need to return.
            if (owner == null)
                return Size.Empty;

			// Each row is as tall as its text but never shorter than the option button. Vertical
			// spacing is added after every row, the last included. For example, 3 items with
			// 15-pixel text and spacing 2 give a height of 3 × (15 + 2) = 51. An empty list gives
			// height 0.
			Size size = new Size(0,0);
			int minSize = OptionSetEditor.OPTION_BUTTON_SIZE;

			IValueList valueList = owner.GetValueList(ownerContext);

			// Without a value list, the size is just one option button square, 13 × 13.
			if ( null == valueList )
				return new Size(minSize, minSize);

			Control control = owner.GetControl(ownerContext);

			// No control means no font or Graphics to measure with, so no size is reported.
			if ( control == null )
			    return Size.Empty;

			Graphics graphics = DrawUtility.GetCachedGraphics(control);

            AppearanceData appDataText = new AppearanceData();

			for (int i = 0; i < valueList.ItemCount; i++)
			{
				// The appearance is reset for each item so that font settings from one item never
				// carry over to the next.
				appDataText = default( AppearanceData );
                
				AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

				// The item's appearance is resolved before the owner's, and both share
				// requestedProps by reference.
				valueList.ResolveItemAppearance(i, ref appDataText, ref requestedProps);
				owner.ResolveAppearance(ownerContext, ref appDataText, ref requestedProps); 

				Font font = control.Font;
                Font customFont = null;
				if (appDataText.HasFontData)
				{
                    // A font is created only when the appearance supplies font data. It is
                    // disposed at the end of the iteration, while control.Font is never disposed
                    // here.
                    customFont = appDataText.CreateFont(font);
                    if ( customFont != null )
                        font = customFont;

				}

				// The text is measured with NoWrap, so each item occupies exactly one line.
				Size s = Size.Ceiling(graphics.MeasureString(valueList.GetText(i), 
				    font, new PointF(0, 0), new StringFormat(StringFormatFlags.NoWrap)));
			
				size.Height += System.Math.Max(minSize, s.Height);
			
				size.Height += this.VerticalItemSpacing;
			
				size.Width  = System.Math.Max(size.Width, s.Width);

				if (null != customFont)
					customFont.Dispose();
            }

			// A maxTextWidth of 0 means no limit. Otherwise, the widest text is clamped to it.
			size.Width = maxTextWidth == 0 ? size.Width : System.Math.Min(maxTextWidth, size.Width);
			// The final width is text plus button plus indentation plus the 4-pixel border. For
			// example, widest text 80 with maxTextWidth 60 and indentation 3 gives 60 + 13 + 3 + 4
			// = 80.
			size.Width += OptionSetEditor.OPTION_BUTTON_SIZE + this.TextIndentation; 

            // factor in border sizes
            size.Width += 4;

            DrawUtility.ReleaseCachedGraphics( graphics );

			return size;
		}

		/// <summary>
		/// Returns true if the specified key is one the editor should respond to. If it is a key the editor
		/// wants to handle then the editor should return true and it will be routed to the owner's
		/// OnKeyDown method. Otherwise it won't be routed to the owner. AfterExitEditMode will be
		/// raised when the editor is closed up.
		/// </summary>
		/// <param name="keyData">Keys value indicating the key that was pressed.</param>
		/// <returns></returns>
		public override bool IsInputKey(Keys keyData)
		{
			// These keys must match the ones handled in OnOwnerKeyDown. A key that is not claimed
			// here is never routed to the owner.
			if ( keyData == Keys.Up 
				 || keyData == Keys.Down 
				 || keyData == Keys.Right 
				 || keyData == Keys.Left
				 || keyData == Keys.Space
				)
				return true;

			return false;
		}

		/// <summary>
		/// Indicates if the data associated with the editor is valid.
		/// </summary>
		/// <remarks>
		/// This property always returns true since all single OptionSetEditors will alway contain
		/// a valid option button.
		/// </remarks>
		public override bool IsValid
		{
			get
			{
				// always return true for the option set editors
				return true;
			}
		}

		internal object CurrentValue
		{
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Value associated with the editor.
		/// </summary>
		public override object Value
		{
			get
			{
				// Both accessors need an element being edited, since they read its Owner and
				// OwnerContext.
				return this.GetDataFilteredDestinationValue( ConversionDirection.EditorToOwner,
					this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
			}
			set
			{
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor,
					this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
					
				this.SetEditorValueInternal( value );
			}
		}


		/// <summary>
		/// USED INTERNALLY - please don't use.
		/// </summary>
		/// <param name="newVal">Value to set</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetEditorValueInternal(object newVal)
		{
			// Does nothing outside editing or when the value is unchanged, so setting the same
			// value twice never touches the list's selection.
			if ( null != this.ElementBeingEdited && !OptionSetEditor.AreValuesEqual( newVal, this.currentValue ) )
			{
				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object ownerContext = this.ElementBeingEdited.OwnerContext;
				IValueList valueList = owner.GetValueList( ownerContext );

				if ( null == valueList )
					return;

				// If newVal is null or DBNull and the value list doesn't have
				// any item for the null values, then deselect any selected item
				// all together.
				//
				if ( null == newVal || newVal == DBNull.Value )
				{
					ValueList vl = valueList as ValueList;
					if ( null != vl && 
						!vl.ValueListItems.HasNullDataValues )
					{
						valueList.SelectedItemIndex = -1;
						return;
					}
				}

				// Get the value list item to select.
				//
				
				int index = -1;
				valueList.GetText( newVal, ref index );
				
				valueList.SelectedItemIndex = index;
			}
		}

		/// <summary>
		/// Returns the current text that is being edited. If it is not in edit 
		/// mode then it will throw an exception.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// Reading the edit text outside edit mode is an error rather than an empty string.
				if ( !this.IsInEditMode )
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_15") );

 				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object ownerContext = this.ElementBeingEdited.OwnerContext;
				IValueList valueList = owner.GetValueList( ownerContext );

				if ( null == valueList )
					return string.Empty;

				// With nothing selected, the edit text is empty.
				if ( -1 != valueList.SelectedItemIndex )
					return valueList.GetText( valueList.SelectedItemIndex );

				return string.Empty;
			}
		}

		/// <summary>
		/// Called after the editor has entered edit mode.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// The owner's value is captured before the base method runs, so anything the base
			// triggers already sees it as the current value.
			this.currentValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner,
				this.ElementBeingEdited.OwnerContext );
			
			base.OnAfterEnterEditMode();
		}

		/// <summary>
		/// Called after the editor has exited edit mode.
		/// </summary>
		protected override void OnAfterExitEditMode()
		{
			// Outside edit mode the current value is always null, and GetEditorValue returns null
			// with it.
			this.currentValue = null;
			base.OnAfterExitEditMode();
		}

		/// <summary>
		/// Called before the editor exits edit mode.
		/// </summary>
		/// <param name="cancel">Set to true to cancel the operation</param>
		/// <param name="forceExit">If false, one can cancel the operation by setting cancel to true since the operation is not forced.</param>
		/// <param name="applyChanges">If true, the operation is apply the changes.</param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit , bool applyChanges )
		{
			// The base runs first so that a cancel it sets is honoured. The selection is cleared
			// only when the exit actually goes ahead.
			base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

			if ( false == cancel && null != this.ElementBeingEdited )
			{
				// Reset the value list's selected item to -1 so that the selection
				// made while in edit mode is cleared.
				//
				IValueList valueList = this.ElementBeingEdited.Owner.GetValueList(
					this.ElementBeingEdited.OwnerContext );

				if ( null != valueList )
				{
					// Turn off updating of current value in OnSelectedItemChanged.
					//
					try
					{
						suppressEventFiring = true;

						valueList.SelectedItemIndex = -1;
					}
					finally
					{
						suppressEventFiring = false;
					}
				}
			}
		}

		/// <summary>
		/// Overridden. Called when the owner forwards OnKeyDown messages. 
		/// This is only called if WantsOwnerKeyEvents property returns true.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <seealso cref="EmbeddableEditorBase.WantsOwnerKeyEvents"/>
		protected override void OnOwnerKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.ElementBeingEdited is OptionSetEmbeddableUIElement)
			{
				OptionSetEmbeddableUIElement element = (OptionSetEmbeddableUIElement) this.ElementBeingEdited;

				// Down and Right both move focus forward, and Up and Left both move it back, so
				// the layout direction of the buttons does not matter. Space toggles the focused
				// button.
				if (e.KeyCode == Keys.Down)
				{
					element.IncrementFocus();
				}
				else if (e.KeyCode == Keys.Up)
				{
					element.DecrementFocus();
				}
				else if (e.KeyCode == Keys.Right)
				{
					element.IncrementFocus();
				}
				else if (e.KeyCode == Keys.Left)
				{
					element.DecrementFocus();
				}
				else if (e.KeyCode == Keys.Space)
				{
					element.ToggleFocusedElement();
				}

			}

			// The base handler is called for every key, handled here or not.
			base.OnOwnerKeyDown ( sender, e );
		}

		/// <summary>
		/// Returns true the editor wants to handle OwnerKeyDown messages, false otherwise.
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.OnOwnerKeyDown"/>
		/// <seealso cref="EmbeddableEditorBase.OnOwnerKeyUp"/>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true if the editor supports the <see cref="EmbeddableEditorBase.Owner"/>'s ValueList and will use it if present, false otherwise.
		/// </summary>
		public override bool SupportsValueList
		{
			get
			{
				return true;
			}
		}

		#endregion //EmbeddableEditorBase overrides

		#region Implementation Properties

		/// <summary>
		/// The index of the currently focused item.
		/// </summary>
		public int FocusedIndex
		{
			get 
			{ 
				return focusedIndex;
			}
			set 
			{ 
				// The focused index is stored without any range check. A value of -1 or one past
				// the end is kept as is.
				this.SetFocusIndexNoDirty( value );

				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.DirtyChildElements ( true );
			}
		}
		internal void SetFocusIndexNoDirty( int index )
		{
			this.focusedIndex = index;

			// Accessibility clients hear of the focus move only in edit mode and only while the
			// control itself has keyboard focus.
			if (this.IsInEditMode)
			{
				Control c = this.ElementBeingEdited == null ? null : this.ElementBeingEdited.Control;
				if (c != null && c.Focused)
					this.ElementBeingEdited.Owner.AccessibilityNotifyClients(this.ElementBeingEdited.OwnerContext, AccessibleEvents.Focus);
			}
		}

		/// <summary>
		/// The amount of horizontal spacing between each radio button within the group.
		/// </summary>
		public int HorizontalItemSpacing
		{
			get { return this.horizontalItemSpacing; }
			set { this.horizontalItemSpacing = value; }
		}

		/// <summary>
		/// The amount of vertical spacing between each radio button within the group.
		/// </summary>
		public int VerticalItemSpacing
		{
			get { return this.verticalItemSpacing; }
			set { this.verticalItemSpacing = value; }
		}

		/// <summary>
		/// The amount of text indentation.
		/// </summary>
		public int TextIndentation
		{
			get { return this.textIndentation; }
			set { this.textIndentation = value; }
		}

		/// <summary>
		/// The origin of the button list, relative to it's owner.
		/// </summary>
		public Point ItemOrigin
		{
			get { return this.itemOrigin; }
			set { this.itemOrigin = value; }
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Indicates whether the <see cref="HorizontalItemSpacing"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="HorizontalItemSpacing"/> property should be persisted; otherwise, false.</returns>
		public bool ShouldSerializeHorizontalItemSpacing()
		{
			// Each property is persisted only when it differs from its default of 0, and Reset
			// restores that default.
			return this.horizontalItemSpacing != defaultHorizontalItemSpacing;
		}

		/// <summary>
		/// Resets the HorizontalItemSpacing property to its default value.
		/// </summary>
		public void ResetHorizontalItemSpacing()
		{
			this.horizontalItemSpacing = defaultHorizontalItemSpacing;
		}

		/// <summary>
		/// Indicates whether the <see cref="VerticalItemSpacing"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="VerticalItemSpacing"/> property should be persisted; otherwise, false.</returns>
		public bool ShouldSerializeVerticalItemSpacing()
		{
			return this.verticalItemSpacing != defaultVerticalItemSpacing;
		}

		/// <summary>
		/// Resets the VerticalItemSpacing property to its default value.
		/// </summary>
		public void ResetVerticalItemSpacing()
		{
			this.verticalItemSpacing = defaultVerticalItemSpacing;
		}

		/// <summary>
		/// Indicates whether the <see cref="ItemOrigin"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="ItemOrigin"/> property should be persisted; otherwise, false.</returns>
		public bool ShouldSerializeItemOrigin()
		{
			// ItemOrigin's default is the empty point (0,0), matching ResetItemOrigin.
			return !this.itemOrigin.IsEmpty;
		}

		/// <summary>
		/// Resets the ItemOrigin property to its default value.
		/// </summary>
		public void ResetItemOrigin()
		{
			this.itemOrigin.X = 0;
			this.itemOrigin.Y = 0;
		}

		/// <summary>
		/// Indicates whether the <see cref="TextIndentation"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the <see cref="TextIndentation"/> property should be persisted; otherwise, false.</returns>
		public bool ShouldSerializeTextIndentation()
		{
			return this.textIndentation != defaultTextIndentation;
		}

		/// <summary>
		/// Resets the TextIndentation property to its default value.
		/// </summary>
		public void ResetTextIndentation()
		{
			this.textIndentation = defaultTextIndentation;
		}

		#endregion // ShouldSerialize/Reset Methods

		#endregion // Implementation Properties

		#region Methods

		/// <summary>
		/// Returns a copy of this editor.
		/// </summary>
		/// <param name="defaultOwner">The default owner to use</param>
		/// <returns>A copy of this editor</returns>
		/// <remarks>
		/// <p class="body">When one is thinking of reusing editor per owner, this method should be used
		/// as it will properly handle cloning.</p></remarks>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			OptionSetEditor editor = new OptionSetEditor(defaultOwner);
			editor.InitializeFrom(this);

			return editor;
		}

		/// <summary>
		/// Copies properties from one instance to another.
		/// </summary>
		/// <param name="source">The source object whose properties need to be copied.</param>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom(source);

			OptionSetEditor typedSource = source as OptionSetEditor;
			
			if (typedSource == null)
				return;

			// Only the layout settings are copied. The focused index and current value belong to a
			// single edit session and start fresh in the clone.
			this.horizontalItemSpacing = typedSource.horizontalItemSpacing;
			this.itemOrigin = typedSource.itemOrigin;
			this.textIndentation = typedSource.textIndentation;
			this.verticalItemSpacing = typedSource.verticalItemSpacing;
		}

		#endregion // Methods

        #region AccessiblityInstance Methods

        /// <summary>
        /// Creates a new instance of the accessibility object for an element of this editor
        /// </summary>
        /// <param name="parent">Parent accessibility object.</param>
        /// <param name="owner">The editor owner.</param>
        /// <param name="ownerContext">The context in which the editor is used.</param>
        /// <returns>An accessibilty object.</returns>
        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new OptionSetEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }

        /// <summary>
        /// Returns the Editor's current value.
        /// </summary>
        protected override object GetEditorValue()
        {
            return this.currentValue;
        }

        /// <summary>
        /// Custom data conversions based on the whether we are pulling data from the editor or
        /// sending it to the editor.
        /// </summary>
        /// <param name="direction">Direction of conversion.</param>
        /// <param name="sourceVal">The value from the source.</param>
        /// <param name="destinationType">The target type.</param>
        /// <param name="isValidConversion">True if a valid value was returned.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="ownerContext">The context of the owner.</param>
        /// <returns>The converted value</returns>
        protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            if (direction == ConversionDirection.EditorToOwner)
            {
                // Editor-to-owner conversion always reports success and maps the value through
                // ValueToDataValue for the element being edited. The other direction uses the base
                // conversion.
                isValidConversion = true;
                return (this.ValueToDataValue(sourceVal, this.ElementBeingEdited));
            }

            return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
        }
        #endregion // AccessiblityInstance Methods

        #region OptionSetEditorAccessibleObject

        /// <summary>
        /// Custom accessibility object for the editor.
        /// </summary>
        protected class OptionSetEditorAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="OptionSetEditorAccessibleObject"/> class.
            /// </summary>
            /// <param name="parent">Parent accessibility object.</param>
            /// <param name="editor">The editor.</param>
            /// <param name="owner">The editor owner.</param>
            /// <param name="ownerContext">The context in which the editor is used.</param>
            public OptionSetEditorAccessibleObject(AccessibleObject parent, OptionSetEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }

            /// <summary>
            /// Returns the role of the editor accessibility object.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.Grouping; }
            }

            /// <summary>
            /// Get a specified child at a zero-based index.
            /// </summary>
            /// <param name="index">Index value of the child to retrieve.</param>
            /// <returns>An accessible object that represents the child object at the specified index.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // A new wrapper is created on every call, and the index is not range-checked here.
                return new OptionSetItemAccessibleObject(index, this).AccessibleObject;
            }

            /// <summary>
            /// Returns the number of children.
            /// </summary>
            /// <returns>The number of items in the value list.</returns>
            public override int GetChildCount()
            {
                // The child count follows the value list, and is 0 when there is no list.
                return this.GetValueListCount();
            }

            /// <summary>
            /// Returns a child element that is an option button with a specified index or if there
            /// is no element a base call will be performed.
            /// </summary>
            /// <param name="child">The child accessibility object.</param>
            /// <returns>A child with the associated option button.</returns>
            protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
            {
                // Each item maps to the option button element with the same index among the
                // element's descendants.
                if (child is OptionSetItemAccessibleObject)
                {
                    UIElement element = this.UIElement;
                    if (element != null)
                        return element.GetDescendant(typeof(OptionSetOptionButtonUIElement), ((OptionSetItemAccessibleObject)child).Index);
                }

                return base.GetChildUIElement(child);
            }

            /// <summary>
            /// Navigates to an accessibility object if one exists in the specified direction.
            /// </summary>
            /// <param name="child">Child on which to base the navigation.</param>
            /// <param name="direction">Direction in which to the perform navigation.</param>
            /// <returns>An accessible object that represents the sibling object in the given direction.</returns>
            protected internal override AccessibleObject PerformChildNavigation(AccessibleObjectWrapper child, AccessibleNavigation direction)
            {
                switch (direction)
                {
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                        if (child is OptionSetItemAccessibleObject)
                        {
                            // See if we have a valuelist
                            IValueList valueList = this.ValueList;

                            if (valueList == null)
                                return null;

                            try
                            {
                                // The element is cached for the whole search so that every Bounds
                                // lookup below measures against the same layout. The finally block
                                // always releases it.
                                this.CacheUIElement();

                                int index = ((OptionSetItemAccessibleObject)child).Index;
                                Rectangle bounds = child.Bounds;
                                bool canGoDown = direction == AccessibleNavigation.Down;
                                bool canGoUp = direction == AccessibleNavigation.Up;

                                if (canGoUp || canGoDown)
                                {
                                    // Up from the first item or Down from the last has nowhere to
                                    // go.
                                    if (canGoUp && index == 0 || canGoDown && index == valueList.ItemCount - 1)
                                        return null;

                                    // Up and Down consider only the adjacent index. The move
                                    // succeeds only if that item lies wholly above or below, so in
                                    // a side-by-side layout Up or Down may find nothing.
                                    AccessibleObject compareChild = canGoUp ? this.GetChild(index - 1) : this.GetChild(index + 1);

                                    if (compareChild == null)
                                        return null;

                                    Rectangle compareBounds = compareChild.Bounds;

                                    // the adjacent item must lie above or below the current one.
                                    if (canGoUp && compareBounds.Bottom <= bounds.Top)
                                        return compareChild;
                                    else if (canGoDown && compareBounds.Top >= bounds.Bottom)
                                        return compareChild;

                                    return null;
                                }

                                // search the items in the direction of travel for one that lies
                                // to the side of the current item and overlaps it vertically.
                                //
                                bool canLookForLeft = direction == AccessibleNavigation.Left;
                                // Only Left or Right reach this point, so anything not Left is
                                // Right.
                                bool canLookForRight = !canLookForLeft;
                                int step = canLookForLeft ? -1 : 1;
                                int first = index + step;
                                // last is an exclusive sentinel: -1 when walking left, ItemCount
                                // when walking right.
                                int last = canLookForLeft ? -1 : valueList.ItemCount;

                                for (int i = first; i != last; i += step)
                                {
                                    AccessibleObject accObject = this.GetChild(i);

                                    if (accObject == null)
                                        return null;

                                    Rectangle compareBounds = accObject.Bounds;

                                    // Items not clear of the current item's side are skipped. To
                                    // the left that means starting at or right of its left edge;
                                    // to the right, starting before its right edge.
                                    if (canLookForLeft && compareBounds.Left >= bounds.Left)
                                        continue;
                                    else if (canLookForRight && compareBounds.Left < bounds.Right)
                                        continue;

                                    // we only need to look to the the item overlaps the same horizontal range
                                    // as the column it's in
                                    compareBounds.X = bounds.X;
                                    // Copying X and Width makes the intersection test purely
                                    // vertical. For example, with current bounds (0,20,50,15), a
                                    // candidate at (60,22,50,15) moved to X 0 overlaps rows 22–35
                                    // and is returned.
                                    compareBounds.Width = bounds.Width;

                                    if (compareBounds.IntersectsWith(bounds))
                                        return accObject;
                                }

                                return null;
                            }
                            finally
                            {
                                this.ReleaseCachedUIElement();
                            }
                        }
                        break;
                }

                return base.PerformChildNavigation(child, direction);
            }

            /// <summary>
            /// Returns the child index given the child accessible object.
            /// </summary>
            /// <param name="child">An accessible object that represents the child.</param>
            /// <returns>The zero-based child index of the specified object; otherwise, -1.</returns>
            protected override int IndexOf(AccessibleObjectWrapper child)
            {
                Type type = this.GetType();

                if (child is OptionSetItemAccessibleObject)
                {
                    // A derived accessible object trusts the item's Index only when its child
                    // count still equals the value list's item count. Otherwise it defers to the
                    // base.
                    if (type == typeof(OptionSetEditorAccessibleObject) || this.GetChildCount() == this.GetValueListCount())
                        return ((OptionSetItemAccessibleObject)child).Index;
                }

                return base.IndexOf(child);
            }

            /// <summary>
            /// Returns the selected child accessibility object
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                // Focus is reported only when the parent can hold a focused item and an item index
                // is set.
                if (!this.CanContainFocusedItem())
                    return null;

                int index = this.FocusedItemIndex;

                if (index == -1)
                    return null;

                return this.GetChild(index);
            }

            /// <summary>
            /// Returns the currently selected child object.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                int index = this.CheckedItemIndex;

                if (index == -1)
                    return null;

                return this.GetChild(index);
            }

            /// <summary>
            /// Returns the index of the focused item.
            /// </summary>
            internal int FocusedItemIndex
            {
                get
                {
                    // Outside edit mode no item counts as focused.
                    if (!this.IsInEditMode)
                        return -1;

                    OptionSetEditor editor = this.Editor as OptionSetEditor;

                    if (editor == null)
                        return -1;

                    return editor.FocusedIndex;
                }
            }

            /// <summary>
            /// Returns the index of the selected item.
            /// </summary>
            internal int CheckedItemIndex
            {
                get 
                {
                    IValueList list = this.ValueList;

                    if (list == null)
                        return -1;

                    // When in edit we should get the current value.
                    //
                    object val = null;
                    OptionSetEditor os = this.Editor as OptionSetEditor;

                    // In edit mode the checked item follows the uncommitted current value.
                    // Otherwise it follows the owner's value converted for the editor.
                    if (this.IsInEditMode)
                    {
                        if (os == null)
                            return -1;

                        val = os.CurrentValue;
                    }
                    else
                        val = os.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);

                    // Don't select any item if the value is DBNull or null and there is no value list
                    // item for the null values.
                    //
                    if (null == val || val is System.DBNull)
                    {
                        ValueList vl = list as ValueList;
                        if (null != vl
                            && !vl.ValueListItems.HasNullDataValues)
                        {
                            return -1;
                        }
                    }

                    int matchIndex = -1;
                    list.GetText(val, ref matchIndex);
                    return matchIndex;
                }
            }

            /// <summary>
            /// Returns the number of items in the valuelist (if any)
            /// </summary>
            /// <returns></returns>
            private int GetValueListCount()
            {
                IValueList list = this.ValueList;

                if (list == null)
                    return 0;

                return list.ItemCount;
            }

            /// <summary>
            /// Used by OptionSetItemAccessibleObject to return the name of a particular item
            /// </summary>
            internal string GetChildItemName(int index)
            {
                // Returns null when there is no list or the index is past the end.
                IValueList list = this.ValueList;

                if (list == null)
                    return null;

                if (index >= list.ItemCount)
                    return null;

                return list.GetText(index);
            }

            /// <summary>
            /// Used by OptionSetItemAccessibleObject to set the selected index
            /// </summary>
            internal void SetSelectedIndex(int index)
            {
                IValueList list = this.ValueList;

                if (list == null)
                    return;

                if (index >= list.ItemCount)
                    return;
                
                // ensure we're actually editing
                if (!this.IsInEditMode)
                {
                    EmbeddableUIElementBase uiElement = this.UIElement;

                    if (uiElement == null || !this.Editor.EnterEditMode(uiElement))
                        return;
                }

                // This is checked again because EnterEditMode can return true and still leave the
                // editor outside edit mode.
                if (!this.IsInEditMode)
                    return;

                // Going through SetEditorValueInternal gives accessibility selection the same null
                // handling and equality check as a normal value change.
                this.Editor.SetEditorValueInternal(list.GetValue(index));
            }
        }
        #endregion //OptionSetEditorAccessibleObject

        #region OptionSetItemAccessibleObject

        /// <summary>
        /// Provides custom accessible information for the option button
        /// </summary>
        protected class OptionSetItemAccessibleObject : EmbeddableEditorAccessibleObject.EditorChildAccessibleObject
        {
            /// <summary>
            /// The item's position in the value list, fixed at construction.
            /// </summary>
            private int index = 0;

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal OptionSetItemAccessibleObject(int index, OptionSetEditor.OptionSetEditorAccessibleObject parent)
                : base(parent)
            {
                this.index = index;
            }

            /// <summary>
            /// Returns the index of the item
            /// </summary>
            public int Index
            {
                get { return this.index; }
            }

            /// <summary>
            /// Returns the role of the object (RadioButton)
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.RadioButton; }
            }

            /// <summary>
            /// Returns the state of the option button indicating whether it is currently checked, hot, etc
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates result = AccessibleStates.None;
                    // An item is focusable only when its parent is, and it is reported Focused
                    // only then.
                    bool focusable = (this.Parent.State & AccessibleStates.Focusable) == AccessibleStates.Focusable;

                    if (focusable)
                        result |= AccessibleStates.Focusable;

                    // An item with empty bounds, such as one with no laid-out button, is reported
                    // as invisible.
                    if (this.Bounds.IsEmpty)
                        result |= AccessibleStates.Invisible;

                    OptionSetEditorAccessibleObject parent = this.InternalParent as OptionSetEditorAccessibleObject;

                    // The checked state is recomputed from the value on every read, never cached.
                    if (this.index == parent.CheckedItemIndex)
                        result |= AccessibleStates.Checked;

                    if (focusable && this.index == parent.FocusedItemIndex)
                        result |= AccessibleStates.Focused;

                    return result;
                }
            }

            /// <summary>
            /// Returns the title of the accessible object
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    // An explicitly set name wins. Otherwise the item's display text from the
                    // value list is used.
                    if (name == null)
                    {
                        OptionSetEditorAccessibleObject parent = this.InternalParent as OptionSetEditorAccessibleObject;
                        name = parent.GetChildItemName(this.index);
                    }

                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Returns a string indicating what action the accessibility target will take
            /// </summary>
            public override string DefaultAction
            {
                get { return SR.GetString("AccessibleActionCheck"); }
            }

            /// <summary>
            /// Causes the target accessibility object to perform its default action.
            /// </summary>
            public override void DoDefaultAction()
            {
                OptionSetEditorAccessibleObject parent = this.InternalParent as OptionSetEditorAccessibleObject;
                parent.SetSelectedIndex(index);
            }

            /// <summary>
            /// Indicates whether this element can be selected.
            /// </summary>
            protected override bool CanPerformDefaultAction
            {
                get
                {
                    // A disabled owner context blocks the default action before the base is asked.
                    if (!this.InternalParent.Owner.IsEnabled(this.InternalParent.OwnerContext))
                        return false;

                    return base.CanPerformDefaultAction;
                }
            }
        }
        #endregion //OptionSetItemAccessibleObject
	}
}
