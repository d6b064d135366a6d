/*
 * Builds a CommandLine from the launcher's arguments. When args.txt exists in the working
 * directory, a reference to it is put ahead of the real arguments. Extra game arguments are then
 * collected, and thin patcher mode is turned off when no game is named. The shorter overloads
 * chain down to the four-argument form and discard outputs the caller did not ask for. That form
 * catches every exception and then returns a fresh CommandLine with wasSuccessful false and the
 * exception's message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NC.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher {
  static partial class Program {
    public static CommandLine ParseCommandLine(string[] commandLineStr) {
      return ParseCommandLine(commandLineStr, true);
    }

    public static CommandLine ParseCommandLine(string[] commandLineStr, bool allowUnrecognized) {
      bool discard;
      return ParseCommandLine(commandLineStr, allowUnrecognized, out discard);
    }

    public static CommandLine ParseCommandLine(string[] commandLineStr, bool allowUnrecognized, out bool wasSuccessful) {
      string discard;
      return ParseCommandLine(commandLineStr, allowUnrecognized, out wasSuccessful, out discard);
    }

    public static CommandLine ParseCommandLine(string[] commandLineStr, bool allowUnrecognized, out bool wasSuccessful, out string errorMessage) {
      CommandLine commandLine = new CommandLine();
      errorMessage = null;
      try {
        List<string> args = new List<string>(commandLineStr);
        if (File.Exists("args.txt")) {
          // Inserted at index 0 so the response-file reference comes before every argument the
          // caller passed.
          args.Insert(0, "@args.txt");
        }
        commandLine.Parse(args.ToArray(), false, allowUnrecognized);
        string[] reservedExtraFields = new[] { "GameArgs", "FromStub", "StartLocation", "Url", "QAInstall", "UpdateSelf", "Minimized" };

        commandLine.MoreGameArgs = commandLine.ParseExtraArgs(args.ToArray(), "LaunchGame", reservedExtraFields);

        //if you are a thin patcher you NEED to run a game,
        if (commandLine.ThinPatcherMode && String.IsNullOrEmpty(commandLine.LaunchGame)) {
          // Thin patcher mode only makes sense with a game to start, so it is cleared rather than
          // failing the whole parse.
          commandLine.ThinPatcherMode = false;
          NC.Logging.Logger.LogError("Ignoring ThinPatcherMode because the LaunchGame parameter is blank.");
        }

        wasSuccessful = true;
      }
      catch (Exception ex) {
        Logger.LogAndSwallowException("The Launcher was called with unparsable parameters.", ex);
        // Replaced rather than kept, so callers get a default CommandLine instead of one left
        // half-filled by the failed parse.
        commandLine = new CommandLine();
        errorMessage = ex.Message;
        wasSuccessful = false;
      }
      return commandLine;
    }
  }
}
