using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the program as a player does: the host's start and typed lines, on data of the test's own.
public static class Play
{
	static StringWriter output;
	static Dictionary<FieldInfo, object> initial;
	public static string Out { get { return output.ToString(); } }
	public static string DataDir { get { return Environment.GetEnvironmentVariable("APP42_DATA_PATH"); } }
	public static Constant User { get { return Constant.Instance; } }
	public static AirplaneCtl Plane { get { return TagMgr.AirplaneCtl; } }

	// A new start of the program, with every static as a new process has it (the objects made anew);
	// on new data unless keepData.
	public static string Start(bool keepData = false, bool debug = false, bool offline = false)
	{
		if (initial == null)
			initial = new[] { typeof(MainUIMgr), typeof(GameObject), typeof(Program) }.SelectMany(t => t.Assembly.GetTypes())
				.Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var (f, v) in initial)
			f.SetValue(null, v == null || v is ValueType || v is string || v is Array ? v : Activator.CreateInstance(v.GetType()));
		if (!keepData)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "data", Guid.NewGuid().ToString());
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
			Environment.SetEnvironmentVariable("APP42_DATA_PATH", dir);
		}
		Console.SetOut(output = new StringWriter());
		Program.Start(debug, offline);
		return Program.State();
	}

	// From the menu into the first mission, up to its touch screen.
	public static string Mission()
	{
		return Do("Main_GoMissionEp", "mission 0", "MissionEp_GoMissionInfo", "MissionInfo_StartMission");
	}

	// Into the game scene from a new start, past the touch screen.
	public static string Game()
	{
		Start();
		Mission();
		return Do("TouchScreen_GameStar");
	}

	// Typed lines; the state line after the last.
	public static string Do(params string[] lines)
	{
		string state = null;
		foreach (string line in lines)
			state = Program.Do(line);
		return state;
	}

	public static string[] Active(string state)
	{
		return state.Split(' ').First(w => w.StartsWith("active=")).Substring(7).Split(',');
	}

	public static string Cloud { get { return File.ReadAllText(Path.Combine(DataDir, "app42.json")); } }
}
