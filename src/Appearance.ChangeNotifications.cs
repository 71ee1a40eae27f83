#region Using directives
using Infragistics.Shared;

#endregion // Using directives
namespace Infragistics.Win
{
	#region Appearance Class (part)

	// The members of Appearance that src calls but that src/Appearance.cs does not declare:
	// the calls through which the AppearanceData it holds reports its changes.
	//
	public partial class Appearance
	{
		#region OnAppearanceDataChanged

		/// <summary>
		/// Called by the <see cref="AppearanceData"/> this appearance holds after one of its
		/// properties has changed. Raises the change notification with the id of that property.
		/// </summary>
		/// <param name="propId">The id of the property that changed.</param>
		internal void OnAppearanceDataChanged( AppearancePropIds propId )
		{
			this.NotifyPropChange( propId );
		}

		#endregion // OnAppearanceDataChanged

		#region OnFontDataCreated

		/// <summary>
		/// Called when the <see cref="AppearanceData"/> this appearance holds has been given a
		/// FontData (created on first use, set from a clone or deserialized). Hooks the FontData's
		/// change notifications, so that a change of a font property reaches
		/// <see cref="OnSubObjectPropChanged"/> and is raised as a FontData change of this
		/// appearance, and unhooks the FontData hooked before, if any.
		/// </summary>
		internal void OnFontDataCreated( )
		{
			// HasFontDataBeenCreated is tested first because reading FontData would create one and
			// call back into this method.
			FontData fontData = this.dataValue.HasFontDataBeenCreated ? this.dataValue.FontData : null;

			// The handler is already on this object. Hooking it again would deliver each font
			// change twice.
			if ( this.fontPropChangeHooked && object.ReferenceEquals( this.hookedFontData, fontData ) )
				return;

			// A replaced FontData is unhooked so that its changes no longer reach this appearance.
			if ( this.fontPropChangeHooked && null != this.hookedFontData )
				this.hookedFontData.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.fontPropChangeHooked = false;
			this.hookedFontData = null;

			if ( null != fontData )
			{
				fontData.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.fontPropChangeHooked = true;
				this.hookedFontData = fontData;
			}
		}

		#endregion // OnFontDataCreated
	}

	#endregion // Appearance Class (part)
}
