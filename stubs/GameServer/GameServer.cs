// Stands in for the game's web server: the /system/api/ calls ConnectionCode makes, answered from memory on 127.0.0.1
// (and kept in a JSON file when one is named at its start).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Result codes: 0 success, -1 session missing or unknown, -2 bad parameter, -100 name taken,
/// -101 unknown uuid, -102 name not usable (empty), -200 unknown transaction, -201 transaction
/// already ended the other way, -404 unknown API.
/// </summary>
public class GameServer : IDisposable
{
	public enum TransactionState { Open, Committed, Cancelled }

	public class Player
	{
		public string Uuid;
		public int GamerNumber;
		public string Name;
		public bool HasScore;
		public int Score1;
		public int Score2;
		public DateTime Modified;
		public Player Copy() { return (Player)MemberwiseClone(); }
	}

	public class Transaction
	{
		public string Key;
		public string Uuid;
		public string Item;
		public TransactionState State;
		public Transaction Copy() { return (Transaction)MemberwiseClone(); }
	}

	/// <summary>What the file keeps: everything but the sessions.</summary>
	class Saved
	{
		public List<Player> Players = new List<Player>();
		public List<Transaction> Transactions = new List<Transaction>();
		public List<Message> Messages = new List<Message>();
	}

	class Message
	{
		public string Uuid;
		public int Slot;
		public string Value;
	}

