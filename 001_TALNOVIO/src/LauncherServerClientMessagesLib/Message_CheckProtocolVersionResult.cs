/*
 * Carries a single MessageEnum_CheckProtocolVersionResult value encoded as one byte. Write narrows
 * the enum to a byte and Read casts the byte back, each moving the ref offset by 1.
 */
using System;
using System.Collections.Generic;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_CheckProtocolVersionResult : IMessage
    {
        #region private

        private MessageEnum_CheckProtocolVersionResult m_Result;

        #endregion

        #region public

        public Message_CheckProtocolVersionResult()
        {
        }

        public int Id
        {
            get { return 2; }
        }

        public MessageEnum_CheckProtocolVersionResult Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_CheckProtocolVersionResult();
            // Every byte value 0–255 converts to the enum without a check, including ones the enum
            // does not name.
            result.Result = (MessageEnum_CheckProtocolVersionResult)buffer[bufferOffset];
            bufferOffset += 1;
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            // Only enum values 0–255 fit in this one byte.
            temp = new byte[1];
            temp[0] = (byte)Result;
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
