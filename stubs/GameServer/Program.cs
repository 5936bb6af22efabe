// Stand-in for the game's servers (contest server, remote config, Firebase Remote Config, special offers, tuning CDN, content and promo art, time feed, feedback) on 127.0.0.1.
using System.Buffers.Binary;
using System.Globalization;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.WebUtilities;

/// <summary>One look that can be voted on and ranked: from data/entries.json or sent to /submit.</summary>
public class Entry
{
    public string Id, ContestId, PlayerId, PlayerName, CountryCode;
    public int Score, Votes;
}

/// <summary>What the server was sent, kept in memory. Lock it while reading from another thread.</summary>
public class ServerState
{
    public readonly List<Entry> Entries = new();
    public readonly List<Dictionary<string, string>> Votes = new();        // one per counted image: user_id, image_id, vote, game_id
    public readonly Dictionary<string, Dictionary<string, string>> Registrations = new();  // by googleId
    public readonly List<Dictionary<string, string>> Submissions = new();  // looks sent to /submit
    public readonly List<Dictionary<string, string>> Inventory = new();    // /update_inventory forms
    public readonly List<Dictionary<string, string>> Feedback = new();     // feedback forms, plus "host"
    public readonly Dictionary<string, byte[]> Images = new();             // uploaded look images by file name
    public readonly List<string> Claims = new();                           // "user_id contest_id" per prize claimed at /contest/claim
}

public static class GameServerApp
{
    /// <summary>The state and base URL of the server started last.</summary>
    public static ServerState State { get; private set; }
    public static string Url { get; private set; }

    static readonly string[] Tuning = { "LockedItemCoin", "CoinMultiplier", "MultiplayerCoinMultiplier", "ScoreMultiplier", "multiplayer_score_multiplier", "OutFitCategory", "MultiplayerOutFitCategory", "SpecialEventScoring", "MultiplayerOfflineScoreMapping" };
    static readonly string[] ProgressTags = { "average_score", "events_participated", "closet_value", "player_name", "player_image", "country_code", "average_rating", "coins_earned" };
    const int VotePage = 5, LeaderboardSize = 10;

