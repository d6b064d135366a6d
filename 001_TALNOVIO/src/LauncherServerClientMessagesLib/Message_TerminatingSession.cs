/*
 * Carries a single reason code stored as one byte. Write appends it and Read takes it back, and
 * each advances the shared offset by 1.
 */
using System;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_TerminatingSession : IMessage
    {
        private MessageEnum_TerminatingSessionReason m_Reason;
	
        public Message_TerminatingSession()
	    {
	    }

        public int Id
        {
            get
            {
                return 30;
            }
        }
        public MessageEnum_TerminatingSessionReason Reason
        {
            get
            {
                return m_Reason;
            }
            set
            {
                m_Reason = value;
            }
        }


        /// <summary>
        /// Returns a new instance. The byte at bufferOffset is cast straight to the reason enum
        /// with no range check, so any value from 0 to 255 is accepted. An offset past the end of
        /// the buffer throws.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_TerminatingSession message = new Message_TerminatingSession();

            message.Reason = (MessageEnum_TerminatingSessionReason)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            valueBuffer = new byte[1];
            valueBuffer[0] = (byte)Reason;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
