/*
 * Bundles the data for one measure-item notification: the Windows Forms measuring arguments, the
 * item being measured and an appearance, plus a writable flag that starts true. Everything but the
 * flag is fixed at construction, so a handler can read these values, and only the flag is left for
 * it to change.
 */
#region Using directives

using Infragistics.Win;
using Infragistics.Shared;
using Runtime = System.Runtime;
using System;
using Infragistics.Shared.Serialization;
using System.ComponentModel.Design.Serialization;


using System.Drawing;

using Variant = System.Object;
using UInt32 = System.UInt32;
using Char = System.Char;
using Object = System.Object;
using String = System.String;
using Boolean = System.Boolean;
using WeakReference = System.WeakReference;
using Single = System.Single;
using Double = System.Double;
using Int16 = System.Int16;
using Int64 = System.Int64;
using Int32 = System.Int32;
using UInt64 = System.UInt64;
using DateTime = System.DateTime;
using UserControl = System.Windows.Forms.UserControl;
using IntPtr = System.IntPtr;
using Delegate = System.Delegate;
using Thread = System.Threading.Thread;
using Control = System.Windows.Forms.Control;
using Color = System.Drawing.Color;
using Convert = System.Convert;
using SByte = System.SByte;
using Byte = System.Byte;
using Size = System.Drawing.Size;
using Type = System.Type;
using Exception = System.Exception;
using Resources = Infragistics.Shared.Resources;
using Graphics = System.Drawing.Graphics;
#endregion Using directives



namespace Infragistics.Win
{
	#region MeasureValueListItemEventArgs
    /// <summary>
    ///  Used for UltraComboEditor.OnMeasureItem.
    /// </summary>
	public class MeasureValueListItemEventArgs : EventArgs
	{
		private AppearanceData resolvedAppearance;
		private System.Windows.Forms.MeasureItemEventArgs measureItemEventArgs; 
		/// <summary>
		/// Starts as true; after construction, only the DoDefaultMeasuring setter changes it.
		/// </summary>
		private bool doDefaultMeasuring = true;
        private ValueListItem valueListItem = null;

        /// <summary>
        /// MeasureValueListItemEventArgs constructor.
        /// </summary>
        public MeasureValueListItemEventArgs(System.Windows.Forms.MeasureItemEventArgs measureItemEventArgs, 
            ValueListItem valueListItem,
            AppearanceData resolvedAppearance )
		{
			// All three references are stored as given, with no null checks, so each getter
			// returns exactly what the caller passed, null included.
			this.measureItemEventArgs = measureItemEventArgs;
            this.valueListItem = valueListItem;
			this.resolvedAppearance = resolvedAppearance;
		}

		public bool DoDefaultMeasuring
		{
			get
			{
				return this.doDefaultMeasuring;
			}
			set
			{
				this.doDefaultMeasuring = value;
			}
		}

		/// <summary>
		/// There is no setter, so a handler cannot replace the appearance that was passed to the
		/// constructor.
		/// </summary>
		public AppearanceData ResolvedAppearance
		{
			get
			{
				return this.resolvedAppearance;
			}
		}

		/// <summary>
		/// Returns the same MeasureItemEventArgs instance that was passed in, so size changes a
		/// handler makes on it are seen by anyone else holding that object.
		/// </summary>
		public System.Windows.Forms.MeasureItemEventArgs MeasureItemEventArgs
		{
			get
			{
				return this.measureItemEventArgs;
			}
		}

        /// <summary>
        /// Returns the ValueListItem that is being measured.
        /// </summary>
        public ValueListItem ValueListItem
        {
            get
            {
                return this.valueListItem;
            }
        }
	}
	#endregion MeasureValueListItemEventArgs

}
