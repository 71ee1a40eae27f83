using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Example
{
	public partial class ExampleForm
	{
		#region Editors page

		/// <summary>
		/// A text editor in a host of the example's own, with buttons on both sides.
		/// </summary>
		public EditorHostControl TextEditor;

		/// <summary>
		/// The text editor's left button: it clears the value.
		/// </summary>
		public EditorButton ClearButton;

		/// <summary>
		/// The text editor's right button: it shows the value in the label below.
		/// </summary>
		public EditorButton ShowButton;

		/// <summary>
		/// The text editor's spin button: it steps through the words of the drop down list.
		/// </summary>
		public SpinEditorButton SpinButton;

		/// <summary>
		/// The text editor's state button: when checked, the text is shown in capitals.
		/// </summary>
		public StateEditorButton CapitalsButton;

		/// <summary>
		/// The text editor's drop down button, which drops down the list of words.
		/// </summary>
		public DropDownEditorButton WordsButton;

		/// <summary>
		/// The list of words the drop down button drops down.
		/// </summary>
		public ListBox WordList;

		/// <summary>
		/// The label that the right button and the text editor's value write to.
		/// </summary>
		public Label EditorLabel;

		/// <summary>
		/// An image renderer in a host of the example's own.
		/// </summary>
		public EditorHostControl ImageRenderer;

		partial void AddEditorsPage()
		{
			TabPage page = this.AddPage( "Editors" );

			this.TextEditor = new EditorHostControl();
			this.TextEditor.SetBounds( 10, 10, 360, 22 );
			this.TextEditor.Owner.NullText = "(no text)";
			this.TextEditor.Value = "Some text";

			this.ClearButton = new EditorButton( "Clear" );
			this.ClearButton.Text = "X";
			this.TextEditor.ButtonsLeft.Add( this.ClearButton );

			this.ShowButton = new EditorButton( "Show" );
			this.ShowButton.Text = "...";
			this.SpinButton = new SpinEditorButton( "Spin" );
			this.CapitalsButton = new StateEditorButton( "Capitals" );
			this.CapitalsButton.Text = "Aa";
			this.CapitalsButton.DisplayStyle = StateButtonDisplayStyle.StateButton;
			this.WordsButton = new DropDownEditorButton( "Words" );
			this.TextEditor.ButtonsRight.Add( this.ShowButton );
			this.TextEditor.ButtonsRight.Add( this.SpinButton );
			this.TextEditor.ButtonsRight.Add( this.CapitalsButton );
			this.TextEditor.ButtonsRight.Add( this.WordsButton );

			this.WordList = new ListBox();
			this.WordList.Size = new Size( 150, 80 );
			this.WordList.Items.AddRange( new object[] { "alpha", "beta", "gamma", "delta" } );
			this.WordList.Click += new EventHandler( this.OnWordListClick );
			this.WordsButton.Control = this.WordList;

			this.TextEditor.EditorButtonClick += new EditorButtonEventHandler( this.OnEditorButtonClick );
			this.TextEditor.EditorSpinButtonClick += new SpinButtonClickEventHandler( this.OnEditorSpinButtonClick );
			this.TextEditor.AfterEditorButtonCheckStateChanged += new EditorButtonEventHandler( this.OnCapitalsChanged );
			this.TextEditor.ValueChanged += new EventHandler( this.OnTextEditorValueChanged );

			this.EditorLabel = new Label();
			this.EditorLabel.SetBounds( 10, 40, 360, 20 );

			this.ImageRenderer = new EditorHostControl( new EmbeddableImageRenderer() );
			this.ImageRenderer.SetBounds( 10, 70, 64, 64 );
			this.ImageRenderer.Value = ExampleForm.CreateImage( 48 );

			page.Controls.Add( this.TextEditor );
			page.Controls.Add( this.EditorLabel );
			page.Controls.Add( this.ImageRenderer );
		}

		/// <summary>
		/// Draws a square image of the given size: a circle in a frame.
		/// </summary>
		public static Bitmap CreateImage( int size )
		{
			Bitmap image = new Bitmap( size, size );

			using ( Graphics g = Graphics.FromImage( image ) )
			{
				g.Clear( Color.LightYellow );
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.FillEllipse( Brushes.SteelBlue, 4, 4, size - 8, size - 8 );
				g.DrawRectangle( Pens.Black, 0, 0, size - 1, size - 1 );
			}

			return image;
		}

		private void OnEditorButtonClick( object sender, EditorButtonEventArgs e )
		{
			if ( e.Button == this.ClearButton )
				this.TextEditor.Value = null;
			else if ( e.Button == this.ShowButton )
				this.EditorLabel.Text = string.Format( "The value is {0}", this.TextEditor.Value );
		}

		private void OnEditorSpinButtonClick( object sender, SpinButtonClickEventArgs e )
		{
			// a null value (after the Clear button) spins from the list's start
			int index = null != this.TextEditor.Value ? this.WordList.Items.IndexOf( this.TextEditor.Value ) : -1;

			if ( e.ButtonType == SpinButtonItem.NextItem )
				index = Math.Min( index + 1, this.WordList.Items.Count - 1 );
			else if ( e.ButtonType == SpinButtonItem.PreviousItem )
				index = Math.Max( index - 1, 0 );

			this.TextEditor.Value = this.WordList.Items[ index ];
		}

		private void OnCapitalsChanged( object sender, EditorButtonEventArgs e )
		{
			this.TextEditor.ExitEditMode( true );
			this.TextEditor.Owner.CharacterCasing = this.CapitalsButton.Checked ? CharacterCasing.Upper : CharacterCasing.Normal;
			this.TextEditor.Refresh();
		}

		private void OnWordListClick( object sender, EventArgs e )
		{
			if ( null != this.WordList.SelectedItem )
				this.TextEditor.Value = this.WordList.SelectedItem;

			this.WordsButton.CloseUp();
		}

		private void OnTextEditorValueChanged( object sender, EventArgs e )
		{
			this.EditorLabel.Text = string.Format( "Changed to {0}", this.TextEditor.Value );
		}

		#endregion Editors page
	}
}
