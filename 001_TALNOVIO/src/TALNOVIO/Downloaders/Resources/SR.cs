namespace TALNOVIO.Downloaders.Resources {
		/// <summary>
		///   A strongly-typed resource class, for looking up localized strings, etc.
		/// </summary>
		public class SR {
			/// <summary>
			///   Overrides the current thread's CurrentUICulture property for all
			///   resource lookups using this strongly typed resource class.
			/// </summary>
			public static global::System.Globalization.CultureInfo Culture {
				get {
					// Static and shared by all threads; setting it affects every later lookup
					// through SR.
					return Keys.Culture;
				}
				set {
					Keys.Culture = value;
				}
			}

			/// <summary>
			///   Looks up a localized string similar to cannot download from protocol scheme &apos;{0}&apos;.
			/// </summary>
			public static string ExceptionInvalidDownloadProtocolScheme(string protocolScheme) {
				return Keys.GetString(Keys.ExceptionInvalidDownloadProtocolScheme, protocolScheme);
			}

			/// <summary>
			///   Looks up a localized string similar to Downloading &apos;{0}&apos; (File {1} of {2}).
			/// </summary>
			public static string OperationDownloadingFile(string filename, int fileIndex, int filesTotal) {
				return Keys.GetString(Keys.OperationDownloadingFile, filename, fileIndex, filesTotal);
			}

			/// <summary>
			///   Looks up a localized string similar to Downloading {0} file(s)....
			/// </summary>
			public static string OperationDownloadingFiles(int numFiles) {
				return Keys.GetString(Keys.OperationDownloadingFiles, numFiles);
			}

			/// <summary>
			///   Looks up a localized string similar to Examining &apos;{0}&apos;....
			/// </summary>
			public static string OperationExaminingDownloadedFile(string filename) {
				return Keys.GetString(Keys.OperationExaminingDownloadedFile, filename);
			}

			/// <summary>
			///   Looks up a localized string similar to Examining &apos;{0}&apos;....
			/// </summary>
			public static string OperationExaminingExistingFile(string filename) {
				return Keys.GetString(Keys.OperationExaminingExistingFile, filename);
			}

			public class Keys {
				
				/// <summary>
				///   Looks up a localized string similar to cannot download from protocol scheme &apos;{0}&apos;.
				/// </summary>
				public const string ExceptionInvalidDownloadProtocolScheme = "ExceptionInvalidDownloadProtocolScheme";
				
				/// <summary>
				///   Looks up a localized string similar to Downloading &apos;{0}&apos; (File {1} of {2}).
				/// </summary>
				public const string OperationDownloadingFile = "OperationDownloadingFile";
				
				/// <summary>
				///   Looks up a localized string similar to Downloading {0} file(s)....
				/// </summary>
				public const string OperationDownloadingFiles = "OperationDownloadingFiles";
				
				/// <summary>
				///   Looks up a localized string similar to Examining &apos;{0}&apos;....
				/// </summary>
				public const string OperationExaminingDownloadedFile = "OperationExaminingDownloadedFile";
				
				/// <summary>
				///   Looks up a localized string similar to Examining &apos;{0}&apos;....
				/// </summary>
				public const string OperationExaminingExistingFile = "OperationExaminingExistingFile";
				
				/// <summary>
				///   Overrides the current thread's CurrentUICulture property for all
				///   resource lookups using this strongly typed resource class.
				/// </summary>
				public static global::System.Globalization.CultureInfo Culture {
					get {
						return _culture;
					}
					set {
						_culture = value;
					}
				}
				
				public static string GetString(string key) {
					return _resourceManager.GetString(key, _culture);
				}
				
				public static string GetString(string key, params object[] args) {
					string format = _resourceManager.GetString(key, _culture);
					// A missing key leaves format null, and string.Format then throws
					// ArgumentNullException.
					format = string.Format(format, args);
					return format;
				}

				/// <summary>
				/// The resource base name is taken from SR's full type name,
				/// "TALNOVIO.Downloaders.Resources.SR".
				/// </summary>
				private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(SR));
				
				/// <summary>
				/// Null means the ResourceManager falls back to the current thread's
				/// CurrentUICulture.
				/// </summary>
				private static global::System.Globalization.CultureInfo _culture = null;
			}
		}
}
