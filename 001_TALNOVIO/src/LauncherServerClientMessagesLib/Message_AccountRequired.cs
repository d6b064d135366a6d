/*
 * Has no payload at all: Read returns a fresh instance without touching the buffer or offset, and
 * Write is empty, so a serialized copy takes zero bytes.
 */
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_AccountRequired : IMessage
    {
        #region private

        #endregion

        #region public

        public Message_AccountRequired()
        {
        }

        public int Id
        {
            get { return 25; }
        }

        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_AccountRequired();
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
        }

        #endregion
    }
}
