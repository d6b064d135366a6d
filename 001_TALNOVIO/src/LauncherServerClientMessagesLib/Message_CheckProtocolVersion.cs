/*
 * Carries a four-part protocol version (major, minor, build, revision) as a fixed 16-byte record
 * of four 4-byte integers in that order. Write emits them with BitConverter, which uses the
 * machine's native byte order, and Read decodes them into a new instance, each moving the ref
 * offset by 16 in total.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_CheckProtocolVersion : IMessage
    {
        #region private

        private int m_ProtocolVersionMajor;
        private int m_ProtocolVersionMinor;
        private int m_ProtocolVersionBuild;
        private int m_ProtocolVersionRevision;

        #endregion

        #region public

        public Message_CheckProtocolVersion()
        {
        }

        public int Id
        {
            get { return 1; }
        }

        public int ProtocolVersionMajor
        {
            get { return m_ProtocolVersionMajor; }
            set { m_ProtocolVersionMajor = value; }
        }

        public int ProtocolVersionMinor
        {
            get { return m_ProtocolVersionMinor; }
            set { m_ProtocolVersionMinor = value; }
        }

        public int ProtocolVersionBuild
        {
            get { return m_ProtocolVersionBuild; }
            set { m_ProtocolVersionBuild = value; }
        }

        public int ProtocolVersionRevision
        {
            get { return m_ProtocolVersionRevision; }
            set { m_ProtocolVersionRevision = value; }
        }

        /// <summary>
        /// No length prefix is needed because every field is a fixed-size int; the buffer must hold
        /// at least 16 bytes from the offset or ToInt32 throws.
        /// </summary>
        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_CheckProtocolVersion();
            result.ProtocolVersionMajor = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.ProtocolVersionMinor = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.ProtocolVersionBuild = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.ProtocolVersionRevision = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            // Order here must match Read: Major first, Revision last.
            temp = System.BitConverter.GetBytes(ProtocolVersionMajor);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = System.BitConverter.GetBytes(ProtocolVersionMinor);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = System.BitConverter.GetBytes(ProtocolVersionBuild);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = System.BitConverter.GetBytes(ProtocolVersionRevision);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
        }

        #endregion
    }
}
