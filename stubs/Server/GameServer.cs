// Stand-in for the game's servers: a small HTTP program on loopback answering the paths the game
// calls on accounts.example and api.example, computed from the request and the data files in
// data/ (packs.json, cdkeys.json, rank.json, logparam.json, sensitive.txt), and serving files
// under data/files/<host>/ for the resource and image hosts. Port: GAME_SERVER_PORT (8100).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string data;
    readonly HashSet<string> usedCodes = new HashSet<string>();
    readonly Dictionary<string, string> archives = new Dictionary<string, string>();
    readonly Dictionary<string, string> nicknames = new Dictionary<string, string>();
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public int Port { get; }

    public GameServer(int port, string dataDir)
    {
        Port = port;
        data = dataDir;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Loop);
    }

    public static int Main()
    {
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        using (var server = new GameServer(string.IsNullOrEmpty(port) ? 8100 : int.Parse(port), Path.Combine(AppContext.BaseDirectory, "data")))
        {
            Console.WriteLine("Game server stand-in on http://127.0.0.1:" + server.Port + "/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        return 0;
    }

    async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Handle(context));
        }
    }

    void Handle(HttpListenerContext context)
    {
        byte[] body;
        int status = 200;
        try
        {
            Dictionary<string, string> form = Form(context.Request);
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string host = (context.Request.Headers["X-Original-Host"] ?? context.Request.UserHostName).Split(':')[0];
            string answer = Answer(host, path, form);
            if (answer != null) body = Encoding.UTF8.GetBytes(answer);
            else
            {
                string file = Path.GetFullPath(Path.Combine(data, "files", host, path.TrimStart('/')));
                if (file.StartsWith(Path.GetFullPath(Path.Combine(data, "files"))) && File.Exists(file)) body = File.ReadAllBytes(file);
                else { status = 404; body = Encoding.UTF8.GetBytes("not found"); }
            }
        }
        catch (Exception e) { status = 500; body = Encoding.UTF8.GetBytes(e.Message); }
        context.Response.StatusCode = status;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    static Dictionary<string, string> Form(HttpListenerRequest request)
    {
        var form = new Dictionary<string, string>();
        string text = request.Url.Query.TrimStart('?');
        if (request.HasEntityBody) using (var reader = new StreamReader(request.InputStream)) text += "&" + reader.ReadToEnd();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
        }
        return form;
    }

    JsonNode Load(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(data, file)));
    static string Get(Dictionary<string, string> form, string key) => form.TryGetValue(key, out string v) ? v : "";

    /// <summary>The answer for an API path, or null when the path is a file to serve.</summary>
    string Answer(string host, string path, Dictionary<string, string> form)
    {
        switch (path)
        {
            case "/bigbear/getPacksList":
                return new JsonObject { ["status"] = 1, ["param"] = Load("packs.json") }.ToJsonString(json);
            case "/bigbear/getCDKey":
                return CDKey(Get(form, "cdkey"));
            case "/bigbear/getAddRank":
                return Rank(Get(form, "uid"));
            case "/Newgame/gameArchive":
                lock (archives) archives[Get(form, "uid")] = Get(form, "data");
                return new JsonObject { ["status"] = 1 }.ToJsonString(json);
            case "/user/updateUser":
                return UpdateUser(Get(form, "uid"), Get(form, "nickname"));
            case "/game/getLogParam":
                return Load("logparam.json").ToJsonString(json);
        }
        return null;
    }

    /// <summary>A known, unused code answers status 1 with its rewards (type_id_value) and is used up.</summary>
    string CDKey(string code)
    {
        JsonNode rewards = Load("cdkeys.json")[code];
        lock (usedCodes)
        {
            if (rewards == null || usedCodes.Contains(code)) return new JsonObject { ["status"] = 0 }.ToJsonString(json);
            usedCodes.Add(code);
        }
        return new JsonObject { ["status"] = 1, ["data"] = rewards.DeepClone() }.ToJsonString(json);
    }

    /// <summary>The rank list from rank.json, highest score first, with the asking player's own row.</summary>
    string Rank(string uid)
    {
        JsonNode table = Load("rank.json");
        var users = table["users"].AsArray().Select(u => u.DeepClone().AsObject()).OrderByDescending(u => (int)u["score"]).ToList();
        var ranked = new JsonArray();
        JsonObject mine = null;
        for (int i = 0; i < users.Count; i++)
        {
            users[i]["rank"] = i + 1;
            if ((string)users[i]["uid"] == uid) mine = new JsonObject { ["score"] = users[i]["score"].DeepClone(), ["rank"] = i + 1 };
            ranked.Add(users[i]);
        }
        var result = new JsonObject
        {
            ["time"] = table["time"].DeepClone(),
            ["count"] = users.Count,
            ["images"] = table["images"].DeepClone(),
            ["myrank"] = mine,
            ["rank"] = ranked,
        };
        return new JsonObject { ["status"] = 1, ["data"] = result }.ToJsonString(json);
    }

    /// <summary>A nickname with a word from sensitive.txt is refused (status 0); others are kept.</summary>
    string UpdateUser(string uid, string nickname)
    {
        string[] words = File.ReadAllLines(Path.Combine(data, "sensitive.txt")).Where(w => w.Trim().Length > 0).ToArray();
        if (nickname.Length == 0 || words.Any(w => nickname.Contains(w.Trim()))) return new JsonObject { ["status"] = 0 }.ToJsonString(json);
        lock (nicknames) nicknames[uid] = nickname;
        return new JsonObject { ["status"] = 1, ["nickname"] = nickname }.ToJsonString(json);
    }

    public void Dispose() => listener.Close();
}
