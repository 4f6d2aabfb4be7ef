// Small replacement for the cross-promotion server, on loopback: answers the game's POST with the
// first game of its list that isn't the asking package, and serves the blank banners it links to.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class PromoServer {
	static readonly string[] games = { "com.example.gtracing.bike", "com.example.gtracing.truck", "com.example.gtracing.car" };
	readonly HttpListener listener = new HttpListener();
	public readonly string address;

	public PromoServer() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(address);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve() {
		while (true) {
			HttpListenerContext context = listener.GetContext();
			byte[] body;
			if (context.Request.HttpMethod == "POST") {
				string asking = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd())["package"];
				body = JsonSerializer.SerializeToUtf8Bytes(new {
					packageName = Array.Find(games, game => game != asking),
					mainMenuAdLink = address + "MainMenuBanner.png",
					subMenuHorozontalAdLink = address + "SubMenuBanner.png",
					quitMenuAdLink = address + "QuitBanner.png"
				});
			} else
				body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, context.Request.Url.Segments[^1]));
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}
	}
}
