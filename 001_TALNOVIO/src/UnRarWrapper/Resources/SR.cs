/*
 * Looks up localized strings with a ResourceManager tied to the SR type. The outer Culture
 * property only forwards to Keys.Culture, so setting either one changes the culture for every
 * later lookup. The named members pass constant key names to Keys.GetString.
 */
using System;

namespace UnRarWrapper.Resources
{

	public class SR
	{
		public static System.Globalization.CultureInfo Culture
		{
			get
			{
				return Keys.Culture;
			}
			set
			{
				Keys.Culture = value;
			}
		}

		public class Keys
		{
			private static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(SR));

			/// <summary>
			/// A null culture makes the ResourceManager use the current UI culture.
			/// </summary>
			private static System.Globalization.CultureInfo _culture = null;

			public const string OperationExtractingAllFiles = "OperationExtractingAllFiles";
			public const string OperationExtractingFile = "OperationExtractingFile";

			public static System.Globalization.CultureInfo Culture
			{
				get
				{
					return _culture;
				}
				set
				{
					_culture = value;
				}
			}

			public static string GetString(string key)
			{
				return resourceManager.GetString(key, _culture);
			}

			public static string GetString(string key, object[] args)
			{
				string res = resourceManager.GetString(key, _culture);
				// If the key is not found, res is null and String.Format throws.
				res = String.Format(res, args);
				return res;
			}
		}

		public static string OperationExtractingAllFiles
		{
			get
			{
				return Keys.GetString(Keys.OperationExtractingAllFiles);
			}
		}

		public static string OperationExtractingFile(System.String fileToExtract)
		{
			return Keys.GetString(Keys.OperationExtractingFile, new Object[] { fileToExtract });
		}
	}
}
