/*
 * Declares the launcher's command-line options as a Genghis CommandLineParser subclass. Each
 * public field or property carries a usage attribute giving the option name, a short alias and
 * whether it is optional, and for flags whether on/off forms are allowed. Members marked NoUsage
 * hold backing storage or derived values and are kept out of the option set. Defaults come from
 * field initializers. The ApplyPatch setter is the only setter with logic: it records the chosen
 * task and rejects a second one, and AssignedTask exposes the result afterwards.
 */
using System;

using Genghis;

namespace TALNOVIO.Launcher
{
  [ Serializable ]
  [ CommandLineParser.ParserUsage( "NCLauncher" ) ]
  public class CommandLine : CommandLineParser
	{
		/// <summary>
		/// Names the exclusive job the launcher was asked to do. It starts as RunNormally and
		/// becomes ApplyPatch only through the ApplyPatch setter; None is never assigned in this
		/// class.
		/// </summary>
		public enum Task
		{
			None,
			ApplyPatch,
			RunNormally
		}

		/// <summary>
		/// Backing field for ApplyPatch, null until that option is set.
		/// </summary>
		[ NoUsage ]		
		String	m_applyPatch;

		/// <summary>
		/// Protected, so subclasses can read or change the task; RunNormally is the starting value
		/// that the ApplyPatch setter checks against.
		/// </summary>
		[ NoUsage ]
		protected Task	m_task = Task.RunNormally;
		
		/// <summary>
		/// No usage attribute fills this; it is read and written only through MoreGameArgs.
		/// </summary>
		[ NoUsage ]
		protected String	m_moreGameArgs = null;

		[ NoUsage ]
		bool m_startMinimized = false;

		/// <summary>
		/// Starts null because it has no initializer, like the other string options here that have
		/// no default.
		/// </summary>
		[ ValueUsage( "ID of the application to launch on startup.",
			Name = "LaunchGame",
			AlternateName1 = "la",
			Optional = true,
			MatchPosition = false )
		]
		public String LaunchGame;
			
		[ ValueUsage( "Arguments to be passed to the game after launch.",
			Name = "GameArgs",
			AlternateName1 = "ga",
			Optional = true,
			MatchPosition = false )
		]
		public String GameArguments;

    [ ValueUsage( "Start location of the stub executable",
      Name = "StartLocation",
      AlternateName1 = "sl",
      Optional = true,
      MatchPosition = false )
    ]
    public String StartLocation;
    
		/// <summary>
		/// The text is kept as given; nothing in this class checks it against culture names.
		/// </summary>
		[ ValueUsage( "The language to use for the UI. Examples: en-us, de, es, es-mx, etc. (RFC 1766 naming convention).",
			Name = "Language",
			AlternateName1 = "l",
			Optional = true,
			MatchPosition = false )
		]
		public string Language;

		[ ValueUsage( "The region to use. Possible values are us, eu, and ja",
			Name = "Region",
			AlternateName1 = "r",
			Optional = true,
			MatchPosition = false )
		]
		public String Region;

		[ ValueUsage( "The named configuration to use for this run of the Launcher.  This corresponds to the name of a directory in the \"Config\" directory.",
			Name = "ConfigurationGroup",
			AlternateName1 = "cg",
			Optional = true,
			MatchPosition = false )
		]
		public String ConfigurationGroup;
  	
		[ ValueUsage( "The name of the application's config file to use instead of NCLauncher.exe.config",
      Name = "AppConfigFile",
      AlternateName1 = "acf",
      Optional = true,
      MatchPosition = false )
    ]
    public String AppConfigFile;

		/// <summary>
		/// Defaults to true through m_updateSelf, so with AllowOnOff this option is mainly useful
		/// for turning self-update off.
		/// </summary>
		[ FlagUsage( "Should the launcher update itself.  Defaults to true.",
			Name = "UpdateSelf",
			AlternateName1 = "up",
			AllowOnOff = true,
			Optional = true,
			MatchPosition = false )
		]
		public bool UpdateSelf
    {
      get
      {
        return this.m_updateSelf;
      }
      set
      {
        this.m_updateSelf = value;
      }
    }

    /// <summary>
    /// Initialised to true, the documented default for UpdateSelf.
    /// </summary>
    [ NoUsage ]
		private bool	m_updateSelf = true;

		[ ValueUsage( "Apply specified patch file. (Example: PatchGame1.00to2.00.exe)",
			Name = "ApplyPatch",
			AlternateName1 = "ap",
			Optional = true,
			MatchPosition = false )
		]		
		public String ApplyPatch
		{
			get
			{
				return this.m_applyPatch;
			}
			set
			{
				// Any task already chosen makes this throw, including an earlier ApplyPatch. For
				// example, giving ApplyPatch twice throws on the second value, because m_task is
				// ApplyPatch by then.
				if ( this.m_task != Task.RunNormally )
				{
					throw this.GetTaskUsageException( "ApplyPatch" );
				}				
				else
				{
					// The task is switched before the path is stored, and both happen only when
					// the check passes.
					this.m_task = Task.ApplyPatch;
					this.m_applyPatch = value;
				}				
			}
		}		
		

		[ ValueUsage( "Is this running from the stub.",
			Name  = "FromStub",
			AlternateName1 = "fs",
			Optional=true,
			MatchPosition=false )	
		]
		public bool FromStub;

    [ ValueUsage( "For an InstallOnDemand game, this directory will be copied into the StartLocation before initiating a repair.",
      Name = "SpawnSource",
      AlternateName1 = "ss",
      Optional = true,
      MatchPosition = false )
    ]
    public String SpawnSource;

    /// <summary>
    /// Unlike most options, Url declares no short alias.
    /// </summary>
    [ ValueUsage( "A URL that has been passed in via a NClauncher protocol.",
			Name  = "Url",
			Optional=true,
			MatchPosition=false )	
		]
		public string Url;

