using System;

namespace LauncherServerClientLib
{
	public enum SessionState { Closed, Opening, Open }

	public enum OpenFailedReason { AlreadyOpen, ConnectFailed, SslAuthenticationFailed, InvalidApiVersion, UnspecifiedError }

	public enum ChatAliasStatus { Uninitialized, Offline, Available, Away, Busy }

	public enum PresentAuthorizationTokenResult { Success, AlreadyPresentedToken, InvalidToken, UnspecifiedError }

	public enum FriendResult { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

	public enum ChatTellResult { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

	public enum SetChatAliasStatusResult { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

	public enum CreateAccountResult { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

	public enum IsChatAliasAvailableResult { Yes, No, AuthorizationTokenNotPresented, UnspecifiedError }
}
