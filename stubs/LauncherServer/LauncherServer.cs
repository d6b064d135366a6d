// Stand-in for the launcher's chat server: a game service that can't be had here. It speaks the
// client's own protocol through PeldeFen.MessageSession and the LauncherServerClientMessagesLib
// classes, on 127.0.0.1 only, and answers from its own state: accounts (id, token, chat alias),
// who is online, friend lists, pending friend requests and statuses. No TLS.
// Start: LauncherServer <port> <accountId>:<token>[:<alias>] ...
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using LauncherServerClientMessagesLib;
using PeldeFen;

namespace LauncherServerStandIn
{
	public class LauncherServer
	{
		class Account
		{
			public uint Token;
			public string Alias;
			public List<string> Friends = new List<string>();
			public List<string> Requesting = new List<string>(); // aliases asking this one
			public MessageEnum_ChatCharacterStatus Status = MessageEnum_ChatCharacterStatus.Offline;
		}

		class Client
		{
			public MessageSession Session;
			public bool ProtocolChecked;
			public Account Account;
		}

		readonly Dictionary<int, Account> m_accounts = new Dictionary<int, Account>();
		readonly Dictionary<string, Client> m_online = new Dictionary<string, Client>();
		readonly TcpListener m_listener;

		public LauncherServer(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

		public void AddAccount(int accountId, uint token, string alias)
		{
			m_accounts[accountId] = new Account { Token = token, Alias = alias };
		}

		public void Start()
		{
			m_listener.Start();
			m_listener.BeginAcceptSocket(Accepted, null);
		}

		public void Stop()
		{
			m_listener.Stop();
		}

		static void Main(string[] args)
		{
			var server = new LauncherServer(int.Parse(args[0]));
			for (int i = 1; i < args.Length; i++) {
				string[] parts = args[i].Split(':');
				server.AddAccount(int.Parse(parts[0]), uint.Parse(parts[1]), parts.Length > 2 ? parts[2] : null);
			}
			server.Start();
			Console.WriteLine("Launcher server stand-in on 127.0.0.1:" + server.Port);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		void Accepted(IAsyncResult result)
		{
			Socket socket;
			try {
				socket = m_listener.EndAcceptSocket(result);
			}
			catch (ObjectDisposedException) {
				return;
			}
			m_listener.BeginAcceptSocket(Accepted, null);

			var client = new Client { Session = new MessageSession(socket, new MultisizeBufferPool()) };
			client.Session.MaximumMessageSizeInBytes = 4096;
			client.Session.Disconnected += delegate { lock (this) { if (client.Account != null && client.Account.Alias != null) m_online.Remove(client.Account.Alias); } };
			IMessage[] requests = {
				new Message_CheckProtocolVersion(), new Message_PresentAuthorizationToken(), new Message_SendChatTell(),
				new Message_RequestFriend(), new Message_AcceptFriend(), new Message_RejectFriend(), new Message_RemoveFriend(),
				new Message_SetChatAliasStatus(), new Message_CreateAccount(), new Message_IsChatAliasAvailable(), new Message_Keepalive() };
			foreach (IMessage request in requests)
				client.Session.RegisterMessageHandler(request, delegate(IMessageSession s, IMessage m) { lock (this) Handle(client, m); });
			client.Session.StartMessageFlow();
		}

		void Handle(Client client, IMessage message)
		{
			if (message is Message_CheckProtocolVersion) {
				var check = (Message_CheckProtocolVersion)message;
				var answer = new Message_CheckProtocolVersionResult { Result = MessageEnum_CheckProtocolVersionResult.Success };
				if (client.ProtocolChecked)
					answer.Result = MessageEnum_CheckProtocolVersionResult.AlreadyChecked;
				else if (check.ProtocolVersionMajor != 1 || check.ProtocolVersionMinor != 0)
					answer.Result = MessageEnum_CheckProtocolVersionResult.InvalidVersion;
				client.ProtocolChecked |= answer.Result == MessageEnum_CheckProtocolVersionResult.Success;
				client.Session.SendMessage(answer);
			}
			else if (message is Message_PresentAuthorizationToken)
				PresentToken(client, (Message_PresentAuthorizationToken)message);
			else if (message is Message_Keepalive) {
			}
			else if (client.Account == null)
				client.Session.SendMessage(NotAuthorized(message));
			else
				HandleChat(client, client.Account, message);
		}

		void PresentToken(Client client, Message_PresentAuthorizationToken present)
		{
			Account account;
			var answer = new Message_PresentAuthorizationTokenResult { Result = MessageEnum_PresentAuthorizationTokenResult.Success };
			if (!client.ProtocolChecked)
				answer.Result = MessageEnum_PresentAuthorizationTokenResult.ProtocolNotChecked;
			else if (client.Account != null)
				answer.Result = MessageEnum_PresentAuthorizationTokenResult.AlreadyPresentedToken;
			else if (!m_accounts.TryGetValue(present.AccountId, out account) || account.Token != present.AuthorizationToken)
				answer.Result = MessageEnum_PresentAuthorizationTokenResult.InvalidToken;
			else
				client.Account = account;
			client.Session.SendMessage(answer);
			if (answer.Result != MessageEnum_PresentAuthorizationTokenResult.Success)
				return;
			if (client.Account.Alias == null)
				client.Session.SendMessage(new Message_AccountRequired());
			else
				LogIn(client);
		}

		void LogIn(Client client)
		{
			Account account = client.Account;
			m_online[account.Alias] = client;
			account.Status = MessageEnum_ChatCharacterStatus.Available;
			var requested = new List<string>();
			foreach (Account other in m_accounts.Values)
				if (other.Requesting.Contains(account.Alias))
					requested.Add(other.Alias);
			client.Session.SendMessage(new Message_ChatAliasLoggedIn {
				ChatAlias = account.Alias, Friends = new List<string>(account.Friends),
				RequestedFriends = requested, RequestingFriends = new List<string>(account.Requesting) });
		}

		Account FindAlias(string alias)
		{
			foreach (Account account in m_accounts.Values)
				if (account.Alias == alias)
					return account;
			return null;
		}

		void SendTo(string alias, IMessage message)
		{
			Client target;
			if (m_online.TryGetValue(alias, out target))
				target.Session.SendMessage(message);
		}

		void HandleChat(Client client, Account me, IMessage message)
		{
			IMessageSession session = client.Session;
			if (message is Message_SendChatTell) {
				var tell = (Message_SendChatTell)message;
				bool online = me.Alias != null && m_online.ContainsKey(tell.ToChatAlias);
				if (online)
					SendTo(tell.ToChatAlias, new Message_ChatTellReceived { FromChatAlias = me.Alias, Message = tell.Message });
				session.SendMessage(new Message_SendChatTellResult { ToChatAlias = tell.ToChatAlias, Message = tell.Message,
					Result = online ? MessageEnum_SendChatTellResult.Success : MessageEnum_SendChatTellResult.Failure });
			}
			else if (message is Message_RequestFriend) {
				string target = ((Message_RequestFriend)message).TargetChatAlias;
				Account other = FindAlias(target);
				bool ok = other != null && other != me && !me.Friends.Contains(target) && !other.Requesting.Contains(me.Alias);
				if (ok) {
					other.Requesting.Add(me.Alias);
					SendTo(target, new Message_FriendRequested { SourceChatAlias = me.Alias });
				}
				session.SendMessage(new Message_RequestFriendResult { TargetChatAlias = target,
					Result = ok ? MessageEnum_RequestFriendResult.Success : MessageEnum_RequestFriendResult.Failure });
			}
			else if (message is Message_AcceptFriend) {
				string source = ((Message_AcceptFriend)message).SourceChatAlias;
				bool ok = me.Requesting.Remove(source);
				if (ok) {
					me.Friends.Add(source);
					FindAlias(source).Friends.Add(me.Alias);
					SendTo(source, new Message_FriendAccepted { TargetChatAlias = me.Alias });
				}
				session.SendMessage(new Message_AcceptFriendResult { SourceChatAlias = source,
					Result = ok ? MessageEnum_AcceptFriendResult.Success : MessageEnum_AcceptFriendResult.Failure });
			}
			else if (message is Message_RejectFriend) {
				string source = ((Message_RejectFriend)message).SourceChatAlias;
				bool ok = me.Requesting.Remove(source);
				if (ok)
					SendTo(source, new Message_FriendRejected { TargetChatAlias = me.Alias });
				session.SendMessage(new Message_RejectFriendResult { SourceChatAlias = source,
					Result = ok ? MessageEnum_RejectFriendResult.Success : MessageEnum_RejectFriendResult.Failure });
			}
			else if (message is Message_RemoveFriend) {
				string target = ((Message_RemoveFriend)message).TargetChatAlias;
				bool ok = me.Friends.Remove(target);
				if (ok) {
					FindAlias(target).Friends.Remove(me.Alias);
					SendTo(target, new Message_FriendRemoved { SourceChatAlias = me.Alias });
				}
				session.SendMessage(new Message_RemoveFriendResult { TargetChatAlias = target,
					Result = ok ? MessageEnum_RemoveFriendResult.Success : MessageEnum_RemoveFriendResult.Failure });
			}
			else if (message is Message_SetChatAliasStatus) {
				var set = (Message_SetChatAliasStatus)message;
				bool ok = set.SourceChatAlias == me.Alias;
				if (ok) {
					me.Status = set.SourceCharacterStatus;
					foreach (string friend in me.Friends)
						SendTo(friend, new Message_ChatAliasStatusNotification { SourceChatAlias = me.Alias,
							SourceCharacterStatus = set.SourceCharacterStatus, StatusMessage = set.StatusMessage });
				}
				session.SendMessage(new Message_SetChatAliasStatusResult { SourceChatAlias = set.SourceChatAlias,
					SourceCharacterStatus = set.SourceCharacterStatus, StatusMessage = set.StatusMessage,
					Result = ok ? MessageEnum_SetChatAliasStatusResult.Success : MessageEnum_SetChatAliasStatusResult.Failure });
			}
			else if (message is Message_IsChatAliasAvailable) {
				string alias = ((Message_IsChatAliasAvailable)message).SourceChatAlias;
				session.SendMessage(new Message_IsChatAliasAvailableResult { SourceChatAlias = alias,
					Result = FindAlias(alias) == null ? MessageEnum_IsChatAliasAvailableResult.Yes : MessageEnum_IsChatAliasAvailableResult.No });
			}
			else if (message is Message_CreateAccount) {
				string alias = ((Message_CreateAccount)message).SourceChatAlias;
				bool ok = me.Alias == null && FindAlias(alias) == null;
				if (ok)
					me.Alias = alias;
				session.SendMessage(new Message_CreateAccountResult { SourceChatAlias = alias,
					Result = ok ? MessageEnum_CreateAccountResult.Success : MessageEnum_CreateAccountResult.Failure });
				if (ok)
					LogIn(client);
			}
		}

		// The answer to a chat request sent before a token was accepted.
		static IMessage NotAuthorized(IMessage request)
		{
			if (request is Message_SendChatTell) {
				var tell = (Message_SendChatTell)request;
				return new Message_SendChatTellResult { ToChatAlias = tell.ToChatAlias, Message = tell.Message, Result = MessageEnum_SendChatTellResult.AuthorizationTokenNotPresented };
			}
			if (request is Message_RequestFriend)
				return new Message_RequestFriendResult { TargetChatAlias = ((Message_RequestFriend)request).TargetChatAlias, Result = MessageEnum_RequestFriendResult.AuthorizationTokenNotPresented };
			if (request is Message_AcceptFriend)
				return new Message_AcceptFriendResult { SourceChatAlias = ((Message_AcceptFriend)request).SourceChatAlias, Result = MessageEnum_AcceptFriendResult.AuthorizationTokenNotPresented };
			if (request is Message_RejectFriend)
				return new Message_RejectFriendResult { SourceChatAlias = ((Message_RejectFriend)request).SourceChatAlias, Result = MessageEnum_RejectFriendResult.AuthorizationTokenNotPresented };
			if (request is Message_RemoveFriend)
				return new Message_RemoveFriendResult { TargetChatAlias = ((Message_RemoveFriend)request).TargetChatAlias, Result = MessageEnum_RemoveFriendResult.AuthorizationTokenNotPresented };
			if (request is Message_SetChatAliasStatus) {
				var set = (Message_SetChatAliasStatus)request;
				return new Message_SetChatAliasStatusResult { SourceChatAlias = set.SourceChatAlias, SourceCharacterStatus = set.SourceCharacterStatus, StatusMessage = set.StatusMessage, Result = MessageEnum_SetChatAliasStatusResult.AuthorizationTokenNotPresented };
			}
			if (request is Message_CreateAccount)
				return new Message_CreateAccountResult { SourceChatAlias = ((Message_CreateAccount)request).SourceChatAlias, Result = MessageEnum_CreateAccountResult.AuthorizationTokenNotPresented };
			return new Message_IsChatAliasAvailableResult { SourceChatAlias = ((Message_IsChatAliasAvailable)request).SourceChatAlias, Result = MessageEnum_IsChatAliasAvailableResult.AuthorizationTokenNotPresented };
		}
	}
}
