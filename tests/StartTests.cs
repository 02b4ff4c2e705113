/*
 * Each test starts one scene with no test server, drives it by waits and clicks, and checks the
 * current scene, active objects or the engine's quit flag.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheOpeningMovesOnToTheStartScreen()
	{
		using (Session s = new Session(withServer: false))
		{
			s.Player.Start("opening");
			// The opening switches to the start screen between 2.9 and 3.1 seconds in.
			s.Run("wait 2.9");
			Assert.Equal("opening", Engine.CurrentScene);
			s.Run("wait 0.2");
			Assert.Equal("start", Engine.CurrentScene);
			Assert.NotNull(Session.Active("Play"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void PlayWithNoServerShowsOffline()
	{
		using (Session s = new Session(withServer: false))
		{
			s.Player.Start("start");
			s.Run("wait 1");
			Assert.Null(Session.Active("offline"));
			s.Run("click Play");
			Assert.NotNull(Session.Active("offline"));
			Assert.Equal("start", Engine.CurrentScene);
		}
	}

	[Fact]
	public void ExitQuitsOnADesktopPlayer()
	{
		using (Session s = new Session(withServer: false, platform: "WindowsPlayer"))
		{
			s.Player.Start("start");
			// A desktop player shows no FreeExp.
			Assert.Null(Session.Active("FreeExp"));
			s.Run("click Exit");
			Assert.True(Engine.QuitRequested);
		}
	}
}
