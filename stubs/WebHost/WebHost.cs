// Stand-in for the launcher's web hosts and patch server (the *.example hosts in the code, which can't be
// had here): a small static HTTP/1.1 file server on 127.0.0.1. It serves one folder per host name,
// <root>/<host>/<path>, for plain requests (Host header) and proxy-form requests (GET http://host/path), so
// Mono's HttpWebRequest/WebClient reach every *.example URL unchanged through http_proxy=http://127.0.0.1:<port>.
// GET and HEAD only; Accept-Ranges: bytes and single "Range: bytes=a-b" requests; 404 for missing files.
// The query string is ignored. No TLS (no CONNECT). One request per connection.
// Start: WebHost <port> <root>   (port 0 picks a free one; the first line printed names the port)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebHostStandIn
{
	public static class WebHost
	{
		static string s_root;

		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port) || !Directory.Exists(args[1]))
			{
				Console.Error.WriteLine("usage: WebHost <port> <root folder>   (serves <root>/<host>/<path>)");
				return 1;
			}
			s_root = Path.GetFullPath(args[1]);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("WebHost listening on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/ serving " + s_root);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					string[] request = ReadLine(stream).Split(' ');
					string host = null, range = null, line;
					while ((line = ReadLine(stream)).Length > 0)
					{
						int colon = line.IndexOf(':');
						if (colon <= 0)
							continue;
						string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
						if (name == "host")
							host = value;
						else if (name == "range")
							range = value;
					}
					if (request.Length != 3)
					{
						Respond(stream, "400 Bad Request", null, 0, 0, false);
						return;
					}
					string method = request[0], target = request[1];
					if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
					{
						Uri uri = new Uri(target);
						host = uri.Host;
						target = uri.AbsolutePath;
					}
					if (host != null && host.LastIndexOf(':') > host.LastIndexOf(']'))
						host = host.Substring(0, host.LastIndexOf(':'));
					int query = target.IndexOf('?');
					if (query >= 0)
						target = target.Substring(0, query);
					string path = Uri.UnescapeDataString(target).TrimStart('/');
					string file = host == null ? null : Path.Combine(s_root, host.ToLowerInvariant(), path.Replace('/', Path.DirectorySeparatorChar));
					bool head = method == "HEAD";

					string status;
					if (method != "GET" && !head)
						status = "405 Method Not Allowed";
					else if (file == null || ("/" + path + "/").Contains("/../") || !File.Exists(file))
						status = "404 Not Found";
					else
						status = null;
					Console.WriteLine(method + " " + host + "/" + path + " " + (status ?? "found") + (range != null ? " " + range : ""));
					if (status != null)
					{
						Respond(stream, status, null, 0, 0, head);
						return;
					}

					long length = new FileInfo(file).Length, from = 0, to = length - 1;
					bool partial = range != null && range.StartsWith("bytes=") && range.IndexOf(',') < 0;
					if (partial)
					{
						string[] bounds = range.Substring(6).Split('-');
						if (bounds[0].Length > 0)
						{
							from = long.Parse(bounds[0]);
							if (bounds[1].Length > 0)
								to = Math.Min(to, long.Parse(bounds[1]));
						}
						else
							from = Math.Max(0, length - long.Parse(bounds[1]));
						if (from > to)
						{
							Respond(stream, "416 Range Not Satisfiable", null, 0, length, head);
							return;
						}
						Respond(stream, "206 Partial Content", file, from, to - from + 1, head, "Content-Range: bytes " + from + "-" + to + "/" + length + "\r\n");
					}
					else
						Respond(stream, "200 OK", file, 0, length, head);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e.Message);
				}
			}
		}

		static void Respond(NetworkStream stream, string status, string file, long from, long count, bool headOnly, string extraHeaders = "")
		{
			if (file == null)
			{
				// The error pages carry a short text body; 416 names the full length as RFC 7233 asks.
				string text = status + "\n";
				if (status.StartsWith("416"))
					extraHeaders = "Content-Range: bytes */" + count + "\r\n";
				count = Encoding.ASCII.GetByteCount(text);
				WriteHeader(stream, status, count, "text/plain", extraHeaders);
				if (!headOnly)
					stream.Write(Encoding.ASCII.GetBytes(text), 0, (int)count);
				return;
			}
			WriteHeader(stream, status, count, ContentType(file), extraHeaders);
			if (headOnly)
				return;
			using (FileStream input = File.OpenRead(file))
			{
				input.Seek(from, SeekOrigin.Begin);
				byte[] buffer = new byte[65536];
				while (count > 0)
				{
					int read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
					if (read <= 0)
						break;
					stream.Write(buffer, 0, read);
					count -= read;
				}
			}
		}

		static void WriteHeader(NetworkStream stream, string status, long length, string contentType, string extraHeaders)
		{
			string header = "HTTP/1.1 " + status + "\r\n" +
				"Date: " + DateTime.UtcNow.ToString("R") + "\r\n" +
				"Server: WebHost stand-in\r\n" +
				"Accept-Ranges: bytes\r\n" +
				extraHeaders +
				"Content-Type: " + contentType + "\r\n" +
				"Content-Length: " + length + "\r\n" +
				"Connection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(header);
			stream.Write(bytes, 0, bytes.Length);
		}

		static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml": return "text/xml";
				case ".htm":
				case ".html":
				case ".php": return "text/html";
				case ".txt": return "text/plain";
				case ".css": return "text/css";
				case ".js": return "application/javascript";
				case ".png": return "image/png";
				case ".jpg": return "image/jpeg";
				case ".gif": return "image/gif";
				default: return "application/octet-stream";
			}
		}

		static string ReadLine(NetworkStream stream)
		{
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
			{
				if (b != '\r')
					line.Append((char)b);
			}
			return line.ToString();
		}
	}
}
