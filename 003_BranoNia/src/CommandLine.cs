/*
 * Parses the bootstrap launcher's switches into the public fields of this class, using the Genghis
 * CommandLineParser base, whose ValueUsage attributes map each long name and short alias to a
 * field. ParseArgs strips the surrounding quotes, splits on spaces and hands the tokens to Parse.
 * A usage error is reported through Program.Report, kept in m_ExceptionString and returned as
 * false. Launcher later reads TargetApplication, WorkingFolder and UseStdErr from the parsed
 * instance.
 */
namespace BranoNia
{
    using Genghis;

    /// <summary>
    /// Command Line to parse bootstrap options for BootStrap application
    /// </summary>
    [System.Serializable]
    [CommandLineParser.ParserUsage("BranoNia")]
    internal class CommandLine : CommandLineParser
    {
        /// <summary>
        /// Parses the incoming argument string into the command line instance.
        /// </summary>
        /// <param name="anArgString">The arg string.</param>
        /// <returns></returns>
        public bool ParseArgs(string anArgString)
        {
            // Every leading and trailing double quote is removed, so a whole command line passed
            // as one quoted string becomes plain switches. Quotes in the middle stay.
            anArgString = anArgString.TrimStart('"').TrimEnd('"');
            try
            {
                // Splitting on a single space turns repeated spaces into empty tokens and breaks a
                // value containing spaces into separate tokens.
                this.Parse(anArgString.Split(' '), true, true);
            }
            catch (UsageException e)
            {
                Program.Report(e.ToString());
                // ToString keeps the message and the stack trace, so a caller that gets false can
                // show the full reason.
                m_ExceptionString = e.ToString();
                return false;
            }

            return true;
        }

        #region Fields
        /// <summary>
        /// This is the only field marked Optional = false. Launcher.Setup accepts it only if the
        /// file exists, and Launcher.Execute forwards just the tokens after /ta= or
        /// /targetapplication= to the launched process.
        /// </summary>
        [ValueUsage("Target application to launch.", Name = "TargetApplication", AlternateName1 = "ta", Optional = false, MatchPosition = false)]
        public string TargetApplication = "";

        [ValueUsage("The folder the mini-dump and logs will be.", Name = "DumpFolder", AlternateName1 = "df", Optional = true, MatchPosition = false)]
        public string DumpFolder = "Dumps";

        [ValueUsage("A working folder.", Name = "WorkingFolder", AlternateName1 = "wf", Optional = true, MatchPosition = false)]
        public string WorkingFolder = "";

        /// <summary>
        /// This is the only field with an explicit Delimiters setting, so its value may follow the
        /// switch after either a space or an equals sign.
        /// </summary>
        [ValueUsage("remote server address[:port] to send reports to", Name = "CrashServer", AlternateName1 = "cs", Optional = true, MatchPosition = false, Delimiters = ValueDelimiters.Space | ValueDelimiters.Equals)]
        public string CrashServer = "crashreports.example";

        [ValueUsage("remote server info1", Name = "CrashUn", AlternateName1 = "cu", Optional = true, MatchPosition = false)]
        public string CrashUn = "crashdump";

        [ValueUsage("remote server info2", Name = "CrashPw", AlternateName1 = "cp", Optional = true, MatchPosition = false)]
        public string CrashPw = "<password>";

        [ValueUsage("on the remote server, this is the folder to place dumps", Name = "CrashFolder", AlternateName1 = "cf", Optional = true, MatchPosition = false)]
        public string CrashFolder = "";

        [ValueUsage("a crash file manifest file to use to package and transport to the crash server", Name = "CrashManifest", AlternateName1 = "cm", Optional = true, MatchPosition = false)]
        public string CrashManifest = "";

        /// <summary>
        /// This holds several wildcard patterns separated by '|'.
        /// </summary>
        [ValueUsage("file types to package up and send in a crash report", Name = "FileTypes", AlternateName1 = "ft", Optional = true, MatchPosition = false)]
        public string FileTypes = "*.log|*.dmp";

        [ValueUsage("prefix for the crash report filename", Name = "ReportPrefix", AlternateName1 = "rp", Optional = true, MatchPosition = false)]
        public string ReportPrefix = "priravio";

        [ValueUsage("application name to show to the user", Name = "ApplicationName", AlternateName1 = "an", Optional = true, MatchPosition = false)]
        public string ApplicationName = "Application_x0020_Name";

        /// <summary>
        /// When true, Launcher redirects the child's standard error and keeps each non-empty line
        /// in its Errors list.
        /// </summary>
        [ValueUsage("Indicates whether or not to capture the standard error output stream from the launched process", Name = "UseStdErr", AlternateName1 = "ue", Optional = true, MatchPosition = false)]
        public bool UseStdErr = true;
        #endregion

        #region Fields
        /// <summary>
        /// This field is only written when a parse fails, so it stays empty unless a parse on this
        /// instance has failed.
        /// </summary>
        public string m_ExceptionString = "";
        #endregion
    }
}
