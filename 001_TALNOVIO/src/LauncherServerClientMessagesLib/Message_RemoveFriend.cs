/*
 * Carries one target chat alias as a 4-byte UTF-8 byte count, in BitConverter's host byte order,
 * followed by the UTF-8 bytes. Write and Read handle this single pair and advance the shared
 * offset past it, so another item can follow in the same buffer.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RemoveFriend : IMessage
    {
        private String m_TargetChatAlias;
	
        public Message_RemoveFriend()
	    {
	    }

        public int Id
        {
            get
            {
                return 19;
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


        /// <summary>
        /// Returns a new instance. "Ana" moves the offset by 4+3 = 7. A zero prefix yields an empty
        /// alias, and a negative or oversized prefix makes GetString throw.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RemoveFriend message = new Message_RemoveFriend();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.TargetChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // TargetChatAlias must be non-null, because GetByteCount throws on null.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(TargetChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(TargetChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
