using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace TALNOVIO.Tests.Patching
{
	/// <summary>A patch package to serve: its manifest and the files beside it (paths under the patch folder).</summary>
	class ServedPatch
	{
		public string Name, FromVersion, TargetVersion, Type = "VersionTargeted", Manifest;
		public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
	}

	/// <summary>
	/// Lays out a patch server for the WebHost stand-in under &lt;www&gt;/127.0.0.1/game/:
	/// Manifests/CurrentVersion.xml, Manifests/PatchListManifest.xml (product Game, sub-product Main),
	/// Patches/&lt;name&gt;.ncpatch (RAR packages holding &lt;name&gt;\PatchManifest.xml and the files) and Repair/.
	/// </summary>
	static class PatchServer
	{
		public static void Publish(string www, string currentVersion, params ServedPatch[] patches)
		{
			string root = Path.Combine(www, "127.0.0.1", "game");
			Directory.CreateDirectory(Path.Combine(root, "Manifests"));
			Directory.CreateDirectory(Path.Combine(root, "Patches"));
			string list = "";
			foreach (ServedPatch patch in patches) {
				var entries = new[] { new KeyValuePair<string, byte[]>("PatchManifest.xml", System.Text.Encoding.UTF8.GetBytes(patch.Manifest)) }
					.Concat(patch.Files).Select(f => new KeyValuePair<string, byte[]>(patch.Name + "\\" + f.Key, f.Value));
				byte[] rar = RarWriter.Write(entries);
				File.WriteAllBytes(Path.Combine(root, "Patches", patch.Name + ".ncpatch"), rar);
				list += string.Format("<Patch PatchName=\"{0}\" FromVersion=\"{1}\" TargetVersion=\"{2}\" RelativePath=\"{0}.ncpatch\" FileHash=\"{3}\" FileLength=\"{4}\" Type=\"{5}\"/>",
					patch.Name, patch.FromVersion, patch.TargetVersion, Md5(rar), rar.Length, patch.Type);
			}
			File.WriteAllText(Path.Combine(root, "Manifests", "CurrentVersion.xml"),
				"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"" + currentVersion + "\"/></NCPatchServerResponse>");
			File.WriteAllText(Path.Combine(root, "Manifests", "PatchListManifest.xml"),
				"<NCPatchServerResponse><PatchListManifest><Patches ProductName=\"Game\" SubProductName=\"Main\">" + list + "</Patches></PatchListManifest></NCPatchServerResponse>");
		}

		/// <summary>A file of a group as the repair server hands it out: Repair/&lt;group&gt;/&lt;path&gt;.</summary>
		public static void AddRepairFile(string www, string group, string path, byte[] data)
		{
			string file = Path.Combine(www, "127.0.0.1", "game", "Repair", group, path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, data);
		}

		public static string Md5(byte[] data)
		{
			using (var md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "");
		}

		/// <summary>Manifest attributes Path, Length and Hash of a file's content.</summary>
		public static string FileAttributes(string path, byte[] data)
		{
			return string.Format("Path=\"{0}\" Length=\"{1}\" Hash=\"{2}\"", path, data.Length, Md5(data));
		}
	}
}
