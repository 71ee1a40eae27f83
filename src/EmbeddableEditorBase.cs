#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Collections;




#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Implements base class for all embeddable editors.
	/// </summary>
	/// <remarks>
	/// <para class="body">The <b>EmbeddableEditorBase</b> class is used to create editors that can display, modify and validate data values on Windows controls. You can use editors 
    /// derived from the <b>EmbeddableEditorBase</b> class to consistently display and modify data values in many different kinds of controls, regardless of how those 
    /// controls are externally bound to data.</para>
	/// <para></para>
	/// <para class="body">It is possible to create multiple instances of editor of the same type. Each instance can operate independently of the others, allowing for editing 
    /// a value in <b>UltraGrid</b> cells, and different value in <b>UltraCalendarCombo</b> cells. However, each instance can only be used on one owner at a time. An owner usually 
    /// represents a displayed cell, and an activated cell is usually a cell that is being edited.</para>
	/// <para></para>
	/// <para class="body">Though each editor instance can be used by only one owner at a time, multiple owners can reference the same editor instance. However, simultaneous 
    /// multiple use is prevented, since an editor can be used by only one owner at a time.</para>
	/// </remarks>
	/// <seealso cref="EmbeddableUIElementBase"/>
	/// <seealso cref="EmbeddableEditorOwnerBase"/>
	/// <seealso cref="ApplyValueAppearance"/>
	/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement)"/>
	/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool)"/>
	/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool, bool)"/>
	/// <seealso cref="GetSize"/>
	/// <seealso cref="ExpectedType"/>
	/// <seealso cref="UltraEditor"/>
	/// <seealso cref="UltraCalendarCombo"/>
	/// <seealso cref="UltraCombo"/>
	/// <seealso cref="UltraCombo.EditorControl"/>
	/// <seealso cref="EmbeddableEditorOwnerBase.GetValueList(object)"/>
	/// <seealso cref="UltraDropDown"/>
	/// <seealso cref="ValueList"/>
	/// <seealso cref="ValueList.Items"/>
	/// <seealso cref="ValueListItem"/>
	/// <seealso cref="FormattedLinkLabel"/>
	/// <seealso cref="System.Windows.Forms.Clipboard"/>
	/// <seealso cref="ComparesByValue"/>
	/// <seealso cref="DropDownButton"/>
	/// <seealso cref="SpinButton"/>
	/// <seealso cref="EmbeddableTextEditor"/>
	/// <seealso cref="EmbeddableAutoEditEditor"/>
	/// <seealso cref="EmbeddableMultiLineTextEditor"/>
	/// <seealso cref="EmbeddableReadOnlyEditor"/>
	/// <seealso cref="EmbeddableButtonEditor"/>
	/// <seealso cref="EmbeddableDropDownEditor"/>
	/// <seealso cref="EmbeddableCalculatorEditor"/>
	/// <seealso cref="EmbeddableCheckEditor"/>
	/// <seealso cref="EmbeddableDateTimeEditor"/>
	/// <seealso cref="EmbeddableMaskedEditEditor"/>
	/// <seealso cref="EmbeddableNumericEditor"/>
	/// <seealso cref="EmbeddableOptionSetEditor"/>
	/// <seealso cref="EmbeddableSpinButtonEditor"/>
	public abstract class EmbeddableEditorBase : SubObjectBase
	{
		#region DataFilterCache Class

		internal class DataFilterCache
		{
			/// <summary>
			/// Each array is indexed by (int)ConversionDirection, so every conversion direction
			/// keeps its own handled flag, last source, last result and validity. The length of 4
			/// has to cover every direction value used as an index.
			/// </summary>
			public DefaultableBoolean[] CanHandle;
			public object[] LastSourceValue;
			public object [] LastConvertedValue;
			public bool []LastIsValid;

			public DataFilterCache()
			{
				CanHandle = new DefaultableBoolean[4];
				LastSourceValue = new object[4];
				LastConvertedValue = new object[4];
				LastIsValid = new bool[4];
			}
		}

		#endregion DataFilterCache Class

		#region EmbeddableEditorControlConverter Class

		/// <summary>
		/// Implements an editor control type converter, usable at design-time, to filter inapplicable controls.
		/// To be used as an attribute on a method or a property of type UltraEditor.
		/// All applicable controls must implement <see cref="IProvidesEmbeddableEditor"/> interface.
		/// </summary>
		public class EmbeddableEditorControlConverter : ReferenceConverter
		{
			/// <summary>
			/// Initializes a new <see cref="EmbeddableEditorControlConverter"/> object.
			/// </summary>
			/// <param name="type">Type of reference</param>
			public EmbeddableEditorControlConverter(Type type) : base(type) {}

			/// <summary>
			/// Drives which controls may be used as editor controls thus allowing <see cref="System.ComponentModel.ReferenceConverter"/>
			/// to populate the list with just valid options.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			protected override bool IsValueAllowed(System.ComponentModel.ITypeDescriptorContext context, object value)
			{
				// A null value is accepted first, so that having no editor control stays a valid
				// choice in the designer list.
				if (value == null)
					return true; // Null control is acceptable

				Control control = value as Control;
				// The control has to support the IProvidesEmbeddableEditor interface
				if (control == null)
					return false;

				// We can tell little about target property since the context is 
				// always null. Just return false at this time.
				if (context == null)
					return false;

				IProvidesEmbeddableEditor provider = control as IProvidesEmbeddableEditor;
				if (provider == null)
					return false;

				return true;
			}
		}

		#endregion EmbeddableEditorControlConverter Class

		#region EmbeddableEditorAccessibleObject Class

		/// <summary>
		/// Describes the accessible object of an embeddable editor.
		/// </summary>
		public class EmbeddableEditorAccessibleObject : AccessibleObjectWrapper
		{
			private EmbeddableEditorOwnerBase owner;
			private EmbeddableEditorBase editor;
			private object ownerContext;
			private AccessibleObject parent;

			private int cacheUIElementCount;
			private bool isElementCached;
			private EmbeddableUIElementBase cachedUIElement;

			private bool requestingState = false;

			/// <summary>
			/// Initializes a new <see cref="EmbeddableEditorAccessibleObject"/> object.
			/// </summary>
			/// <param name="parent">AccessibleObject of the parent item</param>
			/// <param name="editor">EmbeddableEditorBase of the editor</param>
			/// <param name="owner">EmbeddableEditorOwnerBase of the display element owner</param>
			/// <param name="ownerContext">Context of the display element</param>
			protected EmbeddableEditorAccessibleObject(AccessibleObject parent, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext)
			{
				this.parent = parent;
				this.editor = editor;
				this.owner = owner;
				this.ownerContext = ownerContext;
			}

			/// <summary>
			/// Returns the <see cref="EmbeddableEditorBase"/> for the editor being represented in the accessibility tree.
			/// </summary>
			public EmbeddableEditorBase Editor
			{
				get { return editor; }
			}

			/// <summary>
			/// Returns the <see cref="EmbeddableEditorOwnerBase"/> for the display element being represented in the tree.
			/// </summary>
			public EmbeddableEditorOwnerBase Owner
			{
				get { return owner; }
			}

			/// <summary>
			/// Returns the owner context ofr the display element being represented in the tree.
			/// </summary>
			public object OwnerContext
			{
				get { return ownerContext; }
			}

			/// <summary>
			/// True if the editor for this element is in edit mode.
			/// </summary>
			public bool IsInEditMode
			{
				get
				{
					if (!Editor.IsInEditMode)
						return false;

					// Our editor may not be the editor being edited
					EmbeddableUIElementBase editorElement = Editor.ElementBeingEdited;
					if (editorElement == null)
						return false;

					EmbeddableEditorOwnerBase editorOwner = editorElement.Owner;
					// Edit mode on the shared editor counts only when it is this owner's element
					// being edited. One editor instance can serve many owners.
					if (editorOwner == null || editorOwner != Owner)
						return false;

					// The display element must also be the right one
					if (Object.Equals(editorElement.OwnerContext, OwnerContext))
						return true;

					object externalEditor = Owner.GetExternalContext(editorElement.OwnerContext);
					object externalOwnerContext = Owner.GetExternalContext(OwnerContext);

					// The element owner is not the same, but its parent may be
					return Object.Equals(externalEditor, externalOwnerContext);
				}
			}

            /// <summary>
            /// Returns the EmbeddableUIElement that the accessibility object was created for.
            /// </summary>
			public EmbeddableUIElementBase UIElement
			{
				get
				{
					// While at least one CacheUIElement call is outstanding, the owner is asked
					// for the element only once, and every lookup in between returns that same
					// element. Otherwise each access asks the owner again.
					if (cacheUIElementCount > 0)
					{
						if (!isElementCached)
						{
							isElementCached = true;
							cachedUIElement = Owner.GetEditorElement(OwnerContext);
						}
						return cachedUIElement;
					}
					return Owner.GetEditorElement(OwnerContext);
				}
			}

			/// <summary>
			/// Returns the IValueList, if any, of the item being represented in the tree.
			/// </summary>
			virtual protected IValueList ValueList
			{
				get { return Owner.GetValueList(OwnerContext); }
			}

			/// <summary>
			/// See the base class.
			/// </summary>
			protected override Control GetMarshallingControl()
			{
				return owner.GetControl(ownerContext);
			}

			/// <summary>
			/// Returns the AccessibleObject of the parent of this item.
			/// </summary>
			public override AccessibleObject Parent
			{
				get { return parent; }
			}

			/// <summary>
			/// Returns the bounding rectangle of the UIElement being represented in the tree.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					EmbeddableUIElementBase element = this.UIElement;
					if (element != null && !element.Disposed)
					{
						Control control = element.Control;
						if (control != null && !control.Disposing && !control.IsDisposed)
							return control.RectangleToScreen(element.Rect);
					}
					return Rectangle.Empty;
				}
			}

			/// <summary>
			/// Returns the state of this item, which may be enabled, disabled, focused, or invisible.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates s = 0;

					bool enabled = Owner.IsEnabled(OwnerContext);

					// Unavailable and ReadOnly never appear together, because a disabled item is
					// not checked for read-only.
					if (!enabled)
						s |= AccessibleStates.Unavailable;
					else if (Owner.IsReadOnly(OwnerContext))
						s |= AccessibleStates.ReadOnly;

					if (enabled)
					{
						// Focusable is reported only when the element is already being edited or
						// the editor can edit the owner's data type. Read-only items can still be
						// focusable.
						if (IsInEditMode || Editor.CanEditType(Owner.GetDataType(OwnerContext)))
						{
							s |= AccessibleStates.Focusable;
							// Guards against unbounded recursion. GetFocused reads the children's
							// State, and the child State getters read this State again through
							// Parent. The nested call skips the Focused check.
							if (!requestingState)
							{
								requestingState = true;
								try
								{
									if (AccessibleObject == GetFocused())
										s |= AccessibleStates.Focused;
								}
								finally
								{
									requestingState = false;
								}
							}
						}
					}

					EmbeddableUIElementBase element = this.UIElement;

					// Hot tracking wins over Invisible. A missing, disposed, or zero-sized
					// element, or one with an empty clip rectangle, is reported as Invisible.
					if (element != null && element.IsHotTracking)
						s |= AccessibleStates.HotTracked;
					else if (element == null || element.Disposed || element.Rect.Size.IsEmpty || element.ClipRect.Size.IsEmpty)
						s |= AccessibleStates.Invisible;

					return s;
				}
			}

			/// <summary>
			/// Returns the string value of the data being edited and represented in the tree.
			/// </summary>
			public override string Value
			{
				get
				{
					// While editing, the live edit-box text is reported, which may not yet be a
					// valid value. Otherwise the owner's stored value is formatted the same way
					// the editor displays it.
					if (IsInEditMode)
						return Editor.CurrentEditText;

					object val = Owner.GetValue(OwnerContext);
					return Editor.DataValueToText(val, Owner, OwnerContext);
				}
				set
				{
					// Setting the value first puts this element into edit mode. If that fails, the
					// assignment is silently dropped.
					if (!EnterEditMode())
						return;

					Editor.Value = value;
				}
			}

			/// <summary>
			/// Returns the child count, which is always zero as the items of a value list are not represented in the tree (for now).
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				return 0;
			}

			/// <summary>
			/// Returns the accessible object of this object or its child at the specified coordinates.
			/// </summary>
			/// <param name="x">Horizontal coordinate.</param>
			/// <param name="y">Vertical coordinate.</param>
			/// <returns>The <see cref="AccessibleObject"/> at the coordinates or null if there is no hit test at that point.</returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				try
				{
					// Caching for the duration of the base hit test means that all the Bounds and
					// State lookups it makes resolve the owner's element just once.
					CacheUIElement();
					return base.HitTest(x, y);
				}
				finally
				{
					ReleaseCachedUIElement();
				}
			}

			/// <summary>
			/// Returns the accessible object that has the focus.
			/// </summary>
			/// <returns>The <see cref="AccessibleObject"/> that has the focus.</returns>
			public override AccessibleObject GetFocused()
			{
				// Focus can be reported only while this element is being edited and the owner's
				// control has input focus.
				if (!CanContainFocusedItem())
					return null;

				if (!IsInEditMode)
					return null;

				Control control = Owner.GetControl(OwnerContext);

				if (control == null || !control.Focused)
					return null;

				int count = GetChildCount();

				// With no children the object itself holds the focus. With children, the first
				// child whose state has Focused wins, and the object itself is the fallback.
				if (count == 0)
					return AccessibleObject;

				for (int i = 0; i < count; i++)
				{
					AccessibleObject child = GetChild(i);
					if ((child.State & AccessibleStates.Focused) != 0)
						return child;
				}
				return AccessibleObject;
			}

			/// <summary>
			/// Returns the next accessible object in the specified direction.
			/// </summary>
			/// <param name="direction">The specified <see cref="AccessibleNavigation"/> value.</param>
			/// <returns>The <see cref="AccessibleObject"/> of next accessible object in the specified direction.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation direction)
			{
				int childCount;
				// Only FirstChild and LastChild are answered here. Every other direction, and an
				// object without children, yields null.
				switch (direction)
				{
					case AccessibleNavigation.FirstChild:
						if (GetChildCount() == 0)
							return null;
						return GetChild(0);

					case AccessibleNavigation.LastChild:
						childCount = GetChildCount();
						if (childCount == 0)
							return null;
						return GetChild(childCount - 1);
				}
				return null;
			}

			/// <summary>
			/// Returns true if default action can be performed.
			/// </summary>
			protected override bool CanPerformDefaultAction
			{
				get
				{
					bool e = Owner.IsEnabled(OwnerContext);

					if (!e)
						return false;

					return base.CanPerformDefaultAction;
				}
			}

			/// <summary>
			/// Enter edit mode of the represented display element, if it's not already in the edit mode.
			/// </summary>
			/// <returns>True if successful.</returns>
			public bool EnterEditMode()
			{
				if (IsInEditMode)
					return true;

				// The data type is checked before the element is fetched, so a type the editor
				// cannot edit fails without touching the UI element.
				Type type = Owner.GetDataType(OwnerContext);

				if (!Editor.CanEditType(type))
					return false;

				if (!IsInEditMode)
				{
					EmbeddableUIElementBase element = this.UIElement;

					if (element == null)
						return false;

					if (!Editor.EnterEditMode(element))
						return false;
				}
					
				// The result is read back, not taken from EnterEditMode, so the answer reflects
				// this owner and context specifically.
				return IsInEditMode;
			}

            /// <summary>
            /// Returns the <see cref="UIElement"/> for the specified child.
            /// </summary>
            /// <param name="child">The <see cref="AccessibleObjectWrapper"/> child that is being represented in the tree.</param>
            /// <returns>The <see cref="UIElement"/> of the child of the item that is being represented in the accessibility tree.</returns>
			virtual protected internal UIElement GetChildUIElement(AccessibleObjectWrapper child)
			{
				// The base class resolves only the ink popup button to its UI element. Any other
				// child gets null unless a derived accessible object overrides this.
				if (child is InkPopupButtonAccessibleObject)
				{
					UIElement element = this.UIElement;
					if (element != null)
						return element.GetDescendant(typeof(InkEditorPopupButtonUIElement)) as InkEditorPopupButtonUIElement;
				}

				return null;
			}

            /// <summary>
            /// Returns true if the dropdown button is dropped down.
            /// </summary>
            /// <param name="dropdownButton">The DropDownButtonAccessibleObject to check.</param>
            /// <returns>True if the specified dropdown button is dropped down.</returns>
            private bool IsDroppedDown(DropDownButtonAccessibleObject dropdownButton)
			{
				return this.IsInEditMode && this.Editor.IsDroppedDown;
			}

			/// <summary>
			/// Caches the display element being represented during a nested call to this method.
			/// </summary>
            /// <remarks>
            /// <p class="body">This method is paired with a call to <see cref="ReleaseCachedUIElement"/> and is used to cache the UIElement during a nested call 
            /// to a method.</p>
            /// </remarks>
			protected void CacheUIElement()
			{
				// Calls nest as a counter. Each call must be paired with ReleaseCachedUIElement,
				// as HitTest does in a finally, or the element stays cached indefinitely.
				cacheUIElementCount++;
			}

			/// <summary>
			/// Releases the underlying UIElement in a nested call to this method.
			/// </summary>
			protected void ReleaseCachedUIElement()
			{
				// An unmatched release is ignored instead of making the count negative.
				if (cacheUIElementCount == 0)
					return;

				cacheUIElementCount--;

				// The cached element is dropped only when the outermost caller releases. Example:
				// two nested CacheUIElement calls keep the element cached after the first release
				// and clear it after the second.
				if (cacheUIElementCount == 0)
				{
					isElementCached = false;
					cachedUIElement = null;
				}
			}

			/// <summary>
			/// Returns the accessible object for the specified child.
			/// </summary>
            /// <param name="child">The child accessible object.</param>
            /// <param name="direction">An <see cref="AccessibleNavigation"/> value specifying the direction from the object in the child parameter.</param>
			/// <returns>The accessible object for the specified child.</returns>
			virtual protected internal AccessibleObject PerformChildNavigation(AccessibleObjectWrapper child, AccessibleNavigation direction)
			{
				switch (direction)
				{
					case AccessibleNavigation.FirstChild:

						{
							int childCount = child.GetChildCount();
							if (childCount <= 0)
								return null;

							return child.GetChild(0);
						}
                     
					case AccessibleNavigation.LastChild:

						{
							int childCountNeg = child.GetChildCount();
							if (childCountNeg <= 0)
								return null;

							return child.GetChild(childCountNeg - 1);
						}

					case AccessibleNavigation.Left:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Next:

						bool isLeftOrPrevious = direction == AccessibleNavigation.Left || direction == AccessibleNavigation.Previous;
						int indexOf = IndexOf(child);

						// Navigation stops at the ends and does not wrap. A child that is not
						// found, Left or Previous from the first child, and Right or Next from the
						// last child all return null.
						if (indexOf < 0 || (isLeftOrPrevious && indexOf == 0) || (!isLeftOrPrevious && indexOf == GetChildCount() - 1))
							return null;

						
						if (isLeftOrPrevious)
							return GetChild(indexOf - 1);

						// return the next one
						return GetChild(indexOf + 1);
				}

				return null;
			}

			/// <summary>
			/// Returns the index of the specified child or -1 if the object is not a child.
			/// </summary>
            /// <param name="child">Child accessibility object.</param>
			protected virtual int IndexOf(AccessibleObjectWrapper child)
			{
				int childCount = this.GetChildCount();

				for (int i = 0; i < childCount; i++)
				{
					// Children are matched on their wrapped AccessibleObject, not on the wrapper,
					// because GetChild returns the AccessibleObject.
					if (Object.Equals( this.GetChild(i), child.AccessibleObject))
						return i;
				}

				return -1;
			}

			/// <summary>
			/// Returns true if the associated editor's edit mode is active and the editor can contain the focused item.
			/// </summary>
			protected bool CanContainFocusedItem()
			{
				if (!IsInEditMode)
					return false;

				Control control = Owner.GetControl(OwnerContext);

				if (control == null || !control.Focused)
					return false;

				return true;
			}

			#region EditorChildAccessibleObject Class

			public abstract class EditorChildAccessibleObject : AccessibleObjectWrapper
			{
				private EmbeddableEditorAccessibleObject parent;

				public EditorChildAccessibleObject(EmbeddableEditorAccessibleObject parent)
				{
					this.parent = parent;
				}

				protected UIElement UIElement
				{
					get { return parent.GetChildUIElement(this); }
				}

				internal EmbeddableEditorAccessibleObject InternalParent
				{
					get { return parent; }
				}

				protected override Control GetMarshallingControl()
				{
					return parent.MarshallingControl;
				}

				public override AccessibleObject Parent
				{
					get { return parent.AccessibleObject; }
				}

				public override Rectangle Bounds
				{
					get
					{
						UIElement element = this.UIElement;
						if (element != null)
						{
							Control control = element.Control;
							if (control != null && !control.IsDisposed && !control.Disposing)
								return control.RectangleToScreen(element.Rect);
						}

						return Rectangle.Empty;
					}
				}

				public override int GetChildCount()
				{
					return 0;
				}

				/// <summary>
				/// Returns the next accessible object in the specified direction.
				/// </summary>
                /// <param name="direction">An <see cref="AccessibleNavigation"/> value specifying the direction from the object in the child parameter.</param>
                /// <returns>The accessible object for the specified child.</returns>
				public override AccessibleObject Navigate(AccessibleNavigation direction)
				{
					// delegate to the parent so for now all our component pieces have the same 
					// behavior
					return parent.PerformChildNavigation(this, direction);
				}
			}
			#endregion // EditorChildAccessibleObject

			#region DropDownButtonAccessibleObject Class

			protected class DropDownButtonAccessibleObject : EditorChildAccessibleObject
			{
				public DropDownButtonAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				public override AccessibleRole Role
				{
					get { return AccessibleRole.ButtonDropDown; }
				}

				public override AccessibleStates State
				{
					get
					{
						AccessibleStates returnState = 0;

						UIElement element = this.UIElement;

						if (element == null || element.Rect.IsEmpty)
							returnState |= AccessibleStates.Invisible;
						else if (element is ButtonUIElementBase)
						{
							ButtonUIElementBase button = element as ButtonUIElementBase;

							if (button.IsMouseDownAndOver)
								returnState |= AccessibleStates.Pressed;
							else if (button.IsMouseOver)
								returnState |= AccessibleStates.HotTracked;
						}

						// Read-only and unavailable states are taken from the parent editor item
						// only when the button element is enabled or missing. A disabled button is
						// just Unavailable.
						if (element != null && !element.Enabled)
							returnState |= AccessibleStates.Unavailable;
						else
						{
							AccessibleStates parentState = this.Parent.State;

							if ((parentState & AccessibleStates.ReadOnly) != 0)
								returnState |= AccessibleStates.ReadOnly;

							if ((parentState & AccessibleStates.Unavailable) != 0)
								returnState |= AccessibleStates.Unavailable;
						}

						return returnState;
					}
				}

				public override string Name
				{
					get
					{
						// An explicitly assigned Name wins. Otherwise the name describes the
						// action the button would perform next: drop down or close up.
						string baseName = base.Name;
						
						if (baseName == null)
						{
							if (!IsDroppedDown)
								baseName = SR.GetString("AccessibleActionDropDown");
							else
								baseName = SR.GetString("AccessibleActionCloseUp");
						}

						return baseName;
					}
					set
					{
						base.Name = value;
					}
				}

				public override string DefaultAction
				{
					get
                    {
						if (!IsDroppedDown)
							return SR.GetString("AccessibleActionDropDown");
						else
							return SR.GetString("AccessibleActionCloseUp");
					}
				}

				public override void DoDefaultAction()
				{
					EmbeddableEditorAccessibleObject parent = this.InternalParent;

					// The default action always enters edit mode first, because DropDown and
					// CloseUp work only on the element being edited.
					if (!parent.EnterEditMode())
						return;

					if (!this.IsDroppedDown)
						parent.Editor.DropDown();
					else
						parent.Editor.CloseUp();
				}

				protected override bool CanPerformDefaultAction
				{
					get
					{
						if (!this.InternalParent.Owner.IsEnabled(this.InternalParent.OwnerContext))
							return false;

						AccessibleStates myState = this.State;

						// can only perform default action if we're visible & not unavailable
						if ((myState & (AccessibleStates.Invisible | AccessibleStates.Unavailable)) != 0)
							return false;

						return true;
					}
				}

				virtual protected bool IsDroppedDown
				{
					get { return this.InternalParent.IsDroppedDown(this); }
				}
			}
			#endregion // DropDownButtonAccessibleObject

			#region InkPopupButtonAccessibleObject Class

			protected class InkPopupButtonAccessibleObject : DropDownButtonAccessibleObject
			{
				public InkPopupButtonAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				protected override bool IsDroppedDown
				{
					get 
					{ 
						EmbeddableEditorAccessibleObject parent = this.InternalParent;

						if (parent.IsInEditMode)
						{
							IInkProvider provider = this.InkProvider;

							// The pen input panel counts as dropped down only while this element
							// is being edited and the panel belongs to this same editor instance.
							// A panel open for another editor reads as closed.
							if (provider != null && provider.IsUltraPenInputPanelPoppedUp && provider.CurrentEditor == parent.Editor)
								return true;
						}

						return false;
					}
				}

				private IInkProvider InkProvider
				{
					get
					{
						EmbeddableEditorAccessibleObject parent = this.InternalParent;

						Control control = parent.Owner.GetControl(parent.OwnerContext);

						// The ink provider comes only from controls exposing IUltraControlElement
						// with a main element. Anything else gives null, which disables the ink
						// action.
						if (control != null && control is IUltraControlElement)
						{
							ControlUIElementBase controlElement = ((IUltraControlElement)control).MainUIElement;
		
							if (controlElement != null)
								return controlElement.GetInkProvider();
						}

						return null;
					}
				}

				public override string Name
				{
					get
					{
						string baseName = base.Name;
						
						if (baseName == null)
						{
							if (!IsDroppedDown)
								baseName = SR.GetString("AccessibleActionInkDropDown");
							else
								baseName = SR.GetString("AccessibleActionInkCloseUp");
						}

						return baseName;
					}
					set
					{
						base.Name = value;
					}
				}

				public override string DefaultAction
				{
					get
                    {
						if (!IsDroppedDown)
							return SR.GetString("AccessibleActionInkDropDown");
						else
							return SR.GetString("AccessibleActionInkCloseUp");
					}
				}

				public override void DoDefaultAction()
				{
					EmbeddableEditorAccessibleObject parent = this.InternalParent;

					if (!parent.EnterEditMode())
						return;

					IInkProvider provider = this.InkProvider;

					if (provider == null)
						return;

					// The action toggles. An open panel is closed, and otherwise the panel is
					// opened at the ink popup button. Nothing happens if that button element
					// cannot be found.
					if (this.IsDroppedDown)
						provider.CloseUltraPenInputPanel(true);
					else
					{
						InkEditorPopupButtonUIElement element = parent.GetChildUIElement(this) as InkEditorPopupButtonUIElement;

						if (element != null)
							 provider.PopupUltraPenInputPanel(element);
					}
				}
			}
			#endregion // InkPopupButtonAccessibleObject

			#region SpinButtonAccessibleObject Class

			protected class SpinButtonAccessibleObject : EditorChildAccessibleObject
			{
				private SpinButtonItemAccessibleObject buttonMore = null;
				private SpinButtonItemAccessibleObject buttonLess = null;

				public SpinButtonAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				/// <summary>
				/// Index 0 is always the increment button and index 1 the decrement button. Any
				/// other index gives null, matching the fixed child count of 2.
				/// </summary>
				public override AccessibleObject GetChild(int index)
				{
					if (index == 0)
						return this.MoreButton;

					if (index == 1)
						return this.LessButton;

					return null;
				}

				public override int GetChildCount()
				{
					return 2;
				}

				public override AccessibleRole Role
				{
					get { return AccessibleRole.SpinButton; }
				}

				public override AccessibleStates State
				{
					get
					{
						AccessibleStates returnState = 0;

						UIElement element = this.UIElement;

						if (element == null || element.Rect.IsEmpty)
							returnState |= AccessibleStates.Invisible;

						if (element != null && !element.Enabled)
							returnState |= AccessibleStates.Unavailable;
						else
						{
							AccessibleStates parentState = this.Parent.State;

							if ((parentState & AccessibleStates.ReadOnly) != 0)
								returnState |= AccessibleStates.ReadOnly;

							if ((parentState & AccessibleStates.Unavailable) != 0)
								returnState |= AccessibleStates.Unavailable;
						}

						return returnState;
					}
				}

				private AccessibleObject MoreButton
				{
					get
					{
						// The item wrappers are created on first use and then reused. The same
						// AccessibleObject is returned each time, so comparisons on identity and
						// IndexOf keep working.
						if (this.buttonMore == null)
							this.buttonMore = new SpinButtonItemAccessibleObject(this, true);

						return this.buttonMore.AccessibleObject;
					}
				}

				private AccessibleObject LessButton
				{
					get
					{
						if (this.buttonLess == null)
							this.buttonLess = new SpinButtonItemAccessibleObject(this, false);

						return this.buttonLess.AccessibleObject;
					}
				}

                /// <summary>
                /// Invokes an increment/decrement on the spin button.
                /// </summary>
                /// <param name="increment">If boolean value increment is true, then performs an increment. Otherwise, performs a decrement.</param>
				virtual protected internal void DoDefaultAction(bool increment)
				{
					
				}

                /// <summary>
                /// Returns true if a chil spin element can be spun.
                /// </summary>
                /// <param name="increment">A flag indicating whether the "Increment" button can spin.</param>
                /// <returns>True if the spin element can spin in the specified direction.</returns>
				virtual protected internal bool CanSpin(bool increment)
				{
					// Defaults to allowing both directions. Derived spin buttons override this to
					// mark a direction unavailable.
					return true;
				}

                /// <summary>
                /// Returns a child UIElement in either the increment or decrement direction.
                /// </summary>
                /// <param name="increment">A flag indicating whether the "Increment" button is to be returned.</param>
				virtual protected internal UIElement GetSpinElement(bool increment)
				{
					return null;
				}

				#region SpinButtonItemAccessibleObject Class

				internal class SpinButtonItemAccessibleObject : AccessibleObjectWrapper
				{
					private bool isMoreButton;
					private SpinButtonAccessibleObject parent;

					internal SpinButtonItemAccessibleObject(SpinButtonAccessibleObject parent, bool isMoreButton)
					{
						this.parent = parent;
						this.isMoreButton = isMoreButton;
					}

					protected override Control GetMarshallingControl()
					{
						return parent.MarshallingControl;
					}

					public override AccessibleRole Role
					{
						get { return AccessibleRole.PushButton; }
					}

					public override AccessibleObject Parent
					{
						get { return parent.AccessibleObject; }
					}

					public override string Name
					{
						get
						{
							string baseName = base.Name;
						
							if (baseName == null)
							{
								if (this.isMoreButton)
									baseName = SR.GetString("AccessibleActionSpinIncrement");
								else
									baseName = SR.GetString("AccessibleActionSpinDecrement");
							}

							return baseName;
						}
						set
						{
							base.Name = value;
						}
					}

					public override Rectangle Bounds
					{
						get
						{
							UIElement element = this.parent.GetSpinElement(this.isMoreButton);

							if (element != null)
							{
								Control control = element.Control;
								if (control != null && !control.IsDisposed && !control.Disposing)
									return control.RectangleToScreen(element.Rect);
							}

							return Rectangle.Empty;
						}
					}

					public override AccessibleStates State
					{
						get
						{
							AccessibleStates returnState = 0;

							UIElement element = this.parent.GetSpinElement(this.isMoreButton);

							if (element == null || element.Rect.IsEmpty)
								returnState |= AccessibleStates.Invisible;

							// Besides a disabled element, a direction that cannot spin, for
							// example an increment already at its limit in a derived class, marks
							// that one button Unavailable.
							if (element != null && !element.Enabled)
								returnState |= AccessibleStates.Unavailable;
							else if (!this.parent.CanSpin(this.isMoreButton))
								returnState |= AccessibleStates.Unavailable;
							else
							{
								AccessibleStates parentState = this.parent.State;

								if ((parentState & AccessibleStates.ReadOnly) != 0)
									returnState |= AccessibleStates.ReadOnly;

								if ((parentState & AccessibleStates.Unavailable) != 0)
									returnState |= AccessibleStates.Unavailable;
							}

							return returnState;
						}
					}

					public override string DefaultAction
					{
						get
                        {
							string baseAction;
							
							if (this.isMoreButton)
								baseAction = SR.GetString("AccessibleActionSpinIncrement");
							else
								baseAction = SR.GetString("AccessibleActionSpinDecrement");

							return baseAction;
						}
					}

					public override void DoDefaultAction()
					{
						this.parent.DoDefaultAction(this.isMoreButton);
					}

					/// <summary>
					/// Returns the next accessible object in the specified direction.
					/// </summary>
                    /// <param name="direction">The direction in which to navigate.</param>
                    /// <returns>The <see cref="AccessibleObject"/> of next accessible object in the specified direction.</returns>
					public override AccessibleObject Navigate(AccessibleNavigation direction)
					{
						switch (direction)
						{
							case AccessibleNavigation.Up:
							case AccessibleNavigation.Previous:
								// The two buttons form a two-item chain. Up or Previous goes from
								// the decrement button to the increment button, and Down or Next
								// goes the other way. Past either end the result is null.
								if (this.isMoreButton)
									return null;

								return this.parent.GetChild(0);

							case AccessibleNavigation.Down:
							case AccessibleNavigation.Next:
								if (this.isMoreButton)
									return this.parent.GetChild(1);

								return null;

						}

						return null;
					}

					protected override bool CanPerformDefaultAction
					{
						get
						{
							if (!this.parent.CanSpin(this.isMoreButton))
								return false;

							return base.CanPerformDefaultAction;
						}
					}
				}
				#endregion // SpinButtonItemAccessibleObject
			}

			#endregion // SpinButtonAccessibleObject

			#region ValueListAccessibleObject Class

			protected class ValueListAccessibleObject : EditorChildAccessibleObject
			{
				private ArrayList listItems;

				public ValueListAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				public override Rectangle Bounds
				{
					get
					{
						// Just return an empty rect
						return Rectangle.Empty;
					}
				}

				public override int GetChildCount()
				{
					EmbeddableEditorAccessibleObject parent = this.InternalParent;
					
					IValueList valueList = parent.ValueList;

					if (valueList == null)
						return 0;

					return valueList.ItemCount;
				}

				public override AccessibleRole Role
				{
					get { return AccessibleRole.List; }
				}

				public override AccessibleObject GetFocused()
				{
					// These items are scrollable by default so they cannot contain the focus.
					//
					return null;
				}

				public override AccessibleObject GetSelected()
				{
					EmbeddableEditorAccessibleObject parent = this.InternalParent;

					if (parent != null && parent.IsInEditMode)
					{
						IValueList valueList = parent.ValueList;
						// Selection is reported only while editing. A list that has no selected
						// item reports -1 and therefore gives null.
						int selIndex = valueList != null ? valueList.SelectedItemIndex : -1;

						if (valueList != null && selIndex >= 0)
							return this.GetChild(selIndex);
					}

					return null;
				}

				public override AccessibleObject GetChild(int index)
				{
					if (index < 0)
						return null;

					EmbeddableEditorAccessibleObject parent = this.InternalParent;

					if (parent == null)
						return null;
					
					IValueList valueList = parent.ValueList;

					if (valueList == null)
						return null;
					
					int itemCount = valueList.ItemCount;

					if (index >= itemCount)
						return null;

					// Item wrappers are kept by index and reused, so the same AccessibleObject
					// comes back each time. The Selected check in
					// ValueListItemAccessibleObject.State depends on that identity.
					if (this.listItems == null)
						this.listItems = new ArrayList(30);
					else if (this.listItems.Count > itemCount)
						this.listItems.RemoveRange(itemCount, this.listItems.Count - itemCount);

					// The list is padded with nulls up to the requested index, so wrappers are
					// created only for indexes actually asked for. Example: with 0 cached, asking
					// for index 2 adds 3 empty slots and then fills slot 2.
					for (int i = this.listItems.Count; i <= index; i++)
						this.listItems.Add(null);

					if (this.listItems[index] == null)
						this.listItems[index] = new ValueListItemAccessibleObject(this, index);

					return ((ValueListItemAccessibleObject)this.listItems[index]).AccessibleObject;
				}

				public override string Name
				{
					get
					{
						string baseName = base.Name;

						if (baseName == null)
							baseName = SR.GetString("AccessibleNameValueList");

						return baseName;
					}
					set
					{
						base.Name = value;
					}
				}

				internal string GetChildItemName(int index)
				{
					EmbeddableEditorAccessibleObject myParent = this.InternalParent;

					if (myParent == null)
						return null;

					IValueList valueList = myParent.ValueList;

					if (valueList == null)
						return null;

					if (index >= valueList.ItemCount)
						return null;

					return valueList.GetText(index);
				}

				internal void DoDefaultAction(int index)
				{
					EmbeddableEditorAccessibleObject myParent = this.InternalParent;

					// Selecting an item first puts the element into edit mode. An index past the
					// end is ignored.
					if (myParent == null || !myParent.EnterEditMode())
						return;

					IValueList valueList = myParent.ValueList;

					if (valueList == null)
						return;

					int itemCount = valueList.ItemCount;

					if (index >= itemCount)
						return;

					valueList.SelectedItemIndex = index;
				}

				#region ValueListItemAccessibleObject Class

				internal class ValueListItemAccessibleObject : AccessibleObjectWrapper
				{
					private ValueListAccessibleObject parent;
					private int index;

					internal ValueListItemAccessibleObject(ValueListAccessibleObject parent, int index)
					{
						this.parent = parent;
						this.index = index;
					}

					internal int Index
					{
						get { return index; }
					}

					protected override Control GetMarshallingControl()
					{
						return parent.MarshallingControl;
					}

					public override AccessibleObject Parent
					{
						get { return parent.AccessibleObject; }
					}

					public override Rectangle Bounds
					{
						get
						{
							return Rectangle.Empty;
						}
					}

					public override int GetChildCount()
					{
						return 0;
					}

					public override AccessibleRole Role
					{
						get { return AccessibleRole.ListItem; }
					}

					public override AccessibleStates State
					{
						get
						{
							// Items have no bounds of their own, so they are always reported as
							// Invisible, while still being selectable and focusable.
							AccessibleStates s = AccessibleStates.Invisible;

							s |= AccessibleStates.Selectable;
							s |= AccessibleStates.Focusable;

							// This compares object references, which works only because GetChild
							// hands back the same cached wrapper for an index.
							if (this.parent.GetSelected() == this.AccessibleObject)
								s |= AccessibleStates.Selected;

							return s;
						}
					}

					public override string Name
					{
						get
						{
							string baseName = base.Name;

							if (baseName == null)
								baseName = this.parent.GetChildItemName(this.index);

							return baseName;
						}
						set
						{
							base.Name = value;
						}
					}

					public override AccessibleObject Navigate(AccessibleNavigation direction)
					{
						switch (direction)
						{
							case AccessibleNavigation.Up:
							case AccessibleNavigation.Down:
							case AccessibleNavigation.Left:
							case AccessibleNavigation.Right:
							case AccessibleNavigation.FirstChild:
							case AccessibleNavigation.LastChild:
								return null;

							case AccessibleNavigation.Previous:
								if (this.Index == 0)
									return null;

								return this.Parent.GetChild(this.Index - 1);

							case AccessibleNavigation.Next:
								// Previous and Next stop at the first and last item instead of
								// wrapping. Spatial and child directions always return null.
								if (this.Index == this.parent.GetChildCount() - 1)
									return null;

								return this.Parent.GetChild(this.Index + 1);
						}

						return base.Navigate (direction);
					}

					public override string DefaultAction
					{
						get
                        {
							return SR.GetString("AccessibleActionSelectValueListItem");
						}
					}

					public override void DoDefaultAction()
					{
						this.parent.DoDefaultAction(this.index);
					}

					protected override bool CanPerformDefaultAction
					{
						get
						{
							// The item's default action is refused whenever its editor item cannot
							// perform its own, for example when the owner is disabled.
							if (!this.parent.InternalParent.CanPerformDefaultAction)
								return false;

							return base.CanPerformDefaultAction;
						}
					}
				}
				#endregion // ValueListItemAccessibleObject
			}
			#endregion // ValueListAccessibleObject
		}
		#endregion // EmbeddableEditorAccessibleObject


		#region Private Members

		// current UI element being edited
		private EmbeddableUIElementBase editModeElement = null;

		// embeddable element that our event handlers are hooked to
		private EmbeddableUIElementBase ownerKeyEventsHookedElement = null;

		// flag that gets set to true when the edit value has been changed
		private bool editValueChanged = false;

		// flag that gets set to true when in edit mode
		private bool inEditMode = false;

		// flag set to true when the dropdown window is showing
		private bool droppedDown = false;

		#endregion Private Members

		#region Events

		/// <summary>
		/// The ValueChanged event occurs every time the UI value of the editor is changed by the user.
		/// </summary>
		/// <seealso cref="ValueChanged"/><seealso cref="Value"/>
		public event EventHandler ValueChanged
		{
			add
			{
				if ( null == valueChangedDelegate )
					valueChangedDelegate = value;
				else
					valueChangedDelegate += value;
			}

			remove
			{
				if ( null != valueChangedDelegate )
					valueChangedDelegate -= value;
			}
		}

		// Delegate that calls the methods 
		//
		private EventHandler valueChangedDelegate = null;

		/// <summary>
        /// Occurs before the dropdown region is shown. If cancelled, the dropdown portion will not be shown.
		/// </summary>
		/// <seealso cref="AfterCloseUp"/><seealso cref="IsDroppedDown"/>
		public event System.ComponentModel.CancelEventHandler BeforeDropDown
		{
			add
			{
				if ( null == beforeDropDownDelegate )
					beforeDropDownDelegate = value;
				else
					beforeDropDownDelegate += value;
			}

			remove
			{
				if ( null != beforeDropDownDelegate )
					beforeDropDownDelegate -= value;
			}
		}

		
		// Delegate that calls the methods 
		//
		private System.ComponentModel.CancelEventHandler beforeDropDownDelegate = null;


		/// <summary>
        /// Occurs after the dropdown region is shown.
        /// </summary>
		/// <seealso cref="BeforeDropDown"/><seealso cref="IsDroppedDown"/>
		public event EventHandler AfterDropDown
		{
			add
			{
				if ( null == afterDropDownDelegate )
					afterDropDownDelegate = value;
				else
					afterDropDownDelegate += value;
			}

			remove
			{
				if ( null != afterDropDownDelegate )
					afterDropDownDelegate -= value;
			}
		}

		
		// Delegate that calls the methods 
		//
		private EventHandler afterDropDownDelegate = null;


		/// <summary>
        /// Occurs after the dropdown region is hidden.
        /// </summary>
		/// <seealso cref="BeforeDropDown"/><seealso cref="CloseUp"/>
		public event EventHandler AfterCloseUp
		{
			add
			{
				if ( null == afterCloseUpDelegate )
					afterCloseUpDelegate = value;
				else
					afterCloseUpDelegate += value;
			}

			remove
			{
				if ( null != afterCloseUpDelegate )
					afterCloseUpDelegate -= value;
			}
		}

		// Delegate that calls the methods 
		//
		private EventHandler afterCloseUpDelegate = null;


		/// <summary>
        /// Occurs before the editor enters edit mode and the element is ready to be created and positioned for edit mode.
        /// </summary>
		/// <seealso cref="BeforeExitEditMode"/><seealso cref="AfterEnterEditMode"/>
		public event System.ComponentModel.CancelEventHandler BeforeEnterEditMode
		{
			add
			{
				if ( null == beforeEnterEditModeDelegate )
					beforeEnterEditModeDelegate = value;
				else
					beforeEnterEditModeDelegate += value;
			}

			remove
			{
				if ( null != beforeEnterEditModeDelegate )
					beforeEnterEditModeDelegate -= value;
			}
		}
		
		// Delegate that calls the methods 
		//
		private System.ComponentModel.CancelEventHandler beforeEnterEditModeDelegate = null;


		/// <summary>
		/// Occurs after the editor enters edit mode.
		/// </summary>
		/// <seealso cref="BeforeEnterEditMode"/><seealso cref="AfterExitEditMode"/>
		public event EventHandler AfterEnterEditMode
		{
			add
			{
				if ( null == afterEnterEditModeDelegate )
					afterEnterEditModeDelegate = value;
				else
					afterEnterEditModeDelegate += value;
			}

			remove
			{
				if ( null != afterEnterEditModeDelegate )
					afterEnterEditModeDelegate -= value;
			}
		}
		
		// Delegate that calls the methods 
		//
		private EventHandler afterEnterEditModeDelegate = null;


		#region BeforeExitEditMode


        /// <summary>
        /// Occurs before the editor exits edit mode. The element may be readied for non-editing display, if required, when this occurs.
        /// </summary>
        /// <seealso cref="Value"/><seealso cref="BeforeEnterEditMode"/><seealso cref="AfterExitEditMode"/>
        public event BeforeExitEditModeEventHandler BeforeExitEditMode
		{
			add
			{
				if ( null == beforeExitEditModeDelegate )
					beforeExitEditModeDelegate = value;
				else
					beforeExitEditModeDelegate += value;
			}

			remove
			{
				if ( null != beforeExitEditModeDelegate )
					beforeExitEditModeDelegate -= value;
			}
		}
		
		// Delegate that calls the methods 
		//
		private BeforeExitEditModeEventHandler beforeExitEditModeDelegate = null;
		#endregion BeforeExitEditMode

		/// <summary>
        /// Occurs after the editor exits edit mode.
		/// </summary>
		/// <seealso cref="AfterEnterEditMode"/><seealso cref="BeforeExitEditMode"/>
		public event EventHandler AfterExitEditMode
		{
			add
			{
				if ( null == afterExitEditModeDelegate )
					afterExitEditModeDelegate = value;
				else
					afterExitEditModeDelegate += value;
			}

			remove
			{
				if ( null != afterExitEditModeDelegate )
					afterExitEditModeDelegate -= value;
			}
		}
		
		// Delegate that calls the methods 
		//
		private EventHandler afterExitEditModeDelegate = null;


		/// <summary>
        /// Occurs when the SelectionChanged event is raised by this editor. Event fires when selected text
        /// is changed within the edit box.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			add
			{
				if ( null == selectedChangedDelegate )
					selectedChangedDelegate = value;
				else
					selectedChangedDelegate += value;
			}

			remove
			{
				if ( null != selectedChangedDelegate )
					selectedChangedDelegate -= value;
			}
		}
		
		// Delegate that calls the methods 
		//
		private EventHandler selectedChangedDelegate = null;


		/// <summary>
        /// Occurs when the key is pressed while the control has focus.
		/// </summary>
		public event KeyEventHandler KeyDown
		{
			add
			{
				if ( null == keyDownDelegate )
					keyDownDelegate = value;
				else
					keyDownDelegate += value;
			}
			remove
			{
				if ( null != keyDownDelegate )
					keyDownDelegate -= value;
			}
		}
		// Delegate that calls the methods 
		//
		private KeyEventHandler keyDownDelegate = null;


		/// <summary>
        /// Occurs when the key is pressed while the control has focus.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>KeyPress</b> event is raised after the <i><b>KeyDown</b></i> event and before the <i><b>KeyUp</b></i> event.</p>
        /// </remarks>
		public event KeyPressEventHandler KeyPress
		{
			add
			{
				if ( null == keyPressDelegate )
					keyPressDelegate = value;
				else
					keyPressDelegate += value;
			}
			remove
			{
				if ( null != keyPressDelegate )
					keyPressDelegate -= value;
			}
		}
		// Delegate that calls the methods 
		//
		private KeyPressEventHandler keyPressDelegate = null;


		/// <summary>
        /// Occurs when the key is released while the control has focus.
		/// </summary>
		public event KeyEventHandler KeyUp
		{
			add
			{
				if ( null == keyUpDelegate )
					keyUpDelegate = value;
				else
					keyUpDelegate += value;
			}
			remove
			{
				if ( null != keyUpDelegate )
					keyUpDelegate -= value;
			}
		}
		// Delegate that calls the methods 
		//
		private KeyEventHandler keyUpDelegate = null;
		#endregion Events

		// Internal call back for validating
		[EditorBrowsable( EditorBrowsableState.Never )]
		public DefaultableBoolean CanHandleConversionInternal(ConversionDirection cd)
		{
			// dfCache is null unless a DataFilter is set, so this callback is only usable while a
			// filter is installed. It reports the cached decision for that direction: Default
			// until the filter has been asked.
			return this.dfCache.CanHandle [ ( int ) cd ];
		}

		#region Public Constructor

		/// <summary>
        /// Initializes a new instance of the <b>EmbeddableEditorBase</b> class.
		/// </summary>
		protected EmbeddableEditorBase() : base()
		{
			
		}

		/// <summary>
        /// Initializes a new instance of the <b>EmbeddableEditorBase</b> class specifying the default <see cref="EmbeddableEditorOwnerBase"/>.
        /// You must derive from this class to create your own type of editor.
        /// </summary>
		/// <param name="defaultOwner">The owner of an editor that has not been initialized from an <see cref="EmbeddableUIElementBase"/>.</param>
		protected EmbeddableEditorBase( EmbeddableEditorOwnerBase defaultOwner ) : base()
		{
			this.defaultOwner = defaultOwner;
		}
		#endregion Public Constructor 

		#region Public Properties

		/// <summary>
		/// Returns the current owner of the edit originator object.
		/// </summary>
		public EmbeddableEditorOwnerBase DefaultOwner
		{
			get
			{
				return this.defaultOwner;
			}
		}


		/// <summary>
        /// Returns the display element being edited.
		/// </summary>
		/// <seealso cref="IsInEditMode"/><seealso cref="EmbeddableUIElementBase.Editor"/>
		public EmbeddableUIElementBase ElementBeingEdited
		{
			get
			{
				// During ExitEditMode the element stays visible here even though IsInEditMode
				// already returns false.
				if (!this.IsInEditMode && !isExitingEditMode)
					return null;

				return this.editModeElement;
			}
		}


		/// <summary>
        /// Returns true if the dropdown portion is visible.
		/// </summary>
		/// <seealso cref="DropDown"/><seealso cref="CloseUp"/>
		public bool IsDroppedDown
		{
			get
			{
				// The flag alone is not trusted. Outside edit mode this always reads false, even
				// if droppedDown was never cleared.
				return this.droppedDown && this.IsInEditMode;
			}
		}


		/// <summary>
        /// Returns true if the editor is in edit mode.
		/// </summary>
		public bool IsInEditMode
		{
			get
			{
				if (this.editModeElement == null || !this.inEditMode)
					return false;

				// The getter has side effects. A disposed element ends edit mode on the spot and
				// unhooks the owner's key events, without raising BeforeExitEditMode or
				// AfterExitEditMode.
				if (this.editModeElement.Disposed)
				{
					this.UnhookOwnersKeyEvents();
					this.editModeElement = null;
					this.inEditMode = false;
					this.editValueChanged = false;
					return false;
				}

				return true;
			}
		}


		/// <summary>
        /// Determines if whatever is in the edit box is valid according to the current data filter.
        /// </summary>
        /// <remarks>
        /// <p class="body">IsValid checks whether whatever the user entered is valid according to the
        /// currently installed data filter. Note: this is not exactly equivalent to determining if
        /// the data that the user has entered is valid. If the editor does not support data conversions
        /// or if there is no installed editor data filter this value will always be True.</p>
        /// </remarks>
		public virtual bool IsValid
		{
			get
			{
				if (!this.IsInEditMode)
					throw new ArgumentException(SR.GetString("LE_ArgumentException_14"));

				bool isValid;
				// Validity is checked in the editor-to-owner direction against the element being
				// edited. Calling this outside edit mode throws instead of returning false.
				this.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, out isValid, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);

                return isValid;
			}
		}

		/// <summary>
        /// Gets or sets the number of characters selected in the text box.
        /// </summary>
		public int SelectionLength
		{
			get
			{
				if ( !this.SupportsSelectableText )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_22") );

				if ( !this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_21"));

				return this.SelectionLengthInternal;
			}
			set
			{
				this.SelectionLengthInternal = value;
			}
		}

		/// <summary>
        /// Gets or sets the starting point of text selected in the text box.
		/// </summary>
		public int SelectionStart
		{
			get
			{
				if ( !this.SupportsSelectableText )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_22"));
				
				if ( !this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_23"));

				return this.SelectionStartInternal;
			}
			set
			{
				// The setter reads the getter first, so it inherits the same not-supported and
				// not-editing exceptions.
				if ( this.SelectionStart != value )
					this.SelectionStartInternal = value;
			}
		}


		/// <summary>
        /// Gets or sets a string that contains the currently selected text in the text editor.
		/// </summary>
		public string SelectedText
		{
			get
			{
				if ( !this.SupportsSelectableText )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_22"));
				
				if ( !this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_24"));

				return this.SelectedTextInternal;
			}
			set
			{
				if ( this.SelectedText != value )
					this.SelectedTextInternal = value;
			}
		}


		/// <summary>
        /// Indicates whether the editor has a dropdown portion, which can be displayed or not.
        /// Override this property to indicate that your editor has a dropdown. To display the
        /// dropdown, call the <see cref="DropDown"/> method.
		/// </summary>
		/// <seealso cref="DropDown"/>
		public virtual bool SupportsDropDown
		{
			get
			{
				return false;
			}
		}


        /// <summary>
        /// Indicates whether the editor allows you to select only a portion of the text in the edit box.
        /// </summary>
		public virtual bool SupportsSelectableText
		{
			get
			{
				return false;
			}
		}

		/// <summary>
        /// Gets the length of the text in the text box. This is NOT the same as the length of the text contained in the underlying value being edited.
		/// </summary>
		public int TextLength
		{
			get
			{
				if ( !this.SupportsSelectableText )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_22"));
				
				if ( !this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_25"));

				return this.TextLengthInternal;
			}
		}

		/// <summary>
		/// Gets or sets the value of this editor. Call <see cref="IsInEditMode"/> property 
		/// before calling this property and be sure that it returns true. Override this property 
		/// to assign an external value with proper conversion before base.Value is called, and to 
		/// convert the value back to this editor's internal representation before handing it to
		/// an external editor.
		/// </summary>
		public virtual object Value
		{
			get
			{
				if (!this.IsInEditMode)
					throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

				bool isValid;
				string message = null;
				object val = this.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, out isValid, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext, out message);
				// An invalid value makes the getter throw instead of returning it. The filter's
				// message is used when it has one, and a generic message otherwise.
				if (!isValid)
				{
					if (message == null || message.Length == 0)
						throw new Exception(SR.GetString("LE_Exception_140")); 

					throw new Exception(message);
				}

				return val;
			}
			set
			{
				throw new NotImplementedException();
			}
		}


        /// <summary>
        /// Indicates whether the editor wants owner key events hooked when the editor is put in edit mode.
        /// Override this property to suppress owner key event hooking, otherwise ,this property returns
        /// the negation of CanFocus property.
        /// </summary>
		/// <seealso cref="CanFocus"/>
		protected virtual bool WantsOwnerKeyEvents
		{
			get
			{
				// By default owner key events are hooked only for editors that cannot take focus
				// themselves, because their keys arrive at the owner's control.
				return !this.CanFocus;
			}
		}


		/// <summary>
        /// Gets a flag indicating if the editor supports the display of a attached value list.
		/// </summary>
		public virtual bool SupportsValueList
		{
			get
			{
				return false;
			}
		}


		/// <summary>
        /// Gets a flag indicating if the editor auto-sizes itself.
		/// </summary>
        /// <remarks>
        /// <p class="body">Returns True when the editor automatically resizes to its content when it is invoked. 
        /// Otherwise, returns False.</p>
        /// </remarks>
		public virtual bool SupportsAutoSizeEdit
		{
			get
			{
				return false;
			}
		}

		/// <summary>
        /// Indicates that the control is being entered into edit mode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsEnteringEditMode
		{
			get
			{
				return this.isEnteringEditMode;
			}
		}



		#endregion Public Properties

		#region Public Methods

		#region CloseUp

		/// <summary>
        /// Hides the editor's dropdown portion so that it is no longer visible to the user.
		/// </summary>
		public void CloseUp()
		{
			if ( !this.IsDroppedDown )
				return;

			// Guards against CloseUp being re-entered from DoCloseUp or from an AfterCloseUp
			// handler. The nested call returns without doing anything.
			if ( this.isInCloseUp )
				return;

			try 
			{
				this.isInCloseUp = true;
				this.DoCloseUp();
				// droppedDown is cleared after DoCloseUp and before AfterCloseUp, so handlers of
				// that event see IsDroppedDown as false. If DoCloseUp throws, the flag stays true.
				this.droppedDown = false;
				this.OnAfterCloseUp();
			} 
			finally 
			{
				this.isInCloseUp = false;
			}
		}

		#endregion

		#region DropDown

		/// <summary>
        /// If the editor has a dropdown portion, displays the dropdown.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> The specific method used to show a dropdown portion depends on the editor. If you override the <see cref="SupportsDropDown"/> 
        /// to return true for your editor, you should also override the <see cref="DoDropDown"/> method.</p>
        /// </remarks>
		/// <returns>True if the editor's dropdown is successfully displayed.</returns>
		/// <seealso cref="CloseUp"/><seealso cref="IsDroppedDown"/>
		public bool DropDown()
		{
			if ( !this.SupportsDropDown )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_26"));

			if ( !this.IsInEditMode )
				throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_141") );

			if ( this.IsDroppedDown )
				return true;

			// fire our before drop down event
			//
			bool cancel = false;
			this.OnBeforeDropDown( ref cancel );

			// don't drop down if the cancel flag was returned
			//
			if ( cancel )
				return false;

			// A BeforeDropDown handler may have ended edit mode, so this is checked again before
			// anything is shown.
			if ( !this.IsInEditMode )
				return false;

			if ( !this.DoDropDown() )
				return false;

			// The flag is set only once DoDropDown reports success. A failed or unsupported
			// dropdown leaves IsDroppedDown false, and AfterDropDown is not raised.
			this.droppedDown = true;

			// fire our after drop down event
			//
			this.OnAfterDropDown();
			
			return true;
		}

		#endregion

		#region EnterEditMode

		/// <summary>
		/// Enters into edit mode for the specified element in next suitable operation.
		/// </summary>
		/// <param name="embeddableElement">The specified element.</param>
		/// <returns>True if successful.</returns>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="ExitEditMode"/>
		/// <seealso cref="DefaultOwner"/>
		public bool EnterEditMode( EmbeddableUIElementBase embeddableElement )
		{
			if (embeddableElement == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_27"), SR.GetString("LE_ArgumentNullException_29"));

			if ( embeddableElement.Editor != this )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_30"), SR.GetString("LE_ArgumentNullException_27"));

			if (this.IsInEditMode)
			{
				// Asking again for the element already being edited is a no-op success. No events
				// are raised a second time.
				if (embeddableElement == this.editModeElement)
					return true;

				// Switching to another element first asks to leave the current one, without
				// forcing and without applying changes. If a BeforeExitEditMode handler cancels,
				// the editor stays on the old element and this call fails.
				this.ExitEditMode(false, false);
				if (this.IsInEditMode)
					return false;
			}

			// fire our events and cancel if requested
			//
			bool cancel = false;

			// Assign these before the events so we can tell that we were entering edit mode
			this.editModeElement = embeddableElement;
			this.editValueChanged = false;
			this.inEditMode = true;

			this.isEnteringEditMode = true;

			try
			{
				// The owner is asked first. BeforeEnterEditMode is raised only if the owner
				// allowed the entry, so an owner refusal never reaches the editor's listeners.
				cancel = !embeddableElement.Owner.OnEditorBeforeEnterEditMode(this, embeddableElement);

				if (!cancel)
					this.OnBeforeEnterEditMode(ref cancel);
			}
			catch 
			{
				// If a handler throws, edit mode is rolled back before rethrowing so the editor is
				// not left half-entered. isEnteringEditMode is cleared by the finally either way.
				this.editModeElement = null;
				this.inEditMode = false;

				throw;
			}
			finally 
			{
				this.isEnteringEditMode = false;
			}

			if (cancel)
			{
				this.editModeElement = null;
				this.inEditMode = false;
				return false;
			}

			// after entering edit mode, we could have reentered and exited
			// so indicate that entering edit mode was not successful
			if ( !this.inEditMode || null == this.editModeElement )
			{
				this.editModeElement = null;
				this.inEditMode = false;
				return false;
			}

			// hook owner key events
			if (this.WantsOwnerKeyEvents)
				this.HookOwnersKeyEvents();

			// let our subclass know this occurred
			this.OnAfterEnterEditMode();
	
			return true;
		}

		#endregion

		#region ExitEditMode

		/// <summary>
        /// Used to exit the editor's edit mode in a controlled manner.
		/// </summary>
		/// <param name="forceExit">If true the editor will exit edit mode regardless of whether the data is valid or not.</param>
		/// <param name="applyChanges">If true will cause changes/edits made during the edit session to be applied before exiting the editor's edit mode.</param>
        /// <returns>True if successfully exits edit mode or if it is not in edit mode at the time the method is called.</returns>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="EnterEditMode(EmbeddableUIElementBase)"/>
		public bool ExitEditMode( bool forceExit, bool applyChanges )
		{
			try
			{
				// The flag keeps ElementBeingEdited returning the element while inEditMode is
				// already false. AfterExitEditMode handlers can therefore still reach the element
				// and its owner.
				this.isExitingEditMode = true;

				// Even when not editing, any leftover key hook is removed, so calling this is also
				// a way to make sure no owner key handlers stay attached.
				if (!this.IsInEditMode)
				{
					this.UnhookOwnersKeyEvents();
					return true;
				}

				bool cancel = false;
				this.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

				if ( cancel )
					return false;

				// The order matters. inEditMode is cleared first so handlers see the editor as no
				// longer editing, and the hooks are removed before AfterExitEditMode.
				// editModeElement is cleared only after the event, so handlers can still read it.
				this.inEditMode = false;

				// unhook the owners key events
				this.UnhookOwnersKeyEvents();

				this.OnAfterExitEditMode();

				this.editModeElement = null;
				this.editValueChanged = false;
			}
			finally
			{
				this.isExitingEditMode = false;
			}

			return true;
		}

		#endregion

		#region GetDropDownState

		/// <summary>
        /// Returns true if the editor has a dropdown and the dropdown is shown.
		/// </summary>
		/// <param name="embeddableElement">Returns the display element being edited.</param>
		/// <seealso cref="DropDown"/><seealso cref="CloseUp"/>
		public bool GetDropDownState(out EmbeddableUIElementBase embeddableElement)
		{
			// The element is reported whenever one is being edited or exited, even when nothing is
			// dropped down.
			embeddableElement = this.ElementBeingEdited;

			return this.IsDroppedDown;
		}

		#endregion

		#region GetEmbeddableElement

		/// <summary>
		/// Returns an element appropriate for an item requiring non-edit-mode handling.
		/// </summary>
		/// <param name="parentElement">The parent element of the returned element.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object for the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="ownerContext">The owner context of the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="previousElement">The <see cref="UIElement"/> which was created from the previous elements UIElement tree when the embeddable element was last used. This object should be used and returned.</param>
		/// <returns> The <see cref="UIElement"/> for this <see cref="EmbeddableEditorBase"/>.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool, bool)"/>
		public EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableUIElementBase previousElement)
		{
			return this.GetEmbeddableElement(parentElement, owner, ownerContext, true, true, false, false, previousElement);
		}

		/// <summary>
		/// Returns an element appropriate for an item requiring non-edit-mode handling.
		/// </summary>
		/// <param name="parentElement">The parent element of the returned element.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object for the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="ownerContext">The owner context of the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="includeEditElements">If true, input may be allowed in the element.</param>
		/// <param name="reserveSpaceForEditElements">Only required when <b>includeEditElements</b> is true to allow margins for the editing element to be reserved.</param>
		/// <param name="drawOuterBorders">Whether the element draws its outer borders.</param>
		/// <param name="previousElement">The <see cref="UIElement"/> which was created from the previous elements UIElement tree when the embeddable element was last used. This object should be used and returned.</param>
		/// <returns> The <see cref="UIElement"/> for this <see cref="EmbeddableEditorBase"/>.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool, bool)"/>
		public EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, EmbeddableUIElementBase previousElement)
		{
			return this.GetEmbeddableElement(parentElement, owner, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, false, previousElement);
		}

		/// <summary>
		/// Returns an element appropriate for an item requiring non-edit-mode handling.
		/// </summary>
		/// <param name="parentElement">The parent element of the returned element.</param>
		/// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object for the item that owns this editor at the time this method is called.</param>
		/// <param name="ownerContext">The owner context of the item that owns this editor at the time this method is called.</param>
		/// <param name="includeEditElements">If true, input may be allowed in the element.</param>
		/// <param name="reserveSpaceForEditElements">Only required when <b>includeEditElements</b> is true to allow margins for the editing element to be reserved.</param>
		/// <param name="drawOuterBorders">Whether the element draws its outer borders.</param>
		/// <param name="isToolTip">True if the element is used to display a tooltip.</param>
		/// <param name="previousElement">The element that was used last time, which may be reused and returned.</param>
		/// <returns> The <see cref="UIElement"/> for this <see cref="EmbeddableEditorBase"/>.</returns>
		public abstract EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement);

		/// <summary>
		/// Returns the type of the element this editor supports.
		/// </summary>
		/// <returns>A type which derives from <see cref="EmbeddableUIElementBase"/>, or null if the method fails.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetEmbeddableElement(object, UIElement, bool, bool)"/>
		public abstract Type GetEmbeddableElementType();

		#endregion

		#region GetEditStatus

		/// <summary>
        /// Checks the edit status and returns the element being edited and whether the value has been edited.
        /// Use this method to determine whether changes should be written back to the data source based on 
		/// which editor is being used.
		/// </summary>
		/// <param name="embeddableElement">The display element being edited</param>
		/// <param name="changed">Returns true if the edit value has been changed.</param>
		/// <returns>True, if in edit mode, false otherwise</returns>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="EmbeddableUIElementBase.Editor"/>
		public bool GetEditStatus(out EmbeddableUIElementBase embeddableElement, out bool changed)
		{
			// Both out values are always assigned. Outside edit mode they are null and false.
			if (this.IsInEditMode)
			{
				embeddableElement = this.editModeElement;
				changed = this.editValueChanged;	
				return true;
			}

			embeddableElement = null;
			changed = false;
			return false;			
		}

		#endregion

		#region GetSize

		/// <overloads>
		/// <summary>
		/// Calculates the size of the editor and would-be tooltip region.
		/// </summary>
		/// </overloads>
		/// <param name="owner">The owner of the editor from which the editor's size must be calculated.</param>
		/// <param name="ownerContext">The context of the editor from which the editor's size must be calculated.</param>
		/// <param name="valueOnly">Indicates that only the text part of the editor is to be sized.</param>
		/// <param name="full">Indicates that the full region is to be measured.</param>
		/// <param name="borders">True if the borders are to be included in the width and height calculation of the returned size.</param>
		/// <seealso cref="EmbeddableUIElementBase.GetPreferredSize"/>
		public Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders)
		{
			return GetSize(owner, ownerContext, valueOnly, full, borders, 0);
		}

		/// <summary>
		/// Returns the size for the editor or region.
		/// </summary>
		/// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object for the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="ownerContext">Information about the context in which this method is being invoked.</param>
		/// <param name="valueOnly">Indicates that only the text part of the editor is to be sized.</param>
		/// <param name="full">Indicates that the full region is to be measured.</param>
		/// <param name="borders">True if the borders are to be included in the width and height calculation of the returned size.</param>
		/// <param name="maxTextWidth">The maximum width of the text portion of the element being sized.</param>
		/// <returns>The size of the editor or region.</returns>
		public abstract Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders, int maxTextWidth);

		#endregion

		#region IsInputKey

		/// <summary>
		/// Determines whether the specified <see cref="Keys"/> value is an input key known by the editor.
		/// </summary>
		/// <param name="keyData"><paramref>keyData</paramref> one of the <see cref="Keys"/> values.</param>
        /// <returns>True if the specified key is a regular input key that the editor recognizes and processes.</returns>
		public abstract bool IsInputKey (Keys keyData);

		#endregion

		#region Clone

		/// <summary>
		/// Creates a copy of this editor that uses the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The default owner of the new editor.</param>
		/// <returns>The new editor.</returns>
		public abstract EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner);

		#endregion

		#region CanEditType

		/// <summary>
		/// Checks whether the editor can edit the data in a control, or in general, elements with a specific type.
		/// </summary>
        /// <param name="type">The Type to check if the editor supports editing.</param>
        /// <returns>True if it supports editing the specified data type otherwise false.</returns>
		public abstract bool CanEditType(Type type);
		
		#endregion

		#region CanRenderType

		/// <summary>
		/// Checks whether the editor can render the data in a control, or in general, elements with specific type.
		/// </summary>
		/// <param name="type">The Type to check.</param>
        /// <returns>True if it supports rendering the specified data type otherwise false.</returns>
		public abstract bool CanRenderType(Type type);
		
		#endregion

		#region CanFocus

		/// <summary>
		/// Returns true if the editor in question can get focus when in edit mode.
		/// </summary>
		/// <seealso cref="Focus"/>
		/// <seealso cref="Focused"/>
		public abstract bool CanFocus {get;}

		#endregion

		#region Focus

		/// <summary>
		/// Determines if the editor has focus.
		/// </summary>
		/// <seealso cref="Focused"/>
		/// <seealso cref="CanFocus"/>
		public abstract bool Focused {get;}

		#endregion

		#region Focus

		/// <summary>
		/// Gives the control input focus.
		/// </summary>
		public abstract bool Focus();

		#endregion

		#region CurrentEditText

        /// <summary>
        /// Returns the value of the text in the edit box.
        /// </summary>
        public abstract string CurrentEditText { get;}

		#endregion
	
		#region DataValueToText

		/// <summary>
        /// Converts the specified data value to its string representation according to the formatting settings.
		/// </summary>
		/// <param name="valueToConvert">The value to convert to string.</param>
		/// <param name="owner">The owner of the editor. See the <b>Owner</b> property of the <see cref="EmbeddableUIElementBase"/> instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the <b>OwnerContext</b> property of the <see cref="EmbeddableUIElementBase"/> instance.</param>
		/// <returns>The data value formatted for editor's display.</returns>
		/// <seealso cref="ValueToDataValue(object, EmbeddableUIElementBase)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.FormatString"/>
		public virtual string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return this.DataValueToText(valueToConvert, owner, ownerContext, true);	
		}

		/// <summary>
        /// Converts the specified data value to its string representation according to the formatting settings.
		/// </summary>
		/// <param name="valueToConvert">The value to convert to string.</param>
		/// <param name="owner">The owner of the editor. See the <b>Owner</b> property of the <see cref="EmbeddableUIElementBase"/> instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the <b>OwnerContext</b> property of the <see cref="EmbeddableUIElementBase"/> instance.</param>
		/// <param name="applyFormatString">Specify false to avoid picking up value's formatting.</param>
		/// <returns>The data value formatted for editor's display.</returns>
		/// <seealso cref="ValueToDataValue(object, EmbeddableUIElementBase)"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.FormatString"/>
		public virtual string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString)
		{
			string str = null;
			Type type = owner.GetDataType(ownerContext);

			IFormatProvider formatInfo = null;

			string formatString = null;
			owner.GetFormatInfo(ownerContext, out formatString, out formatInfo);

			// Null specified?
			if (valueToConvert == null || valueToConvert is System.DBNull)
			{
				if (!owner.GetNullText(ownerContext, out str))
					str = String.Empty;
			}
			else if (type != null)
			{
				// If it's a string, we don't need to convert it at all
				if (valueToConvert is String)
					str = (String)valueToConvert;

				// If it's an enum, return the string version of it.
				if (str == null && type.IsEnum)
				{
					try
					{
						// This will throw an exception if we cannot convert it!
						if (Enum.IsDefined(type, valueToConvert))
							str = Enum.GetName(type, valueToConvert);
					}
					catch(Exception)
					{
					}						
				}

				// Try to convert (formatted) using IFormattable first!
				if (str == null && valueToConvert is IFormattable)
				{
					try
					{
						// Use the format string if specified				
						str = ((IFormattable)valueToConvert).ToString(applyFormatString ? formatString : null, formatInfo);
					}
					catch(Exception)
					{
					}
				}

				// Use convertible interface otherwise
				if (valueToConvert is IConvertible)
				{
					// Are we unable to convert with the correct culture?
					if (str == null)
					{
						try
						{
							// This is tried with the owner's format provider first. If it fails or
							// gives null, it is tried again with the current culture. Conversion
							// errors are swallowed at every step.
							object val = Convert.ChangeType(valueToConvert, typeof(string), formatInfo);

							if (val != null)
								str = val.ToString();
						}
						catch(Exception)
						{
						}
					}

					// Still null, maybe the type doesn't have an IFormatProvider passed in to the ChangeType method.
					if (str == null)
					{
						try
						{
							object val = Convert.ChangeType(valueToConvert, typeof(string));

							if (val != null)
								str = val.ToString();
						}
						catch(Exception)
						{
						}
					}
				}
			}

			if (str == null)
				return valueToConvert == null ? null : valueToConvert.ToString();

			return str;
		}

		#endregion

		#region ValueToDataValue

        /// <summary>
        /// Converts the specified value as entered by the end user in the edit box to a proper representation for the data source.
        /// </summary>
        /// <param name="valueToConvert">The value to convert to data value.</param>
        /// <param name="convertToType">Convert to data type.</param>
        /// <param name="owner">The owner of the specified element.</param>
        /// <param name="ownerContext">The owner context of a specific element.</param>
        /// <returns> Value of any data type converted from a string.</returns>
		public object ValueToDataValue(object valueToConvert, Type convertToType, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object outValue = null;
			Type inType = convertToType;

			IFormatProvider formatInfo = null;

			string formatString = null;
			owner.GetFormatInfo(ownerContext, out formatString, out formatInfo);
		
			// Null and DBNull pass through unchanged, so the data source receives exactly the kind
			// of null it was given.
			if (valueToConvert == null || valueToConvert is System.DBNull)
			{
				outValue = valueToConvert;
			}
			else if (inType != null)
			{
				// Attempt to cast the value into the type
				if ( valueToConvert.GetType() == inType || inType.IsInstanceOfType(valueToConvert) )
					outValue = valueToConvert;

				// For a string target this overload tries the formatted ToString before
				// Convert.ChangeType. The three-argument overload below tries ChangeType first.
				if (outValue == null && typeof(String) == inType)
				{
					// Try to convert (formatted) first!

					// If we can convert it to formattable, convert it!
					if (valueToConvert is IFormattable)
					{	
						try
						{
							// Convert using the format string
							outValue = ((IFormattable)valueToConvert).ToString(formatString, formatInfo);
						}
						catch (System.Exception)
						{
						}
					}
				}

				// If we don't have a converted result, use the IConvertible interface to convert to the type
				if ( outValue == null )
				{
					try
					{
						outValue = System.Convert.ChangeType(valueToConvert, inType, formatInfo);
					}
					catch (System.Exception)
					{
					}
				}

				if (outValue == null)
				{
					try
					{
						outValue = System.Convert.ChangeType(valueToConvert, inType);
					}
					catch (System.Exception)
					{
					}
				}

				// As a last resort, if no one can convert it, use the existing ToString
				if (outValue == null && typeof(string) == inType)
				{
					try
					{						
						if (outValue == null)
							outValue = valueToConvert.ToString();
					}
					catch (System.Exception)
					{
					}
				}
			}

			// Null here means either a null input or that every conversion failed. A null target
			// type also gives null for any non-null value.
			return outValue;
		}

		/// <summary>
        /// Converts the specified value as entered by the end user in the edit box to a proper representation for the data source.
		/// </summary>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="elementBeingEdited">The element being edited.</param>
		/// <returns>The data value.</returns>
		public object ValueToDataValue(object valueToConvert, EmbeddableUIElementBase elementBeingEdited)
		{
			return this.ValueToDataValue(valueToConvert, elementBeingEdited.Owner.GetDataType(elementBeingEdited.OwnerContext), elementBeingEdited.Owner, elementBeingEdited.OwnerContext);
		}

		/// <summary>
		/// Converts the specified value as entered by the end user in the edit box to a proper representation for the data source.
		/// </summary>
		/// <param name="valueToConvert">The value to convert to data value.</param>
		/// <param name="owner">The owner of the specified element.</param>
		/// <param name="ownerContext">The owner context of a specific element.</param>
		/// <returns>Value of the data type converted from a string.</returns>
		/// <remarks>
		/// <p class="note"><b>Note:</b> If you override the <see cref="DataValueToText(object, EmbeddableEditorOwnerBase, object, bool)"/> method, you should also override the <see cref="ComparesByValue"/> method to return false. This ensures that when the user changes the value of a cell, the control will know that the value has been changed.</p>
		/// </remarks>
		public object ValueToDataValue(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object outValue = null;
			Type inType = owner.GetDataType(ownerContext);

			IFormatProvider formatInfo = null;

			string formatString = null;
			owner.GetFormatInfo(ownerContext, out formatString, out formatInfo);

			if (valueToConvert == null || valueToConvert is System.DBNull)
			{
				outValue = valueToConvert;
			}
			else if (inType != null)
			{
				// Attempt to cast the value into the type
				if ( valueToConvert.GetType() == inType || inType.IsInstanceOfType(valueToConvert) )
					outValue = valueToConvert;

				// Here ChangeType is tried first with the owner's format provider and then without
				// one. For a string target, the formatted IFormattable text and then plain
				// ToString come last.
				if (outValue == null)
				{
					try
					{
						outValue = System.Convert.ChangeType(valueToConvert, inType, formatInfo);
					}
					catch (System.Exception)
					{
					}						
				}

				if (outValue == null)
				{
					try
					{
						outValue = System.Convert.ChangeType(valueToConvert, inType);
					}
					catch (System.Exception)
					{
					}						
				}

				if (outValue == null && typeof(string) == inType)
				{
					if (valueToConvert is IFormattable)
					{
						try
						{
							// Convert using the format string
							outValue = ((IFormattable)valueToConvert).ToString(formatString, formatInfo);
						}
						catch (System.Exception)
						{
						}
					}

					try
					{
						if (outValue == null)
							outValue = valueToConvert.ToString();
					}
					catch (System.Exception)
					{
					}
				}
			}

			return outValue;
		}
		#endregion ValueToDataValue

		#region ComparesByValue

		/// <summary>
		/// Determines if the object compares itself by values, or by references.
		/// </summary>
		/// <returns>True if this element compares itself by value, false if it compares by reference</returns>
		public virtual bool ComparesByValue(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return true;
		}

		#endregion

		#region ApplyValueAppearance

		/// <summary>
		/// Incorporates value appearance into the passed-in appearance.
		/// </summary>
        /// <param name="appData">The appearance data table to use in resolution.</param>
        /// <param name="resolveFlags">The flags indicating which properties must be resolved.</param>
        /// <param name="dataVal">The data that we are editing.</param>
        /// <param name="owner">The owner of the editor being asked to resolve its appearance.</param>
        /// <param name="ownerContext">The context for the owner of the appearance.</param>
		/// <seealso cref="DataValueToText"/>
		/// <seealso cref="ValueToDataValue"/>
		public virtual void ApplyValueAppearance(ref AppearanceData appData, ref AppearancePropFlags resolveFlags, object dataVal, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// By derived classes, most likely.
		}

		#endregion ApplyValueAppearance

        #region CreateAccessibilityInstance
        /// <summary>
        /// Creates the accessibility object for this editor object in the display element.
        /// </summary>
        /// <param name="parent"><see cref="AccessibleObject"/> that corresponds to the parent item of the item being represented in the tree.</param>
        /// <param name="owner"><see cref="EmbeddableEditorOwnerBase"/> of the Display element of which this editor is a part.</param>
        /// <param name="ownerContext">The <see cref="Object"/> context of the display element.</param>
        /// <returns>An <see cref="AccessibleObject"/> that is the accessible object for the editor item being represented in the tree.</returns>
        public virtual AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return null;
        }
        #endregion CreateAccessibilityInstance

		#region ResolveShowInkButton
		/// <summary>
		/// This method returns true if the editor, along with editing features installed on the owner, wants to show the Ink button on the element.
		/// </summary>
		/// <param name="inkProvider">The <see cref="IInkProvider"/> that this button will use when clicked, or null if it is not currently attached to one.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <seealso cref="IInkProvider.IsUltraPenInputPanelAvailable"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ResolveShowInkButton( IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return false;
		}
		#endregion //ResolveShowInkButton

		#endregion Public Methods

		#region Protected Properties

		/// <summary>
		/// Gets the currently selected text in the text box.
		/// </summary>
		protected virtual int SelectionLengthInternal
		{
			get
			{
				// The base version is only for editors without selectable text. An editor that
				// returns true from SupportsSelectableText must override this, or the public
				// property throws.
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_31"));
					
				// return 0 if not supported
				return 0;
			}
			set
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_31"));
			}
		}

		/// <summary>
		/// Gets the starting point of text selected in the text box.
		/// </summary>
		protected virtual int SelectionStartInternal
		{
			get
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_32"));

				// return 0 if not supported
				return 0;
			}
			set
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_32"));
			}
		}


		/// <summary>
		/// Gets a the currently selected text in the text box.
		/// </summary>
		protected virtual string SelectedTextInternal
		{
			get
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_33"));
					
				// return null ifSelectableText not supported
				return null;

			}
			set
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_33"));
			}
		}

		/// <summary>
		/// Gets the length of the text in the text box. This may or may not be the same as length of the value.
		/// </summary>
		protected virtual int TextLengthInternal
		{
			get
			{
				if ( this.SupportsSelectableText )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_34"));
					
				// return 0 if SelectableText wasn't supported!
				return 0;
			}
		}
		#endregion

		#region Private Methods

		internal bool IsExitingEditMode
		{
			get { return this.isExitingEditMode; }
		}

		#endregion
		
		#region Protected Methods

		#region DoDropDown

		/// <summary>
		/// Displays the dropdown.
		/// </summary>
		/// <returns>True if successful.</returns>
		protected virtual bool DoDropDown()
		{
			return false;
		}

		#endregion

		#region DoCloseUp

		/// <summary>
		/// Hides the dropdown.
		/// </summary>
		protected virtual void DoCloseUp()
		{
		}

		#endregion

		#region GetInkProvider

		/// <summary>
		/// Gets an ink provider from the passed in owner.
		/// </summary>
		/// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object for the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
		/// <param name="ownerContext">The owner context of the item that owns this editor at the time this method is called. Bound data sources can have different owners at different point in time.</param>
        /// <returns>An <see cref="IInkProvider"/> associated with the <paramref name="owner"/> or null if there is none.</returns>
		protected IInkProvider GetInkProvider(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
			IInkProvider inkProvider = null;
			
			Control control = owner.GetControl(ownerContext);
            // For controls that expose IUltraControlElement, the provider comes from their main
            // element. Other controls are looked up through InkProviderManager.
            IUltraControlElement ultraControl = control as IUltraControlElement;
            if (ultraControl != null)
            {
                // We just need to use the main ui element in case of one of out controls.
                // 
                inkProvider = ultraControl.MainUIElement.GetInkProvider();
            }
            else
            {
                inkProvider = InkProviderManager.GetInkProvider(control);
            }

			return inkProvider;
        }
		#endregion
		
		#region HookOwnersKeyEvents

		/// <summary>
		/// Hooks the owner's KeyDown, KeyPress and KeyUp events.
		/// </summary>
		protected void HookOwnersKeyEvents()
		{
			// Hooking is allowed only in edit mode. At most one element's owner is hooked at a
			// time, and an earlier element is unhooked before the new one is hooked.
			if (!this.IsInEditMode)
				throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_35"));
			
			// if already hooked, just exit
			if ( this.editModeElement != this.ownerKeyEventsHookedElement )
			{
				// if currently hooked to another element, unhook it
				this.UnhookOwnersKeyEvents();

				// hook the owners key events
				this.ownerKeyEventsHookedElement = this.ElementBeingEdited;
				this.ownerKeyEventsHookedElement.Owner.KeyDown += new KeyEventHandler(ProcessOwnerKeyDown);
				this.ownerKeyEventsHookedElement.Owner.KeyPress += new KeyPressEventHandler(ProcessOwnerKeyPress);
				this.ownerKeyEventsHookedElement.Owner.KeyUp += new KeyEventHandler(ProcessOwnerKeyUp);
			}
		}

		#endregion

		#region OnAfterDropDown

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		protected virtual void OnAfterDropDown()
		{
			if ( null != this.afterDropDownDelegate )
			{
				afterDropDownDelegate( this, new EventArgs() );
			}
		}

		#endregion

		#region OnAfterCloseUp

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		protected virtual void OnAfterCloseUp()
		{
			if ( this.afterCloseUpDelegate != null )
				this.afterCloseUpDelegate( this, new EventArgs() );
		}

		#endregion

		#region OnAfterEnterEditMode

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		protected virtual void OnAfterEnterEditMode()
		{
			if ( null != this.afterEnterEditModeDelegate )
			{
				afterEnterEditModeDelegate( this, new EventArgs() );
			}
		}

		#endregion

		#region OnAfterExitEditMode

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		protected virtual void OnAfterExitEditMode()
		{
            // Clear the cache we cache the results of value conversion etc.. in.
            // If we were using the data filter.
            //
			if ( null != this.DataFilter )
				this.dfCache = new DataFilterCache();

			if ( null != this.afterExitEditModeDelegate )
			{
				afterExitEditModeDelegate( this, new EventArgs() );
			}
		}

		#endregion

		#region OnBeforeDropDown

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="cancel">Will be set to true if the event was cancelled</param>
		protected virtual void OnBeforeDropDown(ref bool cancel)
		{
			if ( null != this.beforeDropDownDelegate )
			{
				System.ComponentModel.CancelEventArgs e = 
					new System.ComponentModel.CancelEventArgs();

				beforeDropDownDelegate( this, e );
				cancel = e.Cancel;
			}
			else
				cancel = false;
		}

		#endregion

		#region OnBeforeEnterEditMode

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="cancel">Will be set to true if the event was cancelled</param>
		protected virtual void OnBeforeEnterEditMode(ref bool cancel)
		{
			if ( null != this.beforeEnterEditModeDelegate )
			{
				System.ComponentModel.CancelEventArgs e = 
					new System.ComponentModel.CancelEventArgs();

				beforeEnterEditModeDelegate( this, e );
				cancel = e.Cancel;
			}
			else
				cancel = false;
		}

		#endregion

		#region OnBeforeExitEditMode

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="cancel">Will be set to true if the edit mode event was cancelled</param>
		/// <param name="forceExit">If true the event cannot cancel the exit.</param>
		/// <param name="applyChanges">Passed to the event arguments.</param>
		protected virtual void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			// before exiting pop up our dropdown if our drop down is still dropped down
			if (this.IsDroppedDown)
				this.CloseUp();

			if (this.beforeExitEditModeDelegate != null)
			{
				BeforeExitEditModeEventArgs e = new BeforeExitEditModeEventArgs(applyChanges);

				beforeExitEditModeDelegate( this, e );

				// With forceExit the handlers are still invoked, but their Cancel is ignored.
				// Without listeners the exit is never cancelled.
				if (forceExit)
					cancel = false;
				else
					cancel = e.Cancel;
			}
			else
				cancel = false;
				
		}

		#endregion

		#region Virtual key event handlers
		
		// These are the event handlers that will be invoked by the control owner (the control being edited)
		// when it receives one of the associated events. By default the methods do nothing.

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		protected virtual void OnOwnerKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
		}

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		protected virtual void OnOwnerKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
		}

		/// <summary>
		/// Inheriting classes should override this method to handle this event.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		protected virtual void OnOwnerKeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
		}

		protected internal void RaiseSelectionChangedEvent()
		{
			if (this.selectedChangedDelegate != null)
				this.selectedChangedDelegate( this, new EventArgs( ) );
		}

		/// <summary>
		/// Event notification
		/// </summary>
		protected internal void RaiseValueChangedEvent()
		{
			// The changed flag is set before listeners run, so GetEditStatus reports a change from
			// inside a ValueChanged handler. Accessibility clients are notified only while an
			// element is being edited.
			this.editValueChanged = true;

			if (this.valueChangedDelegate != null)
				this.valueChangedDelegate( this, new EventArgs( ) );

			if (this.IsInEditMode)
				this.ElementBeingEdited.Owner.AccessibilityNotifyClients(this.ElementBeingEdited.OwnerContext, AccessibleEvents.ValueChange);
		}

		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		protected internal void RaiseKeyDownEvent( System.Windows.Forms.KeyEventArgs e )
		{
			if (this.keyDownDelegate != null)
				this.keyDownDelegate( this, e );
		}

		/// <summary>
		/// Raises the KeyPress event.
		/// </summary>
		protected internal void RaiseKeyPressEvent( System.Windows.Forms.KeyPressEventArgs e )
		{
			if (this.keyPressDelegate != null)
				this.keyPressDelegate( this, e );
		}

		/// <summary>
		/// Raises the KeyUp event.
		/// </summary>
		protected internal void RaiseKeyUpEvent( System.Windows.Forms.KeyEventArgs e )
		{
			if (this.keyUpDelegate != null)
				this.keyUpDelegate( this, e );
		}


		/// <summary>
        /// Inheriting classes should override this method to handle this event.
		/// </summary>
		protected override void OnDispose()
		{
			// Disposal removes the handlers from the owner, so the owner's events no longer reach
			// a disposed editor.
			this.UnhookOwnersKeyEvents();
		}
		#endregion

		#region UnhookOwnersKeyEvents

		/// <summary>
		/// Unhooks the control's KeyDown, KeyPress and KeyUp events.
		/// </summary>
		protected void UnhookOwnersKeyEvents()
		{
			if ( null != this.ownerKeyEventsHookedElement )
			{
				// Removal works with new delegate instances because delegates compare equal by
				// target and method.
				this.ownerKeyEventsHookedElement.Owner.KeyDown -= new KeyEventHandler(ProcessOwnerKeyDown);
				this.ownerKeyEventsHookedElement.Owner.KeyPress -= new KeyPressEventHandler(ProcessOwnerKeyPress);
				this.ownerKeyEventsHookedElement.Owner.KeyUp -= new KeyEventHandler(ProcessOwnerKeyUp);
				this.ownerKeyEventsHookedElement = null;
			}
		}

		#endregion

		/// <summary>
		/// Copies our settings to another object
		/// </summary>
		/// <param name="source">The source editor</param>
		protected virtual void InitializeFrom( EmbeddableEditorBase source )
		{

		}

		protected virtual System.Drawing.Size GetTextSizeOfValue(EmbeddableEditorOwnerBase owner, object ownerContext, bool allowMultiline, int maxWidth)
		{
			if (owner == null)
				return Size.Empty;

			Size textSize;

			// Get the text and its appearance
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags appFlags = AppearancePropFlags.FontData;
			owner.ResolveAppearance(ownerContext, ref appData, ref appFlags, EmbeddableEditorArea.Text);

			// Create the font object, if it's specified
			Font font = null;
			Font baseFont = owner.GetControl(ownerContext).Font;

			if (appData.HasFontData)
			{
				font = appData.CreateFont(baseFont);

				if (font != null) 
					baseFont = font;
			}

			Graphics g = DrawUtility.GetCachedGraphics(owner.GetControl(ownerContext));
			

			// Get the text
			string text = String.Empty;

			// The live edit text is measured only when this exact owner and context is being
			// edited and entry has finished. Every other case measures the owner's value as it
			// would be displayed.
			if (IsInEditMode && !this.IsEnteringEditMode && this.ElementBeingEdited.Owner == owner && this.ElementBeingEdited.OwnerContext == ownerContext)
			{
				text = this.CurrentEditText;
			}
			else
			{
				object val = GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, owner, ownerContext);
				object convertedVal = null;
				if ( null != this.DataFilter )
					convertedVal = GetDataFilteredDestinationValue( val, ConversionDirection.EditorToDisplay, owner, ownerContext );

				if ( null != this.DataFilter && DefaultableBoolean.True == this.dfCache.CanHandle [ 1 ] )
				{
					// if we cant return the converted value
					text = (string)convertedVal;
				}
				else
				{
					if ( null == val )
						owner.GetNullText( ownerContext, out text );
					else
					{
						// A value-list display text is preferred over plain formatting, so a cell
						// showing a list item is sized by the text the user sees.
						text = EditorWithCombo.GetValueListItemDisplayTextFromDataValue(val, owner, ownerContext, false);

						if (text == null)
							text = this.DataValueToText(val, owner, ownerContext, true);
					}
				}
			}

			// Measure the text, accounting for the font appearance settings and honoring multiline settings, if any.
			bool multiline = allowMultiline && owner.IsMultiLine(ownerContext);
			// Wrapping applies only when multiline is allowed, the owner is multiline and a
			// positive width is given. In every other case only the first line is measured.
			if (multiline && maxWidth > 0) 
			{
				textSize = Size.Ceiling(g.MeasureString(text, baseFont, maxWidth));
			}
			else
			{
				text = Utilities.GetFirstLineOfString(text);
				textSize = Size.Ceiling(g.MeasureString(text, baseFont));
			}

			// Adjust the size to allow for the maximum text width.
			if (maxWidth > 0)
				textSize.Width = Math.Min(maxWidth, textSize.Width);

			// Only the font built from the appearance is disposed. The control's own font is left
			// alone.
			if (font != null)
				font.Dispose();

			DrawUtility.ReleaseCachedGraphics(g);

			return textSize;
		}

		#endregion

		#region Private Methods

		private void ProcessOwnerKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			OnOwnerKeyDown( sender, e );
		}


		private void ProcessOwnerKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			OnOwnerKeyPress( sender, e );
		}


		private void ProcessOwnerKeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			OnOwnerKeyUp( sender, e );
		}


		internal static bool AreValuesEqual(object val1, object val2)
		{
            // Null and DBNull count as the same empty value. Example: null compared with
            // DBNull.Value gives true, while null compared with 0 gives false.
            bool val1Null = null == val1 || val1 == System.DBNull.Value;
            bool val2Null = null == val2 || val2 == System.DBNull.Value;
            
			if (val1Null && val2Null)
				return true;

            if (val1Null && !val2Null || !val1Null && val2Null)
                return false;
			
			// Object.Equals gives value equality for boxed values. The == here is only a reference
			// comparison.
			return Object.Equals(val1, val2) || val1 == val2;
		}

		#endregion

		// member variables
		private EmbeddableEditorOwnerBase defaultOwner = null;
	
		// FLAGS
		// flag to minimize nested calls to the ExitEditMode method
		//
		private bool isExitingEditMode = false;
		private bool isInCloseUp = false;
		private bool isEnteringEditMode = false;
		
		#region Data Filter-related code
	
		// Data filter property
		// 
		IEditorDataFilter dataFilter = null;

		public IEditorDataFilter DataFilter
		{
			get
			{
				return this.dataFilter;
			}
			set
			{
				// Replacing the filter always throws away the old cache, even when the same filter
				// instance is assigned again. Decisions made by one filter are never reused for
				// another.
				this.dfCache = null;
				if ( null != value )
					this.dfCache = new DataFilterCache( );

				this.dataFilter = value;
			}
		}

		// We cache data filter behaviour. These variables store the info
		// 
		internal DataFilterCache dfCache = null;

		/// <summary>
		/// Returns the coverted value calling the data filter if one is installed.
		/// </summary>
		/// <param name="direction">Conversion direction</param>
		/// <param name="owner">The owner of the editor. See the Owner property of the EmbeddableUIElementBase instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the OwnerContext property of the EmbeddableUIElementBase instance.</param>
		/// <returns>Converted value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			bool isValidConversion = true;
			object val = this.GetDataFilteredDestinationValue(direction, out isValidConversion, owner, ownerContext);

			// Convenience overloads without an out flag turn an invalid conversion into an
			// exception instead of returning the unconverted value.
			if (!isValidConversion)
				throw new Exception("Internal error: can't convert to DestinationValue.");

			return val;
		}

		/// <summary>
		/// Returns the converted value and indicates whether the converion was successful. 
		/// The method calls the data filter if one is installed and there's data filter 
		/// overriden method that caters for the convertion.
		/// </summary>
		/// <param name="direction">Conversion direction</param>
		/// <param name="isValidConversion">Returns true if the conversion was successful.</param>
		/// <param name="owner">The owner of the editor. See the Owner property of the EmbeddableUIElementBase instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the OwnerContext property of the EmbeddableUIElementBase instance.</param>
		/// <returns>Converted value if successful, source value if unsuccessful.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(ConversionDirection direction, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object sourceVal = this.GetDataFilterSourceValue(direction, owner, ownerContext);

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext);
		}

		/// <summary>
		/// Returns the converted value and indicates whether the converion was successful. 
		/// The method calls the data filter if one is installed and there's data filter 
		/// overriden method that caters for the convertion.
		/// </summary>
		/// <param name="direction">Conversion direction</param>
		/// <param name="isValidConversion">Returns true if the conversion was successful.</param>
		/// <param name="owner">The owner of the editor. See the Owner property of the EmbeddableUIElementBase instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the OwnerContext property of the EmbeddableUIElementBase instance.</param>
		/// <param name="validMessage">Returns the message indicating why the conversion is invalid.</param>
		/// <returns>Converted value if successful, source value if unsuccessful.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(ConversionDirection direction, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext, out string validMessage)
		{
			object sourceVal = this.GetDataFilterSourceValue(direction, owner, ownerContext);

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext, out validMessage);
		}

		/// <summary>
		/// Returns the converted value calling the data filter if one is installed.
		/// </summary>
		/// <param name="sourceVal">Source value to convert.</param>
		/// <param name="direction">Direction to convert the value in.</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <returns>Converted value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction,
			EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			bool isValidConversion = true;
			object val = this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext);

			if (!isValidConversion)
				throw new Exception("Internal error: can't convert to DestinationValue.");

			return val;
		}

		/// <summary>
		/// Returns the converted value and indicates whether the converion was successful. 
		/// The method calls the data filter if one is installed and there's data filter 
		/// overriden method that caters for the convertion.
		/// </summary>
		/// <param name="sourceVal">Source value to convert.</param>
		/// <param name="direction">Direction to convert the value in.</param>
		/// <param name="isValidConversion">Returns true if the conversion was successful.</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <returns>Converted value if successful, source value if unsuccessful.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction, 
			out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// Get valid message so that we don't need to create a new overload
			// 
			string validMessage;
			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext, out validMessage);
		}


		/// <summary>
		/// Returns the converted value and indicates whether the converion was successful. 
		/// The method calls the data filter if one is installed and there's data filter 
		/// overriden method that caters for the convertion.
		/// </summary>
		/// <param name="sourceVal">Source value to convert.</param>
		/// <param name="direction">Direction to convert the value in.</param>
		/// <param name="isValidConversion">Returns true if the conversion was successful.</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <param name="validMessage">Returns the message indicating why the conversion is invalid.</param>
		/// <returns>Converted value if successful, source value if unsuccessful.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction, 
			out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext,
			out string validMessage)
		{
			return this.GetDataFilteredDestinationValue(sourceVal, direction, 
				out isValidConversion, owner, ownerContext, out validMessage, true, true);
		}


		/// <summary>
		/// Returns the converted value and indicates whether the converion was successful. 
		/// The method calls the data filter if one is installed and there's data filter 
		/// overriden method that caters for the convertion.
		/// </summary>
		/// <param name="sourceVal">Source value to convert.</param>
		/// <param name="direction">Direction to convert the value in.</param>
		/// <param name="isValidConversion">Returns true if the conversion was successful.</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <param name="validMessage">Returns the message indicating why the conversion is invalid.</param>
		/// <param name="doAutoConv">Whether the editor should do auto convertion of data.</param>
		/// <param name="doIsValid">Whether the editor should do automatic validation.</param>
		/// <returns>Converted value if successful, source value if unsuccessful.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction,
			out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext,
			out string validMessage, bool doAutoConv, bool doIsValid)
		{
			if (owner == null)
				throw new Exception("Internal error: owner arg should never be null.");

			object outVal;
			bool valIsValid;

			// Initialize the out parm always
			validMessage = string.Empty;
			// Find out what type the destination value should be.
			Type destType = this.GetDataFilterDestinationType(direction, owner, ownerContext);

			// Let's see if we can handle it with the data filter, first!
			if ( null != this.DataFilter && this.UpdateDataFilterCache( direction, sourceVal, destType, owner, ownerContext ) )
			{
				// Cache was updated, so we can handle it with the EditorDataFilter!
				outVal = this.dfCache.LastConvertedValue[(int)direction];
				valIsValid = this.dfCache.LastIsValid[(int)direction];
			}
			else
			{
				// We don't have a data filter or cannot get it to attempt conversion
				// We will do it ourselves

				// Call the auto convert function to do the conversion for us, but only if one hasn't been specified.
				if (doAutoConv)
					outVal = this.GetAutoConvertedDestinationValue(direction, sourceVal, destType, out valIsValid, owner, ownerContext);
				else
				{
					outVal = sourceVal;
					valIsValid = true;
				}
			}

			// The convert must succeed for us to check the validity of it.
			if (!valIsValid)
				isValidConversion = false;
			else
			{
				// Check if the destination value is valid - since we are exiting out and we don't know if the caller uses it.
				if (doIsValid)
					isValidConversion = this.IsDestinationValueValid(direction, outVal, owner, ownerContext, out validMessage);
				else
					isValidConversion = true;
			}

			return outVal;

		}

		/// <summary>
		/// returns the source value which will be subject to convertion
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		private object GetDataFilterSourceValue(ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// The editor-side directions read from GetDisplayValue or GetEditorValue, which a
			// derived editor has to provide. The owner-to-editor direction reads the owner's
			// stored value.
			switch (direction)
			{
				case ConversionDirection.DisplayToEditor:
					return this.GetDisplayValue();

				case ConversionDirection.EditorToDisplay:
				case ConversionDirection.EditorToOwner:
					return this.GetEditorValue();

				case ConversionDirection.OwnerToEditor:
					return owner.GetValue(ownerContext);

				default:
					throw new Exception("Internal error in GetDataFilterSourceValue()");
			}
		}

		/// <summary>
		/// Returns the destination type which will be converted to by GetAutoconverted function.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		private Type GetDataFilterDestinationType(ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// The target type follows the direction: the editor's ExpectedType toward the editor,
			// a string for display, and the owner's data type toward the owner.
			switch (direction)
			{
				case ConversionDirection.DisplayToEditor:
				case ConversionDirection.OwnerToEditor:
					return this.ExpectedType;

				case ConversionDirection.EditorToDisplay:
					return typeof(string);

				case ConversionDirection.EditorToOwner:
					return owner.GetDataType(ownerContext);

				default:
					throw new Exception("Internal error in GetDataFilterDestinationType()");
			}
		}

		/// <summary>
		/// The function updates the internal cache of data filter convertion behaviour 
		/// variables. Returns true if the conversion was successful, false otherwise.
		/// </summary>
		/// <param name="direction">Direction in which to perform the conversion</param>
		/// <param name="sourceVal">Source value to convert.</param>
		/// <param name="destType">Destination data type.</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="ownerContext">The context of the owner.</param>
		/// <returns></returns>
		private bool UpdateDataFilterCache(ConversionDirection direction, object sourceVal, Type destType, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// dfCache is created only when a DataFilter is assigned. This method is reached only
			// after that check, so it relies on the cache being non-null.
			DataFilterCache cache = this.dfCache;
			DefaultableBoolean canHandle;
			if (this.IsInEditMode)
				canHandle = cache.CanHandle[(int)direction];
			else
				canHandle = DefaultableBoolean.Default;

			// While editing, a slot already decided as True or False is reused as long as the
			// source value equals the last one seen for that direction. Outside edit mode the slot
			// is treated as Default, so the filter is asked every time. For example, two
			// EditorToOwner reads of the same edit value during one session call
			// DataFilter.Convert only once.
			bool sourceValChanged = !object.Equals(sourceVal, cache.LastSourceValue[(int)direction]);

			// Update the DataFilter cache variables, if necessary
			if (canHandle == DefaultableBoolean.Default || sourceValChanged)
			{
				// Attempt to convert with the data filter
				EditorDataFilterConvertArgs args = new EditorDataFilterConvertArgs(direction, sourceVal, destType, this, owner, ownerContext);

				object val;
				try
				{
					val = this.DataFilter.Convert(args);
				}
				catch (Exception e)
				{
					// Any exception from a custom filter is wrapped in a DataFilterException, so
					// callers see one exception type for filter failures. The cache slot is left
					// as it was before the call.
					throw new DataFilterException("Error in custom data filter: Convert(...) throws an exception.", e);
				}

				if (args.Handled)
				{
					cache.CanHandle[(int)direction] = DefaultableBoolean.True;
					cache.LastIsValid[(int)direction] = args.IsValid;

					cache.LastConvertedValue[(int)direction] = val; // Set even if invalid, could be we want to show junk text or something
				}
				else
					cache.CanHandle[(int)direction] = DefaultableBoolean.False;

				// The source value is recorded whether or not the filter handled it. A later call
				// with an equal value then reuses the True or False decision instead of asking the
				// filter again.
				cache.LastSourceValue[(int)direction] = sourceVal;
			}

			// Return indicating that we can/can't handle it.
			if (cache.CanHandle[(int)direction] == DefaultableBoolean.True)
				return true;

			if (cache.CanHandle[(int)direction] == DefaultableBoolean.False)
				return false;

			// This is reachable only with a Default slot, and the update block above always
			// replaces a Default slot with True or False before getting here.
			throw new Exception("Internal error: wrong behaviour in UpdateDataFilterCache(...).");
		}
		/// <summary>
		/// Convenience function to retrieve current display value.  Overriden implementations need not call the base.  This method is only invoked 
		/// when a display to editor conversion is being performed by the data filter machinary.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetDisplayValue()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns current editor value. Overriden implementations need not call the base.  This method is only invoked 
		/// when a editor to display or editor to owner conversion is being performed by the data filter machinary.
		/// </summary>
		/// <returns>Source value.</returns>
		protected virtual object GetEditorValue()
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Sets the internal value of the editor to the new value. Unconditionally accepts the change of value.
		/// </summary>
		/// <param name="newVal">New value</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetEditorValueInternal(object newVal)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Verifies that the value returned as a result of auto conversion and/or the one cooked by the data filter are valid. By default always returns true.
		/// Override this method to cater for your editor. The validMessage will be used when the data is invalid to provide the user feedback describing why 
		/// the data was invalid.
		/// </summary>
		/// <param name="direction">Conversion direction</param>
		/// <param name="destinationVal">The destination value being validated.</param>
		/// <param name="owner">The owner of the editor. See the Owner property of the EmbeddableUIElementBase instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the OwnerContext property of the EmbeddableUIElementBase instance.</param>
		/// <param name="message">Appropriate message indicating why the value is invalid.</param>
		/// <returns>True if the data is valid.</returns>
		protected virtual bool IsDestinationValueValid(ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
		{
			message = string.Empty;

			return true;
		}

		/// <summary>
		/// Performs the default converion. This function is called only if the data filter wasn't able to convert it.
		/// </summary>
		/// <param name="direction">Direction to convert to.</param>
		/// <param name="sourceVal">Source value.</param>
		/// <param name="destinationType">Data type to convert to.</param>
		/// <param name="isValidConversion">Whether the conversion was successful.</param>
		/// <param name="owner">The owner of the editor. See the Owner property of the EmbeddableUIElementBase instance.</param>
		/// <param name="ownerContext">The owner context of the editor. See the OwnerContext property of the EmbeddableUIElementBase instance.</param>
		/// <returns></returns>
		protected virtual object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			isValidConversion = true;
			return sourceVal;
		}
		#endregion Data Filter-related code

		#region ExpectedType

		public virtual Type ExpectedType
		{
			get
			{
				return null;
			}

			set
			{
				throw new NotImplementedException();
			}
		}

		#endregion ExpectedType

	} // EmbeddableEditorBase
}
