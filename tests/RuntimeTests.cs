using System.Linq;
using UnityEngine;
using Xunit;

// The game's scripts run on Mono, the engine's runtime: a float's text is Mono's, as the lessons expect.
public class RuntimeTests
{
	[Fact]
	public void TheNumberLineOfDecimalAdditionIsLabelledInTenths()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<AdditionOnNLManager>();
			// Level 1 labels the poles 0.1 * i: the ninth reads "0.9", not .NET's "0.90000004".
			string[] labels = Engine.SceneObjects().SelectMany(go => go.GetComponents<TextMesh>()).Select(t => t.text).ToArray();
			Assert.Contains("0.9", labels);
			s.NoExceptions();
		}
	}
}
