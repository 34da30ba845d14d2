// Stand-in for the game's server, not a rebuild of it: a small HTTP server on 127.0.0.1 that
// answers GET /NAME?... with the file NAME.json from the folder it is given, and 404 without one.
// Start: dotnet run --project stubs/server -- [port, 8090 by default] [folder, replies/ by default]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	private readonly TcpListener listener;
	private readonly string folder;

	/// <summary>Starts answering at once; port 0 takes a free one.</summary>
	public GameServer(string folder, int port = 0)
	{
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public string URL { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

	public void Stop() { listener.Stop(); }

	private async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(client));
		}
	}

	private void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string name = request.Length > 1 ? Path.GetFileName(request[1].Split('?')[0]) : string.Empty;
			string file = Path.Combine(folder, name + ".json");
			bool found = request[0] == "GET" && name != string.Empty && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
			string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
				"\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
		string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "replies");
		GameServer server = new GameServer(folder, port);
		Console.WriteLine("Game server stand-in at " + server.URL + ", answering from " + folder);
		Thread.Sleep(Timeout.Infinite);
	}
}
