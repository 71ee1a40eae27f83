using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Default owner used by editors to get find suitable values. 
	/// </summary>
	/// <remarks>
	/// <p class="body">This class is an implementation of the Infragistics.Win.EmbeddableEditorOwnerBase class and  should be used 
	/// by UltraEditors that support the Editor functionality of the UltraGrid.</p>
	/// <p class="body">If any property of the <see cref="Settings"/> instance has been set then it will be used instead of the control's property that the value is being retrieved for.</p>
	/// </remarks>
	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
		#region Private Vars
		/// <summary>
		/// May stay null for the lifetime of the object. Every override below checks for null
		/// before reading a setting.
		/// </summary>
		DefaultEditorOwnerSettings settings = null;
		#endregion //Private Vars

		#region Constructor
		/// <summary>
		///Initializes a new instance of the <see cref="DefaultEditorOwner"/> class.
		/// </summary>
		/// <param name="settings"></param>
		public DefaultEditorOwner( DefaultEditorOwnerSettings settings )
		{
			// Only the reference is kept, so later changes to the same settings object show up on
			// the next query. Each value is read at call time.
			this.settings = settings;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultEditorOwner"/> class.
		/// </summary>
		public DefaultEditorOwner()
		{
		}
		#endregion Constructor

		#region Public Properties

		#region Settings

		/// <summary>
		/// Returns or sets the settings associated with this default editor owner.
		/// </summary>
		public DefaultEditorOwnerSettings Settings
		{
			get
			{
				// Replacing Settings takes effect on the next query, because nothing is cached
				// from the previous object.
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		#endregion //Settings

		#endregion //Public Properties

		#region Base class overrides
		
		#region DesignMode

		/// <summary>
		/// Returns false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool DesignMode
		{
			get
			{
				// This owner never reports design mode.
				return false;
			}
		}

		#endregion //DesignMode

		#region GetValue

		/// <summary>
		/// Returns null.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetValue( object ownerContext )
		{
			// This owner supplies no value of its own; it only answers the configuration queries.
			return null;
		}

		#endregion //GetValue

		#region GetEditor

		/// <summary>
		/// Returns null.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			// Returning null here means GetDefaultOwner always finds no editor for this class.
			// Every base method it does not override therefore returns the base's hard-coded
			// fallback, which ends the forwarding chain here.
			return null;
		}

		#endregion //GetEditor

		#region GetDataType

		/// <summary>
		/// Returns the data type contained in the <see cref="DefaultEditorOwnerSettings.DataType"/> of the <see cref="Settings"/> property. 
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override Type GetDataType( object ownerContext )
		{
			// A null DataType counts as unset. Base then returns typeof(string), since there is no
			// default owner to ask.
			if ( null != this.settings && null != settings.DataType )
				return settings.DataType;
			else
				return base.GetDataType( ownerContext );
		}

		#endregion //GetDataType

		#region GetEditorElement
		/// <summary>
		/// Returns null.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			// No element is associated with this owner.
			return null;
		}


		#endregion //GetEditorElement

		#region GetValueList

		/// <summary>
		/// Returns the valueList contained in the <see cref="DefaultEditorOwnerSettings.ValueList"/> of the <see cref="Settings"/> property. 
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IValueList GetValueList( object ownerContext )
		{
			// Returns the setting as is, even when it is null; the base implementation is not
			// consulted.
			if ( null != this.settings )
				return this.settings.ValueList;

			return null;
		}

		#endregion //GetValueList

		#region GetFormatInfo

		/// <summary>
		/// Returns the format contained in the <see cref="DefaultEditorOwnerSettings.Format"/> of the <see cref="Settings"/> property
		/// and the provider contained in the <see cref="DefaultEditorOwnerSettings.FormatProvider"/> of the <see cref="Settings"/> property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="format"></param>
		/// <param name="provider"></param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
		{
			// Does not call base. With settings present, both values come straight from them, null
			// or not.
			if ( null != this.settings )
			{
				format   = this.settings.Format;
				provider = this.settings.FormatProvider;
			}
			else
			{
				format   = null;
				provider = null;
			}	
		}

		#endregion //GetFormatInfo

		#region GetMaskInfo
		
		/// <summary>
		/// If the <see cref="Settings"/> property and the <see cref="DefaultEditorOwnerSettings.MaskInput"/> property false otherwise returns true
		/// and sets the mask, dataMode, displayMode and clipMode to the <see cref="DefaultEditorOwnerSettings.MaskInput"/>
		/// , <see cref="DefaultEditorOwnerSettings.MaskDataMode"/>, <see cref="DefaultEditorOwnerSettings.MaskDisplayMode"/>
		/// and <see cref="DefaultEditorOwnerSettings.MaskClipMode"/> respectively /></summary>
		/// <param name="ownerContext"></param>
		/// <param name="mask"></param>
		/// <param name="dataMode"></param>
		/// <param name="displayMode"></param>
		/// <param name="clipMode"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool GetMaskInfo( object ownerContext, 
			out string mask, 
			out MaskMode dataMode, 
			out MaskMode displayMode, 
			out MaskMode clipMode )
		{
			// Only a null MaskInput counts as unset. The three modes are reported only together
			// with a mask, so a mode set without a mask is ignored.
			if ( null != this.settings && null != settings.MaskInput )
			{
				mask		= settings.MaskInput;
				dataMode	= settings.MaskDataMode;
				displayMode = settings.MaskDisplayMode;
				clipMode	= settings.MaskClipMode;
				return true;
			}

			// Same fallback values as the base, returned directly because base would reach the
			// same values through a null default owner.
			mask		= null;
			dataMode	= MaskMode.Raw;
			displayMode = MaskMode.Raw;
			clipMode	= MaskMode.Raw;
			return false;
		}

		#endregion //GetMaskInfo

		#region GetMaxLength

		/// <summary>
		/// Returns the maxLength of the text the editor can contain. Returns false if <see cref="Settings"/> property is null or
		/// the  <see cref="DefaultEditorOwnerSettings.MaxLength"/> property is less than or equal to zero.  Returns the value contained in the <see cref="DefaultEditorOwnerSettings.MaxLength"/>
		/// property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="maxLength"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool GetMaxLength( object ownerContext, out int maxLength )
		{
			// Zero and negative values both mean no limit. For example, MaxLength 0 or -5 gives
			// false; 10 gives true with maxLength 10.
			if ( null != this.settings && this.settings.MaxLength > 0 )
			{
				maxLength = settings.MaxLength;
				return true;
			}
			else
			{
				maxLength = 0;
				return false;
			}
		}

		#endregion //GetMaxLength

		#region GetMaxValue

		/// <summary>
		/// Returns the maximum value that the user can choose. Returns null if <see cref="Settings"/> property is null otherwise Returns the value contained in the <see cref="DefaultEditorOwnerSettings.MaxValue"/>
		/// property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetMaxValue( object ownerContext )
		{
			// Null settings and an unset MaxValue both return null, so callers cannot tell the two
			// apart.
			if ( null != this.settings  )
				return settings.MaxValue;
			else
				return null;
		}

		#endregion //GetMaxValue

		#region GetMinValue

		/// <summary>
		/// Returns the minimum value that the user can select. Returns null if <see cref="Settings"/> property is null otherwise Returns the value contained in the <see cref="DefaultEditorOwnerSettings.MinValue"/>
		/// property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetMinValue( object ownerContext )
		{
			// Same rule as GetMaxValue: null means no minimum from either source.
			if ( null != this.settings  )
				return settings.MinValue;
			else
				return null;
		}

		#endregion //GetMinValue

		#region GetButtonStyle
		/// <summary>
		/// Returns the ButtonStyle. Returns false if <see cref="Settings"/> property is null or
		/// if the buttonStyle is equal to <see cref="UIElementButtonStyle.Default"/>.  Returns the value contained in the <see cref="DefaultEditorOwnerSettings.ButtonStyle"/>
		/// property and true.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="buttonStyle"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
		{
			// UIElementButtonStyle.Default counts as unset. Setting ButtonStyle to Default yields
			// false, exactly as if no settings existed.
			if ( null != this.settings && UIElementButtonStyle.Default != settings.ButtonStyle )
			{
				buttonStyle = settings.ButtonStyle;
				return true;
			}
			else
			{
				buttonStyle = UIElementButtonStyle.Default;
				return false;
			}
		}

		#endregion //GetButtonStyle

		#region GetImageTransparentColor

		/// <summary>
		/// Returns the imageTransparentColor. Returns <see cref="Color.Transparent"/> if <see cref="Settings"/> property is null or
		/// if the <see cref="DefaultEditorOwnerSettings.ImageTransparentColor"/> property is <see cref="Color.Empty"/>.  Returns the value contained in the <see cref="DefaultEditorOwnerSettings.ImageTransparentColor"/>
		/// property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Color GetImageTransparentColor( object ownerContext )
		{
			// Color.Empty is the unset marker, matching the field's initial value, and maps to
			// Color.Transparent.
			if ( null != this.settings && this.settings.ImageTransparentColor != Color.Empty )
				return settings.ImageTransparentColor;

			return Color.Transparent;
		}

		#endregion //GetImageTransparentColor		

		#region GetTextBoxScrollBars
		/// <summary>
		/// Returns the scrollbars style. Returns <see cref="System.Windows.Forms.ScrollBars.None"/> if <see cref="Settings"/> property is null otherwise
		///	returns the value contained in the <see cref="DefaultEditorOwnerSettings.TextBoxScrollbars"/> property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override System.Windows.Forms.ScrollBars GetTextBoxScrollBars( object ownerContext )
		{
			// Returned as set, including None; None is also the fallback for null settings.
			if ( null != this.settings  )
				return settings.TextBoxScrollbars;
			else
				return ScrollBars.None;
		}
		#endregion //GetTextBoxScrollBars
 
		#endregion //Base class overrides
	}
	
	/// <summary>
	/// Settings used by the <see cref="DefaultEditorOwner"/>.
	/// </summary>
	public class DefaultEditorOwnerSettings
	{
		#region Private Vars

		/// <summary>
		/// Every field starts at the value the owner treats as unset: null, 0, Default, Color.Empty
		/// or None.
		/// </summary>
		private IValueList valueList	= null;
		private string		format		= null;
		private IFormatProvider formatProvider = null;
		private string maskInput				= null;
		/// <summary>
		/// The three mask modes keep the enum's zero value until set. GetMaskInfo reports them only
		/// when MaskInput is not null.
		/// </summary>
		private MaskMode dataMode;
		private MaskMode displayMode;
		private MaskMode clipMode;
		/// <summary>
		/// 0 turns the limit off; see DefaultEditorOwner.GetMaxLength.
		/// </summary>
		private int maxLength					= 0;
		private object maxValue					= null;
		private object minValue					= null;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		/// <summary>
		/// Color.Empty, not Color.Transparent, marks the color as unset.
		/// </summary>
		private Color imageTransparentColor = Color.Empty;
		private ScrollBars textboxScrollBars = ScrollBars.None;
		/// <summary>
		/// Null makes the owner report System.String as the data type.
		/// </summary>
		private Type dataType = null;

		#endregion Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultEditorOwnerSettings"/> class.
		/// </summary>
		public DefaultEditorOwnerSettings()
		{
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Returns or sets the valueList instance.
		/// </summary>
		public IValueList ValueList
		{
			get
			{
				return this.valueList;
			}
			set
			{
				this.valueList = value;
			}
		}
		/// <summary>
		/// Returns or sets the format.
		/// </summary>
		public string Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}
		/// <summary>
		/// Returns or sets the formatProvider.
		/// </summary>
		public IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				this.formatProvider = value;
			}
		}
		/// <summary>
		/// Returns or sets the maskInput.
		/// </summary>
		public string MaskInput
		{
			get
			{
				return this.maskInput;
			}
			set
			{
				this.maskInput = value;
			}
		}

		/// <summary>
		/// Returns or sets the dataMode.
		/// </summary>
		public MaskMode MaskDataMode
		{
			get
			{
				return this.dataMode;
			}
			set
			{
				// Undefined numeric values throw InvalidEnumArgumentException, and the stored mode
				// is left unchanged.
				if( !Enum.IsDefined( typeof( MaskMode ), value ) )
					throw new InvalidEnumArgumentException("value", (int)value, typeof( MaskMode ) );

				this.dataMode = value;
			}
		}

		/// <summary>
		/// Returns or sets the displayMode.
		/// </summary>
		public MaskMode MaskDisplayMode
		{
			get
			{
				return this.displayMode;
			}
			set
			{
				// Same validation as MaskDataMode; a rejected value leaves the previous mode in
				// place.
				if( !Enum.IsDefined( typeof( MaskMode ), value ) )
					throw new InvalidEnumArgumentException("value", (int)value, typeof( MaskMode ) );
				this.displayMode = value;
			}
		}

		/// <summary>
		/// Returns or sets the clipMode.
		/// </summary>
		public MaskMode MaskClipMode
		{
			get
			{
				return this.clipMode;
			}
			set
			{
				// Same validation as MaskDataMode; a rejected value leaves the previous mode in
				// place.
				if( !Enum.IsDefined( typeof( MaskMode ), value ) )
					throw new InvalidEnumArgumentException("value", (int)value, typeof( MaskMode ) );
				this.clipMode = value;
			}
		}

		/// <summary>
		/// Indicates the max lenght of the editors text. Set to 0 to not utilize this value.
		/// </summary>
		public int MaxLength
		{
			get { return this.maxLength; }
			// Not validated. A negative value is accepted here and treated like 0 by the owner.
			set { this.maxLength = value; }
		}
		/// <summary>
		/// Indicates the maximum value that the user can select. 
		/// </summary>
		public object MaxValue
		{
			get
			{
				return this.maxValue;
			}
			set
			{
				// Stored without any type check against DataType or MinValue.
				this.maxValue = value;
			}
		}

		/// <summary>
		/// Indicates the minimum value that the user can select. 
		/// </summary>
		public object MinValue
		{
			get
			{
				return this.minValue;
			}
			set
			{
				// Stored without any type check against DataType or MaxValue.
				this.minValue = value;
			}
		}

		/// <summary>
		/// Returns or sets the buttonStyle instance.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				// Validated like the mask modes. Default passes validation but is then treated as
				// unset by the owner.
				if(!Enum.IsDefined(typeof(UIElementButtonStyle), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

				this.buttonStyle = value;
			}
		}

		/// <summary>
		/// Returns or sets the color that'll be used in transparency calculations in the image.
		/// </summary>
		public Color ImageTransparentColor
		{
			set
			{
				// Not validated. Assigning Color.Empty clears the setting.
				this.imageTransparentColor = value;
			}
			get
			{
				return this.imageTransparentColor;
			}
		}

		/// <summary>
		/// Returns or sets the scrollbars style.
		/// </summary>
		public ScrollBars TextBoxScrollbars
		{
			set
			{
				// Invalid numeric values throw before anything is stored.
				if(!Enum.IsDefined(typeof(System.Windows.Forms.ScrollBars), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(System.Windows.Forms.ScrollBars));

				this.textboxScrollBars = value;
			}
			get
			{
				return this.textboxScrollBars;
			}
		}

		/// <summary>
		/// Returns or sets the data type. If this property is not set then
		/// default editor owner's GetDataType method will return System.String as
		/// the data type.
		/// </summary>
		public Type DataType
		{
			set
			{
				// Null clears the setting, and GetDataType falls back to System.String.
				this.dataType = value;
			}
			get
			{
				return this.dataType;
			}
		}
		#endregion Properties

	}	
}
