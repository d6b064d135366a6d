/*
 * Keeps chat state for each friend, keyed by chat alias. FriendData holds an alias that is fixed
 * at construction, plus a status message, status and Vivox username that can change. FriendDB is
 * the dictionary itself and compares aliases ignoring case, so lookups, AddOrFind and the sync
 * share one case-insensitive key set. FindByVivoxUsername instead scans the values.
 */
using System;
using System.Collections.Generic;

namespace LauncherServerClientLib
{
    public class FriendData
    {
        private string m_chatAlias;
        private string m_statusMessage;
        private ChatAliasStatus m_status;
        private string m_vivoxUsername;

        public string ChatAlias
        {
            get
            {
                return m_chatAlias;
            }
        }

        public string StatusMessage
        {
            get
            {
                return m_statusMessage;
            }
            set
            {
                m_statusMessage = value;
            }
        }

        public ChatAliasStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

        public string VivoxUsername
        {
            get
            {
                return m_vivoxUsername;
            }
            set
            {
                m_vivoxUsername = value;
            }
        }

        public FriendData(string chatAlias)
        {
            m_chatAlias = chatAlias;
        }
    }

    public class FriendDB : Dictionary<string, FriendData>
    {
        public FriendDB() : base(StringComparer.OrdinalIgnoreCase) { }
        public FriendDB(FriendDB source) : base(source, StringComparer.OrdinalIgnoreCase) { }
        /// <summary>
        /// Uses Add, so a list holding the same alias twice, even in different case such as "Ann"
        /// and "ann", throws ArgumentException.
        /// </summary>
        public FriendDB(List<string> source) : base(StringComparer.OrdinalIgnoreCase)
        {
            foreach (string friend in source)
            {
                Add(friend, new FriendData(friend));
            }
        }

        public FriendData AddOrFind(string chatAlias)
        {
            FriendData friend;
            if (!TryGetValue(chatAlias, out friend))
            {
                friend = new FriendData(chatAlias);
                Add(chatAlias, friend);
            }
            return friend;
        }

        /// <summary>
        /// Linear scan with case-sensitive comparison that returns the first match in dictionary
        /// order, or null. vivoxUsername must not be null, since Equals is called on it.
        /// </summary>
        public FriendData FindByVivoxUsername(string vivoxUsername)
        {
            foreach (FriendData friendData in this.Values)
            {
                if (vivoxUsername.Equals(friendData.VivoxUsername))
                {
                    return friendData;
                }
            }
            return null;
        }

        public void SyncToMasterFriendsList(List<string> friends)
        {
            // Keys are gathered first and removed afterwards, because removing from the dictionary
            // while enumerating Keys throws InvalidOperationException.
            List<string> friendsToRemove = new List<string>();

            foreach (string friend in Keys)
            {
                // List.Contains compares case-sensitively, unlike the keys. A stored "Bob" with
                // master "bob" is removed here and then re-added below as a new entry, losing its
                // status and Vivox username.
                if (!friends.Contains(friend))
                {
                    friendsToRemove.Add(friend);
                }
            }

            foreach (string friend in friendsToRemove)
            {
                Remove(friend);
            }

            foreach (string friend in friends)
            {
                // ContainsKey guards Add, so duplicate aliases in the master list are added only
                // once.
                if (!ContainsKey(friend))
                {
                    Add(friend, new FriendData(friend));
                }
            }
        }
    }
}
