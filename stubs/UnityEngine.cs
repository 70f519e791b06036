// A stand-in for the parts of the Unity engine that src/ calls: it runs messages, coroutines, clip times
// and clicks frame by frame, and draws nothing, plays no sound and blends no clips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Does nothing here, so destroyed behaviours keep getting messages; Unity removes the
		/// object after the frame's Update.
		/// </summary>
		public static void Destroy(Object obj) { }
	}

	public class GameObject : Object
	{
		public Animation animation = new Animation();
		public AudioSource audio = new AudioSource();

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			MonoBehaviour.fresh.Add(component);
			return component;
		}
	}

	public class WaitForSeconds(float seconds) { public float seconds = seconds; }

	public class WaitForEndOfFrame { }

	public class MonoBehaviour : Object
	{
		internal static List<MonoBehaviour> fresh = new();
		static List<MonoBehaviour> all = new();
		static List<(IEnumerator routine, double due)> waiting = new();
		static List<IEnumerator> endOfFrame = new();
		static double time;

		public GameObject gameObject;

		public AudioSource audio { get { return gameObject.audio; } }

		public static void print(object message) { Console.WriteLine(message); }

		public void StartCoroutine(IEnumerator routine) { Resume(routine); }

		static void Resume(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			if (routine.Current is WaitForEndOfFrame)
				endOfFrame.Add(routine);
			else
				waiting.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		// One frame, in Unity's order.
		public static void Frame(float seconds)
		{
			time += seconds;
			MonoBehaviour[] started = fresh.ToArray();
			fresh.Clear();
			all.AddRange(started);
			foreach (MonoBehaviour behaviour in started)
				behaviour.Send("Start");
			foreach (MonoBehaviour behaviour in all)
				behaviour.Send("Update");
			foreach (var w in waiting.FindAll(w => w.due <= time))
			{
				waiting.Remove(w);
				Resume(w.routine);
			}
			Animation.Step(seconds);
			foreach (MonoBehaviour behaviour in all)
				behaviour.Send("OnGUI");
			GUI.clickX = GUI.clickY = float.NaN;
			foreach (IEnumerator routine in endOfFrame.ToArray())
			{
				endOfFrame.Remove(routine);
				Resume(routine);
			}
		}

		// Unity sends its messages by name, whatever their access.
		void Send(string message)
		{
			// A Start that returns an IEnumerator is discarded unrun here, whereas Unity runs it
			// as a coroutine.
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1;
		public float time;

		public float normalizedTime
		{
			get { return time / clip.length; }
			set { time = value * clip.length; }
		}
	}

	public class Animation
	{
		static List<Animation> all = new();
		Dictionary<string, AnimationState> states = new();
		public AnimationClip clip;

		public Animation() { all.Add(this); }

		public AnimationState this[string name] { get { return states[name]; } }

		public bool isPlaying { get { return states.Values.Any(state => state.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		// No blending: the named state plays on from its time, every other one stops and rewinds.
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState playing = states[animation];
			foreach (AnimationState state in states.Values)
				if (state != playing)
				{
					state.enabled = false;
					state.time = 0;
				}
			playing.enabled = true;
		}

		// Clips play once: a state that runs past either end stops and rewinds.
		internal static void Step(float seconds)
		{
			foreach (Animation animation in all)
				foreach (AnimationState state in animation.states.Values)
					if (state.enabled)
					{
						state.time += seconds * state.speed;
						if (state.time > state.clip.length || state.time < 0)
						{
							state.enabled = false;
							state.time = 0;
						}
					}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays no sound and never ends by itself, unlike Unity, where isPlaying turns false when
		/// the clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public struct Rect(float x, float y, float width, float height)
	{
		public float x = x, y = y, width = width, height = height;
	}

	public class GUISkin { }

	public class GUIStyle { }

	public static class GUI
	{
		public static GUISkin skin;
		// The host's click for the next frame, in GUI points from the top left; NaN when there is none.
		public static float clickX = float.NaN, clickY = float.NaN;

		/// <summary>
		/// Ignores text and style and draws nothing; true whenever the host's click lies in the
		/// rect, where Unity reports a button on its mouse release.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return clickX >= position.x && clickX < position.x + position.width && clickY >= position.y && clickY < position.y + position.height;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static float dpi;
	}

	public static class Application
	{
		/// <summary>
		/// The working folder here; Unity gives a per-application data folder.
		/// </summary>
		public static string persistentDataPath = Environment.CurrentDirectory;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		int width, height;
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// No renderer draws here, so the screen it reads is black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}
}
