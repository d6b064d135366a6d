/*
 * Gives launcher code typed access to its localized strings. Each SR property or method names one
 * resource key and passes it to the nested Keys class, which reads the text from a single
 * ResourceManager built on SR's type. Properties return the stored text unchanged. Methods run the
 * text through String.Format, with their parameters supplied in declaration order. Every lookup
 * reads one static culture field, shared through SR.Culture and Keys.Culture. While that field is
 * null, the resource manager uses the calling thread's current UI culture, and setting it changes
 * every later lookup in the process.
 */
namespace TALNOVIO.Launcher.Resources
{
    using System;
    using System.Resources;
    using System.Globalization; 

    /// <summary>
    /// Every property below calls the one-argument Keys.GetString, and every method passes its
    /// parameters to the formatting overload in the order they are declared. A parameter's position
    /// in a signature is therefore its placeholder index in the stored text. A new resource needs a
    /// Keys constant plus one wrapper here. A wrapper must pass enough arguments to cover the
    /// highest placeholder its text uses, or formatting throws FormatException.
    /// </summary>
    internal class SR
    {
        // This class is used to provide typing for a resource manager

        internal static CultureInfo Culture
        { 
            // Reads straight through to Keys.Culture; SR keeps no copy of its own, so both
            // properties always report the same culture.
            get { return Keys.Culture; } 
            // An assignment here affects every later lookup in the process, from any thread,
            // because the field behind it is static. Setting null sends lookups back to the
            // thread's current UI culture. Strings fetched earlier, such as labels already placed
            // on controls, keep the language they were read in.
            set { Keys.Culture = value; }
        }        

		internal static String AddFriendSearching
		{ 
			get
			{
				// Text reached through a property is returned exactly as stored, with no
				// String.Format pass, so any braces in it stay literal. If the key is absent from
				// every resource culture, the lookup yields null and that null is what the caller
				// receives.
				return Keys.GetString(Keys.AddFriendSearching);
			}
		}

		internal static String AddFriendTimeout
		{ 
			get
			{
				return Keys.GetString(Keys.AddFriendTimeout);
			}
		}

		internal static String AlreadyLaunchingAGameCaption
		{ 
			get
			{
				return Keys.GetString(Keys.AlreadyLaunchingAGameCaption);
			}
		}

		internal static String AlreadyLaunchingAGameText(String thisGameName, String alreadyLaunchingGameName)
		{ 
			// thisGameName fills {0} and alreadyLaunchingGameName fills {1}. Both are strings, so
			// swapping them at a call site still compiles and silently swaps the two names in the
			// message.
			return Keys.GetString(Keys.AlreadyLaunchingAGameText,thisGameName,alreadyLaunchingGameName);
		}

		internal static String AnotherInstanceAlreadyRunningCaption(String gameName)
		{ 
			// A null gameName is accepted. It travels as a one-element args array holding null,
			// and String.Format renders a null argument as an empty string, so the caption still
			// appears with the name left blank.
			return Keys.GetString(Keys.AnotherInstanceAlreadyRunningCaption,gameName);
		}

		internal static String AnotherInstanceAlreadyRunningText(String gameName)
		{ 
			// Takes the same single argument as the caption above but reads a separate resource,
			// so each text places the name wherever its own {0} sits.
			return Keys.GetString(Keys.AnotherInstanceAlreadyRunningText,gameName);
		}

		internal static String ApplyingUpdatesNotCancellableStateText
		{ 
			get
			{
				// Like every StateText property, this reads the resource on each call and nothing
				// is cached in SR, so a Culture change shows up on the very next read.
				return Keys.GetString(Keys.ApplyingUpdatesNotCancellableStateText);
			}
		}

