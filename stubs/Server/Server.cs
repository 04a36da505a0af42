// Stand-in for the game's two web servers, as one local HTTP server on 127.0.0.1 (the WWW stand-in's setting
// UNITY_WWW_HOST=127.0.0.1:<port> points the game's requests at it):
// - the promo server: GET .../<file> answers <file> from the folder www/ (config.xml, the promo config that
//   AdvertizingCenter.config names; banner.png, a banner image);
// - the token server: POST .../purchase_get.php with the field user_id answers the tokens earned by that user
//   since the last ask ("none" when nothing, "error" when the request names no user), as CurrencyManager.CheckPurchases
//   asks; GET .../tapjoy_callback.php?snuid=<user>&currency=<tokens> records tokens earned, as the offer wall's
//   server calls back when an offer is completed.
// Start: dotnet run --project stubs/Server -- <port>; or in-process: new ServerStandIn(port), Dispose() stops it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class ServerStandIn : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, int> earned = new Dictionary<string, int>();
	readonly string folder = Path.Combine(AppContext.BaseDirectory, "www");

	public ServerStandIn(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Dispose()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			byte[] answer;
			try { answer = Answer(context); }
			catch (Exception)
			{
				context.Response.StatusCode = 400;
				answer = Encoding.UTF8.GetBytes("error");
			}
			try
			{
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
			catch (Exception) { }   // the asker has gone
		}
	}

	byte[] Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string file = Path.GetFileName(request.Url.AbsolutePath);
		if (file == "purchase_get.php")
			return Encoding.UTF8.GetBytes(Tokens(HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())["user_id"]));
		if (file == "tapjoy_callback.php")
		{
			string user = request.QueryString["snuid"];
			int tokens = int.Parse(request.QueryString["currency"]);
			lock (earned) earned[user] = (earned.TryGetValue(user, out int had) ? had : 0) + tokens;
			return Encoding.UTF8.GetBytes("OK");
		}
		if (File.Exists(Path.Combine(folder, file)))
			return File.ReadAllBytes(Path.Combine(folder, file));
		context.Response.StatusCode = 404;
		return new byte[0];
	}

	// The tokens recorded for the user, handed over once.
	string Tokens(string user)
	{
		if (string.IsNullOrEmpty(user)) return "error";
		lock (earned)
		{
			if (!earned.TryGetValue(user, out int tokens)) return "none";
			earned.Remove(user);
			return tokens.ToString();
		}
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		using (new ServerStandIn(port))
		{
			Console.WriteLine("Serving on 127.0.0.1:" + port + "; set UNITY_WWW_HOST=127.0.0.1:" + port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
