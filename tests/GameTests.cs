/*
 * Plays the example's scenes frame by frame through Engine and checks the menus, the swarm,
 * shooting, hits, the HUD text, level progress and the wrapping borders. Begin clears the scene,
 * resets GameController's static counters and runs one frame, so every behaviour's Start has run
 * and Engine.screen holds the first HUD. Run turns seconds into whole frames of 0.02 seconds, and
 * Click makes a button press last one frame. Engine and GameController keep their state in static
 * fields shared by all tests, so the assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	const string Level1 = "InGame: Health: 100 Score: 0 Shots: 0 Shots Missed: 0 Level: 1";

	// The example's scenes, the first counters, and an empty scene before the level.
	static void Begin(string level)
	{
		Program.Scenes();
		foreach (var o in Engine.objects)
		{
			// Destroy only marks objects; Load's Sweep then drops them all, even ones kept by
			// DontDestroyOnLoad, because an object that is already marked stays marked.
			Object.Destroy(o);
		}
		GameController.score = GameController.shotsFired = 0;
		GameController.levelsPlayed = 1;
		GameController.health = 100;
		GameController.rows = 3;
		Engine.quit = false;
		Engine.Load(level);
		Engine.Frame();
	}

	/// <summary>
	/// Each entry is a builder that Engine.Load runs after clearing the scene, and the tests call
	/// this too before loading a level.
	/// </summary>
	static void Run(float seconds)
	{
		for (var i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
		{
			Engine.Frame();
		}
	}

	static void Click(string text)
	{
		GUI.clicked = text;
		Engine.Frame();
	}

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	static T Find<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	static void ClearSwarm()
	{
		foreach (var alien in Tagged("enemy"))
		{
			Object.Destroy(alien);
		}
		Run(0.06f);
	}

	[Theory]
	[InlineData("MainMenu", "Start", "InGame")]
	[InlineData("MainMenu", "Exit", "MainMenu")]
	[InlineData("GameOver", "Main Menu", "MainMenu")]
	[InlineData("GameOver", "Play Again", "InGame")]
	public void MenuButtonsLoadTheirLevelsOrQuit(string level, string button, string next)
	{
		Begin(level);
		Click(button);
		Assert.Equal(next, Engine.level);
		Assert.Equal(button == "Exit", Engine.quit);
	}

	[Fact]
	public void SwarmHoldsRowsTimesColsAliensAndStepsDown()
	{
		Begin("InGame");
		var swarm = Find<SwarmController>().transform;
		var alien = Tagged("enemy")[14].transform;
		var offset = alien.position - swarm.position;
		Assert.Equal(15, Tagged("enemy").Length);
		// 245 frames leave the swarm at its start height, and ten more move it one unit down.
		Run(4.9f);
		Assert.Equal(18, swarm.position.y);
		Run(0.2f);
		Assert.Equal(17, swarm.position.y);
		Assert.NotEqual(0, swarm.position.x);
		Assert.Equal(offset.x, (alien.position - swarm.position).x, 3);
		Assert.Equal(offset.y, (alien.position - swarm.position).y, 3);
	}

	[Fact]
	public void AnAlienFiresWithinFifteenSeconds()
	{
		Begin("InGame");
		// 751 frames come to about 15 seconds, and Contains stops at the first frame that shows an
		// alien laser.
		Assert.Contains(Enumerable.Range(0, 751), _ =>
		{
			Engine.Frame();
			return Tagged("alienlaser").Length > 0;
		});
	}

	[Fact]
	public void AxisMovesTheShipInsideTheBordersAndSpaceFires()
	{
		Begin("InGame");
		var ship = Find<PlayerController>().transform;
		Input.horizontal = 1;
		Run(1);
		Assert.Equal(10, ship.position.x, 3);
		Run(3);
		Input.horizontal = 0;
		Engine.Frame();
		// After three more seconds the ship has stopped one unit inside the right border, at 27
		// with borders at plus and minus 28.
		Assert.Equal(BordersCalculator.rightmost - 1, ship.position.x);
		Input.horizontal = -1;
		Run(6);
		Input.horizontal = 0;
		Engine.Frame();
		Assert.Equal(BordersCalculator.leftmost + 1, ship.position.x);
		Input.down.Add(KeyCode.Space);
		Engine.Frame();
		Assert.Equal(1, GameController.shotsFired);
		Assert.Contains(Engine.objects, o => o.GetComponent<LaserController>()?.shootingUp == true);
	}

	[Fact]
	public void AnAlienLaserReachingThePlayerCostsOneHealth()
	{
		Begin("InGame");
		var ship = Find<PlayerController>().transform;
		// Placed two units above the ship, the alien laser needs under 0.4 seconds to come within
		// one unit of it.
		Object.Instantiate(Find<AlienController>().alienlaser, ship.position + Vector3.up * 2, Quaternion.identity);
		Run(0.4f);
		Assert.Equal(99, GameController.health);
	}

	[Fact]
	public void LasersHitAliensOnlyWhenShotUpAndGoWhenOutOfView()
	{
		Begin("InGame");
		var shot = (Rigidbody)Object.Instantiate(Find<PlayerController>().playerLaser, Tagged("enemy")[14].transform.position - Vector3.up * 2, Quaternion.identity);
		Run(0.2f);
		Assert.Equal(1, GameController.score);
		Assert.Equal(14, Tagged("enemy").Length);
		Assert.DoesNotContain(shot.gameObject, Engine.objects);
		// An alien laser started on an alien leaves the swarm whole, and four seconds later it is
		// out of view and gone.
		var laser = (Rigidbody)Object.Instantiate(Find<AlienController>().alienlaser, Tagged("enemy")[0].transform.position, Quaternion.identity);
		Run(0.5f);
		Assert.Equal(14, Tagged("enemy").Length);
		Assert.Contains(laser.gameObject, Engine.objects);
		Run(4);
		Assert.DoesNotContain(laser.gameObject, Engine.objects);
	}

	[Fact]
	public void GameControllerShowsTheHudAndLoadsTheNextLevel()
	{
		Begin("InGame");
		Assert.Equal(Level1, Engine.screen);
		ClearSwarm();
		// The new level has five more aliens, and only one tagged object carries a GameController.
		Assert.Equal(20, Tagged("enemy").Length);
		Assert.Single(Tagged("GameController"), o => o.GetComponent<GameController>() != null);
		Assert.Equal("InGame: Health: 100 Score: 0 Shots: 0 Shots Missed: 0 Level: 2", Engine.screen);
		ClearSwarm();
		ClearSwarm();
		Assert.Equal("GameOver", Engine.level);
		Click("Play Again");
		// The click's frame ends with the load, so this extra frame runs the new scene's Start and
		// draws its HUD.
		Engine.Frame();
		Assert.Equal(Level1, Engine.screen);
	}

	[Fact]
	public void LosingShowsGameOverUntilPlayAgainStartsANewGame()
	{
		Begin("InGame");
		ClearSwarm();
		// Non-zero counters show that Play Again resets them to the Level1 text.
		GameController.score = GameController.shotsFired = 1;
		GameController.health = 0;
		Run(1);
		Assert.Equal("GameOver", Engine.level);
		Click("Play Again");
		Engine.Frame();
		Assert.Equal(15, Tagged("enemy").Length);
		Assert.Equal(Level1, Engine.screen);
	}

	[Fact]
	public void BackgroundPicksTheLevelsMaterial()
	{
		Begin("InGame");
		for (var level = 0; level < 3; level++)
		{
			var background = Find<BackgroundController>();
			Assert.Same(background.background[level], background.renderer.sharedMaterial);
			ClearSwarm();
		}
	}

	[Fact]
	public void BordersFollowTheCamera()
	{
		Begin("InGame");
		// The corners come from Camera: (800 - 400) * 0.07 = 28 across and (600 - 300) * 0.07 = 21
		// up.
		Assert.Equal((-28f, 28f, 21f), (BordersCalculator.leftmost, BordersCalculator.rightmost, BordersCalculator.topmost));
	}

	/// <summary>
	/// A point inside stays put, and one unit past an edge jumps to the opposite border, as -29
	/// becomes 28 and 22 becomes -21.
	/// </summary>
	[Theory]
	[InlineData(1, -2, 1, -2)]
	[InlineData(-29, 0, 28, 0)]
	[InlineData(29, 0, -28, 0)]
	[InlineData(0, 22, 0, -21)]
	[InlineData(0, -22, 0, 21)]
	public void EnableBordersWrapsPastEachEdge(float x, float y, float toX, float toY)
	{
		Begin("InGame");
		var body = new GameObject().transform;
		body.position = new Vector3(x, y, 0);
		BordersCalculator.EnableBorders(body);
		Assert.Equal((toX, toY), (body.position.x, body.position.y));
	}
}
