/*
 * Carries a chat alias together with three alias lists (Friends, RequestedFriends,
 * RequestingFriends) and serializes them into a flat byte buffer. The layout is the
 * length-prefixed UTF-8 alias, then for each list in that fixed order a 4-byte count followed by
 * that many length-prefixed UTF-8 strings. Read rebuilds the lists into a new instance and Write
 * emits them, both moving the shared ref offset forward, so the two must keep the same list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PeldeFen;

namespace LauncherServerClientMessagesLib
{
    public class Message_ChatAliasLoggedIn : IMessage
    {
        #region private

        private string m_ChatAlias = null;

        #endregion

        #region public

        public Message_ChatAliasLoggedIn()
        {

        }

        public int Id
        {
            get { return 5; }
        }

        public string ChatAlias
        {
            get { return m_ChatAlias; }
            set { m_ChatAlias = value; }
        }

        /// <summary>
        /// Null until assigned; Write reads Count on it, so Friends and the two lists below must be
        /// set before serializing, while Read always assigns fresh lists.
        /// </summary>
        private List<string> m_Friends = null;
        public List<string> Friends
        {
            get { return m_Friends; }
            set { m_Friends = value; }
        }

        private List<string> m_RequestedFriends = null;
        public List<string> RequestedFriends
        {
            get { return m_RequestedFriends; }
            set { m_RequestedFriends = value; }
        }

        private List<string> m_RequestingFriends = null;
        public List<string> RequestingFriends
        {
            get { return m_RequestingFriends; }
            set { m_RequestingFriends = value; }
        }

        /// <summary>
        /// Ignores this instance's fields and returns a new object; the offset ends just past the
        /// last string of RequestingFriends.
        /// </summary>
        public IMessage Read(byte[] buffer, ref int bufferOffset)
        {
            var result = new Message_ChatAliasLoggedIn();
            var tempLength = 0;
            tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.ChatAlias = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
            bufferOffset += tempLength;
            // The count is read as a signed 4-byte value; 0 or any negative count skips the loop
            // and leaves an empty list, never null.
            var friendsCount = 0;
            friendsCount = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.Friends = new List<string>();
            for (int i = 0; i < friendsCount; ++i)
            {
                // Each entry carries its own length, so strings of different sizes follow each
                // other without separators.
                tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
                bufferOffset += 4;
                var tempString = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
                bufferOffset += tempLength;
                result.Friends.Add(tempString);
            }
            // Positions are implicit, so a count that differs from the entries actually written
            // would misalign this and every later read.
            var requestedFriendsCount = 0;
            requestedFriendsCount = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.RequestedFriends = new List<string>();
            for (int i = 0; i < requestedFriendsCount; ++i)
            {
                tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
                bufferOffset += 4;
                var tempString = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
                bufferOffset += tempLength;
                result.RequestedFriends.Add(tempString);
            }
            var requestingFriendsCount = 0;
            requestingFriendsCount = System.BitConverter.ToInt32(buffer, bufferOffset);
            bufferOffset += 4;
            result.RequestingFriends = new List<string>();
            for (int i = 0; i < requestingFriendsCount; ++i)
            {
                tempLength = System.BitConverter.ToInt32(buffer, bufferOffset);
                bufferOffset += 4;
                var tempString = Encoding.UTF8.GetString(buffer, bufferOffset, tempLength);
                bufferOffset += tempLength;
                result.RequestingFriends.Add(tempString);
            }
            return result;
        }

        /// <summary>
        /// The buffer must have room for everything written; CopyTo throws when it doesn't, after
        /// earlier fields have already been copied and the offset advanced.
        /// </summary>
        public void Write(byte[] buffer, ref int bufferOffset)
        {
            byte[] temp = null;
            temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(ChatAlias));
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            temp = Encoding.UTF8.GetBytes(ChatAlias);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            // Example: Friends = ["Bo"] writes count 1 (4 bytes), length 2 (4 bytes) and "Bo" (2
            // bytes), 10 bytes in all; an empty list writes just the 4-byte count 0.
            var friendsCount = Friends.Count;
            temp = System.BitConverter.GetBytes(friendsCount);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            for (int i = 0; i < friendsCount; ++i)
            {
                var tempString = Friends[i];
                // The prefix is the UTF-8 byte count, not the character count, so a character such
                // as "é" counts as 2.
                temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(tempString));
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
                temp = Encoding.UTF8.GetBytes(tempString);
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
            }
            // Same count-then-entries pattern as Friends, written second to match Read.
            var requestedFriendsCount = RequestedFriends.Count;
            temp = System.BitConverter.GetBytes(requestedFriendsCount);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            for (int i = 0; i < requestedFriendsCount; ++i)
            {
                var tempString = RequestedFriends[i];
                temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(tempString));
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
                temp = Encoding.UTF8.GetBytes(tempString);
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
            }
            // Written last, matching the last list Read parses.
            var requestingFriendsCount = RequestingFriends.Count;
            temp = System.BitConverter.GetBytes(requestingFriendsCount);
            temp.CopyTo(buffer, bufferOffset);
            bufferOffset += temp.Length;
            for (int i = 0; i < requestingFriendsCount; ++i)
            {
                var tempString = RequestingFriends[i];
                temp = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(tempString));
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
                temp = Encoding.UTF8.GetBytes(tempString);
                temp.CopyTo(buffer, bufferOffset);
                bufferOffset += temp.Length;
            }
        }

        #endregion
    }
}
