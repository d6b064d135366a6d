using System;
using System.Collections.Concurrent;
using LauncherServerClientLib;
using LauncherServerStandIn;
using Xunit;

namespace TALNOVIO.Tests
{
	public class LauncherServerSessionTests : IDisposable
	{
		readonly LauncherServer m_server = new LauncherServer(0);
		// What each client saw, in order, as text.
		readonly BlockingCollection<string> m_ann = new BlockingCollection<string>(), m_bob = new BlockingCollection<string>();

		public LauncherServerSessionTests()
		{
			m_server.AddAccount(1, 111, "ann");
			m_server.AddAccount(2, 222, "bob");
			m_server.Start();
		}

		public void Dispose() { m_server.Stop(); }

		LauncherServerSession Open(BlockingCollection<string> seen)
		{
			// Handlers go on before Open is called, so no event from the connection can fire
			// before its handler is there to record a line.
			var session = new LauncherServerSession();
			session.Opened += () => seen.Add("opened");
			session.PresentAuthorizationTokenResultReceived += r => seen.Add("token " + r);
			session.ChatAliasLoggedIn += (alias, friends, requested, requesting) => seen.Add("in " + alias);
			session.SendChatTellResultReceived += (to, text, r) => seen.Add("tell " + to + " " + r);
			session.ChatTellReceived += (from, text) => seen.Add("told " + from + ": " + text);
			session.RequestFriendResultReceived += (target, r) => seen.Add("request " + target + " " + r);
			session.FriendRequested += source => seen.Add("requested by " + source);
			session.AcceptFriendResultReceived += (source, r) => seen.Add("accept " + source + " " + r);
			session.FriendAccepted += target => seen.Add("accepted by " + target);
			session.Closed += () => seen.Add("closed");
			session.Open("127.0.0.1", m_server.Port, false);
			Assert.Equal("opened", Next(seen));
			return session;
		}

		LauncherServerSession LogIn(BlockingCollection<string> seen, int account, uint token, string alias)
		{
			LauncherServerSession session = Open(seen);
			// The account and token must match a pair the constructor registered (1 with 111, 2
			// with 222); the second argument is 0 in every test.
			session.PresentAuthorizationToken(account, 0, token);
			Assert.Equal("token Success", Next(seen));
			Assert.Equal("in " + alias, Next(seen));
			return session;
		}

		static string Next(BlockingCollection<string> seen)
		{
			string item;
			// Waits up to 10000 ms for the next line; if none comes, the test fails with "nothing
			// arrived" instead of blocking forever.
			Assert.True(seen.TryTake(out item, 10000), "nothing arrived");
			return item;
		}

		[Fact]
		public void TellReachesTheOtherAliasAndAnUnknownAliasFails()
		{
			LauncherServerSession ann = LogIn(m_ann, 1, 111, "ann");
			LogIn(m_bob, 2, 222, "bob");
			ann.SendChatTell("bob", "hello");
			Assert.Equal("told ann: hello", Next(m_bob));
			Assert.Equal("tell bob Success", Next(m_ann));
			ann.SendChatTell("nobody", "hello");
			Assert.Equal("tell nobody Failure", Next(m_ann));
		}

		[Fact]
		public void ATellAsLongAsTheSenderAllowsArrivesAndTheResultTooLongToSendHoldsUpNoLaterMessage()
		{
			LauncherServerSession ann = LogIn(m_ann, 1, 111, "ann");
			LogIn(m_bob, 2, 222, "bob");
			// Its body fills the 4096 bytes the sender allows; the result, which repeats it, is one byte more.
			string text = new string('x', 4096 - 11);
			ann.SendChatTell("bob", text);
			Assert.Equal("told ann: " + text, Next(m_bob));
			ann.SendChatTell("bob", "hi");
			Assert.Equal("told ann: hi", Next(m_bob));
			// Nothing has been taken from ann's queue since her login, so this being its next line
			// shows the long tell put no line ahead of the result for "hi".
			Assert.Equal("tell bob Success", Next(m_ann));
		}

		[Fact]
		public void FriendRequestThenAcceptShowsOnBothSides()
		{
			LauncherServerSession ann = LogIn(m_ann, 1, 111, "ann");
			LauncherServerSession bob = LogIn(m_bob, 2, 222, "bob");
			ann.RequestFriend("bob");
			Assert.Equal("requested by ann", Next(m_bob));
			Assert.Equal("request bob Success", Next(m_ann));
			bob.AcceptFriend("ann");
			Assert.Equal("accepted by bob", Next(m_ann));
			Assert.Equal("accept ann Success", Next(m_bob));
		}

		[Fact]
		public void WrongTokenIsRefusedAndClosesTheSession()
		{
			LauncherServerSession ann = Open(m_ann);
			// 999 matches neither registered token, so the server answers InvalidToken and the
			// session's Closed event follows.
			ann.PresentAuthorizationToken(1, 0, 999);
			Assert.Equal("token InvalidToken", Next(m_ann));
			Assert.Equal("closed", Next(m_ann));
		}

		[Fact]
		public void TellBeforeTokenGetsTokenNotPresented()
		{
			LauncherServerSession ann = Open(m_ann);
			ann.SendChatTell("bob", "hello");
			Assert.Equal("tell bob AuthorizationTokenNotPresented", Next(m_ann));
			Assert.Equal("closed", Next(m_ann));
			// Once Closed has been queued, the session also reports its state as Closed.
			Assert.Equal(SessionState.Closed, ann.SessionState);
		}
	}
}
