// Stand-in for the game's servers: a small HTTP program on loopback answering the paths the game
// calls on accounts.example and api.example, computed from the request and the data files in
// data/ (packs.json, cdkeys.json, rank.json, logparam.json, sensitive.txt, promotions.json),
// packing the asset bundles of data/bundles/ for the resource host (a version file, the info list
// and each bundle, in the layout the game checks), and serving files under data/files/<host>/ for
// the image hosts. Port: GAME_SERVER_PORT (8100).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SharpCompress.Compressors.LZMA;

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
            Match bundle = Regex.Match(path, "^/\\d+/[^_/]+_(.+)$");
            if (host == "res.example" && bundle.Success)
            {
                body = BundleFile(bundle.Groups[1].Value);
                if (body == null) { status = 404; body = Encoding.UTF8.GetBytes("not found"); }
            }
            else if (answer != null) body = Encoding.UTF8.GetBytes(answer);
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
        if (host == "res.example") return null;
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
            case "/promotion":
                return Load("promotions.json").ToJsonString(json);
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

    /// <summary>
    /// The resource host's files: "time" is the online version, "info" the bundle list, any other
    /// name a bundle of data/bundles (a zip of its folder). Each is sent with its bytes inverted and
    /// an 8-byte sum of them; the info list and the bundles are LZMA inside that, and what the LZMA
    /// holds is itself inverted (the info list with its sum, as the game keeps it).
    /// </summary>
    byte[] BundleFile(string name)
    {
        string dir = Path.Combine(data, "bundles");
        string version = File.ReadAllText(Path.Combine(dir, "version.txt")).Trim();
        string[][] bundles = File.ReadAllLines(Path.Combine(dir, "list.txt")).Where(l => l.Trim().Length > 0)
            .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
        if (name == "time") return WithSum(Invert(Encoding.UTF8.GetBytes(version)));
        if (name == "info")
        {
            var info = new StringBuilder(version + "\n");
            for (int i = 0; i < bundles.Length; i++)
            {
                byte[] inverted = Invert(Zip(Path.Combine(dir, bundles[i][0])));
                ulong sum = 0;
                foreach (byte b in inverted) sum += b;
                string deps = string.Join("|", bundles[i].Skip(1).Select(d => Array.FindIndex(bundles, x => x[0] == d)));
                info.Append(i + "," + bundles[i][0] + "," + sum + "," + (inverted.Length + 1023) / 1024 + "," + deps + "\n");
            }
            return WithSum(Invert(Lzma(WithSum(Invert(Encoding.UTF8.GetBytes(info.ToString()))))));
        }
        if (!bundles.Any(b => b[0] == name)) return null;
        return WithSum(Invert(Lzma(Invert(Zip(Path.Combine(dir, name))))));
    }

    static byte[] Invert(byte[] bytes) => bytes.Select(b => (byte)~b).ToArray();

    static byte[] WithSum(byte[] bytes)
    {
        ulong sum = 0;
        foreach (byte b in bytes) sum += b;
        return bytes.Concat(BitConverter.GetBytes(sum)).ToArray();
    }

    /// <summary>The "lzma alone" layout: 5 property bytes, the 8-byte length, the stream.</summary>
    static byte[] Lzma(byte[] bytes)
    {
        var compressed = new MemoryStream();
        byte[] properties;
        using (var encoder = new LzmaStream(new LzmaEncoderProperties(), false, compressed))
        {
            encoder.Write(bytes, 0, bytes.Length);
            properties = encoder.Properties;
        }
        return properties.Concat(BitConverter.GetBytes((long)bytes.Length)).Concat(compressed.ToArray()).ToArray();
    }

    /// <summary>A folder as a zip, entries in name order with a fixed time, so its sum stays the same.</summary>
    static byte[] Zip(string folder)
    {
        var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                ZipArchiveEntry entry = zip.CreateEntry(Path.GetRelativePath(folder, file).Replace('\\', '/'));
                entry.LastWriteTime = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);
                using (Stream s = entry.Open()) s.Write(File.ReadAllBytes(file));
            }
        return stream.ToArray();
    }

    public void Dispose() => listener.Close();
}
