/*
 * Exercises the progress bar control and the progress bar editor in real windows: each test shows
 * a form, changes value, range, label format or appearance, and then checks the resulting value,
 * the count of ValueChanged raises, the text the element draws, or the painted pixels. The private
 * helpers reach the control's ProgressBarUIElement through the element search in ScrollBarTests.
 * DrawnText repaints before it reads the text. CheckFill and CheckLabel read a painted bitmap back
 * and compare colours by ARGB value. The tests that use the example form take the bar, its label,
 * the step button and the editor host from that form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Xunit;
using ProgressBarStyle = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle;

namespace Infragistics.Win.Tests
{
	public class ProgressBarTests
	{
		// the text the progress bar element shows, once the control has painted
		private static string DrawnText( Control control )
		{
			// Refresh repaints the control at once, so the element's text matches the latest
			// value, range and label settings before it is read.
			control.Refresh();
			// Any ProgressBarUIElement matches, and the first one the depth-first search meets is
			// the one read.
			ProgressBarUIElement element = (ProgressBarUIElement)ScrollBarTests.Find( control, typeof( ProgressBarUIElement ), delegate( UIElement e ) { return true; } );
			return element.Text;
		}

		private static Rectangle ProgressArea( Control control )
		{
			// RectInsideBorders is the area the fill runs in; CheckFill and CheckLabel measure
			// lengths and sample pixels inside it.
			return ScrollBarTests.Find( control, typeof( ProgressBarUIElement ), delegate( UIElement e ) { return true; } ).RectInsideBorders;
		}

		private static bool SameColor( Color expected, Color actual )
		{
			// Colours are compared by ARGB because Color equality also compares named-colour
			// state, so Color.Blue would not equal the same blue read back from a bitmap.
			return expected.ToArgb() == actual.ToArgb();
		}

		#region Show progress

		[Fact]
		public void StepButtonOfTheExampleAdvancesTheBarAndItsLabel()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Progress bar" ) )
			{

				UltraProgressBar bar = form.ProgressBar;
				// Invariant culture keeps the drawn text and the label text independent of the
				// machine's culture settings.
				bar.FormatInfo = CultureInfo.InvariantCulture;
				int changes = 0;
				bar.ValueChanged += delegate { changes++; };

				// The test clicks twice, so the checks below expect two steps and exactly two
				// ValueChanged raises.
				Input.Click( form.StepButton, new Point( 5, 5 ) );
				Input.Click( form.StepButton, new Point( 5, 5 ) );

				Assert.Equal( 2 * bar.Step, bar.Value );
				Assert.Equal( 2, changes );
				Assert.Equal( "10 % done", form.ProgressLabel.Text );
				// The bar draws only the percent, while the example's own label adds a suffix.
				Assert.Equal( "10 %", DrawnText( bar ) );
			}
		}

		[Fact]
		public void ValueMovesByStepAndIncrementWithinTheRangeAndRaisesValueChanged()
		{
			using ( Form form = new Form() )
			{
				UltraProgressBar bar = new UltraProgressBar();
				bar.SetBounds( 10, 10, 300, 24 );
				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				int changes = 0;
				bar.ValueChanged += delegate { changes++; };

				// Raising Minimum to 10 moves Value from 0 to 10, yet the count of 3 below shows
				// that this move raises no ValueChanged.
				bar.Minimum = 10;
				bar.Maximum = 60;
				Assert.Equal( 10, bar.Value );
				bar.Step = 15;

				// Trace: 10 + 15 = 25, then 25 + 20 = 45, then 45 + 100 = 145, which is clamped to
				// the maximum 60; that makes three changes.
				bar.PerformStep();
				Assert.Equal( 25, bar.Value );
				bar.IncrementValue( 20 );
				Assert.Equal( 45, bar.Value );
				bar.IncrementValue( 100 );
				Assert.Equal( 60, bar.Value );
				Assert.Equal( 3, changes );

				// at the maximum a step changes nothing
				bar.PerformStep();
				Assert.Equal( 60, bar.Value );
				Assert.Equal( 3, changes );

				// −1000 is clamped to the minimum 10, then 30 is set directly: two more changes,
				// five in all.
				bar.IncrementValue( -1000 );
				Assert.Equal( 10, bar.Value );
				bar.Value = 30;
				Assert.Equal( 30, bar.Value );
				Assert.Equal( 5, changes );

				// a smaller maximum pulls the value down with it
				bar.Maximum = 20;
				Assert.Equal( 20, bar.Value );
			}
		}

		[Fact]
		public void LabelExpandsItsTokensWithPercentFormatAndFormatInfo()
		{
			using ( Form form = new Form() )
			{
				UltraProgressBar bar = new UltraProgressBar();
				bar.SetBounds( 10, 10, 400, 24 );
				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
				format.PercentDecimalSeparator = ",";
				format.PercentSymbol = "pct";

				// Maximum is set before Minimum so that raising Minimum to 1000 never passes the
				// old maximum of 100, which OutOfRangeValuesAndBoundsAreRefused shows is refused.
				bar.Maximum = 3000;
				bar.Minimum = 1000;
				// With range 1000..3000 and value 1500: 500 is completed of a range of 2000, which
				// is 25 %, and 1500 remains, which is 75 %.
				bar.Value = 1500;
				bar.FormatInfo = format;
				bar.PercentFormat = "P1";

				// P1 with the custom separator and symbol turns 25 % into 25,0 pct.
				bar.Text = "[Formatted]";
				Assert.Equal( "25,0 pct", DrawnText( bar ) );

				bar.Text = "[Value] in [Minimum]..[Maximum], [Completed] of [Range], [Remaining] left";
				Assert.Equal( "1500 in 1000..3000, 500 of 2000, 1500 left", DrawnText( bar ) );

				// [Percent] and [RemainingPercent] come out as whole numbers with no symbol, while
				// [RemainingFormatted] uses PercentFormat and FormatInfo, as [Formatted] does.
				bar.Text = "[Percent]% / [RemainingPercent]% ([RemainingFormatted])";
				Assert.Equal( "25% / 75% (75,0 pct)", DrawnText( bar ) );

				// a format that a decimal can't take falls back to the default one
				bar.PercentFormat = "X";
				bar.Text = "[Formatted]";
				// The fallback still uses the custom percent symbol but shows no decimal places.
				Assert.Equal( "25 pct", DrawnText( bar ) );

				// Hiding the text empties both the drawn text and what the static FormatText
				// returns for this bar.
				bar.TextVisible = false;
				Assert.Equal( string.Empty, DrawnText( bar ) );
				Assert.Equal( string.Empty, UltraProgressBar.FormatText( bar, "[Value]" ) );
			}
		}

		[Fact]
		public void OutOfRangeValuesAndBoundsAreRefused()
		{
			using ( Form form = new Form() )
			{
				UltraProgressBar bar = new UltraProgressBar();
				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				// The defaults are 0..100 with value 0. Each assignment below breaks that range or
				// names an undefined style, and the asserts that follow show that none of them
				// changed anything.
				Assert.Throws<ArgumentOutOfRangeException>( delegate { bar.Value = 101; } );
				Assert.Throws<ArgumentOutOfRangeException>( delegate { bar.Minimum = 200; } );
				Assert.Throws<ArgumentOutOfRangeException>( delegate { bar.Maximum = -5; } );
				Assert.Throws<InvalidEnumArgumentException>( delegate { bar.Style = (ProgressBarStyle)7; } );
				Assert.Equal( 0, bar.Value );
				Assert.Equal( 0, bar.Minimum );
				Assert.Equal( 100, bar.Maximum );
			}
		}

		#endregion Show progress

		#region Styles, orientations and percent settings

		/// <summary>
		/// Runs once for each style and orientation pair, so continuous and segmented fills are
		/// both checked along both axes.
		/// </summary>
		[Theory]
		[InlineData( ProgressBarStyle.Continuous, Orientation.Horizontal )]
		[InlineData( ProgressBarStyle.Segmented, Orientation.Horizontal )]
		[InlineData( ProgressBarStyle.Continuous, Orientation.Vertical )]
		[InlineData( ProgressBarStyle.Segmented, Orientation.Vertical )]
		public void StylesAndOrientationsPaintTheFillAndThePercentSettings( ProgressBarStyle style, Orientation orientation )
		{
			using ( Form form = new Form() )
			{
				UltraProgressBar bar = new UltraProgressBar();
				bool vertical = Orientation.Vertical == orientation;
				// The bar is long along its orientation, so CheckFill has many pixels to walk.
				bar.SetBounds( 10, 10, vertical ? 30 : 200, vertical ? 200 : 30 );
				bar.Style = style;
				bar.Orientation = orientation;
				bar.Appearance.BackColor = Color.White;
				bar.FillAppearance.BackColor = Color.Blue;

				// past half way the fill turns red and the rest yellow; past 90 % (added first) the fill is green
				bar.PercentSettings.Add( 90m ).FillAppearance.BackColor = Color.Green;
				PercentSetting half = bar.PercentSettings.Add( 50m );
				half.FillAppearance.BackColor = Color.Red;
				half.Appearance.BackColor = Color.Yellow;

				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				// At 30 % no setting is reached, so the bar's own blue fill and white back show.
				bar.Value = 30;
				CheckFill( bar, style, 30, Color.Blue, Color.White );
				CheckLabel( bar, Color.Blue, Color.White );

				bar.Value = 70;
				CheckFill( bar, style, 70, Color.Red, Color.Yellow );
				CheckLabel( bar, Color.Red, Color.Yellow );

				// only the setting with the highest percent reached applies: it sets no back colour
				bar.Value = 95;
				// The white here is the bar's own Appearance back colour, used wherever the
				// setting that applies gives none.
				CheckFill( bar, style, 95, Color.Green, Color.White );
			}
		}

		// Walks along the progress area, one pixel in from its edge (away from the label):
		// before the percent only fill (and, segmented, the gaps between segments), past it none.
		private static void CheckFill( UltraProgressBar bar, ProgressBarStyle style, int percent, Color fill, Color back )
		{
			using ( Bitmap bitmap = Input.Paint( bar ) )
			{
				Rectangle area = ProgressArea( bar );
				bool vertical = Orientation.Vertical == bar.Orientation;
				int length = vertical ? area.Height : area.Width;
				// For an area 200 pixels long at 70 %, filledLength is 140. Pixels 0 to 99 (140 −
				// 200/5) must be fill or back, pixels 100 to 140 go unchecked because they hold
				// the partly drawn last segment and the edge, and pixels from 141 on must be back.
				int filledLength = length * percent / 100;
				int fills = 0, gaps = 0;

				for ( int i = 0; i < length; i++ )
				{
					// Vertical bars fill from the bottom, so i counts up from the bottom row;
					// horizontal bars fill from the left.
					Color pixel = vertical
						? bitmap.GetPixel( area.Left + 1, area.Bottom - 1 - i )
						: bitmap.GetPixel( area.Left + i, area.Top + 1 );

					// the segmented fill stops at the last whole segment
					if ( i < filledLength - length / 5 )
					{
						if ( SameColor( fill, pixel ) )
							fills++;
						else if ( SameColor( back, pixel ) )
							gaps++;
						else
							Assert.Fail( string.Format( "{0} at {1} in the filled part", pixel, i ) );
					}
					else if ( i >= filledLength + 1 )
						Assert.True( SameColor( back, pixel ), string.Format( "{0} at {1} past the fill", pixel, i ) );
				}

				// Every case needs some fill. A continuous fill must show no back-coloured pixel
				// in the checked part, while a segmented one must show some.
				Assert.True( fills > 0 );

				if ( ProgressBarStyle.Segmented == style )
					Assert.True( gaps > 0, "no gaps between the segments" );
				else
					Assert.Equal( 0, gaps );
			}
		}

		// The label, across the middle of the bar, is drawn in neither colour.
		private static void CheckLabel( UltraProgressBar bar, Color fill, Color back )
		{
			using ( Bitmap bitmap = Input.Paint( bar ) )
			{
				Rectangle area = ProgressArea( bar );
				int label = 0;

				// Only the middle half of the area in each direction is scanned, and more than 10
				// pixels in neither colour count as a drawn label.
				for ( int x = area.Left + area.Width / 4; x < area.Right - area.Width / 4; x++ )
					for ( int y = area.Top + area.Height / 4; y < area.Bottom - area.Height / 4; y++ )
						if ( !SameColor( fill, bitmap.GetPixel( x, y ) ) && !SameColor( back, bitmap.GetPixel( x, y ) ) )
							label++;

				Assert.True( label > 10, "no label" );
			}
		}

		#endregion Styles, orientations and percent settings

		#region ProgressBarEditor as an editor

		[Fact]
		public void EditorRendersTheNumericValueItsOwnerSupplies()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Progress bar" ) )
			{

				Example.EditorHostControl host = form.ProgressEditorHost;
				// A new Appearance is assigned first and then given the red back colour that the
				// pixel checks look for.
				form.ProgressEditor.FillAppearance = new Appearance();
				form.ProgressEditor.FillAppearance.BackColor = Color.Red;
				// The drawn text shows 1500 of 2000, which drops the fraction. At 75 % the fill
				// reaches the pixel at 70 % of the width but not the one at 80 %.
				host.Value = 1500.4m;

				Assert.Equal( "1500 of 2000 bytes", DrawnText( host ) );
				Assert.IsType<ProgressBarEmbeddableUIElement>( host.EditorElement );

				// the fill covers three quarters of the element
				using ( Bitmap bitmap = Input.Paint( host ) )
				{
					Rectangle area = ProgressArea( host );
					Assert.True( SameColor( Color.Red, bitmap.GetPixel( area.Left + area.Width * 70 / 100, area.Top + 1 ) ) );
					Assert.False( SameColor( Color.Red, bitmap.GetPixel( area.Left + area.Width * 80 / 100, area.Top + 1 ) ) );
				}

				// the example's step button moves the host's value with the bar
				Input.Click( form.StepButton, new Point( 5, 5 ) );
				// One step leaves the host at 100 rather than adding to its earlier 1500.4.
				Assert.Equal( 100m, host.Value );
				Assert.Equal( "100 of 2000 bytes", DrawnText( host ) );
			}
		}

		[Fact]
		public void EditorRendersNumbersOnlyAndFormatsThemThroughItsOwner()
		{
			ProgressBarEditor editor = new ProgressBarEditor();

			using ( Example.EditorHostControl host = new Example.EditorHostControl( editor ) )
			{
				// The owner supplies the data type and bounds that the editor reads; with a
				// minimum of 0 and a maximum of 200, the value 50 is 25 %.
				host.Owner.DataType = typeof( decimal );
				host.Owner.MinValue = 0m;
				Assert.True( editor.CanRenderType( typeof( decimal ) ) );
				Assert.False( editor.CanRenderType( typeof( DateTime ) ) );

				host.Owner.MaxValue = 200m;
				editor.Label = "[Value]/[Maximum] [Percent]%";
				Assert.Equal( "50/200 25%", editor.DataValueToText( 50m, host.Owner, null ) );

				// LabelVisible set to false empties the text, as TextVisible does on the control.
				editor.LabelVisible = false;
				Assert.Equal( string.Empty, editor.DataValueToText( 50m, host.Owner, null ) );
			}
		}

		#endregion ProgressBarEditor as an editor
	}
}
