// Stands in for the game's web server: takes POST <Url>/<METHOD> on 127.0.0.1, keeps and prints each request, answers a JSON object naming the method and the count of requests taken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
	HttpListener listener;
	public string Url { get; private set; }
	// Requests taken, in order (locked while added).
	public List<(string method, string body)> requests = new List<(string method, string body)>();

	public void Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port;
		listener = new HttpListener();
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			HttpListenerResponse response = context.Response;
			if (context.Request.HttpMethod != "POST")
			{
				response.StatusCode = 405;
				response.Close();
				continue;
			}
			string method = context.Request.Url.AbsolutePath.Trim('/');
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			int count;
			lock (requests)
			{
				requests.Add((method, body));
				count = requests.Count;
			}
			Console.WriteLine("[server] " + method + " " + body);
			byte[] answer = Encoding.UTF8.GetBytes("{\"status\":\"ok\",\"method\":\"" + method + "\",\"received\":" + count + "}");
			response.ContentType = "application/json";
			response.ContentLength64 = answer.Length;
			response.OutputStream.Write(answer, 0, answer.Length);
			response.Close();
		}
	}
}
