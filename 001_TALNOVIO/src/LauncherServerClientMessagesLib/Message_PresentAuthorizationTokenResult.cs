/*
 * Carries a single result code stored as one byte. Write appends it and Read takes it back, and
 * each moves the shared offset by 1.
 */
using System;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_PresentAuthorizationTokenResult : IMessage
    {
        private MessageEnum_PresentAuthorizationTokenResult m_Result;
	
        public Message_PresentAuthorizationTokenResult()
	    {
	    }

        public int Id
        {
            get
            {
                return 4;
            }
        }
        public MessageEnum_PresentAuthorizationTokenResult Result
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


        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_PresentAuthorizationTokenResult message = new Message_PresentAuthorizationTokenResult();

            // The byte is cast straight to the enum with no range check, so any value from 0 to
            // 255 becomes an enum value, whether or not it has a name. An offset at the end of the
            // buffer throws.
            message.Result = (MessageEnum_PresentAuthorizationTokenResult)buffer[bufferOffset];
            bufferOffset += 1;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            valueBuffer = new byte[1];
            // One free byte must remain at bufferOffset, or CopyTo throws.
            valueBuffer[0] = (byte)Result;
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
