using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class GridBagTests
	{
		private static Panel Child( int width, int height )
		{
			Panel panel = new Panel();
			panel.Size = new Size( width, height );
			return panel;
		}

		// A 300 x 200 container of four children in three columns and two rows:
		//   a (0,0) 50x20, top left
		//   b next in row 0, 60x20, weight x 1, filling the width, insets 5,2,5,2
		//   c next in row 0 and last in it, 40x30, weight x 2
		//   d (0,1) to the end of the row, 100x40 (at least 30x20), weight y 1, filling its cell less insets of 10
		//   h (5,5) 500x500, hidden: it takes no space
		// Preferred: columns 50, 70, 40 and rows 30, 60. The 140 pixels of extra width go
		// 1:2 to the columns of b and c, the 110 of extra height to the row of d.
		private class Grid : IDisposable
		{
			public Form Form = new Form();
			public LayoutContainer Container = new LayoutContainer();
			public Panel A = Child( 50, 20 ), B = Child( 60, 20 ), C = Child( 40, 30 ), D = Child( 100, 40 ), H = Child( 500, 500 );
			public GridBagConstraint ConstraintOfB;

			public Grid()
			{
				this.Container.SetBounds( 0, 0, 300, 200 );
				// extra container room goes to the columns and rows by their weights
				this.Container.LayoutManager.ExpandToFitWidth = true;
				this.Container.LayoutManager.ExpandToFitHeight = true;
				this.D.MinimumSize = new Size( 30, 20 );
				this.H.Visible = false;
				this.Form.ClientSize = new Size( 400, 300 );
				this.Form.Controls.Add( this.Container );

				// kept in a field so tests can change it and compare it with the one stored
				this.ConstraintOfB = new GridBagConstraint( GridBagConstraintConstants.Relative, 0, 1, 1, 1f, 0f, AnchorType.Center, FillType.Horizontal, new Insets( 5, 2, 5, 2 ) );

				this.Container.Add( this.A, new GridBagConstraint( 0, 0, 1, 1, 0f, 0f, AnchorType.TopLeft, FillType.None, null ) );
				this.Container.Add( this.B, this.ConstraintOfB );
				this.Container.Add( this.C, new GridBagConstraint( GridBagConstraintConstants.Relative, 0, GridBagConstraintConstants.Remainder, 1, 2f, 0f, AnchorType.Center, FillType.None, null ) );
				this.Container.Add( this.D, new GridBagConstraint( 0, 1, GridBagConstraintConstants.Remainder, 1, 0f, 1f, AnchorType.Center, FillType.Both, new Insets( 10, 10, 10, 10 ) ) );
				this.Container.Add( this.H, new GridBagConstraint( 5, 5, 1, 1 ) );

				Input.Show( this.Form );
				Application.DoEvents();
			}

			public void Dispose()
			{
				this.Form.Dispose();
			}
		}

		#region Lay out items

		[Fact]
		public void LaysItemsOutWhereTheirConstraintsSay()
		{
			using ( Grid grid = new Grid() )
			{
				Assert.Equal( new Rectangle( 0, 0, 50, 20 ), grid.A.Bounds );
				// b's column starts at 50, plus a left inset of 5 gives 55; its width is 117 - 5 -
				// 5 = 107; in a row of 30 a height of 20 is centred at 5
				Assert.Equal( new Rectangle( 55, 5, 107, 20 ), grid.B.Bounds );
				// c is centred in its 133 wide column starting at 167: 167 + (133 - 40) / 2 = 213
				Assert.Equal( new Rectangle( 213, 0, 40, 30 ), grid.C.Bounds );
				// d's row starts at 30, plus an inset of 10 gives 40; 300 - 20 and 170 - 20 give
				// 280 x 150
				Assert.Equal( new Rectangle( 10, 40, 280, 150 ), grid.D.Bounds );

				// without ExpandToFitWidth the columns keep their preferred widths, at the left
				grid.Container.LayoutManager.ExpandToFitWidth = false;
				grid.Container.PerformLayout();
				// with columns of 50, 70 and 40, c starts at 120 and d spans 160 - 20 = 140
				Assert.Equal( new Rectangle( 55, 5, 60, 20 ), grid.B.Bounds );
				Assert.Equal( new Rectangle( 120, 0, 40, 30 ), grid.C.Bounds );
				Assert.Equal( new Rectangle( 10, 40, 140, 150 ), grid.D.Bounds );

				// shown, the hidden child takes its cell at (5,5): the grid, now larger than the
				// container, shrinks to it
				grid.H.Visible = true;
				// h's cell at (5,5) makes six columns and six rows
				Assert.Equal( 6, grid.Container.LayoutManager.ColumnWidths.Length );
				Assert.Equal( 6, grid.Container.LayoutManager.RowHeights.Length );
				Assert.Equal( new Point( 300, 200 ), new Point( grid.H.Right, grid.H.Bottom ) );
			}
		}

		[Fact]
		public void ExamplePageIsLaidOutAgainWhenTheFormIsResized()
		{
			using ( ExampleForm form = Input.ShowExample( "Grid-bag layout" ) )
			{

				Rectangle area = form.LayoutContainer.DisplayRectangle;
				Rectangle notes = form.NotesBox.Bounds;
				Rectangle cancel = form.LayoutCancelButton.Bounds;

				// Cancel last in the last row, at the right, OK next to it; the name box beside its label
				Assert.Equal( area.Right - 4, cancel.Right );
				Assert.Equal( area.Bottom - 4, cancel.Bottom );
				Assert.Equal( cancel.Left - 8, form.LayoutOkButton.Right );
				Assert.Equal( form.NameLabel.Right + 8, form.NameBox.Left );
				Assert.Equal( area.Right - 4, form.NameBox.Right );

				form.ClientSize = new Size( form.ClientSize.Width + 100, form.ClientSize.Height + 50 );
				Application.DoEvents();

				// the notes take the extra room; the buttons keep their size and stay at the corner
				Assert.Equal( new Rectangle( notes.X, notes.Y, notes.Width + 100, notes.Height + 50 ), form.NotesBox.Bounds );
				Assert.Equal( new Rectangle( cancel.X + 100, cancel.Y + 50, cancel.Width, cancel.Height ), form.LayoutCancelButton.Bounds );
			}
		}

		#endregion Lay out items

		#region Measure

		[Fact]
		public void MeasuresAgreeWithTheLayout()
		{
			using ( Grid grid = new Grid() )
			{
				GridBagLayoutManager manager = grid.Container.LayoutManager;
				ILayoutContainer container = grid.Container;

				Assert.Equal( new int[] { 50, 70, 40 }, manager.ColumnWidths );
				Assert.Equal( new int[] { 30, 60 }, manager.RowHeights );
				// 50 + 70 + 40 by 30 + 60
				Assert.Equal( new Size( 160, 90 ), manager.CalculatePreferredSize( container, null ) );

				// the minimum: b's insets, d's minimum and insets spread over the columns by weight
				Assert.Equal( new Size( 50, 44 ), manager.CalculateMinimumSize( container, null ) );

				GridBagLayoutItemDimensionsCollection dimensions = manager.GetLayoutItemDimensions( container, null );
				// the 140 extra pixels split 1:2 as 47 and 93, so 70 + 47 = 117 and 40 + 93 = 133;
				// the 110 extra go to row 1, 60 + 110 = 170
				Assert.Equal( new int[] { 50, 117, 133 }, dimensions.ColumnDims );
				Assert.Equal( new int[] { 30, 170 }, dimensions.RowDims );

				GridBagLayoutItemDimensions c = dimensions[ grid.Container.GetLayoutItem( grid.C ) ];
				Assert.Equal( 2, c.OriginX );
				Assert.Equal( 0, c.OriginY );
				Assert.Equal( 1, c.SpanX );
				Assert.Equal( grid.C.Bounds, c.Bounds );

				GridBagLayoutItemDimensions d = dimensions[ grid.Container.GetLayoutItem( grid.D ) ];
				Assert.Equal( 0, d.OriginX );
				Assert.Equal( 3, d.SpanX );
				Assert.Equal( grid.D.Bounds, d.Bounds );

				Assert.Equal( grid.B.Bounds, dimensions[ grid.Container.GetLayoutItem( grid.B ) ].Bounds );
				Assert.False( dimensions.Exists( grid.Container.GetLayoutItem( grid.H ) ) );

				// a changed constraint counts once the layout is invalidated
				grid.ConstraintOfB.Insets = new Insets( 20, 2, 20, 2 );
				// the old widths stay cached until the layout is invalidated
				Assert.Equal( new int[] { 50, 70, 40 }, manager.ColumnWidths );
				manager.InvalidateLayout();
				// insets of 20 on each side make b's column 60 + 40 = 100 and the width 190
				Assert.Equal( new int[] { 50, 100, 40 }, manager.ColumnWidths );
				Assert.Equal( new Size( 190, 90 ), manager.CalculatePreferredSize( container, null ) );
				// the 110 extra pixels split 1:2 make b's column 100 + 37 = 137; less the insets
				// that is 97, starting at 50 + 20 = 70
				Assert.Equal( new Rectangle( 70, 5, 97, 20 ), manager.GetLayoutItemDimensions( container, null )[ grid.Container.GetLayoutItem( grid.B ) ].Bounds );
			}
		}

		#endregion Measure

		#region Constraints

		[Fact]
		public void WrongConstraintsAreRefused()
		{
			using ( Grid grid = new Grid() )
			{
				GridBagLayoutManager manager = grid.Container.LayoutManager;
				// the count before the refused calls, to show they added nothing
				int count = manager.LayoutItems.Count;

				// a constraint of another type, or null, is refused with the parameter named
				ArgumentException e = Assert.Throws<ArgumentException>( delegate { manager.LayoutItems.Add( grid.Container.GetLayoutItem( grid.A ), "column 0" ); } );
				Assert.Equal( "constraint", e.ParamName );
				Assert.Throws<ArgumentException>( delegate { manager.LayoutItems.SetConstraint( grid.Container.GetLayoutItem( grid.B ), new Rectangle( 0, 0, 1, 1 ) ); } );
				Assert.Throws<ArgumentException>( delegate { manager.LayoutItems.Add( grid.Container.GetLayoutItem( grid.C ), null ); } );

				// nothing changed
				Assert.Equal( count, manager.LayoutItems.Count );
				Assert.Same( grid.ConstraintOfB, manager.LayoutItems.GetConstraint( grid.Container.GetLayoutItem( grid.B ) ) );

				// these negative values are out of range
				Assert.Throws<ArgumentOutOfRangeException>( delegate { grid.ConstraintOfB.OriginX = -2; } );
				Assert.Throws<ArgumentOutOfRangeException>( delegate { grid.ConstraintOfB.SpanY = -3; } );
			}
		}

		#endregion Constraints
	}
}
