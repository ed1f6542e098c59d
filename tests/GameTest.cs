using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own PlayerPrefs file, starts the game through the Player and drives it with
/// the Player's commands; the wallpapers that the menu writes are removed afterwards.
/// </summary>
public abstract class GameTest : IDisposable
{
	private const string WallpaperPath = "/mnt/sdcard/garfieldWallpapers";

	private readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	private readonly string[] wallpapersBefore = Wallpapers();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
	}

	public void Dispose()
	{
		File.Delete(prefsPath);
		GoogleIAB.paid = false;
		foreach (string file in Wallpapers())
		{
			if (Array.IndexOf(wallpapersBefore, file) < 0)
			{
				File.Delete(file);
			}
		}
	}

	private static string[] Wallpapers()
	{
		return Directory.Exists(WallpaperPath) ? Directory.GetFiles(WallpaperPath) : new string[0];
	}

	/// <summary>
	/// Progress of a player who has started the game before: key, value, key, value...
	/// </summary>
	protected static void Progress(params string[] pairs)
	{
		PlayerPrefs.SetString("firstrun", "no");
		PlayerPrefs.SetString("sound", "on");
		PlayerPrefs.SetString("vibrate", "off");
		for (int i = 0; i < pairs.Length; i += 2)
		{
			PlayerPrefs.SetString(pairs[i], pairs[i + 1]);
		}
	}

	protected static string Start()
	{
		return Capture(Player.Start);
	}

	protected static string Run(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
			{
				Player.Run(command);
			}
		});
	}

	private static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("[error]", output.ToString());
		return output.ToString();
	}

	/// <summary>
	/// Starts level n from the level select, unlocked and without its story.
	/// </summary>
	protected static string PlayLevel(int level, params string[] pairs)
	{
		string[] unlocked = { "levellocked", Math.Max(level + 1, 3).ToString(), "isFullVersion", level > 5 ? "2" : "0" };
		Progress(unlocked.Concat(pairs).ToArray());
		Start();
		string button = level == 17 ? "ButtonEndlessEasy" : level == 18 ? "ButtonEndlessHard" : "ButtonLevel" + level;
		return Run("tap Button_Main_Play", "tap " + button, "frames 1");
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
