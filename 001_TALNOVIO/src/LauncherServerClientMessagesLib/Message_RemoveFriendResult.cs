/*
 * Carries a target alias followed by a one-byte result code. The alias is stored as a 4-byte UTF-8
 * byte count in host byte order plus its bytes, and the result byte comes last. Read and Write use
 * the same order and move the shared offset past both fields. The alias "Bo" gives 4+2+1 = 7
 * bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RemoveFriendResult : IMessage
    {
        private String m_TargetChatAlias;
        private MessageEnum_RemoveFriendResult m_Result;
	
        public Message_RemoveFriendResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 20;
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
        public MessageEnum_RemoveFriendResult Result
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
        /// Returns a new instance. The result byte's position depends on the alias prefix, and the
        /// byte is cast to the enum with no range check, so any value from 0 to 255 is accepted.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RemoveFriendResult message = new Message_RemoveFriendResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.TargetChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            message.Result = (MessageEnum_RemoveFriendResult)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // The prefix is a byte count: "Zoë" writes 4, not 3. TargetChatAlias must be set
            // before this call, because GetByteCount throws on null.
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
