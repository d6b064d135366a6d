/*
 * Returns an alias, a status and a status text, and appends a one-byte result code. The layout is
 * a length-prefixed UTF-8 alias, the status byte, a length-prefixed UTF-8 text, then the result
 * byte. Each prefix is a 4-byte byte count in BitConverter's host byte order. Read and Write use
 * the same order and advance the shared offset past all four fields. It is the same layout as
 * Message_SetChatAliasStatus with one extra byte at the end.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_SetChatAliasStatusResult : IMessage
    {
        private String m_SourceChatAlias;
        private MessageEnum_ChatCharacterStatus m_SourceCharacterStatus;
        private String m_StatusMessage;
        private MessageEnum_SetChatAliasStatusResult m_Result;
	
        public Message_SetChatAliasStatusResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 23;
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
        public MessageEnum_ChatCharacterStatus SourceCharacterStatus
        {
            get
            {
                return m_SourceCharacterStatus;
            }
            set
            {
                m_SourceCharacterStatus = value;
            }
        }
        public String StatusMessage
        {
            get
            {
                return m_StatusMessage;
            }
            set
            {
                m_StatusMessage = value;
            }
        }
        public MessageEnum_SetChatAliasStatusResult Result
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
        /// Returns a new instance. Alias "Ana" and text "away" take 4+3+1+4+4+1 = 17 bytes, with
        /// the status byte at +7 and the result byte at +16.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_SetChatAliasStatusResult message = new Message_SetChatAliasStatusResult();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            // Both enum bytes in this method are cast without a range check, so any value from 0
            // to 255 is accepted.
            message.SourceCharacterStatus = (MessageEnum_ChatCharacterStatus)buffer[bufferOffset];
            bufferOffset += 1;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.StatusMessage = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            // The result is the final byte. Its position depends on both string prefixes, so a
            // wrong prefix puts it in the wrong place.
            message.Result = (MessageEnum_SetChatAliasStatusResult)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // SourceChatAlias and StatusMessage must both be non-null, because GetByteCount throws
            // on null.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(SourceChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)SourceCharacterStatus;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(StatusMessage));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(StatusMessage);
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