    public static void Main(string[] args)
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER"), claims = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--urls") url = args[i + 1];
            else if (args[i] == "--claims") claims = args[i + 1];
        var app = Start(string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080" : url, null, claims);
        Console.WriteLine("GameServer listening on " + Url);
        app.WaitForShutdown();
    }

    /// <summary>Starts listening on url (port 0 takes a free port) and returns once it listens; Url then holds the actual address.
    /// A claims file, when given, keeps the claimed prizes from one server run to the next.</summary>
    public static WebApplication Start(string url, string dataDir = null, string claimsFile = null)
    {
        dataDir ??= Path.Combine(AppContext.BaseDirectory, "data");
        // No configuration file watcher: a test run starts a server per test, and each watcher holds an inotify instance.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory, Args = new[] { "--hostBuilder:reloadConfigOnChange=false" } });
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url);
        // Proxied requests arrive in absolute form; their target's host wins over a differing Host header.
        builder.WebHost.ConfigureKestrel(o => o.AllowHostHeaderOverride = true);
        var app = builder.Build();
        var server = new Server { DataDir = dataDir, ClaimsFile = claimsFile, State = new ServerState() };
        if (File.Exists(claimsFile)) server.State.Claims.AddRange(File.ReadAllLines(claimsFile));
        foreach (var e in JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "entries.json"))).AsArray())
            server.State.Entries.Add(new Entry { Id = S(e["id"]), ContestId = S(e["contest_id"]), PlayerId = S(e["player_id"]), PlayerName = S(e["player_name"]), CountryCode = S(e["country_code"]), Score = Int(S(e["score"])) });
        app.Run(server.Handle);
        app.StartAsync().GetAwaiter().GetResult();
        server.Url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First().TrimEnd('/');
        State = server.State;
        Url = server.Url;
        return app;
    }

    static string S(JsonNode n) => n?.ToString() ?? "";
    static int Int(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;

    class Server
    {
        public string DataDir, Url, ClaimsFile;
        public ServerState State;

        public async Task Handle(HttpContext ctx)
        {
            var req = ctx.Request;
            string path = req.Path.Value ?? "/";
            string route = path.Split('&')[0].TrimEnd('/');
            var p = await Params(req);
            IResult result;
            lock (State)
                result = Answer(req, route, p);
            await result.ExecuteAsync(ctx);
            Console.WriteLine($"{req.Method} {req.GetDisplayUrl()} -> {ctx.Response.StatusCode}");
        }

        /// <summary>Query string, then "&amp;k=v" tails glued to the path, then the form body (urlencoded, multipart, or a raw body without a content type).</summary>
        static async Task<Dictionary<string, string>> Params(HttpRequest req)
        {
            var p = new Dictionary<string, string>();
            int amp = req.Path.Value?.IndexOf('&') ?? -1;
            if (amp >= 0)
                foreach (var kv in QueryHelpers.ParseQuery(req.Path.Value.Substring(amp + 1))) p[kv.Key] = kv.Value.ToString();
            foreach (var kv in req.Query) p[kv.Key] = kv.Value.ToString();
            if (req.HasFormContentType)
                foreach (var kv in await req.ReadFormAsync()) p[kv.Key] = kv.Value.ToString();
            else if (HttpMethods.IsPost(req.Method))
                foreach (var kv in QueryHelpers.ParseQuery(await new StreamReader(req.Body).ReadToEndAsync())) p[kv.Key] = kv.Value.ToString();
            return p;
        }

        IResult Answer(HttpRequest req, string route, Dictionary<string, string> p)
        {
            switch (route)
            {
                case "/contest_schedules": return ContestSchedules(p);
                case "/player_progress": return PlayerProgress(p);
                case "/submit": return Submit(req, p);
                case "/uploads/forvote": return ForVote(p);
                case "/uploads/vote": return Vote(p);
                case "/uploads/leaderboard": return Leaderboard(p);
                case "/update_inventory": return UpdateInventory(p);
                case "/contest/wins": return Json(new JsonObject { ["result"] = Wins(Get(p, "user_id")) });
                case "/contest/claim": return Claim(Get(p, "user_id"));
                case "/games/init": return Json(Data("remote_config.json"));
                case "/feeds/utcnow": return Json(new JsonObject { ["currentDateTime"] = DateTimeOffset.UtcNow.AddDays(Int(Environment.GetEnvironmentVariable("GAME_CLOCK_DAYS"))).ToString("yyyy-MM-dd'T'HH:mmzzz", CultureInfo.InvariantCulture) });
                case "/feedback/submit": return Feedback(req, p);
                case "/special_offers": return SpecialOffers();
            }
            if (route.StartsWith("/dynamic_values/")) return TuningFile(route);
            // Firebase Remote Config's fetch: the "firebase" values of remote_config.json as text (objects as their JSON).
            if (route.EndsWith("/namespaces/firebase:fetch"))
                return Json(new JsonObject { ["entries"] = new JsonObject(Data("remote_config.json")["firebase"].AsObject().Select(e => KeyValuePair.Create(e.Key, (JsonNode)e.Value.ToString()))), ["state"] = "UPDATE" });
            // No content packs exist: C.AssetUploadedVersion is 0 and src has no unzip code.
            if (route.EndsWith(".zip")) return Results.NotFound();
            string name = route.Substring(route.LastIndexOf('/') + 1);
            if (HttpMethods.IsGet(req.Method) && (name.EndsWith(".png") || name.EndsWith(".jpg") || name.EndsWith(".bytes")))
            {
                if (State.Images.TryGetValue(name, out var uploaded)) return Results.Bytes(uploaded, "image/png");
                string file = Path.Combine(DataDir, "images", name);
                return Results.Bytes(File.Exists(file) ? File.ReadAllBytes(file) : Png(64, 64, name), "image/png");
            }
            return Results.NotFound();
        }

        /// <summary>mode=vote adds how many looks the user can still vote on; mode=winners adds the user's rank ("--" for none) under the past-event key "Themebackground".</summary>
        IResult ContestSchedules(Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "game_id"))) return Json(Error("-1", "game_id missing"));
            var contests = Data("contests.json").AsArray();
            string mode = Get(p, "mode"), user = Get(p, "user_id");
            foreach (var c in contests.Select(c => c.AsObject()))
            {
                var entries = State.Entries.Where(e => e.ContestId == S(c["contest_id"])).ToList();
                if (mode == "vote")
                    c["images_to_vote_on"] = entries.Count(e => e.PlayerId != user && !State.Votes.Any(v => v["user_id"] == user && v["image_id"] == e.Id)).ToString();
                if (mode == "winners")
                {
                    int rank = Ranked(S(c["contest_id"])).ToList().FindIndex(e => e.PlayerId == user) + 1;
                    c["Themebackground"] = S(c["themebackground"]);
                    c["rank"] = rank > 0 ? rank.ToString() : "--";
                }
            }
            return Json(contests.Count > 0 ? new JsonObject { ["result"] = contests } : Error("-1", "no contests"));
        }

        /// <summary>The contests where the user's entry ranks on the leaderboard, with that position's prize as "C", less those the user claimed.</summary>
        JsonArray Wins(string user)
        {
            var wins = new JsonArray();
            foreach (var c in Data("contests.json").AsArray())
            {
                var top = Ranked(S(c["contest_id"])).ToList();
                int pos = top.FindIndex(e => e.PlayerId == user) + 1;
                if (pos > 0 && !State.Claims.Contains(user + " " + S(c["contest_id"])))
                    wins.Add(new JsonObject { ["contest_id"] = S(c["contest_id"]), ["wins"] = new JsonObject { ["theme"] = S(c["theme"]), ["score"] = top[pos - 1].Score.ToString(), ["position"] = pos.ToString(), ["C"] = S(c["prizes"][pos.ToString()]["c"]) } });
            }
            return wins;
        }

        /// <summary>Records every prize the user has won and not claimed as claimed, in the claims file too when there is one.</summary>
        IResult Claim(string user)
        {
            var claimed = Wins(user).Select(w => user + " " + S(w["contest_id"])).ToList();
            State.Claims.AddRange(claimed);
            if (ClaimsFile != null) File.AppendAllLines(ClaimsFile, claimed);
            return Json(new JsonObject { ["result"] = new JsonArray(claimed.Select(c => (JsonNode)c).ToArray()) });
        }

        IResult PlayerProgress(Dictionary<string, string> p)
        {
            string user = Get(p, "userid");
            if (user == "") return Json(Error("400", "userid missing"));
            var node = Data("players.json")[user]?.DeepClone().AsObject() ?? new JsonObject();
            foreach (var tag in ProgressTags) node[tag] ??= tag == "player_name" || tag == "country_code" ? "" : "0";
            if (State.Registrations.TryGetValue(user, out var reg)) node["player_name"] = Get(reg, "googleName");
            node["player_image"] = $"{Url}/uploads/avatars/{user}.png";
            node["closet_value"] = (Int(S(node["closet_value"])) + State.Inventory.Where(i => i["user_id"] == user).Sum(i => Int(Get(i, "unlock_cost")))).ToString();
            node["events_participated"] = (Int(S(node["events_participated"])) + State.Submissions.Where(s => s["user_id"] == user).Select(s => s["contest_id"]).Distinct().Count()).ToString();
            return Json(new JsonObject { ["result"] = node });
        }

        /// <summary>contestMode=register keeps the player's registration; any other mode is a look for contest_id (an uploaded file is its image).</summary>
        IResult Submit(HttpRequest req, Dictionary<string, string> p)
        {
            if (Get(p, "contestMode") == "register")
            {
                string id = Get(p, "googleId");
                if (id == "") return Json(Error("400", "googleId missing"), 400);
                State.Registrations[id] = p;
                return Json(new JsonObject { ["result"] = new JsonObject { ["status"] = "registered", ["googleId"] = id, ["registrations"] = State.Registrations.Count } });
            }
            string user = Get(p, "user_id") != "" ? p["user_id"] : Get(p, "googleId"), contest = Get(p, "contest_id");
            if (user == "" || contest == "") return Json(Error("400", "user_id and contest_id needed"), 400);
            var entry = new Entry { Id = (State.Entries.Select(e => Int(e.Id)).DefaultIfEmpty(0).Max() + 1).ToString(), ContestId = contest, PlayerId = user, CountryCode = Get(p, "country_code") };
            entry.PlayerName = State.Registrations.TryGetValue(user, out var reg) ? Get(reg, "googleName") : Get(p, "player_name");
            var file = req.HasFormContentType ? req.Form.Files.FirstOrDefault() : null;
            if (file != null)
            {
                using var ms = new MemoryStream();
                file.CopyTo(ms);
                State.Images[$"entry_{entry.Id}.png"] = ms.ToArray();
            }
            State.Entries.Add(entry);
            p["user_id"] = user;
            p["id"] = entry.Id;
            State.Submissions.Add(p);
            return Json(new JsonObject { ["result"] = new JsonObject { ["status"] = "submitted", ["id"] = entry.Id, ["image_url"] = ImageUrl(entry) } });
        }

        /// <summary>Page page_no of the contest's looks, leaving out the user's own and those the user already voted on.</summary>
        IResult ForVote(Dictionary<string, string> p)
        {
            string contest = Get(p, "contest_id"), user = Get(p, "user_id");
            if (contest == "") return Json(Error("400", "contest_id missing"));
            int page = Math.Max(1, Int(Get(p, "page_no")));
            var voted = State.Votes.Where(v => v["user_id"] == user).Select(v => v["image_id"]).ToHashSet();
            var list = new JsonArray();
            foreach (var e in State.Entries.Where(e => e.ContestId == contest).Skip((page - 1) * VotePage).Take(VotePage))
                if (e.PlayerId != user && !voted.Contains(e.Id))
                    list.Add(new JsonObject { ["id"] = e.Id, ["image_url"] = ImageUrl(e), ["contest_id"] = e.ContestId });
            return Json(new JsonObject { ["result"] = list });
        }

        /// <summary>votes = "image_id,&lt;id&gt;,vote,&lt;hearts&gt;," repeated; each image counts once per user, its hearts add to its score.</summary>
        IResult Vote(Dictionary<string, string> p)
        {
            string user = Get(p, "user_id");
            var parts = Get(p, "votes").Split(',').Select(x => x.Trim()).ToArray();
            int counted = 0;
            for (int i = 0; i + 3 < parts.Length; i += 4)
            {
                var entry = State.Entries.FirstOrDefault(e => e.Id == parts[i + 1]);
                int hearts = Int(parts[i + 3]);
                if (parts[i] != "image_id" || parts[i + 2] != "vote" || entry == null || hearts <= 0) continue;
                if (State.Votes.Any(v => v["user_id"] == user && v["image_id"] == entry.Id)) continue;
                entry.Votes++;
                entry.Score += hearts;
                State.Votes.Add(new Dictionary<string, string> { ["user_id"] = user, ["image_id"] = entry.Id, ["vote"] = hearts.ToString(), ["game_id"] = Get(p, "game_id") });
                counted++;
            }
            if (counted == 0) return Json(Error("400", "no vote counted"), 400);
            return Json(new JsonObject { ["result"] = new JsonObject { ["status"] = "ok", ["counted"] = counted } });
        }

        /// <summary>The leaderboard of a contest: its best entries by score, the earlier entry first on a tie.</summary>
        IEnumerable<Entry> Ranked(string contest) => State.Entries.Where(e => e.ContestId == contest).OrderByDescending(e => e.Score).ThenBy(e => Int(e.Id)).Take(LeaderboardSize);

        IResult Leaderboard(Dictionary<string, string> p)
        {
            string contest = Get(p, "contest_id");
            if (contest == "") return Json(Error("400", "contest_id missing"));
            var list = new JsonArray();
            int rank = 0;
            foreach (var e in Ranked(contest))
                list.Add(new JsonObject
                {
                    ["contest_id"] = e.ContestId, ["rank"] = (++rank).ToString(), ["player_id"] = e.PlayerId, ["player_name"] = e.PlayerName,
                    ["player_image"] = $"{Url}/uploads/avatars/{e.PlayerId}.png", ["image_url"] = ImageUrl(e), ["score"] = e.Score.ToString(),
                    ["votes"] = e.Votes.ToString(), ["country_code"] = e.CountryCode,
                });
            return Json(new JsonObject { ["result"] = list });
        }

        /// <summary>The special offers of data/special_offers.json, each running from now for its hours.</summary>
        IResult SpecialOffers()
        {
            var offers = Data("special_offers.json").AsArray();
            DateTime now = DateTime.UtcNow;
            foreach (var o in offers.Select(o => o.AsObject()))
            {
                o["activated"] = now.ToString("o", CultureInfo.InvariantCulture);
                o["finished"] = now.AddHours((double)o["hours"]).ToString("o", CultureInfo.InvariantCulture);
            }
            return Json(new JsonObject { ["result"] = offers });
        }

        IResult UpdateInventory(Dictionary<string, string> p)
        {
            string user = Get(p, "user_id");
            if (Get(p, "item_id") == "") return Json(Error("400", "item_id missing"), 400);
            p["user_id"] = user;
            State.Inventory.Add(p);
            var items = new JsonArray(State.Inventory.Where(i => i["user_id"] == user).Select(i => (JsonNode)i["item_id"]).ToArray());
            return Json(new JsonObject { ["result"] = new JsonObject { ["user_id"] = user, ["items"] = items } });
        }

        IResult Feedback(HttpRequest req, Dictionary<string, string> p)
        {
            if (Get(p, "feedback") == "") return Json(Error("400", "feedback missing"), 400);
            p["host"] = req.Host.Value;
            State.Feedback.Add(p);
            return Json(new JsonObject { ["result"] = new JsonObject { ["status"] = "received", ["count"] = State.Feedback.Count } });
        }

        /// <summary>The URL's file name without "_v&lt;n&gt;" picks the data file; the four per-level multiplier files are made here for levels 1-100.</summary>
        IResult TuningFile(string route)
        {
            string file = route.Substring(route.LastIndexOf('/') + 1);
            string name = System.Text.RegularExpressions.Regex.Replace(Path.GetFileNameWithoutExtension(file), "_v[0-9]+$", "");
            if (!Tuning.Contains(name)) return Results.NotFound();
            if (name.Contains("Multiplier") || name.Contains("multiplier"))
            {
                bool coins = name.Contains("Coin");
                var levels = new JsonObject { ["version"] = "77" };
                for (int l = 1; l <= 100; l++)
                    levels[l.ToString()] = new JsonObject { [coins ? "coin_multiplier_per_level" : "score_multiplier_per_level"] = coins ? (name.StartsWith("Multiplayer") ? "65" : "55") : "1" };
                return Json(levels);
            }
            return Json(Data(Path.Combine("dynamic_values", name + ".json")));
        }

        JsonNode Data(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, file)).Replace("{base}", Url));

        string ImageUrl(Entry e) => $"{Url}/uploads/images/entry_{e.Id}.png";

        static string Get(Dictionary<string, string> p, string key) => p.TryGetValue(key, out var v) ? v ?? "" : "";

        /// <summary>The error shape the game checks: a two-item result whose first item is the code.</summary>
        static JsonObject Error(string code, string message) => new() { ["result"] = new JsonArray(code, message) };

        static readonly System.Text.Json.JsonSerializerOptions Plain = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static IResult Json(JsonNode node, int status = 200) => Results.Text(node.ToJsonString(Plain), "application/json", Encoding.UTF8, status);
    }

    /// <summary>A solid-colour RGB PNG whose colour comes from the name, so different images differ.</summary>
    static byte[] Png(int w, int h, string name)
    {
        uint rgb = 0x808080;
        foreach (char c in name) rgb = rgb * 31 + c;
        var raw = new byte[h * (w * 3 + 1)];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                int o = y * (w * 3 + 1) + 1 + x * 3;
                raw[o] = (byte)(rgb >> 16); raw[o + 1] = (byte)(rgb >> 8); raw[o + 2] = (byte)rgb;
            }
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw);
        var header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, w);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
        header[8] = 8; header[9] = 2;
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", z.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var buf = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(buf, data.Length);
        s.Write(buf);
        var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        s.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        BinaryPrimitives.WriteUInt32BigEndian(buf, ~crc);
        s.Write(buf);
    }
}
