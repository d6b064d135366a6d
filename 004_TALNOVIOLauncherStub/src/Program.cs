/*
 * Starts the launcher either directly or through a copy of its own executable. Main wraps MainImpl
 * so that a failure before the unhandled-exception handler is registered still reaches
 * HandleUnhandled. MainImpl drops the COPY, NOCOPY and SHADOWCOPY switches from the arguments.
 * With COPY on a non-copy executable, it writes a sibling ".copy.exe", starts it with quoted
 * arguments and returns 255. Otherwise a copy first kills every process named NCLauncher, and
 * RunMainExe runs the "_Launcher" assembly in a new AppDomain with the remaining arguments plus
 * "/FromStub=true".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TALNOVIO.LauncherStub.Resources;

namespace TALNOVIO.LauncherStub
{
	class Program
	{
		[STAThread]
		[LoaderOptimization(LoaderOptimization.MultiDomain)]
		static int Main(string[] args)
		{
			// Set by MainImpl only after the handler is registered, so the catch below can tell
			// whether the exception will already reach HandleUnhandled through the AppDomain
			// event.
			bool handlerInstalled = false;
			try {
				return MainImpl(args, out handlerInstalled);
			}
			catch (Exception ex) {
				if (handlerInstalled) {
					// already handled
					throw;
				}
				// Failures before registration are shown directly; HandleUnhandled ends the
				// process with Environment.Exit(254).
				HandleUnhandled(null, new UnhandledExceptionEventArgs(ex, true));
			}
			return -1; // Should never get here.
		}

		static int MainImpl(string[] args, out bool handlerInstalled)
		{
			AppDomain.CurrentDomain.UnhandledException +=
				new UnhandledExceptionEventHandler(HandleUnhandled);
			handlerInstalled = true;

			string[] CommandLineArguments = new string[] { "/FromStub=true" };
			// Lowercased so the ".copy.exe" suffix checks match regardless of how the path is
			// cased; the copy is written and started from the real path.
			string currentExePath = Assembly.GetEntryAssembly().Location;
			string currentExeName = currentExePath.ToLowerInvariant();

			List<string> argsList = new List<string>();
			bool doRunFromCopy = false;
			bool shadowCopy = false;
			// Switches match regardless of case and are left out of argsList, but RunFromCopy
			// forwards the untouched args array.
			for (int i = 0; i < args.Length; i++) {
				string arg = args[i];
				switch (arg.ToUpperInvariant()) {
					case "NOCOPY":
						continue;
					case "COPY":
						doRunFromCopy = true;
						continue;
					case "SHADOWCOPY":
						shadowCopy = true;
						continue;
				}
				argsList.Add(arg);
			}

			// The started copy also receives COPY, but its name ends in ".copy.exe", so it takes
			// the else branch instead of copying again.
			if (doRunFromCopy && !currentExeName.EndsWith(".copy.exe")) {
				return RunFromCopy(args, currentExePath, shadowCopy);
			} else {
				if (currentExeName.EndsWith(".copy.exe")) {
					var allProcesses = Process.GetProcesses();
					foreach (var process in allProcesses) {
						if(process.ProcessName.Equals("NCLauncher"))
						{
							process.Kill();
						}
					}
				}

				return RunMainExe(".copy.exe", "_Launcher", CommandLineArguments, currentExeName, argsList, shadowCopy);
			}
		}

		static int RunFromCopy(string[] args, string currentExeName, bool shadowCopy)
		{
			// For example C:\App\Launcher.exe becomes C:\App\Launcher.copy.exe.
			string copyExeName = Path.ChangeExtension(currentExeName, ".copy.exe");
			try {
				if (File.Exists(copyExeName)) {
					FileInfo fi = new FileInfo(copyExeName);
					// Clearing ReadOnly lets File.Copy overwrite an earlier copy.
					fi.Attributes &= ~FileAttributes.ReadOnly;
				}
				File.Copy(currentExeName, copyExeName, true);
			}
			catch (IOException) {
				// It might be busy. We'll just use the old one.
			}
			catch (UnauthorizedAccessException) {
				// We're not allowed to write the copy.
			}
			// The extra last slot holds "noshadowcopy" when shadow copying is off and stays null
			// otherwise.
			string[] NewArgs = new string[args.Length + 1];
			for (int i = 0; i < args.Length; i++) {
				// Inner quotes are escaped before wrapping, so the argument a"b is passed as
				// "a\"b".
				NewArgs[i] = "\"" + EscapeString(args[i]) + "\"";
			}
			if (!shadowCopy) {
				NewArgs[NewArgs.Length - 1] = "noshadowcopy";
			}
			// The stub does not wait for the copy; it exits with 255 right after starting it.
			Process.Start(copyExeName, Combine(NewArgs, " "));
			return 255;
		}

		static int RunMainExe(string CopyExeSuffix, string AssemblyToExecute,
			string[] CommandLineArguments, string currentExeName, List<string> argsList, bool shadowCopy)
		{
			AppDomainSetup setup = new AppDomainSetup();
			// ShadowCopyFiles takes the string form of the flag, "True" or "False".
			setup.ShadowCopyFiles = shadowCopy.ToString();
			setup.LoaderOptimization = LoaderOptimization.MultiDomain;

			var assemblyToExecuteValue = AssemblyToExecute;

			argsList.AddRange(CommandLineArguments);

			AppDomain domain = AppDomain.CreateDomain("StubDomain",
				AppDomain.CurrentDomain.Evidence, setup);
			// Runs the entry point of the assembly named "_Launcher" inside the new domain and
			// hands its exit code back through MainImpl to Main.
			return domain.ExecuteAssemblyByName(
				assemblyToExecuteValue, AppDomain.CurrentDomain.Evidence,
				argsList.ToArray());
		}

		static void HandleUnhandled(object sender, UnhandledExceptionEventArgs args)
		{
			// Windows Forms is loaded by full name through reflection and is loaded only when an
			// error must be shown.
			AssemblyName asmName = new AssemblyName("System.Windows.Forms,Version=2.0.0.0,Culture=neutral,PublicKeyToken=b77a5c561934e089");
			Assembly winFormsAssembly = Assembly.Load(asmName);
			Type mboxType = winFormsAssembly.GetType("System.Windows.Forms.MessageBox");
			MethodInfo mboxShow = mboxType.GetMethod("Show", new Type[] { typeof(string), typeof(string) });
			mboxShow.Invoke(null, new object[] {
					SR.ErrorWindowText(args.ExceptionObject.ToString()),
					SR.ErrorWindowTitle });
			Environment.Exit(254); // 254: error will not collide with other exit codes
		}

		private static string Combine(string[] stringArray, string delimiter)
		{
			var stringBuilder = new System.Text.StringBuilder();
			// An empty array yields an empty string; otherwise the elements are joined with the
			// delimiter between them, so {"a","b"} with " " gives "a b".
			if(stringArray.Length > 0) {
				stringBuilder.Append(stringArray[0]);
			}
			for(int i = 1; i < stringArray.Length; ++i)
				stringBuilder.Append(delimiter + stringArray[i]);
			return stringBuilder.ToString();
		}

		static string EscapeString(string stringToEscape)
		{
			return stringToEscape.Replace("\"", "\\\"");
		}
	}
}
