/*
 * Reads product identity and target version for patching: a patch file is opened through a new
 * PatchLoader per call, while manifest files go straight to PatchManifest's static readers.
 */
#region Usings

using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using TALNOVIO.Patcher;
using TALNOVIO.Patcher.Data.Client;

#endregion

namespace TALNOVIO.Patcher.PatchUtilities
{
    public static class PatchHelper
    {
        public static PatcherProductID ExtractProductNameFromPatch(string patchFilename)
        {
        	// Nothing is cached, so each call reloads the patch file.
        	PatchLoader patchLoader = new PatchLoader(patchFilename);
        	return patchLoader.ExtractProductNames();
        }

        public static PatcherProductID ExtractProductNameFromManifest(string manifestFilename)
        {
            return PatchManifest.ExtractProductNameFromManifest(manifestFilename);
        }

        public static Version ExtractTargetVersionFromManifest(string manifestFilename)
        {
            return PatchManifest.ExtractTargetVersionFromManifest(manifestFilename);
        }

        #region Private Members

        /// <summary>
        /// The lazy quantifier stops at the first closing tag, so two adjacent Root Directory
        /// elements "a" and "b" capture "a", not both.
        /// </summary>
        private const string s_patternRootDirectory = @"<Root Directory>(?<RootDirectory>.+?)</Root Directory>";

        private static Regex s_regexRootDirectory = new Regex(s_patternRootDirectory);

        #endregion
    }
}
