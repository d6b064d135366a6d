using System;

namespace TALNOVIO.Utilities
{
	public static class UriUtilities
	{
		/// <summary>
		/// Resolves relativeUri below baseUri, treating baseUri as a folder even without a trailing
		/// slash: "http://h/a" + "b.xml" gives "http://h/a/b.xml".
		/// </summary>
		public static Uri Combine(Uri baseUri, string relativeUri)
		{
			if (!baseUri.AbsoluteUri.EndsWith("/"))
			{
				baseUri = new Uri(baseUri.AbsoluteUri + "/");
			}
			return new Uri(baseUri, relativeUri);
		}
	}
}
