// Example: opens two launcher-server sessions (accounts 1 and 2, tokens 111 and 222), presents their
// tokens, sends a tell from the first alias to the second, and prints what each side received.
// Usage: ChatTellExample <host> <port>
using System;
using System.Threading;
using LauncherServerClientLib;

class Program
{
	static LauncherServerSession Connect(string name, string host, int port, int account, uint token, AutoResetEvent step)
	{
		var session = new LauncherServerSession();
		session.Opened += () => { Console.WriteLine(name + ": opened"); step.Set(); };
		session.OpenFailed += (reason, code) => { Console.WriteLine(name + ": open failed, " + reason); Environment.Exit(1); };
		session.PresentAuthorizationTokenResultReceived += result => Console.WriteLine(name + ": token " + result);
		session.ChatAliasLoggedIn += (alias, friends, requested, requesting) => { Console.WriteLine(name + ": logged in as " + alias); step.Set(); };
		session.ChatTellReceived += (from, text) => { Console.WriteLine(name + ": tell from " + from + ": " + text); step.Set(); };
		session.SendChatTellResultReceived += (to, text, result) => Console.WriteLine(name + ": tell to " + to + " " + result);
		session.Open(host, port, false);
		step.WaitOne(10000);
		session.PresentAuthorizationToken(account, 0, token);
		step.WaitOne(10000);
		return session;
	}

	static void Main(string[] args)
	{
		var step = new AutoResetEvent(false);
		LauncherServerSession first = Connect("first", args[0], int.Parse(args[1]), 1, 111, step);
		LauncherServerSession second = Connect("second", args[0], int.Parse(args[1]), 2, 222, step);
		first.SendChatTell("bob", "hello bob");
		step.WaitOne(10000);
		Thread.Sleep(200);
		first.Close();
		second.Close();
	}
}
