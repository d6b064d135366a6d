/*
 * Serves localized text from the resource set tied to the SR type. Fixed messages come back
 * through read-only properties, and messages with arguments through formatting methods. Each
 * accessor hands a hard-coded key to the nested Keys class, which looks the text up through one
 * shared ResourceManager; for the methods it also fills the placeholders with string.Format. One
 * static culture, reachable through SR.Culture or SR.Keys.Culture, picks the language for every
 * later lookup in the application domain. While it is null, the current thread's UI culture
 * decides. Most exception keys come in pairs, one plain and one prefixed with UF, and each is a
 * separate resource entry.
 */
namespace TALNOVIO.Patcher.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class SR {
        
        /// <summary>
        /// Forwards to Keys.Culture, so both properties read and write the same static field.
        /// Setting either one changes the language of every accessor in this class for all callers
        /// in the application domain, not only for the code that set it. Reading it back returns
        /// exactly what was last stored, and null until something assigns it.
        /// </summary>
        public static System.Globalization.CultureInfo Culture {
            get {
                // The getter adds no fallback of its own. A null result means lookups use the
                // thread's current UI culture at the moment each string is fetched, not at the
                // moment Culture was read.
                return SR.Keys.Culture;
            }
            set {
                // The value is stored without any check. Null switches back to the current UI
                // culture. A culture with no matching satellite resources falls back through the
                // ResourceManager's parent-culture chain, ending at the neutral resources in the
                // main assembly.
                SR.Keys.Culture = value;
            }
        }
        
        /// <summary>
        /// Parameterless properties fetch the text on every get and return it unformatted, so any
        /// brace placeholders in the stored text come back literally. If the key is missing from
        /// the resources, ResourceManager.GetString yields null and this property returns null
        /// rather than throwing. If no resources can be found at all, ResourceManager throws
        /// MissingManifestResourceException instead.
        /// </summary>
        public static string DefaultApplicationShutdownPrompt {
            get {
                return SR.Keys.GetString("DefaultApplicationShutdownPrompt");
            }
        }
        
        /// <summary>
        /// The literal key here matches Keys.ExceptionBeginExecutingStepAlreadyExecutingStep
        /// character for character. This getter does not use that constant, so renaming the
        /// resource means changing the resource file, this literal and the constant together.
        /// </summary>
        public static string ExceptionBeginExecutingStepAlreadyExecutingStep {
            get {
                return SR.Keys.GetString("ExceptionBeginExecutingStepAlreadyExecutingStep");
            }
        }
        
        /// <summary>
        /// Paired with UFExceptionBeginExecutingStepInvalidState further down. The two keys are
        /// separate resource entries, so editing or translating one leaves the other as it was.
        /// </summary>
        public static string ExceptionBeginExecutingStepInvalidState {
            get {
                return SR.Keys.GetString("ExceptionBeginExecutingStepInvalidState");
            }
        }
        
        /// <summary>
        /// No arguments are passed, so even if the stored text contained a placeholder like {0}, it
        /// would reach the caller as those literal characters.
        /// </summary>
        public static string ExceptionCannotCreateRollbackManifest {
            get {
                return SR.Keys.GetString("ExceptionCannotCreateRollbackManifest");
            }
        }
        
        /// <summary>
        /// A fresh lookup runs each time the getter is called, so changing SR.Culture between two
        /// reads of this property can return text in two different languages.
        /// </summary>
        public static string ExceptionCompleteCurrentStepCurrentStepNotFound {
            get {
                return SR.Keys.GetString("ExceptionCompleteCurrentStepCurrentStepNotFound");
            }
        }
        
        /// <summary>
        /// The key string and the property name are identical, as for every accessor in this class.
        /// Comparing the two after an edit is a quick check that the right resource is being read.
        /// </summary>
        public static string ExceptionCompleteCurrentStepInvalidState {
            get {
                return SR.Keys.GetString("ExceptionCompleteCurrentStepInvalidState");
            }
        }
        
        /// <summary>
        /// Returns null instead of text if the resource file lacks this key. Callers that pass the
        /// result straight into an exception constructor then get the framework's default message
        /// instead.
        /// </summary>
        public static string ExceptionEnsureNotRunningResponseNotFound {
            get {
                return SR.Keys.GetString("ExceptionEnsureNotRunningResponseNotFound");
            }
        }
        
        /// <summary>
        /// The UF twin, UFExceptionInvalidLocalVersion, is looked up under its own key and may hold
        /// entirely different wording. Nothing here keeps the two in step.
        /// </summary>
        public static string ExceptionInvalidLocalVersion {
            get {
                return SR.Keys.GetString("ExceptionInvalidLocalVersion");
            }
        }
        
        /// <summary>
        /// Like every property here, the result depends on the static culture field at call time,
        /// not on any culture captured when SR was first used.
        /// </summary>
        public static string ExceptionInvalidPatchProgressState {
            get {
                return SR.Keys.GetString("ExceptionInvalidPatchProgressState");
            }
        }

        /// <summary>
        /// The resource name is passed as a literal rather than through
        /// Keys.ExceptionNotSubscribedToEnsureNotRunningEvent. A typo in either spot would go
        /// unnoticed at compile time and show up only as a null string at run time.
        /// </summary>
        public static string ExceptionNotSubscribedToEnsureNotRunningEvent {
            get {
                return SR.Keys.GetString("ExceptionNotSubscribedToEnsureNotRunningEvent");
            }
        }
        
        /// <summary>
        /// The plain and UF variants of the cancellation message are both fixed texts with no
        /// arguments, so neither can carry the name of the cancelled operation.
        /// </summary>
        public static string ExceptionOperationCancelled {
            get {
                return SR.Keys.GetString("ExceptionOperationCancelled");
            }
        }
        
        /// <summary>
        /// Fixed text. Any file names the calling code wants in the message have to be appended by
        /// that code, because this accessor formats nothing.
        /// </summary>
        public static string ExceptionPatchAndRenameBothNull {
            get {
                return SR.Keys.GetString("ExceptionPatchAndRenameBothNull");
            }
        }
        
        /// <summary>
        /// The key keeps the spelling used in the resources and in Keys. Changing the spelling in
        /// only one of those three places breaks the lookup.
        /// </summary>
        public static string ExceptionPatchAndRenameInconsistant {
            get {
                return SR.Keys.GetString("ExceptionPatchAndRenameInconsistant");
            }
        }
        
        /// <summary>
        /// Resolved through the shared ResourceManager, which caches loaded resource sets
        /// internally. Repeated reads cost a dictionary lookup, not a file read.
        /// </summary>
        public static string ExceptionPatchProgressAlreadyLoaded {
            get {
                return SR.Keys.GetString("ExceptionPatchProgressAlreadyLoaded");
            }
        }
        
        /// <summary>
        /// Paired with UFExceptionPatchServerAuthenticationError. Both are fixed strings, so any
        /// server error code must be reported through a different accessor, such as
        /// ExceptionPatchServerErrorResponse.
        /// </summary>
        public static string ExceptionPatchServerAuthenticationError {
            get {
                return SR.Keys.GetString("ExceptionPatchServerAuthenticationError");
            }
        }
        
        /// <summary>
        /// Returned as stored. Unlike ExceptionPatchServerErrorResponse, no server response details
        /// are formatted into it.
        /// </summary>
        public static string ExceptionPatchServerUnexpectedResponse {
            get {
                return SR.Keys.GetString("ExceptionPatchServerUnexpectedResponse");
            }
        }
        
        /// <summary>
        /// This key and ExceptionProgressStateInvalidTooManySteps below are separate entries, even
        /// though the only difference in their names is the last words.
        /// </summary>
        public static string ExceptionProgressStateInvalidTooFewSteps {
            get {
                return SR.Keys.GetString("ExceptionProgressStateInvalidTooFewSteps");
            }
        }
        
        /// <summary>
        /// Fixed text with no step counts. Reporting the actual counts would need a formatting
        /// method and a resource text with placeholders.
        /// </summary>
        public static string ExceptionProgressStateInvalidTooManySteps {
            get {
                return SR.Keys.GetString("ExceptionProgressStateInvalidTooManySteps");
            }
        }
        
        /// <summary>
        /// Looked up under the current static culture. If no localized text exists, the neutral
        /// resource text is returned through parent-culture fallback.
        /// </summary>
        public static string ExceptionRepairManifestNotFound {
            get {
                return SR.Keys.GetString("ExceptionRepairManifestNotFound");
            }
        }
        
        /// <summary>
        /// The key is identical to Keys.ExceptionRollbackManifestCorruption. Code holding the
        /// constant can call Keys.GetString with it and get the same text as this property.
        /// </summary>
        public static string ExceptionRollbackManifestCorruption {
            get {
                return SR.Keys.GetString("ExceptionRollbackManifestCorruption");
            }
        }
        
        /// <summary>
        /// A generic fixed message. Its UF twin UFExceptionUnknownError is a distinct entry that
        /// may be worded differently.
        /// </summary>
        public static string ExceptionUnknownError {
            get {
                return SR.Keys.GetString("ExceptionUnknownError");
            }
        }
        
        /// <summary>
        /// Operation texts like this one have no UF twin in this class. Only one wording exists per
        /// culture.
        /// </summary>
        public static string OperationApplyingPatchFile {
            get {
                return SR.Keys.GetString("OperationApplyingPatchFile");
            }
        }
        
        /// <summary>
        /// Fixed text. The related OperationApplyingManifest method takes a patch name, so the two
        /// may be worded differently in the resources.
        /// </summary>
        public static string OperationAttemptingToApplyManifest {
            get {
                return SR.Keys.GetString("OperationAttemptingToApplyManifest");
            }
        }
        
        /// <summary>
        /// Fetched anew on each access. Nothing is cached at the SR level, so replacing the
        /// satellite assembly takes effect without changes to this class.
        /// </summary>
        public static string OperationCheckingForInterruptedPatch {
            get {
                return SR.Keys.GetString("OperationCheckingForInterruptedPatch");
            }
        }
        
        /// <summary>
        /// Returned unformatted, so this text must not depend on arguments being substituted into
        /// it.
        /// </summary>
        public static string OperationCheckingForUpdates {
            get {
                return SR.Keys.GetString("OperationCheckingForUpdates");
            }
        }
        
        /// <summary>
        /// Operation text with no file group name. OperationApplyingFileGroup, by contrast, takes
        /// the group name as {0}.
        /// </summary>
        public static string OperationCommittingFileGroup {
            get {
                return SR.Keys.GetString("OperationCommittingFileGroup");
            }
        }
        
        /// <summary>
        /// A plain property over a single key. A missing entry yields null rather than an
        /// exception.
        /// </summary>
        public static string OperationExaminingPatch {
            get {
                return SR.Keys.GetString("OperationExaminingPatch");
            }
        }
        
        /// <summary>
        /// Paired in name with OperationExtractingPatchManifest below, but the two are independent
        /// resource entries.
        /// </summary>
        public static string OperationExtractingPatchFiles {
            get {
                return SR.Keys.GetString("OperationExtractingPatchFiles");
            }
        }
        
        /// <summary>
        /// Fixed text. It comes back verbatim in whichever culture is active when the getter runs.
        /// </summary>
        public static string OperationExtractingPatchManifest {
            get {
                return SR.Keys.GetString("OperationExtractingPatchManifest");
            }
        }
        
        /// <summary>
        /// The key is kept as a literal identical to the constant in Keys, like every other
        /// accessor in SR.
        /// </summary>
        public static string OperationFileGroupDeletingIntermediateFiles {
            get {
                return SR.Keys.GetString("OperationFileGroupDeletingIntermediateFiles");
            }
        }
        
        /// <summary>
        /// Fixed text. Any authentication failure text comes from
        /// ExceptionPatchServerAuthenticationError instead.
        /// </summary>
        public static string OperationPatchServerAuthenticating {
            get {
                return SR.Keys.GetString("OperationPatchServerAuthenticating");
            }
        }
        
