using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides information for determining where to popup in various situations. 
	/// This class is used in conjunction with <see cref="Infragistics.Win.DropDownGridHelper"/>
	/// class.
	/// </summary>
	public class PopupInfo
	{
		#region Data Members
		
		/// <summary>
		/// Plain data holder. Only Position validates its input, and the other properties accept
		/// any value, including null controls.
		/// </summary>
		private System.Drawing.Rectangle exclusionRect;
		private System.Drawing.Point preferredLocation;
		private System.Windows.Forms.Control owner;		
		private Infragistics.Win.DropDownPosition dropdownPosition;
		private bool alignRight; 
		private System.Windows.Forms.Control sourceControl;
		#endregion //Data Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PopupInfo( )
		{
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Owner.</param>
		public PopupInfo( System.Windows.Forms.Control owner )
		{
			// The parameterless constructor leaves the owner null, which consumers must allow.
			this.owner = owner;
		}
		#endregion //Constructor
		
		#region Properties

		/// <summary>
		/// Exclusion rect.
		/// </summary>
		public virtual System.Drawing.Rectangle ExclusionRect
        {
			get 
			{
				return this.exclusionRect;
			}

			set 
			{
				this.exclusionRect = value;
			}
        }

		/// <summary>
		/// Preferred location.
		/// </summary>
		public virtual System.Drawing.Point PreferredLocation
        {
			get 
			{
				return this.preferredLocation;
			}

			set 
			{
				this.preferredLocation = value;
			}
        }

		/// <summary>
		/// Owner control. This can be null.
		/// </summary>
		public virtual System.Windows.Forms.Control Owner
        {
			get 
			{
				return this.owner;
			}

			set 
			{
				this.owner = value;
			}
        }

        /// <summary>
        /// Specifies whether the drop down is aligned to the right.
        /// </summary>
        public bool AlignRight
        {
            get { return this.alignRight; }
            set { this.alignRight = value; }
        }

		/// <summary>
		/// Drop down position.
		/// </summary>
		public DropDownPosition Position
		{
			get { return this.dropdownPosition; }
			set 
			{ 
				// Enum.IsDefined rejects any integer cast that is not a named DropDownPosition
				// member. The field still holds 0 until it is first set.
				if ( !Enum.IsDefined( typeof( DropDownPosition ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DropDownPosition ) );

				this.dropdownPosition = value; 
			}
		}

        /// <summary>
        /// Specifies the source control for the drop down.
        /// </summary>
        public System.Windows.Forms.Control SourceControl
        {
            // AlignRight and SourceControl are not virtual, unlike the other properties, so
            // derived classes cannot intercept them.
            get { return this.sourceControl; }
            set { this.sourceControl = value; }
        }
		#endregion //Properties
	}
}
