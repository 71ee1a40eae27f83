/*
 * Exercises the design-time side of the controls: the designers of a scroll bar and a progress bar
 * on a DesignSurface, the UITypeEditors of appearances and other properties, and the image preview
 * and image region helpers. PropertyEditing plays the property grid. Its Edit reads the value,
 * passes it through the editor's EditValue and writes back whatever comes out. Its DropDownControl
 * and ShowDialog show the editor's control and run the test's delegate as the user, so every
 * assertion about the editor's UI runs inside that call. Find locates controls by type and
 * predicate. WhenShown acts on dialogs that the code under test shows modally itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabs.Design;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class DesignTests
	{
		#region Hosts

		// The part of a property grid that a type editor talks to: the property being edited
		// and the editor service. The drop-down and the dialog show the editor's control,
		// hand it to the test's action (the user) and close it.
		internal class PropertyEditing : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private object instance;
			private PropertyDescriptor property;
			/// <summary>
			/// Runs once for each drop-down or dialog, while the editor's control is on screen; its
			/// asserts and clicks decide what EditValue returns.
			/// </summary>
			private Action<Control> user;
			/// <summary>
			/// Tests use these counts of service calls, for example to check that an editor never
			/// dropped down or that it closed its drop-down after a pick.
			/// </summary>
			internal int DropDowns, Dialogs, CloseDropDowns;

			internal PropertyEditing( object instance, string propertyName, Action<Control> user )
			{
				this.instance = instance;
				// The indexer gives null for an unknown name, so a misspelt property fails later,
				// in Editor or Edit, not here.
				this.property = TypeDescriptor.GetProperties( instance )[ propertyName ];
				this.user = user;
			}

			internal UITypeEditor Editor
			{
				// The cast expects an editor on the property or on its type; with none, GetEditor
				// gives null and the test fails at the first use.
				get { return (UITypeEditor)this.property.GetEditor( typeof( UITypeEditor ) ); }
			}

			// what the grid does when the user presses the property's button
			internal void Edit()
			{
				// This object is both the context and the service provider, so the editor's
				// request for IWindowsFormsEditorService reaches GetService below and comes back
				// to this object. The result is written back even when it is unchanged, so the
				// cancel tests depend on the editor returning the value it was given.
				object value = this.Editor.EditValue( this, this, this.property.GetValue( this.instance ) );
				this.property.SetValue( this.instance, value );
			}

			/// <summary>
			/// With no container, an editor that looks for site services through it finds nothing.
			/// </summary>
			public IContainer Container { get { return null; } }
			public object Instance { get { return this.instance; } }
			public PropertyDescriptor PropertyDescriptor { get { return this.property; } }
			public void OnComponentChanged() { }
			/// <summary>
			/// Answering true lets every editor that asks go ahead with its change.
			/// </summary>
			public bool OnComponentChanging() { return true; }

			public object GetService( Type serviceType )
			{
				// Only the editor service is offered; a request for any other service gets null.
				return serviceType == typeof( IWindowsFormsEditorService ) ? this : null;
			}

			/// <summary>
			/// Unlike a real grid's drop-down, this one does not wait for CloseDropDown: it returns
			/// as soon as the user delegate does, and CloseDropDown only counts calls.
			/// </summary>
			public void DropDownControl( Control control )
			{
				this.DropDowns++;
				using ( Form dropDown = new Form() )
				{
					dropDown.FormBorderStyle = FormBorderStyle.None;
					dropDown.ShowInTaskbar = false;
					// Sizing the form to the control before the control is docked to fill it keeps
					// the control at the size the editor chose.
					dropDown.ClientSize = control.Size;
					control.Dock = DockStyle.Fill;
					control.Visible = true;
					dropDown.Controls.Add( control );
					Input.Show( dropDown );
					this.user( control );
					// Taking the control out before the form is disposed keeps it from being
					// disposed along with the form, so the editor can still read its selection
					// after this method returns.
					dropDown.Controls.Remove( control );
				}
			}

			public void CloseDropDown()
			{
				this.CloseDropDowns++;
			}

			public DialogResult ShowDialog( Form dialog )
			{
				// The dialog is shown modelessly, so the user delegate runs at once and no nested
				// message loop is needed.
				this.Dialogs++;
				dialog.ShowInTaskbar = false;
				Input.Show( dialog );
				this.user( dialog );
				// A dialog that the user's clicks did not close is closed here; the result is
				// whatever DialogResult those clicks left on it.
				if ( dialog.Visible )
					dialog.Close();
				return dialog.DialogResult;
			}
		}

		// the first control of the type under the given one
		internal static T Find<T>( Control parent, Predicate<T> match ) where T : Control
		{
			// Depth first: each child is tested before its own children, and its children before
			// the next sibling, so the first match in that order wins.
			foreach ( Control child in parent.Controls )
			{
				T found = child as T;
				// A null predicate accepts the first control of the type.
				if ( null != found && ( null == match || match( found ) ) )
					return found;

				found = Find<T>( child, match );
				if ( null != found )
					return found;
			}

			// Null when nothing under the parent matches.
			return null;
		}

		// Acts on the first form of the type that opens (a modal dialog that the code under
		// test shows itself): the user's action runs inside the dialog's message loop.
		private static void WhenShown( Type formType, Action<Form> user )
		{
			// The handler has to be attached before the code under test shows the dialog; the
			// modal dialog's own message loop raises Application.Idle, and that is where the
			// handler finds it.
			EventHandler idle = null;
			idle = delegate
			{
				foreach ( Form form in Application.OpenForms )
				{
					if ( formType.IsInstanceOfType( form ) && form.Visible )
					{
						// Detaching before calling the user makes the action run only once, even
						// though the user's clicks cause more idle events. If no matching form
						// ever becomes visible, the handler stays attached.
						Application.Idle -= idle;
						user( form );
						return;
					}
				}
			};
			Application.Idle += idle;
		}

		#endregion Hosts

		#region Designers

		// A form being designed, with a scroll bar and a progress bar dropped on it (the forms
		// designer names what it creates); the designer's view is shown in the window.
		private static IDesignerHost DesignForm( DesignSurface surface, Form window, out UltraScrollBar bar, out UltraProgressBar progress )
		{
			IDesignerHost host = (IDesignerHost)surface.GetService( typeof( IDesignerHost ) );
			Form root = (Form)host.RootComponent;
			// CreateComponent sites and names the components, so the host creates their designers;
			// they show on the surface only once added to the root form's controls below.
			bar = (UltraScrollBar)host.CreateComponent( typeof( UltraScrollBar ), "ultraScrollBar1" );
			progress = (UltraProgressBar)host.CreateComponent( typeof( UltraProgressBar ), "ultraProgressBar1" );
			bar.SetBounds( 10, 10, 200, 17 );
			progress.SetBounds( 10, 40, 200, 20 );
			root.Controls.Add( bar );
			root.Controls.Add( progress );

			// The surface's view is the designer window; filling the test window with it gives the
			// designed controls real handles and screen positions.
			Control view = (Control)surface.View;
			view.Dock = DockStyle.Fill;
			window.Controls.Add( view );
			Input.Show( window );
			return host;
		}

		[Fact]
		public void DesignersOfScrollBarAndProgressBarOnADesignSurface()
		{
			using ( Form window = new Form() )
			using ( DesignSurface surface = new DesignSurface( typeof( Form ) ) )
			{
				UltraScrollBar bar;
				UltraProgressBar progress;
				IDesignerHost host = DesignForm( surface, window, out bar, out progress );
				UltraScrollBarDesigner barDesigner = (UltraScrollBarDesigner)host.GetDesigner( bar );
				UltraProgressBarDesigner progressDesigner = (UltraProgressBarDesigner)host.GetDesigner( progress );

				// the verbs: About and the custom property pages, each opening its dialog
				DesignerVerbCollection verbs = barDesigner.Verbs;
				// About comes first and the property page verb second.
				Assert.Equal( 2, verbs.Count );
				Assert.Equal( SR.GetString( "UltraControlDesignerVerbAbout" ), verbs[ 0 ].Text );
				Assert.Equal( SR.GetString( "UltraControlDesignerVerbCustomPropertyPage" ), verbs[ 1 ].Text );
				// Reading Verbs again must not add more verbs.
				Assert.Equal( 2, barDesigner.Verbs.Count );

				Form shown = null;
				// AboutDialog is shown modally by the verb, so the click that closes it has to
				// come from the idle handler; its first button is enough to dismiss it.
				WhenShown( typeof( AboutDialog ), delegate( Form dialog )
				{
					shown = dialog;
					Find<Button>( dialog, null ).PerformClick();
				} );
				verbs[ 0 ].Invoke();
				Assert.IsType<AboutDialog>( shown );

				shown = null;
				WhenShown( typeof( UltraPropertyPageDialog ), delegate( Form dialog )
				{
					shown = dialog;
					// The property page dialog is closed through its OK button, the one whose
					// DialogResult is OK.
					Find<Button>( dialog, delegate( Button b ) { return b.DialogResult == DialogResult.OK; } ).PerformClick();
				} );
				progressDesigner.Verbs[ 1 ].Invoke();
				Assert.IsType<UltraPropertyPageDialog>( shown );

				// an auto-sized scroll bar keeps its thickness: it can't be resized across its orientation
				bar.AutoSize = true;
				// Horizontal and auto-sized, the bar can only be stretched left and right;
				// vertical, only up and down; without AutoSize, in all four directions.
				Assert.Equal( SelectionRules.LeftSizeable | SelectionRules.RightSizeable, barDesigner.SelectionRules & SelectionRules.AllSizeable );
				bar.Orientation = Orientation.Vertical;
				Assert.Equal( SelectionRules.TopSizeable | SelectionRules.BottomSizeable, barDesigner.SelectionRules & SelectionRules.AllSizeable );
				bar.AutoSize = false;
				Assert.Equal( SelectionRules.AllSizeable, barDesigner.SelectionRules & SelectionRules.AllSizeable );

				// a new progress bar shows its formatted value rather than its name
				Assert.Equal( "ultraProgressBar1", progress.Text );
				progressDesigner.OnSetComponentDefaults();
				Assert.Equal( UltraProgressBar.LABEL_FORMATTED, progress.Text );
			}
		}

		[Fact]
		public void DesignTimeHitTestLeavesTheMouseToTheDesigner()
		{
			using ( Form window = new Form() )
			using ( DesignSurface surface = new DesignSurface( typeof( Form ) ) )
			{
				UltraScrollBar bar;
				UltraProgressBar progress;
				IDesignerHost host = DesignForm( surface, window, out bar, out progress );
				ISelectionService selection = (ISelectionService)surface.GetService( typeof( ISelectionService ) );

				// the scroll bar's arrows are not live at design time: a press selects the control
				UIElement arrow = ScrollBarTests.Find( bar, typeof( ScrollArrowUIElement ), delegate( UIElement e ) { return true; } );
				Point point = Input.Center( arrow.Rect );
				// False means the designer, not the control, handles the mouse at that point.
				Assert.False( HitTest( host.GetDesigner( bar ), bar.PointToScreen( point ) ) );
				Input.MouseDown( bar, point, MouseButtons.Left );
				Assert.Same( bar, selection.PrimarySelection );
				// The value is still 0, so the press reached the designer and did not scroll the
				// bar.
				Assert.Equal( 0, bar.Value );

				// Point (100, 10) lies inside the 200 by 20 progress bar.
				Assert.False( HitTest( host.GetDesigner( progress ), progress.PointToScreen( new Point( 100, 10 ) ) ) );
				Input.MouseDown( progress, new Point( 100, 10 ), MouseButtons.Left );
				Assert.Same( progress, selection.PrimarySelection );
			}
		}

		// the designer's answer to the forms designer: does the control take the mouse at this screen point
		private static bool HitTest( IDesigner designer, Point screenPoint )
		{
			// GetHitTest is protected on ControlDesigner, so it is reached by reflection and
			// called with a screen point.
			return (bool)typeof( ControlDesigner ).GetMethod( "GetHitTest", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
				.Invoke( designer, new object[] { screenPoint } );
		}

		#endregion Designers

		#region Appearance editors

		// a program's component that lends its image list to the appearances of a control
		private class ImageListOwner : IImageListProvider
		{
			/// <summary>
			/// The images are kept in the order of the colours, so image index 1 is the second
			/// colour given.
			/// </summary>
			private ImageList imageList = new ImageList();

			internal ImageListOwner( params Color[] colors )
			{
				foreach ( Color color in colors )
				{
					// Each colour becomes a solid 16 by 16 bitmap.
					Bitmap image = new Bitmap( 16, 16 );
					using ( Graphics g = Graphics.FromImage( image ) )
						g.Clear( color );
					this.imageList.Images.Add( image );
				}
			}

			public ImageList ImageList { get { return this.imageList; } }
		}

		[Fact]
		public void AppearanceEditorPicksFromTheHoldersCollection()
		{
			using ( UltraProgressBar progress = new UltraProgressBar() )
			{
				Appearance red = progress.Appearances.Add( "Red" );
				Appearance blue = progress.Appearances.Add( "Blue" );
				progress.Appearance = red;

				PropertyEditing editing = new PropertyEditing( progress, "Appearance", delegate( Control control )
				{
					DropDownListBox list = (DropDownListBox)control;
					// The list holds the holder's appearances in the order they were added, with
					// the current one selected.
					Assert.Equal( new object[] { red, blue }, new ArrayList( list.Items ).ToArray() );
					Assert.Same( red, list.SelectedItem );

					// the real pointer: the last item shows, where it is clicked
					Input.LeftButton( list, Input.Center( list.GetItemRectangle( 1 ) ), true );
					Input.LeftButton( list, Input.Center( list.GetItemRectangle( 1 ) ), false );
				} );
				Assert.IsType<AppearanceUITypeEditor>( editing.Editor );
				Assert.Equal( UITypeEditorEditStyle.DropDown, editing.Editor.GetEditStyle( editing ) );
				editing.Edit();

				// the holder links the control to the shared appearance
				Assert.Same( blue, ( (LinkedAppearance)progress.Appearance ).RootAppearance );
				// The editor closed its drop-down after the pick.
				Assert.NotEqual( 0, editing.CloseDropDowns );
			}
		}

		[Fact]
		public void GradientAndHatchStyleEditorsPickAStyleAndPaintItsSwatch()
		{
			Appearance appearance = new Appearance();
			appearance.BackColor = Color.White;
			appearance.BackColor2 = Color.Black;

			PropertyEditing gradient = new PropertyEditing( appearance, "BackGradientStyle", delegate( Control control )
			{
				DropDownListBox list = (DropDownListBox)control;
				Assert.Equal( DrawMode.OwnerDrawFixed, list.DrawMode );
				// Selecting a style and pressing Enter commits it.
				list.SelectedItem = GradientStyle.Vertical;
				Input.Key( list, Keys.Enter );
			} );
			Assert.IsType<GradientStyleEditor>( gradient.Editor );
			gradient.Edit();
			Assert.Equal( GradientStyle.Vertical, appearance.BackGradientStyle );

			// the swatch runs from the back color at the top to the second back color at the bottom
			using ( Bitmap swatch = Swatch( gradient, GradientStyle.Vertical ) )
			{
				// On the 20 by 20 swatch, row 1 is near the top and row 18 near the bottom, so one
				// reads near white and the other near black.
				Assert.True( swatch.GetPixel( 10, 1 ).GetBrightness() > 0.8f );
				Assert.True( swatch.GetPixel( 10, 18 ).GetBrightness() < 0.2f );
			}

			PropertyEditing hatch = new PropertyEditing( appearance, "BackHatchStyle", delegate( Control control )
			{
				DropDownListBox list = (DropDownListBox)control;
				list.SelectedItem = BackHatchStyle.Cross;
				Input.Key( list, Keys.Enter );
			} );
			Assert.IsType<BackHatchStyleEditor>( hatch.Editor );
			hatch.Edit();
			Assert.Equal( BackHatchStyle.Cross, appearance.BackHatchStyle );

			// a hatch of both colors
			using ( Bitmap swatch = Swatch( hatch, BackHatchStyle.Cross ) )
			{
				bool light = false, dark = false;
				// Row 10 has to contain both a light and a dark pixel somewhere along its width
				// for the hatch to show both colours.
				for ( int x = 0; x < swatch.Width; x++ )
				{
					float brightness = swatch.GetPixel( x, 10 ).GetBrightness();
					light |= brightness > 0.8f;
					dark |= brightness < 0.2f;
				}
				Assert.True( light && dark );
			}
		}

		// what the grid paints beside the value
		private static Bitmap Swatch( PropertyEditing editing, object value )
		{
			// The grid paints a swatch only for editors that say they support it.
			Assert.True( editing.Editor.GetPaintValueSupported( editing ) );
			Bitmap swatch = new Bitmap( 20, 20 );
			using ( Graphics g = Graphics.FromImage( swatch ) )
			{
				// The red background stays wherever the editor paints nothing, which the image
				// test checks for. The caller owns and disposes the returned bitmap.
				g.Clear( Color.Red );
				editing.Editor.PaintValue( new PaintValueEventArgs( editing, value, g, new Rectangle( 0, 0, 20, 20 ) ) );
			}
			return swatch;
		}

		[Fact]
		public void AppearanceImageEditorPicksAnImageFromTheImageList()
		{
			using ( UltraProgressBar progress = new UltraProgressBar() )
			{
				ImageListOwner owner = new ImageListOwner( Color.Red, Color.Green, Color.Blue );
				// This gives the appearances collection the owner's image list, so the editor
				// lists its three images and indices resolve against it.
				progress.Appearances.Initialize( owner );
				Appearance appearance = progress.Appearances.Add( "Pictured" );

				PropertyEditing editing = new PropertyEditing( appearance, "Image", delegate( Control control )
				{
					Form dialog = (Form)control;
					ListBox images = Find<ListBox>( dialog, null );
					Assert.Equal( 3, images.Items.Count );
					Button ok = (Button)dialog.AcceptButton;
					// OK stays disabled until an image is selected.
					Assert.False( ok.Enabled );
					images.SelectedIndex = 1;
					Assert.True( ok.Enabled );
					ok.PerformClick();
				} );
				Assert.IsType<AppearanceImageEditor>( editing.Editor );
				Assert.Equal( UITypeEditorEditStyle.Modal, editing.Editor.GetEditStyle( editing ) );
				editing.Edit();

				Assert.Equal( 1, editing.Dialogs );
				// The appearance stores the chosen index, 1, not the bitmap; GetImage resolves it
				// against the list to the green image.
				Assert.Equal( 1, appearance.Image );
				Assert.Equal( Color.Green.ToArgb(), ( (Bitmap)appearance.GetImage( owner.ImageList ) ).GetPixel( 8, 8 ).ToArgb() );

				// the grid's swatch for an image list index
				using ( Bitmap swatch = Swatch( editing, 1 ) )
					Assert.NotEqual( Color.Red.ToArgb(), swatch.GetPixel( 8, 8 ).ToArgb() );
			}
		}

		[Fact]
		public void AlphaLevelEditorSetsTheLevelWithItsTrackBar()
		{
			Appearance appearance = new Appearance();
			PropertyEditing editing = new PropertyEditing( appearance, "AlphaLevel", delegate( Control control )
			{
				TrackBar track = Find<TrackBar>( control, null );
				// The track bar spans 0 to 255, the range of an alpha level.
				Assert.Equal( 255, track.Maximum );
				track.Value = 128;

				// the preview shows the highlight color blended at that level over the control color
				Label preview = Find<Label>( control, null );
				using ( Bitmap bitmap = Input.Paint( preview ) )
				{
					Color blended = bitmap.GetPixel( 12, 12 );
					// A half-strength blend has to lie at least 20 away from each colour's red
					// component, somewhere between the two.
					Assert.InRange( blended.R, Math.Min( SystemColors.Control.R, SystemColors.Highlight.R ) + 20, Math.Max( SystemColors.Control.R, SystemColors.Highlight.R ) - 20 );
				}
			} );
			Assert.IsType<AlphaLevelEditor>( editing.Editor );
			editing.Edit();

			// The track bar's value lands in the short AlphaLevel unchanged.
			Assert.Equal( (short)128, appearance.AlphaLevel );
		}

		#endregion Appearance editors

		#region Other editors

		[Fact]
		public void ProgressBarValueEditorIsLimitedToMinimumAndMaximum()
		{
			using ( UltraProgressBar progress = new UltraProgressBar() )
			{
				progress.Minimum = 10;
				progress.Maximum = 50;
				progress.Value = 20;

				PropertyEditing editing = new PropertyEditing( progress, "Value", delegate( Control control )
				{
					TrackBar track = Find<TrackBar>( control, null );
					// The track bar takes its range and position from the progress bar: 10 to 50,
					// at 20.
					Assert.Equal( 10, track.Minimum );
					Assert.Equal( 50, track.Maximum );
					Assert.Equal( 20, track.Value );
					track.Value = 35;
				} );
				Assert.IsType<ProgressBarValueTypeEditor>( editing.Editor );
				editing.Edit();

				Assert.Equal( 35, progress.Value );
			}
		}

		[Fact]
		public void ScrollButtonTypesAreSetWithTheFlagForm()
		{
			// the scroll buttons of the example's tab strip, set in the property grid
			Example.TabStripInfo settings = new Example.TabStripInfo();
			PropertyEditing editing = new PropertyEditing( settings, "ScrollButtonTypes", delegate( Control control )
			{
				Form form = (Form)control;
				// The editor opens with the Specific option chosen and Next/Previous already
				// checked.
				Assert.True( Find<RadioButton>( form, delegate( RadioButton r ) { return r.Text == SR.GetString( "ScrollButtonTypesEditorSpecific" ); } ).Checked );
				Assert.True( Find<CheckBox>( form, delegate( CheckBox c ) { return c.Text == SR.GetString( "ScrollButtonTypesEditorNextPrevious" ); } ).Checked );
				Find<CheckBox>( form, delegate( CheckBox c ) { return c.Text == SR.GetString( "ScrollButtonTypesEditorFirstLast" ); } ).Checked = true;
				Find<CheckBox>( form, delegate( CheckBox c ) { return c.Text == SR.GetString( "ScrollButtonTypesEditorThumb" ); } ).Checked = true;
				// The form's button with no DialogResult ends the edit here; the counter below
				// shows the editor closed its drop-down once.
				Find<Button>( form, delegate( Button b ) { return b.DialogResult == DialogResult.None; } ).PerformClick();
			} );
			editing.Edit();

			// The checked boxes are combined into one flags value.
			Assert.Equal( ScrollButtonTypes.NextPrevious | ScrollButtonTypes.FirstLast | ScrollButtonTypes.Thumb, settings.ScrollButtonTypes );
			Assert.Equal( 1, editing.CloseDropDowns );
		}

		[Fact]
		public void EditorButtonsCollectionEditorAddsEachButtonType()
		{
			EditorWithText editor = new EditorWithText();
			PropertyEditing editing = new PropertyEditing( editor, "ButtonsRight", delegate( Control control )
			{
				Form form = (Form)control;
				ComboBox newItemTypes = Find<ComboBox>( form, null );
				Button add = Find<Button>( form, delegate( Button b ) { return b.Text == "Add"; } );
				// Each item of the combo box is one button type; adding every item in turn gives
				// one button of each type.
				for ( int i = 0; i < newItemTypes.Items.Count; i++ )
				{
					newItemTypes.SelectedIndex = i;
					add.PerformClick();
				}
				Find<Button>( form, delegate( Button b ) { return b.Text == "OK"; } ).PerformClick();
			} );
			Assert.IsType<EditorButtonsCollectionEditor>( editing.Editor );
			editing.Edit();

			// The order here is the combo box's order, since the buttons were added in that order.
			Type[] types = new Type[] { typeof( EditorButton ), typeof( DropDownEditorButton ), typeof( AutoRepeatEditorButton ), typeof( SpinEditorButton ), typeof( StateEditorButton ) };
			Assert.Equal( types.Length, editor.ButtonsRight.Count );
			for ( int i = 0; i < types.Length; i++ )
				Assert.IsType( types[ i ], editor.ButtonsRight[ i ] );
		}

		// a program's control that offers its value lists to the value list property of its editor
		private class ValueListHost : Control, IValueListsCollectionProvider
		{
			/// <summary>
			/// This collection is the one the value list editor lists.
			/// </summary>
			private ValueListsCollection valueLists = new ValueListsCollection( null );
			private IValueList valueList;

			public ValueListsCollection ValueLists { get { return this.valueLists; } }
			/// <summary>
			/// Implemented explicitly; it hands the editor this control.
			/// </summary>
			Control IValueListsCollectionProvider.Control { get { return this; } }

			/// <summary>
			/// The attribute gives the property its editor, the one PropertyEditing finds.
			/// </summary>
			[Editor( typeof( ValueListEditor ), typeof( UITypeEditor ) )]
			public IValueList ValueList
			{
				get { return this.valueList; }
				set { this.valueList = value; }
			}
		}

		[Fact]
		public void ValueListEditorPicksAValueListOfTheControl()
		{
			using ( Form form = new Form() )
			{
				ValueListHost host = new ValueListHost();
				form.Controls.Add( host );
				ValueList states = host.ValueLists.Add( "States" );
				ValueList sizes = host.ValueLists.Add( "Sizes" );
				host.ValueList = states;

				PropertyEditing editing = new PropertyEditing( host, "ValueList", delegate( Control control )
				{
					DropDownListBox list = (DropDownListBox)control;
					// The lists appear in the order they were added, followed by an entry for no
					// value list; the current list, States, is selected.
					Assert.Equal( new string[] { "States", "Sizes", SR.GetString( "ValueListNull" ) }, new string[] { list.Items[ 0 ].ToString(), list.Items[ 1 ].ToString(), list.Items[ 2 ].ToString() } );
					Assert.Equal( 0, list.SelectedIndex );
					// Clicking item 1 picks Sizes.
					Input.Click( list, Input.Center( list.GetItemRectangle( 1 ) ) );
				} );
				editing.Edit();
				Assert.Same( sizes, host.ValueList );

				editing = new PropertyEditing( host, "ValueList", delegate( Control control )
				{
					DropDownListBox list = (DropDownListBox)control;
					// The third entry clears the property to null.
					Input.Click( list, Input.Center( list.GetItemRectangle( 2 ) ) );
				} );
				editing.Edit();
				Assert.Null( host.ValueList );
			}
		}

		// a program's caption that may run over several lines
		private class Caption
		{
			private string text = "one line";

			/// <summary>
			/// The multi-line editor gives a plain TextBox to the drop-down.
			/// </summary>
			[Editor( typeof( MultiLineTextEditor ), typeof( UITypeEditor ) )]
			public string Text
			{
				get { return this.text; }
				set { this.text = value; }
			}
		}

		[Fact]
		public void MultiLineTextEditorEditsTextOfSeveralLines()
		{
			Caption caption = new Caption();
			PropertyEditing editing = new PropertyEditing( caption, "Text", delegate( Control control )
			{
				TextBox box = (TextBox)control;
				Assert.True( box.Multiline );
				Assert.Equal( "one line", box.Text );
				box.Text = "first line" + Environment.NewLine + "second line";
			} );
			editing.Edit();

			Assert.Equal( "first line" + Environment.NewLine + "second line", caption.Text );
		}

		// the Escape key as WinForms delivers it to the focused control
		private static void PressEscape( Control control )
		{
			// The key comes through PreProcessMessage, the path that dialog keys take, rather than
			// as a key event; reading Handle creates the handle if needed.
			Message message = Message.Create( control.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero );
			control.PreProcessMessage( ref message );
		}

		[Fact]
		public void EscapeOrCancelKeepsTheValue()
		{
			using ( UltraProgressBar progress = new UltraProgressBar() )
			{
				progress.Value = 20;
				PropertyEditing editing = new PropertyEditing( progress, "Value", delegate( Control control )
				{
					TrackBar track = Find<TrackBar>( control, null );
					// The track bar is moved to 70 and then Escape is pressed, so the progress bar
					// has to keep 20.
					track.Value = 70;
					PressEscape( track );
				} );
				editing.Edit();
				Assert.Equal( 20, progress.Value );
			}

			Caption caption = new Caption();
			PropertyEditing textEditing = new PropertyEditing( caption, "Text", delegate( Control control )
			{
				control.Text = "changed";
				PressEscape( control );
			} );
			textEditing.Edit();
			// Escape on the text box keeps the old text, even though the box's text was changed.
			Assert.Equal( "one line", caption.Text );

			Example.TabStripInfo settings = new Example.TabStripInfo();
			PropertyEditing flagsEditing = new PropertyEditing( settings, "ScrollButtonTypes", delegate( Control control )
			{
				Find<CheckBox>( control, delegate( CheckBox c ) { return c.Text == SR.GetString( "ScrollButtonTypesEditorThumb" ); } ).Checked = true;
				// Cancel keeps the flags at Next/Previous, even though Thumb was checked.
				Find<Button>( control, delegate( Button b ) { return b.DialogResult == DialogResult.Cancel; } ).PerformClick();
			} );
			flagsEditing.Edit();
			Assert.Equal( ScrollButtonTypes.NextPrevious, settings.ScrollButtonTypes );
		}

		[Fact]
		public void AppearanceEditorDropsDownOnlyWhenTheHolderHasAppearancesToPick()
		{
			using ( UltraProgressBar progress = new UltraProgressBar() )
			{
				AppearanceBase own = progress.Appearance;
				own.BackColor = Color.Red;

				// The delegate does nothing, since no drop-down is expected: the holder has no
				// appearances in its collection to pick from.
				PropertyEditing editing = new PropertyEditing( progress, "Appearance", delegate( Control control ) { } );
				editing.Edit();

				Assert.Equal( 0, editing.DropDowns );
				// Nothing was picked, so the property still holds the same appearance object.
				Assert.Same( own, progress.Appearance );
			}
		}

		#endregion Other editors

		#region Images

		[Fact]
		public void ImagePreviewShowsTheImageZoomedWithAGrid()
		{
			using ( Form form = new Form() )
			using ( Bitmap image = new Bitmap( 4, 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb ) )
			{
				using ( Graphics g = Graphics.FromImage( image ) )
					g.Clear( Color.Navy );
				image.SetPixel( 1, 2, Color.Yellow );

				ImagePreview preview = new ImagePreview();
				preview.Image = image;
				// With a 4 by 4 image, 42 pixels does not divide evenly, and the preview shrinks
				// to 40, ten screen pixels for each image pixel.
				preview.Size = new Size( 42, 42 );
				form.Controls.Add( preview );
				Input.Show( form );

				// each pixel of the image is a 10 by 10 square; the grid marks the squares' corners
				Assert.Equal( new Size( 40, 40 ), preview.Size );
				using ( Bitmap shown = Input.Paint( preview ) )
				{
					// Image pixel (1, 2) fills the square from 10 to 19 across and 20 to 29 down,
					// so (15, 25) is yellow; (25, 15) lies in pixel (2, 1), which is navy.
					Assert.Equal( Color.Yellow.ToArgb(), shown.GetPixel( 15, 25 ).ToArgb() );
					Assert.Equal( Color.Navy.ToArgb(), shown.GetPixel( 25, 15 ).ToArgb() );
					// (30, 10) is where the grid lines cross between squares, so it is not navy.
					Assert.NotEqual( Color.Navy.ToArgb(), shown.GetPixel( 30, 10 ).ToArgb() );
				}
			}
		}

		[Fact]
		public void ImageRegionIsTheRegionOfTheNonTransparentPixels()
		{
			using ( Bitmap image = new Bitmap( 10, 8 ) )
			using ( Graphics g = Graphics.FromImage( image ) )
			{
				g.Clear( Color.Magenta );
				// Blue covers columns 2 to 4 and rows 1 to 4; green covers columns 6 and 7 and
				// rows 5 and 6.
				g.FillRectangle( Brushes.Blue, 2, 1, 3, 4 );
				g.FillRectangle( Brushes.Green, 6, 5, 2, 2 );

				// with no transparent color, the bottom left pixel's is taken
				using ( ImageRegion imageRegion = new ImageRegion( image ) )
				{
					Region region = imageRegion.Region;
					// The bottom-left pixel is magenta, so magenta is transparent. The bounds run
					// from column 2 to the end of column 7 and from row 1 to the end of row 6: 6
					// by 6 from (2, 1).
					Assert.Equal( new RectangleF( 2, 1, 6, 6 ), region.GetBounds( g ) );
					Assert.True( region.IsVisible( 2, 1 ) );
					Assert.True( region.IsVisible( 4, 4 ) );
					Assert.True( region.IsVisible( 7, 6 ) );
					// (5, 1) is just right of the blue block and (6, 4) is above the green one, so
					// both are outside the region.
					Assert.False( region.IsVisible( 5, 1 ) );
					Assert.False( region.IsVisible( 6, 4 ) );
				}

				// a premultiplied bitmap is read pixel by pixel, to the same region
				using ( Bitmap premultiplied = new Bitmap( 10, 8, System.Drawing.Imaging.PixelFormat.Format32bppPArgb ) )
				{
					using ( Graphics pg = Graphics.FromImage( premultiplied ) )
						pg.DrawImage( image, new Rectangle( 0, 0, 10, 8 ) );

					using ( Region region = ImageManager.CreateBitmapRegion( premultiplied, Color.Magenta ) )
					using ( Region expected = ImageManager.CreateBitmapRegion( image, Color.Magenta ) )
					{
						Assert.True( region.Equals( expected, g ) );
					}
				}
			}

			// A null bitmap is refused with an ArgumentNullException.
			Assert.Throws<ArgumentNullException>( delegate { ImageManager.CreateBitmapRegion( null, Color.Magenta ); } );
		}

		#endregion Images
	}
}
