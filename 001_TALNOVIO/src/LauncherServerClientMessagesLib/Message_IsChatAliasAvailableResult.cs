/*
 * Carries a chat alias and a one-byte result code, and turns them into bytes and back. Write lays
 * out a 4-byte length in the host byte order that BitConverter uses, then the alias as UTF-8, then
 * the result byte. Read takes the same fields in the same order. Both move the shared offset past
 * the message, so the caller can continue from where they stop.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_IsChatAliasAvailableResult : IMessage
    {
        private String m_SourceChatAlias;
        private MessageEnum_IsChatAliasAvailableResult m_Result;
	
        public Message_IsChatAliasAvailableResult()
	    {
	    }

        /// <summary>
        /// Fixed type number for this message; every message type in this library returns a
        /// different value.
        /// </summary>
        public int Id
        {
            get
            {
                return 29;
            }
        }
        public String SourceChatAlias
        {
            get
            {
                return m_SourceChatAlias;
            }
            set
            {
                m_SourceChatAlias = value;
            }
        }
        public MessageEnum_IsChatAliasAvailableResult Result
        {
            get
            {
                return m_Result;
            }
            set
            {
                m_Result = value;
            }
        }


        /// <summary>
        /// Returns a new instance built from the buffer and leaves this instance's fields
        /// untouched. A length of 0 gives an empty alias. A negative length, or one that runs past
        /// the end of the buffer, makes GetString throw.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_IsChatAliasAvailableResult message = new Message_IsChatAliasAvailableResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            message.Result = (MessageEnum_IsChatAliasAvailableResult)buffer[bufferOffset];
            bufferOffset += 1;

		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // The prefix counts UTF-8 bytes, not characters. "Zoë" is 3 characters but 4 bytes, so
            // 4 is written and Read takes 4 bytes back. SourceChatAlias must be set first, because
            // GetByteCount throws on null.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(SourceChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)Result;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
