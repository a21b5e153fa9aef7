// Stand-in for the maker's update server (it can't be had): serves one folder of update files on 127.0.0.1.
// Update files are named like the versions the update page reads, e.g. "arUpdate14.1_R3_{2024-03-01}.exe".
//   POST version, language, branche, os: 200 with the headers "page" (the info page) and "file" (the download address)
//            of the newest file of the posted version's edition that is newer than it; 404 when there is none.
//   GET ?dir=D:          an HTML page naming the files of the subfolder D (the test builds).
//   GET ?dir=D&file=F:   the bytes of the file F in the subfolder D.
//   GET /info/F:         an HTML page about the file F.
//   GET /F:              the bytes of the file F.
// Usage: UpdateServer.exe <folder> [port]   (port 8771 unless given)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace UpdateServer
{
	public static class Program
	{
		private static readonly Regex Version = new Regex(@"^(?<edition>[a-zA-Z]+(\d+)?[a-zA-Z]+)(?<major>\d+)(\.(?<minor>\d+))?_(?<release>[a-zA-Z]+)(?<number>\d+)?_(HF(?<hotfix>\d+)_)?{(?<date>\d{4}-\d{2}-\d{2})}");
		private static readonly string[] Releases = { "test", "alpha", "beta", "rx", "rc", "r" };

		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: UpdateServer.exe <folder> [port]");
				return 2;
			}
			int port = args.Length > 1 ? int.Parse(args[1]) : 8771;
			Start(Path.GetFullPath(args[0]), port);
			Console.WriteLine("serving {0} on http://127.0.0.1:{1}/", Path.GetFullPath(args[0]), port);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>Starts answering on 127.0.0.1:port in the background; Stop the listener to end.</summary>
		public static HttpListener Start(string folder, int port)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					try { Answer(context, folder, string.Format("http://127.0.0.1:{0}/", port)); }
					catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
					finally { context.Response.Close(); }
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		private static void Answer(HttpListenerContext context, string folder, string address)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			if (request.HttpMethod == "POST")
			{
				string posted = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())["version"];
				string[] current = Order(posted);
				string newest = null;
				foreach (string file in Directory.GetFiles(folder).Select(Path.GetFileName))
				{
					string[] order = Order(file);
					if (current != null && order != null && order[0] == current[0] && string.CompareOrdinal(order[1], current[1]) > 0
						&& (newest == null || string.CompareOrdinal(order[1], Order(newest)[1]) > 0))
						newest = file;
				}
				Console.WriteLine("check {0}: {1}", posted?.Trim(), newest ?? "none");
				if (newest == null)
				{
					response.StatusCode = 404;
					return;
				}
				response.AddHeader("page", address + "info/" + newest);
				response.AddHeader("file", address + newest);
				return;
			}
			string dir = request.QueryString["dir"];
			string name = dir != null ? dir + "/" + request.QueryString["file"] : Uri.UnescapeDataString(request.Url.AbsolutePath);
			bool info = dir == null && name.StartsWith("/info/");
			string path = Path.Combine(folder, name.Substring(info ? 6 : 0).TrimStart('/'));
			Console.WriteLine("get {0}", name);
			if (Directory.Exists(path))
			{
				Write(response, "<html><body><h1>" + dir + "</h1><ul>" + string.Concat(Directory.GetFiles(path).Select(f => "<li>" + Path.GetFileName(f) + "</li>")) + "</ul></body></html>");
			}
			else if (File.Exists(path) && info)
			{
				var file = new FileInfo(path);
				Write(response, string.Format("<html><body><h1>{0}</h1><p>{1} bytes, {2:yyyy-MM-dd}</p></body></html>", file.Name, file.Length, file.LastWriteTime));
			}
			else if (File.Exists(path))
			{
				using (FileStream stream = File.OpenRead(path))
				{
					response.ContentLength64 = stream.Length;
					stream.CopyTo(response.OutputStream);
				}
			}
			else
			{
				response.StatusCode = 404;
			}
		}

		private static void Write(HttpListenerResponse response, string html)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(html);
			response.ContentType = "text/html; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>The edition of a version name and a text that sorts as the versions do; null when it is none.</summary>
		private static string[] Order(string name)
		{
			Match m = Version.Match(name ?? "");
			int release = Array.IndexOf(Releases, m.Groups["release"].Value.ToLowerInvariant());
			if (!m.Success || release < 0)
				return null;
			Func<string, int> number = group => int.TryParse(m.Groups[group].Value, out int n) ? n : 0;
			return new[] { m.Groups["edition"].Value.ToLowerInvariant(),
				string.Format("{0:D6}.{1:D6}.{2}.{3:D6}.{4:D6}.{5}", number("major"), number("minor"), release, number("number"), number("hotfix"), m.Groups["date"].Value) };
		}
	}
}
