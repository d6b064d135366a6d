/*
 * Carries one SourceChatAlias and converts it between object and bytes as a 4-byte length followed
 * by the UTF-8 text. Read and Write use the same layout and advance the caller's ref offset by the
 * same amount, which lets this record sit among other data in one buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_IsChatAliasAvailable : IMessage
    {
        #region private

        private string m_SourceChatAlias = null;

        #endregion

        #region public

        public Message_IsChatAliasAvailable()
        {
        }

        public int Id
        {
            get { return 28; }
        }

        public string SourceChatAlias
        {
            get { return m_SourceChatAlias; }
            set { m_SourceChatAlias = value; }
        }

        /// <summary>
        /// Produces a new instance; alias "Kai" occupies 7 bytes, 4 of length and 3 of text.
        /// </summary>
        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_IsChatAliasAvailable();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.SourceChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            // A null alias makes GetByteCount throw, so set it before writing.
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(SourceChatAlias));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(SourceChatAlias);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
