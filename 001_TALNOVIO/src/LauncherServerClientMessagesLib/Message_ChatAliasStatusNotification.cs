/*
 * Carries a chat alias, a one-byte MessageEnum_ChatCharacterStatus and a free-text status message,
 * serialized in exactly that order: length-prefixed UTF-8 alias, the status byte, then the
 * length-prefixed UTF-8 message. Read parses the fields back into a new instance and Write emits
 * them, each advancing the caller's ref offset so later data can follow in the same buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_ChatAliasStatusNotification : IMessage
    {
        #region private

        private string m_SourceChatAlias = null;
        private string m_StatusMessage = null;

        #endregion

        #region public

        public Message_ChatAliasStatusNotification()
        {
        }

        public int Id
        {
            get { return 24; }
        }

        public string SourceChatAlias
        {
            get { return m_SourceChatAlias; }
            set { m_SourceChatAlias = value; }
        }

        private MessageEnum_ChatCharacterStatus m_SourceCharacterStatus;
        public MessageEnum_ChatCharacterStatus SourceCharacterStatus
        {
            get { return m_SourceCharacterStatus; }
            set { m_SourceCharacterStatus = value; }
        }

        public string StatusMessage
        {
            get { return m_StatusMessage; }
            set { m_StatusMessage = value; }
        }

        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_ChatAliasStatusNotification();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            // The status sits between the two strings as a single raw byte, so the second length
            // prefix starts one byte after the alias ends.
            result.SourceCharacterStatus = (MessageEnum_ChatCharacterStatus)buffer[bufferOffset];
            bufferOffset += 1;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.StatusMessage = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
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
            // Casting to byte keeps only enum values 0–255.
            temp = new byte[1];
            temp[0] = (byte)SourceCharacterStatus;
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            // StatusMessage must be non-null because GetByteCount throws on null; an empty string
            // writes a 0 length and no bytes. Example: "Ann", a status and "hi" take 4+3+1+4+2 =
            // 14 bytes.
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(StatusMessage));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(StatusMessage);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
