using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;

namespace Example
{
	/// <summary>
	/// A host control of the caller's own that uses ProgressBarEditor as an embeddable editor, as
	/// a program that shows a number as progress inside its own control writes it: its owner
	/// supplies a numeric value with its minimum and maximum, and its root element holds the
	/// element the editor makes for that owner.
	/// </summary>
	public class ProgressEditorHost : UltraControlBase
	{
		private HostUIElement root;
		private ValueOwner owner;
		private ProgressBarEditor editor;

		private decimal value = 0m;
		private decimal minimum = 0m;
		private decimal maximum = 100m;

		public ProgressEditorHost()
		{
			this.owner = new ValueOwner( this );
			this.editor = new ProgressBarEditor( this.owner );
		}

		/// <summary>
		/// The editor that draws the value.
		/// </summary>
		public ProgressBarEditor Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// The owner that supplies the value to the editor.
		/// </summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The value the owner supplies.
		/// </summary>
		public decimal Value
		{
			get { return this.value; }
			set
			{
				if ( this.value != value )
				{
					this.value = value;
					this.ControlUIElement.DirtyChildElements();
				}
			}
		}

		/// <summary>
		/// The minimum the owner supplies.
		/// </summary>
		public decimal Minimum
		{
			get { return this.minimum; }
			set { this.minimum = value; this.ControlUIElement.DirtyChildElements(); }
		}

		/// <summary>
		/// The maximum the owner supplies.
		/// </summary>
		public decimal Maximum
		{
			get { return this.maximum; }
			set { this.maximum = value; this.ControlUIElement.DirtyChildElements(); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root || this.root.Disposed )
					this.root = new HostUIElement( this );

				return this.root;
			}
		}

		#region HostUIElement

		private class HostUIElement : ControlUIElementBase
		{
			private ProgressEditorHost host;
			internal EmbeddableUIElementBase EditorElement;

			public HostUIElement( ProgressEditorHost host ) : base( host, host )
			{
				this.host = host;
			}

			protected override void PositionChildElements()
			{
				// the editor makes its element for our owner, or brings the one it made before up to date
				this.EditorElement = this.host.editor.GetEmbeddableElement( this, this.host.owner, null, false, false, true, false, this.EditorElement );
				this.EditorElement.Rect = this.Rect;

				this.ChildElements.Clear();
				this.ChildElements.Add( this.EditorElement );
			}
		}

		#endregion HostUIElement

		#region ValueOwner

		// the owner: gives the editor the value, its range and this control
		private class ValueOwner : EmbeddableEditorOwnerBase
		{
			private ProgressEditorHost host;

			public ValueOwner( ProgressEditorHost host )
			{
				this.host = host;
			}

			public override bool DesignMode
			{
				get { return null != this.host.Site && this.host.Site.DesignMode; }
			}

			public override object GetValue( object ownerContext )
			{
				return this.host.value;
			}

			public override object GetMinValue( object ownerContext )
			{
				return this.host.minimum;
			}

			public override object GetMaxValue( object ownerContext )
			{
				return this.host.maximum;
			}

			public override Type GetDataType( object ownerContext )
			{
				return typeof( decimal );
			}

			public override bool IsNullable( object ownerContext )
			{
				return false;
			}

			public override Control GetControl( object ownerContext )
			{
				return this.host;
			}

			public override EmbeddableEditorBase GetEditor( object ownerContext )
			{
				return this.host.editor;
			}

			public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
			{
				return null != this.host.root ? this.host.root.EditorElement : null;
			}

			public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
			{
				borderStyle = UIElementBorderStyle.Solid;
				return true;
			}
		}

		#endregion ValueOwner
	}
}
