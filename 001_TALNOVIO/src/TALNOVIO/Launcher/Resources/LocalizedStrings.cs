/*
 * Serves user-interface text in five languages from a table built in code. On the first call to
 * GetString the table is filled once. Each later lookup asks GlobalizationUtilities for the
 * current launcher language. It then scans the table for the entry whose ID matches and returns
 * that language's text. Nothing is cached per language, so a language change takes effect on the
 * next lookup without rebuilding anything.
 */
using System;
using System.Collections.Generic;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher.Resources
{
    /// <summary>
    /// Static lookup of localized text by string ID; the only state is the lazily filled entry list
    /// and the flag that guards it.
    /// </summary>
    public static class LocalizedStrings
    {
        /// <summary>
        /// Records whether InitalizeStrings has run; GetString checks it so the table is filled
        /// only once per process.
        /// </summary>
        private static bool m_bInitialized = false;
        /// <summary>
        /// Every entry holds all five translations, so one list serves every language and a lookup
        /// never needs to know which language filled it.
        /// </summary>
        private static List<LocalizedStringsData> m_LocalizedStrings = new List<LocalizedStringsData>();
        /// <summary>
        /// Returns the current-language text for ID, or throws if no entry has that ID. Comparison
        /// uses string ==, which is ordinal and case-sensitive, so "languageform_minutes" does not
        /// match "LanguageForm_Minutes". A null ID matches no entry and reaches the throw.
        /// </summary>
        public static string GetString(string ID)
        {
            // The flag is set before the table is filled, so the fill runs only on the first call,
            // not on later ones.
            if (m_bInitialized == false)
            {
                m_bInitialized = true;
                InitalizeStrings();
            }

            // Read on every call rather than stored, so the result always follows the language
            // GlobalizationUtilities reports at that moment.
            LauncherLanguage Language = GlobalizationUtilities.GetLauncherLanguage();
            // Linear scan over the 23 entries; the first entry whose ID matches wins. The IDs
            // added below are all distinct, so the order they were added in does not change any
            // result.
            foreach (LocalizedStringsData Data in m_LocalizedStrings)
            {
                if (ID == Data.m_ID)
                {
                    // Only de, es, fr and ja have their own branch; any other LauncherLanguage
                    // value falls through to English. For example, with Language ==
                    // LauncherLanguage.fr and ID "LanguageForm_ButtonTitle", this returns "Options
                    // de langue".
                    if (Language == LauncherLanguage.de)
                    {
                        return Data.m_German;
                    }
                    else if (Language == LauncherLanguage.es)
                    {
                        return Data.m_Spanish;
                    }
                    else if (Language == LauncherLanguage.fr)
                    {
                        return Data.m_French;
                    }
                    else if (Language == LauncherLanguage.ja)
                    {
                        return Data.m_Japanese;
                    }
                    else
                    {
                        // English is the fallback text for every language value not named above.
                        return Data.m_English;
                    }
                }
            }
            // An unknown ID fails loudly with a plain Exception whose message carries the ID,
            // rather than returning null or an empty string to the UI.
            throw new Exception("Can't Find ID: " + ID);
        }

        /// <summary>
        /// Builds one LocalizedStringsData per message and appends them to m_LocalizedStrings. It
        /// is called only from GetString's first-call branch, so calling it again would append
        /// duplicate entries behind the originals.
        /// </summary>
        private static void InitalizeStrings()
        {
            #region Misc
            // Each entry sets its ID and all five language fields; a field left unset would stay
            // null and GetString would return null for that language.
            LocalizedStringsData TempEntry1 = new LocalizedStringsData();
            TempEntry1.m_ID = "LanguageForm_TopLabel";
            TempEntry1.m_English = "Select the language(s) you wish installed:";
            TempEntry1.m_French = "Sélectionnez les langues que vous souhaitez installer\u00A0:";
            TempEntry1.m_German = "Wählt die zu installierende(n) Sprache(n) aus:";
            TempEntry1.m_Spanish = "Selecciona los idiomas que deseas instalar:";
            TempEntry1.m_Japanese = "インストールする言語を選択してください。";

            LocalizedStringsData TempEntry2 = new LocalizedStringsData();
            TempEntry2.m_ID = "LanguageForm_EstimatedTimeLabel";
            TempEntry2.m_English = "Estimated Download Time:";
            TempEntry2.m_French = "Estimation de la durée du téléchargement\u00A0:";
            TempEntry2.m_German = "Geschätzte zum Herunterladen benötigte Zeit:";
            TempEntry2.m_Spanish = "Tiempo de descarga estimado:";
            TempEntry2.m_Japanese = "予想ダウンロード時間：";

            LocalizedStringsData TempEntry3 = new LocalizedStringsData();
            TempEntry3.m_ID = "LanguageForm_HighSpeedTime";
            // The {0} placeholder is meant for string.Format. For example, formatting the English
            // text with 12 gives "High Speed: 12 Minutes", and formatting the French text with 12
            // gives "Haut débit : 12 minutes".
            TempEntry3.m_English = "High Speed: {0} Minutes";
            TempEntry3.m_French = "Haut débit\u00A0: {0} minutes";
            TempEntry3.m_German = "Hohe Geschwindigkeit: {0} Minuten";
            TempEntry3.m_Spanish = "Velocidad alta: {0} minutos";
            TempEntry3.m_Japanese = "高速： {0}分";

            LocalizedStringsData TempEntry4 = new LocalizedStringsData();
            TempEntry4.m_ID = "LanguageForm_LowSpeedTime";
            TempEntry4.m_English = "Low Speed: {0} Minutes";
            TempEntry4.m_French = "Bas débit\u00A0: {0} minutes";
            TempEntry4.m_German = "Niedrige Geschwindigkeit: {0} Minuten";
            TempEntry4.m_Spanish = "Velocidad baja: {0} minutos";
            TempEntry4.m_Japanese = "低速： {0}分";

            LocalizedStringsData TempEntry5 = new LocalizedStringsData();
            TempEntry5.m_ID = "LanguageForm_English";
            TempEntry5.m_English = "English";
            TempEntry5.m_French = "Anglais";
            TempEntry5.m_German = "English";
            TempEntry5.m_Spanish = "Inglés";
            TempEntry5.m_Japanese = "英語";

            LocalizedStringsData TempEntry6 = new LocalizedStringsData();
            TempEntry6.m_ID = "LanguageForm_German";
            TempEntry6.m_English = "German";
            TempEntry6.m_French = "Allemand";
            TempEntry6.m_German = "Deutsch";
            TempEntry6.m_Spanish = "Alemán";
            TempEntry6.m_Japanese = "ドイツ語";

            LocalizedStringsData TempEntry7 = new LocalizedStringsData();
            TempEntry7.m_ID = "LanguageForm_French";
            TempEntry7.m_English = "French";
            TempEntry7.m_French = "Français";
            TempEntry7.m_German = "Français";
            TempEntry7.m_Spanish = "Francés";
            TempEntry7.m_Japanese = "フランス語";

            LocalizedStringsData TempEntry10 = new LocalizedStringsData();
            TempEntry10.m_ID = "LanguageForm_SelectLanguage";
            TempEntry10.m_English = "Select a Language";
            TempEntry10.m_French = "Sélectionnez une langue";
            TempEntry10.m_German = "Sprache wählen";
            TempEntry10.m_Spanish = "Elige un idioma";
            TempEntry10.m_Japanese = "言語の選択";

            LocalizedStringsData TempEntry11 = new LocalizedStringsData();
            TempEntry11.m_ID = "LanguageForm_SelectLanguageLabel";
            TempEntry11.m_English = "Launch game using:";
            TempEntry11.m_French = "Démarrer le jeu en\u00A0:";
            TempEntry11.m_German = "Spiel starten mit:";
            TempEntry11.m_Spanish = "Abrir el juego en:";
            TempEntry11.m_Japanese = "ゲーム起動時の言語：";

            LocalizedStringsData TempEntry12 = new LocalizedStringsData();
            TempEntry12.m_ID = "LanguageForm_Minutes";
            // The text starts with a space so it can be appended straight after a number, e.g.
            // "45" + " Minutes" gives "45 Minutes".
            TempEntry12.m_English = " Minutes";
            TempEntry12.m_French = " minutes";
            TempEntry12.m_German = " Minuten";
            TempEntry12.m_Spanish = " minutos";
            TempEntry12.m_Japanese = " 分";

            LocalizedStringsData TempEntry13 = new LocalizedStringsData();
            TempEntry13.m_ID = "LanguageForm_ButtonTitle";
            TempEntry13.m_English = "Language Options";
            TempEntry13.m_French = "Options de langue";
            TempEntry13.m_German = "Sprachoptionen";
            TempEntry13.m_Spanish = "Opciones de idioma";
            TempEntry13.m_Japanese = "言語のオプション";

            LocalizedStringsData TempEntry17 = new LocalizedStringsData();
            TempEntry17.m_ID = "IncUpdateState_DoneDesc";
            // <game>, <version> and <date> are literal tokens for the caller to replace in the
            // returned text. They are not format placeholders, so string.Format leaves them
            // untouched.
            TempEntry17.m_English = "Your system has finished pre-downloading the <game> patch for version <version>. This patch will be applied on <date>. See you then!";
            TempEntry17.m_French = "Le prétéléchargement du patch <game> pour la version <version> a été effectué sur votre système. Ce patch sera appliqué à la date du <date>. A bientôt\u00A0!";
            TempEntry17.m_German = "Der Patch für <game> Version <version> wurde heruntergeladen und wird am <date> angewendet. Bis dann!";
            TempEntry17.m_Spanish = "Se ha completado la descarga del parche para <game>, versión <version>. Se aplicará el <date>. ¡Nos vemos entonces!";
            TempEntry17.m_Japanese = "<game> のパッチ、バージョン <version> をダウンロードしました。このパッチは <date> から適用となります。";

            LocalizedStringsData TempEntry18 = new LocalizedStringsData();
            TempEntry18.m_ID = "IncUpdateState_DoneTitle";
            TempEntry18.m_English = "You're Prepatched!";
            TempEntry18.m_French = "Le prépatch est prêt.";
            TempEntry18.m_German = "Prepatch abgeschlossen!";
            TempEntry18.m_Spanish = "¡Parche listo!";
            TempEntry18.m_Japanese = "パッチ事前適用済み";

            LocalizedStringsData TempEntry19 = new LocalizedStringsData();
            TempEntry19.m_ID = "Settings_ShowShortcuts";
            TempEntry19.m_English = "Show file menu shortcuts";
            // For this ID, every language except English holds an empty string, and GetString
            // returns that empty string as-is, without falling back to English.
            TempEntry19.m_French = "";
            TempEntry19.m_German = "";
            TempEntry19.m_Spanish = "";
            TempEntry19.m_Japanese = "";

            LocalizedStringsData TempEntry20 = new LocalizedStringsData();
            TempEntry20.m_ID = "HarmfulFiles_Title";
            TempEntry20.m_English = "Potentially Harmful File Detected!";
            TempEntry20.m_French = "Potentiellement nuisibles fichier détecté!";
            TempEntry20.m_German = "Potenziell schädliche Datei gefunden!";
            TempEntry20.m_Spanish = "Potencialmente nocivas archivo detectado!";
            TempEntry20.m_Japanese = "潜在的に有害なファイルを検出！";

            LocalizedStringsData TempEntry22 = new LocalizedStringsData();
            TempEntry22.m_ID = "HarmfulFiles_Desc";
            // <FILE> and <LOC> are tokens to replace with the file name and location. The \n
            // sequences are newlines, so the message spans several lines, with a blank line before
            // and after the file details.
            TempEntry22.m_English = "The NCLauncher has detected a potentially harmful file on your computer! \n\n File: <FILE> \n Location: <LOC> \n\nPlease refer to the PriraVio Knowledge Base  to help correct this issue.\n";
            TempEntry22.m_French = "Le NCLauncher a détecté un fichier potentiellement dangereux sur votre ordinateur! \n\n File: <FILE> \n Lieu: <LOC> \n\nVeuillez référer à la Base de connaissances PriraVio pour aider à corriger ce problème. \n";
            TempEntry22.m_German = "Die Launcher hat eine potenziell schädliche Datei auf Ihrem Computer gefunden! \n\n Datei: <FILE> \n Lage: <LOC> \n\nBitte beziehen sich auf die PriraVio Knowledge Base, um dieses Problem zu beheben. \n";
            TempEntry22.m_Spanish = "El NCLauncher ha detectado un archivo potencialmente dañinos en su computadora! \n\n del archivo: <FILE> \n Lugar: <LOC> \n\nPor favor referirse a la Knowledge Base de PriraVio para ayudar a corregir este problema. \n";
            TempEntry22.m_Japanese = "NCLauncherお使いのコンピュータ上で潜在的に有害なファイルが検出されました！ \n\nファイル：<FILE> \n の場所：<LOC> \n\nPleaseエヌシーKnowledge Baseにこの問題を修正ヘルプを参照しÑする\n";

            LocalizedStringsData TempEntry27 = new LocalizedStringsData();
            TempEntry27.m_ID = "NCAccessPopup_Title";
            TempEntry27.m_English = "NCAccess";
            TempEntry27.m_French = "NCAccess";
            TempEntry27.m_German = "NCAccess";
            TempEntry27.m_Spanish = "NCAccess";
            TempEntry27.m_Japanese = "NCAccess";

            LocalizedStringsData TempEntry28 = new LocalizedStringsData();
            TempEntry28.m_ID = "NCAccessPopup_DirDesc";
            TempEntry28.m_English = "You are NOT running the NCLauncher as administrator. If UAC is enabled you'll need to accept NCAccess so your game directory can be created.";
            TempEntry28.m_French = "Vous n'utilisez pas le NCLauncher en tant qu'administrateur. Si l'UAC est activé, vous devrez accepter NCAccess si votre répertoire de jeu peut être créé.";
            TempEntry28.m_German = "Sie arbeiten nicht mit der NCLauncher als Administrator an. Wenn UAC aktiviert ist, müssen Sie NCAccess akzeptieren, damit Sie Ihr Spiel-Verzeichnis erstellt werden kann.";
            TempEntry28.m_Spanish = "Que no está corriendo la NCLauncher como administrador. Si UAC está activada, usted tendrá que aceptar NCAccess para el directorio del juego se pueden crear.";
            TempEntry28.m_Japanese = "あなたがいない管理者としてNCLauncher実行されます。 UACがするので、ゲームのディレクトリを作成することができますNCAccessを受け入れるようにする必要がありますが有効になっています。";

            LocalizedStringsData TempEntry29 = new LocalizedStringsData();
            TempEntry29.m_ID = "NCAccessPopup_RegDesc";
            TempEntry29.m_English = "You are NOT running the NCLauncher as administrator. If UAC is enabled you'll need to accept NCAccess so your game registry can be updated.";
            TempEntry29.m_French = "Vous n'utilisez pas le NCLauncher en tant qu'administrateur. Si l'UAC est activé, vous devrez accepter NCAccess si votre base de registre de jeu peuvent être mis à jour.";
            TempEntry29.m_German = "Sie arbeiten nicht mit der NCLauncher als Administrator an. Wenn UAC aktiviert ist, müssen Sie NCAccess akzeptieren, damit Sie Ihr Spiel-Registrierung aktualisiert werden kann.";
            TempEntry29.m_Spanish = "Que no está corriendo la NCLauncher como administrador. Si UAC está activada, usted tendrá que aceptar NCAccess para que su registro del juego puede ser actualizado.";
            TempEntry29.m_Japanese = "あなたがいない管理者としてNCLauncher実行されます。 UACがするので、ゲームのレジストリを更新することができますNCAccessを受け入れるようにする必要がありますが有効になっています。";

            LocalizedStringsData TempEntry30 = new LocalizedStringsData();
            TempEntry30.m_ID = "NCAccessPopup_UninstallDesc";
            TempEntry30.m_English = "You are NOT running the NCLauncher as administrator. If UAC is enabled you'll need to accept NCAccess so your game can be properly uninstalled.";
            TempEntry30.m_French = "Vous n'utilisez pas le NCLauncher en tant qu'administrateur. Si l'UAC est activé, vous devrez accepter NCAccess afin que votre jeu peut être désinstallé correctement.";
            TempEntry30.m_German = "Sie arbeiten nicht mit der NCLauncher als Administrator an. Wenn UAC aktiviert ist, müssen Sie NCAccess akzeptieren, so kann das Spiel richtig deinstalliert werden.";
            TempEntry30.m_Spanish = "Que no está corriendo la NCLauncher como administrador. Si UAC está activada, usted tendrá que aceptar NCAccess para que su juego puede ser desinstalado correctamente.";
            TempEntry30.m_Japanese = "あなたがいない管理者としてNCLauncher実行されます。 UACがするので、ゲームが正常にアンインストールすることができますNCAccessを受け入れるようにする必要がありますが有効になっています。";

            LocalizedStringsData TempEntry31 = new LocalizedStringsData();
            TempEntry31.m_ID = "NCAccess_VistaNoUACTitle";
            TempEntry31.m_English = "NCAccess Vista Warning";
            TempEntry31.m_French = "NCAccess Vista Avertissement";
            TempEntry31.m_German = "NCAccess Vista Warnung";
            TempEntry31.m_Spanish = "NCAccess Vista Advertencia";
            TempEntry31.m_Japanese = "NCAccess Vistaの警告";

            LocalizedStringsData TempEntry32 = new LocalizedStringsData();
            TempEntry32.m_ID = "NCAccess_VistaNoUACDesc";
            TempEntry32.m_English = "You are running the NCLauncher from a limited account NOT as administrator with UAC Disabled! This may cause problems with game installation and registry updates!";
            TempEntry32.m_French = "Vous exécutez le NCLauncher à partir d'un compte limité PAS en tant qu'administrateur avec l'UAC Disabled! Cette mai causer des problèmes avec l'installation de jeux et les mises à jour de registre!";
            TempEntry32.m_German = "Sie führen die NCLauncher von einem eingeschränkten Konto nicht als Administrator mit UAC deaktiviert! Dies kann zu Problemen mit dem Spiel Installation und Registrierung Updates!";
            TempEntry32.m_Spanish = "Está ejecutando el NCLauncher de una cuenta no limitada como administrador con UAC Disabled! Esto puede causar problemas con la instalación del juego y las actualizaciones de registro!";
            TempEntry32.m_Japanese = "またUACを無効にして管理者として、制限付きアカウントないからNCLauncher実行している！このゲームをインストールし、レジストリの更新に問題を引き起こす可能性があります！";

            LocalizedStringsData TempEntry33 = new LocalizedStringsData();
            TempEntry33.m_ID = "Install_NoDiskSpace";
            // The text combines a {0} placeholder for string.Format with an embedded \n line
            // break. For example, formatting with "the game" yields two lines, the first ending
            // "to install the game.".
            TempEntry33.m_English = "You do not have the minimum amount of hard drive space available on your system to install {0}.\nPlease free up some space and try again.";
            TempEntry33.m_French = "Vous n'avez pas le montant minimum d'espace disque disponible sur votre système pour installer {0}.\nS'il vous plaît libérez de l'espace et essayez à nouveau.";
            TempEntry33.m_German = "Sie haben nicht das Minimum an Platz auf der Festplatte auf Ihrem System verfügbaren {0} zu installieren.\nBitte frei einiges an Platz und versuchen Sie es erneut.";
            TempEntry33.m_Spanish = "Usted no tiene la cantidad mínima de espacio en disco duro disponible en su sistema para instalar {0}.\nPor favor, libere algo de espacio y vuelve a intentarlo.";
            TempEntry33.m_Japanese = "ハードドライブの空き容量は、システム{0}をインストールする上で利用可能な最低限の必要はありません。\nは空間を自由にしてくださいともう一度やり直してください。";

            // Only entries passed to Add here can be found by GetString. A new translation needs
            // both its construction above and an Add call here, or the lookup throws.
            m_LocalizedStrings.Add(TempEntry1);
            m_LocalizedStrings.Add(TempEntry2);
            m_LocalizedStrings.Add(TempEntry3);
            m_LocalizedStrings.Add(TempEntry4);
            m_LocalizedStrings.Add(TempEntry5);
            m_LocalizedStrings.Add(TempEntry6);
            m_LocalizedStrings.Add(TempEntry7);
            m_LocalizedStrings.Add(TempEntry10);
            m_LocalizedStrings.Add(TempEntry11);
            m_LocalizedStrings.Add(TempEntry12);
            m_LocalizedStrings.Add(TempEntry13);
            m_LocalizedStrings.Add(TempEntry17);
            m_LocalizedStrings.Add(TempEntry18);
            m_LocalizedStrings.Add(TempEntry19);
            m_LocalizedStrings.Add(TempEntry20);
            m_LocalizedStrings.Add(TempEntry22);
            m_LocalizedStrings.Add(TempEntry27);
            m_LocalizedStrings.Add(TempEntry28);
            m_LocalizedStrings.Add(TempEntry29);
            m_LocalizedStrings.Add(TempEntry31);
            m_LocalizedStrings.Add(TempEntry32);
            m_LocalizedStrings.Add(TempEntry30);
            m_LocalizedStrings.Add(TempEntry33);
            #endregion
        }

        /// <summary>
        /// Holds one message in all supported languages. It is nested and private, so only
        /// LocalizedStrings can create or read entries.
        /// </summary>
        private class LocalizedStringsData
        {
            /// <summary>
            /// The key that GetString compares against its ID argument; it must be unique across
            /// the table, because only the first match is ever returned.
            /// </summary>
            public string m_ID;

            /// <summary>
            /// Besides its own language, this field also serves every language that has no field of
            /// its own.
            /// </summary>
            public string m_English;
            public string m_French;
            public string m_German;
            public string m_Spanish;
            public string m_Japanese;
        }
    }
}
