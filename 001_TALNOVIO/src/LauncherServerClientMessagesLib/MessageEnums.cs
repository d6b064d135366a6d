using System;

namespace LauncherServerClientMessagesLib
{
    // Each travels as one byte.
    public enum MessageEnum_ChatCharacterStatus : byte { Uninitialized, Offline, Available, Away, Busy }

    public enum MessageEnum_CheckProtocolVersionResult : byte { Success, InvalidVersion, AlreadyChecked, UnspecifiedError }

    public enum MessageEnum_PresentAuthorizationTokenResult : byte { Success, ProtocolNotChecked, AlreadyPresentedToken, InvalidToken, UnspecifiedError }

    public enum MessageEnum_SendChatTellResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_RequestFriendResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_AcceptFriendResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_RejectFriendResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_RemoveFriendResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_SetChatAliasStatusResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_CreateAccountResult : byte { Success, Failure, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_IsChatAliasAvailableResult : byte { Yes, No, AuthorizationTokenNotPresented, UnspecifiedError }

    public enum MessageEnum_TerminatingSessionReason : byte { ServerShuttingDown, UnspecifiedError }
}
