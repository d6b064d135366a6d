/*
 * Grants or removes Full Control for the Everyone group on each path given on the command line.
 * Main checks the mode word and that each path exists, resolves the Everyone SID to an account
 * name, and passes each path to ModifyAccess. ModifyAccess edits two rules in one in-memory access
 * list: one for the object itself and one inherited by its children. It writes the list back only
 * when both edits report success. Paths are handled in order, and the first failure ends the run
 * with earlier paths already changed.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Permissions;

namespace ModifyPermissions
{
    class Program
    {
        /// <summary>
        /// Usage: ModifyPermissions [grant|deny] paths...
        /// </summary>
        static int Main(string[] args)
        {
            // Needs the mode word plus at least one path; exit code 1 marks bad usage.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Incorrect Usage");
                return 1;
            }

            bool grant;
            switch (args[0])
            {
                case "grant":
                    grant = true;
                    break;
                case "deny":
                    grant = false;
                    break;
                default:
                    Console.Error.WriteLine("Incorrect Usage");
                    return 1;
            }

            // Index 0 holds the mode word, so paths start at 1; exit code 2 means a missing path
            // and 3 a failed or thrown modification.
            for (int i = 1; i < args.Length; i++)
            {
                String path = args[i];
                if (!Exists(path))
                {
                    Console.Error.WriteLine("Path doesn't exist");
                    return 2;
                }

                try
                {
                    // "WorldSid" = Everyone
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    IdentityReference identity = sid.Translate(typeof(NTAccount));
                    if (!ModifyAccess(path, identity, grant))
                    {
                        Console.Error.WriteLine("Unknown error while modifying access.");
                        return 3;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Unexpected error: " + e);
                    return 3;
                }

            }
            return 0;
        }

        static private bool Exists(String path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary> Modifies the access permissions on a folder.
        /// Adds or removes Full control for the specified user on the folder and all sub-folders</summary>
        static private bool ModifyAccess(String path, IdentityReference identity, bool grant)
        {
            if (path == null || path == "") { return false; }

            // Files should have no trailing slash
            // Folders should have a trailing slash
            // Remove it from both files and directories to normalise inputs
            path = path.TrimEnd('\\');

            bool result;

            FileSystemRights rights = FileSystemRights.FullControl;

            // applies to this folder only
            FileSystemAccessRule rule = new FileSystemAccessRule(identity, rights, 
                InheritanceFlags.None,
                PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            

            // add to ACL
            DirectoryInfo di = new DirectoryInfo(path);
            DirectorySecurity sec = di.GetAccessControl(AccessControlSections.Access);
            // With Set, existing Allow rules for this identity are replaced by this one; with
            // Remove, the matching rights are taken away. The result flag tells whether the change
            // applied.
            result = false;
            if (grant)
            {
                sec.ModifyAccessRule(AccessControlModification.Set, rule, out result);
            }
            else
            {
                sec.ModifyAccessRule(AccessControlModification.Remove, rule, out result);
            }
            if (!result)
            {
                return false;
            }

            // The second rule is InheritOnly with object and container inheritance, so it skips
            // the folder itself but flows to child files and folders. Add merges it with the Set
            // rule above rather than replacing it.
            InheritanceFlags subFlags = InheritanceFlags.ObjectInherit;
            subFlags |= InheritanceFlags.ContainerInherit;

            rule = new FileSystemAccessRule(identity, rights, subFlags,
                PropagationFlags.InheritOnly, AccessControlType.Allow);
            result = false;
            if (grant)
            {
                sec.ModifyAccessRule(AccessControlModification.Add, rule, out result);
            }
            else
            {
                sec.ModifyAccessRule(AccessControlModification.Remove, rule, out result);
            }
            if (!result)
            {
                return false;
            }

            // Both edits act on the same in-memory copy, and only this call writes it to disk, so
            // an earlier false return leaves the path unchanged.
            di.SetAccessControl(sec);
            return true;
        }
    }
}
