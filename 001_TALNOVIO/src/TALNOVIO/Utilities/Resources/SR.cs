using System;
using System.Globalization;
using System.Resources;

namespace TALNOVIO.Utilities.Resources {
	public class SR {

		public class Keys {
			/// <summary>
			/// Keyed on the SR type, so resources are looked up under that type's full name.
			/// </summary>
			static ResourceManager resourceManager = new ResourceManager(typeof(SR));

			public const string GenericErrorDialogTitle = "GenericErrorDialogTitle";

			static CultureInfo _culture = null;
			public static CultureInfo Culture {
				get { return _culture; }
				set { _culture = value; }
			}

			public static string GetString(string key) {
				return resourceManager.GetString(key, _culture);
			}
		}

		public static CultureInfo @Culture {
			get { return SR.Keys.Culture; }
			set { SR.Keys.Culture = value; }
		}

		public static string GenericErrorDialogTitle {
			get {
				return SR.Keys.GetString(SR.Keys.GenericErrorDialogTitle);
			}
		}

	}
}
