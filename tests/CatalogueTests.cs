using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class CatalogueTests
{
	// Every lesson of the server's catalogue starts from the program at its first level and shows its
	// first test without an exception. LESSONS=regex narrows the run to some lesson classes.
	[Fact]
	public void EveryLessonStartsAndShowsItsFirstTest()
	{
		Regex only = new Regex(Environment.GetEnvironmentVariable("LESSONS") ?? ".");
		List<string> failures = new List<string>();
		using (Session s = new Session())
		{
			s.Login();
			for (int u = 0; u < s.Server.Data.Units.Count; u++)
				for (int i = 0; i < s.Server.Data.Units[u].Sections.Count; i++)
				{
					string name = s.Server.Data.Units[u].Sections[i].Name;
					if (!only.IsMatch(name)) continue;
					int from = s.Player.Output.Count;
					SectionManager lesson = null;
					int unit = u, section = i;
					// A lesson that never gives the frame back would hang the run: it fails it instead.
					Thread run = new Thread(() => lesson = s.OpenLesson(unit, section)) { IsBackground = true };
					run.Start();
					Assert.True(run.Join(TimeSpan.FromSeconds(60)), name + ": hangs");
					string error = s.Player.Output.Skip(from).FirstOrDefault(line => line.Contains("Exception"));
					if (lesson == null || lesson.GetType().Name != name) failures.Add(name + ": did not start");
					else if (error != null) failures.Add(name + ": " + error);
				}
		}
		Assert.True(failures.Count == 0, string.Join("\n", failures));
	}
}
