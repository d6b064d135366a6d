/*
 * Carries a chat alias and a one-byte result code. The layout is a 4-byte UTF-8 byte count in host
 * byte order, the alias bytes, then the result byte. Read and Write handle these in the same order
 * and both move the shared offset past them. For example, the alias "Ana" takes 4+3+1 = 8 bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RejectFriendResult : IMessage
    {
        private String m_SourceChatAlias;
        private MessageEnum_RejectFriendResult m_Result;
	
        public Message_RejectFriendResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 17;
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
        public MessageEnum_RejectFriendResult Result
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
        /// Returns a new instance. The result byte comes right after the alias, so a wrong length
        /// prefix shifts its position. The cast then gives an unrelated enum value.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RejectFriendResult message = new Message_RejectFriendResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            message.Result = (MessageEnum_RejectFriendResult)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // The length is counted in UTF-8 bytes so that Read can step over exactly the string.
            // With a multi-byte character, the count is larger than the string's Length.
            // SourceChatAlias must be set, because GetByteCount throws on null.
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