	const string Prefix = "/system/api/";
	const string CookieName = "sid";
	static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true, WriteIndented = true };

	readonly object gate = new object();
	readonly List<Player> players = new List<Player>();
	readonly Dictionary<string, string> sessions = new Dictionary<string, string>(); // token -> uuid
	readonly List<Transaction> transactions = new List<Transaction>();
	readonly Dictionary<(string, int), string> messages = new Dictionary<(string, int), string>();
	readonly string file;
	readonly HttpListener listener;
	readonly Thread thread;

	public int Port { get; }
	public string Url { get { return "http://127.0.0.1:" + Port; } }

	public static GameServer Start(int port) { return new GameServer(port); }

	/// <summary>Starts listening at once; port 0 picks a free loopback port. With a file, what it held is read
	/// back and every change is written to it; without one, everything stays in memory.</summary>
	public GameServer(int port, string file = null)
	{
		this.file = file;
		if (file != null && System.IO.File.Exists(file)) {
			var saved = JsonSerializer.Deserialize<Saved>(System.IO.File.ReadAllText(file), FileOptions);
			players.AddRange(saved.Players);
			transactions.AddRange(saved.Transactions);
			foreach (var m in saved.Messages) {
				messages[(m.Uuid, m.Slot)] = m.Value;
			}
		}
		for (var attempt = 0; ; attempt++) {
			var p = port != 0 ? port : FreePort();
			var l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + p + "/");
			try {
				l.Start();
			}
			catch (HttpListenerException) when (port == 0 && attempt < 10) {
				l.Close();
				continue;
			}
			listener = l;
			Port = p;
			break;
		}
		thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		thread.Start();
	}

	static int FreePort()
	{
		var t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		var p = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return p;
	}

	public void Stop()
	{
		try { listener.Close(); } catch (ObjectDisposedException) { }
		thread.Join(5000);
	}

	public void Dispose() { Stop(); }

	// ---- state for tests ----

	public List<Player> Players { get { lock (gate) return players.Select(x => x.Copy()).ToList(); } }
	public List<Transaction> Transactions { get { lock (gate) return transactions.Select(x => x.Copy()).ToList(); } }

	public Player GetPlayer(string uuid) { lock (gate) return players.FirstOrDefault(x => x.Uuid == uuid)?.Copy(); }
	public Player FindPlayerByName(string name) { lock (gate) return players.FirstOrDefault(x => x.Name == name)?.Copy(); }

	/// <summary>Registers a player as sign-up would, without a session (a returning player's account).</summary>
	public Player AddPlayer(string name) { lock (gate) return NewPlayer(name).Copy(); }

	/// <summary>Gives a player a ranking score as a rank push would.</summary>
	public void SetScore(string uuid, int score1, int score2)
	{
		lock (gate) {
			var p = players.First(x => x.Uuid == uuid);
			p.HasScore = true;
			p.Score1 = score1;
			p.Score2 = score2;
			p.Modified = DateTime.Now;
		}
	}

	/// <summary>The message in a player's slot, "" when none.</summary>
	public string GetMessage(string uuid, int slot) { lock (gate) return messages.TryGetValue((uuid, slot), out var v) ? v : ""; }

	/// <summary>Slot 2 is read by the game as a grant: "&lt;coin&gt;N&lt;/coin&gt;&lt;gold&gt;M&lt;/gold&gt;".</summary>
	public void SetMessage(string uuid, int slot, string value) { lock (gate) messages[(uuid, slot)] = value ?? ""; }

	/// <summary>Forgets every session, so the next call needing one answers -1.</summary>
	public void ExpireSessions() { lock (gate) sessions.Clear(); }

	// ---- program ----

	public static void Main(string[] args)
	{
		var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		var server = new GameServer(port, args.Length > 1 ? args[1] : null);
		Console.WriteLine("game server on " + server.Url + (server.file != null ? ", keeping " + server.file : ""));
		Thread.Sleep(Timeout.Infinite);
	}

	// ---- HTTP ----

	void Serve()
	{
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) {
				return;
			}
			try {
				Handle(context);
			}
			catch (Exception e) {
				if (listener.IsListening) {
					Console.Error.WriteLine("game server: " + e.Message);
				}
				try { context.Response.Abort(); } catch (Exception) { }
			}
		}
	}

	void Handle(HttpListenerContext context)
	{
		var request = context.Request;
		var response = context.Response;
		var path = request.RawUrl ?? "";
		var q = path.IndexOf('?');
		if (q >= 0) {
			path = path.Substring(0, q);
		}
		var form = new Dictionary<string, string>();
		if (request.HasEntityBody) {
			string body;
			using (var reader = new System.IO.StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				var eq = pair.IndexOf('=');
				var k = eq < 0 ? pair : pair.Substring(0, eq);
				var v = eq < 0 ? "" : pair.Substring(eq + 1);
				form[FormUnescape(k)] = FormUnescape(v);
			}
		}
		Dictionary<string, object> answer;
		if (path.StartsWith(Prefix, StringComparison.Ordinal)) {
			var parts = path.Substring(Prefix.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
			lock (gate) {
				answer = Answer(parts, form, request.Headers["Cookie"], response);
			}
		}
		else {
			answer = null;
		}
		if (answer == null) {
			response.StatusCode = 404;
			answer = Result(-404);
		}
		var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, JsonOptions));
		response.ContentType = "application/json; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.OutputStream.Close();
	}

	/// <summary>Writes players, transactions and messages to the file, when there is one; each call that changes
	/// them calls it.</summary>
	void Save()
	{
		if (file == null) {
			return;
		}
		var saved = new Saved { Players = players, Transactions = transactions };
		saved.Messages.AddRange(messages.Select(x => new Message { Uuid = x.Key.Item1, Slot = x.Key.Item2, Value = x.Value }));
		System.IO.File.WriteAllText(file, JsonSerializer.Serialize(saved, FileOptions));
	}

	static string FormUnescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

	// ---- API ----

	static Dictionary<string, object> Result(int code) { return new Dictionary<string, object> { { "result", code } }; }

	/// <summary>Decodes a path part or form field as the game encodes it: Base64 of UTF-8 with '/' written '-'.
	/// Null when it is not Base64.</summary>
	static string Decode(string s)
	{
		if (s == null) {
			return null;
		}
		try {
			return Encoding.UTF8.GetString(Convert.FromBase64String(s.Replace('-', '/')));
		}
		catch (FormatException) {
			return null;
		}
	}

	static bool Int(string[] parts, int i, out int value)
	{
		value = 0;
		return i < parts.Length && int.TryParse(parts[i], System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out value);
	}

	Player NewPlayer(string name)
	{
		var player = new Player { Uuid = Guid.NewGuid().ToString(), GamerNumber = players.Count + 1, Name = name };
		players.Add(player);
		return player;
	}

	void NewSession(HttpListenerResponse response, string uuid)
	{
		var token = Guid.NewGuid().ToString("N");
		sessions[token] = uuid;
		response.AddHeader("Set-Cookie", CookieName + "=" + token + "; path=/");
	}

	/// <summary>The session's player, found by "sid=TOKEN" anywhere in the Cookie header (the game sends the
	/// whole Set-Cookie text back with "=SET-COOKIE" after it).</summary>
	Player SessionPlayer(string cookie)
	{
		if (cookie == null) {
			return null;
		}
		foreach (Match m in Regex.Matches(cookie, CookieName + "=([0-9a-f]+)")) {
			if (sessions.TryGetValue(m.Groups[1].Value, out var uuid)) {
				return players.FirstOrDefault(x => x.Uuid == uuid);
			}
		}
		return null;
	}

	List<Player> Board()
	{
		return players.Where(x => x.HasScore).OrderByDescending(x => x.Score1).ThenBy(x => x.Modified).ThenBy(x => x.GamerNumber).ToList();
	}

	static Dictionary<string, object> Row(Player p, int rank)
	{
		return new Dictionary<string, object> {
			{ "name", p.Name }, { "rank", rank }, { "score1", p.Score1 },
			{ "modified", p.Modified.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) }, { "score2", p.Score2 },
		};
	}

	Dictionary<string, object> Answer(string[] parts, Dictionary<string, string> form, string cookie, HttpListenerResponse response)
	{
		var api = parts.Length >= 2 ? parts[0] + "/" + parts[1] : "";
		var args = parts.Skip(2).ToArray();
		form.TryGetValue("param0", out var param0);
		form.TryGetValue("param1", out var param1);

		if (api == "gamers/signup") {
			if (args.Length < 2) {
				return Result(-2);
			}
			var app = Decode(args[0]);
			var name = Decode(args[1]);
			if (app == null || name == null) {
				return Result(-2);
			}
			if (name.Trim() == "") {
				return Result(-102);
			}
			if (players.Any(x => x.Name == name)) {
				return Result(-100);
			}
			var player = NewPlayer(name);
			Save();
			NewSession(response, player.Uuid);
			var answer = Result(0);
			answer["uuid"] = player.Uuid;
			answer["gamer_number"] = player.GamerNumber;
			answer["username"] = player.Name;
			return answer;
		}
		if (api == "gamers/login") {
			if (args.Length < 2) {
				return Result(-2);
			}
			var app = Decode(args[0]);
			var uuid = Decode(args[1]);
			if (app == null || uuid == null) {
				return Result(-2);
			}
			var player = players.FirstOrDefault(x => x.Uuid == uuid);
			if (player == null) {
				return Result(-101);
			}
			NewSession(response, player.Uuid);
			return Result(0);
		}

		var known = new[] { "rankings/push", "rankings/selfrank", "rankings/get", "utils/nowtime", "purchases/transaction",
			"purchases/commit", "purchases/cancel", "gamers/getmessage", "gamers/setmessage" };
		if (!known.Contains(api)) {
			return null;
		}
		var me = SessionPlayer(cookie);
		if (me == null) {
			return Result(-1);
		}

		if (api == "rankings/push") {
			if (!Int(args, 0, out var s1) || !Int(args, 1, out var s2) || !Int(args, 2, out _) || !Int(args, 3, out _)) {
				return Result(-2);
			}
			if (!me.HasScore || s1 > me.Score1) {
				me.HasScore = true;
				me.Score1 = s1;
				me.Score2 = s2;
				me.Modified = DateTime.Now;
				Save();
			}
			return Result(0);
		}
		if (api == "rankings/selfrank") {
			if (!Int(args, 0, out _)) {
				return Result(-2);
			}
			var board = Board();
			var answer = Result(0);
			answer["ranking"] = me.HasScore ? Row(me, board.IndexOf(me) + 1) : null;
			return answer;
		}
		if (api == "rankings/get") {
			if (!Int(args, 0, out _) || !Int(args, 1, out var offset) || !Int(args, 2, out var limit) || offset < 0 || limit < 0) {
				return Result(-2);
			}
			var board = Board();
			var answer = Result(0);
			answer["ranking"] = board.Skip(offset).Take(limit).Select((p, i) => Row(p, offset + i + 1)).ToList();
			return answer;
		}
		if (api == "utils/nowtime") {
			var answer = Result(0);
			answer["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			return answer;
		}
		if (api == "purchases/transaction") {
			var item = Decode(param0);
			if (string.IsNullOrEmpty(item)) {
				return Result(-2);
			}
			var t = new Transaction { Key = Guid.NewGuid().ToString("N"), Uuid = me.Uuid, Item = item, State = TransactionState.Open };
			transactions.Add(t);
			Save();
			var answer = Result(0);
			answer["transaction_key"] = t.Key;
			return answer;
		}
		if (api == "purchases/commit" || api == "purchases/cancel") {
			var key = Decode(param0);
			if (key == null) {
				return Result(-2);
			}
			var t = transactions.FirstOrDefault(x => x.Key == key && x.Uuid == me.Uuid);
			if (t == null) {
				return Result(-200);
			}
			var to = api == "purchases/commit" ? TransactionState.Committed : TransactionState.Cancelled;
			if (t.State != TransactionState.Open && t.State != to) {
				return Result(-201);
			}
			t.State = to;
			Save();
			return Result(0);
		}
		if (api == "gamers/getmessage") {
			if (!Int(args, 0, out var slot)) {
				return Result(-2);
			}
			var answer = Result(0);
			answer["value"] = messages.TryGetValue((me.Uuid, slot), out var v) ? v : "";
			return answer;
		}
		if (api == "gamers/setmessage") {
			var value = Decode(param1);
			if (!int.TryParse(param0, out var slot) || value == null) {
				return Result(-2);
			}
			messages[(me.Uuid, slot)] = value;
			Save();
			return Result(0);
		}
		return null;
	}
}
