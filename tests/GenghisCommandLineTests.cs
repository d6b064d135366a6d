using System;
using System.IO;
using Genghis;
using TALNOVIO.Launcher;
using Xunit;

namespace TALNOVIO.Tests
{
	public class GenghisCommandLineTests
	{
		[Fact]
		public void LauncherCommandLineFillsItsSwitchesFromArgsAndFile()
		{
			string file = Path.GetTempFileName();
			// Read through the "@" response file: a quoted value with spaces, and a "+" boolean
			// switch.
			File.WriteAllText(file, "/GameArgs=\"-window -x 2\"\n/Minimized+");
			var line = new CommandLine();
			// With the last argument true, /NoSuchSwitch=1 is accepted. The false call below
			// rejects it.
			line.Parse(new[] { "/LaunchGame=Game1", "/Install=Game2", "/FromStub=true", "/r=eu", "/NoSuchSwitch=1", "@" + file }, false, true);

			Assert.Equal("Game1", line.LaunchGame);
			Assert.Equal("Game2", line.Install);
			Assert.True(line.FromStub);
			Assert.Equal("eu", line.Region);
			Assert.Equal("-window -x 2", line.GameArguments);
			Assert.True(line.StartMinimized);
			// UpdateSelf is set without any switch for it.
			Assert.True(line.UpdateSelf);
			Assert.Equal(CommandLine.Task.RunNormally, line.AssignedTask);
			Assert.Throws<CommandLineParser.UsageException>(() => new CommandLine().Parse(new[] { "/NoSuchSwitch=1" }, false, false));
		}

		[Fact]
		public void SecondPatchSwitchFailsWithTheLaunchersOwnUsageException()
		{
			var line = new CommandLine();
			// The second switch is refused, and the first value stays assigned.
			var e = Assert.Throws<CommandLineParser.UsageException>(() => line.Parse("/ap=a.exe /ApplyPatch=b.exe"));

			Assert.Equal("ApplyPatch", e.Argument);
			Assert.StartsWith("Only one of the following commands", e.Message);
			Assert.Equal("a.exe", line.ApplyPatch);
			Assert.Equal(CommandLine.Task.ApplyPatch, line.AssignedTask);
		}

		[Fact]
		public void CrashReporterCommandLineParsesItsSwitchesAndKeepsDefaults()
		{
			// BranoNia.CommandLine is reached by reflection; true allows a non-public constructor.
			Type type = typeof(BranoNia.MainForm).Assembly.GetType("BranoNia.CommandLine");
			object line = Activator.CreateInstance(type, true);
			Func<string, object> field = name => type.GetField(name).GetValue(line);

			Assert.True((bool)type.GetMethod("ParseArgs").Invoke(line, new object[] {
				"/bin/BranoNia.exe /ta=/games/game.exe /cs 127.0.0.1:2121 /CrashUn=user /ue=false /game-arg" }));
			Assert.Equal("/games/game.exe", field("TargetApplication"));
			Assert.Equal("127.0.0.1:2121", field("CrashServer"));
			Assert.Equal("user", field("CrashUn"));
			Assert.False((bool)field("UseStdErr"));
			// Switches that were not given keep their defaults.
			Assert.Equal("Dumps", field("DumpFolder"));
			Assert.Equal("*.log|*.dmp", field("FileTypes"));
			Assert.Equal("", field("m_ExceptionString"));
		}
	}
}
