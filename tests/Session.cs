using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game as a user has it: the Player on the engine stand-in, with the game-server
// stand-in on this machine (or none, on a closed port).
public sealed class Session : IDisposable
{
	public readonly Player Player;
	public readonly GameServer.GameServer Server;

	public Session(bool withServer = true, string platform = null)
	{
		Environment.SetEnvironmentVariable("APP_PLATFORM", platform);
		Environment.SetEnvironmentVariable("INTERNET_REACHABILITY", null);
		int port = 9;   // discard: nothing listens there
		if (withServer)
		{
			Server = new GameServer.GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
			Server.Start(0);
			port = Server.Port;
		}
		Environment.SetEnvironmentVariable("WWW_HOSTS", "api.mathquest.example=127.0.0.1:" + port + ",www.mathquest.example=127.0.0.1:" + port);
		Player = new Player(1);
		// A fresh start of the game: its static flags too.
		ExperienceScripts.m_isExp = false;
		ExperienceScripts.m_expericence = false;
	}

	public void Run(params string[] commands) { foreach (string c in commands) Player.Execute(c); }

	/// <summary>Logs in on the user name and password screen and waits for the unit selection.</summary>
	public void Login(string user = "xiaoming", string password = "ming123")
	{
		Player.Start("login");
		Run("type 1 " + user, "type 2 " + password, "click Login", "wait 2");
		Assert.True(InUnitSelection());
	}

	public static bool InUnitSelection() { return Engine.SceneObjects().Any(go => go.GetComponents<UnitSelectionManager>().Length > 0); }

	/// <summary>Lets the game run until the condition holds, at most the given seconds of game time; whether it holds.</summary>
	public bool Until(Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds && !condition(); t += 0.25f) Run("wait 0.25");
		return condition();
	}

	/// <summary>Goes from any screen of the logged-in user to a level of a section, the way the screens do.</summary>
	public T OpenLesson<T>(int unit, int section, int level = 1) where T : SectionManager { return (T)OpenLesson(unit, section, level); }
	public SectionManager OpenLesson(int unit, int section, int level = 1)
	{
		GameController.Instance.LoadUnit(unit);
		Run("wait 0.1");
		GameController.Instance.LoadSection(section);
		Run("wait 0.1", "click Level" + level, "wait 1");
		return Engine.SceneObjects().SelectMany(go => go.GetComponents<SectionManager>()).FirstOrDefault();
	}

	/// <summary>Opens a level of a lesson (level 1 if none is given) by its class, through the unit and section of the catalogue that hold it.</summary>
	public T OpenLesson<T>(int level = 1) where T : SectionManager
	{
		int unit = Server.Data.Units.FindIndex(u => u.Sections.Exists(x => x.Name == typeof(T).Name));
		return OpenLesson<T>(unit, Server.Data.Units[unit].Sections.FindIndex(x => x.Name == typeof(T).Name), level);
	}

	/// <summary>A field of a script, as the lesson keeps it.</summary>
	public static T Field<T>(object script, string name) { return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script); }

	/// <summary>The lesson's progress on the status bar, or null when none is shown.</summary>
	public static string Progress() { GameObject digit = Active("ProgressDigit"); return digit == null ? null : digit.GetComponent<TextMesh>().text; }

	public static GameObject Active(string name) { return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy); }

	public bool Logged(string text) { return Player.Output.Any(line => line.Contains(text)); }

	public void NoExceptions() { Assert.DoesNotContain(Player.Output, line => line.Contains("Exception")); }

	public void Dispose() { Server?.Stop(); }
}
