/*
 * Each test walks the entry screens through a Session, either starting a named scene or calling
 * Login, then clicks, types into numbered fields and waits. It then checks the current scene, the
 * active objects, the URLs the engine opened and the users the test server keeps. The waits give
 * the server's answers and the screens' animations time to finish before each check.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// The way in: version check, picture code login, device binding, user name login and registration,
// unit, section and level selection, and the free experience.
public class WayInTests
{
	// Picks the code's pictures, one per train carriage, by clicking the window that shows each.
	static void EnterPictureCode(Session s, string code)
	{
		s.Run("wait 2");
		for (int k = 0; k < code.Length; k++)
		{
			Transform carriage = Session.Active("Windows").transform.Find((k + 1).ToString());
			// Picks the window whose own children include a picture named after the code's k-th
			// character; for a code starting 138, the first carriage, named 1, gives the window
			// holding a picture named 1.
			Transform window = carriage.Cast<Transform>().First(w => w.Cast<Transform>().Any(p => p.name == code[k].ToString()));
			s.Run("click Windows/" + carriage.name + "/" + window.name, "wait 3.5");
		}
		s.Run("wait 12");
	}

	[Fact]
	public void PlayChecksTheServersVersion()
	{
		using (Session s = new Session(platform: "WindowsPlayer"))
		{
			s.Server.Data.Version = "1.0.1";
			s.Player.Start("start");
			s.Run("wait 0.5", "click Play", "wait 0.5");
			// With the server at 1.0.1, Play opens the download page instead of leaving the start
			// scene.
			Assert.Contains("http://www.mathlearning.example/download.html", Engine.OpenedUrls);
			Assert.Equal("start", Engine.CurrentScene);
			// Each click asks for the version again and goes by the answer of the one before.
			s.Server.Data.Version = "1.0.0";
			s.Run("click Play", "wait 0.5", "click Play", "wait 0.5");
			Assert.Equal("LoginScene", Engine.CurrentScene);
		}
	}

	[Fact]
	public void APictureCodeLogsInAndAWrongOneShowsItsError()
	{
		using (Session s = new Session())
		{
			s.Player.Start("LoginScene");
			// A wrong code shows the error prompt; starting LoginScene again clears it before the
			// right code is entered.
			EnterPictureCode(s, "13800000002");
			Assert.NotNull(Session.Active("ErrorPrompt"));
			Assert.False(InUnitSelection());

			s.Player.Start("LoginScene");
			EnterPictureCode(s, "13800000001");
			Assert.Null(Session.Active("ErrorPrompt"));
			s.Run("wait 7");
			Assert.True(InUnitSelection());
			Assert.NotNull(Session.Active("UnitA1"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void ADeviceBoundElsewhereIsBoundWithTheTextedCode()
	{
		using (Session s = new Session())
		{
			s.Player.Start("LoginScene");
			// This number's user is bound to another device, so a binding prompt shows.
			EnterPictureCode(s, "13900000002");
			Assert.NotNull(Session.Active("PromptText"));
			// The error text goes when the 60 s before the next code are over.
			s.Run("click confirmbind", "click getverifycode", "wait 0.5", "click submitverifycode");
			Assert.NotNull(Session.Active("errortext"));
			// Once the 60 s are over a new code may be asked for; the malformed 12a typed in field
			// 1 is rejected too.
			s.Run("wait 61", "click getverifycode", "type 1 12a", "click submitverifycode");
			Assert.NotNull(Session.Active("errortext"));
			s.Run("wait 61", "click getverifycode", "wait 0.5");
			string code = s.Server.Data.Users[1].SmsCode;
			// Types a code sure to differ from the texted one, so the binding must fail and the
			// stored device stay unchanged.
			s.Run("type 1 " + (code == "111111" ? "222222" : "111111"), "click submitverifycode", "wait 0.5");
			Assert.NotNull(Session.Active("errortext"));
			Assert.Equal("another-device", s.Server.Data.Users[1].Device);
			s.Run("type 1 " + code, "click submitverifycode", "wait 8");
			// With the texted code, the user's device becomes this machine's identifier.
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, s.Server.Data.Users[1].Device);
			Assert.True(InUnitSelection());
		}
	}

	[Fact]
	public void UserNameLoginAndRegistration()
	{
		using (Session s = new Session())
		{
			s.Player.Start("login");
			s.Run("type 1 xiaoming", "type 2 wrong", "click Login", "wait 1");
			Assert.Equal("用户名/密码不正确", Session.Active("Error").GetComponent<TextMesh>().text);
			// Register takes name, password, its repeat, e-mail and registration code in fields 1
			// to 5.
			s.Run("click GoToRegister", "type 1 xiaogang", "type 2 abc", "type 3 abc", "type 4 gang@example.com", "type 5 REG-1001", "click Register", "wait 3");
			Assert.True(InUnitSelection());
			Assert.Contains(s.Server.Data.Users, u => u.Name == "xiaogang");

			s.Player.Start("login");
			s.Run("type 1 xiaoming", "type 2 ming123", "click Login", "wait 3");
			Assert.True(InUnitSelection());
		}
	}

	[Fact]
	public void RegistrationShowsWhatIsWrong()
	{
		using (Session s = new Session())
		{
			s.Player.Start("login");
			// The checks come one at a time: mismatched passwords, then e-mail format, then the
			// registration code, then a name already taken; the last two tries wait 1 s rather
			// than 0.1 s.
			s.Run("click GoToRegister", "type 1 xiaogang", "type 2 abc", "type 3 abd", "type 4 gang@example.com", "type 5 REG-1001", "click Register", "wait 0.1");
			Assert.Equal("密码不一致", Session.Active("Error").GetComponent<TextMesh>().text);
			s.Run("type 2 abc", "type 3 abc", "type 4 gang", "click Register", "wait 0.1");
			Assert.Equal("邮箱格式不正确", Session.Active("Error").GetComponent<TextMesh>().text);
			s.Run("type 4 gang@example.com", "type 5 NO-CODE", "click Register", "wait 1");
			Assert.Equal("注册码无效", Session.Active("Error").GetComponent<TextMesh>().text);
			s.Run("type 1 xiaoming", "type 5 REG-1001", "click Register", "wait 1");
			Assert.Equal("用户名已经被占用", Session.Active("Error").GetComponent<TextMesh>().text);
			// None of the tries added a user, so the count stays at the three the server began
			// with.
			Assert.Equal(3, s.Server.Data.Users.Count);
		}
	}

	[Fact]
	public void UnitSelectionPagesLocksAndReturns()
	{
		using (Session s = new Session())
		{
			s.Login();
			// The first page has no left arrow; one right click slides the units' parent to x =
			// -15.
			Assert.Null(Session.Active("LeftArrow"));
			GameObject first = Session.Active("UnitA1");
			s.Run("click RightArrow", "wait 1.5");
			Assert.NotNull(Session.Active("LeftArrow"));
			Assert.Equal(-15f, first.transform.parent.position.x, 3);
			// UnitA2 is locked, so clicking it leaves the learner in unit selection.
			s.Run("click LeftArrow", "wait 1.5", "click UnitA2/WhiteFrame", "wait 0.5");
			Assert.True(InUnitSelection());
			s.Run("click Exit", "wait 1", "click confirm");
			Assert.Equal("start", Engine.CurrentScene);
		}
	}

	[Fact]
	public void SectionSelectionPicksASectionAndGoesBack()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.Run("click UnitA1/WhiteFrame", "wait 0.5", "click Stair1/PushButton", "wait 0.5");
			// Stair1, the second section, is locked, so no levels board opens; Stair0 opens it.
			Assert.Null(Session.Active("LevelsBoard"));
			s.Run("click Stair0/PushButton", "wait 0.5");
			Assert.NotNull(Session.Active("LevelsBoard"));
			Assert.Equal("LevelSelectionManager", GameController.Instance.sceneManagerName);
			s.Run("click ReturnToSections", "wait 0.5", "click ReturnToUnits/ReturnToUnits", "wait 0.5");
			Assert.True(InUnitSelection());
		}
	}

	[Fact]
	public void ALevelStartsItsLessonUnlessTheDeviceIsOffline()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.Run("click UnitA1/WhiteFrame", "wait 0.5", "click Stair0/PushButton", "wait 0.5");
			// The locked box of the level after the active one takes no click.
			s.Run("click Level2", "wait 0.5");
			Assert.True(s.Logged("nothing to click named Level2"));
			System.Environment.SetEnvironmentVariable("INTERNET_REACHABILITY", "NotReachable");
			s.Run("click Level1", "wait 0.5");
			Assert.Equal("网络异常", Session.Active("text").GetComponent<TextMesh>().text);
			s.Run("click cancle");
			// Clearing the variable brings the device back online for Level1's lesson.
			System.Environment.SetEnvironmentVariable("INTERNET_REACHABILITY", null);
			s.Run("click Level1", "wait 1");
			Assert.NotNull(Session.Active("Manager").GetComponent<AASFBasicFactsManager>());
			s.NoExceptions();
		}
	}

	[Fact]
	public void TheFreeExperienceOpensTheFirstUnitOnly()
	{
		using (Session s = new Session())
		{
			s.Player.Start("start");
			s.Run("click FreeExp", "wait 2");
			Assert.True(InUnitSelection());
			// UnitA2 stays locked in the free experience, while inside UnitA1 the second section's
			// second level opens an AASFCrankPiesManager lesson.
			s.Run("click UnitA2/WhiteFrame", "wait 0.5");
			Assert.True(InUnitSelection());
			s.Run("click UnitA1/WhiteFrame", "wait 0.5", "click Stair1/PushButton", "wait 0.5", "click Level2", "wait 1");
			Assert.NotNull(Session.Active("Manager").GetComponent<AASFCrankPiesManager>());
		}
	}
}
