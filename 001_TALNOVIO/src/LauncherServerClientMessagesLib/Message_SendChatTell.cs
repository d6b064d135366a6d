/*
 * Carries a recipient alias and a text as two consecutive length-prefixed UTF-8 strings. Each is a
 * 4-byte byte count in host byte order followed by the bytes. The second prefix starts exactly
 * where the first string ends, so Read must consume the alias fully before it can find the text.
 * Both methods advance the shared offset past the whole message.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_SendChatTell : IMessage
    {
        private String m_ToChatAlias;
        private String m_Message;
	
        public Message_SendChatTell()
	    {
	    }

        public int Id
        {
            get
            {
                return 7;
            }
        }
        public String ToChatAlias
        {
            get
            {
                return m_ToChatAlias;
            }
            set
            {
                m_ToChatAlias = value;
            }
        }
        public String Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value;
            }
        }


        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_SendChatTell message = new Message_SendChatTell();

            // textLength is reused for both strings, and each prefix is read fresh before its
            // GetString. For example, alias "Bo" and text "hi" take 4+2+4+2 = 12 bytes.
            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.ToChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.Message = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(ToChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(ToChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // Message may be empty, which writes a zero prefix and no bytes, but it must not be
            // null, because GetByteCount throws on null. The same holds for ToChatAlias above.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Message));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(Message);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
