// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names a custom property page of a component: its tab caption and the type of the
	/// control that shows it.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;
		private string controlTypeName;

		/// <summary>Creates the attribute for a page control type.</summary>
		public UltraPropertyPageAttribute( string tabCaption, Type ultraPropControlType )
			: this( tabCaption, null != ultraPropControlType ? ultraPropControlType.AssemblyQualifiedName : null )
		{
		}

		/// <summary>Creates the attribute for a page control named by type name.</summary>
		public UltraPropertyPageAttribute( string tabCaption, string ultraPropControlType )
		{
			this.tabCaption = tabCaption;
			this.controlTypeName = ultraPropControlType;
		}

		/// <summary>The caption of the page's tab.</summary>
		public virtual string TabCaption
		{
			get { return this.tabCaption; }
		}

		/// <summary>The type name of the page control.</summary>
		public string ControlTypeName
		{
			get { return this.controlTypeName; }
		}
	}

	/// <summary>
	/// The custom property pages of a control: a tab per UltraPropertyPageAttribute of the
	/// control's type, after a tab with a property grid of the control.
	/// </summary>
	public class UltraPropertyPageDialog : Form
	{
		/// <summary>Creates the dialog for the control.</summary>
		public UltraPropertyPageDialog( Control control )
		{
			this.Text = null != control ? control.GetType().Name + " Properties" : "Properties";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 400, 420 );

			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;

			TabPage gridPage = new TabPage( "Properties" );
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = control;
			gridPage.Controls.Add( grid );
			tabs.TabPages.Add( gridPage );

			if ( null != control )
			{
				foreach ( UltraPropertyPageAttribute page in control.GetType().GetCustomAttributes( typeof( UltraPropertyPageAttribute ), true ) )
				{
					Type pageType = null != page.ControlTypeName ? Type.GetType( page.ControlTypeName ) : null;

					if ( null == pageType || !typeof( Control ).IsAssignableFrom( pageType ) )
						continue;

					TabPage tabPage = new TabPage( page.TabCaption );
					Control pageControl = (Control)Activator.CreateInstance( pageType );
					pageControl.Dock = DockStyle.Fill;
					tabPage.Controls.Add( pageControl );
					tabs.TabPages.Add( tabPage );
				}
			}

			Button closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.DialogResult = DialogResult.OK;
			closeButton.Dock = DockStyle.Bottom;

			this.Controls.Add( tabs );
			this.Controls.Add( closeButton );
			this.AcceptButton = closeButton;
		}
	}
}
