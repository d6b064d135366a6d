/*
 * Carries a chat alias, a flag and a Vivox username, serialized as the length-prefixed UTF-8
 * alias, one flag byte, then the length-prefixed UTF-8 username. The username is written whether
 * or not the flag is set, so Read always finds all three fields and moves the ref offset past each
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_FriendVivoxUsernameChanged : IMessage
    {
        #region private

        private string m_SourceChatAlias = null;
        private bool m_HasVivoxUsername = false;
        private string m_VivoxUsername = null;

        #endregion

        #region public

        public Message_FriendVivoxUsernameChanged()
        {
        }

        public int Id
        {
            get { return 33; }
        }

        public string SourceChatAlias
        {
            get { return m_SourceChatAlias; }
            set { m_SourceChatAlias = value; }
        }

        public bool HasVivoxUsername
        {
            get { return m_HasVivoxUsername; }
            set { m_HasVivoxUsername = value; }
        }

        public string VivoxUsername
        {
            get { return m_VivoxUsername; }
            set { m_VivoxUsername = value; }
        }

        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_FriendVivoxUsernameChanged();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            // ToBoolean treats any nonzero byte as true; the flag takes exactly one byte.
            result.HasVivoxUsername = System.BitConverter.ToBoolean(buffer, bufferOffset);
            bufferOffset += 1;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            // A username written from null comes back as an empty string, so after a round trip
            // null and "" cannot be told apart by the username alone.
            result.VivoxUsername = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(SourceChatAlias);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            // GetBytes(bool) returns a single byte, keeping this in step with the 1-byte advance
            // in Read.
            temp = System.BitConverter.GetBytes(HasVivoxUsername);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            // Null is written as an empty string, giving length 0 and no bytes; e.g. alias "Bo",
            // flag false and no username take 4+2+1+4 = 11 bytes.
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(VivoxUsername ?? string.Empty));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(VivoxUsername ?? string.Empty);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
