using System.Collections.Generic;
using System.Xml;

namespace TALNOVIO.Utilities
{
	public static class XmlUtilities
	{
		/// <summary>
		/// The nodes of the given type, in document order.
		/// </summary>
		public static List<XmlNode> FilterNodesOfType(XmlNodeList nodes, XmlNodeType nodeType)
		{
			List<XmlNode> result = new List<XmlNode>();
			foreach (XmlNode node in nodes)
			{
				if (node.NodeType == nodeType)
				{
					result.Add(node);
				}
			}
			return result;
		}
	}
}
