/*
 * Carries one chat alias as a length-prefixed string: a 4-byte UTF-8 byte count in BitConverter's
 * host byte order, followed by the UTF-8 bytes. Write emits that pair and Read consumes it. Both
 * advance the shared offset so that more data can follow.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RejectFriend : IMessage
    {
        private String m_SourceChatAlias;
	
        public Message_RejectFriend()
	    {
	    }

        public int Id
        {
            get
            {
                return 16;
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


        /// <summary>
        /// Builds a new instance. The alias "Ana" takes 7 bytes (a prefix holding 3, then 3 bytes),
        /// so the offset moves by 7. A zero prefix gives an empty string.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RejectFriend message = new Message_RejectFriend();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // SourceChatAlias must be non-null here, because GetByteCount throws on null.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(SourceChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
