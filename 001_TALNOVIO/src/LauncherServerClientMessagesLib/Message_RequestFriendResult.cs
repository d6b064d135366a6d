/*
 * Carries a target alias and a one-byte result code. The layout is a 4-byte UTF-8 byte count in
 * host byte order, the alias bytes, then the result byte. Read and Write follow this order and
 * both advance the shared offset past the message. The alias "Ana" takes 4+3+1 = 8 bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RequestFriendResult : IMessage
    {
        private String m_TargetChatAlias;
        private MessageEnum_RequestFriendResult m_Result;
	
        public Message_RequestFriendResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 11;
            }
        }
        public String TargetChatAlias
        {
            get
            {
                return m_TargetChatAlias;
            }
            set
            {
                m_TargetChatAlias = value;
            }
        }
        public MessageEnum_RequestFriendResult Result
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
        /// Returns a new instance. Any byte from 0 to 255 is cast to the result enum unchecked. A
        /// wrong alias prefix makes Read take the result from the wrong position.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RequestFriendResult message = new Message_RequestFriendResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.TargetChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            message.Result = (MessageEnum_RequestFriendResult)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // The count is taken in UTF-8 bytes so that it matches what GetBytes writes next.
            // TargetChatAlias must be set, because GetByteCount throws on null.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(TargetChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(TargetChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)Result;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
