using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides tooltip settings information to the <see cref="UltraToolTipManager"/>.
	/// </summary>
	public struct ToolTipInfo
	{
		#region Private Members

		/// <summary>
		/// ToolTipInfo is a struct, so assignment and argument passing copy every field, and a
		/// setter called on a copy leaves the original unchanged. Font, Margins, the editor objects
		/// and the context are references and stay shared between copies.
		/// </summary>
		private Color backColor;
		private Color foreColor;
		private Font font;
		private ToolTipBorderStyle borderStyle;
		private Margins margins;
		private string toolTipText;
		private Point location;
		private Rectangle exclusionRect;
		private Size size;
		private int maxWidth;
		private DefaultableBoolean excludeX;
		private DefaultableBoolean excludeY;
		private DefaultableBoolean adjustLeft;
		private DefaultableBoolean adjustTop;
		private DefaultableBoolean adjustWidth;
		private DefaultableBoolean calculateEmbeddableEditorSize;
		private EmbeddableEditorBase editor;
		private EmbeddableEditorOwnerBase editorOwner;
		private object editorOwnerContext;
		private bool alignRight;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mousePosition">The mouse position used to determine the location.</param>
        public ToolTipInfo(System.Drawing.Point mousePosition)
		{
			// A value made with default(ToolTipInfo) or new ToolTipInfo() skips this constructor.
			// Its fields then hold zero or null rather than the values set below, and alignRight
			// is false regardless of system settings.
			this.backColor = Color.Empty;
			this.foreColor = Color.Empty;
			this.font = null;
			this.borderStyle = ToolTipBorderStyle.Solid;
			this.margins = null;
			this.toolTipText = null;

			// Location starts 20 pixels below the mouse. Example: a mouse at (100, 50) gives (100,
			// 70). Offset changes the field in place, which only works because it is called on the
			// field and not on a copy returned by the Location property.
			this.location = mousePosition;
			this.location.Offset(0, 20);

			this.exclusionRect = Rectangle.Empty;
			this.size = Size.Empty;
			// 0 is the starting value. The MaxWidth setter stores any int as given, so the
			// positive-value rule in its remarks is left to callers.
			this.maxWidth = 0;
			this.excludeX = DefaultableBoolean.Default;
			this.excludeY = DefaultableBoolean.Default;
			this.adjustLeft = DefaultableBoolean.Default;
			this.adjustTop = DefaultableBoolean.Default;
			this.adjustWidth = DefaultableBoolean.Default;
			this.calculateEmbeddableEditorSize = DefaultableBoolean.Default;
			this.editor = null;
			this.editorOwner = null;
			this.editorOwnerContext = null;
			// Read once from the system setting at construction, so later changes to that setting
			// do not update an existing value.
			this.alignRight = System.Windows.Forms.SystemInformation.RightAlignedMenus;
		}

		#endregion Constructor

		#region Properties

		#region BackColor

		/// <summary>
		/// Gets/sets the background color for the tooltip.
		/// </summary>
		/// <remarks>This will override the colors specified in the <see cref="UltraToolTipInfo"/>.</remarks>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		#endregion BackColor

		#region ForeColor

		/// <summary>
		/// Gets/sets the foreground color for the tooltip.
		/// </summary>
		/// <remarks>This will override the colors specified in the <see cref="UltraToolTipInfo"/>.</remarks>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; }
		}

		#endregion ForeColor

		#region Font

		/// <summary>
		/// Gets/sets the <see cref="Font"/> for the tooltip.
		/// </summary>
		/// <remarks>This will override the font specified in the <see cref="UltraToolTipInfo"/>.</remarks>
		public Font Font
		{
			get { return this.font; }
			set { this.font = value; }
		}

		#endregion Font

		#region BorderStyle

		/// <summary>
		/// Determines the <see cref="ToolTipBorderStyle"/> for the tooltip window.
		/// </summary>
		/// <remarks>This will override the border specified in the <see cref="UltraToolTipInfo"/>.</remarks>
		public ToolTipBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		#endregion BorderStyle

		#region Margins

		/// <summary>
		/// Gets/sets the <see cref="Margins"/> of the tooltip.
		/// </summary>
		/// <remarks>This will override the margins specified in the <see cref="UltraToolTipInfo"/> and must contain non-negative values.
		/// This is where the content of the tooltip is placed in relation to its border, if applicable.</remarks>
		public Margins Margins
		{
			get { return this.margins; }
			// Stored as given, with no check for the non-negative values the remarks ask for. Null
			// is the starting value.
			set { this.margins = value; }
		}

		#endregion Margins

		#region ToolTipText

		/// <summary>
		/// Gets/sets the text to display in the tooltip window.
		/// </summary>
		/// <remarks>This is required unless you are specifying an embeddable editor. This will override the text
		/// specified in the <see cref="UltraToolTipInfo"/>.</remarks>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			// Null is the starting value. Per the remarks, text is needed unless an editor is
			// supplied.
			set { this.toolTipText = value; }
		}

		#endregion ToolTipText

		#region Location

		/// <summary>
		/// Gets/sets the <see cref="Point"/> that specifies the location of the mouse when the
		/// tooltip was christened. This is used to determine the location of the tooltip window.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is used as the default location of the tooltip window. It is the top-left corner point of
		/// the tooltip window when it is displayed. This will override the location used to put the tooltip window when it is
		/// automatically displayed due to the mouse hovering over a control.</para>
		/// <para class="body">This value is usually obtained from the MouseEventArgs.X and MouseEventArgs.Y properties, but it can
		/// be manually modified to display the tooltip in a different position than what is determined by the MouseMove event.</para>
		/// </remarks>  
		public Point Location
		{
			get { return this.location; }
			// Setting this replaces the location computed in the constructor, and the 20-pixel
			// drop is not reapplied.
			set { this.location = value; }
		}

		#endregion Location

		#region AlignRight

		/// <summary>
		/// Gets/sets whether or not the tooltip should align to the right.
		/// </summary>
		public bool AlignRight
		{
			get { return this.alignRight; }
			set { this.alignRight = value; }
		}

		#endregion AlignRight

		#region ExclusionRect

		/// <summary>
		/// Gets/sets the <see cref="Rectangle"/> that defines the tooltip exclusion region to use.
		/// </summary>
		/// <seealso cref="UltraToolTipInfo.ExcludeX"/>
		/// <seealso cref="UltraToolTipInfo.ExcludeY"/>
		/// <remarks>
		/// <para class="body">The tooltip will be moved so as not to obscure this rectangle. If <see cref="UltraToolTipInfo.ExcludeX"/> or
		/// <see cref="UltraToolTipInfo.ExcludeY"/> is true then only the relevant area of the tooltip is used to prevent overlap, i.e. either the
		/// x or y axis. If both properties are false, the default is used which will move the tooltip so that no part of itself overlaps the rectangle.</para>
		/// </remarks>
		public Rectangle ExclusionRect
		{
			get { return this.exclusionRect; }
			// Rectangle.Empty is the starting value.
			set { this.exclusionRect = value; }
		}

		#endregion ExclusionRect

		#region Size

		/// <summary>
		/// Gets/sets the <see cref="Size"/> of the item for which the tooltip is being displayed.
		/// </summary>
		/// <remarks>If no value is specified the size of the control is used.</remarks>
		public Size Size
		{
			get { return this.size; }
			// Size.Empty is the starting value. The remarks say the control's size is then used.
			set { this.size = value; }
		}

		#endregion Size

		#region MaxWidth

		/// <summary>
		/// Determines whether the tooltip is allowed to be wider than its max width as calculated by the associated  <see cref="UltraToolTipInfo"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">This value must be a 32-bit positive integer. Only used when <see cref="UltraToolTipInfo.ToolTipTextFormatting"/>
		/// is <b>AllowCustomTextFormatting</b>.</para>
		/// </remarks>
		public int MaxWidth
		{
			get { return this.maxWidth; }
			set { this.maxWidth = value; }
		}

		#endregion MaxWidth

		#region ExcludeX

		/// <summary>
		/// Determines whether the SetTooltipLocation() method will ignore the x axis when calulating its output.
		/// This only applies when the <see cref="ExclusionRect"/> is provided as this is the primary consumer of this property.
		/// </summary>
		/// <remarks>
		/// <para class="body">If this is TRUE then it will only concern itself with the bounds on the y axis of the tooltip. Otherwise
		/// it will ignore the x axis.</para>
		/// </remarks>
		public DefaultableBoolean ExcludeX
		{
			get { return this.excludeX; }
			set { this.excludeX = value; }
		}

		#endregion ExcludeX

		#region ExcludeY

		/// <summary>
		/// Determines whether the SetTooltipLocation() method will ignore the y axis when calulating its output.
		/// This only applies when the <see cref="ExclusionRect"/> is provided as this is the primary consumer of this property.
		/// </summary>
		/// <remarks>
		/// <para class="body">If this is TRUE then it will only concern itself with the bounds on the x axis of the tooltip. Otherwise
		/// it will ignore the y axis.</para>
		/// </remarks>
		public DefaultableBoolean ExcludeY
		{
			get { return this.excludeY; }
			set { this.excludeY = value; }
		}

		#endregion ExcludeY

		#region AdjustWidth

		/// <summary>
		/// Indicates whether the tooltip's width should be sized to fit in the display area.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This only applies to <see cref="UltraToolTipInfo.ToolTipTextFormatting"/> of 
		/// <b>AllowCustomTextFormatting</b>. The <b>OnObjectSize</b> 
		/// value of the <see cref="UltraToolTipManager.AdjustWidth"/> is used for plain text tooltips since they do not wrap and thus can't adjust their width.</para>
		/// </remarks>
		public DefaultableBoolean AdjustWidth
		{
			get { return this.adjustWidth; }
			set { this.adjustWidth = value; }
		}

		#endregion AdjustWidth

		#region AdjustLeft

		/// <summary>
		/// Determines whether the SetTooltipLocation() method will adjust the left of the tooltip if it does not fit in the display area.
		/// </summary>
		public DefaultableBoolean AdjustLeft
		{
			get { return this.adjustLeft; }
			set { this.adjustLeft = value; }
		}

		#endregion AdjustLeft

		#region AdjustTop

		/// <summary>
		/// Determines whether the SetTooltipLocation() method will adjust the top of the tooltip if it does not fit in the display area.
		/// </summary>
		public DefaultableBoolean AdjustTop
		{
			get { return this.adjustTop; }
			set { this.adjustTop = value; }
		}

		#endregion AdjustTop

		#region CalculateEmbeddableEditorSize

		/// <summary>
		/// Determines whether the size of the editor should be calculated (as opposed to using the size of the associated control)
		/// for use when calculating the size of the tooltip.
		/// </summary>
		public DefaultableBoolean CalculateEmbeddableEditorSize
		{
			get { return this.calculateEmbeddableEditorSize; }
			set { this.calculateEmbeddableEditorSize = value; }
		}

		#endregion CalculateEmbeddableEditorSize

		#region EmbeddableEditorOwnerContext

		/// <summary>
		/// Gets/sets the <see cref="Object"/> which will provide context for getting the <see cref="EmbeddableEditorBase"/> during 
		/// calculation or initialization of the tooltip given the <see cref="EmbeddableEditorOwnerBase"/> specified by <see cref="EditorOwner"/>.
		/// </summary>
		/// <seealso cref="EditorOwner"/>
		/// <seealso cref="ToolTipInfo"/>
		/// <seealso cref="EmbeddableEditorOwnerBase"/>
		public object EditorOwnerContext
		{
			get { return this.editorOwnerContext; }
			// Stored as a plain object and not checked against EditorOwner.
			set { this.editorOwnerContext = value; }
		}

		#endregion EmbeddableEditorOwnerContext

		#region EmbeddableEditorOwner

		/// <summary>
		/// Gets/sets the <see cref="EmbeddableEditorOwnerBase"/> object which can provide the <see cref="EmbeddableEditorBase"/>
		/// given a context parameter passed to its <see cref="EmbeddableEditorOwnerBase.GetEditor"/> method.
		/// </summary>
		/// <seealso cref="EditorOwnerContext"/>
		/// <seealso cref="EmbeddableEditorBase"/>
		/// <seealso cref="ToolTipInfo"/>
		/// <seealso cref="EmbeddableEditorOwnerBase"/>
		public EmbeddableEditorOwnerBase EditorOwner
		{
			get { return this.editorOwner; }
			set { this.editorOwner = value; }
		}

		#endregion EmbeddableEditorOwner

		#region EmbeddableEditor

		/// <summary>
		/// Gets/sets the <see cref="EmbeddableEditorBase"/> that represents the desired element that should be displayed in the tooltip.
		/// This property can be used to display custom content, such as a number of formatted lines or other content (e.g. images) in the tooltip.
		/// </summary>
		/// <remarks>
		/// <p class="body">The editor can be shared among multiple tooltip infos and owners.</p>
		/// <p class="note"><b>Note:</b> The value of the <see cref="Editor"/> property will always take precedence over the <see cref="EditorOwner"/>.</p>
		/// </remarks>
		/// <seealso cref="EditorOwnerContext"/>
		/// <seealso cref="EditorOwner"/>
		/// <seealso cref="EmbeddableEditorBase"/>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
			// The remarks give Editor precedence over EditorOwner. Nothing here clears one when
			// the other is set, so both can hold values at once.
			set { this.editor = value; }
		}

		#endregion EmbeddableEditor

		#endregion Properties
	}
}
