/*
 * Entry point of the launcher process. It starts logging, installs global exception handlers and
 * parses the command line, then stops unless the stub flag is set. Otherwise it runs a
 * SingleInstanceLauncherApp under a mutex name built from a fixed prefix plus a hex tag of the
 * user name. A program registered through RunProgramOnShutdown is started after app.Run returns.
 * The exit code is ExitCode.NotRunFromStub on the early return, and otherwise
 * Environment.ExitCode, which both catch blocks raise from 0 to 1.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher {
  static partial class Program {
    public const string OriginalAppFilename = "NCLauncher.exe";
    public const string OriginalActualExeFilename = "_Launcher.exe";

    public static string FullOriginalActualExeFilename {
      get { return Path.Combine(TALNOVIO.Utilities.SystemUtilities.GetOriginalAppDirectory(), OriginalActualExeFilename); }
    }

    public static string FullLauncherFilename {
      get { return Path.Combine(TALNOVIO.Utilities.SystemUtilities.GetOriginalAppDirectory(), OriginalAppFilename); }
    }

    public const string MutexName = @"A3302481-43B9-46ac-9170-";
    public static readonly TALNOVIO.Patcher.PatcherProductID LauncherProductID = new TALNOVIO.Patcher.PatcherProductID("NCLauncher", "Main");
    public static readonly System.Threading.Thread MainThread = System.Threading.Thread.CurrentThread;

    [STAThread] // needed for COM Interop
    static int Main(string[] args) {
      try {
        SingleInstanceLauncherApp.LogStart(Environment.GetCommandLineArgs());
      } catch (System.Security.SecurityException ex) {
        NC.Logging.Logger.LogAndSwallowException("There was an error while initializing the logging.", ex);

        // A SecurityException while starting the log is reported in a modal error dialog, with
        // error code 74, saying the application directory lacks write permission.
        LauncherErrorForm form = new LauncherErrorForm();
        form.Text = TALNOVIO.Launcher.Resources.SR.GenericErrorWindowHeadline;
        form.HeadlineText = TALNOVIO.Launcher.Resources.SR.GenericErrorWindowHeadline;
        form.FriendlyText = TALNOVIO.Launcher.Resources.SR.ErrorNoWritePermissionsInDirectory(TALNOVIO.Utilities.SystemUtilities.GetOriginalAppDirectory());
        form.ErrorCode = 74;
        form.ForceExit = true;
        form.ShowDialog();
      }
      NC.Logging.Logger.LogInformation("Starting _Launcher...");

      CustomExceptionHandler exhandler = new CustomExceptionHandler();
      // Registered before parsing, so that later unhandled failures on UI threads and in the
      // AppDomain reach CustomExceptionHandler.
      Application.ThreadException += exhandler.AppThreadExceptionHandler;
      AppDomain.CurrentDomain.UnhandledException += exhandler.AppUnhandledExceptionHandler;
      System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;

      CleanUpArguments(ref args);
      NC.Logging.Logger.LogInformation("--- Parsing Command Line ---");
      bool successfulParse;
      string errorMessage;
      CommandLine commandLine = ParseCommandLine(args, true, out successfulParse, out errorMessage);
      // A failed parse is only logged. Execution continues with the default CommandLine that was
      // returned, and its FromStub value then decides the early exit below.
      if (!successfulParse) {
        String logMessage = TALNOVIO.Launcher.Resources.SR.ErrorParsingCommandLine(TALNOVIO.Utilities.StringUtilities.Combine(args),
          errorMessage);
        NC.Logging.Logger.LogError(logMessage);
      }
      else {
        NC.Logging.Logger.LogInformation("--- Command Line Parsed---");
      }

      // Without the FromStub flag, the launcher shows an error and returns ExitCode.NotRunFromStub
      // (3) without creating the app.
      if (!commandLine.FromStub) {
        NC.Logging.Logger.LogError("!!! Launcher Not Started From Stub !!!");
        string text = TALNOVIO.Launcher.Resources.SR.NotRunningFromStubText(OriginalAppFilename);
        NC.Logging.Logger.LogError(text);
        LauncherMessageBox.Show(text, TALNOVIO.Launcher.Resources.SR.NotRunningFromStubCaption, MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return (int)ExitCode.NotRunFromStub;
      }


      // we take this exception inside main because otherwise we won't get an app context
      try {
        NC.Logging.Logger.LogInformation("--- Setting Up Application Data ---");

        System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime = TimeSpan.FromHours(4);
        System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime = TimeSpan.FromHours(4.1);

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        NC.Logging.Logger.LogInformation("--- Initializing Launcher App ---");
        SingleInstanceLauncherApp app = new SingleInstanceLauncherApp();
        NC.Logging.Logger.LogInformation("--- Creating User Mutex ---");
        string mutexName = MutexName;
        // For example, user "bob" gives 62, 6f, 62, so the name is MutexName + "626f62". Because
        // of this per-user suffix, different users get different mutexes.
        mutexName += ConvertUserToHex(SystemInformation.UserName.ToString());
        app.Run(commandLine, mutexName);

        // Runs only if RunProgramOnShutdown was called and app.Run returned without throwing.
        if (!string.IsNullOrEmpty(s_programToRunOnShutdown)) {
          System.Diagnostics.Process.Start(s_programToRunOnShutdown, s_shutdownProgramArguments);
        }
      }
      catch (TargetInvocationException targInvEx) {
        NC.Logging.Logger.LogAndSwallowException(targInvEx);
        // The wrapper is unwrapped so the user sees the message of the exception thrown inside the
        // invoked method.
        LauncherErrorUtilities.DisplayError(targInvEx.InnerException.Message);

        //default to failure code.
        if (Environment.ExitCode == 0) {
          Environment.ExitCode = 1;
        }
      }
      catch (Exception ex) {
        // This catch is useful for debugging, however some exceptions are swallowed in Mono.
        // such as exceptions thrown from above.
        NC.Logging.Logger.LogAndSwallowException(ex);
        LauncherErrorUtilities.DisplayError(ex.Message);

        //default to failure code.
        if (Environment.ExitCode == 0) {
          Environment.ExitCode = 1;
        }
      }
      NC.Logging.Logger.LogInformation("Exiting with code: " + Environment.ExitCode);
      return Environment.ExitCode;
    }

    private static void CleanUpArguments(ref string[] args) {
      // Mono asserts if '+' is passed in, even though it accepts it fine
      for (int i = 0; i < args.Length; i++) {
        // Rewrites "/fromstub+" in any letter case to the equivalent "/FromStub=true", in place,
        // before parsing.
        if (String.Equals(args[i], "/fromstub+", StringComparison.OrdinalIgnoreCase)) {
          args[i] = "/FromStub=true";
        }
      }
    }

    public enum ExitCode {
      Success = 0,
      RestartingDueToUpdate = 1,
      BadCommandLineParameters = 2,
      NotRunFromStub = 3,
      ThinModeErrorOnLaunch = 4,
    }

    static string s_programToRunOnShutdown = null;
    static string s_shutdownProgramArguments = null;

    /// <summary>
    /// Holds a single program: a later call overwrites an earlier one, and Main starts it only
    /// after app.Run has finished.
    /// </summary>
    public static void RunProgramOnShutdown(string filename, string arguments) {
      s_programToRunOnShutdown = filename;
      s_shutdownProgramArguments = arguments;
    }

    /// <summary>
    /// Creates a user tag from the current username
    /// </summary>
    public static string ConvertUserToHex(string asciiString) {
      string sHexValue = "";
      string sAsciiString = asciiString;
      char cAsciiChar;
      int iTmpValue;
      for (int i = 0; i < sAsciiString.Length; i++) {
        cAsciiChar = sAsciiString[i];

          iTmpValue = cAsciiChar;
          // Each character becomes its UTF-16 code in lowercase hex, padded to at least two
          // digits, so 'a' (97) gives "61". Codes above 255 give three or four digits.
          sHexValue += String.Format("{0:x2}", Convert.ToUInt32(Convert.ToString(iTmpValue)));
      }

      // Only the first 12 hex digits are kept. A seven-letter ASCII name gives 14 digits and loses
      // the pair for its last letter.
      if (sHexValue.Length > 12) {
        //truncate to 12 characters
        sHexValue = sHexValue.Remove(12);}

      return sHexValue;
    }
  }
}
