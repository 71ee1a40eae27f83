using System;

namespace Infragistics.Win
{
	#region EditorDataFilterConvertArgs

	/// <summary>
	/// Passed to <see cref="IEditorDataFilter.Convert"/>: describes a value that an editor is about
	/// to convert, and carries back whether the data filter handled the conversion and whether the
	/// converted value is valid.
	/// </summary>
	/// <remarks>
	/// <p class="body">A data filter that converts the value sets <see cref="Handled"/> to true and
	/// returns the converted value from <see cref="IEditorDataFilter.Convert"/>; if the value cannot
	/// be converted to something valid it also sets <see cref="IsValid"/> to false. When
	/// <see cref="Handled"/> is left false the editor converts the value itself.</p>
	/// </remarks>
	public class EditorDataFilterConvertArgs
	{
		#region Private Variables

		/// <summary>
		/// Inputs for one conversion. They have no setters, so an instance describes exactly one
		/// request.
		/// </summary>
		private ConversionDirection			direction;
		private object						value;
		private Type						destinationType;
		private EmbeddableEditorBase		editor;
		private EmbeddableEditorOwnerBase	owner;
		private object						ownerContext;
		/// <summary>
		/// Starts false, so a filter that ignores the call leaves the conversion to the editor.
		/// </summary>
		private bool						handled = false;
		/// <summary>
		/// Starts true, so a filter only needs to change this when it rejects the value it returns.
		/// </summary>
		private bool						isValid = true;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="EditorDataFilterConvertArgs"/>.
		/// </summary>
		/// <param name="direction">The direction of the conversion.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destinationType">The type the value is to be converted to.</param>
		/// <param name="editor">The editor performing the conversion.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The owner context of the value.</param>
		public EditorDataFilterConvertArgs( ConversionDirection direction, object value, Type destinationType,
			EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// Everything except the two result flags is fixed here. A filter reports back only
			// through Handled and IsValid.
			this.direction			= direction;
			this.value				= value;
			this.destinationType	= destinationType;
			this.editor				= editor;
			this.owner				= owner;
			this.ownerContext		= ownerContext;
		}

		#endregion Constructor

		#region Properties

		#region Direction

		/// <summary>
		/// Returns the direction of the conversion.
		/// </summary>
		public ConversionDirection Direction
		{
			get { return this.direction; }
		}

		#endregion Direction

		#region Value

		/// <summary>
		/// Returns the value to convert.
		/// </summary>
		public object Value
		{
			get { return this.value; }
		}

		#endregion Value

		#region DestinationType

		/// <summary>
		/// Returns the type the value is to be converted to.
		/// </summary>
		public Type DestinationType
		{
			get { return this.destinationType; }
		}

		#endregion DestinationType

		#region Editor

		/// <summary>
		/// Returns the editor performing the conversion.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		#endregion Editor

		#region Owner

		/// <summary>
		/// Returns the owner of the editor.
		/// </summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		#endregion Owner

		#region OwnerContext

		/// <summary>
		/// Returns the owner context of the value.
		/// </summary>
		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		#endregion OwnerContext

		#region Handled

		/// <summary>
		/// Gets or sets whether the data filter converted the value. Defaults to false, in which
		/// case the editor converts the value itself.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			// Setting true means the value returned from Convert is used instead of the editor's
			// own conversion.
			set { this.handled = value; }
		}

		#endregion Handled

		#region IsValid

		/// <summary>
		/// Gets or sets whether the value returned by the data filter is a valid value. Defaults to
		/// true. Only used when <see cref="Handled"/> is true.
		/// </summary>
		public bool IsValid
		{
			get { return this.isValid; }
			set { this.isValid = value; }
		}

		#endregion IsValid

		#endregion Properties
	}

	#endregion EditorDataFilterConvertArgs
}