    /// <summary>
    /// The alias here is the longer word QAInstaller rather than an abbreviation.
    /// </summary>
    [ FlagUsage( "Spawns the primitive QA installer.",
      Name = "QAInstall",
      AlternateName1 = "QAInstaller",
      Optional = true,
      MatchPosition = false )
    ]
    public bool QAInstaller;

    [ ValueUsage( "The base URL to use for a game's patch server.  \nLooks like 'http://game.patcher.example/Game/EN-US/'",
      Name = "GamePatchServer",
      AlternateName1 = "gps",
      Optional = true,
      MatchPosition = false )
    ]
    public String GamePatchServer;

    [ ValueUsage( "The base URL to use for the Launcher's patch server.  \nLooks like 'http://game.patcher.example/Game/EN-US/'",
      Name = "LauncherPatchServer",
      AlternateName1 = "lps",
      Optional = true,
      MatchPosition = false )
    ]
    public String LauncherPatchServer;

		[ ValueUsage( "After a restart, the launcher will pass in the version it is coming from",
			Name = "RestartedFromVersion",
			AlternateName1 = "rfv",
			Optional = true,
			MatchPosition = false )
		]
		public String RestartedFromVersion;

		[ ValueUsage( "Newer installers will pass in the version of the installer the first time the Launcher is run",
			Name = "InstallerVersion",
			AlternateName1 = "ifv",
			Optional = true,
			MatchPosition = false )
		]
		public String InstallerVersion;

		[ FlagUsage( "Should the Launcher run in test mode.",
			Name = "TestMode",
			AlternateName1 = "tm",
			Optional = true,
			AllowOnOff = true,
			MatchPosition = false )
		]
		public bool TestMode;
		
		[ FlagUsage( "Tells the Launcher to start patching the game immediately.",
			Name = "StartUpdating",
			AlternateName1 = "su",
			Optional = true,
			AllowOnOff = true,
			MatchPosition = false )
		]		
		public bool StartUpdating;

		[ FlagUsage( "Allows multiple instances of the Launcher to run.  Useful for development purposes.",
			Name = "AllowMultiple",
			AlternateName1 = "am",
			Optional = true,
			AllowOnOff = true,
			MatchPosition = false )
		]		
		public bool AllowMultiple;

    [ ValueUsage( "Game's Launcher GameID to install via the launcher",
      Name = "Install",
      AlternateName1 = "in",
      Optional = true,
      MatchPosition = false )
    ]
    public String Install;

    [ ValueUsage( "Game's Launcher GameID to uninstall via the launcher",
      Name = "Uninstall",
      AlternateName1 = "un",
      Optional = true,
      MatchPosition = false )
    ]
    public String Uninstall;

    [ FlagUsage( "Tell the launcher to uninstall all games that it has installed through the launcher (not discovered games.)",
      Name = "UninstallAll",
      AlternateName1 = "una",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool UninstallAll;

    [ FlagUsage( "Whether or not to bring up the LaunchingGameView to show the progress of a new install, used with /Install",
      Name = "ShowInstallProgress",
      AlternateName1 = "sip",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool ShowInstallProgress;

    [ FlagUsage( "Just show the patcher screen and then launch the game when it's done.",
      Name = "ThinPatcherMode",
      AlternateName1 = "tpm",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool ThinPatcherMode;

    /// <summary>
    /// Defaults to true, so BITS downloading stays on unless it is switched off.
    /// </summary>
    [ FlagUsage( "Allow the launcher to use BITS to do downloading",
      Name = "AllowBits",
      AlternateName1 = "bits",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool AllowBITSDownloading = true;

    [ FlagUsage( "Pass in to switch Launcher metrics on and off",
      Name = "AllowMetrics",
      AlternateName1 = "metrics",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool AllowMetrics;

    [ FlagUsage( "Pass in to enable simple metrics logging",
      Name = "LogMetrics",
      AlternateName1 = "lm",
      Optional = true,
      AllowOnOff = true,
      MatchPosition = false )
    ]
    public bool LogMetrics;			

		/// <summary>
		/// Read-only view of m_task; it is RunNormally unless ApplyPatch was set.
		/// </summary>
		[ NoUsage ]
		public Task AssignedTask
		{
			get
			{
				return this.m_task;
			}			
		}

		[ NoUsage ]
		public String MoreGameArgs
		{
			get
			{
				return this.m_moreGameArgs;
			}
			set
			{
				this.m_moreGameArgs = value;
			}
		}

		[ FlagUsage( "Should the launcher start minimized.  Defaults to false.",
			Name = "Minimized",
			AlternateName1 = "min",
			AllowOnOff = true,
			Optional = true,
			MatchPosition = false )
		]
		public bool StartMinimized
		{
			get
			{
				return this.m_startMinimized;
			}
			set
			{
				this.m_startMinimized = value;
			}
		}
					
		[ FlagUsage( "Wait for a previous instance of the Launcher to shut down completely before attempting to start a new one.  In general, this should only be used internally by the Launcher on restarts.",
			Name = "WaitForPreviousShutdown",
			AlternateName1 = "WaitForPreviousShutdown",
			Optional = true,
			MatchPosition = false )
		]		
		public bool WaitForPreviousShutdown;
		
		/// <summary>
		/// Builds the exception used when a second task is requested, naming the offending argument
		/// and listing the mutually exclusive commands. The caller throws it.
		/// </summary>
		protected UsageException GetTaskUsageException( string argument )
		{
			return new UsageException( argument,  
				"Only one of the following commands can be specified:" + 
				"\n\t" + "ApplyPatch" + 
				"\n\t" + "RunNormally" );
		}		
	}		
}