		internal static String ApplyingUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ApplyingUpdatesStateText);
			}
		}

		internal static String ApplyWhileOtherGameRunningCaption
		{ 
			get
			{
				return Keys.GetString(Keys.ApplyWhileOtherGameRunningCaption);
			}
		}

		internal static String ApplyWhileOtherGameRunningText
		{ 
			get
			{
				return Keys.GetString(Keys.ApplyWhileOtherGameRunningText);
			}
		}

		internal static String ButtonGenericAbort
		{ 
			get
			{
				// The ButtonGeneric properties return plain labels. A label fetched once and
				// stored elsewhere keeps its language; only calls made after a Culture change
				// return text in the new one.
				return Keys.GetString(Keys.ButtonGenericAbort);
			}
		}

		internal static String ButtonGenericCancel
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericCancel);
			}
		}

		internal static String ButtonGenericExit
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericExit);
			}
		}

		internal static String ButtonGenericHideDetails
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericHideDetails);
			}
		}

		internal static String ButtonGenericIgnore
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericIgnore);
			}
		}

		internal static String ButtonGenericNo
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericNo);
			}
		}

		internal static String ButtonGenericOK
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericOK);
			}
		}

		internal static String ButtonGenericRetry
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericRetry);
			}
		}

		internal static String ButtonGenericShowDetails
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericShowDetails);
			}
		}

		internal static String ButtonGenericYes
		{ 
			get
			{
				return Keys.GetString(Keys.ButtonGenericYes);
			}
		}

		internal static String CancellingApplyingUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.CancellingApplyingUpdatesStateText);
			}
		}

		internal static String CantInstallOverOtherNonIODGameText(String gameBeingInstalled, String targetDirectory, String currentlyInstalled)
		{ 
			// The three strings fill {0}, {1} and {2} in signature order: the game being
			// installed, the target directory and the game currently installed there. The Title
			// method that follows takes the same three arguments in the same order.
			return Keys.GetString(Keys.CantInstallOverOtherNonIODGameText,gameBeingInstalled,targetDirectory,currentlyInstalled);
		}

		internal static String CantInstallOverOtherNonIODGameTitle(String gameBeingInstalled, String targetDirectory, String currentlyInstalled)
		{ 
			// Shares its argument list with the Text method above but reads a different key. If
			// the stored title uses only {0}, the other two arguments are simply ignored, because
			// String.Format skips arguments no placeholder refers to.
			return Keys.GetString(Keys.CantInstallOverOtherNonIODGameTitle,gameBeingInstalled,targetDirectory,currentlyInstalled);
		}

		internal static String ChatFriendStatusChangedMessageAvailable(String alias, String timeString)
		{ 
			// alias fills {0} and timeString {1}. timeString arrives as finished text, so no date
			// or time formatting happens here; the culture only decides which stored text is
			// loaded.
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageAvailable,alias,timeString);
		}

		internal static String ChatFriendStatusChangedMessageAvailableWithMessage(String alias, String timeString, String statusMessage)
		{ 
			// The WithMessage variants add statusMessage as {2}. Nothing here checks whether it is
			// empty, so choosing between a plain variant and a WithMessage variant is left to the
			// caller.
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageAvailableWithMessage,alias,timeString,statusMessage);
		}

		internal static String ChatFriendStatusChangedMessageAway(String alias, String timeString)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageAway,alias,timeString);
		}

		internal static String ChatFriendStatusChangedMessageAwayWithMessage(String alias, String timeString, String statusMessage)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageAwayWithMessage,alias,timeString,statusMessage);
		}

		internal static String ChatFriendStatusChangedMessageBusy(String alias, String timeString)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageBusy,alias,timeString);
		}

		internal static String ChatFriendStatusChangedMessageBusyWithMessage(String alias, String timeString, String statusMessage)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageBusyWithMessage,alias,timeString,statusMessage);
		}

		internal static String ChatFriendStatusChangedMessageOffline(String alias, String timeString)
		{ 
			// Every ChatFriendStatusChanged method, this offline one included, keeps alias at {0}
			// and timeString at {1}. Stored texts can therefore be rearranged without touching the
			// wrappers.
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageOffline,alias,timeString);
		}

		internal static String ChatFriendStatusChangedMessageOfflineWithMessage(String alias, String timeString, String statusMessage)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageOfflineWithMessage,alias,timeString,statusMessage);
		}

		internal static String ChatFriendStatusChangedMessageSignedOn(String alias, String timeString)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageSignedOn,alias,timeString);
		}

		internal static String ChatFriendStatusChangedMessageSignedOnWithMessage(String alias, String timeString, String statusMessage)
		{ 
			return Keys.GetString(Keys.ChatFriendStatusChangedMessageSignedOnWithMessage,alias,timeString,statusMessage);
		}

		internal static String ChatWindowTitle(String localChatAlias, String remoteChatAlias)
		{ 
			// localChatAlias is {0} and remoteChatAlias is {1}. A stored title that shows the
			// remote name first does so by writing {1} before {0}, with no change needed here.
			return Keys.GetString(Keys.ChatWindowTitle,localChatAlias,remoteChatAlias);
		}

		internal static String CheckingForUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.CheckingForUpdatesStateText);
			}
		}

		internal static String ChooseInstallationFolder(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.ChooseInstallationFolder,gameDisplayName);
		}

		internal static String CommandCheckForUpdatesEvenThoughOffline
		{ 
			get
			{
				return Keys.GetString(Keys.CommandCheckForUpdatesEvenThoughOffline);
			}
		}

		internal static String CommandCreateDesktopShortcut
		{ 
			get
			{
				return Keys.GetString(Keys.CommandCreateDesktopShortcut);
			}
		}

		internal static String CommandLaunch
		{ 
			get
			{
				// The Command properties hold display text only and take no arguments, so each one
				// is a direct lookup of its key in the current culture.
				return Keys.GetString(Keys.CommandLaunch);
			}
		}

		internal static String CommandLaunchWithoutUpdating
		{ 
			get
			{
				return Keys.GetString(Keys.CommandLaunchWithoutUpdating);
			}
		}

		internal static String CommandNone
		{ 
			get
			{
				return Keys.GetString(Keys.CommandNone);
			}
		}

		internal static String CommandPatch
		{ 
			get
			{
				return Keys.GetString(Keys.CommandPatch);
			}
		}

		internal static String CommandRequestApplyUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestApplyUpdates);
			}
		}

		internal static String CommandRequestCancelApplyUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCancelApplyUpdates);
			}
		}

		internal static String CommandRequestCancelInstallProduct
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCancelInstallProduct);
			}
		}

		internal static String CommandRequestCancelIODCopySource
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCancelIODCopySource);
			}
		}

		internal static String CommandRequestCancelLaunch
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCancelLaunch);
			}
		}

		internal static String CommandRequestCancelRepair
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCancelRepair);
			}
		}

		internal static String CommandRequestCheckForUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestCheckForUpdates);
			}
		}

		internal static String CommandRequestDownloadUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestDownloadUpdates);
			}
		}

		internal static String CommandRequestGetErrorInformation
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestGetErrorInformation);
			}
		}

		internal static String CommandRequestInstallProduct
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestInstallProduct);
			}
		}

		internal static String CommandRequestPauseDownloadUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestPauseDownloadUpdates);
			}
		}

		internal static String CommandRequestProperties
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestProperties);
			}
		}

		internal static String CommandRequestRepair
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestRepair);
			}
		}

		internal static String CommandRequestResumeDownloadUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestResumeDownloadUpdates);
			}
		}

		internal static String CommandRequestRetryCheckForUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestRetryCheckForUpdates);
			}
		}

		internal static String CommandRequestUninstallProduct
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRequestUninstallProduct);
			}
		}

		internal static String CommandRetryInstall
		{ 
			get
			{
				return Keys.GetString(Keys.CommandRetryInstall);
			}
		}

		internal static String CommandStringForceLaunch
		{ 
			get
			{
				return Keys.GetString(Keys.CommandStringForceLaunch);
			}
		}

		internal static String CommandStringRepair
		{ 
			get
			{
				return Keys.GetString(Keys.CommandStringRepair);
			}
		}

		internal static String CommandUpdate
		{ 
			get
			{
				return Keys.GetString(Keys.CommandUpdate);
			}
		}

		internal static String ConfirmChangeInstallationFolder(String folder)
		{ 
			// folder is passed as an argument, and only the stored format text is scanned for
			// placeholders. A path that contains { or } is therefore shown as it is, without a
			// FormatException.
			return Keys.GetString(Keys.ConfirmChangeInstallationFolder,folder);
		}

		internal static String DefaultStateText
		{ 
			get
			{
				return Keys.GetString(Keys.DefaultStateText);
			}
		}

		internal static String DirectXIsOutOfDateMessage(String appDisplayName)
		{ 
			return Keys.GetString(Keys.DirectXIsOutOfDateMessage,appDisplayName);
		}

		internal static String DownloadingInstallerPausedStateText
		{ 
			get
			{
				return Keys.GetString(Keys.DownloadingInstallerPausedStateText);
			}
		}

		internal static String DownloadingUpdatesPausedStateText
		{ 
			get
			{
				return Keys.GetString(Keys.DownloadingUpdatesPausedStateText);
			}
		}

		internal static String ErrorCantCreateShortcutAlreadyExists
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorCantCreateShortcutAlreadyExists);
			}
		}

		internal static String ErrorCantCreateShortcutUnknown
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorCantCreateShortcutUnknown);
			}
		}

		internal static String ErrorCantDeleteSpecialDirectory(String directory)
		{ 
			// directory fills {0}. The lookup culture comes from Culture, but a string argument
			// like this is inserted unchanged and no culture affects it.
			return Keys.GetString(Keys.ErrorCantDeleteSpecialDirectory,directory);
		}

		internal static String ErrorChangingInstallationFolder
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorChangingInstallationFolder);
			}
		}

		internal static String ErrorConflictingConfigurationGroup(String currentConfigurationGroup, String attemptedConfigurationGroup)
		{ 
			// currentConfigurationGroup is {0} and attemptedConfigurationGroup is {1}. Both are
			// strings, so only their order at the call site keeps them apart in the message.
			return Keys.GetString(Keys.ErrorConflictingConfigurationGroup,currentConfigurationGroup,attemptedConfigurationGroup);
		}

		internal static String ErrorDifferentVersionAlreadyRunning
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorDifferentVersionAlreadyRunning);
			}
		}

		internal static String ErrorEulaNotFound
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorEulaNotFound);
			}
		}

		internal static String ErrorExtractingOutOfDiskSpace
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorExtractingOutOfDiskSpace);
			}
		}

		internal static String ErrorGameBeingPatchedInInvalidState(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.ErrorGameBeingPatchedInInvalidState,gameDisplayName);
		}

		internal static String ErrorGameBeingPatchedIsntInstalled(String productID)
		{ 
			// productID fills {0} exactly as given; no lookup of a display name happens here.
			return Keys.GetString(Keys.ErrorGameBeingPatchedIsntInstalled,productID);
		}

		internal static String ErrorGameBeingPatchedMultipleInstalls(String displayNamesAndLocations)
		{ 
			// Takes one prebuilt string. When several installs are listed, the caller joins them
			// first, because a single placeholder receives the whole text.
			return Keys.GetString(Keys.ErrorGameBeingPatchedMultipleInstalls,displayNamesAndLocations);
		}

		internal static String ErrorGameNoLongerInstalled(String gameName)
		{ 
			return Keys.GetString(Keys.ErrorGameNoLongerInstalled,gameName);
		}

		internal static String ErrorGameNotInstalled(String gameName)
		{ 
			return Keys.GetString(Keys.ErrorGameNotInstalled,gameName);
		}

		internal static String ErrorGameNotInstalledTitle(String gameName)
		{ 
			return Keys.GetString(Keys.ErrorGameNotInstalledTitle,gameName);
		}

		internal static String ErrorGameNotProperlyInstalledInSelectedFolder(String gameName, String directoryName)
		{ 
			// gameName is {0} and directoryName is {1}.
			return Keys.GetString(Keys.ErrorGameNotProperlyInstalledInSelectedFolder,gameName,directoryName);
		}

		internal static String ErrorGrantingPermissionsToGameFolders
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorGrantingPermissionsToGameFolders);
			}
		}

		internal static String ErrorGrantingPermissionsToLauncherFolder
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorGrantingPermissionsToLauncherFolder);
			}
		}

		internal static String ErrorInstallingGame(String gameName, String errorMessage)
		{ 
			// gameName fills {0}. errorMessage arrives as finished text and is inserted verbatim
			// at {1}.
			return Keys.GetString(Keys.ErrorInstallingGame,gameName,errorMessage);
		}

		internal static String ErrorInvalidLanguageSpecified(String language)
		{ 
			// The rejected language value is shown exactly as passed, and a null value shows as an
			// empty string. The same holds for the region variant below.
			return Keys.GetString(Keys.ErrorInvalidLanguageSpecified,language);
		}

		internal static String ErrorInvalidRegionSpecified(String region)
		{ 
			return Keys.GetString(Keys.ErrorInvalidRegionSpecified,region);
		}

		internal static String ErrorLauncherCantBeRunAgainWhileStartingUp
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLauncherCantBeRunAgainWhileStartingUp);
			}
		}

		internal static String ErrorLauncherDoesntHaveFolderPermissionsInVista
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLauncherDoesntHaveFolderPermissionsInVista);
			}
		}

		internal static String ErrorLauncherDoesntHaveFolderPermissionsInXP
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLauncherDoesntHaveFolderPermissionsInXP);
			}
		}

		internal static String ErrorLauncherDoesntHaveGameFolderPermissionsInVista(String gameFolderList)
		{ 
			// gameFolderList is a single string, so how the folders are separated inside it is
			// decided by the caller.
			return Keys.GetString(Keys.ErrorLauncherDoesntHaveGameFolderPermissionsInVista,gameFolderList);
		}

		internal static String ErrorLauncherDoesntHaveGameFolderPermissionsInXP(String gameFolderList)
		{ 
			return Keys.GetString(Keys.ErrorLauncherDoesntHaveGameFolderPermissionsInXP,gameFolderList);
		}

		internal static String ErrorLaunchingProcessText(String executable, String errorMessage)
		{ 
			// executable is {0} and errorMessage is {1}; the paired window title is a property
			// that takes no arguments.
			return Keys.GetString(Keys.ErrorLaunchingProcessText,executable,errorMessage);
		}

		internal static String ErrorLaunchingProcessWindowTitle
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLaunchingProcessWindowTitle);
			}
		}

		internal static String ErrorLoginAccountDisabled
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLoginAccountDisabled);
			}
		}

		internal static String ErrorLoginAlreadyLoggedIn
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLoginAlreadyLoggedIn);
			}
		}

		internal static String ErrorLoginInvalidCredentials
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLoginInvalidCredentials);
			}
		}

		internal static String ErrorLoginUnspecified
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorLoginUnspecified);
			}
		}

		internal static String ErrorMustEnterUsername
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorMustEnterUsername);
			}
		}

		internal static String ErrorNoProductsFoundToPatch(String productID)
		{ 
			return Keys.GetString(Keys.ErrorNoProductsFoundToPatch,productID);
		}

		internal static String ErrorNoWritePermissionsInDirectory(String directory)
		{ 
			return Keys.GetString(Keys.ErrorNoWritePermissionsInDirectory,directory);
		}

		internal static String ErrorParsingCommandLine(String arguments, String error)
		{ 
			// arguments fills {0} and error fills {1}. Only the stored text is parsed for
			// placeholders, so command-line text containing braces goes through without a
			// FormatException.
			return Keys.GetString(Keys.ErrorParsingCommandLine,arguments,error);
		}

		internal static String ErrorPatchPathTooLong
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorPatchPathTooLong);
			}
		}

		internal static String ErrorPatchServerCommunication
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorPatchServerCommunication);
			}
		}

		internal static String ErrorRevertInstallDirectory(String gameName, String installDirectory, String badInstallDirectory)
		{ 
			// Three strings in order: gameName {0}, installDirectory {1}, badInstallDirectory {2}.
			return Keys.GetString(Keys.ErrorRevertInstallDirectory,gameName,installDirectory,badInstallDirectory);
		}

		internal static String ErrorSelectedExeMustBeInFolder(String justFilename, String folderName)
		{ 
			// justFilename is {0} and folderName is {1}. The variant below takes only the file
			// name.
			return Keys.GetString(Keys.ErrorSelectedExeMustBeInFolder,justFilename,folderName);
		}

		internal static String ErrorSelectedExeMustNotBeInRoot(String justFilename)
		{ 
			return Keys.GetString(Keys.ErrorSelectedExeMustNotBeInRoot,justFilename);
		}

		internal static String ErrorStartLocationNotFound(String gameName, String desiredLocation)
		{ 
			// gameName is {0} and desiredLocation is {1}.
			return Keys.GetString(Keys.ErrorStartLocationNotFound,gameName,desiredLocation);
		}

		internal static String ErrorStartupCode(int errorCode)
		{ 
			// The int is boxed into the args array and formatted by String.Format with the
			// thread's current culture, not Culture. A plain {0} prints 255 as 255, while a format
			// item such as {0:X} in the stored text would print it as FF.
			return Keys.GetString(Keys.ErrorStartupCode,errorCode);
		}

		internal static String ErrorStartupGenericFriendly
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorStartupGenericFriendly);
			}
		}

		internal static String ErrorStartupTitle
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorStartupTitle);
			}
		}

		internal static String ErrorStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorStateText);
			}
		}

		internal static String ErrorUnknownError
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorUnknownError);
			}
		}

		internal static String ErrorUserDeclinedGameFolderPermissionChange
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorUserDeclinedGameFolderPermissionChange);
			}
		}

		internal static String ErrorUserDeclinedPermissionChange
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorUserDeclinedPermissionChange);
			}
		}

		internal static String ErrorWhileDownloadingInstallManifest
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorWhileDownloadingInstallManifest);
			}
		}

		internal static String ErrorWhileUpdatingDialogExplanation
		{ 
			get
			{
				return Keys.GetString(Keys.ErrorWhileUpdatingDialogExplanation);
			}
		}

		internal static String ErrorWhileUpdatingDialogTitle(String gameName)
		{ 
			// gameName fills {0}. The matching explanation above is a property and takes no
			// arguments.
			return Keys.GetString(Keys.ErrorWhileUpdatingDialogTitle,gameName);
		}

		internal static String EULADeclineButtonText
		{ 
			get
			{
				return Keys.GetString(Keys.EULADeclineButtonText);
			}
		}

		internal static String EULAFirstTimeText
		{ 
			get
			{
				return Keys.GetString(Keys.EULAFirstTimeText);
			}
		}

		internal static String EULAGameText
		{ 
			get
			{
				return Keys.GetString(Keys.EULAGameText);
			}
		}

		internal static String EULANewVersionText
		{ 
			get
			{
				return Keys.GetString(Keys.EULANewVersionText);
			}
		}

		internal static String EULATitleText(String gameName)
		{ 
			// Of the EULA strings, only the title takes an argument; the others are fixed texts
			// read through the property path.
			return Keys.GetString(Keys.EULATitleText,gameName);
		}

		internal static String ExceptionCanNotModifyProgramFiles
		{ 
			get
			{
				return Keys.GetString(Keys.ExceptionCanNotModifyProgramFiles);
			}
		}

		internal static String ExceptionCouldNotFindStubExe(String stubExe)
		{ 
			// Building this text creates no exception object; the caller chooses which exception
			// type carries it. stubExe fills {0}.
			return Keys.GetString(Keys.ExceptionCouldNotFindStubExe,stubExe);
		}

		internal static String ExceptionCouldntCreateLauncherIDFile(String folder)
		{ 
			return Keys.GetString(Keys.ExceptionCouldntCreateLauncherIDFile,folder);
		}

		internal static String ExceptionErrorLoadingExtension(String extensionID)
		{ 
			return Keys.GetString(Keys.ExceptionErrorLoadingExtension,extensionID);
		}

		internal static String ExceptionErrorLoadingExtensionItemsFiles(String filenameList)
		{ 
			return Keys.GetString(Keys.ExceptionErrorLoadingExtensionItemsFiles,filenameList);
		}

		internal static String ExceptionErrorLoadingSkin(String innerError)
		{ 
			// innerError is inserted as text at {0}, so any exception details must already be
			// turned into a string by the caller.
			return Keys.GetString(Keys.ExceptionErrorLoadingSkin,innerError);
		}

		internal static String ExceptionErrorWhileInstalling
		{ 
			get
			{
				return Keys.GetString(Keys.ExceptionErrorWhileInstalling);
			}
		}

		internal static String ExceptionFileLockedCantPatch(String filename)
		{ 
			return Keys.GetString(Keys.ExceptionFileLockedCantPatch,filename);
		}

		internal static String ExceptionFileNotFound(String filename)
		{ 
			return Keys.GetString(Keys.ExceptionFileNotFound,filename);
		}

		internal static String ExceptionInstallOnDemandFailure(String gameDisplayName, String targetFolder)
		{ 
			// gameDisplayName is {0} and targetFolder is {1}.
			return Keys.GetString(Keys.ExceptionInstallOnDemandFailure,gameDisplayName,targetFolder);
		}

		internal static String ExceptionInvalidCultureNameInMappings(String filename, String cultureName)
		{ 
			// filename is {0} and cultureName is {1}. The culture name is inserted as plain text
			// and is not parsed or checked here.
			return Keys.GetString(Keys.ExceptionInvalidCultureNameInMappings,filename,cultureName);
		}

		internal static String ExceptionWinRarGeneric
		{ 
			get
			{
				return Keys.GetString(Keys.ExceptionWinRarGeneric);
			}
		}

		internal static String ExceptionWinRarGenericWrite
		{ 
			get
			{
				return Keys.GetString(Keys.ExceptionWinRarGenericWrite);
			}
		}

		internal static String ExitWhilePatchingPromptText
		{ 
			get
			{
				return Keys.GetString(Keys.ExitWhilePatchingPromptText);
			}
		}

		internal static String ExitWhilePatchingPromptTitle
		{ 
			get
			{
				return Keys.GetString(Keys.ExitWhilePatchingPromptTitle);
			}
		}

		internal static String FileExitItem
		{ 
			get
			{
				return Keys.GetString(Keys.FileExitItem);
			}
		}

		internal static String FileItem
		{ 
			get
			{
				return Keys.GetString(Keys.FileItem);
			}
		}

		internal static String FindTheFileDialogTitle(String justFilename)
		{ 
			return Keys.GetString(Keys.FindTheFileDialogTitle,justFilename);
		}

		internal static String GameAlreadyRunningCantSwitchOrRunAgain(String gameName)
		{ 
			return Keys.GetString(Keys.GameAlreadyRunningCantSwitchOrRunAgain,gameName);
		}

		internal static String GameControlApplyingRepairFormatString(String toVersion)
		{ 
			// toVersion is a string, so the version is shown exactly as the caller wrote it, with
			// no culture-based number formatting.
			return Keys.GetString(Keys.GameControlApplyingRepairFormatString,toVersion);
		}

		internal static String GameControlApplyingUpdateFormatString(String toVersion)
		{ 
			return Keys.GetString(Keys.GameControlApplyingUpdateFormatString,toVersion);
		}

		internal static String GameControlApplyingUpdateMultipleComponentsFormatString(String componentName, int currentIndex, int numComponentsToPatch, String currentComponentVersion)
		{ 
			// Mixes strings and ints: componentName {0}, currentIndex {1}, numComponentsToPatch
			// {2}, currentComponentVersion {3}. The index is shown as passed and nothing adds one
			// to it, so for the second of five components the caller must pass 2 and 5.
			return Keys.GetString(Keys.GameControlApplyingUpdateMultipleComponentsFormatString,componentName,currentIndex,numComponentsToPatch,currentComponentVersion);
		}

		internal static String GameControlApplyingUpdateWithFromFormatString(String fromVersion, String toVersion)
		{ 
			// fromVersion is {0} and toVersion is {1}. When there is no starting version, the
			// single-argument key above is used instead.
			return Keys.GetString(Keys.GameControlApplyingUpdateWithFromFormatString,fromVersion,toVersion);
		}

		internal static String GameControlCopyingDirectoryFormatString(int minutesRemaining, int secondsRemaining, long kbps)
		{ 
			// minutesRemaining is {0}, secondsRemaining {1} and kbps {2}. Nothing here splits a
			// duration: for 125 seconds left, the caller passes 2 and 5. Passing 0 and 125 would
			// print those values unchanged.
			return Keys.GetString(Keys.GameControlCopyingDirectoryFormatString,minutesRemaining,secondsRemaining,kbps);
		}

		internal static String GameControlCopyingDirectoryFormatStringUnknownTime(long kbps)
		{ 
			// Takes only kbps, which fills {0}; a stored text written for the timed variant would
			// throw FormatException here if it referred to {1} or {2}.
			return Keys.GetString(Keys.GameControlCopyingDirectoryFormatStringUnknownTime,kbps);
		}

		internal static String GameControlCopyingSourceDirectoryFormatString(int minutesRemaining, int secondsRemaining, long kbps)
		{ 
			// Same argument layout as GameControlCopyingDirectoryFormatString but a separate key,
			// so the two texts can differ while callers pass identical numbers.
			return Keys.GetString(Keys.GameControlCopyingSourceDirectoryFormatString,minutesRemaining,secondsRemaining,kbps);
		}

		internal static String GameControlCopyingSourceDirectoryFormatStringUnknownTime(long kbps)
		{ 
			return Keys.GetString(Keys.GameControlCopyingSourceDirectoryFormatStringUnknownTime,kbps);
		}

		internal static String GameControlDownloadingFormatString(String mbs, int minutesRemaining, int secondsRemaining)
		{ 
			// mbs arrives as a string while the two times are ints. {0} therefore receives text
			// already formatted by the caller, and {1} and {2} receive numbers formatted here with
			// the thread's current culture.
			return Keys.GetString(Keys.GameControlDownloadingFormatString,mbs,minutesRemaining,secondsRemaining);
		}

		internal static String GameControlDownloadingFormatStringUnknownTime(String fileName, long kbps)
		{ 
			// The argument order differs from the timed variant above: fileName is {0} and kbps is
			// {1}.
			return Keys.GetString(Keys.GameControlDownloadingFormatStringUnknownTime,fileName,kbps);
		}

		internal static String GameControlDownloadingNoTime
		{ 
			get
			{
				// A fixed text with no figures; it is read through the property path, so it is
				// never passed through String.Format.
				return Keys.GetString(Keys.GameControlDownloadingNoTime);
			}
		}

		internal static String GameControlDownloadingTrickle
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlDownloadingTrickle);
			}
		}

		internal static String GameControlInstallingFormatString(String gameName)
		{ 
			return Keys.GetString(Keys.GameControlInstallingFormatString,gameName);
		}

		internal static String GameControlInstallingText
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlInstallingText);
			}
		}

		internal static String GameControlLastUpdatedClickHereToViewPatchNotesTooltip
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedClickHereToViewPatchNotesTooltip);
			}
		}

		internal static String GameControlLastUpdatedDaysString
		{ 
			get
			{
				// Nothing here chooses between the singular and plural unit resources for a count.
				// GameControlLastUpdatedElapsedString below takes the number and the unit word as
				// two separate strings, so that choice is made before it is called.
				return Keys.GetString(Keys.GameControlLastUpdatedDaysString);
			}
		}

		internal static String GameControlLastUpdatedDayString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedDayString);
			}
		}

		internal static String GameControlLastUpdatedElapsedString(String timeValue, String timeUnits)
		{ 
			// Both arguments are strings. For three hours, the caller passes "3" as timeValue and
			// a unit word as timeUnits, and they fill {0} and {1} unchanged.
			return Keys.GetString(Keys.GameControlLastUpdatedElapsedString,timeValue,timeUnits);
		}

		internal static String GameControlLastUpdatedHoursString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedHoursString);
			}
		}

		internal static String GameControlLastUpdatedHourString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedHourString);
			}
		}

		internal static String GameControlLastUpdatedMinutesString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedMinutesString);
			}
		}

		internal static String GameControlLastUpdatedMinuteString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedMinuteString);
			}
		}

		internal static String GameControlLastUpdatedPatchNotesString
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedPatchNotesString);
			}
		}

		internal static String GameControlLastUpdatedRecentlyNoPatchNotesTooltip
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedRecentlyNoPatchNotesTooltip);
			}
		}

		internal static String GameControlLastUpdatedRecentlyWithPatchNotesTooltip
		{ 
			get
			{
				return Keys.GetString(Keys.GameControlLastUpdatedRecentlyWithPatchNotesTooltip);
			}
		}

		internal static String GameControlLastUpdatedString(String timeSpan)
		{ 
			// timeSpan is a String, not a TimeSpan: whatever text the caller built is placed in
			// {0}.
			return Keys.GetString(Keys.GameControlLastUpdatedString,timeSpan);
		}

		internal static String GameControlLaunchDelayText(String GameTitle)
		{ 
			return Keys.GetString(Keys.GameControlLaunchDelayText,GameTitle);
		}

		internal static String GameErrorInfoDialogExplanation(String gameName)
		{ 
			// gameName fills {0}. The dialog title below takes the same single argument from a
			// separate key.
			return Keys.GetString(Keys.GameErrorInfoDialogExplanation,gameName);
		}

		internal static String GameErrorInfoDialogTitle(String gameName)
		{ 
			return Keys.GetString(Keys.GameErrorInfoDialogTitle,gameName);
		}

		internal static String GameErrorRepairText
		{ 
			get
			{
				return Keys.GetString(Keys.GameErrorRepairText);
			}
		}

		internal static String GameErrorUnableToRepairText(String gameName)
		{ 
			// gameName fills {0}. The matching title is a property and takes no arguments.
			return Keys.GetString(Keys.GameErrorUnableToRepairText,gameName);
		}

		internal static String GameErrorUnableToRepairTitle
		{ 
			get
			{
				return Keys.GetString(Keys.GameErrorUnableToRepairTitle);
			}
		}

		internal static String GameIsNowUninstalledAndNeedsToBeReinstalled(String gameBeingInstalled, String targetDirectory)
		{ 
			// gameBeingInstalled is {0} and targetDirectory is {1}.
			return Keys.GetString(Keys.GameIsNowUninstalledAndNeedsToBeReinstalled,gameBeingInstalled,targetDirectory);
		}

		internal static String GenericErrorWindowHeadline
		{ 
			get
			{
				return Keys.GetString(Keys.GenericErrorWindowHeadline);
			}
		}

		internal static String GenericErrorWindowText(String error)
		{ 
			// error is inserted verbatim at {0}. The headline and title around it are fixed
			// properties.
			return Keys.GetString(Keys.GenericErrorWindowText,error);
		}

		internal static String GenericErrorWindowTitle
		{ 
			get
			{
				return Keys.GetString(Keys.GenericErrorWindowTitle);
			}
		}

		internal static String GenericWindowCaption
		{ 
			get
			{
				return Keys.GetString(Keys.GenericWindowCaption);
			}
		}

		internal static String GenericWindowTitle
		{ 
			get
			{
				return Keys.GetString(Keys.GenericWindowTitle);
			}
		}

		internal static String HelpAboutItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpAboutItem);
			}
		}

		internal static String HelpAcctManagementItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpAcctManagementItem);
			}
		}

		internal static String HelpItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpItem);
			}
		}

		internal static String HelpLicenseItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpLicenseItem);
			}
		}

		internal static String HelpSettingsItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpSettingsItem);
			}
		}

		internal static String HelpSupportItem
		{ 
			get
			{
				return Keys.GetString(Keys.HelpSupportItem);
			}
		}

		internal static String InstallAccountManagementText(String gameBeingInstalled)
		{ 
			return Keys.GetString(Keys.InstallAccountManagementText,gameBeingInstalled);
		}

		internal static String InstallCantBeInstalledRightNow(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.InstallCantBeInstalledRightNow,gameDisplayName);
		}

		internal static String InstallCantInstallOverOtherGameText(String gameBeingInstalled, String targetDirectory, String currentlyInstalled)
		{ 
			// Same three-string layout as the NonIOD pair earlier: gameBeingInstalled {0},
			// targetDirectory {1}, currentlyInstalled {2}.
			return Keys.GetString(Keys.InstallCantInstallOverOtherGameText,gameBeingInstalled,targetDirectory,currentlyInstalled);
		}

		internal static String InstallCantInstallToRootFolder(String directoryName)
		{ 
			// directoryName fills {0}. The special-folder and invalid-directory texts below take
			// the same single argument.
			return Keys.GetString(Keys.InstallCantInstallToRootFolder,directoryName);
		}

		internal static String InstallCantInstallToSpecialFolder(String directoryName)
		{ 
			return Keys.GetString(Keys.InstallCantInstallToSpecialFolder,directoryName);
		}

		internal static String InstallDirectoryIsInvalid(String directoryName)
		{ 
			return Keys.GetString(Keys.InstallDirectoryIsInvalid,directoryName);
		}

		internal static String InstallingGameCaption(String gameName)
		{ 
			return Keys.GetString(Keys.InstallingGameCaption,gameName);
		}

		internal static String InstallingStateText
		{ 
			get
			{
				return Keys.GetString(Keys.InstallingStateText);
			}
		}

		internal static String InstallOnDemandCopyingSourceStateText
		{ 
			get
			{
				return Keys.GetString(Keys.InstallOnDemandCopyingSourceStateText);
			}
		}

		internal static String InstallPleaseChooseFolderText
		{ 
			get
			{
				return Keys.GetString(Keys.InstallPleaseChooseFolderText);
			}
		}

		internal static String InstallQuestionsTitle(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.InstallQuestionsTitle,gameDisplayName);
		}

		internal static String InstallSummaryEstimatedTime(int minutes, int seconds, int kilobytesPerSecond)
		{ 
			// All three values are ints, unlike the long kbps used by the copying texts. For 90
			// seconds at 512 kilobytes per second, the caller passes 1, 30 and 512.
			return Keys.GetString(Keys.InstallSummaryEstimatedTime,minutes,seconds,kilobytesPerSecond);
		}

		internal static String InstallSummarySizeInMb(long sizeInMb)
		{ 
			// sizeInMb is a long, formatted with the thread's current culture. Any digit grouping
			// comes only from a format item in the stored text, such as {0:N0}.
			return Keys.GetString(Keys.InstallSummarySizeInMb,sizeInMb);
		}

		internal static String InstallWarnAboutNonEmptyFolder(String DisplayName)
		{ 
			// The parameter is spelled DisplayName here but is used like any other single
			// argument, filling {0}.
			return Keys.GetString(Keys.InstallWarnAboutNonEmptyFolder,DisplayName);
		}

		internal static String InstallWillBeFinishedInBackground(String gameBeingInstalled)
		{ 
			return Keys.GetString(Keys.InstallWillBeFinishedInBackground,gameBeingInstalled);
		}

		internal static String InstallWillBeInstalled(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.InstallWillBeInstalled,gameDisplayName);
		}

		internal static String InstallWillContinueToBeInstalled(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.InstallWillContinueToBeInstalled,gameDisplayName);
		}

		internal static String InstallWindowCaption(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.InstallWindowCaption,gameDisplayName);
		}

		internal static String ItemViewToolTipText(String gameDisplayName, String operationText, int progress)
		{ 
			// gameDisplayName is {0}, operationText {1}, progress {2}. progress is an int passed
			// as is, with no clamping or scaling.
			return Keys.GetString(Keys.ItemViewToolTipText,gameDisplayName,operationText,progress);
		}

		internal static String ItemViewToolTipTextNoProgress(String gameDisplayName, String operationText)
		{ 
			// Drops the progress argument, so its stored text can use only {0} and {1}.
			return Keys.GetString(Keys.ItemViewToolTipTextNoProgress,gameDisplayName,operationText);
		}

		internal static String ItemViewToolTipTextReadyToPlayRecentlyUpdated(String gameDisplayName, String operationText)
		{ 
			return Keys.GetString(Keys.ItemViewToolTipTextReadyToPlayRecentlyUpdated,gameDisplayName,operationText);
		}

		internal static String LanguageForm_TopLabel
		{ 
			get
			{
				// The LanguageForm properties are fixed labels. Their key constants keep the
				// underscore, and the resource names must match it exactly.
				return Keys.GetString(Keys.LanguageForm_TopLabel);
			}
		}

		internal static String LanguageForm_EstimatedTimeLabel
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_EstimatedTimeLabel);
			}
		}

		internal static String LanguageForm_HighSpeedTime
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_HighSpeedTime);
			}
		}

		internal static String LanguageForm_LowSpeedTime
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_LowSpeedTime);
			}
		}

		internal static String LanguageForm_English
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_English);
			}
		}

		internal static String LanguageForm_German
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_German);
			}
		}

		internal static String LanguageForm_French
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_French);
			}
		}

		internal static String LanguageForm_SelectLanguage
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_SelectLanguage);
			}
		}

		internal static String LanguageForm_SelectLanguageLabel
		{ 
			get
			{
				return Keys.GetString(Keys.LanguageForm_SelectLanguageLabel);
			}
		}

		internal static String LaunchDelayStateText
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchDelayStateText);
			}
		}

		internal static String LauncherSettingsLanguageEnglish
		{ 
			get
			{
				// Language names are themselves looked up in the current Culture, so the list
				// shows each language's name in whichever language the launcher is set to.
				return Keys.GetString(Keys.LauncherSettingsLanguageEnglish);
			}
		}

		internal static String LauncherSettingsLanguageFrench
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsLanguageFrench);
			}
		}

		internal static String LauncherSettingsLanguageGerman
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsLanguageGerman);
			}
		}

		internal static String LauncherSettingsLanguageJapanese
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsLanguageJapanese);
			}
		}

		internal static String LauncherSettingsLanguageSpanish
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsLanguageSpanish);
			}
		}

		internal static String LauncherSettingsRegionEUText
		{ 
			get
			{
				// Region labels, like the language labels above, are plain lookups with no
				// arguments.
				return Keys.GetString(Keys.LauncherSettingsRegionEUText);
			}
		}

		internal static String LauncherSettingsRegionJapanText
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsRegionJapanText);
			}
		}

		internal static String LauncherSettingsRegionUSText
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsRegionUSText);
			}
		}

		internal static String LauncherSettingsViewTitle
		{ 
			get
			{
				return Keys.GetString(Keys.LauncherSettingsViewTitle);
			}
		}

		internal static String LaunchingAGameCaption(String gameName)
		{ 
			// gameName fills {0}. The patchable-game caption below takes the same argument from
			// its own key.
			return Keys.GetString(Keys.LaunchingAGameCaption,gameName);
		}

		internal static String LaunchingAPatchableGameCaption(String gameName)
		{ 
			return Keys.GetString(Keys.LaunchingAPatchableGameCaption,gameName);
		}

		internal static String LaunchingGameButtonCancel
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameButtonCancel);
			}
		}

		internal static String LaunchingGameButtonClose
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameButtonClose);
			}
		}

		internal static String LaunchingGameButtonNextInstallText
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameButtonNextInstallText);
			}
		}

		internal static String LaunchingGameButtonNextOKText
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameButtonNextOKText);
			}
		}

		internal static String LaunchingGameCancelRepairQuestion(String gameName)
		{ 
			// gameName fills {0}; the reply buttons for this question come from separate
			// properties.
			return Keys.GetString(Keys.LaunchingGameCancelRepairQuestion,gameName);
		}

		internal static String LaunchingGameHideDetails
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameHideDetails);
			}
		}

		internal static String LaunchingGameTitleProgress(int progress, String gameDisplayName)
		{ 
			// Here the number comes first: progress is {0} and gameDisplayName {1}, the reverse of
			// the order in ItemViewToolTipText.
			return Keys.GetString(Keys.LaunchingGameTitleProgress,progress,gameDisplayName);
		}

		internal static String LaunchingGameViewDetails
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingGameViewDetails);
			}
		}

		internal static String LaunchingGameViewDownloading(long averageKilobytesPerSecond)
		{ 
			// averageKilobytesPerSecond is a long placed at {0}; any conversion to other units
			// happens before the call.
			return Keys.GetString(Keys.LaunchingGameViewDownloading,averageKilobytesPerSecond);
		}

		internal static String LaunchingStateText
		{ 
			get
			{
				return Keys.GetString(Keys.LaunchingStateText);
			}
		}

		internal static String LoginForgotEmailAddress
		{ 
			get
			{
				return Keys.GetString(Keys.LoginForgotEmailAddress);
			}
		}

		internal static String LoginWhySignIn
		{ 
			get
			{
				return Keys.GetString(Keys.LoginWhySignIn);
			}
		}

		internal static String Notification_GameInstalled_ReturningFromIdle_Text(String gameName)
		{ 
			// The Notification wrappers all put gameName at {0}. The patch variants add version, a
			// string, at {1}.
			return Keys.GetString(Keys.Notification_GameInstalled_ReturningFromIdle_Text,gameName);
		}

		internal static String Notification_GameInstalled_Text(String gameName)
		{ 
			return Keys.GetString(Keys.Notification_GameInstalled_Text,gameName);
		}

		internal static String Notification_PatchApplied_ReturningFromIdle_Text(String gameName, String version)
		{ 
			// version is passed as text, so it is shown exactly as the caller formatted it.
			return Keys.GetString(Keys.Notification_PatchApplied_ReturningFromIdle_Text,gameName,version);
		}

		internal static String Notification_PatchApplied_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchApplied_Text,gameName,version);
		}

		internal static String Notification_PatchApplyRequired_NoAutoApply_Text(String gameName, String version)
		{ 
			// Same two arguments as the other patch notifications; only the key differs, so each
			// situation's wording can change on its own.
			return Keys.GetString(Keys.Notification_PatchApplyRequired_NoAutoApply_Text,gameName,version);
		}

		internal static String Notification_PatchApplyRequired_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchApplyRequired_Text,gameName,version);
		}

		internal static String Notification_PatchApplyStarted_Idle_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchApplyStarted_Idle_Text,gameName,version);
		}

		internal static String Notification_PatchApplyStarted_ReturningFromIdle_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchApplyStarted_ReturningFromIdle_Text,gameName,version);
		}

		internal static String Notification_PatchDownloadRequired_NoAutoDownload_NoAutoApply_Text(String gameName, String version)
		{ 
			// gameName is {0} and version is {1}, the same layout as the neighbouring patch
			// notifications.
			return Keys.GetString(Keys.Notification_PatchDownloadRequired_NoAutoDownload_NoAutoApply_Text,gameName,version);
		}

		internal static String Notification_PatchDownloadStarted_NoAutoApply_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchDownloadStarted_NoAutoApply_Text,gameName,version);
		}

		internal static String Notification_PatchDownloadStarted_Text(String gameName, String version)
		{ 
			return Keys.GetString(Keys.Notification_PatchDownloadStarted_Text,gameName,version);
		}

		internal static String NotifyIcon_Bubble_Text
		{ 
			get
			{
				return Keys.GetString(Keys.NotifyIcon_Bubble_Text);
			}
		}

		internal static String NotifyIcon_Bubble_Title
		{ 
			get
			{
				return Keys.GetString(Keys.NotifyIcon_Bubble_Title);
			}
		}

		internal static String NotifyIconMaximize
		{ 
			get
			{
				return Keys.GetString(Keys.NotifyIconMaximize);
			}
		}

		internal static String NotInstalledStateText
		{ 
			get
			{
				return Keys.GetString(Keys.NotInstalledStateText);
			}
		}

		internal static String NotRunningFromStubCaption
		{ 
			get
			{
				return Keys.GetString(Keys.NotRunningFromStubCaption);
			}
		}

		internal static String NotRunningFromStubText(String stubFilename)
		{ 
			// stubFilename fills {0}. The caption above is a fixed property.
			return Keys.GetString(Keys.NotRunningFromStubText,stubFilename);
		}

		internal static String PatchNotesCloseButtonString
		{ 
			get
			{
				return Keys.GetString(Keys.PatchNotesCloseButtonString);
			}
		}

		internal static String PatchNotesTitleString
		{ 
			get
			{
				return Keys.GetString(Keys.PatchNotesTitleString);
			}
		}

		internal static String PlainErrorCaption
		{ 
			get
			{
				return Keys.GetString(Keys.PlainErrorCaption);
			}
		}

		internal static String PreInitializedStateText
		{ 
			get
			{
				return Keys.GetString(Keys.PreInitializedStateText);
			}
		}

		internal static String PreparingToInstallStateText
		{ 
			get
			{
				return Keys.GetString(Keys.PreparingToInstallStateText);
			}
		}

		internal static String ProgressBarConnecting
		{ 
			get
			{
				return Keys.GetString(Keys.ProgressBarConnecting);
			}
		}

		internal static String ProgressBarFileoutofFile(int file1, int file2, String filename)
		{ 
			// file1 is {0}, file2 is {1} and filename is {2}. Both counts are shown as passed, so
			// a one-based count must be built by the caller.
			return Keys.GetString(Keys.ProgressBarFileoutofFile,file1,file2,filename);
		}

		internal static String ProgressBarKbps(long averageKilobytesPerSecond)
		{ 
			// A long of 1536 appears as 1536 under a plain {0}; any unit conversion is done before
			// the call.
			return Keys.GetString(Keys.ProgressBarKbps,averageKilobytesPerSecond);
		}

		internal static String ProgressBarMBoutofMB(double mb1, double mb2)
		{ 
			// The doubles are formatted with the thread's current culture: 12.5 shows as 12.5
			// under en-US and as 12,5 under de-DE, whatever Culture is set to. A format item such
			// as {0:F1} in the stored text would turn 12.34 into 12.3.
			return Keys.GetString(Keys.ProgressBarMBoutofMB,mb1,mb2);
		}

		internal static String ProgressBarSuspended
		{ 
			get
			{
				return Keys.GetString(Keys.ProgressBarSuspended);
			}
		}

		internal static String ProgressBarTransientError
		{ 
			get
			{
				return Keys.GetString(Keys.ProgressBarTransientError);
			}
		}

		internal static String ProgressPercent(int percent)
		{ 
			// percent is not clamped, so 105 or -1 is printed as given. Any percent sign must come
			// from the stored text.
			return Keys.GetString(Keys.ProgressPercent,percent);
		}

		internal static String PropertiesServerVersionTooltip
		{ 
			get
			{
				return Keys.GetString(Keys.PropertiesServerVersionTooltip);
			}
		}

		internal static String PropertiesWindowTitle(String gameName)
		{ 
			// gameName fills {0}. The server-version tooltip above takes no arguments.
			return Keys.GetString(Keys.PropertiesWindowTitle,gameName);
		}

		internal static String ReadyToApplyUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ReadyToApplyUpdatesStateText);
			}
		}

		internal static String ReadyToCheckForUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ReadyToCheckForUpdatesStateText);
			}
		}

		internal static String ReadyToDownloadUpdatesStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ReadyToDownloadUpdatesStateText);
			}
		}

		internal static String ReadyToInstallStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ReadyToInstallStateText);
			}
		}

		internal static String ReadyToPlayStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ReadyToPlayStateText);
			}
		}

		internal static String RecommendRepairAfterDirectoryChange(String gameName)
		{ 
			// gameName fills {0}; the ShouldRepair pair further down takes the game and the
			// directory instead.
			return Keys.GetString(Keys.RecommendRepairAfterDirectoryChange,gameName);
		}

		internal static String RepairingStateText
		{ 
			get
			{
				return Keys.GetString(Keys.RepairingStateText);
			}
		}

		internal static String ResetStateText
		{ 
			get
			{
				return Keys.GetString(Keys.ResetStateText);
			}
		}

		internal static String RestartDialogCounterText(int secondsRemaining)
		{ 
			// The returned string is fixed once it is built, so showing a changing count needs a
			// new call for each value of secondsRemaining.
			return Keys.GetString(Keys.RestartDialogCounterText,secondsRemaining);
		}

		internal static String RestartDialogDefaultReason
		{ 
			get
			{
				return Keys.GetString(Keys.RestartDialogDefaultReason);
			}
		}

		internal static String RestartReasonNeedsToUpdate
		{ 
			get
			{
				return Keys.GetString(Keys.RestartReasonNeedsToUpdate);
			}
		}

		internal static String RollingBackPatch
		{ 
			get
			{
				return Keys.GetString(Keys.RollingBackPatch);
			}
		}

		internal static String RunInBackgroundOnCloseCaption
		{ 
			get
			{
				return Keys.GetString(Keys.RunInBackgroundOnCloseCaption);
			}
		}

		internal static String RunInBackgroundOnCloseText
		{ 
			get
			{
				return Keys.GetString(Keys.RunInBackgroundOnCloseText);
			}
		}

		internal static String RunningStateText
		{ 
			get
			{
				return Keys.GetString(Keys.RunningStateText);
			}
		}

		internal static String RunWhileOtherGameRunningCaption
		{ 
			get
			{
				return Keys.GetString(Keys.RunWhileOtherGameRunningCaption);
			}
		}

		internal static String RunWhileOtherGameRunningText
		{ 
			get
			{
				return Keys.GetString(Keys.RunWhileOtherGameRunningText);
			}
		}

		internal static String RunWhilePatchingCaption
		{ 
			get
			{
				return Keys.GetString(Keys.RunWhilePatchingCaption);
			}
		}

		internal static String RunWhilePatchingText
		{ 
			get
			{
				return Keys.GetString(Keys.RunWhilePatchingText);
			}
		}

		internal static String ShouldInstallOverOtherGameText(String gameBeingInstalled, String targetDirectory, String currentlyInstalled)
		{ 
			// gameBeingInstalled {0}, targetDirectory {1}, currentlyInstalled {2}. The Title
			// method below takes the same arguments in the same order.
			return Keys.GetString(Keys.ShouldInstallOverOtherGameText,gameBeingInstalled,targetDirectory,currentlyInstalled);
		}

		internal static String ShouldInstallOverOtherGameTitle(String gameBeingInstalled, String targetDirectory, String currentlyInstalled)
		{ 
			return Keys.GetString(Keys.ShouldInstallOverOtherGameTitle,gameBeingInstalled,targetDirectory,currentlyInstalled);
		}

		internal static String ShouldInstallToDirectoryText(String gameBeingInstalled, String targetDirectory)
		{ 
			// gameBeingInstalled is {0} and targetDirectory is {1}, matching the Title method that
			// follows.
			return Keys.GetString(Keys.ShouldInstallToDirectoryText,gameBeingInstalled,targetDirectory);
		}

		internal static String ShouldInstallToDirectoryTitle(String gameBeingInstalled, String targetDirectory)
		{ 
			return Keys.GetString(Keys.ShouldInstallToDirectoryTitle,gameBeingInstalled,targetDirectory);
		}

		internal static String ShouldRepairAfterSwitchingInstallLocationText(String gameBeingInstalled, String targetDirectory)
		{ 
			// Same two arguments as the ShouldInstallToDirectory pair above, read from different
			// keys.
			return Keys.GetString(Keys.ShouldRepairAfterSwitchingInstallLocationText,gameBeingInstalled,targetDirectory);
		}

		internal static String ShouldRepairAfterSwitchingInstallLocationTitle(String gameBeingInstalled, String targetDirectory)
		{ 
			return Keys.GetString(Keys.ShouldRepairAfterSwitchingInstallLocationTitle,gameBeingInstalled,targetDirectory);
		}

		internal static String SplashScreenCancelButton
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenCancelButton);
			}
		}

		internal static String SplashScreenCancelling
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenCancelling);
			}
		}

		internal static String SplashScreenCheckingForUpdates
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenCheckingForUpdates);
			}
		}

		internal static String SplashScreenInitializing
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenInitializing);
			}
		}

		internal static String SplashScreenRestarting
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenRestarting);
			}
		}

		internal static String SplashScreenSkippingUpdateCheck
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenSkippingUpdateCheck);
			}
		}

		internal static String SplashScreenStarting
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenStarting);
			}
		}

		internal static String SplashScreenTestingBITS
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenTestingBITS);
			}
		}

		internal static String SplashScreenUpdatingExtensions
		{ 
			get
			{
				return Keys.GetString(Keys.SplashScreenUpdatingExtensions);
			}
		}

		internal static String SplashScreenWaitingForFileToBeUnlocked(String filename)
		{ 
			// filename fills {0}. The other SplashScreen strings are fixed properties.
			return Keys.GetString(Keys.SplashScreenWaitingForFileToBeUnlocked,filename);
		}

		internal static String StatusAvailable
		{ 
			get
			{
				return Keys.GetString(Keys.StatusAvailable);
			}
		}

		internal static String StatusAway
		{ 
			get
			{
				return Keys.GetString(Keys.StatusAway);
			}
		}

		internal static String StatusBusy
		{ 
			get
			{
				return Keys.GetString(Keys.StatusBusy);
			}
		}

		internal static String StatusMessagePlayingGame(String gameName)
		{ 
			// gameName fills {0}. The plain Status properties around it take no arguments.
			return Keys.GetString(Keys.StatusMessagePlayingGame,gameName);
		}

		internal static String StatusOffline
		{ 
			get
			{
				return Keys.GetString(Keys.StatusOffline);
			}
		}

		internal static String TreeViewInstalled
		{ 
			get
			{
				return Keys.GetString(Keys.TreeViewInstalled);
			}
		}

		internal static String TreeViewNotInstalled
		{ 
			get
			{
				return Keys.GetString(Keys.TreeViewNotInstalled);
			}
		}

		internal static String TreeViewPlayNC
		{ 
			get
			{
				return Keys.GetString(Keys.TreeViewPlayNC);
			}
		}

		internal static String UninstallAccountManagement
		{ 
			get
			{
				return Keys.GetString(Keys.UninstallAccountManagement);
			}
		}

		internal static String UninstallCantBeUninstalledRightNow(String gameDisplayName)
		{ 
			// gameDisplayName fills {0}, mirroring InstallCantBeInstalledRightNow.
			return Keys.GetString(Keys.UninstallCantBeUninstalledRightNow,gameDisplayName);
		}

		internal static String UninstallingStateText
		{ 
			get
			{
				return Keys.GetString(Keys.UninstallingStateText);
			}
		}

		internal static String UninstallNotAllFilesCouldBeDeleted(String directory)
		{ 
			// directory fills {0} and is shown verbatim, braces included.
			return Keys.GetString(Keys.UninstallNotAllFilesCouldBeDeleted,directory);
		}

		internal static String UninstallReallyDeleteDirectory(String gameDisplayName, String directory)
		{ 
			// gameDisplayName is {0} and directory is {1}.
			return Keys.GetString(Keys.UninstallReallyDeleteDirectory,gameDisplayName,directory);
		}

		internal static String UninstallRemoveFromListVista(String gameDisplayName)
		{ 
			// The two RemoveFromList variants take the same single argument. Which one is read is
			// decided by the caller.
			return Keys.GetString(Keys.UninstallRemoveFromListVista,gameDisplayName);
		}

		internal static String UninstallRemoveFromListXP(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.UninstallRemoveFromListXP,gameDisplayName);
		}

		internal static String UninstallWarningFolderWillBeDeleted(String folderName)
		{ 
			// folderName fills {0}.
			return Keys.GetString(Keys.UninstallWarningFolderWillBeDeleted,folderName);
		}

		internal static String UninstallWillBeUninstalled(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.UninstallWillBeUninstalled,gameDisplayName);
		}

		internal static String UninstallWindowCaption(String gameDisplayName)
		{ 
			return Keys.GetString(Keys.UninstallWindowCaption,gameDisplayName);
		}

		internal static String WarningBITSDisabled
		{ 
			get
			{
				// The Warning properties are fixed texts with no arguments, read through the
				// property path.
				return Keys.GetString(Keys.WarningBITSDisabled);
			}
		}

		internal static String WarningBITSNotFunctioning
		{ 
			get
			{
				return Keys.GetString(Keys.WarningBITSNotFunctioning);
			}
		}

		internal static String WarningOldVersionOfBITS
		{ 
			get
			{
				return Keys.GetString(Keys.WarningOldVersionOfBITS);
			}
		}

        /// <summary>
        /// Instances carry no data: every property and method in SR is static, so creating an SR
        /// has no effect on any lookup.
        /// </summary>
        public SR() {}

        /// <summary>
        /// Holds the key names, the shared ResourceManager and the culture. SR reaches every
        /// resource through this class, and its two GetString overloads are the only code here that
        /// reads resources.
        /// </summary>
        internal class Keys {

            // disable csharp compiler warning #0414: field assigned unused value
            #pragma warning disable 0414

			internal const string AddFriendSearching = "AddFriendSearching";
			/// <summary>
			/// Each constant's value equals its own name and must match a resource name exactly. If
			/// a value is changed without renaming the resource, that lookup returns null. Because
			/// the fields are const, their values are copied into each call site when it compiles.
			/// </summary>
			internal const string AddFriendTimeout = "AddFriendTimeout";
			internal const string AlreadyLaunchingAGameCaption = "AlreadyLaunchingAGameCaption";
			internal const string AlreadyLaunchingAGameText = "AlreadyLaunchingAGameText";
			internal const string AnotherInstanceAlreadyRunningCaption = "AnotherInstanceAlreadyRunningCaption";
			internal const string AnotherInstanceAlreadyRunningText = "AnotherInstanceAlreadyRunningText";
			internal const string ApplyingUpdatesNotCancellableStateText = "ApplyingUpdatesNotCancellableStateText";
			internal const string ApplyingUpdatesStateText = "ApplyingUpdatesStateText";
			internal const string ApplyWhileOtherGameRunningCaption = "ApplyWhileOtherGameRunningCaption";
			internal const string ApplyWhileOtherGameRunningText = "ApplyWhileOtherGameRunningText";
			internal const string ButtonGenericAbort = "ButtonGenericAbort";
			internal const string ButtonGenericCancel = "ButtonGenericCancel";
			internal const string ButtonGenericExit = "ButtonGenericExit";
			internal const string ButtonGenericHideDetails = "ButtonGenericHideDetails";
			internal const string ButtonGenericIgnore = "ButtonGenericIgnore";
			internal const string ButtonGenericNo = "ButtonGenericNo";
			internal const string ButtonGenericOK = "ButtonGenericOK";
			internal const string ButtonGenericRetry = "ButtonGenericRetry";
			internal const string ButtonGenericShowDetails = "ButtonGenericShowDetails";
			internal const string ButtonGenericYes = "ButtonGenericYes";
			internal const string CancellingApplyingUpdatesStateText = "CancellingApplyingUpdatesStateText";
			internal const string CantInstallOverOtherNonIODGameText = "CantInstallOverOtherNonIODGameText";
			internal const string CantInstallOverOtherNonIODGameTitle = "CantInstallOverOtherNonIODGameTitle";
			internal const string ChatFriendStatusChangedMessageAvailable = "ChatFriendStatusChangedMessageAvailable";
			internal const string ChatFriendStatusChangedMessageAvailableWithMessage = "ChatFriendStatusChangedMessageAvailableWithMessage";
			internal const string ChatFriendStatusChangedMessageAway = "ChatFriendStatusChangedMessageAway";
			internal const string ChatFriendStatusChangedMessageAwayWithMessage = "ChatFriendStatusChangedMessageAwayWithMessage";
			internal const string ChatFriendStatusChangedMessageBusy = "ChatFriendStatusChangedMessageBusy";
			internal const string ChatFriendStatusChangedMessageBusyWithMessage = "ChatFriendStatusChangedMessageBusyWithMessage";
			internal const string ChatFriendStatusChangedMessageOffline = "ChatFriendStatusChangedMessageOffline";
			internal const string ChatFriendStatusChangedMessageOfflineWithMessage = "ChatFriendStatusChangedMessageOfflineWithMessage";
			internal const string ChatFriendStatusChangedMessageSignedOn = "ChatFriendStatusChangedMessageSignedOn";
			internal const string ChatFriendStatusChangedMessageSignedOnWithMessage = "ChatFriendStatusChangedMessageSignedOnWithMessage";
			internal const string ChatWindowTitle = "ChatWindowTitle";
			internal const string CheckingForUpdatesStateText = "CheckingForUpdatesStateText";
			internal const string ChooseInstallationFolder = "ChooseInstallationFolder";
			internal const string CommandCheckForUpdatesEvenThoughOffline = "CommandCheckForUpdatesEvenThoughOffline";
			internal const string CommandCreateDesktopShortcut = "CommandCreateDesktopShortcut";
			internal const string CommandLaunch = "CommandLaunch";
			internal const string CommandLaunchWithoutUpdating = "CommandLaunchWithoutUpdating";
			internal const string CommandNone = "CommandNone";
			internal const string CommandPatch = "CommandPatch";
			internal const string CommandRequestApplyUpdates = "CommandRequestApplyUpdates";
			internal const string CommandRequestCancelApplyUpdates = "CommandRequestCancelApplyUpdates";
			internal const string CommandRequestCancelInstallProduct = "CommandRequestCancelInstallProduct";
			internal const string CommandRequestCancelIODCopySource = "CommandRequestCancelIODCopySource";
			internal const string CommandRequestCancelLaunch = "CommandRequestCancelLaunch";
			internal const string CommandRequestCancelRepair = "CommandRequestCancelRepair";
			internal const string CommandRequestCheckForUpdates = "CommandRequestCheckForUpdates";
			internal const string CommandRequestDownloadUpdates = "CommandRequestDownloadUpdates";
			internal const string CommandRequestGetErrorInformation = "CommandRequestGetErrorInformation";
			internal const string CommandRequestInstallProduct = "CommandRequestInstallProduct";
			internal const string CommandRequestPauseDownloadUpdates = "CommandRequestPauseDownloadUpdates";
			internal const string CommandRequestProperties = "CommandRequestProperties";
			internal const string CommandRequestRepair = "CommandRequestRepair";
			internal const string CommandRequestResumeDownloadUpdates = "CommandRequestResumeDownloadUpdates";
			internal const string CommandRequestRetryCheckForUpdates = "CommandRequestRetryCheckForUpdates";
			internal const string CommandRequestUninstallProduct = "CommandRequestUninstallProduct";
			internal const string CommandRetryInstall = "CommandRetryInstall";
			internal const string CommandStringForceLaunch = "CommandStringForceLaunch";
			internal const string CommandStringRepair = "CommandStringRepair";
			internal const string CommandUpdate = "CommandUpdate";
			internal const string ConfirmChangeInstallationFolder = "ConfirmChangeInstallationFolder";
			internal const string DefaultStateText = "DefaultStateText";
			internal const string DirectXIsOutOfDateMessage = "DirectXIsOutOfDateMessage";
			internal const string DownloadingInstallerPausedStateText = "DownloadingInstallerPausedStateText";
			internal const string DownloadingUpdatesPausedStateText = "DownloadingUpdatesPausedStateText";
			internal const string ErrorCantCreateShortcutAlreadyExists = "ErrorCantCreateShortcutAlreadyExists";
			internal const string ErrorCantCreateShortcutUnknown = "ErrorCantCreateShortcutUnknown";
			internal const string ErrorCantDeleteSpecialDirectory = "ErrorCantDeleteSpecialDirectory";
			internal const string ErrorChangingInstallationFolder = "ErrorChangingInstallationFolder";
			internal const string ErrorConflictingConfigurationGroup = "ErrorConflictingConfigurationGroup";
			internal const string ErrorDifferentVersionAlreadyRunning = "ErrorDifferentVersionAlreadyRunning";
			internal const string ErrorEulaNotFound = "ErrorEulaNotFound";
			internal const string ErrorExtractingOutOfDiskSpace = "ErrorExtractingOutOfDiskSpace";
			internal const string ErrorGameBeingPatchedInInvalidState = "ErrorGameBeingPatchedInInvalidState";
			internal const string ErrorGameBeingPatchedIsntInstalled = "ErrorGameBeingPatchedIsntInstalled";
			internal const string ErrorGameBeingPatchedMultipleInstalls = "ErrorGameBeingPatchedMultipleInstalls";
			internal const string ErrorGameNoLongerInstalled = "ErrorGameNoLongerInstalled";
			internal const string ErrorGameNotInstalled = "ErrorGameNotInstalled";
			internal const string ErrorGameNotInstalledTitle = "ErrorGameNotInstalledTitle";
			internal const string ErrorGameNotProperlyInstalledInSelectedFolder = "ErrorGameNotProperlyInstalledInSelectedFolder";
			internal const string ErrorGrantingPermissionsToGameFolders = "ErrorGrantingPermissionsToGameFolders";
			internal const string ErrorGrantingPermissionsToLauncherFolder = "ErrorGrantingPermissionsToLauncherFolder";
			internal const string ErrorInstallingGame = "ErrorInstallingGame";
			internal const string ErrorInvalidLanguageSpecified = "ErrorInvalidLanguageSpecified";
			internal const string ErrorInvalidRegionSpecified = "ErrorInvalidRegionSpecified";
			internal const string ErrorLauncherCantBeRunAgainWhileStartingUp = "ErrorLauncherCantBeRunAgainWhileStartingUp";
			internal const string ErrorLauncherDoesntHaveFolderPermissionsInVista = "ErrorLauncherDoesntHaveFolderPermissionsInVista";
			internal const string ErrorLauncherDoesntHaveFolderPermissionsInXP = "ErrorLauncherDoesntHaveFolderPermissionsInXP";
			internal const string ErrorLauncherDoesntHaveGameFolderPermissionsInVista = "ErrorLauncherDoesntHaveGameFolderPermissionsInVista";
			internal const string ErrorLauncherDoesntHaveGameFolderPermissionsInXP = "ErrorLauncherDoesntHaveGameFolderPermissionsInXP";
			internal const string ErrorLaunchingProcessText = "ErrorLaunchingProcessText";
			internal const string ErrorLaunchingProcessWindowTitle = "ErrorLaunchingProcessWindowTitle";
			internal const string ErrorLoginAccountDisabled = "ErrorLoginAccountDisabled";
			internal const string ErrorLoginAlreadyLoggedIn = "ErrorLoginAlreadyLoggedIn";
			internal const string ErrorLoginInvalidCredentials = "ErrorLoginInvalidCredentials";
			internal const string ErrorLoginUnspecified = "ErrorLoginUnspecified";
			internal const string ErrorMustEnterUsername = "ErrorMustEnterUsername";
			internal const string ErrorNoProductsFoundToPatch = "ErrorNoProductsFoundToPatch";
			internal const string ErrorNoWritePermissionsInDirectory = "ErrorNoWritePermissionsInDirectory";
			internal const string ErrorParsingCommandLine = "ErrorParsingCommandLine";
			internal const string ErrorPatchPathTooLong = "ErrorPatchPathTooLong";
			internal const string ErrorPatchServerCommunication = "ErrorPatchServerCommunication";
			internal const string ErrorRevertInstallDirectory = "ErrorRevertInstallDirectory";
			internal const string ErrorSelectedExeMustBeInFolder = "ErrorSelectedExeMustBeInFolder";
			internal const string ErrorSelectedExeMustNotBeInRoot = "ErrorSelectedExeMustNotBeInRoot";
			internal const string ErrorStartLocationNotFound = "ErrorStartLocationNotFound";
			/// <summary>
			/// SR.ErrorStartupCode formats this resource with one int. If the text has no {0}, the
			/// code simply does not appear, because String.Format ignores arguments no placeholder
			/// uses.
			/// </summary>
			internal const string ErrorStartupCode = "ErrorStartupCode";
			internal const string ErrorStartupGenericFriendly = "ErrorStartupGenericFriendly";
			internal const string ErrorStartupTitle = "ErrorStartupTitle";
			internal const string ErrorStateText = "ErrorStateText";
			internal const string ErrorUnknownError = "ErrorUnknownError";
			internal const string ErrorUserDeclinedGameFolderPermissionChange = "ErrorUserDeclinedGameFolderPermissionChange";
			internal const string ErrorUserDeclinedPermissionChange = "ErrorUserDeclinedPermissionChange";
			internal const string ErrorWhileDownloadingInstallManifest = "ErrorWhileDownloadingInstallManifest";
			internal const string ErrorWhileUpdatingDialogExplanation = "ErrorWhileUpdatingDialogExplanation";
			internal const string ErrorWhileUpdatingDialogTitle = "ErrorWhileUpdatingDialogTitle";
			internal const string EULADeclineButtonText = "EULADeclineButtonText";
			internal const string EULAFirstTimeText = "EULAFirstTimeText";
			internal const string EULAGameText = "EULAGameText";
			internal const string EULANewVersionText = "EULANewVersionText";
			internal const string EULATitleText = "EULATitleText";
			internal const string ExceptionCanNotModifyProgramFiles = "ExceptionCanNotModifyProgramFiles";
			internal const string ExceptionCouldNotFindStubExe = "ExceptionCouldNotFindStubExe";
			internal const string ExceptionCouldntCreateLauncherIDFile = "ExceptionCouldntCreateLauncherIDFile";
			internal const string ExceptionErrorLoadingExtension = "ExceptionErrorLoadingExtension";
			internal const string ExceptionErrorLoadingExtensionItemsFiles = "ExceptionErrorLoadingExtensionItemsFiles";
			internal const string ExceptionErrorLoadingSkin = "ExceptionErrorLoadingSkin";
			internal const string ExceptionErrorWhileInstalling = "ExceptionErrorWhileInstalling";
			internal const string ExceptionFileLockedCantPatch = "ExceptionFileLockedCantPatch";
			internal const string ExceptionFileNotFound = "ExceptionFileNotFound";
			internal const string ExceptionInstallOnDemandFailure = "ExceptionInstallOnDemandFailure";
			internal const string ExceptionInvalidCultureNameInMappings = "ExceptionInvalidCultureNameInMappings";
			internal const string ExceptionWinRarGeneric = "ExceptionWinRarGeneric";
			internal const string ExceptionWinRarGenericWrite = "ExceptionWinRarGenericWrite";
			internal const string ExitWhilePatchingPromptText = "ExitWhilePatchingPromptText";
			internal const string ExitWhilePatchingPromptTitle = "ExitWhilePatchingPromptTitle";
			internal const string FileExitItem = "FileExitItem";
			internal const string FileItem = "FileItem";
			internal const string FindTheFileDialogTitle = "FindTheFileDialogTitle";
			internal const string GameAlreadyRunningCantSwitchOrRunAgain = "GameAlreadyRunningCantSwitchOrRunAgain";
			internal const string GameControlApplyingRepairFormatString = "GameControlApplyingRepairFormatString";
			internal const string GameControlApplyingUpdateFormatString = "GameControlApplyingUpdateFormatString";
			/// <summary>
			/// Its wrapper passes four arguments. The stored text may use any subset of {0} to {3},
			/// but an index of {4} or higher throws FormatException.
			/// </summary>
			internal const string GameControlApplyingUpdateMultipleComponentsFormatString = "GameControlApplyingUpdateMultipleComponentsFormatString";
			internal const string GameControlApplyingUpdateWithFromFormatString = "GameControlApplyingUpdateWithFromFormatString";
			internal const string GameControlCopyingDirectoryFormatString = "GameControlCopyingDirectoryFormatString";
			internal const string GameControlCopyingDirectoryFormatStringUnknownTime = "GameControlCopyingDirectoryFormatStringUnknownTime";
			internal const string GameControlCopyingSourceDirectoryFormatString = "GameControlCopyingSourceDirectoryFormatString";
			internal const string GameControlCopyingSourceDirectoryFormatStringUnknownTime = "GameControlCopyingSourceDirectoryFormatStringUnknownTime";
			internal const string GameControlDownloadingFormatString = "GameControlDownloadingFormatString";
			internal const string GameControlDownloadingFormatStringUnknownTime = "GameControlDownloadingFormatStringUnknownTime";
			internal const string GameControlDownloadingNoTime = "GameControlDownloadingNoTime";
			internal const string GameControlDownloadingTrickle = "GameControlDownloadingTrickle";
			internal const string GameControlInstallingFormatString = "GameControlInstallingFormatString";
			internal const string GameControlInstallingText = "GameControlInstallingText";
			internal const string GameControlLastUpdatedClickHereToViewPatchNotesTooltip = "GameControlLastUpdatedClickHereToViewPatchNotesTooltip";
			internal const string GameControlLastUpdatedDaysString = "GameControlLastUpdatedDaysString";
			internal const string GameControlLastUpdatedDayString = "GameControlLastUpdatedDayString";
			internal const string GameControlLastUpdatedElapsedString = "GameControlLastUpdatedElapsedString";
			internal const string GameControlLastUpdatedHoursString = "GameControlLastUpdatedHoursString";
			internal const string GameControlLastUpdatedHourString = "GameControlLastUpdatedHourString";
			internal const string GameControlLastUpdatedMinutesString = "GameControlLastUpdatedMinutesString";
			internal const string GameControlLastUpdatedMinuteString = "GameControlLastUpdatedMinuteString";
			internal const string GameControlLastUpdatedPatchNotesString = "GameControlLastUpdatedPatchNotesString";
			internal const string GameControlLastUpdatedRecentlyNoPatchNotesTooltip = "GameControlLastUpdatedRecentlyNoPatchNotesTooltip";
			internal const string GameControlLastUpdatedRecentlyWithPatchNotesTooltip = "GameControlLastUpdatedRecentlyWithPatchNotesTooltip";
			internal const string GameControlLastUpdatedString = "GameControlLastUpdatedString";
			internal const string GameControlLaunchDelayText = "GameControlLaunchDelayText";
			internal const string GameErrorInfoDialogExplanation = "GameErrorInfoDialogExplanation";
			internal const string GameErrorInfoDialogTitle = "GameErrorInfoDialogTitle";
			internal const string GameErrorRepairText = "GameErrorRepairText";
			internal const string GameErrorUnableToRepairText = "GameErrorUnableToRepairText";
			internal const string GameErrorUnableToRepairTitle = "GameErrorUnableToRepairTitle";
			internal const string GameIsNowUninstalledAndNeedsToBeReinstalled = "GameIsNowUninstalledAndNeedsToBeReinstalled";
			internal const string GenericErrorWindowHeadline = "GenericErrorWindowHeadline";
			internal const string GenericErrorWindowText = "GenericErrorWindowText";
			internal const string GenericErrorWindowTitle = "GenericErrorWindowTitle";
			internal const string GenericWindowCaption = "GenericWindowCaption";
			internal const string GenericWindowTitle = "GenericWindowTitle";
			internal const string HelpAboutItem = "HelpAboutItem";
			internal const string HelpAcctManagementItem = "HelpAcctManagementItem";
			internal const string HelpItem = "HelpItem";
			internal const string HelpLicenseItem = "HelpLicenseItem";
			internal const string HelpSettingsItem = "HelpSettingsItem";
			internal const string HelpSupportItem = "HelpSupportItem";
			internal const string InstallAccountManagementText = "InstallAccountManagementText";
			internal const string InstallCantBeInstalledRightNow = "InstallCantBeInstalledRightNow";
			internal const string InstallCantInstallOverOtherGameText = "InstallCantInstallOverOtherGameText";
			internal const string InstallCantInstallToRootFolder = "InstallCantInstallToRootFolder";
			internal const string InstallCantInstallToSpecialFolder = "InstallCantInstallToSpecialFolder";
			internal const string InstallDirectoryIsInvalid = "InstallDirectoryIsInvalid";
			internal const string InstallingGameCaption = "InstallingGameCaption";
			internal const string InstallingStateText = "InstallingStateText";
			internal const string InstallOnDemandCopyingSourceStateText = "InstallOnDemandCopyingSourceStateText";
			internal const string InstallPleaseChooseFolderText = "InstallPleaseChooseFolderText";
			internal const string InstallQuestionsTitle = "InstallQuestionsTitle";
			internal const string InstallSummaryEstimatedTime = "InstallSummaryEstimatedTime";
			internal const string InstallSummarySizeInMb = "InstallSummarySizeInMb";
			internal const string InstallWarnAboutNonEmptyFolder = "InstallWarnAboutNonEmptyFolder";
			internal const string InstallWillBeFinishedInBackground = "InstallWillBeFinishedInBackground";
			internal const string InstallWillBeInstalled = "InstallWillBeInstalled";
			internal const string InstallWillContinueToBeInstalled = "InstallWillContinueToBeInstalled";
			internal const string InstallWindowCaption = "InstallWindowCaption";
			internal const string ItemViewToolTipText = "ItemViewToolTipText";
			internal const string ItemViewToolTipTextNoProgress = "ItemViewToolTipTextNoProgress";
			internal const string ItemViewToolTipTextReadyToPlayRecentlyUpdated = "ItemViewToolTipTextReadyToPlayRecentlyUpdated";
			/// <summary>
			/// Names with underscores keep them in the value too. The lookup compares the full
			/// string, case included, because the resource manager's IgnoreCase stays false.
			/// </summary>
			internal const string LanguageForm_TopLabel = "LanguageForm_TopLabel";
			internal const string LanguageForm_EstimatedTimeLabel = "LanguageForm_EstimatedTimeLabel";
			internal const string LanguageForm_HighSpeedTime = "LanguageForm_HighSpeedTime";
			internal const string LanguageForm_LowSpeedTime = "LanguageForm_LowSpeedTime";
			internal const string LanguageForm_English = "LanguageForm_English";
			internal const string LanguageForm_German = "LanguageForm_German";
			internal const string LanguageForm_French = "LanguageForm_French";
			internal const string LanguageForm_SelectLanguage = "LanguageForm_SelectLanguage";
			internal const string LanguageForm_SelectLanguageLabel = "LanguageForm_SelectLanguageLabel";
			internal const string LaunchDelayStateText = "LaunchDelayStateText";
			internal const string LauncherSettingsLanguageEnglish = "LauncherSettingsLanguageEnglish";
			internal const string LauncherSettingsLanguageFrench = "LauncherSettingsLanguageFrench";
			internal const string LauncherSettingsLanguageGerman = "LauncherSettingsLanguageGerman";
			internal const string LauncherSettingsLanguageJapanese = "LauncherSettingsLanguageJapanese";
			internal const string LauncherSettingsLanguageSpanish = "LauncherSettingsLanguageSpanish";
			internal const string LauncherSettingsRegionEUText = "LauncherSettingsRegionEUText";
			internal const string LauncherSettingsRegionJapanText = "LauncherSettingsRegionJapanText";
			internal const string LauncherSettingsRegionUSText = "LauncherSettingsRegionUSText";
			internal const string LauncherSettingsViewTitle = "LauncherSettingsViewTitle";
			internal const string LaunchingAGameCaption = "LaunchingAGameCaption";
			internal const string LaunchingAPatchableGameCaption = "LaunchingAPatchableGameCaption";
			internal const string LaunchingGameButtonCancel = "LaunchingGameButtonCancel";
			internal const string LaunchingGameButtonClose = "LaunchingGameButtonClose";
			internal const string LaunchingGameButtonNextInstallText = "LaunchingGameButtonNextInstallText";
			internal const string LaunchingGameButtonNextOKText = "LaunchingGameButtonNextOKText";
			internal const string LaunchingGameCancelRepairQuestion = "LaunchingGameCancelRepairQuestion";
			internal const string LaunchingGameHideDetails = "LaunchingGameHideDetails";
			internal const string LaunchingGameTitleProgress = "LaunchingGameTitleProgress";
			internal const string LaunchingGameViewDetails = "LaunchingGameViewDetails";
			internal const string LaunchingGameViewDownloading = "LaunchingGameViewDownloading";
			internal const string LaunchingStateText = "LaunchingStateText";
			internal const string LoginForgotEmailAddress = "LoginForgotEmailAddress";
			internal const string LoginWhySignIn = "LoginWhySignIn";
			/// <summary>
			/// Like the other underscore names, this value must equal the resource name character
			/// for character, or the lookup returns null.
			/// </summary>
			internal const string Notification_GameInstalled_ReturningFromIdle_Text = "Notification_GameInstalled_ReturningFromIdle_Text";
			internal const string Notification_GameInstalled_Text = "Notification_GameInstalled_Text";
			internal const string Notification_PatchApplied_ReturningFromIdle_Text = "Notification_PatchApplied_ReturningFromIdle_Text";
			internal const string Notification_PatchApplied_Text = "Notification_PatchApplied_Text";
			internal const string Notification_PatchApplyRequired_NoAutoApply_Text = "Notification_PatchApplyRequired_NoAutoApply_Text";
			internal const string Notification_PatchApplyRequired_Text = "Notification_PatchApplyRequired_Text";
			internal const string Notification_PatchApplyStarted_Idle_Text = "Notification_PatchApplyStarted_Idle_Text";
			internal const string Notification_PatchApplyStarted_ReturningFromIdle_Text = "Notification_PatchApplyStarted_ReturningFromIdle_Text";
			internal const string Notification_PatchDownloadRequired_NoAutoDownload_NoAutoApply_Text = "Notification_PatchDownloadRequired_NoAutoDownload_NoAutoApply_Text";
			internal const string Notification_PatchDownloadStarted_NoAutoApply_Text = "Notification_PatchDownloadStarted_NoAutoApply_Text";
			internal const string Notification_PatchDownloadStarted_Text = "Notification_PatchDownloadStarted_Text";
			internal const string NotifyIcon_Bubble_Text = "NotifyIcon_Bubble_Text";
			internal const string NotifyIcon_Bubble_Title = "NotifyIcon_Bubble_Title";
			internal const string NotifyIconMaximize = "NotifyIconMaximize";
			internal const string NotInstalledStateText = "NotInstalledStateText";
			internal const string NotRunningFromStubCaption = "NotRunningFromStubCaption";
			internal const string NotRunningFromStubText = "NotRunningFromStubText";
			internal const string PatchNotesCloseButtonString = "PatchNotesCloseButtonString";
			internal const string PatchNotesTitleString = "PatchNotesTitleString";
			internal const string PlainErrorCaption = "PlainErrorCaption";
			internal const string PreInitializedStateText = "PreInitializedStateText";
			internal const string PreparingToInstallStateText = "PreparingToInstallStateText";
			internal const string ProgressBarConnecting = "ProgressBarConnecting";
			internal const string ProgressBarFileoutofFile = "ProgressBarFileoutofFile";
			internal const string ProgressBarKbps = "ProgressBarKbps";
			internal const string ProgressBarMBoutofMB = "ProgressBarMBoutofMB";
			internal const string ProgressBarSuspended = "ProgressBarSuspended";
			internal const string ProgressBarTransientError = "ProgressBarTransientError";
			internal const string ProgressPercent = "ProgressPercent";
			internal const string PropertiesServerVersionTooltip = "PropertiesServerVersionTooltip";
			internal const string PropertiesWindowTitle = "PropertiesWindowTitle";
			internal const string ReadyToApplyUpdatesStateText = "ReadyToApplyUpdatesStateText";
			internal const string ReadyToCheckForUpdatesStateText = "ReadyToCheckForUpdatesStateText";
			internal const string ReadyToDownloadUpdatesStateText = "ReadyToDownloadUpdatesStateText";
			internal const string ReadyToInstallStateText = "ReadyToInstallStateText";
			internal const string ReadyToPlayStateText = "ReadyToPlayStateText";
			internal const string RecommendRepairAfterDirectoryChange = "RecommendRepairAfterDirectoryChange";
			internal const string RepairingStateText = "RepairingStateText";
			internal const string ResetStateText = "ResetStateText";
			internal const string RestartDialogCounterText = "RestartDialogCounterText";
			internal const string RestartDialogDefaultReason = "RestartDialogDefaultReason";
			internal const string RestartReasonNeedsToUpdate = "RestartReasonNeedsToUpdate";
			internal const string RollingBackPatch = "RollingBackPatch";
			internal const string RunInBackgroundOnCloseCaption = "RunInBackgroundOnCloseCaption";
			internal const string RunInBackgroundOnCloseText = "RunInBackgroundOnCloseText";
			internal const string RunningStateText = "RunningStateText";
			internal const string RunWhileOtherGameRunningCaption = "RunWhileOtherGameRunningCaption";
			internal const string RunWhileOtherGameRunningText = "RunWhileOtherGameRunningText";
			internal const string RunWhilePatchingCaption = "RunWhilePatchingCaption";
			internal const string RunWhilePatchingText = "RunWhilePatchingText";
			internal const string ShouldInstallOverOtherGameText = "ShouldInstallOverOtherGameText";
			internal const string ShouldInstallOverOtherGameTitle = "ShouldInstallOverOtherGameTitle";
			internal const string ShouldInstallToDirectoryText = "ShouldInstallToDirectoryText";
			internal const string ShouldInstallToDirectoryTitle = "ShouldInstallToDirectoryTitle";
			internal const string ShouldRepairAfterSwitchingInstallLocationText = "ShouldRepairAfterSwitchingInstallLocationText";
			internal const string ShouldRepairAfterSwitchingInstallLocationTitle = "ShouldRepairAfterSwitchingInstallLocationTitle";
			internal const string SplashScreenCancelButton = "SplashScreenCancelButton";
			internal const string SplashScreenCancelling = "SplashScreenCancelling";
			internal const string SplashScreenCheckingForUpdates = "SplashScreenCheckingForUpdates";
			internal const string SplashScreenInitializing = "SplashScreenInitializing";
			internal const string SplashScreenRestarting = "SplashScreenRestarting";
			internal const string SplashScreenSkippingUpdateCheck = "SplashScreenSkippingUpdateCheck";
			internal const string SplashScreenStarting = "SplashScreenStarting";
			internal const string SplashScreenTestingBITS = "SplashScreenTestingBITS";
			internal const string SplashScreenUpdatingExtensions = "SplashScreenUpdatingExtensions";
			internal const string SplashScreenWaitingForFileToBeUnlocked = "SplashScreenWaitingForFileToBeUnlocked";
			internal const string StatusAvailable = "StatusAvailable";
			internal const string StatusAway = "StatusAway";
			internal const string StatusBusy = "StatusBusy";
			internal const string StatusMessagePlayingGame = "StatusMessagePlayingGame";
			internal const string StatusOffline = "StatusOffline";
			internal const string TreeViewInstalled = "TreeViewInstalled";
			internal const string TreeViewNotInstalled = "TreeViewNotInstalled";
			internal const string TreeViewPlayNC = "TreeViewPlayNC";
			internal const string UninstallAccountManagement = "UninstallAccountManagement";
			internal const string UninstallCantBeUninstalledRightNow = "UninstallCantBeUninstalledRightNow";
			internal const string UninstallingStateText = "UninstallingStateText";
			internal const string UninstallNotAllFilesCouldBeDeleted = "UninstallNotAllFilesCouldBeDeleted";
			internal const string UninstallReallyDeleteDirectory = "UninstallReallyDeleteDirectory";
			internal const string UninstallRemoveFromListVista = "UninstallRemoveFromListVista";
			internal const string UninstallRemoveFromListXP = "UninstallRemoveFromListXP";
			internal const string UninstallWarningFolderWillBeDeleted = "UninstallWarningFolderWillBeDeleted";
			internal const string UninstallWillBeUninstalled = "UninstallWillBeUninstalled";
			internal const string UninstallWindowCaption = "UninstallWindowCaption";
			internal const string WarningBITSDisabled = "WarningBITSDisabled";
			internal const string WarningBITSNotFunctioning = "WarningBITSNotFunctioning";
			/// <summary>
			/// A new resource becomes reachable through SR only once it has both a constant here
			/// and a wrapper above.
			/// </summary>
			internal const string WarningOldVersionOfBITS = "WarningOldVersionOfBITS";

            /// <summary>
            /// This is the same static field that SR.Culture wraps, so either property can read or
            /// replace it.
            /// </summary>
            internal static System.Globalization.CultureInfo Culture {
	            // No locking is used; a reference read is atomic, so a reader sees either the old
	            // culture or the new one, never a mix.
	            get { return _culture; }
	            // Any CultureInfo is accepted without checks. A culture with no satellite
	            // resources still works, because lookups fall back through its parent cultures to
	            // the neutral resources.
	            set { _culture = value; }
            }

            /// <summary>
            /// Every SR property ends up in this overload, so text it returns is never parsed for
            /// placeholders.
            /// </summary>
            internal static String GetString(String key) {
                // _culture is read on each call, so a culture change takes effect on the next
                // lookup. When it is null, ResourceManager uses the current UI culture and falls
                // back through parent cultures. A key missing from all of them yields null, while
                // missing neutral resources throw MissingManifestResourceException.
                return resourceManager.GetString(key, _culture);
            }

            /// <summary>
            /// Every SR method with parameters ends up here. Ints, longs and doubles are boxed into
            /// args, and strings pass through as references.
            /// </summary>
            internal static String GetString(String key, params object[] args) {
                // Uses the same culture rule as the overload above, so the text and its fallback
                // chain are chosen in the same way.
                string r = resourceManager.GetString(key, _culture); 
                // No format provider is passed, so numbers in args follow the thread's
                // CurrentCulture, not _culture. A null r throws ArgumentNullException, and a
                // placeholder at or beyond args.Length, or a lone brace, throws FormatException.
                // Literal braces in these texts must be written as {{ and }}. For example, a
                // stored "{0} of {1}" with args 3 and 10 yields "3 of 10".
                r =  String.Format(r, args);
                // The formatted string is returned as a new value; nothing is cached, so the same
                // call with the same arguments repeats both the lookup and the formatting.
                return r;
            }

            /// <summary>
            /// Like SR's constructor, this gives instances nothing: every member of Keys is const
            /// or static.
            /// </summary>
            public Keys() {}

            /// <summary>
            /// typeof(SR) sets the base name to "TALNOVIO.Launcher.Resources.SR". The resources are
            /// searched in SR's assembly and in satellite assemblies named for it. Renaming SR or
            /// its namespace without renaming the embedded .resources breaks every lookup, which
            /// then throws MissingManifestResourceException.
            /// </summary>
            static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(SR));
            /// <summary>
            /// Starts as null, meaning no culture override, so lookups follow each calling thread's
            /// current UI culture until Culture is set. There is one field for the whole process,
            /// not one per thread.
            /// </summary>
            static System.Globalization.CultureInfo _culture = null;
        }
    }
}
