/*
 * Carries one target chat alias as a length-prefixed UTF-8 string, with a 4-byte byte count in
 * BitConverter's host byte order. Write appends the count and bytes, and Read consumes them. Both
 * advance the shared offset past the alias.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_RequestFriend : IMessage
    {
        private String m_TargetChatAlias;
	
        public Message_RequestFriend()
	    {
	    }

        public int Id
        {
            get
            {
                return 10;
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
        /// Builds a new instance from the buffer. The alias "Zoë" moves the offset by 4+4 = 8,
        /// because the prefix holds the UTF-8 byte count. A zero prefix gives an empty string.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_RequestFriend message = new Message_RequestFriend();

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
