/*
 * Supplies localized error-window strings from the resources tied to the SR type. The outer SR
 * members forward to SR.Keys, which holds one shared ResourceManager and the culture used for
 * every lookup. ErrorWindowText formats its resource with the given error text.
 */
using System;
using System.Globalization;
using System.Resources;

namespace TALNOVIO.LauncherStub.Resources {
	public class SR {

		public class Keys {
			static ResourceManager resourceManager = new ResourceManager(typeof(SR));

			public const string ErrorWindowText = "ErrorWindowText";
			public const string ErrorWindowTitle = "ErrorWindowTitle";

			/// <summary>
			/// Null lets ResourceManager fall back to the current UI culture.
			/// </summary>
			static CultureInfo _culture = null;
			public static CultureInfo Culture {
				get { return _culture; }
				set { _culture = value; }
			}

			public static string GetString(string key) {
				return resourceManager.GetString(key, _culture);
			}

			/// <summary>
			/// String.Format fills the looked-up resource's placeholders with args in order.
			/// </summary>
			public static string GetString(string key, object[] args) {
				string format = resourceManager.GetString(key, _culture);
				string result = String.Format(format, args);
				return result;
			}
		}

		public static CultureInfo @Culture {
			get { return SR.Keys.Culture; }
			set { SR.Keys.Culture = value; }
		}

		public static string ErrorWindowTitle {
			get {
				return SR.Keys.GetString(SR.Keys.ErrorWindowTitle);
			}
		}

		public static string ErrorWindowText(string @errorText) {
			return SR.Keys.GetString(SR.Keys.ErrorWindowText, new object[] { @errorText });
		}

	}
}
