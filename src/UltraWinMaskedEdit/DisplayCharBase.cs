using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// DisplayCharBase
	/// </summary>
	public abstract class DisplayCharBase : SubObjectBase
	{
		#region Base Class Overrides

		#region OnDispose
		/// <summary>
		/// Called when the object is to be disposed. Disposed objects cannot be reused.
		/// </summary>
        protected override void OnDispose()
        {
			// Unhooking before Reset keeps the reset from calling back into this object while it
			// is disposed.
			if ( this.appearanceHolder != null)
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			base.OnDispose();
        }
		#endregion //OnDispose	
	
		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property of a subobject fires a PropChange notification 
		/// </summary>        
		/// <param name="info">Key/value pair where keys are strings identifying all the properties that changed. The value can optionally include the actual PropChangedInfo object that identifies the source of the property change event.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			// propagate the change 
			//
			if ( this.HasAppearance && info.Source == this.appearanceHolder.RootAppearance )
				this.Section.DisplayChars.NotifyPropChange( PropertyIds.Appearance );
		}
		#endregion //OnSubObjectPropChanged		
	
		#endregion Base Class Overrides

		#region Instance Variables
		private FilterType					filterType;
		private DisplayCharIncludeMethod	includeMethod	= DisplayCharIncludeMethod.Default;		
		#endregion //Instance Variables

		#region Members Set by Construction

		private SectionBase					section			= null;
		
		#endregion Members Set by Construction
		
		#region Local Data Members

		private bool					required		= false;
		private AppearanceHolder		appearanceHolder = null;

		/// <summary>
		/// Cached position within the section's DisplayChars. -1 means it has not been looked up
		/// yet.
		/// </summary>
		private int						index = -1;

		#endregion //Local Data Members

		/// <summary>
		/// Determines if the character matches based on the filter and character returned from the filter.
		/// </summary>
		public abstract bool MatchChar(char c);

		/// <summary>
		/// Determine whether the current DisplayCharBase is editable or if it is a literal.
		/// </summary>
		public abstract bool IsEditable {get;}

		/// <summary>
		/// Returns the current DisplayCharBase's assigned character.
		/// </summary>
		public abstract char Char {get; set;}

		/// <summary>
		/// Each subclass returns a copy bound to the given section.
		/// </summary>
		internal abstract DisplayCharBase InternalClone(SectionBase section);

		#region Constructors
		internal DisplayCharBase()
		{
		}
		
		internal DisplayCharBase(SectionBase section)
		{
			this.Initialize(section);
		}
		#endregion // Constructors

		#region Initialize
		internal void Initialize(SectionBase section)
		{
			this.section = section;
		}
		#endregion //Initialize

		#region FilterType

		internal FilterType FilterType 
		{ 
			get { return this.filterType; } 
			set { this.filterType = value; } 
		}		
		#endregion //FilterType	

		#region Section
		internal SectionBase Section { get { return this.section; } }
		#endregion //Section	

		#region Index
		internal int Index 
		{
			get 
			{
				// The cached index is used only if it is in range and still points at this object.
				// Otherwise it is looked up again, so inserts and removals are handled. Requires a
				// non-null Section.
				DisplayCharsCollection dcs = this.Section.DisplayChars;
				int count = dcs.Count;
				if ( this.index < 0 || this.index >= count || this != dcs[this.index] )
					this.index = dcs.IndexOf(this);

				return this.index;
			}
		}
		#endregion //Index	
		
		#region OverallIndexInEdit
		internal int OverallIndexInEdit
		{
			get 
			{
				// The overall position is the previous section's last overall position plus one
				// plus the local index. If the previous section ends at 4, local index 2 gives 7.
				if ( this.Section.Index < 0)
					return -1;
				
				if ( this.Section.Index == 0 )
					return this.Index;
				
				if (this.Section.PrevSection == null)
					return this.Index;
				
				DisplayCharBase db = this.Section.PrevSection.LastDisplayChar;

				if ( db != null )
					return db.OverallIndexInEdit + 1 + this.Index;
				
				return this.Index;
			}
		}
		#endregion //OverallIndexInEdit	

		#region IsEmpty
		/// <summary>
		/// '\0' marks an unfilled position throughout this code.
		/// </summary>
		internal virtual bool IsEmpty { get { return '\0' == this.Char; } }
		#endregion //IsEmpty	
		
		#region IsSelected
		internal bool IsSelected 
		{
			get 
			{
				// Only the element being edited with this same MaskInfo has a selection to compare
				// against.
				if ( this.MaskedEdit != null && this.MaskedEdit.MaskedEditElementBeingEdited != null && this.MaskedEdit.MaskedEditElementBeingEdited.MaskInfo == this.MaskInfo)
				{
					EditInfo ei = this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo;

					if ( ei != null)
					{
						int overallIndexInEdit = this.OverallIndexInEdit;
						// The range is half-open: start 3 with length 2 selects overall positions
						// 3 and 4.
						return (overallIndexInEdit >= ei.SelectionStart && overallIndexInEdit < ei.SelectionStart + ei.SelectionLength);
					}
				}

				return false;
			
			}
		}
		#endregion //IsSelected	

		#region DrawSelected
		internal bool DrawSelected { get { return this.IsSelected && this.MaskInfo.IsBeingEditedAndFocused; } }
		#endregion //DrawSelected

		#region Appearance
		/// <summary>
		/// Gets/sets an appearance for this character. If the AppearanceBase is not set, changes to the 
		/// assigned appearance will result in a PropertyChangedEvent, including an Appearance propertyID.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]		
		public AppearanceBase Appearance
		{
			get 
			{
                // Reading Appearance creates the holder lazily and subscribes to its changes.
                if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.appearanceHolder.Appearance; 
			}

			set
			{						
				// Notifies when the value differs, and also when no appearance is held yet.
				if ( this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance  )
				{
					if (this.appearanceHolder == null)
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether this object has an appearance object.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public bool HasAppearance 
		{
			get
			{
				// Checks the holder directly, so it never creates one the way reading Appearance
				// does.
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}
		


		private bool ShouldSerializeAppearance()
		{
			// Found by name through the ShouldSerialize/Reset convention of component-model
			// serialization.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		private void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}


		#endregion //Appearance	
	
		#region ResolveAppearance
        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, 
										EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement,
										bool forceLiterals)
		{  
			
			// make sure that we resolve fontdata
			bool resolveFont = ( requestedProps & ( AppearancePropFlags.FontData | AppearancePropFlags.FontDataDisabled ) ) != 0;
			// Remove the FontData and FontDataDisabled from the flags
			//
			requestedProps &= ~( AppearancePropFlags.FontData | AppearancePropFlags.FontDataDisabled );

			// Font flags were removed before merging this character's appearance. They are added
			// back as FontData only for the section pass.
			if ( this.HasAppearance )
			{
				this.Appearance.MergeData( ref appData, ref requestedProps );

				// if no properties are left in the requestedProps flag 
				// return.  A performance optimization.
				//
				if ( (AppearancePropFlags)0 == requestedProps && !resolveFont) // keep resolving if the font is still needed
					return;
			}

			// In the Grid code, as of right now Image, ImageBackground, BackColor2, BackColorDisabled2
			// and BackGradientStyle are not considered so get them out of the requested flags.
			//
			AppearancePropFlags defaultableTextBoxImageProps = 
				AppearancePropFlags.Image | 
				AppearancePropFlags.ImageBackground | 
				AppearancePropFlags.BackColor2 | 
				AppearancePropFlags.BackColorDisabled2 | 
				AppearancePropFlags.BackGradientStyle;
			// Image and gradient flags are held out of the prompt and section passes. They are
			// restored at the end so the caller still sees them as unresolved.
			requestedProps &= ~defaultableTextBoxImageProps;


			// An unfilled position takes the prompt character appearance before the section's.
			if ( this.IsEmpty )
			{
				this.MaskedEdit.ResolvePromptCharAppearance(ref appData, ref requestedProps, maskedEditEmbeddableElement);
			}
			
			// if we're resolving the font props and the font data is not yet resolved, 
			// add the prop here
			if ( resolveFont )
				requestedProps |= AppearancePropFlags.FontData;
			
			// The section fills whatever is still requested after the character and prompt passes.
			this.Section.ResolveAppearance(ref appData, ref requestedProps, maskedEditEmbeddableElement, forceLiterals);
			
			// The selection back colour replaces whatever the section resolved.
			if ( this.DrawSelected )
			{
				appData.BackColor = this.MaskedEdit.SelectedTextBackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			
			requestedProps |= defaultableTextBoxImageProps;
		}
		#endregion // ResolveAppearance	

		#region Filter
		internal char Filter(char c)
		{
			// Uses the current culture, so case mapping depends on the thread's culture. An
			// unlisted filter value leaves the character unchanged.
			switch ( this.filterType )
			{
				case FilterType.UpperCase:
										
					c = char.ToUpper( c, CultureInfo.CurrentCulture );
					break;

				case FilterType.LowerCase:

					c = char.ToLower( c, CultureInfo.CurrentCulture );
					break;

				case FilterType.Unchanged:
					// leave the character alone.
					//
					break;
			}
			return c;
		}
		#endregion //Filter	

		#region PrevDisplayChar
		internal DisplayCharBase PrevDisplayChar
		{
			get 
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection dcc = this.Section.DisplayChars;
				
				if ( dcc == null)
					return null;
				
				// When this is the first character of its section, this moves to the previous
				// section's last character.
				if ( this.Index-1 >= 0)
					return dcc[this.Index-1];

				if ( this.Section.PrevSection == null )
					return null;

				return this.Section.PrevSection.LastDisplayChar;
			}
		}
		#endregion //PrevDisplayChar	
	
		#region NextDisplayChar
		internal DisplayCharBase NextDisplayChar
		{
			get 
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection dcc = this.Section.DisplayChars;
				
				if ( dcc == null)
					return null;
				
				int index = this.Index;

				// When this is the last character of its section, this moves to the next section's
				// first character.
				if ( 1 + index < dcc.Count )
					return dcc[1 + index];

				SectionBase nextSection = this.Section.NextSection;

				if ( nextSection == null )
					return null;

				return nextSection.FirstDisplayChar;
			}
		}
		#endregion //NextDisplayChar	
	
		#region NextEditableDisplayChar
		internal DisplayCharBase NextEditableDisplayChar
		{
			get 
			{
				if ( this.Section == null )
					return null;

				DisplayCharsCollection dcc = this.Section.DisplayChars;
				
				if ( dcc == null)
					return null;
				
				int index = this.Index;
				
				// Scans the rest of this section first, then moves on to the next edit section.
				for ( int i = 1 + index; i < dcc.Count; i++)
				{
					DisplayCharBase db = dcc[i];
					if ( db != null && db.IsEditable)
						return db;
				}
				


				if ( this.Section.NextEditSection != null )
				{
					if ( this.Section.NextEditSection.FirstDisplayChar.IsEditable)
						return this.Section.NextEditSection.FirstDisplayChar;

					// If the next edit section starts with a non-editable character, scanning
					// continues from it.
					return this.Section.NextEditSection.FirstDisplayChar.NextEditableDisplayChar;			
				}
			
				return null;
			}
		}
		#endregion //NextEditableDisplayChar	

		#region IncludeMethod Property Implementation
		public DisplayCharIncludeMethod IncludeMethod 
		{ 
			get 
			{ 
				return this.includeMethod; 
			} 
			set 
			{ 
				// Rejects values that are not declared members of the enum, such as an integer
				// cast to it.
				if (!System.Enum.IsDefined(typeof(DisplayCharIncludeMethod), value))
					throw new System.ArgumentOutOfRangeException(SR.GetString("LER_ArgumentException_139"), (int)value, SR.GetString("LER_ArgumentException_140"));		


				this.includeMethod = value; 
			} 
		}
		#endregion // IncludeMethod Property Implementation
		
		#region GetChar
		internal char GetChar(MaskMode maskMode, char promptChar, char padChar)
		{
			char c = this.Char;

			switch (this.IncludeMethod)
			{
				// Never suppresses the character in every mode.
				case DisplayCharIncludeMethod.Never:
					return '\0';

				case DisplayCharIncludeMethod.Always:
					
					// if this is the fake first character of a fractionPart, also check to see if any following 
					// chars have been entered. If not, don't include the Always char
					DisplayCharBase db = this.NextDisplayChar;
					// An Always character directly before a FractionPart is dropped when every
					// character of that fraction yields '\0' in this mode.
					if (db != null && db.Section is FractionPart)
					{
						FractionPart f = (FractionPart)db.Section;
						bool isEmpty = true;
						for (int j = 0; j < f.DisplayChars.Count; j++)
						{
							DisplayCharBase d = f.DisplayChars[j];
							if (d != null)
							{
								if (d.GetChar(maskMode, promptChar, padChar) != 0)
								{
									isEmpty = false; // found a non-empty displayChar. return.
									break;
								}
							}
						}
						if (isEmpty)   // if all displayChars are empty return nothing.
							return '\0';
					}

					// Always returns a filled character in any mode. An empty one falls through to
					// the mode rules below.
					if (c != '\0')
						return c;

					break;
			}

			// Raw gives editable characters only, with no prompt. IncludeLiterals gives all
			// characters, and empty stays '\0'. IncludePromptChars gives editable characters only,
			// with empty shown as the prompt. IncludeBoth gives all characters with empty as the
			// prompt. IncludeLiteralsWithPadding gives all characters with empty as the pad. Any
			// other mode yields '\0'.
			char output = '\0';

			// MaskMode can include only one for each DisplayChar
			// 
			MaskMode mm = maskMode;

			if ( MaskMode.Raw == mm)
			{
				if ( this.IsEditable )
					output = c;
			}
			else if ( MaskMode.IncludeLiterals == mm)
			{
				output = c;
			}
			else if ( MaskMode.IncludePromptChars == mm)
			{
				if ( this.IsEditable )
				{
					output = c;
					if ( output == '\0' )
						output = promptChar;
				}
			}
			else if ( MaskMode.IncludeBoth == mm)
			{
				output = c;
				if ( output == '\0' )
					output = promptChar;
			}
			else if ( MaskMode.IncludeLiteralsWithPadding == maskMode)
			{
				output = c;
				if ( output == '\0' )
					output = padChar;
			}

			return output;


		}

		internal char GetChar(MaskMode maskMode)
		{
			MaskInfo maskInfo = this.MaskInfo;
			
			// Without a MaskInfo the raw Char is returned, and IncludeMethod is ignored.
			if ( maskInfo == null )
				return this.Char;
			
			return this.GetChar( maskMode, maskInfo.PromptChar, maskInfo.PadChar );
		}

		internal virtual char GetDrawChar()
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( maskInfo == null )
				return this.Char;

			// While focused for editing, both prompt characters and literals are drawn.
			if (maskInfo.IsBeingEditedAndFocused )
				return this.GetChar(MaskMode.IncludeBoth);

			return this.GetChar(maskInfo.DisplayMode);
		}
		#endregion //GetChar	

		#region DrawComma
		internal virtual bool DrawComma 
		{
			get 
			{
				return false;
			}
		}
		#endregion //DrawComma	

		#region MaskedEdit
		internal EditorWithMask MaskedEdit 
		{
			get 
			{ 
				if ( this.Section == null)
					return null;

				return this.Section.MaskedEdit;
			}
		}
		#endregion //MaskedEdit	
		
		#region MaskInfo
		internal MaskInfo MaskInfo
		{
			get 
			{
				// Requires a non-null Section.
				return this.Section.MaskInfo;
			}
		}
		#endregion //MaskInfo		

		#region Required
		internal bool Required 
		{ 
			get 
			{
				return this.required;
			} 
			set 
			{
				this.required = value;
			} 
		}
		#endregion //Required	

		#region InternalCopy
		internal virtual void InternalCopy(DisplayCharBase dest)
		{
			// Requiring identical types lets subclass overrides cast dest without failing.
			if ( this.GetType() != dest.GetType() )
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_143"), SR.GetString("LE_ArgumentException_144"));

            // dest ends up with this appearance, or has its own reset when this one has none.
            if (this.HasAppearance)
				dest.Appearance = this.Appearance;
			else if ( dest.HasAppearance ) 
				dest.ResetAppearance();
        
			// Section and the cached index are not copied. The clone gets its section from its
			// constructor.
			dest.filterType = this.filterType;
			dest.includeMethod = this.includeMethod;
			dest.required = this.required;
		}
		#endregion //InternalCopy		
	}
}