        /// <summary>
        /// Returned as stored, with no substitution. The key string is the only input.
        /// </summary>
        public static string OperationPatchServerGettingDownloadGate {
            get {
                return SR.Keys.GetString("OperationPatchServerGettingDownloadGate");
            }
        }
        
        /// <summary>
        /// Not to be confused with OperationCommittingFileGroup: they differ in key and so in
        /// resource entry.
        /// </summary>
        public static string OperationPrecommittingFileGroup {
            get {
                return SR.Keys.GetString("OperationPrecommittingFileGroup");
            }
        }
        
        /// <summary>
        /// A general repair message with no file name. OperationRepairingFile supplies the path as
        /// {0}.
        /// </summary>
        public static string OperationRepairing {
            get {
                return SR.Keys.GetString("OperationRepairing");
            }
        }
        
        /// <summary>
        /// Looked up under the current culture on every read, like the other operation texts.
        /// </summary>
        public static string OperationRollingBackFileGroup {
            get {
                return SR.Keys.GetString("OperationRollingBackFileGroup");
            }
        }
        
        /// <summary>
        /// Fixed text. The registry key or value being written is not part of the message.
        /// </summary>
        public static string OperationUpdatingRegistry {
            get {
                return SR.Keys.GetString("OperationUpdatingRegistry");
            }
        }
        
        /// <summary>
        /// Returned unformatted. A missing resource entry makes this null.
        /// </summary>
        public static string OperationUpdatingToLatest {
            get {
                return SR.Keys.GetString("OperationUpdatingToLatest");
            }
        }
        
        /// <summary>
        /// Verbatim text, unrelated to the per-file OperationVerifying* methods, which each take a
        /// path.
        /// </summary>
        public static string OperationVerifyingFileGroupRollback {
            get {
                return SR.Keys.GetString("OperationVerifyingFileGroupRollback");
            }
        }
        
        /// <summary>
        /// First of the UF-prefixed properties. Each pairs with a plain Exception property of the
        /// same remaining name, and the pair members are looked up independently.
        /// </summary>
        public static string UFExceptionBeginExecutingStepAlreadyExecutingStep {
            get {
                return SR.Keys.GetString("UFExceptionBeginExecutingStepAlreadyExecutingStep");
            }
        }
        
        /// <summary>
        /// Twin of ExceptionBeginExecutingStepInvalidState. A missing UF entry returns null even
        /// when the plain entry exists.
        /// </summary>
        public static string UFExceptionBeginExecutingStepInvalidState {
            get {
                return SR.Keys.GetString("UFExceptionBeginExecutingStepInvalidState");
            }
        }
        
        /// <summary>
        /// Fixed UF text with no arguments, matching its plain twin in having nothing to format.
        /// </summary>
        public static string UFExceptionCannotCreateRollbackManifest {
            get {
                return SR.Keys.GetString("UFExceptionCannotCreateRollbackManifest");
            }
        }
        
        /// <summary>
        /// Resolved from the same ResourceManager and culture as every other accessor, so plain and
        /// UF texts always come from the same language.
        /// </summary>
        public static string UFExceptionCompleteCurrentStepCurrentStepNotFound {
            get {
                return SR.Keys.GetString("UFExceptionCompleteCurrentStepCurrentStepNotFound");
            }
        }
        
        /// <summary>
        /// The literal key matches Keys.UFExceptionCompleteCurrentStepInvalidState exactly, and
        /// both must follow any rename of the resource.
        /// </summary>
        public static string UFExceptionCompleteCurrentStepInvalidState {
            get {
                return SR.Keys.GetString("UFExceptionCompleteCurrentStepInvalidState");
            }
        }
        
        /// <summary>
        /// Fixed UF text. Like its plain twin, it takes no arguments.
        /// </summary>
        public static string UFExceptionEnsureNotRunningResponseNotFound {
            get {
                return SR.Keys.GetString("UFExceptionEnsureNotRunningResponseNotFound");
            }
        }
        
        /// <summary>
        /// Returned as stored. Placeholders in the stored text, if any, stay unreplaced.
        /// </summary>
        public static string UFExceptionInvalidLocalVersion {
            get {
                return SR.Keys.GetString("UFExceptionInvalidLocalVersion");
            }
        }
        
        /// <summary>
        /// Twin of ExceptionInvalidPatchProgressState. The two may differ in wording but must both
        /// exist to avoid null results.
        /// </summary>
        public static string UFExceptionInvalidPatchProgressState {
            get {
                return SR.Keys.GetString("UFExceptionInvalidPatchProgressState");
            }
        }
        
        /// <summary>
        /// Looked up on each access through Keys.GetString(string), which does no formatting.
        /// </summary>
        public static string UFExceptionNotSubscribedToEnsureNotRunningEvent {
            get {
                return SR.Keys.GetString("UFExceptionNotSubscribedToEnsureNotRunningEvent");
            }
        }
        
        /// <summary>
        /// UF cancellation text with no arguments.
        /// </summary>
        public static string UFExceptionOperationCancelled {
            get {
                return SR.Keys.GetString("UFExceptionOperationCancelled");
            }
        }
        
        /// <summary>
        /// Fixed text. No file names are substituted, so callers needing them must add them
        /// separately.
        /// </summary>
        public static string UFExceptionPatchAndRenameBothNull {
            get {
                return SR.Keys.GetString("UFExceptionPatchAndRenameBothNull");
            }
        }
        
        /// <summary>
        /// The key keeps the same spelling as its plain twin and the Keys constant.
        /// </summary>
        public static string UFExceptionPatchAndRenameInconsistant {
            get {
                return SR.Keys.GetString("UFExceptionPatchAndRenameInconsistant");
            }
        }
        
        /// <summary>
        /// Returned as stored in the active culture's resources, or the neutral ones through
        /// fallback.
        /// </summary>
        public static string UFExceptionPatchProgressAlreadyLoaded {
            get {
                return SR.Keys.GetString("UFExceptionPatchProgressAlreadyLoaded");
            }
        }
        
        /// <summary>
        /// UF twin of the authentication error. Both are fixed strings.
        /// </summary>
        public static string UFExceptionPatchServerAuthenticationError {
            get {
                return SR.Keys.GetString("UFExceptionPatchServerAuthenticationError");
            }
        }
        
        /// <summary>
        /// Returned unformatted. A missing entry gives null.
        /// </summary>
        public static string UFExceptionPatchServerUnexpectedResponse {
            get {
                return SR.Keys.GetString("UFExceptionPatchServerUnexpectedResponse");
            }
        }
        
        /// <summary>
        /// Twin of ExceptionProgressStateInvalidTooFewSteps. The two separate entries must both be
        /// maintained in each translation.
        /// </summary>
        public static string UFExceptionProgressStateInvalidTooFewSteps {
            get {
                return SR.Keys.GetString("UFExceptionProgressStateInvalidTooFewSteps");
            }
        }
        
        /// <summary>
        /// Fixed UF text. It reports no step counts.
        /// </summary>
        public static string UFExceptionProgressStateInvalidTooManySteps {
            get {
                return SR.Keys.GetString("UFExceptionProgressStateInvalidTooManySteps");
            }
        }
        
        /// <summary>
        /// Looked up under the current static culture, like all properties in SR.
        /// </summary>
        public static string UFExceptionRepairManifestNotFound {
            get {
                return SR.Keys.GetString("UFExceptionRepairManifestNotFound");
            }
        }
        
        /// <summary>
        /// The UF twin of the rollback-manifest message. It is an independent entry.
        /// </summary>
        public static string UFExceptionRollbackManifestCorruption {
            get {
                return SR.Keys.GetString("UFExceptionRollbackManifestCorruption");
            }
        }
        
        /// <summary>
        /// Generic UF fallback text, with no arguments.
        /// </summary>
        public static string UFExceptionUnknownError {
            get {
                return SR.Keys.GetString("UFExceptionUnknownError");
            }
        }
        
        /// <summary>
        /// Warning texts like this have no UF twin. There is one entry per warning.
        /// </summary>
        public static string WarningCorruptedPatchFilesDetected {
            get {
                return SR.Keys.GetString("WarningCorruptedPatchFilesDetected");
            }
        }
        
        /// <summary>
        /// Fixed text. The step that could not be generated is not named in it.
        /// </summary>
        public static string WarningCouldNotGenerateRollbackStep {
            get {
                return SR.Keys.GetString("WarningCouldNotGenerateRollbackStep");
            }
        }
        
        /// <summary>
        /// Returned as stored on every access.
        /// </summary>
        public static string WarningPatchApplicationCancelled {
            get {
                return SR.Keys.GetString("WarningPatchApplicationCancelled");
            }
        }
        
        /// <summary>
        /// Fixed text. WarningPatchResumeUserFriendlyError is the variant that embeds an error
        /// message as {0}.
        /// </summary>
        public static string WarningPatchResumeUnknownError {
            get {
                return SR.Keys.GetString("WarningPatchResumeUnknownError");
            }
        }
        
        /// <summary>
        /// Last of the parameterless properties. Everything after it takes arguments and runs
        /// through string.Format.
        /// </summary>
        public static string WarningProblemUpdatingBeforeRepair {
            get {
                return SR.Keys.GetString("WarningProblemUpdatingBeforeRepair");
            }
        }
        
