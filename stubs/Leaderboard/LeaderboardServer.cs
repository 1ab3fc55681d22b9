// Stand-in for the online leaderboard server that Highscore calls, on HttpListener. It answers the
// two calls the game makes, for any host name and whatever code is sent, and keeps one board:
//   GET /lb/CODE/add/ID/SCORE/NUMBER/TEXT  one entry per ID, holding its latest score, number and text
//   GET /lb/CODE/pipe/                     the entries as ID|SCORE|NUMBER|TEXT lines, highest score first
// The game reaches it through the http_proxy setting, which points the leaderboard's host name here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class LeaderboardServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, (int score, int number, string text)> board = new Dictionary<string, (int, int, string)>();

    public LeaderboardServer(int port)
    {
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        using LeaderboardServer server = new LeaderboardServer(port);
        Console.WriteLine("leaderboard stand-in listening on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string[] parts = context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(WebUtility.UrlDecode).ToArray();
            string answer = Answer(parts);
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(string[] parts)
    {
        if (parts.Length < 3 || parts[0] != "lb") return null;
        lock (board)
        {
            if (parts[2] == "add" && parts.Length >= 7 && int.TryParse(parts[4], out int score) && int.TryParse(parts[5], out int number))
            {
                board[parts[3]] = (score, number, parts[6]);
                return "OK";
            }
            if (parts[2] == "pipe")
                return string.Concat(board.OrderByDescending(e => e.Value.score)
                    .Select(e => e.Key + "|" + e.Value.score + "|" + e.Value.number + "|" + e.Value.text + "\n"));
        }
        return null;
    }

    public void Dispose() { listener.Close(); }
}
