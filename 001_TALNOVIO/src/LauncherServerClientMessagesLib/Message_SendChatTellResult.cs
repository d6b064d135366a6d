/*
 * Returns the recipient alias and text and adds a one-byte result code. The layout is a
 * length-prefixed UTF-8 alias, a length-prefixed UTF-8 text, then the result byte. Each prefix is
 * a 4-byte byte count in BitConverter's host byte order. Read and Write follow this order and
 * advance the shared offset past all three fields, which sit back to back with nothing between
 * them.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_SendChatTellResult : IMessage
    {
        private String m_ToChatAlias;
        private String m_Message;
        private MessageEnum_SendChatTellResult m_Result;
	
        public Message_SendChatTellResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 8;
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
        public MessageEnum_SendChatTellResult Result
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
        /// Returns a new instance. Each field's position depends on the prefixes before it. For
        /// example, alias "Bo" and text "hi" put the result byte at offset +12, for 13 bytes in
        /// total.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_SendChatTellResult message = new Message_SendChatTellResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.ToChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.Message = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            // The byte is cast without a range check, so any value from 0 to 255 becomes an enum
            // value.
            message.Result = (MessageEnum_SendChatTellResult)buffer[bufferOffset];
            bufferOffset += 1;
            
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
            
            // Both strings must be non-null before Write, because GetByteCount throws on null. An
            // empty string writes a zero prefix and no bytes.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Message));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(Message);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // One free byte must remain after the text, or CopyTo throws.
            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)Result;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
