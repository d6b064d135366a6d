/*
 * Has an empty payload: Write puts no bytes and leaves the offset unchanged, and Read consumes
 * nothing and returns a new instance, so the message carries nothing beyond its type.
 */
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_ChatAliasLoggedOut : IMessage
    {
        #region private

        #endregion

        #region public

        public Message_ChatAliasLoggedOut()
        {
        }

        public int Id
        {
            get { return 6; }
        }

        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_ChatAliasLoggedOut();
            return result;
        }

        public void Write(byte[] buffer, ref int bufferOffset)
        {
        }

        #endregion
    }
}
