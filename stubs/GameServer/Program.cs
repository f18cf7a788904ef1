// A stand-in for the game's web server (prices and chest odds, remote flags, the notice, the run
// and user statistics, the receipt check). The scripts name fixed addresses (203.0.113.10 and
// named hosts); the engine stand-in's WWW swaps their scheme, host and port for the GAME_SERVER
// setting and keeps path and query, so this server answers on the paths exactly as the scripts
// write them.
//
// Rules:
//   * A URL path maps plainly to a file under the data folder (query ignored):
//     /gameserver/snowdata.php -> data/gameserver/snowdata.php. A path with no such file answers 404.
//   * GET answers 200 with that file's bytes.
//   * POST reads the form (application/x-www-form-urlencoded), appends one line to the log file,
//       /path key=value key=value ...
//     with keys and values decoded, and answers 200 with that file's bytes. Every POST path ships
//     the body "0", which the receipt check reads as "not verified" and SubmitData as sent.
//   * Any other method answers 405.
//
// Shipped data (data/):
//   gameserver/snowdata.php              GET  ServerData: version + 9 prices + 10 chest odds
//   gameserver/pyramid2_android101.php   GET  web.initData: "Tapjoy,HideFreeBtn"
//   api/gameNotice.php                   GET  JsonParse.Quest: the notice
//   zombiechasing_data.php               POST SubmitData run totals        -> 0
//   zombiechasing_email.php              POST SubmitData user name/email   -> 0
//   verifyiapreceipt_buy.php             POST store receipt check          -> 0
//   verifyiapreceipt_sanbox.php          POST store receipt check (test)   -> 0
//
// Command line: GameServer [prefix] [logPath] [dataDir]
//   prefix   a loopback HttpListener prefix, default http://127.0.0.1:5080/
//   logPath  default gameserver.log in the working folder
//   dataDir  default the data folder copied beside the program (AppContext.BaseDirectory/data)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
    public const string DefaultPrefix = "http://127.0.0.1:5080/";
    public const string DefaultLogFile = "gameserver.log";

    static readonly object logLock = new object();

    /// <summary>
    /// Starts serving on <paramref name="prefix"/> (a loopback http address; a missing final '/'
    /// is added) and returns the running listener; <c>Stop()</c> or <c>Close()</c> on it ends
    /// the server. POST form lines go to <paramref name="logPath"/> (relative to the working
    /// folder); bodies come from <paramref name="dataDir"/>, or the shipped data folder when null.
    /// </summary>
    public static HttpListener Start(string prefix, string logPath, string dataDir = null)
    {
        if (string.IsNullOrEmpty(prefix)) prefix = DefaultPrefix;
        if (!prefix.EndsWith("/")) prefix += "/";
        CheckLoopback(prefix);

        string log = Path.GetFullPath(string.IsNullOrEmpty(logPath) ? DefaultLogFile : logPath);
        string logDir = Path.GetDirectoryName(log);
        if (!string.IsNullOrEmpty(logDir)) Directory.CreateDirectory(logDir);

        string data = Path.GetFullPath(string.IsNullOrEmpty(dataDir) ? DefaultDataDir() : dataDir);
        if (!Directory.Exists(data))
            throw new DirectoryNotFoundException("game server data folder not found: " + data);

        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() => Serve(listener, log, data));
        return listener;
    }

    /// <summary>The data folder shipped beside the program (or beside a referencing project's output).</summary>
    public static string DefaultDataDir()
    {
        string beside = Path.Combine(AppContext.BaseDirectory, "data");
        if (Directory.Exists(beside)) return beside;
        string asmDir = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
        if (!string.IsNullOrEmpty(asmDir) && Directory.Exists(Path.Combine(asmDir, "data")))
            return Path.Combine(asmDir, "data");
        return beside;
    }

    static void CheckLoopback(string prefix)
    {
        Uri uri;
        if (!Uri.TryCreate(prefix, UriKind.Absolute, out uri) || uri.Scheme != Uri.UriSchemeHttp)
            throw new ArgumentException("not an http prefix: " + prefix);
        if (uri.IsLoopback) return;
        throw new ArgumentException("the game server stand-in binds to a loopback address only: " + prefix);
    }

    static async Task Serve(HttpListener listener, string log, string data)
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = await listener.GetContextAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                return; // stopped or closed
            }
            _ = Task.Run(() => Handle(ctx, log, data));
        }
    }

    static void Handle(HttpListenerContext ctx, string log, string data)
    {
        var req = ctx.Request;
        var resp = ctx.Response;
        try
        {
            string path = Uri.UnescapeDataString(req.Url.AbsolutePath);
            string file = MapPath(data, path);
            string method = req.HttpMethod.ToUpperInvariant();

            if (method != "GET" && method != "POST")
            {
                Answer(resp, 405, "method not allowed\n");
            }
            else if (file == null || !File.Exists(file))
            {
                if (method == "POST") Drain(req);
                Answer(resp, 404, "not found: " + path + "\n");
            }
            else
            {
                if (method == "POST")
                {
                    string body;
                    using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    WriteLog(log, path, ParseForm(body));
                }
                Answer(resp, 200, File.ReadAllBytes(file));
            }
        }
        catch (Exception e)
        {
            try { Answer(resp, 500, e.Message + "\n"); } catch (Exception) { }
        }
    }

    /// <summary>data + URL path, or null when the path would leave the data folder.</summary>
    static string MapPath(string data, string urlPath)
    {
        string rel = urlPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
        if (rel.Length == 0) return null;
        string full = Path.GetFullPath(Path.Combine(data, rel));
        string root = data.EndsWith(Path.DirectorySeparatorChar.ToString()) ? data : data + Path.DirectorySeparatorChar;
        return full.StartsWith(root, StringComparison.Ordinal) ? full : null;
    }

    /// <summary>Decodes an x-www-form-urlencoded body into its pairs, in order.</summary>
    public static List<KeyValuePair<string, string>> ParseForm(string body)
    {
        var pairs = new List<KeyValuePair<string, string>>();
        if (string.IsNullOrEmpty(body)) return pairs;
        foreach (string part in body.Split('&'))
        {
            if (part.Length == 0) continue;
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? string.Empty : part.Substring(eq + 1);
            pairs.Add(new KeyValuePair<string, string>(Decode(key), Decode(value)));
        }
        return pairs;
    }

    static string Decode(string s)
    {
        return WebUtility.UrlDecode(s);
    }

    static void WriteLog(string log, string path, List<KeyValuePair<string, string>> fields)
    {
        var line = new StringBuilder(path);
        foreach (var kv in fields)
            line.Append(' ').Append(OneLine(kv.Key)).Append('=').Append(OneLine(kv.Value));
        line.Append('\n');
        lock (logLock)
            File.AppendAllText(log, line.ToString(), new UTF8Encoding(false));
    }

    // keeps each request on one line
    static string OneLine(string s)
    {
        return s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
    }

    static void Drain(HttpListenerRequest req)
    {
        try { req.InputStream.CopyTo(Stream.Null); } catch (Exception) { }
    }

    static void Answer(HttpListenerResponse resp, int status, string text)
    {
        Answer(resp, status, Encoding.UTF8.GetBytes(text));
    }

    static void Answer(HttpListenerResponse resp, int status, byte[] body)
    {
        resp.StatusCode = status;
        resp.ContentType = "text/plain; charset=utf-8";
        resp.ContentLength64 = body.Length;
        resp.OutputStream.Write(body, 0, body.Length);
        resp.OutputStream.Close();
    }
}

static class Program
{
    static int Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : GameServer.DefaultPrefix;
        string logPath = args.Length > 1 ? args[1] : GameServer.DefaultLogFile;
        string dataDir = args.Length > 2 ? args[2] : null;

        HttpListener listener;
        try
        {
            listener = GameServer.Start(prefix, logPath, dataDir);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("GameServer: " + e.Message);
            Console.Error.WriteLine("usage: GameServer [http://127.0.0.1:PORT/] [logPath] [dataDir]");
            return 1;
        }

        Console.WriteLine("GameServer listening on " + string.Join(" ", listener.Prefixes)
            + ", data " + (dataDir == null ? GameServer.DefaultDataDir() : Path.GetFullPath(dataDir))
            + ", log " + Path.GetFullPath(logPath));

        // wait until killed (Ctrl+C or SIGTERM); standard input is not read, so it runs in the background
        var done = new ManualResetEventSlim(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
        done.Wait();
        try { listener.Close(); } catch (Exception) { }
        return 0;
    }
}
