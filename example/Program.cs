// Does the host's part that Unity and the scene would: builds the objects, runs frames, reads commands.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
	public static GameObject objMiku;
	public static GameObject musicPlay;
	public static code_music music;
	public static code_renderTex renderTex;

	public static void Main(string[] args)
	{
		if (args.Length == 3)
		{
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
			Screen.dpi = float.Parse(args[2], CultureInfo.InvariantCulture);
		}
		Scene();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
	}

	// Builds the scene and wires the scripts' fields, as its inspector would.
	public static void Scene()
	{
		objMiku = new GameObject { name = "Miku" };
		// Stand comes last, so it stays the default clip.
		foreach (string name in new[] { "Dance", "Intro1", "Intro2", "Win", "Stand" })
		{
			objMiku.animation.clip = new AnimationClip { name = name, length = name == "Dance" ? 10 : 2 };
			objMiku.animation.AddClip(objMiku.animation.clip, name);
		}
		musicPlay = new GameObject { name = "Music" };
		musicPlay.audio.clip = new AudioClip { name = "song" };
		music = musicPlay.AddComponent<code_music>();
		code_animat animat = objMiku.AddComponent<code_animat>();
		animat.objMiku = objMiku;
		animat.musicPlay = musicPlay;
		code_loop loop = objMiku.AddComponent<code_loop>();
		loop.objMiku = objMiku;
		loop.musicPlay = musicPlay;
		renderTex = new GameObject { name = "Camera" }.AddComponent<code_renderTex>();
	}

	// Runs one typed line and at least one frame of 0.02 s, and tells the state after it.
	public static string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		if (words.Length == 3 && words[0] == "click")
		{
			GUI.clickX = float.Parse(words[1], CultureInfo.InvariantCulture);
			GUI.clickY = float.Parse(words[2], CultureInfo.InvariantCulture);
		}
		if (words.Length == 2 && words[0] == "wait")
			seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
		if (words.Length == 2 && words[0] == "play")
			music.playSound(new AudioClip { name = words[1] });
		if (line == "snap")
			renderTex.StartCoroutine(renderTex.snap());
		do
		{
			MonoBehaviour.Frame(0.02f);
			seconds -= 0.02f;
		} while (seconds > 0.001f);
		AnimationState state = objMiku.animation[code_animat.nowAni];
		return string.Format(CultureInfo.InvariantCulture, "{0} time {1:0.00} speed {2} playing {3} music {4} {5}",
			code_animat.nowAni, state.normalizedTime, state.speed, objMiku.animation.isPlaying, musicPlay.audio.clip.name, musicPlay.audio.isPlaying);
	}
}
