using System;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;

namespace Infragistics.Shared
{
	/// <summary>
	/// This class provides a convenient way to access resources in a 'safe' way.
	/// You don't need to worry about leaving out the '.ToString()' or getting the
	/// wrong type of resource since the methods of this class are type-safe.
	///
	/// This class may also be used by embedded components to access resources with
	/// a higher refered version.  In this case
	/// if the resource is not found in the resource file, the value will be returned
	/// as null.  THus the foreign code should check for the value not being null
	/// and use the value that they bundled with their assembly instead.  This will
	/// ensure that if another application is using an older version of the
	/// resource manager, it won't choke on the newer items.
	/// </summary>
	internal sealed class SR
	{
		private ResourceManager	resources = null;

		private SR()
		{
			// Base name of the string table; the resources are looked up in the assembly that
			// holds SR.
			string resourceFileName = "Infragistics.Win.strings";

			// Load the resources using the ResourceManager class.
			// Note: You do NOT need to call 'Release()' after loading your resources
			// since the SR class never aquires a resource handle.
			//
			resources = new ResourceManager(resourceFileName, this.GetType().Assembly);
		}

		/// <summary>
		/// Created on first use under a lock on the SR type. The second null check stops two
		/// threads that both saw null from creating two loaders.
		/// </summary>
		static private SR GetLoader() 
		{
			if (loader == null) 
			{
				Type cl = typeof(SR);
				System.Threading.Monitor.Enter(cl);
				try 
				{
					if (loader == null)
					{
						loader = new SR();
					}

				} 
				finally 
				{
					System.Threading.Monitor.Exit(cl);
				}
			}
			return loader;
		}

		static public string GetString(string name)
		{
			// Overloads without a culture pass null, which means the current UI culture.
			return GetString(null, name);
		}

		static public string GetString(string name, params object[] args) 
		{
			return GetString(null, name, args);
		}

		static public string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}

		// This is the non-attribute version of what we'd normally call in SR
		static public string GetString(CultureInfo culture, string name, params object[] args)
		{
			return SR.GetStringHelper(true, culture, name, args);
		}

		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string res = null;

			// A customized string, when the customizer has one for the name, wins over the
			// resource file. A null result falls back to the resource manager. Callers passing
			// false always get the resource file text.
			if (allowCustomizedStrings)
				res = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			// If there is no customized string, we need to go to the resource manager.
			if (res == null)
			{
				SR sys = SR.GetLoader();
				if (sys == null)
					return null;
				// A null culture makes the ResourceManager use the current UI culture. A name that
				// is not found gives null.
				res = sys.resources.GetString(name, culture);
			}

			// Without arguments the string is returned unformatted, so braces in it need no
			// escaping. With arguments, the null format provider means the current culture formats
			// them.
			if (res != null && args != null && args.Length > 0) 
			{
				// Format the string appropriately
				//
				//	IMPORTANT
				//	The FXCOP code does not like our usage of the .Format() method since it requires
				//	us to always send in an invariant culture.  Since this is the standard practice
				//	for this method, the FXCOP code will flag all of these calls as an error.  In order
				//	to bypass this, we need to pass in null for the format provider argument below!

				res = String.Format( null, res, args);
			}
			return res;
		}

		static public string GetUncustomizedString(string name)
		{
			return GetUncustomizedString(null, name);
		}

		static public string GetUncustomizedString(string name, params object[] args) 
		{
			return GetUncustomizedString(null, name, args);
		}

		static public string GetUncustomizedString(CultureInfo culture, string name)
		{
			return GetUncustomizedString(culture, name, null);
		}

		// This is the attribute version of what we'd normally call in SR... we won't allow external
		// customizations because attributes are not supposed to be translated
		static public string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			return SR.GetStringHelper(false, culture, name, args);
		}

		static public object GetObject(string name) 
		{
			return GetObject(null, name);
		}

		static public object GetObject(CultureInfo culture, string name) 
		{
			// Objects never go through the customizer; only strings can be customized.
			SR sys = SR.GetLoader();
			if (sys == null)
				return null;
			return sys.resources.GetObject(name, culture);
		}

		static SR loader = null;
	}


	/// <summary>
	/// A subclass of CategoryAttribute that provides the ability to
	/// localize the category name.
	/// </summary>
	[AttributeUsage(	AttributeTargets.All,
		AllowMultiple = false,
		Inherited = true	// IAT3: We must make Inherited = true since attributes are virtual
		// and we do not want to have to duplicate attributes
		)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
		{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedCategoryAttribute"/> class with the category name.
		/// </summary>
		/// <param name="category">Category to be localized.</param>
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// Returns the localized representation of the supplied category.
		/// </summary>
		/// <param name="value">untranslated version of category name.</param>
		/// <returns>localized version of category name.</returns>
		protected override string GetLocalizedString(string value) 
		{
			// Category names come from the resource file only, never from the customizer.
			return SR.GetUncustomizedString(null, value);
		}
	}


	/// <summary>
	/// A subclass of DescriptionAttribute that provides the ability to
	/// localize the description string.
	/// </summary>
	[AttributeUsage(	AttributeTargets.All,
		AllowMultiple = false,
		Inherited = true	// IAT3: We must make Inherited = true since attributes are virtual
		// and we do not want to have to duplicate attributes
		)]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		private bool loaded = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedDescriptionAttribute"/> class with the description string.
		/// </summary>
		/// <param name="description">description string.</param>
		public LocalizedDescriptionAttribute(string description) : base(description) 
		{
		}

		/// <summary>
		/// Returns the description fo the member decorated with this attribute.
		/// </summary>
		public override string Description 
		{
			get 
			{
				if (!loaded) 
				{
					loaded = true;
					// The lookup runs once, on the first read. From then on the key given to the
					// constructor is replaced by the text found for it.
					this.DescriptionValue = SR.GetUncustomizedString(null, base.Description);
				}
				return base.Description;
			}
		}
	}


	/// <summary>
	/// A subclass of <see cref="UltraPropertyPageAttribute"/> that provides the ability to
	/// localize the TabCaption.
	/// </summary>
	[AttributeUsage(	AttributeTargets.Class,
		AllowMultiple = true,
		Inherited = true	// IAT3: We must make Inherited = true since attributes are virtual
		// and we do not want to have to duplicate attributes
		)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedUltraPropertyPageAttribute"/> class
		/// with the specified Tab Caption and Type.
		/// </summary>
		/// <param name="tabCaption">the tab caption string.</param>
		/// <param name="ultraPropControlType">the type of the (local) ultra proerty page control</param>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) : base(tabCaption, ultraPropControlType) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedUltraPropertyPageAttribute"/> class
		/// with the specified Tab Caption and Type.
		/// </summary>
		/// <param name="tabCaption">the tab caption string.</param>
		/// <param name="ultraPropControlType">the string representation of the type of the (local) ultra proerty page control</param>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) : base(tabCaption, ultraPropControlType) {}

		/// <summary>
		/// Returns the localized string that tell the underlying types name.
		/// untranslated version of tab caption.
		/// </summary>
		/// <value>localized version of tab caption.</value>
		public override string TabCaption 
		{
			get 
			{
				// Looked up on every read, not cached; base.TabCaption keeps the resource key.
				return SR.GetUncustomizedString(null, base.TabCaption); 
			}
		}
	}
}
