/*
 * Maps the OS culture and launcher settings to a launcher region, a language, display strings, web
 * URLs and a local EULA path. Language comes from the two-letter name of
 * LauncherConfigurationManager.CurrentUICulture and falls back to English when that culture is
 * null or unrecognized. Region comes from LauncherSettings.Region, except in
 * ConvertToLauncherRegion, which derives it from a culture's LCID. The class holds no state, so
 * every call rereads the current settings.
 */
using System.Globalization;
using System.IO;

using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.Settings
{
	public static class GlobalizationUtilities
	{
		/// <summary>
		/// Gets the launcher's region from the OS's culture.
		/// </summary>
		public static LauncherRegion ConvertToLauncherRegion(CultureInfo culture)
		{
			int currentCultureID = culture.LCID;
			switch (currentCultureID)
			{
				case 0x0002: //bg
				case 0x0005: //cs
				case 0x0006: //da
				case 0x0008: //el
				case 0x000b: //fi
				case 0x000c: //fr
				case 0x000e: //hu
				case 0x000f: //is
				case 0x0010: //it
				case 0x0013: //nl
				case 0x0014: //no
				case 0x0015: //pl
				case 0x0018: //ro
				case 0x001a: //hr
				case 0x001b: //sk
				case 0x001d: //sv
				case 0x001f: //tr
				case 0x0022: //uk
				case 0x0023: //be
				case 0x0025: //et
				case 0x0026: //lv
				case 0x0027: //lt
				case 0x0402: //bg-BG
				case 0x0405: //cs-CZ
				case 0x0406: //da-DK
				case 0x0407: //de-DE
				case 0x0408: //el-GR
				case 0x040b: //fi-FI
				case 0x040c: //fr-FR
				case 0x040e: //hu-HU
				case 0x040f: //is-IS
				case 0x0410: //it-IT
				case 0x0413: //nl-NL
				case 0x0414: //nb-NO
				case 0x0415: //pl-PL
				case 0x0418: //ro-RO
				case 0x041a: //hr-HR
				case 0x041b: //sk-SK
				case 0x041d: //sv-SE
				case 0x041f: //tr-TR
				case 0x0422: //uk-UA
				case 0x0423: //be-BY
				case 0x0425: //et-EE
				case 0x0426: //lv-LV
				case 0x0427: //lt-LT
				case 0x0436: //af-ZA
				case 0x0807: //de-CH
				case 0x0809: //en-GB
				case 0x080c: //fr-BE
				case 0x0813: //nl-BE
				case 0x0814: //nn-NO
				case 0x0816: //pt-PT
				case 0x081a: //sr-Latn-CS
				case 0x081d: //sv-FI
				case 0x0c07: //de-AT
				case 0x0c0a: //es-ES
				case 0x0c1a: //sr-Cyrl-CS
				case 0x1007: //de-LU
				case 0x100c: //fr-CH
				case 0x1407: //de-LI
				case 0x140c: //fr-LU
				case 0x1809: //en-IE
				case 0x180c: //fr-MC
				case 0x1c09: //en-ZA
				    return LauncherRegion.EU;
				default:
					return LauncherRegion.US;
			}
		}

		/// <summary>
		/// Returns the localized name from resources, or null for any enum value other than the
		/// five handled.
		/// </summary>
		public static string GetLauncherLanguageDisplayString(LauncherLanguage language)
		{
			switch (language)
			{
				case LauncherLanguage.de:
					return SR.LauncherSettingsLanguageGerman;
				case LauncherLanguage.es:
					return SR.LauncherSettingsLanguageSpanish;
				case LauncherLanguage.fr:
					return SR.LauncherSettingsLanguageFrench;
				case LauncherLanguage.en:
					return SR.LauncherSettingsLanguageEnglish;
                case LauncherLanguage.ja:
                    return SR.LauncherSettingsLanguageJapanese;
			}
			return null;
		}

		/// <summary>
		/// The query string comes from GetLanguageURLExtension, so it follows the UI culture and
		/// region.
		/// </summary>
		public static string GetLocalizedAcctManagementURL()
		{
			return "https://secure.gameportal.example/cgi-bin/accountManagement.pl" + GetLanguageURLExtension();
		}

		/// <summary>
		/// fr, de and es always use the EU host with their own code in the path. en and ja use the
		/// US English page only when the region is US; otherwise they use the EU host with their
		/// own code, so ja with EU gives the ja support path. Any other enum value gets the US
		/// English page.
		/// </summary>
		public static string GetLocalizedSupportURL()
		{
			LauncherLanguage currentLanguage = GlobalizationUtilities.GetLauncherLanguage();
			switch (currentLanguage)
			{
				case LauncherLanguage.fr:
				case LauncherLanguage.de:
				case LauncherLanguage.es:
					return "http://eu.gameportal.example/" + currentLanguage.ToString() + "/support/";
				case LauncherLanguage.en:
				case LauncherLanguage.ja:
					if (LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.US)
					{
						return "http://us.gameportal.example/en/support/";
					}
					else
					{
						return "http://eu.gameportal.example/" + currentLanguage.ToString() + "/support/";
					}
			}

			return "http://us.gameportal.example/en/support/";
		}

		/// <summary>
		/// Uses the raw two-letter code, not LauncherLanguage: Italian gives "?language=it",
		/// English with region EU gives "?language=en-gb", and English with US gives
		/// "?language=en".
		/// </summary>
		public static string GetLanguageURLExtension()
		{
			string langCode = GlobalizationUtilities.GetLauncherTwoLetterLanguage();
			if (string.Equals(langCode, "en", System.StringComparison.OrdinalIgnoreCase) && LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.EU)
			{
				langCode = "en-gb";
			}

			return "?language=" + langCode;
		}

		/// <summary>
		/// A null UI culture yields "en".
		/// </summary>
		public static string GetLauncherTwoLetterLanguage()
		{
			if (LauncherConfigurationManager.CurrentUICulture != null)
			{
				return LauncherConfigurationManager.CurrentUICulture.TwoLetterISOLanguageName;
			}
			else
			{
				return "en";
			}
		}

		public static LauncherLanguage GetLauncherLanguage()
		{
			return GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);
		}

		/// <summary>
		/// Only de, es, fr and ja are recognized; every other name, and a null culture, maps to en.
		/// </summary>
		public static LauncherLanguage GetLauncherLanguage(CultureInfo culture)
		{
			if (culture != null)
			{
				switch (culture.TwoLetterISOLanguageName)
				{
					case "de":
						return LauncherLanguage.de;
					case "es":
						return LauncherLanguage.es;
					case "fr":
						return LauncherLanguage.fr;
                    case "ja":
                        return LauncherLanguage.ja;
				}
			}
			return LauncherLanguage.en;
		}

		/// <summary>
		/// The region is reported as US only for en or ja with US settings; anything else,
		/// including German with US settings or a JA region, becomes EU. Enum names are formatted
		/// as text, giving for example url?region=EU&amp;language=de.
		/// </summary>
		public static string AddRegionAndLanguageToUrl(string url)
		{
			LauncherSettings launcherSettings = LauncherConfigurationManager.LauncherSettings;
			LauncherLanguage language = GlobalizationUtilities.GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);

            LauncherRegion region = LauncherRegion.None;
            if (((language == LauncherLanguage.en) || (language == LauncherLanguage.ja)) && (launcherSettings.Region == LauncherRegion.US))
                region = LauncherRegion.US;
            else
                region = LauncherRegion.EU;
            
            return string.Format("{0}?region={1}&language={2}", url, region, language);

		}

		/// <summary>
		/// The flag picks between the license-only page and the license-and-privacy page, and
		/// region and language are then appended.
		/// </summary>
		public static string GetFullLocalizedEULAUrl(bool withPrivacyPolicy)
		{
			if (withPrivacyPolicy)
			{
				return GlobalizationUtilities.AddRegionAndLanguageToUrl("http://us.gameportal.example/us/help/launcher_licenseandprivacy_html.php");
			}
			else
			{
				return GlobalizationUtilities.AddRegionAndLanguageToUrl("http://us.gameportal.example/us/help/launcher_license_html.php");
			}
		}

		/// <summary>
		/// Picks a bundled EULA from the Licenses folder under the original app directory. US is
		/// always English. EU goes by language, with English as the default, which covers en and
		/// ja. JA uses the Japanese file, and any other region value, such as None, returns null.
		/// </summary>
		public static string GetFullLocalizedLocalEULAPath()
		{
			LauncherSettings launcherSettings = LauncherConfigurationManager.LauncherSettings;
            LauncherLanguage language = GlobalizationUtilities.GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);
			
			string localEULAPath = SystemUtilities.GetOriginalAppDirectory();
			string strReturnPath = null;
			switch (launcherSettings.Region)
			{
				case LauncherRegion.US:
					strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_US_EN.htm");
					break;
				case LauncherRegion.EU:
					switch (language)
					{
						case LauncherLanguage.de:
							strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_EU_DE.htm");
							break;
						case LauncherLanguage.es:
							strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_EU_ES.htm");
							break;
						case LauncherLanguage.fr:
							strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_EU_FR.htm");
							break;
                        default:
                            strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_EU_EN.htm");
							break;
					}
                    break;
                case LauncherRegion.JA:
                    strReturnPath = Path.Combine(localEULAPath, @"Licenses\LauncherEULA_JA_JA.htm");
                    break;
            }
			return strReturnPath;
		}
	}
}
