using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Example
{
	public partial class ExampleForm
	{
		#region Layout page

		/// <summary>
		/// The container that lays the layout page out with a GridBagLayoutManager.
		/// </summary>
		public LayoutContainer LayoutContainer;

		/// <summary>
		/// The controls of the layout page: a name and notes with their labels, and two buttons.
		/// </summary>
		public Label NameLabel, NotesLabel;
		public TextBox NameBox, NotesBox;
		public Button LayoutOkButton, LayoutCancelButton;

		partial void AddLayoutPage()
		{
			TabPage page = this.AddPage( "Grid-bag layout" );

			this.LayoutContainer = new LayoutContainer();
			this.LayoutContainer.Dock = DockStyle.Fill;
			this.LayoutContainer.Padding = new Padding( 8 );

			// the extra width goes to the column of the boxes, the extra height to the notes
			GridBagLayoutManager manager = this.LayoutContainer.LayoutManager;
			manager.ExpandToFitWidth = true;
			manager.ExpandToFitHeight = true;

			this.NameLabel = new Label();
			this.NameLabel.Text = "Name:";
			this.NameLabel.Size = new Size( 50, 20 );

			this.NameBox = new TextBox();
			this.NameBox.Size = new Size( 150, 20 );

			this.NotesLabel = new Label();
			this.NotesLabel.Text = "Notes:";
			this.NotesLabel.Size = new Size( 50, 20 );

			this.NotesBox = new TextBox();
			this.NotesBox.Multiline = true;
			this.NotesBox.Size = new Size( 150, 60 );
			this.NotesBox.MinimumSize = new Size( 80, 40 );

			this.LayoutOkButton = new Button();
			this.LayoutOkButton.Text = "OK";
			this.LayoutOkButton.Size = new Size( 75, 24 );

			this.LayoutCancelButton = new Button();
			this.LayoutCancelButton.Text = "Cancel";
			this.LayoutCancelButton.Size = new Size( 75, 24 );

			Insets insets = new Insets( 4, 4, 4, 4 );

			// row 0: the label in the first column, the box next to it to the end of the row
			this.LayoutContainer.Add( this.NameLabel, new GridBagConstraint( 0, 0, 1, 1, 0f, 0f, AnchorType.Left, FillType.None, insets ) );
			this.LayoutContainer.Add( this.NameBox, new GridBagConstraint( GridBagConstraintConstants.Relative, 0, GridBagConstraintConstants.Remainder, 1, 1f, 0f, AnchorType.Left, FillType.Horizontal, insets ) );

			// row 1: the notes take all the room there is
			this.LayoutContainer.Add( this.NotesLabel, new GridBagConstraint( 0, 1, 1, 1, 0f, 0f, AnchorType.TopLeft, FillType.None, insets ) );
			this.LayoutContainer.Add( this.NotesBox, new GridBagConstraint( 1, 1, GridBagConstraintConstants.Remainder, 1, 1f, 1f, AnchorType.Center, FillType.Both, insets ) );

			// row 2: the buttons at the right, OK at the right of the column that takes the extra
			// width, Cancel next to it, last in the row
			this.LayoutContainer.Add( this.LayoutOkButton, new GridBagConstraint( 1, 2, 1, 1, 1f, 0f, AnchorType.Right, FillType.None, insets ) );
			this.LayoutContainer.Add( this.LayoutCancelButton, new GridBagConstraint( GridBagConstraintConstants.Relative, 2, GridBagConstraintConstants.Remainder, 1, 0f, 0f, AnchorType.Right, FillType.None, insets ) );

			page.Controls.Add( this.LayoutContainer );
		}

		#endregion Layout page
	}
}
