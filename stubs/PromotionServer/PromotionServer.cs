// Small working replacement for the in-house promotion server: an HTTP proxy on 127.0.0.1 that answers for http://promotion.example/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Answers GET http://promotion.example/&lt;game identifier&gt; from a data file of promotions by identifier,
/// and every image URL (http://promotion.example/images/…) with a blank placeholder PNG.
/// </summary>
public sealed class PromotionServer : IDisposable
{
    private readonly TcpListener _listener;
    private readonly Dictionary<string, JsonElement> _promotions;
    private readonly byte[] _image;

    /// <summary>
    /// A server for <paramref name="port"/> (0: any free port) with the data file promotions.json and placeholder.png beside the program.
    /// </summary>
    public PromotionServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _promotions = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promotions.json")));
        _image = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "placeholder.png"));
    }

    /// <summary>
    /// The proxy address, e.g. http://127.0.0.1:5123, once started.
    /// </summary>
    public string Address => "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

    /// <summary>
    /// Runs the server on 127.0.0.1, port args[0] (default 5123), until the process is killed.
    /// </summary>
    public static void Main(string[] args)
    {
        using PromotionServer server = new PromotionServer(args.Length > 0 ? int.Parse(args[0]) : 5123);
        server.Start();
        Console.WriteLine("Promotion server listening on " + server.Address);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Starts listening and answering.
    /// </summary>
    public void Start()
    {
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Stops listening.
    /// </summary>
    public void Dispose() => _listener.Stop();

    private void Serve()
    {
        try
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }
        catch (Exception e) when (e is SocketException or InvalidOperationException)
        {
            // Dispose ends the wait.
        }
    }

    private void Answer(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string target = reader.ReadLine().Split(' ')[1];
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }

                string path = new Uri(new Uri("http://promotion.example/"), target).AbsolutePath;
                bool image = path.StartsWith("/images/");
                byte[] body = image ? _image : Encoding.UTF8.GetBytes(Promotions(path.Trim('/')));
                string head = $"HTTP/1.1 200 OK\r\nContent-Type: {(image ? "image/png" : "application/json")}\r\n"
                    + $"Content-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(body);
            }
            catch (IOException)
            {
                // The client went away.
            }
        }
    }

    private string Promotions(string identifier)
    {
        return _promotions.TryGetValue(identifier, out JsonElement promotions)
            ? JsonSerializer.Serialize(new { error = false, promotions })
            : JsonSerializer.Serialize(new { error = true, message = "Unknown game identifier: " + identifier });
    }
}
