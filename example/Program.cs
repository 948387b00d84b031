// The start: plays the Unity host's part. It builds the two scenes the Unity editor held (which
// objects carry which scripts and tags, and the four prefabs), runs the frame loop and takes typed
// commands from standard input, one per line:
//   click NAME | frames N | key KEYCODE | axis NAME VALUE | button NAME on|off
//   platform NAME | touch X Y PHASE | show PREFIX | quit
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Plays the host's part for the scripts. Every line it prints goes through output.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Assigning another writer redirects every printed line: scene loads, opened URLs and
		/// command replies alike.
		/// </summary>
		public static TextWriter output = Console.Out;

		static void Main()
		{
			Boot();
			string line;
			// The session ends on a quit request, at the end of input, or when Command returns
			// false.
			while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
				if (!Command(line))
					break;
		}

		public static void Boot()
		{
			Engine.Reset();
			Engine.scenes["Lobby"] = BuildLobby;
			Engine.scenes["Game"] = BuildGame;
			// Each prefab is a factory, so every instantiation builds a fresh object.
			Engine.prefabs["Prefabs/Player_"] = () => PlayerPrefab();
			Engine.prefabs["Prefabs/Keeper_"] = () => Prefab<Keeper>("Keeper_");
			Engine.prefabs["Prefabs/Ball_"] = () => Prefab<Ball>("Ball_");
			Engine.prefabs["Prefabs/LineRef_"] = () => Prefab<LineRef>("LineRef_");
			// The hooks are set before the first load so that the Lobby load is reported too.
			Engine.onSceneLoaded = scene => output.WriteLine("scene " + scene);
			Engine.onOpenURL = url => output.WriteLine("open " + url);
			Engine.LoadScene("Lobby");
		}

		static void BuildLobby()
		{
			GameObject menu = new GameObject("MenuHandler");
			menu.AddComponent<MenuHandler>();
			menu.AddComponent<FormationManager>();
			new GameObject("WorldCupManager").AddComponent<WorldCupManager>();
			new GameObject("AdsGameObject").AddComponent<AdsGameObject>();
			new GameObject("UnlockMover").AddComponent<UnlockMover>();
		}

		static void BuildGame()
		{
			// before the GameController, so that Escape pauses before the game reads it
			new GameObject("PauseButton").AddComponent<IngameButtonHandler>();
			GameObject game = Tagged("GameController");
			GameController gameController = game.AddComponent<GameController>();
			game.AddComponent<FormationManager>();
			game.AddComponent<Joystick>();
			gameController.timeText = new GameObject("TimeText").GetComponent<TextMesh>();
			gameController.scoreText = new TextMesh[] { new GameObject("ScoreTextH").GetComponent<TextMesh>(), new GameObject("ScoreTextA").GetComponent<TextMesh>() };
			Tagged("SpriteManager").AddComponent<SpriteManager>();
			Tagged("SoundManager").AddComponent<SoundManager>();
			GameObject camera = Tagged("MainCamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraFollow>();
			new GameObject("IngameMenuHandler").AddComponent<IngameMenuHandler>();
			new GameObject("AdsGameObject").AddComponent<AdsGameObject>();
			new GameObject("UnlockMover").AddComponent<UnlockMover>();
			new GameObject("LogoH").AddComponent<LogoMover>().isLeft = true;
			new GameObject("LogoA").AddComponent<LogoMover>().isLeft = false;
			new GameObject("Advices").AddComponent<Advices>();
		}

		static GameObject Tagged(string tag)
		{
			GameObject go = new GameObject(tag);
			go.tag = tag;
			return go;
		}

		static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
		{
			GameObject go = new GameObject(name);
			go.AddComponent<T>();
			return go;
		}

		// the arrow over the controlled player shows only when the game turns it on
		static GameObject PlayerPrefab()
		{
			GameObject player = Prefab<Player>("Player_");
			player.transform.FindChild("Sprites").FindChild("arrow").GetComponent<SpriteRenderer>().enabled = false;
			return player;
		}

		// one typed command; false when the session ends
		public static bool Command(string line)
		{
			// Words are split on single spaces, so doubled spaces give empty words. rest keeps
			// everything after the first word, spaces included, for multi-word names. A missing
			// argument or an unparsable number throws, and nothing here catches it.
			string[] words = line.Trim().Split(' ');
			string rest = line.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "click":
					Click(rest);
					break;
				case "frames":
					// Stops early once the game asks to quit, so no later frames run.
					for (int i = int.Parse(rest); i > 0 && !Engine.quitRequested; i--)
						Engine.Frame();
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
					break;
				case "axis":
					Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "button":
					// Any word other than "on" releases the button.
					Input.SetButton(words[1], words[2] == "on");
					break;
				case "platform":
					Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), rest);
					break;
				case "touch":
					Input.AddTouch(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)), (TouchPhase)Enum.Parse(typeof(TouchPhase), words[3]));
					break;
				case "show":
					Show(rest);
					break;
				case "quit":
					return false;
				case "":
					break;
				default:
					output.WriteLine("unknown command: " + line);
					break;
			}
			// A quit asked for by the game during any command is printed here and ends the
			// session.
			if (Engine.quitRequested)
				output.WriteLine("Application.Quit");
			return !Engine.quitRequested;
		}

		// a button without a script gets the scene's button script, as every button in the scenes had;
		// one off the screen, on a menu off the screen (the menu its name begins with) or with its
		// collider disabled can't be clicked
		static void Click(string name)
		{
			GameObject button = GameObject.Find(name);
			GameObject menu = button;
			// The menu is the longest other object named "Menu..." whose name is a prefix of the
			// button's name; for example, "MenuMainPlay" picks "MenuMain" over "Menu". When there
			// is none, the button stands for its own menu.
			foreach (GameObject go in Engine.objects)
				if (go.name.StartsWith("Menu") && go != button && name.StartsWith(go.name) && (menu == button || go.name.Length > menu.name.Length))
					menu = go;
			if (!OnScreen(button) || !OnScreen(menu) || !button.GetComponent<BoxCollider2D>().enabled)
			{
				output.WriteLine("not on the screen: " + name);
				return;
			}
			if (!Engine.Click(button))
			{
				if (Engine.loadedScene == "Lobby")
					button.AddComponent<ButtonHandler>();
				else
					button.AddComponent<IngameButtonHandler>();
				Engine.Click(button);
			}
		}

		/// <summary>
		/// The object must be strictly inside ten units on both x and y; z is ignored.
		/// </summary>
		static bool OnScreen(GameObject go)
		{
			Vector3 at = go.transform.position;
			return Math.Abs(at.x) < 10 && Math.Abs(at.y) < 10;
		}

		// path, position, text and sprite of each object whose path starts with the prefix
		static void Show(string prefix)
		{
			foreach (GameObject go in Engine.objects)
			{
				string path = go.transform.path;
				// An empty prefix matches every path. Inactive objects are left out even when
				// their path matches.
				if (!path.StartsWith(prefix) || !go.activeInHierarchy)
					continue;
				string shown = path + " " + go.transform.position;
				foreach (TextMesh text in go.GetComponents<TextMesh>())
					shown += " \"" + text.text + "\"";
				foreach (SpriteRenderer sprite in go.GetComponents<SpriteRenderer>())
					shown += " [" + (sprite.sprite == null ? "" : sprite.sprite.name) + (sprite.enabled ? "" : " hidden") + "]";
				output.WriteLine(shown);
			}
		}
	}
}
