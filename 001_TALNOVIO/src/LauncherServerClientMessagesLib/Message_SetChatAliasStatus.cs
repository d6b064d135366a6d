/*
 * Carries an alias, a one-byte status and a status text. The layout is a length-prefixed UTF-8
 * alias, the status byte, then a length-prefixed UTF-8 text. Each prefix is a 4-byte byte count in
 * BitConverter's host byte order. Because the status byte sits between the two strings, Read must
 * take the alias, the byte and the text in exactly that order. Both methods leave the shared
 * offset just after the text.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_SetChatAliasStatus : IMessage
    {
        private String m_SourceChatAlias;
        private MessageEnum_ChatCharacterStatus m_SourceCharacterStatus;
        private String m_StatusMessage;
	
        public Message_SetChatAliasStatus()
	    {
	    }

        public int Id
        {
            get
            {
                return 22;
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


        /// <summary>
        /// Returns a new instance. Alias "Ana" and text "away" take 4+3+1+4+4 = 16 bytes, with the
        /// status byte at offset +7.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_SetChatAliasStatus message = new Message_SetChatAliasStatus();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            // The status is cast with no range check, so any byte from 0 to 255 becomes a status
            // value. The textLength read next is the status text's own prefix, reusing the
            // variable from the alias.
            message.SourceCharacterStatus = (MessageEnum_ChatCharacterStatus)buffer[bufferOffset];
            bufferOffset += 1;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.StatusMessage = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(SourceChatAlias);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // Writing the status here, between the two strings, keeps the layout that Read
            // expects. Moving it would make Read treat the status byte as part of the text prefix.
            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)SourceCharacterStatus;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // StatusMessage must be non-null, because GetByteCount throws on null. An empty text
            // writes a zero prefix and no bytes.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(StatusMessage));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(StatusMessage);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
