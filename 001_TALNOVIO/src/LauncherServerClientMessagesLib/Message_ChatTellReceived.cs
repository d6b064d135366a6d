/*
 * Holds the sender's chat alias and the text of a received tell, each stored as a 4-byte length
 * followed by UTF-8 bytes, sender first. Write and Read follow that same order and both advance
 * the shared ref offset past the bytes they handle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_ChatTellReceived : IMessage
    {
        #region private

        private string m_FromChatAlias = null;
        private string m_Message = null;

        #endregion

        #region public

        public Message_ChatTellReceived()
        {
        }

        public int Id
        {
            get { return 9; }
        }

        public string FromChatAlias
        {
            get { return m_FromChatAlias; }
            set { m_FromChatAlias = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        /// <summary>
        /// Builds a new instance; the second length prefix begins exactly where the sender alias
        /// bytes stopped, so the two fields must stay in this order.
        /// </summary>
        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_ChatTellReceived();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.FromChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.Message = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            return result;
        }

        /// <summary>
        /// Both strings must be non-null, as GetByteCount throws on null. Example: "Bo" and "hey"
        /// occupy 4+2+4+3 = 13 bytes, moving the offset by 13.
        /// </summary>
        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(FromChatAlias));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(FromChatAlias);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Message));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(Message);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
