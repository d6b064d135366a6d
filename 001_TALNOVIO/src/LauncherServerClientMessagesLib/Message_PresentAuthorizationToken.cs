/*
 * Carries an account id, a subscription id and an authorization token as a fixed 10-byte record of
 * 4, 2 and 4 bytes. Each value is in the host byte order that BitConverter uses. Write and Read
 * handle the fields in the same order, so reordering one side without the other shifts every later
 * field. Both advance the shared offset by exactly 10.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_PresentAuthorizationToken : IMessage
    {
        private Int32 m_AccountId;
        private Int16 m_SubscriptionId;
        private UInt32 m_AuthorizationToken;
	
        public Message_PresentAuthorizationToken()
	    {
	    }

        public int Id
        {
            get
            {
                return 3;
            }
        }
        public Int32 AccountId
        {
            get
            {
                return m_AccountId;
            }
            set
            {
                m_AccountId = value;
            }
        }
        public Int16 SubscriptionId
        {
            get
            {
                return m_SubscriptionId;
            }
            set
            {
                m_SubscriptionId = value;
            }
        }
        public UInt32 AuthorizationToken
        {
            get
            {
                return m_AuthorizationToken;
            }
            set
            {
                m_AuthorizationToken = value;
            }
        }


        /// <summary>
        /// Returns a new instance and does not read this object's fields. At least 10 bytes must
        /// remain from bufferOffset, or BitConverter throws.
        /// </summary>
        public IMessage Read(Byte[] buffer, ref int bufferOffset)
        {
            Message_PresentAuthorizationToken message = new Message_PresentAuthorizationToken();

            message.AccountId = BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            
            message.SubscriptionId = BitConverter.ToInt16(buffer, bufferOffset);
            bufferOffset += 2;
            
            message.AuthorizationToken = BitConverter.ToUInt32(buffer, bufferOffset);
            bufferOffset += 4;
            
		    return message;
        }

        public void Write(Byte[] buffer, ref int bufferOffset)
        {
            byte[] valueBuffer = null;

            valueBuffer = BitConverter.GetBytes(AccountId);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // SubscriptionId is an Int16, so GetBytes gives 2 bytes here, which matches the += 2
            // in Read.
            valueBuffer = BitConverter.GetBytes(SubscriptionId);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
            // The token is unsigned, so 4000000000 round-trips unchanged through ToUInt32. Reading
            // those bytes as an Int32 would give -294967296.
            valueBuffer = BitConverter.GetBytes(AuthorizationToken);
            valueBuffer.CopyTo(buffer, bufferOffset);
            bufferOffset += valueBuffer.Length;
            
        }
    }
}
