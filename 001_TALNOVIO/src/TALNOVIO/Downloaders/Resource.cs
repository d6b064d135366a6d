using System.Globalization;
using System.Resources;
using System.Reflection;
using System.IO;

namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// This singleton class is used to encapsulate all of the string lookup and formatting
	/// going on within the updater service.
	/// </summary>
	public sealed class Resource
	{
		/// <summary>
		/// This enum lists all of the messages used by the updater service.
		/// </summary>
		public enum MessageKey
		{
			ArgumentMissing,
			ArgumentMissing1,
			FileNotExists,
			CannotFindActivationTaskForManifest,
			ActivationTaskForManifestInInvalidState,
			CallerIsNotUpdaterService,
			MissingManifestUri,
			UpdaterManagerOnlyToBeUsedByWindows,
			UpdaterManagerUpdateCannotBeCancelled,
			ApplicationIdCannotBeNullOrEmpty,
			LocationCannotBeNullOrEmpty,
			NoConfigurationToGetApplicationId,
			ManifestManagerMustBeValidId,
			CultureIdToGetComErrorStringsFormatted,
			FileHashIsNull,
			ManifestSchemaError,
			DuplicatedManifestId,
			SourceAndDestinationExpected,
			PathExpected,
			ProcessorNotConfigured,
			AssemblyReferenceExpected,
			CannotFindDotNetFolder,
			CannotFindTool,
			ToolGeneratedError,
			SourceExpected,
			ValidateHashExceptionMessage,
			ActivationPausedMessage,
			FileCopyProcessorSourceFileNotExists,
			CantCreateAlgorithmProvider,
			UncPathUnsupported,
			BitsDownloaderFailedDownload,
			BitsDownloadedNotConfigured,
			DownloadTimeoutExceeded,
			BitsJobName,
			BitsDescription,
			BitsFilesDownloadJobName,
			BitsFilesDownloadDescription,
			CannotCreateDefaultDownloader,
			CannotCreateDownloader,
			BITSCannotConnectToJob,
			ProcessorOnErrorException,
			DefaultManifestUriMissing,
			ManifestAlreadyIncluded,
			ProcessorAlreadyIncluded,
			IncompleteCommandWasIssued,
			MustSpecifyValidValueForArgument,
			WelcomeToTheManifestTool,
			TypeHelpToGetUsageInformation,
			ReadyString,
			CommandUnsupported,
			UnsavedChangesProceedQuestion,
			TheManifestIsValid,
			TheManifestIsInvalid,
			AddFileLabel,
			OpenCryptographyConfigurationLabel,
			OpenCryptographyConfigurationFilter,
			ManifestFilesFilter,
			YesString,
			NoString,
			ConfirmOperationTitle,
			OpenManifestTitle,
			ManifestValidationTitle,
			PathDoesNotExists,
			ApplicationDeployProcessor,
			FileCopyProcessor,
			FileDeleteProcessor,
			FolderCopyProcessor,
			FolderDeleteProcessor,
			GacUtilProcessor,
			InstallUtilProcessor,
			MSIProcessor,
			UncompressProcessor,
			HashValidationProcessor,
			WaitForExitProcessor,
			UpdaterApplicationBlockConfiguration,
			UpdaterApplicationBlock,
			GetSetApplicationBasePath,
			GetSetApplicationIdentifier,
			GetSetManifestLocation,
			ManifestProviderMenuItem,
			ServiceConfigurationMenuItem,
			DownloadersMenuItem,
			DownloaderMenuItem,
			CreateNewText,
			ServiceConfigurationNode,
			GetSetUpdaterServiceInterval,
			BitsDownloaderNode,
			GetSetUserName,
			GetSetPassword,
			GetSetAuthenticationScheme,
			GetSetServerType,
			ManifestManagerNode,
			GetSetDownloaderTypeName,
			GetSetAuthenticationType,
			GetSetManifestSettings,
			EditorControlNotConfigured,
			InvalidProcessorItemForEdition,
			MissingManifestEditorConfiguration,
			MissingManifestEditorConfigurationTitle,
			ManifestEditorFilesNotAdded,
			ManifestEditorCannotChangeFolder,
			EditorValidationErrorCaption,
			EditorMissingApplicationId,
			EditorMissingManifestDescription,
			EditorMissingManifestId,
			EditorMissingApplicationLocation,
			BrowseForWorkingFolderDialogText,
			BrowseForSourceFolderDescription,
			InvalidSourceFolderMessage,
			InvalidSourceFolderCaption,
			ToolCannotLoadManifestSchema
		}
		static readonly Resource resource = new Resource();

		/// <summary>
		/// The .net resource manager that is providing all of the actual string lookup happening here.
		/// </summary>
		private ResourceManager resourceManager;
	
		/// <summary>
		/// This static property represents the global resource class singleton instance to be used.
		/// </summary>
		public static Resource ResourceManager
		{
			get { return resource; }
		}
	
		/// <summary>
		/// This is a private constructor to control the behavior of this class.
		/// <remarks>This class can't have any other instance than the one provided. This way
		/// we know its resource data doesn't need to be updated.</remarks>
		/// </summary>
		private Resource()
		{
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assembly.GetManifestResourceNames();
			// The base name resolves to this namespace plus ".Resources.ApplicationUpdaterText",
			// e.g. "TALNOVIO.Downloaders.Resources.ApplicationUpdaterText".
			resourceManager = new ResourceManager( this.GetType().Namespace + ".Resources.ApplicationUpdaterText", Assembly.GetExecutingAssembly() );
        }

		/// <summary>
		/// This property returns a string from the resources using the key provided as parameter.
		/// </summary>
		public string this[string key]
		{
			get
			{
				// Lookup uses CurrentCulture, while the formatting indexers format with
				// CurrentUICulture.
				string str = resourceManager.GetString(key, CultureInfo.CurrentCulture);
                if (str == null)
                {
                    // A missing resource yields the key itself, so absent strings show up as their
                    // key names instead of null.
                    return key;
                }
				return str;
			}
		}

		/// <summary>
		/// Returns a message with substitution parameters using the specified message key.
		/// </summary>
		/// <param name="key">The key for the given message string.</param>
		/// <param name="par">The values to be substituted within the formatted message.</param>
		/// <returns>The formatted string</returns>
		public string this[string key, params object[] par]
		{
			get
			{
				// Unlike the single-key indexer, there is no fallback here. A missing key gives
				// string.Format a null format, which throws ArgumentNullException.
				return string.Format( CultureInfo.CurrentUICulture, resourceManager.GetString(key, CultureInfo.CurrentCulture), par );
			}
		}
		
		/// <summary>
		/// Returns the message string for the specified message key
		/// </summary>
		/// <param name="key">The message key.</param>
		/// <returns>The formatted string</returns>
		public string this[MessageKey key]
		{
			get
			{
				// The enum member name is the resource key, so renaming a member changes which
				// string is looked up.
				return this[key.ToString()];
			}
		}
	
		/// <summary>
		/// Returns the message string for the specified message key with the substitution
		/// valued provided.
		/// </summary>
		/// <param name="key">The message key.</param>
		/// <param name="par">The substitution parameters.</param>
		/// <returns>The formatted string</returns>
		public string this[MessageKey key, params object[] par]
		{
			get
			{
				// Goes through this[key], so a missing resource formats the key name itself and
				// does not throw.
				return string.Format( CultureInfo.CurrentUICulture, this[key], par );
			}
		}

		/// <summary>
		/// The name must be the full manifest resource name; null is returned when no such resource
		/// exists.
		/// </summary>
		public Stream GetStream( string name )
		{
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			return assembly.GetManifestResourceStream(name);
        }
	}
}
