// Stand-in for the game's high-score server: a small program of its own on a loopback port. It
// serves the two pages ScoreManager asks for, reached through http_proxy=http://127.0.0.1:PORT:
// addscore.php keeps a score when its hash is the MD5 of name + score + secret, and display.php
// lists the kept scores as name-score lines, best first, ten at most. Scores live while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class HighScoreServer : IDisposable
{
    private readonly TcpListener _listener;
    private readonly string _secret;
    private readonly List<KeyValuePair<string, int>> _scores = new List<KeyValuePair<string, int>>();

    /// <summary>
    /// Listens on 127.0.0.1 at the port, or a free one for 0.
    /// </summary>
    public HighScoreServer(int port, string secret)
    {
        _secret = secret;
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        _ = Serve();
    }

    public int Port
    {
        get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        using (HighScoreServer server = new HighScoreServer(port, Environment.GetEnvironmentVariable("HIGHSCORE_SECRET") ?? "YOUR_SECRET_KEY"))
        {
            Console.WriteLine("high scores on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                return;
            }
            _ = Handle(client);
        }
    }

    private async Task Handle(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        using (StreamReader reader = new StreamReader(stream))
        {
            string[] request = ((await reader.ReadLineAsync()) ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
            {
            }
            int status = 404;
            string body = string.Empty;
            if (request.Length == 3 && request[0] == "GET")
            {
                Uri uri = new Uri(new Uri("http://localhost"), request[1]);
                status = Answer(uri.AbsolutePath, uri.Query, out body);
            }
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : status == 403 ? " Forbidden" : " Not Found")
                + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(head);
            await stream.WriteAsync(content);
        }
    }

    private int Answer(string path, string query, out string body)
    {
        Dictionary<string, string> args = query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : string.Empty));
        lock (_scores)
        {
            if (path.EndsWith("/display.php"))
            {
                body = string.Concat(_scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + "-" + s.Value + "\n"));
                return 200;
            }
            if (path.EndsWith("/addscore.php"))
            {
                args.TryGetValue("name", out string name);
                args.TryGetValue("score", out string score);
                args.TryGetValue("hash", out string hash);
                string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name + score + _secret))).ToLowerInvariant();
                if (name == null || !int.TryParse(score, out int value) || hash != expected)
                {
                    body = "Bad hash";
                    return 403;
                }
                _scores.Add(new KeyValuePair<string, int>(name, value));
                body = string.Empty;
                return 200;
            }
        }
        body = "Not found";
        return 404;
    }

    public void Dispose()
    {
        _listener.Stop();
    }
}
