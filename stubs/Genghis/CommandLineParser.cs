// Stand-in for the Genghis command-line parser (outside code that no package registry serves): only the
// members this project calls, written from its callers (001 Launcher/CommandLine.cs, 003 src/CommandLine.cs).
// It parses /Name=value (or the delimiters a switch allows), /Name, /Name+ and /Name-, short names, quoted
// values and @file into the public fields and properties of the derived class, and builds the usage text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace Genghis
{
	/// <summary>
	/// Base of a command line: the public fields and writable properties of the derived class marked
	/// [ValueUsage] or [FlagUsage] are its switches (names, description, rules); [NoUsage] marks state.
	/// </summary>
	[Serializable]
	public abstract class CommandLineParser
	{
		/// <summary>What may separate a value switch's name from its value.</summary>
		[Flags]
		public enum ValueDelimiters
		{
			Equals = 1,
			Colon = 2,
			Space = 4
		}

		/// <summary>Names the program in the usage text.</summary>
		[AttributeUsage(AttributeTargets.Class)]
		public class ParserUsageAttribute : Attribute
		{
			public ParserUsageAttribute(string name) { Name = name; }
			public string Name { get; }
		}

		/// <summary>The part both switch kinds share.</summary>
		public abstract class UsageAttribute : Attribute
		{
			protected UsageAttribute(string description) { Description = description; }
			public string Description { get; }
			public string Name { get; set; }
			public string AlternateName1 { get; set; }
			public bool Optional { get; set; } = true;
			public bool MatchPosition { get; set; }
		}

		/// <summary>A switch that takes a value: /Name=value (or the delimiters given).</summary>
		[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
		public class ValueUsageAttribute : UsageAttribute
		{
			public ValueUsageAttribute(string description) : base(description) { }
			public ValueDelimiters Delimiters { get; set; } = ValueDelimiters.Equals | ValueDelimiters.Colon;
		}

		/// <summary>An on/off switch: /Name or /Name+ sets it, /Name- clears it.</summary>
		[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
		public class FlagUsageAttribute : UsageAttribute
		{
			public FlagUsageAttribute(string description) : base(description) { }
			/// <summary>Shows the +/- forms in the usage text.</summary>
			public bool AllowOnOff { get; set; }
		}

		/// <summary>Marks a member that is state, not a switch.</summary>
		[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
		public class NoUsageAttribute : Attribute
		{
		}

		/// <summary>A command line that breaks the switches' rules; ToString adds the usage text.</summary>
		public class UsageException : Exception
		{
			public UsageException(string argument, string message) : base(message) { Argument = argument; }
			public string Argument { get; }
			internal string Usage;

			public override string ToString()
			{
				return GetType().FullName + ": " + Argument + ": " + Message
					+ (string.IsNullOrEmpty(Usage) ? "" : Environment.NewLine + Usage);
			}
		}

		private class Switch
		{
			public MemberInfo Member;
			public Type Type;
			public UsageAttribute Usage;
			public string[] Names;
			public bool IsFlag;

			public void Set(object target, object value)
			{
				FieldInfo field = Member as FieldInfo;
				if (field != null)
					field.SetValue(target, value);
				else
					((PropertyInfo)Member).SetValue(target, value, null);
			}
		}

		/// <summary>Splits commandLine as a program's arguments (quotes group and are removed) and parses
		/// them; nothing unrecognized is allowed.</summary>
		public void Parse(string commandLine)
		{
			Parse(Tokenize(commandLine).ToArray(), false, false);
		}

		/// <summary>Parses args into this instance. ignoreFirstArg skips the program path that leads a whole
		/// command line; allowUnrecognized lets unknown switches and plain words pass.</summary>
		public void Parse(string[] args, bool ignoreFirstArg, bool allowUnrecognized)
		{
			List<Switch> switches = GetSwitches();
			List<Switch> seen = new List<Switch>();
			try
			{
				List<string> list = Expand(args, ignoreFirstArg ? 1 : 0);
				for (int i = 0; i < list.Count; i++)
				{
					string arg = list[i];
					if (arg.Length == 0)
						continue;

					string rest;
					Switch s = Find(switches, arg, out rest);
					object value = null;
					if (s != null && s.IsFlag)
					{
						if (rest.Length == 0 || rest == "+")
							value = true;
						else if (rest == "-")
							value = false;
						else if (rest[0] == '=' || rest[0] == ':')
							value = Convert(s, arg, rest.Substring(1));
						else
							s = null;
					}
					else if (s != null)
					{
						ValueDelimiters delimiters = ((ValueUsageAttribute)s.Usage).Delimiters;
						if (rest.Length > 0 && ((rest[0] == '=' && (delimiters & ValueDelimiters.Equals) != 0)
							|| (rest[0] == ':' && (delimiters & ValueDelimiters.Colon) != 0)))
							value = Convert(s, arg, rest.Substring(1));
						else if (rest.Length == 0 && (delimiters & ValueDelimiters.Space) != 0 && i + 1 < list.Count)
							value = Convert(s, arg, list[++i]);
						else if (rest.Length == 0)
							throw new UsageException(arg, "A value is missing.");
						else
							s = null;
					}

					if (s == null)
					{
						if (allowUnrecognized)
							continue;
						throw new UsageException(arg, "Unrecognized argument.");
					}

					try
					{
						s.Set(this, value);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					seen.Add(s);
				}

				foreach (Switch s in switches)
				{
					if (!s.Usage.Optional && !seen.Contains(s))
						throw new UsageException(s.Names[0], "This argument is required.");
				}
			}
			catch (UsageException e)
			{
				e.Usage = BuildUsage(switches);
				throw;
			}
		}

		/// <summary>Returns the arguments that follow the switch named afterName, quoted where they hold
		/// spaces and joined by spaces, leaving out switches named in reservedNames; null when there are none.</summary>
		public string ParseExtraArgs(string[] args, string afterName, string[] reservedNames)
		{
			List<Switch> switches = GetSwitches();
			List<string> extra = new List<string>();
			bool hit = false;
			foreach (string arg in Expand(args, 0))
			{
				string rest;
				Switch s = Find(switches, arg, out rest);
				if (!hit)
				{
					hit = s != null && Array.Exists(s.Names, n => Same(n, afterName));
					continue;
				}

				string name = SwitchName(arg);
				bool reserved = Array.Exists(reservedNames, r => Same(r, name)
					|| (s != null && Array.Exists(s.Names, n => Same(n, r))));
				if (!reserved && arg.Length > 0)
					extra.Add(arg.IndexOf(' ') >= 0 ? "\"" + arg + "\"" : arg);
			}
			return extra.Count > 0 ? string.Join(" ", extra.ToArray()) : null;
		}

		private List<Switch> GetSwitches()
		{
			List<Switch> switches = new List<Switch>();
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			List<MemberInfo> members = new List<MemberInfo>(GetType().GetFields(flags));
			foreach (PropertyInfo p in GetType().GetProperties(flags))
			{
				if (p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
					members.Add(p);
			}

			foreach (MemberInfo member in members)
			{
				if (member.IsDefined(typeof(NoUsageAttribute), true))
					continue;
				Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
				UsageAttribute usage = (UsageAttribute)Attribute.GetCustomAttribute(member, typeof(UsageAttribute), true);
				if (usage == null)
					continue;
				List<string> names = new List<string>();
				foreach (string n in new[] { usage.Name ?? member.Name, usage.AlternateName1 })
				{
					if (!string.IsNullOrEmpty(n) && !names.Exists(x => Same(x, n)))
						names.Add(n);
				}
				switches.Add(new Switch { Member = member, Type = type, Usage = usage, Names = names.ToArray(),
					IsFlag = usage is FlagUsageAttribute });
			}
			return switches;
		}

		/// <summary>The switch a "/name..." argument names (first match, letter case ignored), with the text
		/// after the name in rest; null for anything else.</summary>
		private static Switch Find(List<Switch> switches, string arg, out string rest)
		{
			string name = SwitchName(arg);
			rest = name == null ? null : arg.Substring(1 + name.Length);
			if (string.IsNullOrEmpty(name))
				return null;
			return switches.Find(s => Array.Exists(s.Names, n => Same(n, name)));
		}

		private static string SwitchName(string arg)
		{
			if (arg.Length < 2 || arg[0] != '/')
				return null;
			int end = 1;
			while (end < arg.Length && (char.IsLetterOrDigit(arg[end]) || arg[end] == '_'))
				end++;
			return arg.Substring(1, end - 1);
		}

		private static bool Same(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		private static object Convert(Switch s, string arg, string text)
		{
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			if (s.Type == typeof(string))
				return text;
			try
			{
				return TypeDescriptor.GetConverter(s.Type).ConvertFromInvariantString(text);
			}
			catch (Exception e)
			{
				throw new UsageException(arg, "'" + text + "' is not a valid " + s.Type.Name + " value (" + e.Message + ").");
			}
		}

		/// <summary>Copies args from index start, replacing each @file by the arguments the file holds.</summary>
		private static List<string> Expand(string[] args, int start)
		{
			List<string> list = new List<string>();
			for (int i = start; i < args.Length; i++)
			{
				string arg = args[i] ?? "";
				if (arg.Length > 1 && arg[0] == '@')
				{
					string text;
					try
					{
						text = File.ReadAllText(arg.Substring(1));
					}
					catch (Exception e)
					{
						throw new UsageException(arg, "The argument file cannot be read (" + e.Message + ").");
					}
					list.AddRange(Expand(Tokenize(text).ToArray(), 0));
				}
				else
				{
					list.Add(arg);
				}
			}
			return list;
		}

		/// <summary>Splits text at white space outside double quotes; the quotes themselves are dropped.</summary>
		private static List<string> Tokenize(string text)
		{
			List<string> tokens = new List<string>();
			StringBuilder token = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in text ?? "")
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (any)
						tokens.Add(token.ToString());
					token.Length = 0;
					any = false;
				}
				else
				{
					token.Append(c);
					any = true;
				}
			}
			if (any)
				tokens.Add(token.ToString());
			return tokens;
		}

		private string BuildUsage(List<Switch> switches)
		{
			ParserUsageAttribute parser = (ParserUsageAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ParserUsageAttribute), true);
			StringBuilder line = new StringBuilder("Usage: " + (parser != null ? parser.Name : GetType().Name));
			StringBuilder details = new StringBuilder();
			foreach (Switch s in switches)
			{
				List<string> forms = new List<string>();
				foreach (string name in s.Names)
				{
					if (!s.IsFlag)
					{
						ValueDelimiters d = ((ValueUsageAttribute)s.Usage).Delimiters;
						forms.Add("/" + name + ((d & ValueDelimiters.Equals) != 0 ? "=" : (d & ValueDelimiters.Colon) != 0 ? ":" : " ") + "<value>");
					}
					else
					{
						forms.Add("/" + name + (((FlagUsageAttribute)s.Usage).AllowOnOff ? "[+|-]" : ""));
					}
				}
				line.Append(s.Usage.Optional ? " [" + forms[0] + "]" : " " + forms[0]);
				details.AppendLine();
				details.Append("  " + string.Join(", ", forms.ToArray()));
				if (!string.IsNullOrEmpty(s.Usage.Description))
					details.AppendLine().Append("      " + s.Usage.Description.Replace("\n", Environment.NewLine + "      "));
			}
			line.Append(" [@file]");
			return line.ToString() + Environment.NewLine + details.ToString();
		}
	}
}
