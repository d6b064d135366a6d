/*
 * Parses a downloaded patch server response file into an NCPatchServerResponse. It relies on the
 * generic XML loader for preprocessing and deserialization, and Response hands back the loaded
 * object.
 */
using System.Collections.Generic;

using TALNOVIO.Patcher.Data.Client;
using TALNOVIO.Patcher;

namespace TALNOVIO.Patcher
{
	internal class PatchServerResponseDocument : SelfLoadingXmlObject<NCPatchServerResponse>
	{
		public NCPatchServerResponse Response
		{
			get { return LoadedObject; }
		}

		public PatchServerResponseDocument(string filename) :
			this(filename, null) {}

		public PatchServerResponseDocument(string filename, IList<string> propertiesFiles) :
			this(filename, propertiesFiles, null) { }

		public PatchServerResponseDocument(string filename, IList<string> propertiesFiles, XmlPreprocess.PropertyBag otherProperties) :
			base(filename , propertiesFiles, otherProperties) {}
	}
}
