/*
 * Carries one target chat alias, written as a 4-byte length followed by its UTF-8 bytes and read
 * back the same way into a new instance. Both directions move the caller's ref offset past the
 * field, which lets callers place further data after it in one buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_FriendAccepted : IMessage
    {
        #region private

        private string m_TargetChatAlias = null;

        #endregion

        #region public

        public Message_FriendAccepted()
        {
        }

        public int Id
        {
            get { return 15; }
        }

        public string TargetChatAlias
        {
            get { return m_TargetChatAlias; }
            set { m_TargetChatAlias = value; }
        }

        /// <summary>
        /// Example: a length of 2 followed by "Bo" yields TargetChatAlias "Bo" and advances the
        /// offset by 6.
        /// </summary>
        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_FriendAccepted();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.TargetChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            return result;
        }

        /// <summary>
        /// TargetChatAlias must be non-null, since GetByteCount throws on null.
        /// </summary>
        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(TargetChatAlias));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(TargetChatAlias);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
