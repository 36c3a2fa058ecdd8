// The editor's part: builds the scenes the scripts load by name, then plays frames from input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Scenes()
	{
		Engine.levels["MainMenu"] = () => new GameObject().AddComponent<MAINMENU>();
		Engine.levels["GameOver"] = () => new GameObject().AddComponent<GAMEOVER>();
		Engine.levels["InGame"] = InGame;
	}

	static void InGame()
	{
		new GameObject().AddComponent<BordersCalculator>();
		new GameObject { tag = "GameController" }.AddComponent<GameController>();
		var background = new GameObject();
		background.AddComponent<Renderer>();
		// Three materials, one per level, and the background test expects the one at the level's
		// index.
		background.AddComponent<BackgroundController>().background = new[] { new Material(), new Material(), new Material() };
		var player = new GameObject { tag = "player" };
		player.transform.position = new Vector3(0, -18, 0);
		player.AddComponent<Collider>();
		player.AddComponent<PlayerController>().playerLaser = Laser("Untagged", true);
		var alien = Prefab("enemy");
		alien.AddComponent<AlienController>().alienlaser = Laser("alienlaser", false);
		var swarm = new GameObject();
		swarm.transform.position = new Vector3(0, 18, 0);
		swarm.AddComponent<SwarmController>().alien = alien.GetComponent<Rigidbody>();
	}

	static GameObject Prefab(string tag)
	{
		// Passing true keeps the prefab out of Engine.objects, so it gets no Awake, Start or
		// Update and tag searches miss it; only copies made by Instantiate join the scene.
		var prefab = new GameObject(true) { tag = tag };
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Collider>();
		return prefab;
	}

	static Rigidbody Laser(string tag, bool shootingUp)
	{
		var laser = Prefab(tag);
		laser.AddComponent<LaserController>().shootingUp = shootingUp;
		// The Rigidbody is returned because the scripts' fields hold one, and Instantiate on a
		// component gives back the matching component of the copy.
		return laser.GetComponent<Rigidbody>();
	}

	static void Main()
	{
		Scenes();
		Engine.Load("MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A limit of two keeps spaces in the argument, so "click Play Again" works; for a lone
			// word, words[^1] is that word itself.
			var words = line.Trim().Split(' ', 2);
			var argument = words[^1];
			var frames = 1;
			switch (words[0])
			{
				case "click": GUI.clicked = argument; break;
				case "press": Input.down.Add(Enum.Parse<KeyCode>(argument)); break;
				case "axis": Input.horizontal = float.Parse(argument, CultureInfo.InvariantCulture); break;
				// At 0.02 seconds a frame, "wait 1" runs 50 frames, while "wait 0" runs none and
				// only prints the screen.
				case "wait": frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Time.deltaTime); break;
				default: Console.WriteLine("commands: click TEXT, press KEY, axis VALUE, wait SECONDS"); continue;
			}
			for (var i = 0; i < frames && !Engine.quit; i++)
			{
				Engine.Frame();
			}
			Console.WriteLine(Engine.screen);
		}
	}
}
