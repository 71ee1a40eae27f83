/*
 * Tests the managers that control registered with a parent: DockingAreaManager reorders docked
 * children by priority level, MdiParentManager allows one tabbed MDI manager per form, and
 * InkProviderManager lets a form's ink provider add a pen button to the editors inside it. The
 * nested classes provide the registered parts. Registration goes through static methods, so each
 * test undoes its own registrations. The last test checks XPThemes reporting no theme and the
 * Office 2003 colours taken from the system colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class DockingAndThemeTests
	{
		// a docked control of the caller's own, kept in its place by its priority level
		private class DockedPanel : Panel, IDockingArea
		{
			private int level;

			public DockedPanel( int level, DockStyle dock )
			{
				this.level = level;
				this.Dock = dock;
				this.Height = 20;
			}

			/// <summary>
			/// The level is exposed only through the docking interface, which is what the manager
			/// reads to order the children.
			/// </summary>
			int IDockingArea.PriorityLevel { get { return this.level; } }
		}

		// the tabbed MDI manager of the caller's own
		private class TabbedMdiManager : ITabbedMdiManager
		{
		}

		[Fact]
		public void DockedControlsFollowTheirPriorityLevelsAfterLayout()
		{
			using ( Form form = new Form() )
			{
				form.ClientSize = new Size( 300, 200 );
				// Registering before the controls are added lets the manager order them as they
				// arrive.
				DockingAreaManager.RegisterDockingAreaParent( form );

				Panel fill = new Panel();
				fill.Dock = DockStyle.Fill;
				DockedPanel window = new DockedPanel( DockingAreaManager.PRIORITY_LEVEL_DOCKED_WINDOW, DockStyle.Top );
				DockedPanel toolbar = new DockedPanel( DockingAreaManager.PRIORITY_LEVEL_TOOLBAR_HORIZONTAL, DockStyle.Top );
				StatusBar status = new StatusBar();
				DropIndicatorControl indicator = new DropIndicatorControl();

				form.Controls.Add( indicator );
				form.Controls.Add( status );
				form.Controls.Add( toolbar );
				form.Controls.Add( fill );
				form.Controls.Add( window );
				Input.Show( form );
				form.PerformLayout();

				// the controls of the lowest level come first, so they dock last, farthest from the edge
				Assert.Equal( new Control[] { fill, window, toolbar, status, indicator }, Children( form ) );
				Assert.Equal( 0, toolbar.Top );
				Assert.Equal( toolbar.Bottom, window.Top );
				Assert.Equal( window.Bottom, fill.Top );
				Assert.Equal( status.Top, fill.Bottom );
				Assert.Equal( form.ClientSize.Height, status.Bottom );

				DockingAreaManager.UnregisterDockingAreaParent( form );
			}
		}

		[Fact]
		public void AParentStaysManagedUntilUnregisteredAsOftenAsRegistered()
		{
			using ( Panel parent = new Panel() )
			{
				DockingAreaManager.RegisterDockingAreaParent( parent );
				DockingAreaManager.RegisterDockingAreaParent( parent );
				// Registered twice and unregistered once, the parent is still managed.
				DockingAreaManager.UnregisterDockingAreaParent( parent );

				DockedPanel high = new DockedPanel( 300, DockStyle.Top );
				DockedPanel low = new DockedPanel( 200, DockStyle.Top );
				parent.Controls.Add( high );
				parent.Controls.Add( low );
				parent.PerformLayout();
				// Level 200 is moved in front of level 300, although it was added after it.
				Assert.Equal( new Control[] { low, high }, Children( parent ) );

				DockingAreaManager.UnregisterDockingAreaParent( parent );
				DockedPanel lowest = new DockedPanel( 100, DockStyle.Top );
				parent.Controls.Add( lowest );
				parent.PerformLayout();
				// After the second unregister, level 100 is no longer sorted ahead; it stays last,
				// where it was added.
				Assert.Equal( new Control[] { low, high, lowest }, Children( parent ) );
			}
		}

		private static Control[] Children( Control parent )
		{
			// Copying to an array lets Assert.Equal compare the order element by element.
			Control[] children = new Control[ parent.Controls.Count ];
			parent.Controls.CopyTo( children, 0 );
			return children;
		}

		[Fact]
		public void AFormHasOneTabbedMdiManagerAtATime()
		{
			using ( Form form = new Form() )
			{
				ITabbedMdiManager manager = new TabbedMdiManager();
				ITabbedMdiManager other = new TabbedMdiManager();

				MdiParentManager.RegisterTabbedMdiManager( manager, form );
				// Registering the same manager again is accepted.
				MdiParentManager.RegisterTabbedMdiManager( manager, form );
				Assert.True( MdiParentManager.HasTabbedMdiManager( form ) );
				// A different manager is refused while one is registered, and so is unregistering
				// one that is not registered.
				Assert.Throws<NotSupportedException>( delegate { MdiParentManager.RegisterTabbedMdiManager( other, form ); } );
				Assert.Throws<InvalidOperationException>( delegate { MdiParentManager.UnregisterTabbedMdiManager( other, form ); } );
				Assert.Throws<ArgumentNullException>( delegate { MdiParentManager.RegisterTabbedMdiManager( null, form ); } );
				Assert.Throws<ArgumentNullException>( delegate { MdiParentManager.UnregisterTabbedMdiManager( manager, null ); } );

				// Once the first manager is unregistered, the form accepts another.
				MdiParentManager.UnregisterTabbedMdiManager( manager, form );
				MdiParentManager.RegisterTabbedMdiManager( other, form );
				Assert.Same( other, MdiParentManager.GetTabbedMdiManager( form ) );
				MdiParentManager.UnregisterTabbedMdiManager( other, form );
				Assert.False( MdiParentManager.HasTabbedMdiManager( form ) );
				Assert.Null( MdiParentManager.GetTabbedMdiManager( form ) );
			}
		}

		// a Tablet PC ink component of the caller's own: it gives the editors of its container its
		// pen button and raises its input panel when the button is pressed
		private class InkProvider : IInkProvider
		{
			public bool RecognitionAvailable = true;
			public InkEditorPopupButtonUIElement PoppedUpFrom;
			private Bitmap pen = new Bitmap( 12, 12 );

			public InkEditorPopupButtonUIElement GetInkEditorPopupButtonUIElement( UIElement parentElement, UIElement previousElement )
			{
				// Reusing the previous element keeps the same button object from one layout to the
				// next, which lets the test check that the panel popped up from the button it
				// found.
				InkEditorPopupButtonUIElement button = previousElement as InkEditorPopupButtonUIElement;
				if ( null == button )
					button = new InkEditorPopupButtonUIElement( parentElement, this.pen, UIElementButtonType.PushButton );
				return button;
			}

			public Size GetInkEditorPopupButtonSize( Size maximumSize )
			{
				// The button is 16 wide and as tall as the space offered.
				return new Size( 16, maximumSize.Height );
			}

			public Size GetInkEditorPopupButtonSize( Size maximumSize, EmbeddableEditorOwnerBase owner, object ownerContext )
			{
				return this.GetInkEditorPopupButtonSize( maximumSize );
			}

			/// <summary>
			/// Popping up records the button, and closing clears it; IsUltraPenInputPanelPoppedUp
			/// depends on that field.
			/// </summary>
			public void PopupUltraPenInputPanel( InkEditorPopupButtonUIElement inkEditorPopupButtonElement ) { this.PoppedUpFrom = inkEditorPopupButtonElement; }
			public void CloseUltraPenInputPanel( bool applyChanges ) { this.PoppedUpFrom = null; }
			public bool IsUltraPenInputPanelPoppedUp { get { return null != this.PoppedUpFrom; } }
			public bool IsVisible { get { return true; } }
			public EmbeddableEditorBase CurrentEditor { get { return null; } }
			public bool IsInkRecognitionAvailable { get { return this.RecognitionAvailable; } }
			public ShowInkButton ShowInkButton { get { return ShowInkButton.WhenInkAvailable; } }
			public bool ShouldMaskedEditElementExcludePopupButtonRect( EmbeddableElementDisplayStyle displayStyle, object ownerContext ) { return true; }
		}

		private static UIElement InkButton( Control control )
		{
			// Returns the first pen button element in the control, or null when it has none.
			return ScrollBarTests.Find( control, typeof( InkEditorPopupButtonUIElement ), delegate( UIElement e ) { return true; } );
		}

		[Fact]
		public void AnEditorOfAnInkContainerShowsThePenButtonAndRaisesTheInkPanel()
		{
			using ( Form form = new Form() )
			{
				Example.EditorHostControl editor = new Example.EditorHostControl();
				editor.SetBounds( 10, 10, 200, 22 );
				editor.Value = "ink";
				form.Controls.Add( editor );
				InkProvider provider = new InkProvider();
				// The provider is registered on the form, not on the editor, and still reaches the
				// editor inside it.
				InkProviderManager.RegisterInkProvider( provider, form );
				Input.Show( form );

				UIElement button = InkButton( editor );
				Assert.NotNull( button );

				// Clicking the button puts the editor into edit mode and pops up the panel from
				// that same element.
				Input.Click( editor, Input.Center( button.Rect ) );
				Assert.True( editor.Editor.IsInEditMode );
				Assert.Same( button, provider.PoppedUpFrom );

				InkProviderManager.UnRegisterInkProvider( form );
				// Once the provider is unregistered, the button is gone.
				Assert.Null( InkButton( editor ) );
			}
		}

		[Fact]
		public void TheEditorsInkSettingComesBeforeTheProvidersAndNeedsRecognition()
		{
			using ( Form form = new Form() )
			{
				Example.EditorHostControl editor = new Example.EditorHostControl();
				editor.SetBounds( 10, 10, 200, 22 );
				form.Controls.Add( editor );
				InkProvider provider = new InkProvider();
				InkProviderManager.RegisterInkProvider( provider, form );
				Input.Show( form );
				EditorWithText textEditor = (EditorWithText)editor.Editor;

				// the provider shows its button only where ink can be recognized ...
				provider.RecognitionAvailable = false;
				// Turning off recognition changes nothing on screen until the container's elements
				// are marked dirty.
				InkProviderManager.DirtyUltraControlElementsInContainer( form, true );
				Assert.Null( InkButton( editor ) );

				// ... unless the editor asks for it always, or never
				textEditor.ShowInkButton = ShowInkButton.Always;
				// Always on the editor overrides the provider's WhenInkAvailable, even with no
				// recognition.
				editor.Refresh();
				Assert.NotNull( InkButton( editor ) );

				provider.RecognitionAvailable = true;
				// Never hides the button even though recognition is available again.
				textEditor.ShowInkButton = ShowInkButton.Never;
				editor.Refresh();
				Assert.Null( InkButton( editor ) );

				InkProviderManager.UnRegisterInkProvider( form );
			}
		}

		[Fact]
		public void NoThemeUnderMonoAndOffice2003ColorsTakeTheClassicScheme()
		{
			Assert.False( XPThemes.ThemesSupported );
			Assert.False( XPThemes.IsAppThemed );
			Assert.False( XPThemes.IsThemeActive );
			Assert.False( XPThemes.AppControlsThemeThemed );
			Assert.Null( XPThemes.CurrentThemeName );

			// without a theme the Office 2003 scheme is made of the system colours
			Assert.Equal( SystemColors.Control, Office2003Colors.MainMenuBarGradientDark );
			// The light end of the toolbar gradient is 80 percent window colour and 20 percent
			// control colour.
			Assert.Equal( Mix( SystemColors.Window, .8, SystemColors.Control ), Office2003Colors.ToolbarGradientLight );
		}

		// the two colours mixed as Office 2003 mixes them, in the given part of the first
		private static Color Mix( Color first, double part, Color second )
		{
			// Decimal keeps 0.8 and 0.2 exact, so a product that should come out whole is not
			// truncated to one below. For example, reds of 255 and 212 give 204 + 42.4 = 246.4,
			// which the int cast truncates to 246.
			decimal p = (decimal)part, q = 1m - (decimal)part;
			return Color.FromArgb( (int)( first.R * p + second.R * q ), (int)( first.G * p + second.G * q ), (int)( first.B * p + second.B * q ) );
		}
	}
}
