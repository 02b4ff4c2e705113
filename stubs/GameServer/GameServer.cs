// Game-server stand-in: an HTTP server on 127.0.0.1 that answers what the game's ResourceManager sends.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Text.Unicode;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public class GameServer
	{
		static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
		static readonly JsonSerializerOptions AnswerOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };

		HttpListener listener;

		// Everything the server keeps; requests lock it while they read or change it.
		public ServerData Data { get; private set; }
		public int Port { get; private set; }

		public GameServer(string dataFile)
		{
			Data = JsonSerializer.Deserialize<ServerData>(File.ReadAllText(dataFile), FileOptions);
			foreach (User user in Data.Users)
			{
				user.Sign = NewSign();
			}
		}

		public void Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return; // the listener was stopped
				}
				Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			string body;
			int status;
			try
			{
				string form;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					form = reader.ReadToEnd();
				}
				lock (Data)
				{
					body = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(form));
				}
				status = body == null ? 404 : 200;
			}
			catch (Exception e)
			{
				Console.WriteLine("game server: " + e);
				body = null;
				status = 500;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// The answer's text, or null for an unknown path.
		string Answer(string path, NameValueCollection form)
		{
			if (path.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase))
			{
				return Bundle(path);
			}
			switch (path)
			{
				case "/version.html":
					return Json(new { code = 1, data = Data.Version });
				case "/login.html":
					return LoginWithCode(form);
				case "/files/unityserver/login/":
					return LoginWithName(form);
				case "/files/unityserver/register/":
					return Register(form);
				case "/start.html":
					return StartLevel(form);
				case "/pass.html":
					return PassLevel(form);
				case "/getpoint.html":
					return GetPoints(form);
				case "/exchangepoint.html":
					return ExchangePoints(form);
				case "/bindsms.html":
					return BindSms(form);
				case "/bind.html":
					return Bind(form);
				default:
					return null;
			}
		}

		string LoginWithCode(NameValueCollection form)
		{
			string code = form["password"];
			User user = Data.Users.Find(u => !string.IsNullOrEmpty(u.Code) && u.Code == code);
			if (user == null)
			{
				return Json(new { code = 3, msg = "no user has this picture code" });
			}
			string device = form["unique_id"] ?? "";
			if (string.IsNullOrEmpty(user.Device))
			{
				user.Device = device;
			}
			return Profile(user, user.Device == device ? 1 : 2);
		}

		string LoginWithName(NameValueCollection form)
		{
			User user = Data.Users.Find(u => u.Name == form["username"]);
			if (user == null)
			{
				return "1";
			}
			if (user.Password != form["password"])
			{
				return "2";
			}
			return Profile(user, 1);
		}

		string Register(NameValueCollection form)
		{
			string code = form["code"];
			if (code == null || !Data.RegisterCodes.Contains(code))
			{
				return "2";
			}
			if (Data.Users.Exists(u => u.Name == form["username"]))
			{
				return "3";
			}
			Data.RegisterCodes.Remove(code);
			User user = new User
			{
				Uid = Data.Users.Select(u => u.Uid).DefaultIfEmpty(0).Max() + 1,
				Name = form["username"],
				Password = form["password"],
				Code = "",
				Sex = "",
				Grade = Data.NewUserGrade,
				Device = "",
				Sign = NewSign()
			};
			Data.Users.Add(user);
			return Profile(user, 1);
		}

		string StartLevel(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null)
			{
				return Json(new { code = 0 });
			}
			if (!string.IsNullOrEmpty(user.Device) && user.Device != form["unique_id"])
			{
				return Json(new { code = 2 });
			}
			return Json(new { code = 1 });
		}

		// Passing the active level adds gold and moves the active position on as GameController.PassStatus does.
		string PassLevel(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null)
			{
				return Json(new { code = 0 });
			}
			if (Int(form["unit"]) == user.ActiveUnit && Int(form["section"]) == user.ActiveSection && Int(form["stage"]) == user.ActiveLevel)
			{
				user.Gold += Data.GoldPerPass;
				Unit unit = Data.Units[user.ActiveUnit];
				user.ActiveLevel++;
				if (user.ActiveLevel == unit.Sections[user.ActiveSection].Number)
				{
					user.ActiveLevel = 0;
					user.ActiveSection++;
					if (user.ActiveSection == unit.Sections.Count)
					{
						user.ActiveSection = 0;
						user.ActiveUnit++;
					}
				}
			}
			return Json(new { code = 1, data = new { gold = user.Gold } });
		}

		string GetPoints(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null)
			{
				return Json(new { code = 0 });
			}
			return Json(new { code = 1, data = Points(user) });
		}

		string ExchangePoints(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null)
			{
				return Json(new { code = 0, msg = "wrong uid or sign" });
			}
			int num = Int(form["num"]);
			if (num < 1 || !Exchange(user, form["type"], num))
			{
				return Json(new { code = 0, msg = "not enough to exchange, or unknown type" });
			}
			return Json(new { code = 1, data = Points(user) });
		}

		// 12 gold buy a gem; 12 gems (red ones first, then blue) buy a diamond.
		static bool Exchange(User user, string type, int num)
		{
			long cost = 12L * num;
			switch (type)
			{
				case "gold_to_red_gem":
				case "gold_to_blue_gem":
					if (user.Gold < cost)
					{
						return false;
					}
					user.Gold -= (int)cost;
					if (type == "gold_to_red_gem")
					{
						user.RedGem += num;
					}
					else
					{
						user.BlueGem += num;
					}
					return true;
				case "gem_to_diamond":
					if (user.RedGem + user.BlueGem < cost)
					{
						return false;
					}
					int red = (int)Math.Min(user.RedGem, cost);
					user.RedGem -= red;
					user.BlueGem -= (int)cost - red;
					user.Diamond += num;
					return true;
				default:
					return false;
			}
		}

		string BindSms(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null)
			{
				return Json(new { code = 0 });
			}
			user.SmsCode = new Random().Next(100000, 1000000).ToString();
			Console.WriteLine("bindsms: code for " + user.Name + " is " + user.SmsCode);
			return Json(new { code = 1 });
		}

		string Bind(NameValueCollection form)
		{
			User user = Signed(form);
			if (user == null || user.SmsCode == null || user.SmsCode != form["code"])
			{
				return Json(new { code = 0 });
			}
			user.Device = form["unique_id"] ?? "";
			user.SmsCode = null;
			return Json(new { code = 1 });
		}

		// An outer bundle: one text asset of placeholder bytes, named as the game loads it.
		string Bundle(string path)
		{
			string name = Path.GetFileNameWithoutExtension(path).ToLowerInvariant();
			string asset = name.EndsWith("_debug") ? name.Substring(0, name.Length - "_debug".Length) : name;
			bool known = asset == "commonresources" || asset == "basicgamescene"
				|| Regex.IsMatch(name, "^grade[0-9]+icons$")
				|| Data.Units.Exists(u => u.Name.ToLowerInvariant() == name);
			if (!known)
			{
				return null;
			}
			string bytes = Convert.ToBase64String(Encoding.UTF8.GetBytes("placeholder bundle " + name));
			return Json(new { textAssets = new Dictionary<string, string> { { asset, bytes } } });
		}

		// The user named by the form's uid whose sign matches, or null.
		User Signed(NameValueCollection form)
		{
			int uid = Int(form["uid"]);
			return Data.Users.Find(u => u.Uid == uid && u.Sign == form["sign"]);
		}

		string Profile(User user, int code)
		{
			List<object> games = new List<object>();
			for (int i = 0; i < Data.Units.Count; i++)
			{
				Unit unit = Data.Units[i];
				List<object> sections = new List<object>();
				foreach (Section section in unit.Sections)
				{
					sections.Add(new { title = section.Title, name = section.Name, number = section.Number, info = section.Info });
				}
				games.Add(new { unit = i, name = unit.Name, title = unit.Title, id = i + 1, section = sections });
			}
			return Json(new
			{
				code,
				data = new
				{
					uid = user.Uid,
					sex = user.Sex,
					sign = user.Sign,
					grade = user.Grade,
					active_unit = user.ActiveUnit,
					active_section = user.ActiveSection,
					active_level = user.ActiveLevel,
					games
				}
			});
		}

		static object Points(User user)
		{
			return new { gold = user.Gold, red_gem = user.RedGem, blue_gem = user.BlueGem, diamond = user.Diamond };
		}

		static int Int(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : -1;
		}

		static string NewSign()
		{
			return Guid.NewGuid().ToString("N");
		}

		static string Json(object value)
		{
			return JsonSerializer.Serialize(value, AnswerOptions);
		}
	}
}