        /// <summary>
        /// The single argument fills placeholder {0} of the stored text. A null filePath is
        /// formatted as an empty string by string.Format, not as the word null. If the key is
        /// missing, GetString returns null and string.Format then throws ArgumentNullException,
        /// unlike the properties, which would return null.
        /// </summary>
        public static string CommitDescriptionAddFile(string filePath) {
            return SR.Keys.GetString("CommitDescriptionAddFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// If the stored text lacks {0}, the path is dropped silently. If it refers to {1} or
        /// higher, string.Format throws FormatException, because only one argument is supplied.
        /// </summary>
        public static string CommitDescriptionDeleteFile(string filePath) {
            return SR.Keys.GetString("CommitDescriptionDeleteFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Same shape as the other single-path commit descriptions. Only the key differs, so they
        /// can be told apart only by their resource texts.
        /// </summary>
        public static string CommitDescriptionPatch(string filePath) {
            return SR.Keys.GetString("CommitDescriptionPatch", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// originalName becomes {0} and targetName becomes {1}. For example, ("a.dll", "b.dll")
        /// puts a.dll wherever {0} appears and b.dll wherever {1} appears, so swapping the
        /// arguments swaps the names in the message.
        /// </summary>
        public static string CommitDescriptionPatchRename(string originalName, string targetName) {
            return SR.Keys.GetString("CommitDescriptionPatchRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Argument order matches CommitDescriptionPatchRename: original name first, target name
        /// second.
        /// </summary>
        public static string CommitDescriptionRename(string originalName, string targetName) {
            return SR.Keys.GetString("CommitDescriptionRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// One argument at {0}. An unbalanced brace in the stored text makes string.Format throw
        /// FormatException.
        /// </summary>
        public static string CommitDescriptionUnchanged(string filePath) {
            return SR.Keys.GetString("CommitDescriptionUnchanged", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The new object[] holds just the path, so the resource text may use {0} only. Its UF twin
        /// takes the same single argument.
        /// </summary>
        public static string ExceptionBackupDestinationFileLocked(string filePath) {
            return SR.Keys.GetString("ExceptionBackupDestinationFileLocked", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path goes to {0}. The UF twin UFExceptionBackupFileNotFoundForRollback has the same
        /// signature and is a separate entry.
        /// </summary>
        public static string ExceptionBackupFileNotFoundForRollback(string filePath) {
            return SR.Keys.GetString("ExceptionBackupFileNotFoundForRollback", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Single-argument formatter. Formatting uses the thread's current culture, because
        /// string.Format is called without a format provider, regardless of SR.Culture.
        /// </summary>
        public static string ExceptionBackupSourceFileLocked(string filePath) {
            return SR.Keys.GetString("ExceptionBackupSourceFileLocked", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The directory name fills {0}. A null name renders as empty text.
        /// </summary>
        public static string ExceptionCannotCreateBackupDirectory(string directoryName) {
            return SR.Keys.GetString("ExceptionCannotCreateBackupDirectory", new object[] {
                        directoryName});
        }
        
        /// <summary>
        /// sourcePath is {0} and destPath is {1}. The resource text decides where each appears, but
        /// the order in the array is fixed here.
        /// </summary>
        public static string ExceptionCopyFileOperationFailed(string sourcePath, string destPath) {
            return SR.Keys.GetString("ExceptionCopyFileOperationFailed", new object[] {
                        sourcePath,
                        destPath});
        }
        
        /// <summary>
        /// One argument at {0}. The parameter is named filename but is substituted exactly as
        /// passed, whether a bare name or a full path.
        /// </summary>
        public static string ExceptionDeleteFileOperationFailed(string filename) {
            return SR.Keys.GetString("ExceptionDeleteFileOperationFailed", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Single-argument formatter with a UF twin of the same signature.
        /// </summary>
        public static string ExceptionDownloadFileCorruption(string filename) {
            return SR.Keys.GetString("ExceptionDownloadFileCorruption", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The file name is substituted at {0}. If the key is missing, string.Format receives null
        /// and throws ArgumentNullException.
        /// </summary>
        public static string ExceptionErrorRepairingPatchFile(string filename) {
            return SR.Keys.GetString("ExceptionErrorRepairingPatchFile", new object[] {
                        filename});
        }

        /// <summary>
        /// Path at {0}. This and ExceptionErrorRepairingPatchFile are separate entries with
        /// separate texts.
        /// </summary>
        public static string ExceptionErrorRepairingTargetFile(string filePath) {
            return SR.Keys.GetString("ExceptionErrorRepairingTargetFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// One path at {0}, used in the plain wording. The UF twin takes the same path.
        /// </summary>
        public static string ExceptionFailureDeletingAddedFileOnRollback(string filePath) {
            return SR.Keys.GetString("ExceptionFailureDeletingAddedFileOnRollback", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// fileGroupName is {0} and innerExceptionMessages is {1}. The UF twin takes only the
        /// messages, so there the messages are {0}. Copying text between the two entries without
        /// renumbering would misplace or break the placeholders.
        /// </summary>
        public static string ExceptionFileGroupApplicationError(string fileGroupName, string innerExceptionMessages) {
            return SR.Keys.GetString("ExceptionFileGroupApplicationError", new object[] {
                        fileGroupName,
                        innerExceptionMessages});
        }
        
        /// <summary>
        /// Group name at {0}. Shares its signature with UFExceptionFileGroupNotFound.
        /// </summary>
        public static string ExceptionFileGroupNotFound(string fileGroupName) {
            return SR.Keys.GetString("ExceptionFileGroupNotFound", new object[] {
                        fileGroupName});
        }
        
        /// <summary>
        /// The target directory is substituted at {0} as given.
        /// </summary>
        public static string ExceptionFileGroupTargetDirectoryNotFound(string targetDirectory) {
            return SR.Keys.GetString("ExceptionFileGroupTargetDirectoryNotFound", new object[] {
                        targetDirectory});
        }
        
        /// <summary>
        /// Single-argument formatter, with the file name at {0}.
        /// </summary>
        public static string ExceptionFileLocked(string filename) {
            return SR.Keys.GetString("ExceptionFileLocked", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}. Formatting follows the current thread culture, though for a string
        /// argument culture makes no difference.
        /// </summary>
        public static string ExceptionFileNotFoundAfterPatchExtraction(string filename) {
            return SR.Keys.GetString("ExceptionFileNotFoundAfterPatchExtraction", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}. Distinct from ExceptionBackupFileNotFoundForRollback even though both take
        /// one path.
        /// </summary>
        public static string ExceptionFileNotFoundForBackup(string filePath) {
            return SR.Keys.GetString("ExceptionFileNotFoundForBackup", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// fileOperation is {0} and internalError is {1}. Both are strings, inserted verbatim.
        /// </summary>
        public static string ExceptionFileOperationCommitError(string fileOperation, string internalError) {
            return SR.Keys.GetString("ExceptionFileOperationCommitError", new object[] {
                        fileOperation,
                        internalError});
        }
        
        /// <summary>
        /// Same argument order as ExceptionFileOperationCommitError, under the pre-commit key.
        /// </summary>
        public static string ExceptionFileOperationPreCommitError(string fileOperation, string internalError) {
            return SR.Keys.GetString("ExceptionFileOperationPreCommitError", new object[] {
                        fileOperation,
                        internalError});
        }
        
        /// <summary>
        /// The step name fills {0}.
        /// </summary>
        public static string ExceptionInvalidApplicationStep(string stepName) {
            return SR.Keys.GetString("ExceptionInvalidApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// Step name at {0}, under the file-group variant of the invalid-step key.
        /// </summary>
        public static string ExceptionInvalidFileGroupApplicationStep(string stepName) {
            return SR.Keys.GetString("ExceptionInvalidFileGroupApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// The instruction text is inserted at {0} unchanged. Braces inside the argument value are
        /// not interpreted, because only the format string is parsed.
        /// </summary>
        public static string ExceptionInvalidFileGroupInstruction(string instruction) {
            return SR.Keys.GetString("ExceptionInvalidFileGroupInstruction", new object[] {
                        instruction});
        }
        
        /// <summary>
        /// The handling-method name fills {0}.
        /// </summary>
        public static string ExceptionInvalidLockedFileHandlingMethod(string fileHandlingMethod) {
            return SR.Keys.GetString("ExceptionInvalidLockedFileHandlingMethod", new object[] {
                        fileHandlingMethod});
        }
        
        /// <summary>
        /// File name at {0}. UFExceptionInvalidPatchFormat has the same signature.
        /// </summary>
        public static string ExceptionInvalidPatchFormat(string filename) {
            return SR.Keys.GetString("ExceptionInvalidPatchFormat", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The protocol scheme string is substituted at {0} as given.
        /// </summary>
        public static string ExceptionInvalidPatchServerProtocolScheme(string protocolScheme) {
            return SR.Keys.GetString("ExceptionInvalidPatchServerProtocolScheme", new object[] {
                        protocolScheme});
        }
        
        /// <summary>
        /// The PatcherProductID value is placed into the object array and rendered by string.Format
        /// through its own formatting. If that type implements IFormattable, the current thread
        /// culture is passed to it.
        /// </summary>
        public static string ExceptionInvalidProductID(PatcherProductID productID) {
            return SR.Keys.GetString("ExceptionInvalidProductID", new object[] {
                        productID});
        }
        
        /// <summary>
        /// targetVersion is {0} and currentVersion is {1}. This order is the reverse of
        /// ExceptionPatchPathNotFound, which puts currentVersion first.
        /// </summary>
        public static string ExceptionInvalidRepairPatchTargetVersion(string targetVersion, string currentVersion) {
            return SR.Keys.GetString("ExceptionInvalidRepairPatchTargetVersion", new object[] {
                        targetVersion,
                        currentVersion});
        }
        
        /// <summary>
        /// patchName is {0} and patchNameSuffix is {1}.
        /// </summary>
        public static string ExceptionInvalidRollbackPatchNameSuffix(string patchName, string patchNameSuffix) {
            return SR.Keys.GetString("ExceptionInvalidRollbackPatchNameSuffix", new object[] {
                        patchName,
                        patchNameSuffix});
        }
        
        /// <summary>
        /// Step name at {0}, under the INI-specific key.
        /// </summary>
        public static string ExceptionInvalidWriteIniValueApplicationStep(string stepName) {
            return SR.Keys.GetString("ExceptionInvalidWriteIniValueApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// Step name at {0}, under the registry-specific key. Otherwise it is identical in shape to
        /// the INI variant above.
        /// </summary>
        public static string ExceptionInvalidWriteRegistryValueApplicationStep(string stepName) {
            return SR.Keys.GetString("ExceptionInvalidWriteRegistryValueApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// The duplicated file name fills {0}.
        /// </summary>
        public static string ExceptionMultipleFileGroupInstructionsForSameFile(string filename) {
            return SR.Keys.GetString("ExceptionMultipleFileGroupInstructionsForSameFile", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Executable file name at {0}.
        /// </summary>
        public static string ExceptionPatchExecutableNotFound(string filename) {
            return SR.Keys.GetString("ExceptionPatchExecutableNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// filename is {0} and the int exitCode is {1}. The int is boxed into the array and, under
        /// a plain {1}, rendered with the current thread culture's number format, for example -1 as
        /// -1 using that culture's negative sign.
        /// </summary>
        public static string ExceptionPatchExecutionExitCodeNonZero(string filename, int exitCode) {
            return SR.Keys.GetString("ExceptionPatchExecutionExitCodeNonZero", new object[] {
                        filename,
                        exitCode});
        }
        
        /// <summary>
        /// filename is {0} and the error text is {1}, both inserted verbatim.
        /// </summary>
        public static string ExceptionPatchExecutionGeneralError(string filename, string error) {
            return SR.Keys.GetString("ExceptionPatchExecutionGeneralError", new object[] {
                        filename,
                        error});
        }
        
        /// <summary>
        /// filename is {0} and stdOut is {1}. The whole captured output is inserted, however long
        /// it is.
        /// </summary>
        public static string ExceptionPatchExecutionRootDirectoryOutputNotFound(string filename, string stdOut) {
            return SR.Keys.GetString("ExceptionPatchExecutionRootDirectoryOutputNotFound", new object[] {
                        filename,
                        stdOut});
        }
        
        /// <summary>
        /// Patch file name at {0}.
        /// </summary>
        public static string ExceptionPatchFileNotFound(string filename) {
            return SR.Keys.GetString("ExceptionPatchFileNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The product identifier fills {0} through its own formatting, as in
        /// ExceptionInvalidProductID.
        /// </summary>
        public static string ExceptionPatchListNotFound(PatcherProductID productID) {
            return SR.Keys.GetString("ExceptionPatchListNotFound", new object[] {
                        productID});
        }
        
        /// <summary>
        /// currentVersion is {0} and targetVersion is {1}. Passing them the other way round would
        /// report the versions reversed.
        /// </summary>
        public static string ExceptionPatchPathNotFound(string currentVersion, string targetVersion) {
            return SR.Keys.GetString("ExceptionPatchPathNotFound", new object[] {
                        currentVersion,
                        targetVersion});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string ExceptionPatchProgressDocumentAlreadyExists(string filename) {
            return SR.Keys.GetString("ExceptionPatchProgressDocumentAlreadyExists", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The parameter OperationName fills {0}. Its capitalization has no effect on formatting.
        /// </summary>
        public static string ExceptionPatchServerCommunicationError(string OperationName) {
            return SR.Keys.GetString("ExceptionPatchServerCommunicationError", new object[] {
                        OperationName});
        }
        
        /// <summary>
        /// errorCode is {0} and message is {1}. Both are strings, so no numeric formatting applies.
        /// </summary>
        public static string ExceptionPatchServerErrorResponse(string errorCode, string message) {
            return SR.Keys.GetString("ExceptionPatchServerErrorResponse", new object[] {
                        errorCode,
                        message});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string ExceptionProductConfigurationFileNotFound(string filename) {
            return SR.Keys.GetString("ExceptionProductConfigurationFileNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}, under the load-error key rather than the not-found key above.
        /// </summary>
        public static string ExceptionProductConfigurationLoadError(string filename) {
            return SR.Keys.GetString("ExceptionProductConfigurationLoadError", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The target version fills {0}.
        /// </summary>
        public static string ExceptionRepairPatchNotFound(string targetVersion) {
            return SR.Keys.GetString("ExceptionRepairPatchNotFound", new object[] {
                        targetVersion});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string ExceptionRestoredFileValidationFailure(string filePath) {
            return SR.Keys.GetString("ExceptionRestoredFileValidationFailure", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The unverifiedOperations string goes in as one value at {0}. Any joining of several
        /// operations must be done before the call.
        /// </summary>
        public static string ExceptionRollbackError(string unverifiedOperations) {
            return SR.Keys.GetString("ExceptionRollbackError", new object[] {
                        unverifiedOperations});
        }
        
        /// <summary>
        /// The command text is substituted at {0} unchanged.
        /// </summary>
        public static string ExceptionRunOperationFailed(string command) {
            return SR.Keys.GetString("ExceptionRunOperationFailed", new object[] {
                        command});
        }
        
        /// <summary>
        /// Requirement name at {0}.
        /// </summary>
        public static string ExceptionUnknownApplicationRequirement(string applicationRequirement) {
            return SR.Keys.GetString("ExceptionUnknownApplicationRequirement", new object[] {
                        applicationRequirement});
        }
        
        /// <summary>
        /// Path at {0}, for the backing-up case. ExceptionUnknownErrorRestoringFile below is the
        /// restore counterpart.
        /// </summary>
        public static string ExceptionUnknownErrorBackingUpFile(string filePath) {
            return SR.Keys.GetString("ExceptionUnknownErrorBackingUpFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}, under the restore key.
        /// </summary>
        public static string ExceptionUnknownErrorRestoringFile(string filePath) {
            return SR.Keys.GetString("ExceptionUnknownErrorRestoringFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The relative path fills {0}, inserted as passed without being made absolute.
        /// </summary>
        public static string ExceptionUnrecoverableCorruptedPatchFileError(string relativePath) {
            return SR.Keys.GetString("ExceptionUnrecoverableCorruptedPatchFileError", new object[] {
                        relativePath});
        }
        
        /// <summary>
        /// Relative path at {0}, under the target-file key rather than the patch-file key.
        /// </summary>
        public static string ExceptionUnrecoverableCorruptedTargetFileError(string relativePath) {
            return SR.Keys.GetString("ExceptionUnrecoverableCorruptedTargetFileError", new object[] {
                        relativePath});
        }
        
        /// <summary>
        /// The version string fills {0}.
        /// </summary>
        public static string ExceptionUnsupportedPatchVersion(string version) {
            return SR.Keys.GetString("ExceptionUnsupportedPatchVersion", new object[] {
                        version});
        }
        
        /// <summary>
        /// Target version at {0}.
        /// </summary>
        public static string ExceptionVersionAgnosticPatchNotFound(string targetVersion) {
            return SR.Keys.GetString("ExceptionVersionAgnosticPatchNotFound", new object[] {
                        targetVersion});
        }
        
        /// <summary>
        /// actualVersion is {0} and expectedVersion is {1}. Argument order decides which version
        /// text lands where.
        /// </summary>
        public static string ExceptionVersionMismatch(string actualVersion, string expectedVersion) {
            return SR.Keys.GetString("ExceptionVersionMismatch", new object[] {
                        actualVersion,
                        expectedVersion});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string ExceptionXdeltaNotFound(string filename) {
            return SR.Keys.GetString("ExceptionXdeltaNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Message texts have no UF twin. The file name fills {0}.
        /// </summary>
        public static string MessageAddedFileAlreadyExists(string filename) {
            return SR.Keys.GetString("MessageAddedFileAlreadyExists", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string MessageDeletedFileAlreadyDeleted(string filePath) {
            return SR.Keys.GetString("MessageDeletedFileAlreadyDeleted", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string MessagePatchedFileAlreadyExists(string filePath) {
            return SR.Keys.GetString("MessagePatchedFileAlreadyExists", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string MessageTargetFileAlreadyPatched(string filePath) {
            return SR.Keys.GetString("MessageTargetFileAlreadyPatched", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// originalName is {0} and targetName is {1}, in the same order as the rename descriptions.
        /// </summary>
        public static string MessageTargetFileAlreadyPatchedAndRenamed(string originalName, string targetName) {
            return SR.Keys.GetString("MessageTargetFileAlreadyPatchedAndRenamed", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Same two-argument order as MessageTargetFileAlreadyPatchedAndRenamed, under a separate
        /// key.
        /// </summary>
        public static string MessageTargetFileAlreadyRenamed(string originalName, string targetName) {
            return SR.Keys.GetString("MessageTargetFileAlreadyRenamed", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// The file group name fills {0}.
        /// </summary>
        public static string OperationApplyingFileGroup(string fileGroupName) {
            return SR.Keys.GetString("OperationApplyingFileGroup", new object[] {
                        fileGroupName});
        }
        
        /// <summary>
        /// Patch name at {0}.
        /// </summary>
        public static string OperationApplyingManifest(string patchName) {
            return SR.Keys.GetString("OperationApplyingManifest", new object[] {
                        patchName});
        }
        
        /// <summary>
        /// The parameter is a path, substituted at {0}, even though the key speaks of a patch.
        /// </summary>
        public static string OperationApplyingPatch(string filePath) {
            return SR.Keys.GetString("OperationApplyingPatch", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The int count is boxed and rendered with the current thread culture. Under a plain {0},
        /// a count of 3 renders as 3. The stored text is the same whatever the count, so plural
        /// wording is not chosen here.
        /// </summary>
        public static string OperationApplyingPatches(int numPatches) {
            return SR.Keys.GetString("OperationApplyingPatches", new object[] {
                        numPatches});
        }
        
        /// <summary>
        /// source is {0} and dest is {1}.
        /// </summary>
        public static string OperationCopyingFile(string source, string dest) {
            return SR.Keys.GetString("OperationCopyingFile", new object[] {
                        source,
                        dest});
        }
        
        /// <summary>
        /// Backup directory at {0}.
        /// </summary>
        public static string OperationDeletingBackupDirectory(string backupDirectory) {
            return SR.Keys.GetString("OperationDeletingBackupDirectory", new object[] {
                        backupDirectory});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string OperationDeletingFile(string filename) {
            return SR.Keys.GetString("OperationDeletingFile", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationDeletingFileAddedDueToRename(string filePath) {
            return SR.Keys.GetString("OperationDeletingFileAddedDueToRename", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationDeletingInsteadOfBackingUp(string filePath) {
            return SR.Keys.GetString("OperationDeletingInsteadOfBackingUp", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// An int count at {0}, formatted like OperationApplyingPatches.
        /// </summary>
        public static string OperationDownloadingAndApplyingPatches(int numPatches) {
            return SR.Keys.GetString("OperationDownloadingAndApplyingPatches", new object[] {
                        numPatches});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationDownloadingFile(string filePath) {
            return SR.Keys.GetString("OperationDownloadingFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Patch name at {0}.
        /// </summary>
        public static string OperationDownloadingPatch(string patchName) {
            return SR.Keys.GetString("OperationDownloadingPatch", new object[] {
                        patchName});
        }
        
        /// <summary>
        /// An int count at {0}. This and OperationDownloadingAndApplyingPatches are separate
        /// entries.
        /// </summary>
        public static string OperationDownloadingPatches(int numPatches) {
            return SR.Keys.GetString("OperationDownloadingPatches", new object[] {
                        numPatches});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationEnsuringFileIsBackedUp(string filePath) {
            return SR.Keys.GetString("OperationEnsuringFileIsBackedUp", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationExaminingFile(string filePath) {
            return SR.Keys.GetString("OperationExaminingFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Program file name at {0}.
        /// </summary>
        public static string OperationLaunchingProgram(string filename) {
            return SR.Keys.GetString("OperationLaunchingProgram", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationPatchRenameWritingTargetFile(string filePath) {
            return SR.Keys.GetString("OperationPatchRenameWritingTargetFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The current version fills {0}.
        /// </summary>
        public static string OperationPatchServerSearchingForRepairPatch(string currentVersion) {
            return SR.Keys.GetString("OperationPatchServerSearchingForRepairPatch", new object[] {
                        currentVersion});
        }
        
        /// <summary>
        /// The current version fills {0}, under the version-agnostic key.
        /// </summary>
        public static string OperationPatchServerSearchingForVersionAgnosticPatch(string currentVersion) {
            return SR.Keys.GetString("OperationPatchServerSearchingForVersionAgnosticPatch", new object[] {
                        currentVersion});
        }
        
        /// <summary>
        /// localVersion is {0} and currentVersion is {1}, both inserted as given.
        /// </summary>
        public static string OperationPatchServerSearchingForVersionTargetedPatches(string localVersion, string currentVersion) {
            return SR.Keys.GetString("OperationPatchServerSearchingForVersionTargetedPatches", new object[] {
                        localVersion,
                        currentVersion});
        }
        
        /// <summary>
        /// An int step count at {0}, formatted with the current thread culture.
        /// </summary>
        public static string OperationPerformingApplicationSteps(int numSteps) {
            return SR.Keys.GetString("OperationPerformingApplicationSteps", new object[] {
                        numSteps});
        }
        
        /// <summary>
        /// Patch name at {0}. This is distinct from OperationDownloadingPatch, although both take a
        /// patch name.
        /// </summary>
        public static string OperationRedownloadingPatch(string patchName) {
            return SR.Keys.GetString("OperationRedownloadingPatch", new object[] {
                        patchName});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationRepairingFile(string filePath) {
            return SR.Keys.GetString("OperationRepairingFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationRestoringDeletingFile(string filePath) {
            return SR.Keys.GetString("OperationRestoringDeletingFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The interrupted patch name fills {0}.
        /// </summary>
        public static string OperationResumingInterruptedPatch(string interruptedPatchName) {
            return SR.Keys.GetString("OperationResumingInterruptedPatch", new object[] {
                        interruptedPatchName});
        }
        
        /// <summary>
        /// INI file name at {0}.
        /// </summary>
        public static string OperationUpdatingIniFile(string filename) {
            return SR.Keys.GetString("OperationUpdatingIniFile", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The parameter FilePath fills {0}. Its capitalization differs from the other methods but
        /// has no effect on the call.
        /// </summary>
        public static string OperationVerifyFileAddRolledBack(string FilePath) {
            return SR.Keys.GetString("OperationVerifyFileAddRolledBack", new object[] {
                        FilePath});
        }
        
        /// <summary>
        /// The downloaded patch file name fills {0}.
        /// </summary>
        public static string OperationVerifyingDownloadedPatch(string patchFilename) {
            return SR.Keys.GetString("OperationVerifyingDownloadedPatch", new object[] {
                        patchFilename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingDownloadedRepairFile(string filePath) {
            return SR.Keys.GetString("OperationVerifyingDownloadedRepairFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingFile(string filePath) {
            return SR.Keys.GetString("OperationVerifyingFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingFileHasPrepatchContents(string filePath) {
            return SR.Keys.GetString("OperationVerifyingFileHasPrepatchContents", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingFileWasAdded(string filePath) {
            return SR.Keys.GetString("OperationVerifyingFileWasAdded", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingFileWasDeleted(string filePath) {
            return SR.Keys.GetString("OperationVerifyingFileWasDeleted", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string OperationVerifyingPatchedFile(string filePath) {
            return SR.Keys.GetString("OperationVerifyingPatchedFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// First of the Precommit descriptions. They mirror the Commit and Rollback families in
        /// their arguments, but each has its own key and text.
        /// </summary>
        public static string PrecommitDescriptionAddFile(string filePath) {
            return SR.Keys.GetString("PrecommitDescriptionAddFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string PrecommitDescriptionDeleteFile(string filePath) {
            return SR.Keys.GetString("PrecommitDescriptionDeleteFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string PrecommitDescriptionPatch(string filePath) {
            return SR.Keys.GetString("PrecommitDescriptionPatch", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// originalName is {0} and targetName is {1}, as in CommitDescriptionPatchRename.
        /// </summary>
        public static string PrecommitDescriptionPatchRename(string originalName, string targetName) {
            return SR.Keys.GetString("PrecommitDescriptionPatchRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Same argument order as the other rename descriptions.
        /// </summary>
        public static string PrecommitDescriptionRename(string originalName, string targetName) {
            return SR.Keys.GetString("PrecommitDescriptionRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string PrecommitDescriptionUnchanged(string filePath) {
            return SR.Keys.GetString("PrecommitDescriptionUnchanged", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// First of the Rollback descriptions. Single paths fill {0}, as in the Commit family.
        /// </summary>
        public static string RollbackDescriptionAddFile(string filePath) {
            return SR.Keys.GetString("RollbackDescriptionAddFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string RollbackDescriptionDeleteFile(string filePath) {
            return SR.Keys.GetString("RollbackDescriptionDeleteFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string RollbackDescriptionPatch(string filePath) {
            return SR.Keys.GetString("RollbackDescriptionPatch", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// originalName is {0} and targetName is {1}.
        /// </summary>
        public static string RollbackDescriptionPatchRename(string originalName, string targetName) {
            return SR.Keys.GetString("RollbackDescriptionPatchRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Same two-argument order as RollbackDescriptionPatchRename.
        /// </summary>
        public static string RollbackDescriptionRename(string originalName, string targetName) {
            return SR.Keys.GetString("RollbackDescriptionRename", new object[] {
                        originalName,
                        targetName});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string RollbackDescriptionUnchanged(string filePath) {
            return SR.Keys.GetString("RollbackDescriptionUnchanged", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// First of the UF formatting methods. Each passes the same arguments, in the same order,
        /// as its plain twin, with two exceptions further down.
        /// </summary>
        public static string UFExceptionBackupDestinationFileLocked(string filePath) {
            return SR.Keys.GetString("UFExceptionBackupDestinationFileLocked", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}, as in the plain twin.
        /// </summary>
        public static string UFExceptionBackupFileNotFoundForRollback(string filePath) {
            return SR.Keys.GetString("UFExceptionBackupFileNotFoundForRollback", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionBackupSourceFileLocked(string filePath) {
            return SR.Keys.GetString("UFExceptionBackupSourceFileLocked", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Directory name at {0}.
        /// </summary>
        public static string UFExceptionCannotCreateBackupDirectory(string directoryName) {
            return SR.Keys.GetString("UFExceptionCannotCreateBackupDirectory", new object[] {
                        directoryName});
        }
        
        /// <summary>
        /// sourcePath is {0} and destPath is {1}, matching ExceptionCopyFileOperationFailed.
        /// </summary>
        public static string UFExceptionCopyFileOperationFailed(string sourcePath, string destPath) {
            return SR.Keys.GetString("UFExceptionCopyFileOperationFailed", new object[] {
                        sourcePath,
                        destPath});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionDeleteFileOperationFailed(string filename) {
            return SR.Keys.GetString("UFExceptionDeleteFileOperationFailed", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionDownloadFileCorruption(string filename) {
            return SR.Keys.GetString("UFExceptionDownloadFileCorruption", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionErrorRepairingPatchFile(string filename) {
            return SR.Keys.GetString("UFExceptionErrorRepairingPatchFile", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionErrorRepairingTargetFile(string filePath) {
            return SR.Keys.GetString("UFExceptionErrorRepairingTargetFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionFailureDeletingAddedFileOnRollback(string filePath) {
            return SR.Keys.GetString("UFExceptionFailureDeletingAddedFileOnRollback", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Unlike the plain ExceptionFileGroupApplicationError, no group name is passed, so
        /// innerExceptionMessages is {0} here. A stored text that refers to {1} would make
        /// string.Format throw FormatException.
        /// </summary>
        public static string UFExceptionFileGroupApplicationError(string innerExceptionMessages) {
            return SR.Keys.GetString("UFExceptionFileGroupApplicationError", new object[] {
                        innerExceptionMessages});
        }
        
        /// <summary>
        /// innerExceptionMessages is {0}. This key and the RollbackSucceeded key below exist only
        /// with the UF prefix in this class, with no plain twin.
        /// </summary>
        public static string UFExceptionFileGroupApplicationErrorRollbackFailed(string innerExceptionMessages) {
            return SR.Keys.GetString("UFExceptionFileGroupApplicationErrorRollbackFailed", new object[] {
                        innerExceptionMessages});
        }
        
        /// <summary>
        /// Same single argument as the RollbackFailed variant. The outcome is carried only by which
        /// key is chosen, not by any argument.
        /// </summary>
        public static string UFExceptionFileGroupApplicationErrorRollbackSucceeded(string innerExceptionMessages) {
            return SR.Keys.GetString("UFExceptionFileGroupApplicationErrorRollbackSucceeded", new object[] {
                        innerExceptionMessages});
        }
        
        /// <summary>
        /// Group name at {0}.
        /// </summary>
        public static string UFExceptionFileGroupNotFound(string fileGroupName) {
            return SR.Keys.GetString("UFExceptionFileGroupNotFound", new object[] {
                        fileGroupName});
        }
        
        /// <summary>
        /// Target directory at {0}.
        /// </summary>
        public static string UFExceptionFileGroupTargetDirectoryNotFound(string targetDirectory) {
            return SR.Keys.GetString("UFExceptionFileGroupTargetDirectoryNotFound", new object[] {
                        targetDirectory});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionFileLocked(string filename) {
            return SR.Keys.GetString("UFExceptionFileLocked", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionFileNotFoundAfterPatchExtraction(string filename) {
            return SR.Keys.GetString("UFExceptionFileNotFoundAfterPatchExtraction", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionFileNotFoundForBackup(string filePath) {
            return SR.Keys.GetString("UFExceptionFileNotFoundForBackup", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// fileOperation is {0} and internalError is {1}, matching the plain twin.
        /// </summary>
        public static string UFExceptionFileOperationCommitError(string fileOperation, string internalError) {
            return SR.Keys.GetString("UFExceptionFileOperationCommitError", new object[] {
                        fileOperation,
                        internalError});
        }
        
        /// <summary>
        /// Same order as the commit variant, under the pre-commit key.
        /// </summary>
        public static string UFExceptionFileOperationPreCommitError(string fileOperation, string internalError) {
            return SR.Keys.GetString("UFExceptionFileOperationPreCommitError", new object[] {
                        fileOperation,
                        internalError});
        }
        
        /// <summary>
        /// Step name at {0}.
        /// </summary>
        public static string UFExceptionInvalidApplicationStep(string stepName) {
            return SR.Keys.GetString("UFExceptionInvalidApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// Step name at {0}.
        /// </summary>
        public static string UFExceptionInvalidFileGroupApplicationStep(string stepName) {
            return SR.Keys.GetString("UFExceptionInvalidFileGroupApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// Instruction at {0}.
        /// </summary>
        public static string UFExceptionInvalidFileGroupInstruction(string instruction) {
            return SR.Keys.GetString("UFExceptionInvalidFileGroupInstruction", new object[] {
                        instruction});
        }
        
        /// <summary>
        /// Handling-method name at {0}.
        /// </summary>
        public static string UFExceptionInvalidLockedFileHandlingMethod(string fileHandlingMethod) {
            return SR.Keys.GetString("UFExceptionInvalidLockedFileHandlingMethod", new object[] {
                        fileHandlingMethod});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionInvalidPatchFormat(string filename) {
            return SR.Keys.GetString("UFExceptionInvalidPatchFormat", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Protocol scheme at {0}.
        /// </summary>
        public static string UFExceptionInvalidPatchServerProtocolScheme(string protocolScheme) {
            return SR.Keys.GetString("UFExceptionInvalidPatchServerProtocolScheme", new object[] {
                        protocolScheme});
        }
        
        /// <summary>
        /// The product identifier is rendered at {0} by its own formatting, as in the plain twin.
        /// </summary>
        public static string UFExceptionInvalidProductID(PatcherProductID productID) {
            return SR.Keys.GetString("UFExceptionInvalidProductID", new object[] {
                        productID});
        }
        
        /// <summary>
        /// targetVersion is {0} and currentVersion is {1}, the same order as the plain twin.
        /// </summary>
        public static string UFExceptionInvalidRepairPatchTargetVersion(string targetVersion, string currentVersion) {
            return SR.Keys.GetString("UFExceptionInvalidRepairPatchTargetVersion", new object[] {
                        targetVersion,
                        currentVersion});
        }
        
        /// <summary>
        /// patchName is {0} and patchNameSuffix is {1}.
        /// </summary>
        public static string UFExceptionInvalidRollbackPatchNameSuffix(string patchName, string patchNameSuffix) {
            return SR.Keys.GetString("UFExceptionInvalidRollbackPatchNameSuffix", new object[] {
                        patchName,
                        patchNameSuffix});
        }
        
        /// <summary>
        /// Step name at {0}.
        /// </summary>
        public static string UFExceptionInvalidWriteIniValueApplicationStep(string stepName) {
            return SR.Keys.GetString("UFExceptionInvalidWriteIniValueApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// Step name at {0}.
        /// </summary>
        public static string UFExceptionInvalidWriteRegistryValueApplicationStep(string stepName) {
            return SR.Keys.GetString("UFExceptionInvalidWriteRegistryValueApplicationStep", new object[] {
                        stepName});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionMultipleFileGroupInstructionsForSameFile(string filename) {
            return SR.Keys.GetString("UFExceptionMultipleFileGroupInstructionsForSameFile", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionPatchExecutableNotFound(string filename) {
            return SR.Keys.GetString("UFExceptionPatchExecutableNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// filename is {0} and the int exitCode is {1}, formatted with the current thread culture.
        /// </summary>
        public static string UFExceptionPatchExecutionExitCodeNonZero(string filename, int exitCode) {
            return SR.Keys.GetString("UFExceptionPatchExecutionExitCodeNonZero", new object[] {
                        filename,
                        exitCode});
        }
        
        /// <summary>
        /// filename is {0} and error is {1}.
        /// </summary>
        public static string UFExceptionPatchExecutionGeneralError(string filename, string error) {
            return SR.Keys.GetString("UFExceptionPatchExecutionGeneralError", new object[] {
                        filename,
                        error});
        }
        
        /// <summary>
        /// filename is {0} and stdOut is {1}.
        /// </summary>
        public static string UFExceptionPatchExecutionRootDirectoryOutputNotFound(string filename, string stdOut) {
            return SR.Keys.GetString("UFExceptionPatchExecutionRootDirectoryOutputNotFound", new object[] {
                        filename,
                        stdOut});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionPatchFileNotFound(string filename) {
            return SR.Keys.GetString("UFExceptionPatchFileNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The product identifier fills {0}.
        /// </summary>
        public static string UFExceptionPatchListNotFound(PatcherProductID productID) {
            return SR.Keys.GetString("UFExceptionPatchListNotFound", new object[] {
                        productID});
        }
        
        /// <summary>
        /// currentVersion is {0} and targetVersion is {1}, matching ExceptionPatchPathNotFound.
        /// </summary>
        public static string UFExceptionPatchPathNotFound(string currentVersion, string targetVersion) {
            return SR.Keys.GetString("UFExceptionPatchPathNotFound", new object[] {
                        currentVersion,
                        targetVersion});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionPatchProgressDocumentAlreadyExists(string filename) {
            return SR.Keys.GetString("UFExceptionPatchProgressDocumentAlreadyExists", new object[] {
                        filename});
        }
        
        /// <summary>
        /// OperationName fills {0}.
        /// </summary>
        public static string UFExceptionPatchServerCommunicationError(string OperationName) {
            return SR.Keys.GetString("UFExceptionPatchServerCommunicationError", new object[] {
                        OperationName});
        }
        
        /// <summary>
        /// errorCode is {0} and message is {1}.
        /// </summary>
        public static string UFExceptionPatchServerErrorResponse(string errorCode, string message) {
            return SR.Keys.GetString("UFExceptionPatchServerErrorResponse", new object[] {
                        errorCode,
                        message});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionProductConfigurationFileNotFound(string filename) {
            return SR.Keys.GetString("UFExceptionProductConfigurationFileNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// File name at {0}.
        /// </summary>
        public static string UFExceptionProductConfigurationLoadError(string filename) {
            return SR.Keys.GetString("UFExceptionProductConfigurationLoadError", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Target version at {0}.
        /// </summary>
        public static string UFExceptionRepairPatchNotFound(string targetVersion) {
            return SR.Keys.GetString("UFExceptionRepairPatchNotFound", new object[] {
                        targetVersion});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionRestoredFileValidationFailure(string filePath) {
            return SR.Keys.GetString("UFExceptionRestoredFileValidationFailure", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// The unverifiedOperations text at {0}.
        /// </summary>
        public static string UFExceptionRollbackError(string unverifiedOperations) {
            return SR.Keys.GetString("UFExceptionRollbackError", new object[] {
                        unverifiedOperations});
        }
        
        /// <summary>
        /// Command at {0}.
        /// </summary>
        public static string UFExceptionRunOperationFailed(string command) {
            return SR.Keys.GetString("UFExceptionRunOperationFailed", new object[] {
                        command});
        }
        
        /// <summary>
        /// Requirement name at {0}.
        /// </summary>
        public static string UFExceptionUnknownApplicationRequirement(string applicationRequirement) {
            return SR.Keys.GetString("UFExceptionUnknownApplicationRequirement", new object[] {
                        applicationRequirement});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionUnknownErrorBackingUpFile(string filePath) {
            return SR.Keys.GetString("UFExceptionUnknownErrorBackingUpFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Path at {0}.
        /// </summary>
        public static string UFExceptionUnknownErrorRestoringFile(string filePath) {
            return SR.Keys.GetString("UFExceptionUnknownErrorRestoringFile", new object[] {
                        filePath});
        }
        
        /// <summary>
        /// Relative path at {0}.
        /// </summary>
        public static string UFExceptionUnrecoverableCorruptedPatchFileError(string relativePath) {
            return SR.Keys.GetString("UFExceptionUnrecoverableCorruptedPatchFileError", new object[] {
                        relativePath});
        }
        
        /// <summary>
        /// Relative path at {0}.
        /// </summary>
        public static string UFExceptionUnrecoverableCorruptedTargetFileError(string relativePath) {
            return SR.Keys.GetString("UFExceptionUnrecoverableCorruptedTargetFileError", new object[] {
                        relativePath});
        }
        
        /// <summary>
        /// Version at {0}.
        /// </summary>
        public static string UFExceptionUnsupportedPatchVersion(string version) {
            return SR.Keys.GetString("UFExceptionUnsupportedPatchVersion", new object[] {
                        version});
        }
        
        /// <summary>
        /// Target version at {0}.
        /// </summary>
        public static string UFExceptionVersionAgnosticPatchNotFound(string targetVersion) {
            return SR.Keys.GetString("UFExceptionVersionAgnosticPatchNotFound", new object[] {
                        targetVersion});
        }
        
        /// <summary>
        /// actualVersion is {0} and expectedVersion is {1}.
        /// </summary>
        public static string UFExceptionVersionMismatch(string actualVersion, string expectedVersion) {
            return SR.Keys.GetString("UFExceptionVersionMismatch", new object[] {
                        actualVersion,
                        expectedVersion});
        }
        
        /// <summary>
        /// Last UF formatter, with the file name at {0}.
        /// </summary>
        public static string UFExceptionXdeltaNotFound(string filename) {
            return SR.Keys.GetString("UFExceptionXdeltaNotFound", new object[] {
                        filename});
        }
        
        /// <summary>
        /// Takes three values: errorIdCode is {0}, errorIdEnumString is {1} and baseMessage is {2}.
        /// The int is rendered with the current thread culture, so under a plain {0} a code of 42
        /// becomes 42. This key has no plain or UF twin.
        /// </summary>
        public static string UserFriendlyExceptionMessage(int errorIdCode, string errorIdEnumString, string baseMessage) {
            return SR.Keys.GetString("UserFriendlyExceptionMessage", new object[] {
                        errorIdCode,
                        errorIdEnumString,
                        baseMessage});
        }
        
        /// <summary>
        /// Warning with the file name at {0}. Warnings have no UF twins.
        /// </summary>
        public static string WarningAddedFileAlreadyExistsAndIsCorrupted(string filename) {
            return SR.Keys.GetString("WarningAddedFileAlreadyExistsAndIsCorrupted", new object[] {
                        filename});
        }
        
        /// <summary>
        /// The patch target version fills {0}.
        /// </summary>
        public static string WarningAppyingRepairPatchWithoutKnowingCurrentVersion(string patchTargetVersion) {
            return SR.Keys.GetString("WarningAppyingRepairPatchWithoutKnowingCurrentVersion", new object[] {
                        patchTargetVersion});
        }
        
        /// <summary>
        /// Backup directory at {0}.
        /// </summary>
        public static string WarningBackupDirectoryDeletionFailure(string backupDirectory) {
            return SR.Keys.GetString("WarningBackupDirectoryDeletionFailure", new object[] {
                        backupDirectory});
        }
        
        /// <summary>
        /// File name at {0}. This is a separate entry from ExceptionFileOperationPreCommitError,
        /// which takes two arguments.
        /// </summary>
        public static string WarningFileOperationPreCommitError(string filename) {
            return SR.Keys.GetString("WarningFileOperationPreCommitError", new object[] {
                        filename});
        }
        
        /// <summary>
        /// patchName is {0} and patchFilename is {1}.
        /// </summary>
        public static string WarningInterruptedPatchNotFound(string patchName, string patchFilename) {
            return SR.Keys.GetString("WarningInterruptedPatchNotFound", new object[] {
                        patchName,
                        patchFilename});
        }
        
        /// <summary>
        /// The underlying error message is inserted at {0} verbatim. Braces inside it are not
        /// parsed, because only the stored format string is.
        /// </summary>
        public static string WarningPatchApplicationProblemAttemptingRepair(string underlyingErrorMessage) {
            return SR.Keys.GetString("WarningPatchApplicationProblemAttemptingRepair", new object[] {
                        underlyingErrorMessage});
        }
        
        /// <summary>
        /// The friendly error message fills {0}. WarningPatchResumeUnknownError is the fixed-text
        /// counterpart, with no argument.
        /// </summary>
        public static string WarningPatchResumeUserFriendlyError(string friendlyErrorMessage) {
            return SR.Keys.GetString("WarningPatchResumeUserFriendlyError", new object[] {
                        friendlyErrorMessage});
        }
        
        /// <summary>
        /// Holds the lookup machinery and a constant for every resource name. SR's accessors call
        /// the two GetString methods here. Other code can pass any of these constants to GetString
        /// directly and get the same text the matching SR member returns.
        /// </summary>
        public class Keys {
            
            /// <summary>
            /// Created once, when Keys is first used. The Type overload takes its base name from
            /// the full type name TALNOVIO.Patcher.Resources.SR and searches that type's assembly
            /// and its satellite assemblies. Moving or renaming SR without renaming the embedded
            /// resources would break every lookup.
            /// </summary>
            private static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(SR));
            
            /// <summary>
            /// Shared by both Culture properties. Null, the starting value, makes each lookup use
            /// the calling thread's current UI culture at that moment.
            /// </summary>
            private static System.Globalization.CultureInfo _culture = null;
            
            /// <summary>
            /// Each constant's value equals its own name and the resource name. Being const, the
            /// value is compiled into any referencing assembly, so a change here reaches other
            /// assemblies only when they are rebuilt.
            /// </summary>
            public const string CommitDescriptionAddFile = "CommitDescriptionAddFile";
            
            public const string CommitDescriptionDeleteFile = "CommitDescriptionDeleteFile";
            
            public const string CommitDescriptionPatch = "CommitDescriptionPatch";
            
            public const string CommitDescriptionPatchRename = "CommitDescriptionPatchRename";
            
            public const string CommitDescriptionRename = "CommitDescriptionRename";
            
            public const string CommitDescriptionUnchanged = "CommitDescriptionUnchanged";
            
            /// <summary>
            /// This key backs the only parameterless property that is neither an exception,
            /// operation nor warning text.
            /// </summary>
            public const string DefaultApplicationShutdownPrompt = "DefaultApplicationShutdownPrompt";
            
            /// <summary>
            /// From here the Exception keys begin. Constants are listed alphabetically, whereas SR
            /// groups its accessors by whether they take arguments.
            /// </summary>
            public const string ExceptionBackupDestinationFileLocked = "ExceptionBackupDestinationFileLocked";
            
            public const string ExceptionBackupFileNotFoundForRollback = "ExceptionBackupFileNotFoundForRollback";
            
            public const string ExceptionBackupSourceFileLocked = "ExceptionBackupSourceFileLocked";
            
            public const string ExceptionBeginExecutingStepAlreadyExecutingStep = "ExceptionBeginExecutingStepAlreadyExecutingStep";
            
            public const string ExceptionBeginExecutingStepInvalidState = "ExceptionBeginExecutingStepInvalidState";
            
            public const string ExceptionCannotCreateBackupDirectory = "ExceptionCannotCreateBackupDirectory";
            
            public const string ExceptionCannotCreateRollbackManifest = "ExceptionCannotCreateRollbackManifest";
            
            public const string ExceptionCompleteCurrentStepCurrentStepNotFound = "ExceptionCompleteCurrentStepCurrentStepNotFound";
            
            public const string ExceptionCompleteCurrentStepInvalidState = "ExceptionCompleteCurrentStepInvalidState";
            
            public const string ExceptionCopyFileOperationFailed = "ExceptionCopyFileOperationFailed";
            
            public const string ExceptionDeleteFileOperationFailed = "ExceptionDeleteFileOperationFailed";
            
            public const string ExceptionDownloadFileCorruption = "ExceptionDownloadFileCorruption";
            
            public const string ExceptionEnsureNotRunningResponseNotFound = "ExceptionEnsureNotRunningResponseNotFound";
            
            public const string ExceptionErrorRepairingPatchFile = "ExceptionErrorRepairingPatchFile";
            
            public const string ExceptionErrorRepairingTargetFile = "ExceptionErrorRepairingTargetFile";
            
            public const string ExceptionFailureDeletingAddedFileOnRollback = "ExceptionFailureDeletingAddedFileOnRollback";
            
            public const string ExceptionFileGroupApplicationError = "ExceptionFileGroupApplicationError";
            
            public const string ExceptionFileGroupNotFound = "ExceptionFileGroupNotFound";
            
            public const string ExceptionFileGroupTargetDirectoryNotFound = "ExceptionFileGroupTargetDirectoryNotFound";
            
            public const string ExceptionFileLocked = "ExceptionFileLocked";
            
            public const string ExceptionFileNotFoundAfterPatchExtraction = "ExceptionFileNotFoundAfterPatchExtraction";
            
            public const string ExceptionFileNotFoundForBackup = "ExceptionFileNotFoundForBackup";
            
            public const string ExceptionFileOperationCommitError = "ExceptionFileOperationCommitError";
            
            public const string ExceptionFileOperationPreCommitError = "ExceptionFileOperationPreCommitError";
            
            public const string ExceptionInvalidApplicationStep = "ExceptionInvalidApplicationStep";
            
            public const string ExceptionInvalidFileGroupApplicationStep = "ExceptionInvalidFileGroupApplicationStep";
            
            public const string ExceptionInvalidFileGroupInstruction = "ExceptionInvalidFileGroupInstruction";
            
            public const string ExceptionInvalidLocalVersion = "ExceptionInvalidLocalVersion";
            
            public const string ExceptionInvalidLockedFileHandlingMethod = "ExceptionInvalidLockedFileHandlingMethod";
            
            public const string ExceptionInvalidPatchFormat = "ExceptionInvalidPatchFormat";
            
            public const string ExceptionInvalidPatchProgressState = "ExceptionInvalidPatchProgressState";
            
            public const string ExceptionInvalidPatchServerProtocolScheme = "ExceptionInvalidPatchServerProtocolScheme";
            
            public const string ExceptionInvalidProductID = "ExceptionInvalidProductID";
            
            public const string ExceptionInvalidRepairPatchTargetVersion = "ExceptionInvalidRepairPatchTargetVersion";
            
            public const string ExceptionInvalidRollbackPatchNameSuffix = "ExceptionInvalidRollbackPatchNameSuffix";
            
            public const string ExceptionInvalidWriteIniValueApplicationStep = "ExceptionInvalidWriteIniValueApplicationStep";
            
            public const string ExceptionInvalidWriteRegistryValueApplicationStep = "ExceptionInvalidWriteRegistryValueApplicationStep";
            
            public const string ExceptionMultipleFileGroupInstructionsForSameFile = "ExceptionMultipleFileGroupInstructionsForSameFile";
            
            public const string ExceptionNotSubscribedToEnsureNotRunningEvent = "ExceptionNotSubscribedToEnsureNotRunningEvent";
            
            public const string ExceptionOperationCancelled = "ExceptionOperationCancelled";
            
            public const string ExceptionPatchAndRenameBothNull = "ExceptionPatchAndRenameBothNull";
            
            public const string ExceptionPatchAndRenameInconsistant = "ExceptionPatchAndRenameInconsistant";
            
            public const string ExceptionPatchExecutableNotFound = "ExceptionPatchExecutableNotFound";
            
            public const string ExceptionPatchExecutionExitCodeNonZero = "ExceptionPatchExecutionExitCodeNonZero";
            
            public const string ExceptionPatchExecutionGeneralError = "ExceptionPatchExecutionGeneralError";
            
            public const string ExceptionPatchExecutionRootDirectoryOutputNotFound = "ExceptionPatchExecutionRootDirectoryOutputNotFound";
            
            public const string ExceptionPatchFileNotFound = "ExceptionPatchFileNotFound";
            
            public const string ExceptionPatchListNotFound = "ExceptionPatchListNotFound";
            
            public const string ExceptionPatchPathNotFound = "ExceptionPatchPathNotFound";
            
            public const string ExceptionPatchProgressAlreadyLoaded = "ExceptionPatchProgressAlreadyLoaded";
            
            public const string ExceptionPatchProgressDocumentAlreadyExists = "ExceptionPatchProgressDocumentAlreadyExists";
            
            public const string ExceptionPatchServerAuthenticationError = "ExceptionPatchServerAuthenticationError";
            
            public const string ExceptionPatchServerCommunicationError = "ExceptionPatchServerCommunicationError";
            
            public const string ExceptionPatchServerErrorResponse = "ExceptionPatchServerErrorResponse";
            
            public const string ExceptionPatchServerUnexpectedResponse = "ExceptionPatchServerUnexpectedResponse";
            
            public const string ExceptionProductConfigurationFileNotFound = "ExceptionProductConfigurationFileNotFound";
            
            public const string ExceptionProductConfigurationLoadError = "ExceptionProductConfigurationLoadError";
            
            public const string ExceptionProgressStateInvalidTooFewSteps = "ExceptionProgressStateInvalidTooFewSteps";
            
            public const string ExceptionProgressStateInvalidTooManySteps = "ExceptionProgressStateInvalidTooManySteps";
            
            public const string ExceptionRepairManifestNotFound = "ExceptionRepairManifestNotFound";
            
            public const string ExceptionRepairPatchNotFound = "ExceptionRepairPatchNotFound";
            
            public const string ExceptionRestoredFileValidationFailure = "ExceptionRestoredFileValidationFailure";
            
            public const string ExceptionRollbackError = "ExceptionRollbackError";
            
            public const string ExceptionRollbackManifestCorruption = "ExceptionRollbackManifestCorruption";
            
            public const string ExceptionRunOperationFailed = "ExceptionRunOperationFailed";
            
            public const string ExceptionUnknownApplicationRequirement = "ExceptionUnknownApplicationRequirement";
            
            public const string ExceptionUnknownError = "ExceptionUnknownError";
            
            public const string ExceptionUnknownErrorBackingUpFile = "ExceptionUnknownErrorBackingUpFile";
            
            public const string ExceptionUnknownErrorRestoringFile = "ExceptionUnknownErrorRestoringFile";
            
            public const string ExceptionUnrecoverableCorruptedPatchFileError = "ExceptionUnrecoverableCorruptedPatchFileError";
            
            public const string ExceptionUnrecoverableCorruptedTargetFileError = "ExceptionUnrecoverableCorruptedTargetFileError";
            
            public const string ExceptionUnsupportedPatchVersion = "ExceptionUnsupportedPatchVersion";
            
            public const string ExceptionVersionAgnosticPatchNotFound = "ExceptionVersionAgnosticPatchNotFound";
            
            public const string ExceptionVersionMismatch = "ExceptionVersionMismatch";
            
            public const string ExceptionXdeltaNotFound = "ExceptionXdeltaNotFound";
            
            /// <summary>
            /// Message keys start here. None of them has a UF-prefixed counterpart.
            /// </summary>
            public const string MessageAddedFileAlreadyExists = "MessageAddedFileAlreadyExists";
            
            public const string MessageDeletedFileAlreadyDeleted = "MessageDeletedFileAlreadyDeleted";
            
            public const string MessagePatchedFileAlreadyExists = "MessagePatchedFileAlreadyExists";
            
            public const string MessageTargetFileAlreadyPatched = "MessageTargetFileAlreadyPatched";
            
            public const string MessageTargetFileAlreadyPatchedAndRenamed = "MessageTargetFileAlreadyPatchedAndRenamed";
            
            public const string MessageTargetFileAlreadyRenamed = "MessageTargetFileAlreadyRenamed";
            
            /// <summary>
            /// Operation keys. Some back fixed-text properties and others back formatting methods;
            /// the constant alone does not show which.
            /// </summary>
            public const string OperationApplyingFileGroup = "OperationApplyingFileGroup";
            
            public const string OperationApplyingManifest = "OperationApplyingManifest";
            
            public const string OperationApplyingPatch = "OperationApplyingPatch";
            
            public const string OperationApplyingPatches = "OperationApplyingPatches";
            
            public const string OperationApplyingPatchFile = "OperationApplyingPatchFile";
            
            public const string OperationAttemptingToApplyManifest = "OperationAttemptingToApplyManifest";
            
            public const string OperationCheckingForInterruptedPatch = "OperationCheckingForInterruptedPatch";
            
            public const string OperationCheckingForUpdates = "OperationCheckingForUpdates";
            
            public const string OperationCommittingFileGroup = "OperationCommittingFileGroup";
            
            public const string OperationCopyingFile = "OperationCopyingFile";
            
            public const string OperationDeletingBackupDirectory = "OperationDeletingBackupDirectory";
            
            public const string OperationDeletingFile = "OperationDeletingFile";
            
            public const string OperationDeletingFileAddedDueToRename = "OperationDeletingFileAddedDueToRename";
            
            public const string OperationDeletingInsteadOfBackingUp = "OperationDeletingInsteadOfBackingUp";
            
            public const string OperationDownloadingAndApplyingPatches = "OperationDownloadingAndApplyingPatches";
            
            public const string OperationDownloadingFile = "OperationDownloadingFile";
            
            public const string OperationDownloadingPatch = "OperationDownloadingPatch";
            
            public const string OperationDownloadingPatches = "OperationDownloadingPatches";
            
            public const string OperationEnsuringFileIsBackedUp = "OperationEnsuringFileIsBackedUp";
            
            public const string OperationExaminingFile = "OperationExaminingFile";
            
            public const string OperationExaminingPatch = "OperationExaminingPatch";
            
            public const string OperationExtractingPatchFiles = "OperationExtractingPatchFiles";
            
            public const string OperationExtractingPatchManifest = "OperationExtractingPatchManifest";
            
            public const string OperationFileGroupDeletingIntermediateFiles = "OperationFileGroupDeletingIntermediateFiles";
            
            public const string OperationLaunchingProgram = "OperationLaunchingProgram";
            
            public const string OperationPatchRenameWritingTargetFile = "OperationPatchRenameWritingTargetFile";
            
            public const string OperationPatchServerAuthenticating = "OperationPatchServerAuthenticating";
            
            public const string OperationPatchServerGettingDownloadGate = "OperationPatchServerGettingDownloadGate";
            
            public const string OperationPatchServerSearchingForRepairPatch = "OperationPatchServerSearchingForRepairPatch";
            
            public const string OperationPatchServerSearchingForVersionAgnosticPatch = "OperationPatchServerSearchingForVersionAgnosticPatch";
            
            public const string OperationPatchServerSearchingForVersionTargetedPatches = "OperationPatchServerSearchingForVersionTargetedPatches";
            
            public const string OperationPerformingApplicationSteps = "OperationPerformingApplicationSteps";
            
            public const string OperationPrecommittingFileGroup = "OperationPrecommittingFileGroup";
            
            public const string OperationRedownloadingPatch = "OperationRedownloadingPatch";
            
            public const string OperationRepairing = "OperationRepairing";
            
            public const string OperationRepairingFile = "OperationRepairingFile";
            
            public const string OperationRestoringDeletingFile = "OperationRestoringDeletingFile";
            
            public const string OperationResumingInterruptedPatch = "OperationResumingInterruptedPatch";
            
            public const string OperationRollingBackFileGroup = "OperationRollingBackFileGroup";
            
            public const string OperationUpdatingIniFile = "OperationUpdatingIniFile";
            
            public const string OperationUpdatingRegistry = "OperationUpdatingRegistry";
            
            public const string OperationUpdatingToLatest = "OperationUpdatingToLatest";
            
            public const string OperationVerifyFileAddRolledBack = "OperationVerifyFileAddRolledBack";
            
            public const string OperationVerifyingDownloadedPatch = "OperationVerifyingDownloadedPatch";
            
            public const string OperationVerifyingDownloadedRepairFile = "OperationVerifyingDownloadedRepairFile";
            
            public const string OperationVerifyingFile = "OperationVerifyingFile";
            
            public const string OperationVerifyingFileGroupRollback = "OperationVerifyingFileGroupRollback";
            
            public const string OperationVerifyingFileHasPrepatchContents = "OperationVerifyingFileHasPrepatchContents";
            
            public const string OperationVerifyingFileWasAdded = "OperationVerifyingFileWasAdded";
            
            public const string OperationVerifyingFileWasDeleted = "OperationVerifyingFileWasDeleted";
            
            public const string OperationVerifyingPatchedFile = "OperationVerifyingPatchedFile";
            
            /// <summary>
            /// Precommit and Rollback description keys follow, each family mirroring the Commit
            /// keys above name for name.
            /// </summary>
            public const string PrecommitDescriptionAddFile = "PrecommitDescriptionAddFile";
            
            public const string PrecommitDescriptionDeleteFile = "PrecommitDescriptionDeleteFile";
            
            public const string PrecommitDescriptionPatch = "PrecommitDescriptionPatch";
            
            public const string PrecommitDescriptionPatchRename = "PrecommitDescriptionPatchRename";
            
            public const string PrecommitDescriptionRename = "PrecommitDescriptionRename";
            
            public const string PrecommitDescriptionUnchanged = "PrecommitDescriptionUnchanged";
            
            public const string RollbackDescriptionAddFile = "RollbackDescriptionAddFile";
            
            public const string RollbackDescriptionDeleteFile = "RollbackDescriptionDeleteFile";
            
            public const string RollbackDescriptionPatch = "RollbackDescriptionPatch";
            
            public const string RollbackDescriptionPatchRename = "RollbackDescriptionPatchRename";
            
            public const string RollbackDescriptionRename = "RollbackDescriptionRename";
            
            public const string RollbackDescriptionUnchanged = "RollbackDescriptionUnchanged";
            
            /// <summary>
            /// UF-prefixed keys. Each matches a plain Exception key, except the two file-group
            /// RollbackFailed and RollbackSucceeded keys, which have no plain form.
            /// </summary>
            public const string UFExceptionBackupDestinationFileLocked = "UFExceptionBackupDestinationFileLocked";
            
            public const string UFExceptionBackupFileNotFoundForRollback = "UFExceptionBackupFileNotFoundForRollback";
            
            public const string UFExceptionBackupSourceFileLocked = "UFExceptionBackupSourceFileLocked";
            
            public const string UFExceptionBeginExecutingStepAlreadyExecutingStep = "UFExceptionBeginExecutingStepAlreadyExecutingStep";
            
            public const string UFExceptionBeginExecutingStepInvalidState = "UFExceptionBeginExecutingStepInvalidState";
            
            public const string UFExceptionCannotCreateBackupDirectory = "UFExceptionCannotCreateBackupDirectory";
            
            public const string UFExceptionCannotCreateRollbackManifest = "UFExceptionCannotCreateRollbackManifest";
            
            public const string UFExceptionCompleteCurrentStepCurrentStepNotFound = "UFExceptionCompleteCurrentStepCurrentStepNotFound";
            
            public const string UFExceptionCompleteCurrentStepInvalidState = "UFExceptionCompleteCurrentStepInvalidState";
            
            public const string UFExceptionCopyFileOperationFailed = "UFExceptionCopyFileOperationFailed";
            
            public const string UFExceptionDeleteFileOperationFailed = "UFExceptionDeleteFileOperationFailed";
            
            public const string UFExceptionDownloadFileCorruption = "UFExceptionDownloadFileCorruption";
            
            public const string UFExceptionEnsureNotRunningResponseNotFound = "UFExceptionEnsureNotRunningResponseNotFound";
            
            public const string UFExceptionErrorRepairingPatchFile = "UFExceptionErrorRepairingPatchFile";
            
            public const string UFExceptionErrorRepairingTargetFile = "UFExceptionErrorRepairingTargetFile";
            
            public const string UFExceptionFailureDeletingAddedFileOnRollback = "UFExceptionFailureDeletingAddedFileOnRollback";
            
            public const string UFExceptionFileGroupApplicationError = "UFExceptionFileGroupApplicationError";
            
            public const string UFExceptionFileGroupApplicationErrorRollbackFailed = "UFExceptionFileGroupApplicationErrorRollbackFailed";
            
            public const string UFExceptionFileGroupApplicationErrorRollbackSucceeded = "UFExceptionFileGroupApplicationErrorRollbackSucceeded";
            
            public const string UFExceptionFileGroupNotFound = "UFExceptionFileGroupNotFound";
            
            public const string UFExceptionFileGroupTargetDirectoryNotFound = "UFExceptionFileGroupTargetDirectoryNotFound";
            
            public const string UFExceptionFileLocked = "UFExceptionFileLocked";
            
            public const string UFExceptionFileNotFoundAfterPatchExtraction = "UFExceptionFileNotFoundAfterPatchExtraction";
            
            public const string UFExceptionFileNotFoundForBackup = "UFExceptionFileNotFoundForBackup";
            
            public const string UFExceptionFileOperationCommitError = "UFExceptionFileOperationCommitError";
            
            public const string UFExceptionFileOperationPreCommitError = "UFExceptionFileOperationPreCommitError";
            
            public const string UFExceptionInvalidApplicationStep = "UFExceptionInvalidApplicationStep";
            
            public const string UFExceptionInvalidFileGroupApplicationStep = "UFExceptionInvalidFileGroupApplicationStep";
            
            public const string UFExceptionInvalidFileGroupInstruction = "UFExceptionInvalidFileGroupInstruction";
            
            public const string UFExceptionInvalidLocalVersion = "UFExceptionInvalidLocalVersion";
            
            public const string UFExceptionInvalidLockedFileHandlingMethod = "UFExceptionInvalidLockedFileHandlingMethod";
            
            public const string UFExceptionInvalidPatchFormat = "UFExceptionInvalidPatchFormat";
            
            public const string UFExceptionInvalidPatchProgressState = "UFExceptionInvalidPatchProgressState";
            
            public const string UFExceptionInvalidPatchServerProtocolScheme = "UFExceptionInvalidPatchServerProtocolScheme";
            
            public const string UFExceptionInvalidProductID = "UFExceptionInvalidProductID";
            
            public const string UFExceptionInvalidRepairPatchTargetVersion = "UFExceptionInvalidRepairPatchTargetVersion";
            
            public const string UFExceptionInvalidRollbackPatchNameSuffix = "UFExceptionInvalidRollbackPatchNameSuffix";
            
            public const string UFExceptionInvalidWriteIniValueApplicationStep = "UFExceptionInvalidWriteIniValueApplicationStep";
            
            public const string UFExceptionInvalidWriteRegistryValueApplicationStep = "UFExceptionInvalidWriteRegistryValueApplicationStep";
            
            public const string UFExceptionMultipleFileGroupInstructionsForSameFile = "UFExceptionMultipleFileGroupInstructionsForSameFile";
            
            public const string UFExceptionNotSubscribedToEnsureNotRunningEvent = "UFExceptionNotSubscribedToEnsureNotRunningEvent";
            
            public const string UFExceptionOperationCancelled = "UFExceptionOperationCancelled";
            
            public const string UFExceptionPatchAndRenameBothNull = "UFExceptionPatchAndRenameBothNull";
            
            public const string UFExceptionPatchAndRenameInconsistant = "UFExceptionPatchAndRenameInconsistant";
            
            public const string UFExceptionPatchExecutableNotFound = "UFExceptionPatchExecutableNotFound";
            
            public const string UFExceptionPatchExecutionExitCodeNonZero = "UFExceptionPatchExecutionExitCodeNonZero";
            
            public const string UFExceptionPatchExecutionGeneralError = "UFExceptionPatchExecutionGeneralError";
            
            public const string UFExceptionPatchExecutionRootDirectoryOutputNotFound = "UFExceptionPatchExecutionRootDirectoryOutputNotFound";
            
            public const string UFExceptionPatchFileNotFound = "UFExceptionPatchFileNotFound";
            
            public const string UFExceptionPatchListNotFound = "UFExceptionPatchListNotFound";
            
            public const string UFExceptionPatchPathNotFound = "UFExceptionPatchPathNotFound";
            
            public const string UFExceptionPatchProgressAlreadyLoaded = "UFExceptionPatchProgressAlreadyLoaded";
            
            public const string UFExceptionPatchProgressDocumentAlreadyExists = "UFExceptionPatchProgressDocumentAlreadyExists";
            
            public const string UFExceptionPatchServerAuthenticationError = "UFExceptionPatchServerAuthenticationError";
            
            public const string UFExceptionPatchServerCommunicationError = "UFExceptionPatchServerCommunicationError";
            
            public const string UFExceptionPatchServerErrorResponse = "UFExceptionPatchServerErrorResponse";
            
            public const string UFExceptionPatchServerUnexpectedResponse = "UFExceptionPatchServerUnexpectedResponse";
            
            public const string UFExceptionProductConfigurationFileNotFound = "UFExceptionProductConfigurationFileNotFound";
            
            public const string UFExceptionProductConfigurationLoadError = "UFExceptionProductConfigurationLoadError";
            
            public const string UFExceptionProgressStateInvalidTooFewSteps = "UFExceptionProgressStateInvalidTooFewSteps";
            
            public const string UFExceptionProgressStateInvalidTooManySteps = "UFExceptionProgressStateInvalidTooManySteps";
            
            public const string UFExceptionRepairManifestNotFound = "UFExceptionRepairManifestNotFound";
            
            public const string UFExceptionRepairPatchNotFound = "UFExceptionRepairPatchNotFound";
            
            public const string UFExceptionRestoredFileValidationFailure = "UFExceptionRestoredFileValidationFailure";
            
            public const string UFExceptionRollbackError = "UFExceptionRollbackError";
            
            public const string UFExceptionRollbackManifestCorruption = "UFExceptionRollbackManifestCorruption";
            
            public const string UFExceptionRunOperationFailed = "UFExceptionRunOperationFailed";
            
            public const string UFExceptionUnknownApplicationRequirement = "UFExceptionUnknownApplicationRequirement";
            
            public const string UFExceptionUnknownError = "UFExceptionUnknownError";
            
            public const string UFExceptionUnknownErrorBackingUpFile = "UFExceptionUnknownErrorBackingUpFile";
            
            public const string UFExceptionUnknownErrorRestoringFile = "UFExceptionUnknownErrorRestoringFile";
            
            public const string UFExceptionUnrecoverableCorruptedPatchFileError = "UFExceptionUnrecoverableCorruptedPatchFileError";
            
            public const string UFExceptionUnrecoverableCorruptedTargetFileError = "UFExceptionUnrecoverableCorruptedTargetFileError";
            
            public const string UFExceptionUnsupportedPatchVersion = "UFExceptionUnsupportedPatchVersion";
            
            public const string UFExceptionVersionAgnosticPatchNotFound = "UFExceptionVersionAgnosticPatchNotFound";
            
            public const string UFExceptionVersionMismatch = "UFExceptionVersionMismatch";
            
            public const string UFExceptionXdeltaNotFound = "UFExceptionXdeltaNotFound";
            
            /// <summary>
            /// The one key in this list with three format arguments in its SR accessor.
            /// </summary>
            public const string UserFriendlyExceptionMessage = "UserFriendlyExceptionMessage";
            
            /// <summary>
            /// Warning keys close the list. Some back properties and some back formatting methods.
            /// </summary>
            public const string WarningAddedFileAlreadyExistsAndIsCorrupted = "WarningAddedFileAlreadyExistsAndIsCorrupted";
            
            public const string WarningAppyingRepairPatchWithoutKnowingCurrentVersion = "WarningAppyingRepairPatchWithoutKnowingCurrentVersion";
            
            public const string WarningBackupDirectoryDeletionFailure = "WarningBackupDirectoryDeletionFailure";
            
            public const string WarningCorruptedPatchFilesDetected = "WarningCorruptedPatchFilesDetected";
            
            public const string WarningCouldNotGenerateRollbackStep = "WarningCouldNotGenerateRollbackStep";
            
            public const string WarningFileOperationPreCommitError = "WarningFileOperationPreCommitError";
            
            public const string WarningInterruptedPatchNotFound = "WarningInterruptedPatchNotFound";
            
            public const string WarningPatchApplicationCancelled = "WarningPatchApplicationCancelled";
            
            public const string WarningPatchApplicationProblemAttemptingRepair = "WarningPatchApplicationProblemAttemptingRepair";
            
            public const string WarningPatchResumeUnknownError = "WarningPatchResumeUnknownError";
            
            public const string WarningPatchResumeUserFriendlyError = "WarningPatchResumeUserFriendlyError";
            
            public const string WarningProblemUpdatingBeforeRepair = "WarningProblemUpdatingBeforeRepair";
            
            /// <summary>
            /// The same static field that SR.Culture exposes. Either property can be used, and a
            /// write through one is seen by the other immediately.
            /// </summary>
            public static System.Globalization.CultureInfo Culture {
                get {
                    return _culture;
                }
                set {
                    _culture = value;
                }
            }
            
            /// <summary>
            /// Used by SR's parameterless properties. It returns the stored text unchanged, or null
            /// when the key is missing from every resource set in the fallback chain.
            /// </summary>
            public static string GetString(string key) {
                // Passing _culture, even when it is null, lets the ResourceManager choose the
                // current UI culture itself. Any non-null value overrides the thread setting for
                // this lookup only.
                return resourceManager.GetString(key, _culture);
            }
            
            /// <summary>
            /// Used by every SR formatting method. The args array's positions match the placeholder
            /// numbers in the stored text.
            /// </summary>
            public static string GetString(string key, object[] args) {
                // The lookup is the same as in the single-argument overload, so culture selection
                // and fallback behave identically.
                string value = resourceManager.GetString(key, _culture);
                // string.Format is called without a provider, so numbers and other formattable
                // arguments use the thread's current culture, not _culture. A null value throws
                // ArgumentNullException, and a placeholder index past the end of args or a
                // malformed brace throws FormatException. Null entries inside args render as empty
                // text.
                value = string.Format(value, args);
                // The formatted text is returned directly and not cached, so each call formats
                // again with the arguments it was given.
                return value;
            }
        }
    }
}
