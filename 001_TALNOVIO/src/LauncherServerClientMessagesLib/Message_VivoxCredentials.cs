/*
 * Carries four strings (a user name, a password, a server address and a SIP domain) as consecutive
 * length-prefixed UTF-8 fields. Each field is a 4-byte byte count in BitConverter's host byte
 * order followed by the bytes. Read and Write walk the fields in the same order. Each prefix lies
 * right after the previous string, so the fields can only be read in sequence. Both methods
 * advance the shared offset past the whole record.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_VivoxCredentials : IMessage
    {
        private String m_Username;
        private String m_Password;
        private String m_ServerAddress;
        private String m_SipDomain;
	
        public Message_VivoxCredentials()
	    {
	    }

        public int Id
        {
            get
            {
                return 32;
            }
        }
        public String Username
        {
            get
            {
                return m_Username;
            }
            set
            {
                m_Username = value;
            }
        }
        public String Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
            }
        }
        public String ServerAddress
        {
            get
            {
                return m_ServerAddress;
            }
            set
            {
                m_ServerAddress = value;
            }
        }
        public String SipDomain
        {
            get
            {
                return m_SipDomain;
            }
            set
            {
                m_SipDomain = value;
            }
        }


        /// <summary>
        /// Returns a new instance. With "u", "pw", "h" and "d" the record takes 4×4 + 1+2+1+1 = 21
        /// bytes. A zero prefix gives an empty string, and a negative prefix or one past the end
        /// makes GetString throw.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_VivoxCredentials message = new Message_VivoxCredentials();

            Int32 textLength = 0;
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.Username = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            // Each prefix is read at the offset left by the previous string, so textLength is
            // simply overwritten for each field.
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.Password = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.ServerAddress = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
            textLength = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            message.SipDomain = Encoding.UTF8.GetString(buffer, bufferOffset, textLength);
            bufferOffset += textLength;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            // Every string must be non-null before Write, because GetByteCount throws on null. The
            // buffer needs room for 16 bytes of prefixes plus all the string bytes, or CopyTo
            // throws.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Username));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(Username);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // The prefix is a byte count, not a character count. A password "ä1" is 2 characters
            // but 3 UTF-8 bytes, so 3 is written.
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Password));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(Password);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(ServerAddress));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(ServerAddress);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            valueBuffer = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SipDomain));
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            valueBuffer = Encoding.UTF8.GetBytes(SipDomain);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
        }
    }
}
