/*
 * Message with type number 31 and no payload: Write adds no bytes, and Read returns a fresh
 * instance without moving the offset.
 */
using System;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_Keepalive : IMessage
    {
	
        public Message_Keepalive()
	    {
	    }

        public int Id
        {
            get
            {
                return 31;
            }
        }

        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_Keepalive message = new Message_Keepalive();
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
        }
    }
}
