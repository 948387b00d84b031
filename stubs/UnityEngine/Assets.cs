// A stand-in for the Unity engine, not Unity: assets and the components that show or play them.
// There is no renderer and no art: sprites and textures are blank and named, GUI draws nothing,
// and the sound device plays nothing (an AudioSource only keeps what it was told to play).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class Resources
	{
		// a blank sheet holds this many sprites: enough for every sheet the scripts index
		const int sheetSize = 128;
		static Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject template;
			if (!templates.TryGetValue(path, out template) || !template)
				templates[path] = template = Engine.LoadPrefab(path);
			return template;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(Sprite))
				return new Sprite(AssetName(path)) as T;
			if (typeof(T) == typeof(AudioClip))
				return new AudioClip(AssetName(path)) as T;
			return Load(path) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			T[] all = new T[sheetSize];
			for (int i = 0; i < sheetSize; i++)
				all[i] = Load<T>(path + "_" + i);
			return all;
		}

		static string AssetName(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class BoxCollider2D : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	// the sound device: plays nothing, keeps what it was told to play
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public List<string> played = new List<string>();

		public void Play()
		{
			isPlaying = true;
			played.Add(clip.name);
		}

		public void PlayOneShot(AudioClip shot)
		{
			isPlaying = true;
			played.Add(shot.name);
		}

		public void Stop() { isPlaying = false; }
	}
}
