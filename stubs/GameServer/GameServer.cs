// Game-server stand-in: an HTTP program on 127.0.0.1 that answers the game's posts to /GameServer/newclient/index.jsp by mid (1..12), keeping each player's data in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace GameServer {
	// What the server keeps of one player (keyed by the imei field the client posts).
	class Player {
		public string id;
		public string nickname = "";
		public string channel = "";
		public string gameType = "";
		public int gold, diamond, recharge;
		public bool saved;              // gold and diamonds were saved at least once (mid 1)
		public bool inited;             // an init (mid 3) came before
		public string cars = "";        // the last car string of mid 4
		public int points;              // points left to spend in the points shop
		public int totalPoints;         // all points uploaded, for the ranking
		public DateTime firstSeen = DateTime.Today;
		public HashSet<DateTime> signDays = new HashSet<DateTime>();
		public HashSet<string> usedCodes = new HashSet<string>();
		public HashSet<string> rewardMonths = new HashSet<string>();
	}

	// A reply object written by hand: keys in order, values already JSON text.
	class Json {
		readonly StringBuilder sb = new StringBuilder("{");

		public Json Raw(string key, string jsonText) {
			if (sb.Length > 1) sb.Append(',');
			sb.Append(Str(key)).Append(':').Append(jsonText);
			return this;
		}
		public Json Num(string key, int v) { return Raw(key, v.ToString(CultureInfo.InvariantCulture)); }
		public Json Bool(string key, bool v) { return Raw(key, v ? "true" : "false"); }
		public Json Text(string key, string v) { return Raw(key, Str(v)); }
		public override string ToString() { return sb.ToString() + "}"; }

		public static string Str(string s) {
			StringBuilder b = new StringBuilder("\"");
			foreach (char c in s ?? "") {
				if (c == '"' || c == '\\') b.Append('\\').Append(c);
				else if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4"));
				else b.Append(c);
			}
			return b.Append('"').ToString();
		}
		public static string Array(List<string> items) { return "[" + string.Join(",", items) + "]"; }
	}

	class Program {
		const string PATH = "/GameServer/newclient/index.jsp";
		static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		static readonly Dictionary<string, string> settings = new Dictionary<string, string>();
		static readonly Dictionary<string, string> codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		static int Main(string[] args) {
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			int port;
			if (!int.TryParse(portText, out port)) port = 5123;
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			ReadSettings(Path.Combine(dir, "settings.txt"), settings);
			ReadSettings(Path.Combine(dir, "codes.txt"), codes);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
			while (true) {
				HttpListenerContext ctx = listener.GetContext();
				string reply;
				int status = 200;
				try {
					if (ctx.Request.Url.AbsolutePath != PATH) {
						status = 404;
						reply = new Json().Num("stat", -1).Text("msg", "not found").ToString();
					} else {
						string body;
						using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
						List<KeyValuePair<string, string>> form = ParseForm(ctx.Request.Url.Query.TrimStart('?'));
						form.AddRange(ParseForm(body));
						reply = Handle(form);
					}
				} catch (Exception e) {
					status = 500;
					reply = new Json().Num("stat", -1).Text("msg", e.Message).ToString();
				}
				Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " -> " + (reply.Length > 200 ? reply.Substring(0, 200) + "..." : reply));
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = "application/json; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		// key=value lines; '#' starts a comment line.
		static void ReadSettings(string file, Dictionary<string, string> into) {
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string t = line.Trim();
				int eq = t.IndexOf('=');
				if (t.Length == 0 || t[0] == '#' || eq <= 0) continue;
				into[t.Substring(0, eq).Trim()] = t.Substring(eq + 1).Trim();
			}
		}

		static string Setting(string key, string fallback) {
			string v;
			return settings.TryGetValue(key, out v) ? v : fallback;
		}

		static List<KeyValuePair<string, string>> ParseForm(string text) {
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (string pair in text.Split('&')) {
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq);
				string v = eq < 0 ? "" : pair.Substring(eq + 1);
				list.Add(new KeyValuePair<string, string>(Decode(k), Decode(v)));
			}
			return list;
		}

		static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		static string Md5(string s) {
			using (MD5 md5 = MD5.Create()) {
				StringBuilder sb = new StringBuilder();
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s))) sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}

		// The client signs "k=v&" of its non-empty fields in the order it posts them (sorted by key), followed by md5(key).
		static bool SignatureMatches(List<KeyValuePair<string, string>> form, string signature) {
			StringBuilder src = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in form) {
				if (kv.Key == "signature" || kv.Value.Length == 0) continue;
				src.Append(kv.Key).Append('=').Append(kv.Value).Append('&');
			}
			return signature != null && Md5(src.ToString() + Md5(Setting("key", ""))) == signature.ToLowerInvariant();
		}

		static string Handle(List<KeyValuePair<string, string>> form) {
			Dictionary<string, string> f = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> kv in form) f[kv.Key] = kv.Value;
			// Without a mid or with a wrong signature the reply has no mid: the client shows its network error.
			int mid;
			if (!f.ContainsKey("mid") || !int.TryParse(f["mid"], out mid)) return new Json().Num("stat", -1).Text("msg", "no mid").ToString();
			string signature;
			f.TryGetValue("signature", out signature);
			if (!SignatureMatches(form, signature)) return new Json().Num("stat", -1).Text("msg", "bad signature").ToString();

			Player p = GetPlayer(Field(f, "imei"));
			if (Field(f, "appid").Length > 0) p.channel = f["appid"];
			if (Field(f, "nickname").Length > 0) p.nickname = f["nickname"];
			Json reply = new Json().Num("mid", mid);
			switch (mid) {
				case 1: return SaveGoldDiamond(p, f, reply);
				case 2: return RedeemCode(p, Field(f, "code").Trim(), reply);
				case 3: return Init(p, f, reply);
				case 4:
					p.cars = Field(f, "carstr");
					return reply.Num("stat", 1).ToString();
				case 5: return SignIn(p, Field(f, "signflag"), reply);
				case 6:
					return reply.Num("alevelnum", CountHall(Setting("hall.alevel", "50000"))).Num("mypoint", p.points)
						.Num("highnum", CountHall(Setting("hall.high", "10000"))).Num("juniornum", CountHall("1")).ToString();
				case 7: return UploadPoints(p, f, reply);
				case 8: return Ranking(p, reply);
				case 9: return Reward(p, reply);
				case 10: return Exchange(p, f, reply);
				case 11: return reply.Num("mypoint", p.points).ToString();
				case 12:
					return reply.Num("stat", p.nickname.Length > 0 ? 1 : 0).ToString();
				default:
					return reply.Num("stat", 0).Text("msg", "unknown mid").ToString();
			}
		}

		static string Field(Dictionary<string, string> f, string key) {
			string v;
			return f.TryGetValue(key, out v) ? v : "";
		}

		static Player GetPlayer(string id) {
			Player p;
			if (!players.TryGetValue(id, out p)) {
				p = new Player();
				p.id = id;
				players[id] = p;
			}
			return p;
		}

		// mid 1: the client's gold, diamonds and (in the field named vip) its recharge amount.
		static string SaveGoldDiamond(Player p, Dictionary<string, string> f, Json reply) {
			int gold, diamond, vip;
			if (!int.TryParse(Field(f, "gold"), out gold) || !int.TryParse(Field(f, "diamond"), out diamond)) return reply.Num("stat", 0).ToString();
			int.TryParse(Field(f, "vip"), out vip);
			p.gold = gold;
			p.diamond = diamond;
			p.recharge = vip;
			p.saved = true;
			return reply.Num("stat", 1).ToString();
		}

		// "type:id:num,..." as the giftlist array the client reads.
		static string GiftList(string gifts) {
			List<string> items = new List<string>();
			foreach (string g in gifts.Split(',')) {
				string[] parts = g.Trim().Split(':');
				int type, id, num;
				if (parts.Length != 3 || !int.TryParse(parts[0], out type) || !int.TryParse(parts[1], out id) || !int.TryParse(parts[2], out num)) continue;
				items.Add(new Json().Num("type", type).Num("id", id).Num("num", num).ToString());
			}
			return Json.Array(items);
		}

		// mid 2: stat 1 with the code's gifts; stat 0 and a message for an unknown or already used code.
		static string RedeemCode(Player p, string code, Json reply) {
			string gifts;
			if (code.Length == 0 || !codes.TryGetValue(code, out gifts)) return reply.Num("stat", 0).Text("msg", "兑换码无效").ToString();
			if (p.usedCodes.Contains(code.ToUpperInvariant())) return reply.Num("stat", 2).Text("msg", "兑换码已使用").ToString();
			p.usedCodes.Add(code.ToUpperInvariant());
			return reply.Num("stat", 1).Text("msg", "兑换成功").Raw("giftlist", GiftList(gifts)).ToString();
		}

		// mid 3: balances and cars kept from earlier saves (only when the client asks with isNeedUpdate=1 and an
		// earlier init came: the player's first init restores nothing), the activity list and the sign-in state.
		static string Init(Player p, Dictionary<string, string> f, Json reply) {
			bool update = Field(f, "isNeedUpdate") == "1" && p.inited;
			p.inited = true;
			reply.Num("isNeedUpdate", update ? 1 : 0);
			if (update) {
				reply.Num("gold", p.saved ? p.gold : 0).Num("diamond", p.saved ? p.diamond : 0);
				if (p.cars.Length > 0) reply.Text("car", p.cars);
			}
			DateTime today = DateTime.Today;
			DateTime monthStart = new DateTime(today.Year, today.Month, 1);
			DateTime monthEnd = monthStart.AddMonths(1).AddSeconds(-1);
			List<string> activities = new List<string>();
			foreach (KeyValuePair<string, string> kv in settings) {
				int typeId;
				if (!kv.Key.StartsWith("activity.") || !int.TryParse(kv.Key.Substring(9), out typeId)) continue;
				bool open = kv.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
				DateTime begin = monthStart, end = monthEnd;
				int g1 = 0, g2 = 0;
				if (typeId == 23) {
					// The seven-day event: day g2 of the player's own seven days counted from 0, open while that is 0..6.
					g2 = (int)(today - p.firstSeen).TotalDays;
					open = g2 < 7;
					begin = p.firstSeen;
					end = p.firstSeen.AddDays(7).AddSeconds(-1);
				}
				activities.Add(new Json().Num("typeId", typeId).Bool("isOpen", open).Text("startDate", Date(begin)).Text("endDate", Date(end))
					.Num("g1", g1).Num("g2", g2).ToString());
			}
			reply.Raw("activitylist", Json.Array(activities));
			return SignState(p, 2, reply).ToString();
		}

		static string Date(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

		// signflag 2 asks for the month's list; signflag 1 signs today: stat 1, or stat 0 when today is already signed.
		static string SignIn(Player p, string signflag, Json reply) {
			if (signflag == "1") {
				DateTime today = DateTime.Today;
				bool first = !p.signDays.Contains(today);
				if (first) p.signDays.Add(today);
				reply.Num("stat", first ? 1 : 0);
				return SignState(p, 1, reply).ToString();
			}
			return SignState(p, 2, reply).ToString();
		}

		static Json SignState(Player p, int signflag, Json reply) {
			DateTime today = DateTime.Today;
			int signed = 0;
			foreach (DateTime d in p.signDays) {
				if (d.Year == today.Year && d.Month == today.Month) signed++;
			}
			string[] gifts = Setting("sign", "100003:1000").Split(',');
			int days = DateTime.DaysInMonth(today.Year, today.Month);
			List<string> list = new List<string>();
			for (int i = 0; i < days; i++) {
				string[] g = gifts[i % gifts.Length].Trim().Split(':');
				int giftId, value;
				int.TryParse(g[0], out giftId);
				int.TryParse(g.Length > 1 ? g[1] : "0", out value);
				list.Add(new Json().Num("id", i + 1).Num("serial", i + 1).Num("giftId", giftId).Num("value", value)
					.Text("date", new DateTime(today.Year, today.Month, i + 1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)).ToString());
			}
			return reply.Num("signflag", signflag).Bool("todayIsSign", p.signDays.Contains(today)).Num("signnum", signed).Raw("signlist", Json.Array(list));
		}

		// Players whose uploaded total reaches the given points.
		static int CountHall(string fromPoints) {
			int from;
			int.TryParse(fromPoints, out from);
			int n = 0;
			foreach (Player q in players.Values) {
				if (q.totalPoints > 0 && q.totalPoints >= from) n++;
			}
			return n;
		}

		// mid 7: adds the points to what the player may spend and to the ranking total.
		static string UploadPoints(Player p, Dictionary<string, string> f, Json reply) {
			int point;
			if (!int.TryParse(Field(f, "point"), out point) || point < 0) return reply.Num("stat", 0).ToString();
			p.points += point;
			p.totalPoints += point;
			if (Field(f, "gametype").Length > 0) p.gameType = f["gametype"];
			return reply.Num("stat", 1).ToString();
		}

		static List<Player> Ranked() {
			List<Player> list = new List<Player>();
			foreach (Player q in players.Values) {
				if (q.totalPoints > 0) list.Add(q);
			}
			list.Sort(delegate (Player a, Player b) {
				int c = b.totalPoints.CompareTo(a.totalPoints);
				return c != 0 ? c : string.CompareOrdinal(a.id, b.id);
			});
			return list;
		}

		static string MonthKey() { return DateTime.Today.ToString("yyyy-MM", CultureInfo.InvariantCulture); }

		// The gifts of the rankreward line that holds this place, or null.
		static string RewardOfPlace(int place) {
			foreach (KeyValuePair<string, string> kv in settings) {
				if (!kv.Key.StartsWith("rankreward.")) continue;
				string[] range = kv.Key.Substring(11).Split('-');
				int first, last;
				if (range.Length == 2 && int.TryParse(range[0], out first) && int.TryParse(range[1], out last) && place >= first && place <= last) return kv.Value;
			}
			return null;
		}

		// 0: no reward for this place, 1: reward to claim, 2: claimed this month.
		static int RewardState(Player p, int place) {
			if (place == 0 || RewardOfPlace(place) == null) return 0;
			return p.rewardMonths.Contains(MonthKey()) ? 2 : 1;
		}

		// mid 8: the first 100 by uploaded total, the player's place (0 when unranked) and total.
		static string Ranking(Player p, Json reply) {
			List<Player> ranked = Ranked();
			int place = ranked.IndexOf(p) + 1;
			List<string> rows = new List<string>();
			for (int i = 0; i < ranked.Count && i < 100; i++) {
				Player q = ranked[i];
				rows.Add(new Json().Text("imei", q.id).Text("gameType", q.gameType).Text("nickName", q.nickname).Text("regionName", "")
					.Text("channelId", q.channel).Num("point", q.totalPoints).Bool("isMe", q == p).Num("isReward", q == p ? RewardState(p, place) : 0).ToString());
			}
			return reply.Num("mytotalpoint", p.totalPoints).Num("myplace", place).Raw("ranklist", Json.Array(rows)).ToString();
		}

		// mid 9: stat 1 with the place's gifts once a month; otherwise stat 0 and an empty list.
		static string Reward(Player p, Json reply) {
			int place = Ranked().IndexOf(p) + 1;
			int state = RewardState(p, place);
			if (state != 1) {
				return reply.Num("stat", 0).Text("desc", state == 2 ? "奖励已领取" : "没有可领取的奖励").Raw("rewardlist", "[]").ToString();
			}
			p.rewardMonths.Add(MonthKey());
			return reply.Num("stat", 1).Text("desc", "第" + place + "名奖励").Raw("rewardlist", GiftList(RewardOfPlace(place))).ToString();
		}

		// mid 10: spends consumpoint points for the shop item extype: stat 1, or stat 0 when the points do not reach.
		static string Exchange(Player p, Dictionary<string, string> f, Json reply) {
			int cost;
			bool ok = int.TryParse(Field(f, "consumpoint"), out cost) && cost > 0 && cost <= p.points;
			if (ok) p.points -= cost;
			string extype = Field(f, "extype");
			int extypeNumber;
			reply.Num("stat", ok ? 1 : 0).Num("nowmypoint", p.points);
			if (int.TryParse(extype, out extypeNumber)) reply.Num("extype", extypeNumber);
			else reply.Text("extype", extype);
			return reply.ToString();
		}
	}
}
