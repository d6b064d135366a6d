using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// The current user's rights on a folder, read from its access rules (allow rules for the user
	/// or the user's groups, with deny rules winning). Where the system keeps no access rules
	/// (Mono off Windows), full control means the folder can be written.
	/// </summary>
	public class UserFileAccessRights
	{
		private bool m_allowFullControl;
		private bool m_denyFullControl;

		public UserFileAccessRights(string path)
		{
			AuthorizationRuleCollection rules;
			try
			{
				rules = Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));
			}
			catch (Exception e) when (e is NotSupportedException || e is NotImplementedException)
			{
				m_allowFullControl = Directory.Exists(path) && DirectoryUtilities.HasAccess(path);
				return;
			}

			WindowsIdentity user = WindowsIdentity.GetCurrent();
			foreach (FileSystemAccessRule rule in rules)
			{
				if (!user.User.Equals(rule.IdentityReference) && !user.Groups.Contains(rule.IdentityReference))
				{
					continue;
				}
				if ((rule.FileSystemRights & FileSystemRights.FullControl) != FileSystemRights.FullControl)
				{
					continue;
				}
				if (rule.AccessControlType == AccessControlType.Deny)
				{
					m_denyFullControl = true;
				}
				else
				{
					m_allowFullControl = true;
				}
			}
		}

		public bool canFullControl()
		{
			return m_allowFullControl && !m_denyFullControl;
		}
	}
}
