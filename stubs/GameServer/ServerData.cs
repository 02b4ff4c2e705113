// Game-server stand-in: the users and the catalogue, as read from data.json (camelCase keys).
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GameServer
{
	public class ServerData
	{
		public string Version { get; set; }
		public int GoldPerPass { get; set; }
		public int NewUserGrade { get; set; }
		public List<string> RegisterCodes { get; set; } = new List<string>();
		public List<User> Users { get; set; } = new List<User>();
		public List<Unit> Units { get; set; } = new List<Unit>();
	}

	public class User
	{
		public int Uid { get; set; }
		public string Name { get; set; }
		public string Password { get; set; }
		public string Code { get; set; }
		public string Sex { get; set; }
		public int Grade { get; set; }
		public string Device { get; set; }
		public int ActiveUnit { get; set; }
		public int ActiveSection { get; set; }
		public int ActiveLevel { get; set; }
		public int Gold { get; set; }
		public int RedGem { get; set; }
		public int BlueGem { get; set; }
		public int Diamond { get; set; }

		// Made at start-up (or on registration), never in the file.
		[JsonIgnore]
		public string Sign { get; set; }
		// The code that bindsms.html would have texted, until bind.html uses it.
		[JsonIgnore]
		public string SmsCode { get; set; }
	}

	public class Unit
	{
		public string Name { get; set; }
		public string Title { get; set; }
		public List<Section> Sections { get; set; } = new List<Section>();
	}

	public class Section
	{
		public string Name { get; set; }
		public string Title { get; set; }
		public string Info { get; set; }
		public int Number { get; set; }
	}
}
