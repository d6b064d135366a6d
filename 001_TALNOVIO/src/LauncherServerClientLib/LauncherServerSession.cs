/*
 * Wraps one TCP connection to a launcher server, with optional SSL/TLS, turning public method
 * calls into outgoing messages and incoming messages into .NET events. Open builds a fresh
 * MessageSession through _Init, which wires up the connection events and one handler per incoming
 * message type. On connect the class sends its protocol version, and only the server's Success
 * reply moves the state to Open. Each public send method checks for Open, fills one message and
 * sends it; the server's answer arrives later through the matching result handler and event.
 * _sessionState and _shouldSendKeepalives are shared between the public calls and the handlers,
 * and the host must call Update repeatedly for keepalives to go out.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using PeldeFen;
using LauncherServerClientMessagesLib;

namespace LauncherServerClientLib
{
	/// <summary>
	/// The state moves from Closed to Opening when Open starts a connect, to Open when the server
	/// accepts the protocol version, and back to Closed on a connect failure, a rejected version or
	/// a disconnect. Only the private handlers move the state out of Opening or Open. Close asks
	/// the message session to close but does not touch _sessionState itself.
	/// </summary>
	public class LauncherServerSession
	{
		// API version number.
		public static readonly Version ProtocolVersion = new Version( 1, 0, 0, 0 );

		// Maximum message size in bytes.
		static readonly int _maximumMessageSizeInBytes = 4096;

		// Default SSL protocol.
		static readonly SslProtocols _defaultSslProtocol = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;

		// Default Host name.
		static readonly string _defaulSslTargetHost = "login.example";

		// The session.
		MessageSession _msgSession = null;

		// Session state.
		SessionState _sessionState = SessionState.Closed;

		// Last time we sent a keepalive.
		DateTime _lastKeepaliveSendTime = DateTime.MinValue;

		// Time between keepalives.
		TimeSpan _timeBetweenKeepalives = TimeSpan.FromSeconds( 25.0 );

		// Whether we should send keepalives or not.
		bool _shouldSendKeepalives = false;


		//====================================================================
		//								Public
		//====================================================================


		//
		// Create a launcher server session interface object.
		//
		public LauncherServerSession()
		{
		}


		//
		// Get the launcher server session state.
		//
		public SessionState SessionState
		{
			// Reads only Open as usable: the send methods throw while the state is still Opening,
			// so callers wait for the Opened event before sending.
			get { return _sessionState; }
		}


		//
		// Get/set the time to wait between keepalives.
		//
		public TimeSpan TimeBetweenKeepalives
		{
			// Nothing validates the value, and it takes effect on the next Update. With
			// TimeSpan.Zero the strict comparison in Update sends on every call in which the clock
			// has moved at all; a negative span sends on every call.
			set { _timeBetweenKeepalives = value; }
			get { return _timeBetweenKeepalives; }
		}


		//
		// Open a session with a launcher server.
		//
		public void Open( string address, int port, bool useSecureConnection )
		{
			// Uses the default SSL protocol flags and target host, which only matter when
			// useSecureConnection is true.
			Open( address, port, useSecureConnection, _defaultSslProtocol, _defaulSslTargetHost );
		}


		/// <summary>
		/// Returns before any result is known; the outcome arrives later as Opened or OpenFailed
		/// from the handlers that _Init attaches. Calling it again while Closed builds a completely
		/// new socket and message session.
		/// </summary>
		public void Open( string address, int port, bool useSecureConnection, SslProtocols sslProtocol, string sslTargetHost )
		{
			// Check to make sure we're not already connected.
			if ( _sessionState == SessionState.Open || _sessionState == SessionState.Opening )
			{
				// This isn't really an error. Just inform the user that we're already in the open state.
				if ( OpenFailed != null )
				{
					// Reports the duplicate call through OpenFailed with AlreadyOpen and a socket
					// error code of 0 rather than throwing. A call made while the state is still
					// Opening is reported the same way.
					OpenFailed( OpenFailedReason.AlreadyOpen, 0 );
				}
				// Returning here leaves the existing connection and its handlers untouched, so a
				// second Open never interrupts one in progress.
				return;
			}

			// Create the message session.
			_Init();

			// Transition into the connecting state.
			_sessionState = SessionState.Opening;

			// Connect to the server.
			SslProtocols connectProtocol = useSecureConnection ? sslProtocol : SslProtocols.None;
			// For a plain connection the protocol is SslProtocols.None and the target host is
			// null, so the sslProtocol and sslTargetHost arguments are ignored.
			string connectSslTargetHost = useSecureConnection ? sslTargetHost : null;

			// The state is already Opening at this point, so a Connected, ConnectFailed or
			// Disconnected event raised from here finds the state those handlers expect.
			_msgSession.Connect( address, port, connectProtocol, connectSslTargetHost, true );
		}


		//
		// Close the session with the server.
		//
		public void Close()
		{
			// When the state is already Closed this does nothing, which makes repeated calls
			// harmless.
			if ( SessionState.Closed != _sessionState )
			{
				if ( null != _msgSession )
				{
					// The state stays as it is here; it only becomes Closed if the message session
					// later raises Disconnected, whose handler handles both the Open and the
					// Opening case.
					_msgSession.Close( true );
				}
			}
		}


		//
		// Present authorization token received from LoginServer.
		//
		public void PresentAuthorizationToken( int accountId, short subscriptionId, uint authorizationToken )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				// Every send method below throws this plain Exception when the state is not Open,
				// including during Opening, so they must only be called after the Opened event.
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_PresentAuthorizationToken msgPresentAuthorizationToken = new Message_PresentAuthorizationToken();
			msgPresentAuthorizationToken.AccountId = accountId;
			msgPresentAuthorizationToken.SubscriptionId = subscriptionId;
			// The three values are sent as given with no checks; the server's verdict arrives
			// through PresentAuthorizationTokenResultReceived, and any result other than Success
			// closes the connection.
			msgPresentAuthorizationToken.AuthorizationToken = authorizationToken;

			// Send the message.
			_msgSession.SendMessage( msgPresentAuthorizationToken );
		}


		//
		// Send a chat tell.
		//
		public void SendChatTell( string toChatAlias, string message )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_SendChatTell msgSendChatTell = new Message_SendChatTell();
			msgSendChatTell.ToChatAlias = toChatAlias;
			// The reply, handled in _msgSession_SendChatTellResultReceived, carries its own copy
			// of the alias and text, and the event passes those on.
			msgSendChatTell.Message = message;

			// Send the message.
			_msgSession.SendMessage( msgSendChatTell );
		}


		//
		// Request Friend
		//
		public void RequestFriend( string targetChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_RequestFriend msgRequestFriend = new Message_RequestFriend();
			// The outcome comes back through RequestFriendResultReceived, keyed by the target
			// alias echoed in the reply.
			msgRequestFriend.TargetChatAlias = targetChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgRequestFriend );
		}


		//
		// Accept Friend
		//
		public void AcceptFriend( string sourceChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_AcceptFriend msgAcceptFriend = new Message_AcceptFriend();
			// The outcome comes back through AcceptFriendResultReceived with the source alias
			// echoed by the server.
			msgAcceptFriend.SourceChatAlias = sourceChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgAcceptFriend );
		}


		//
		// Reject Friend.
		//
		public void RejectFriend( string sourceChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_RejectFriend msgRejectFriend = new Message_RejectFriend();
			// The outcome comes back through RejectFriendResultReceived with the source alias
			// echoed by the server.
			msgRejectFriend.SourceChatAlias = sourceChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgRejectFriend );
		}


		//
		// Remove Friend
		//
		public void RemoveFriend( string targetChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_RemoveFriend msgRemoveFriend = new Message_RemoveFriend();
			// The outcome comes back through RemoveFriendResultReceived with the target alias
			// echoed by the server.
			msgRemoveFriend.TargetChatAlias = targetChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgRemoveFriend );
		}


		//
		// Set character status and status message.
		//
		public void SetChatAliasStatus( string sourceChatAlias, ChatAliasStatus status, string statusMessage )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_SetChatAliasStatus msgSetChatAliasStatus = new Message_SetChatAliasStatus();
			msgSetChatAliasStatus.SourceChatAlias = sourceChatAlias;
			msgSetChatAliasStatus.StatusMessage = statusMessage;

			// Maps the public status enum onto the wire enum. Offline, Available, Away and Busy
			// map one to one, while ChatAliasStatus.Uninitialized and any other value fall to
			// default and are sent as Uninitialized.
			switch( status )
			{
				case ChatAliasStatus.Offline:
				{
					msgSetChatAliasStatus.SourceCharacterStatus = MessageEnum_ChatCharacterStatus.Offline;
					break;
				}
				case ChatAliasStatus.Available:
				{
					msgSetChatAliasStatus.SourceCharacterStatus = MessageEnum_ChatCharacterStatus.Available;
					break;
				}
				case ChatAliasStatus.Away:
				{
					msgSetChatAliasStatus.SourceCharacterStatus = MessageEnum_ChatCharacterStatus.Away;
					break;
				}
				case ChatAliasStatus.Busy:
				{
					msgSetChatAliasStatus.SourceCharacterStatus = MessageEnum_ChatCharacterStatus.Busy;
					break;
				}
				default:
				{
					msgSetChatAliasStatus.SourceCharacterStatus = MessageEnum_ChatCharacterStatus.Uninitialized;
					break;
				}
			}

			// Send the message.
			_msgSession.SendMessage( msgSetChatAliasStatus );
		}


		//
		// Create a new account if the user does not have one
		//
		public void CreateAccount( string sourceChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_CreateAccount msgCreateAccount = new Message_CreateAccount();
			// The reply arrives through CreateAccountResultReceived; this request follows from the
			// AccountRequired event, which the server can send after login.
			msgCreateAccount.SourceChatAlias = sourceChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgCreateAccount );
		}


		//
		// Ask whether a chat alias is available.
		//
		public void IsChatAliasAvailable( string sourceChatAlias )
		{
			// Verify that the session is open.
			if ( SessionState.Open != _sessionState )
			{
				throw new Exception( "Session not open." );
			}

			// Create the message.
			Message_IsChatAliasAvailable msgIsChatAliasAvailable = new Message_IsChatAliasAvailable();
			// The answer arrives as Yes or No through IsChatAliasAvailableResultReceived; error
			// results there also close the connection.
			msgIsChatAliasAvailable.SourceChatAlias = sourceChatAlias;

			// Send the message.
			_msgSession.SendMessage( msgIsChatAliasAvailable );
		}


		//
		// Update loop.
		//
		public void Update()
		{
			// _shouldSendKeepalives only becomes true in _msgSession_Connected, which runs after
			// _Init has created _msgSession, so the session is never null in this block.
			if ( _shouldSendKeepalives )
			{
				DateTime now = DateTime.UtcNow;

				// The comparison is strict. With the default 25 seconds, a keepalive sent at t=0
				// is not repeated by an Update at exactly t=25 but is by one at t=25.1. The first
				// check after connecting measures from DateTime.MinValue, so it sends straight
				// away.
				if ( ( now - _lastKeepaliveSendTime ) > _timeBetweenKeepalives )
				{
					Message_Keepalive msgKeepalive = new Message_Keepalive();
					_msgSession.SendMessage( msgKeepalive );

					// The time is only recorded after a send, so how often keepalives go out
					// depends on how often the host calls Update: with calls every 10 seconds the
					// gaps become 30 seconds.
					_lastKeepaliveSendTime = now;
				}
			}
		}


		#region Events
		//
		// Session state delegates.
		//
		public delegate void OpenedHandler();
		/// <summary>
		/// socketErrorCode is non-zero only when a connect fails with a SocketException; every
		/// other failure reports 0.
		/// </summary>
		public delegate void OpenFailedHandler( OpenFailedReason reason, int socketErrorCode );
		public delegate void ClosedHandler();

		// Message delegates.
		public delegate void PresentAuthorizationTokenResultHandler( PresentAuthorizationTokenResult result );
		/// <summary>
		/// The friends list is wrapped in a new FriendDB for each login message, while the two
		/// string lists are the message's own List objects handed straight to subscribers.
		/// </summary>
		public delegate void ChatAliasLoggedInHandler( string chatAlias, FriendDB friends, List<string> requestedFriends, List<string> requestingFriends );
		public delegate void ChatAliasLoggedOutHandler();
		/// <summary>
		/// The alias and message come from the server's result message, not from the arguments of
		/// the original SendChatTell call.
		/// </summary>
		public delegate void SendChatTellResultReceivedHandler( string toChatAlias, string message, ChatTellResult result );
		public delegate void ChatTellReceivedHandler( string fromChatAlias, string message );
		public delegate void RequestFriendResultHandler( string targetChatAlias, FriendResult result );
		public delegate void FriendRequestedHandler( string sourceChatAlias );
		public delegate void AcceptFriendResultHandler( string sourceChatAlias, FriendResult result );
		public delegate void FriendAcceptedHandler( string targetChatAlias );
		public delegate void RejectFriendResultHandler( string sourceChatAlias, FriendResult result );
		public delegate void FriendRejectedHandler( string targetChatAlias );
		public delegate void RemoveFriendResultHandler( string targetChatAlias, FriendResult result );
		public delegate void FriendRemovedHandler( string sourceChatAlias );
		/// <summary>
		/// Carries the status and status message the server echoes back, which may differ from what
		/// SetChatAliasStatus sent.
		/// </summary>
		public delegate void SetChatAliasStatusResultHandler( string sourceChatAlias, ChatAliasStatus status, string statusMessage, SetChatAliasStatusResult result );
		public delegate void ChatAliasStatusNotificationHandler( string sourceChatAlias, ChatAliasStatus status, string statusMessage );
		/// <summary>
		/// The username argument is null when the server's message says no username is present.
		/// </summary>
		public delegate void FriendVivoxUsernameChangedHandler( string sourceChatAlias, string vivoxUsername );
		public delegate void VivoxCredentialsReceivedHandler( string username, string password, string serverAddress, string sipDomain );
		public delegate void AccountRequiredHandler();
		public delegate void CreateAccountResultHandler( string sourceChatAlias, CreateAccountResult result );
		public delegate void IsChatAliasAvailableResultHandler( string sourceChatAlias, IsChatAliasAvailableResult result );
		/// <summary>
		/// Raised just before the class closes the connection in response to the server's
		/// terminating message.
		/// </summary>
		public delegate void TerminatingSessionHandler();

		// Session state events.
		public event OpenedHandler Opened = null;
		/// <summary>
		/// Every event starts null, and each raise site checks for null first, so leaving an event
		/// unsubscribed just drops that notification.
		/// </summary>
		public event OpenFailedHandler OpenFailed = null;
		public event ClosedHandler Closed = null;

		// Login message events.
		public event PresentAuthorizationTokenResultHandler PresentAuthorizationTokenResultReceived = null;
		public event ChatAliasLoggedInHandler ChatAliasLoggedIn = null;
		public event ChatAliasLoggedOutHandler ChatAliasLoggedOut = null;
		public event SendChatTellResultReceivedHandler SendChatTellResultReceived = null;
		public event ChatTellReceivedHandler ChatTellReceived = null;
		public event RequestFriendResultHandler RequestFriendResultReceived = null;
		public event FriendRequestedHandler FriendRequested = null;
		public event AcceptFriendResultHandler AcceptFriendResultReceived = null;
		public event FriendAcceptedHandler FriendAccepted = null;
		public event RejectFriendResultHandler RejectFriendResultReceived = null;
		public event FriendRejectedHandler FriendRejected = null;
		public event RemoveFriendResultHandler RemoveFriendResultReceived = null;
		public event FriendRemovedHandler FriendRemoved = null;
		public event SetChatAliasStatusResultHandler SetChatAliasStatusResultReceived = null;
		public event ChatAliasStatusNotificationHandler ChatAliasStatusNotification = null;
		public event FriendVivoxUsernameChangedHandler FriendVivoxUsernameChanged = null;
		public event VivoxCredentialsReceivedHandler VivoxCredentialsReceived = null;
		public event AccountRequiredHandler AccountRequired = null;
		public event CreateAccountResultHandler CreateAccountResultReceived = null;
		public event IsChatAliasAvailableResultHandler IsChatAliasAvailableResultReceived = null;
		public event TerminatingSessionHandler TerminatingSessionReceived = null;
		#endregion


		//====================================================================
		//								Private
		//====================================================================


		//
		// Create the network session and assign message handlers.
		//
		private void _Init()
		{
			// Create the network session and assign event handlers.
			Socket socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
			// Each Open creates a new IPv4 (InterNetwork) TCP socket and message session and
			// replaces the reference to the previous one.
			_msgSession = new MessageSession( socket, new MultisizeBufferPool() );
			// Caps message size at the 4096 bytes held in _maximumMessageSizeInBytes.
			_msgSession.MaximumMessageSizeInBytes = _maximumMessageSizeInBytes;
			_msgSession.Connected += new System.EventHandler( this._msgSession_Connected );
			_msgSession.Disconnected += new System.EventHandler( this._msgSession_Disconnected );
			// These three events drive the state: Connected starts the version check, while
			// ConnectFailed and Disconnected move the state back to Closed.
			_msgSession.ConnectFailed += new EventHandler<MessageSession.ConnectFailedEventArgs>( this._msgSession_ConnectFailed );

			// Register message handlers.
			_msgSession.RegisterMessageHandler( new Message_CheckProtocolVersionResult(), new MessageHandler( this._msgSession_CheckProtocolVersionResultReceived ) );
			// Each registration passes an empty instance of a message type together with the
			// method that handles it; a handler method added to this class has no effect until it
			// is registered in this block.
			_msgSession.RegisterMessageHandler( new Message_PresentAuthorizationTokenResult(), new MessageHandler( this._msgSession_PresentAuthorizationTokenResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_ChatAliasLoggedIn(), new MessageHandler( this._msgSession_ChatAliasLoggedInReceived ) );
			_msgSession.RegisterMessageHandler( new Message_ChatAliasLoggedOut(), new MessageHandler( this._msgSession_ChatAliasLoggedOutReceived ) );
			_msgSession.RegisterMessageHandler( new Message_SendChatTellResult(), new MessageHandler( this._msgSession_SendChatTellResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_ChatTellReceived(), new MessageHandler( this._msgSession_ChatTellReceivedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_RequestFriendResult(), new MessageHandler( this._msgSession_RequestFriendResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_FriendRequested(), new MessageHandler( this._msgSession_FriendRequestedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_AcceptFriendResult(), new MessageHandler( this._msgSession_AcceptFriendResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_FriendAccepted(), new MessageHandler( this._msgSession_FriendAcceptedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_RejectFriendResult(), new MessageHandler( this._msgSession_RejectFriendResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_FriendRejected(), new MessageHandler( this._msgSession_FriendRejectedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_RemoveFriendResult(), new MessageHandler( this._msgSession_RemoveFriendResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_FriendRemoved(), new MessageHandler( this._msgSession_FriendRemovedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_SetChatAliasStatusResult(), new MessageHandler( this._msgSession_SetChatAliasStatusResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_ChatAliasStatusNotification(), new MessageHandler( this._msgSession_ChatAliasStatusNotificationReceived ) );
			_msgSession.RegisterMessageHandler( new Message_FriendVivoxUsernameChanged(), new MessageHandler( this._msgSession_FriendVivoxUsernameChangedReceived ) );
			_msgSession.RegisterMessageHandler( new Message_VivoxCredentials(), new MessageHandler( this._msgSession_VivoxCredentialsReceived ) );
			_msgSession.RegisterMessageHandler( new Message_AccountRequired(), new MessageHandler( this._msgSession_AccountRequired ) );
			_msgSession.RegisterMessageHandler( new Message_CreateAccountResult(), new MessageHandler( this._msgSession_CreateAccountResultReceived ) );
			_msgSession.RegisterMessageHandler( new Message_IsChatAliasAvailableResult(), new MessageHandler( this._msgSession_IsChatAliasAvailableResultReceived ) );
			// Registration happens before Connect is called in Open, so every handler is in place
			// before any server message can arrive.
			_msgSession.RegisterMessageHandler( new Message_TerminatingSession(), new MessageHandler( this._msgSession_TerminatingSessionReceived ) );
		}


		//
		// Connected to launcher server.
		//
		private void _msgSession_Connected( object sender, System.EventArgs e )
		{
			// Check protocol version.
			Message_CheckProtocolVersion msgCheckProtocolVersion = new Message_CheckProtocolVersion();
			msgCheckProtocolVersion.ProtocolVersionMajor = LauncherServerSession.ProtocolVersion.Major;
			msgCheckProtocolVersion.ProtocolVersionMinor = LauncherServerSession.ProtocolVersion.Minor;
			msgCheckProtocolVersion.ProtocolVersionBuild = LauncherServerSession.ProtocolVersion.Build;
			msgCheckProtocolVersion.ProtocolVersionRevision = LauncherServerSession.ProtocolVersion.Revision;
			// The state stays Opening until the server answers with
			// Message_CheckProtocolVersionResult.
			_msgSession.SendMessage( msgCheckProtocolVersion );

			// We can now start sending keepalives.
			_shouldSendKeepalives = true;
		}


		//
		// Error connecting to server.
		//
		private void _msgSession_ConnectFailed( object sender, MessageSession.ConnectFailedEventArgs e )
		{
			// Stop sending keepalives.
			_shouldSendKeepalives = false;

			// Send OpenFailed event.
			_sessionState = SessionState.Closed;

			// The state is set to Closed before OpenFailed is raised, so a handler that calls Open
			// again passes the state check instead of getting AlreadyOpen.
			if ( OpenFailed != null )
			{
				OpenFailedReason openFailedReason = OpenFailedReason.ConnectFailed;
				int socketErrorCode = 0;

				// A SocketException supplies its ErrorCode; any exception type not tested here
				// keeps the ConnectFailed reason with an error code of 0.
				if ( e.Exception is System.Net.Sockets.SocketException )
				{
					openFailedReason = OpenFailedReason.ConnectFailed;
					socketErrorCode = ((System.Net.Sockets.SocketException)e.Exception).ErrorCode;
				}
				else if ( e.Exception is System.IO.IOException || e.Exception is System.Security.Authentication.AuthenticationException )
				{
					// The check above for SocketException _should_ be sufficient, but there are still SSL errors that aren't getting wrapped.
					openFailedReason = OpenFailedReason.SslAuthenticationFailed;
				}

				// IOException and AuthenticationException are both reported as
				// SslAuthenticationFailed with code 0, even on a plain connection.
				OpenFailed( openFailedReason, socketErrorCode );
			}
		}


		//
		// Disconnected from launcher server.
		//
		private void _msgSession_Disconnected( object sender, System.EventArgs e )
		{
			// Stop sending keepalives.
			_shouldSendKeepalives = false;

			// If the state is already Closed, because a failure path set it before closing,
			// neither event fires, so one failure never produces both OpenFailed and Closed.
			if ( SessionState.Open == _sessionState )
			{
				// Unexpected disconnect.

				// Sent Closed event.
				_sessionState = SessionState.Closed;

				if ( Closed != null )
				{
					// Closed is only raised for a connection that had reached Open; a drop during
					// Opening is reported as OpenFailed below.
					Closed();
				}
			}
			else if ( SessionState.Opening == _sessionState )
			{
				// Send OpenFailed event.
				// NOTE: This could happen if a firewall disconnects us from the server without sending a RST.

				_sessionState = SessionState.Closed;

				if ( OpenFailed != null )
				{
					// A disconnect during Opening means the version check never finished, so it is
					// reported as a failed open with no socket error code.
					OpenFailed( OpenFailedReason.UnspecifiedError, 0 );
				}
			}
		}


		//
		// Message: Check Protocol Version Result.
		//
		private void _msgSession_CheckProtocolVersionResultReceived( IMessageSession messageSession, IMessage message )
		{
			// The cast relies on _Init registering this handler only for
			// Message_CheckProtocolVersionResult.
			Message_CheckProtocolVersionResult msgResult = (Message_CheckProtocolVersionResult)message;

			switch ( msgResult.Result )
			{
				case MessageEnum_CheckProtocolVersionResult.Success:
				{
					// This is the only place the state becomes Open and the only place Opened is
					// raised.
					_sessionState = SessionState.Open;
					if ( null != Opened )
					{
						Opened();
					}
					break;
				}

				case MessageEnum_CheckProtocolVersionResult.InvalidVersion:
				{
					// NOTE: This may never be possible in our case, since this software is probably bundled with the API.
					_sessionState = SessionState.Closed;
					// The state is set to Closed before the close, so if closing leads to a
					// Disconnected event, that handler sees Closed and adds no second
					// notification.
					_msgSession.Close( false );
					if ( OpenFailed != null )
					{
						OpenFailed( OpenFailedReason.InvalidApiVersion, 0 );
					}
					break;
				}

				case MessageEnum_CheckProtocolVersionResult.AlreadyChecked:
				{
					// Hmmm. We haven't been connected before, so there must be a bug somewhere.
					_sessionState = SessionState.Closed;
					// AlreadyChecked and UnspecifiedError are both reported as UnspecifiedError,
					// using the same close-then-notify order as InvalidVersion.
					_msgSession.Close( false );
					if ( OpenFailed != null )
					{
						OpenFailed( OpenFailedReason.UnspecifiedError, 0 );
					}
					break;
				}

				case MessageEnum_CheckProtocolVersionResult.UnspecifiedError:
				{
					_sessionState = SessionState.Closed;
					_msgSession.Close( false );
					if ( OpenFailed != null )
					{
						OpenFailed( OpenFailedReason.UnspecifiedError, 0 );
					}
					break;
				}

				default:
				{
					// An unknown result value throws out of this handler without changing the
					// state, which stays Opening.
					throw new Exception( "Unhandled value for Message_CheckProtocolVersionResult.Result." );
				}
			}
		}


		//
		// Message: Present Authorization Token Result.
		//
		private void _msgSession_PresentAuthorizationTokenResultReceived( IMessageSession messageSession, IMessage message )
		{
			Message_PresentAuthorizationTokenResult msgResult = (Message_PresentAuthorizationTokenResult)message;

			if ( null != PresentAuthorizationTokenResultReceived )
			{
				// The initial Success is overwritten by every case that does not throw, so it
				// never reaches subscribers unchanged.
				PresentAuthorizationTokenResult result = PresentAuthorizationTokenResult.Success;

				switch( msgResult.Result )
				{
					case MessageEnum_PresentAuthorizationTokenResult.Success:
					{
						result = PresentAuthorizationTokenResult.Success;
						break;
					}
					case MessageEnum_PresentAuthorizationTokenResult.ProtocolNotChecked:
					{
						// Only in case we're talking to a server of a different version.
						result = PresentAuthorizationTokenResult.UnspecifiedError;
						break;
					}
					case MessageEnum_PresentAuthorizationTokenResult.AlreadyPresentedToken:
					{
						result = PresentAuthorizationTokenResult.AlreadyPresentedToken;
						break;
					}
					case MessageEnum_PresentAuthorizationTokenResult.InvalidToken:
					{
						result = PresentAuthorizationTokenResult.InvalidToken;
						break;
					}
					case MessageEnum_PresentAuthorizationTokenResult.UnspecifiedError:
					{
						result = PresentAuthorizationTokenResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_PresentAuthorizationTokenResult.Result." );
					}
				}

				// The event is raised before the close below, so a subscriber hears the result
				// while the connection is still up.
				PresentAuthorizationTokenResultReceived( result );
			}

			// Disconnect if there is anything wrong.
			if ( MessageEnum_PresentAuthorizationTokenResult.Success != msgResult.Result )
			{
				// This check sits outside the subscriber test, so any non-success result closes
				// the connection whether or not anyone listens.
				_msgSession.Close( false );
			}
		}


		//
		// Message: Chat Alias Logged In
		//
		private void _msgSession_ChatAliasLoggedInReceived( IMessageSession messageSession, IMessage message )
		{
			if ( ChatAliasLoggedIn != null )
			{
				Message_ChatAliasLoggedIn msgLoggedIn = (Message_ChatAliasLoggedIn)message;

				// No state changes here; the class only relays the login data, and friend
				// bookkeeping belongs to the FriendDB and the subscriber.
				ChatAliasLoggedIn( msgLoggedIn.ChatAlias, new FriendDB( msgLoggedIn.Friends ), msgLoggedIn.RequestedFriends, msgLoggedIn.RequestingFriends );
			}
		}


		//
		// Message: Chat Alias Logged Out
		//
		private void _msgSession_ChatAliasLoggedOutReceived( IMessageSession messageSession, IMessage message )
		{
			if ( ChatAliasLoggedOut != null )
			{
				// The message carries no fields that are used here, so subscribers only learn that
				// the logout happened.
				ChatAliasLoggedOut();
			}
		}


		//
		// Message: Send Chat Tell Result
		//
		private void _msgSession_SendChatTellResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( SendChatTellResultReceived != null )
			{
				Message_SendChatTellResult msgResult = (Message_SendChatTellResult)message;
				// Every case that does not throw replaces this initial value.
				ChatTellResult result = ChatTellResult.UnspecifiedError;

				switch( msgResult.Result )
				{
					// Success and Failure leave the connection open, while
					// AuthorizationTokenNotPresented and UnspecifiedError mark it for closing.
					case MessageEnum_SendChatTellResult.Success:
					{
						result = ChatTellResult.Success;
						break;
					}
					case MessageEnum_SendChatTellResult.Failure:
					{
						result = ChatTellResult.Failure;
						break;
					}
					case MessageEnum_SendChatTellResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = ChatTellResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_SendChatTellResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = ChatTellResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_SendChatTellResult.Result." );
					}
				}

				// The event is raised before the close below, so a subscriber still sees the
				// session while the connection is up.
				SendChatTellResultReceived( msgResult.ToChatAlias, msgResult.Message, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Chat Tell Received
		//
		private void _msgSession_ChatTellReceivedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( ChatTellReceived != null )
			{
				Message_ChatTellReceived msgChatTellReceived = (Message_ChatTellReceived)message;

				// Incoming tells need no reply, so nothing is sent back to the server.
				ChatTellReceived( msgChatTellReceived.FromChatAlias, msgChatTellReceived.Message );
			}
		}


		//
		// Message: Request Friend Result
		//
		private void _msgSession_RequestFriendResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( RequestFriendResultReceived != null )
			{
				Message_RequestFriendResult msgResult = (Message_RequestFriendResult)message;

				FriendResult result = FriendResult.Success;

				// Follows the same pattern as the chat tell result: only
				// AuthorizationTokenNotPresented and UnspecifiedError set bDisconnect.
				switch( msgResult.Result )
				{
					case MessageEnum_RequestFriendResult.Success:
					{
						result = FriendResult.Success;
						break;
					}
					case MessageEnum_RequestFriendResult.Failure:
					{
						result = FriendResult.Failure;
						break;
					}
					case MessageEnum_RequestFriendResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = FriendResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_RequestFriendResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = FriendResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_RequestFriendResult.Result." );
					}
				}

				// Raised before any close, carrying the target alias from the server's reply.
				RequestFriendResultReceived( msgResult.TargetChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Friend Requested
		//
		private void _msgSession_FriendRequestedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( FriendRequested != null )
			{
				Message_FriendRequested msgFriendRequested = (Message_FriendRequested)message;

				// Only relays the requesting alias; the answer is sent later by calling
				// AcceptFriend or RejectFriend.
				FriendRequested( msgFriendRequested.SourceChatAlias );
			}
		}


		//
		// Message: Accept Friend Result
		//
		private void _msgSession_AcceptFriendResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( AcceptFriendResultReceived != null )
			{
				Message_AcceptFriendResult msgResult = (Message_AcceptFriendResult)message;

				FriendResult result = FriendResult.Success;

				// As in the other friend results, Failure keeps the connection, while the two
				// error results close it after the event.
				switch( msgResult.Result )
				{
					case MessageEnum_AcceptFriendResult.Success:
					{
						result = FriendResult.Success;
						break;
					}
					case MessageEnum_AcceptFriendResult.Failure:
					{
						result = FriendResult.Failure;
						break;
					}
					case MessageEnum_AcceptFriendResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = FriendResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_AcceptFriendResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = FriendResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_AcceptFriendResult.Result." );
					}
				}

				// The alias passed here is the requester's alias echoed by the server.
				AcceptFriendResultReceived( msgResult.SourceChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Friend Accepted
		//
		private void _msgSession_FriendAcceptedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( FriendAccepted != null )
			{
				Message_FriendAccepted msgFriendAccepted = (Message_FriendAccepted)message;

				// Reports that another alias accepted a request this client made.
				FriendAccepted( msgFriendAccepted.TargetChatAlias );
			}
		}


		//
		// Message: Reject Friend Result
		//
		private void _msgSession_RejectFriendResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( RejectFriendResultReceived != null )
			{
				Message_RejectFriendResult msgResult = (Message_RejectFriendResult)message;

				FriendResult result = FriendResult.Success;

				// Follows the same disconnect rule as the other friend results.
				switch( msgResult.Result )
				{
					case MessageEnum_RejectFriendResult.Success:
					{
						result = FriendResult.Success;
						break;
					}
					case MessageEnum_RejectFriendResult.Failure:
					{
						result = FriendResult.Failure;
						break;
					}
					case MessageEnum_RejectFriendResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = FriendResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_RejectFriendResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = FriendResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_RejectFriendResult.Result." );
					}
				}

				// Raised before any close, carrying the source alias from the reply.
				RejectFriendResultReceived( msgResult.SourceChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Friend Rejected
		//
		private void _msgSession_FriendRejectedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( FriendRejected != null )
			{
				Message_FriendRejected msgFriendRejected = (Message_FriendRejected)message;

				// Reports that another alias rejected a request this client made.
				FriendRejected( msgFriendRejected.TargetChatAlias );
			}
		}


		//
		// Message: Remove Friend Result
		//
		private void _msgSession_RemoveFriendResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( RemoveFriendResultReceived != null )
			{
				Message_RemoveFriendResult msgResult = (Message_RemoveFriendResult)message;

				FriendResult result = FriendResult.Success;

				// Follows the same disconnect rule as the other friend results.
				switch( msgResult.Result )
				{
					case MessageEnum_RemoveFriendResult.Success:
					{
						result = FriendResult.Success;
						break;
					}
					case MessageEnum_RemoveFriendResult.Failure:
					{
						result = FriendResult.Failure;
						break;
					}
					case MessageEnum_RemoveFriendResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = FriendResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_RemoveFriendResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = FriendResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for Message_RemoveFriendResult.Result." );
					}
				}

				// Raised before any close, carrying the target alias from the reply.
				RemoveFriendResultReceived( msgResult.TargetChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Friend Removed
		//
		private void _msgSession_FriendRemovedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( FriendRemoved != null )
			{
				Message_FriendRemoved msgFriendRemoved = (Message_FriendRemoved)message;

				// Reports that another alias removed this user as a friend.
				FriendRemoved( msgFriendRemoved.SourceChatAlias );
			}
		}


		//
		// Message: Set Chat Alias Status Result
		//
		private void _msgSession_SetChatAliasStatusResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( SetChatAliasStatusResultReceived != null )
			{
				Message_SetChatAliasStatusResult msgResult = (Message_SetChatAliasStatusResult)message;

				// Starts as Failure, but every case that does not throw replaces it.
				SetChatAliasStatusResult result = SetChatAliasStatusResult.Failure;

				switch( msgResult.Result )
				{
					case MessageEnum_SetChatAliasStatusResult.Success:
					{
						result = SetChatAliasStatusResult.Success;
						break;
					}
					case MessageEnum_SetChatAliasStatusResult.Failure:
					{
						result = SetChatAliasStatusResult.Failure;
						break;
					}
					case MessageEnum_SetChatAliasStatusResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = SetChatAliasStatusResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_SetChatAliasStatusResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = SetChatAliasStatusResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for MessageEnum_SetChatAliasStatusResult" );
					}
				}

				// Maps the wire status back to the public enum. Unlike the send side,
				// Uninitialized maps one to one here.
				ChatAliasStatus status = ChatAliasStatus.Uninitialized;

				switch( msgResult.SourceCharacterStatus )
				{
					case MessageEnum_ChatCharacterStatus.Uninitialized:
					{
						status = ChatAliasStatus.Uninitialized;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Offline:
					{
						status = ChatAliasStatus.Offline;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Available:
					{
						status = ChatAliasStatus.Available;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Away:
					{
						status = ChatAliasStatus.Away;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Busy:
					{
						status = ChatAliasStatus.Busy;
						break;
					}
					default:
					{
						// An unknown status throws after the result was already mapped, so neither
						// the event nor the disconnect below happens for that message.
						throw new Exception( "Unhandled value for MessageEnum_ChatCharacterStatus" );
					}
				}

				// Reports the status and message the server echoed, not the values passed to
				// SetChatAliasStatus.
				SetChatAliasStatusResultReceived( msgResult.SourceChatAlias, status, msgResult.StatusMessage, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Chat Alias Status Notification
		//
		private void _msgSession_ChatAliasStatusNotificationReceived( IMessageSession messageSession, IMessage message )
		{
			if ( ChatAliasStatusNotification != null )
			{
				Message_ChatAliasStatusNotification msgStatusChanged = (Message_ChatAliasStatusNotification)message;

				ChatAliasStatus status = ChatAliasStatus.Uninitialized;
					
				// Uses the same mapping as the status result handler; an unknown status throws and
				// the notification is dropped.
				switch( msgStatusChanged.SourceCharacterStatus )
				{
					case MessageEnum_ChatCharacterStatus.Uninitialized:
					{
						status = ChatAliasStatus.Uninitialized;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Offline:
					{
						status = ChatAliasStatus.Offline;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Available:
					{
						status = ChatAliasStatus.Available;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Away:
					{
						status = ChatAliasStatus.Away;
						break;
					}
					case MessageEnum_ChatCharacterStatus.Busy:
					{
						status = ChatAliasStatus.Busy;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for MessageEnum_ChatCharacterStatus" );
					}
				}

				// Notifications need no reply and never close the connection.
				ChatAliasStatusNotification( msgStatusChanged.SourceChatAlias, status, msgStatusChanged.StatusMessage );
			}
		}


		//
		// Message: Friend Vivox Username Changed
		//
		private void _msgSession_FriendVivoxUsernameChangedReceived( IMessageSession messageSession, IMessage message )
		{
			if ( FriendVivoxUsernameChanged != null )
			{
				Message_FriendVivoxUsernameChanged msgFriendVivoxUsernameChanged = (Message_FriendVivoxUsernameChanged)message;

				// Turns the message's presence flag into null so subscribers test a single value.
				FriendVivoxUsernameChanged( msgFriendVivoxUsernameChanged.SourceChatAlias, msgFriendVivoxUsernameChanged.HasVivoxUsername ? msgFriendVivoxUsernameChanged.VivoxUsername : null );
			}
		}


		//
		// Message: Vivox Credentials
		//
		private void _msgSession_VivoxCredentialsReceived( IMessageSession messageSession, IMessage message )
		{
			if ( null != VivoxCredentialsReceived )
			{
				Message_VivoxCredentials msgVivoxCredentials = (Message_VivoxCredentials)message;

				// The four strings are passed to subscribers unchanged, and this class keeps no
				// copy of them.
				VivoxCredentialsReceived( msgVivoxCredentials.Username, msgVivoxCredentials.Password, msgVivoxCredentials.ServerAddress, msgVivoxCredentials.SipDomain );
			}
		}


		//
		// Message: Account Required
		//
		private void _msgSession_AccountRequired( IMessageSession messageSession, IMessage message )
		{
			if ( AccountRequired != null )
			{
				// Carries no data; a subscriber typically answers by calling CreateAccount.
				AccountRequired();
			}
		}


		//
		// Message: Create Account Result
		//
		private void _msgSession_CreateAccountResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( CreateAccountResultReceived != null )
			{
				Message_CreateAccountResult msgResult = (Message_CreateAccountResult)message;

				CreateAccountResult result = CreateAccountResult.UnspecifiedError;

				// Only AuthorizationTokenNotPresented and UnspecifiedError close the connection;
				// Failure leaves it open for another attempt.
				switch( msgResult.Result )
				{
					case MessageEnum_CreateAccountResult.Success:
					{
						result = CreateAccountResult.Success;
						break;
					}
					case MessageEnum_CreateAccountResult.Failure:
					{
						result = CreateAccountResult.Failure;
						break;
					}
					case MessageEnum_CreateAccountResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = CreateAccountResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_CreateAccountResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = CreateAccountResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for MessageEnum_CreateAccountResult" );
					}
				}

				// Raised before any close, carrying the alias from the server's reply.
				CreateAccountResultReceived( msgResult.SourceChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Is Chat Alias Available Result
		//
		private void _msgSession_IsChatAliasAvailableResultReceived( IMessageSession messageSession, IMessage message )
		{
			// Disconnect from the server after sending certain errors.
			bool bDisconnect = false;

			if ( IsChatAliasAvailableResultReceived != null )
			{
				Message_IsChatAliasAvailableResult msgResult = (Message_IsChatAliasAvailableResult)message;

				IsChatAliasAvailableResult result = IsChatAliasAvailableResult.UnspecifiedError;

				// Yes and No are both normal answers; only the two error results set bDisconnect.
				switch( msgResult.Result )
				{
					case MessageEnum_IsChatAliasAvailableResult.Yes:
					{
						result = IsChatAliasAvailableResult.Yes;
						break;
					}
					case MessageEnum_IsChatAliasAvailableResult.No:
					{
						result = IsChatAliasAvailableResult.No;
						break;
					}
					case MessageEnum_IsChatAliasAvailableResult.AuthorizationTokenNotPresented:
					{
						bDisconnect = true;
						result = IsChatAliasAvailableResult.AuthorizationTokenNotPresented;
						break;
					}
					case MessageEnum_IsChatAliasAvailableResult.UnspecifiedError:
					{
						bDisconnect = true;
						result = IsChatAliasAvailableResult.UnspecifiedError;
						break;
					}
					default:
					{
						throw new Exception( "Unhandled value for MessageEnum_IsChatAliasAvailableResult" );
					}
				}

				// Raised before any close, carrying the alias the server checked.
				IsChatAliasAvailableResultReceived( msgResult.SourceChatAlias, result );
			}

			if ( bDisconnect )
			{
				_msgSession.Close( false );
			}
		}


		//
		// Message: Terminating Session
		//
		private void _msgSession_TerminatingSessionReceived( IMessageSession messageSession, IMessage message )
		{
			if ( null != TerminatingSessionReceived )
			{
				// Subscribers are told first, while the connection still exists.
				TerminatingSessionReceived();
			}

			// Closes whether or not anyone subscribed. If this leads to a Disconnected event while
			// the state is Open, subscribers then also receive Closed.
			_msgSession.Close( false );
		}
	}
}
