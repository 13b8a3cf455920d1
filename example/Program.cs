// The start: plays the host's part. It builds one level as a scene would, runs frames through every
// job, and prints what the scripts did at each point.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Trigger objects the player is now within reach of. Membership picks OnTriggerEnter for the
	/// first step in reach and OnTriggerStay for later ones. Leaving reach removes the object, so a
	/// return sends Enter again.
	/// </summary>
	static HashSet<GameObject> inside = new HashSet<GameObject> ();

	static GameObject Make (float x, float y, float z)
	{
		GameObject gameObject = new GameObject ();
		gameObject.transform.position = new Vector3 (x, y, z);
		return gameObject;
	}

	/// <summary>
	/// The Collider is added before the script and marked as a trigger, which is what Step checks
	/// before it sends trigger messages to the object.
	/// </summary>
	static T Trigger<T> (GameObject gameObject) where T : Component, new ()
	{
		gameObject.AddComponent<Collider> ().isTrigger = true;
		return gameObject.AddComponent<T> ();
	}

	static GameObject Player ()
	{
		// Returns the newest live object tagged Player. A respawned copy is added to the scene
		// after the destroyed one, and the prefab is never in the scene, so neither of those is
		// returned.
		return GameObject.scene.FindLast (gameObject => gameObject.live && gameObject.tag == "Player");
	}

	static string Show (Vector3 v)
	{
		return $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";
	}

	// Moves the player as its controller would, reports the triggers it is in, then runs the frame.
	static void Step (float dx, float dy, params KeyCode[] keys)
	{
		// Keys held last step go into released, the new set becomes held, and keys still held are
		// taken out again. Released is left with the keys let go in this step, and Frame clears it
		// after Update.
		Input.released.UnionWith (Input.held);
		Input.held = new HashSet<KeyCode> (keys);
		Input.released.ExceptWith (Input.held);
		GameObject player = Player ();
		Vector3 position = player.transform.position;
		position.x += dx;
		position.y += dy;
		player.transform.position = position;
		// A copy of the scene is walked because a trigger message can instantiate a new player,
		// which adds to the scene list while it is being looped over.
		foreach (GameObject other in GameObject.scene.ToArray ())
		{
			Collider collider = (Collider)other.GetComponent (typeof (Collider));
			// An earlier trigger in this same loop may have destroyed the player, so the player is
			// checked for each object, not once.
			if (!player.live || !other.live || collider == null || !collider.isTrigger)
				continue;
			Vector3 d = other.transform.position - player.transform.position;
			// Reach is a squared distance of 0.5, about 0.71 units. A player at y 1 reaches the
			// checkpoint at (5, 1, 0) from x 4.3 onwards. Enter is sent on the first step in reach
			// and Stay after that, each with the player's Collider.
			if (d.x * d.x + d.y * d.y + d.z * d.z > 0.5f)
				inside.Remove (other);
			else
				other.SendMessage (inside.Add (other) ? "OnTriggerEnter" : "OnTriggerStay", player.GetComponent (typeof (Collider)));
		}
		// The triggers are sent before the frame, so a key in released is still there when a
		// trigger's OnTriggerStay reads it.
		GameObject.Frame (0.02f);
	}

	// Holds D and walks right up to x, or until the player dies.
	static void Walk (float x)
	{
		GameObject player = Player ();
		// Player() returns a different object once the player dies and is made anew, and that ends
		// the walk.
		while (Player () == player && player.transform.position.x < x)
			Step (0.1f, 0, KeyCode.D);
	}

	public static void Main ()
	{
		GameObject spawnPoint = Make (0, 1, 0);
		// Made outside the scene, so it gets no Start or Update and Step never moves it; every
		// player is a copy of it.
		GameObject prefab = new GameObject (false);
		prefab.tag = "Player";
		prefab.AddComponent<Collider> ();
		prefab.AddComponent<Renderer> ();
		prefab.AddComponent<AnimateTexture> ();
		prefab.AddComponent<PlayerAnimate> ();
		prefab.AddComponent<TextureFlip> ();

		Camera.main = Make (0, 3, -3).AddComponent<Camera> ();
		SmoothFollow follow = Camera.main.gameObject.AddComponent<SmoothFollow> ();
		// Each layer moves by the camera's travel divided by its offset, with the camera or
		// against it, as the Parallax tests expect.
		Parallax with = Make (0, 0, 10).AddComponent<Parallax> ();
		with.followCamera = true;
		with.offset = 4;
		Parallax against = Make (0, 0, 10).AddComponent<Parallax> ();
		against.offset = 2;

		// When the player touches it, it moves the spawn point's x to 5 and, with removal on,
		// destroys itself.
		Checkpoint checkpoint = Trigger<Checkpoint> (Make (5, 1, 0));
		checkpoint.spawnPoint = spawnPoint;
		checkpoint.removeCheckpointOnActivation = true;

		GameObject enemy = Make (9, 1, 0);
		// The enemy patrols from x 9 up to 11 and back to a little below 9, 0.02 per frame, as the
		// Movement tests show with other numbers.
		Movement movement = Trigger<Movement> (enemy);
		movement.HorizontalMovement = true;
		movement.HorizontalMax = 2;
		movement.HorizontalStep = 0.02f;
		EnemyInteraction interaction = enemy.AddComponent<EnemyInteraction> ();
		interaction.Player = prefab;
		interaction.spawnPoint = spawnPoint.transform;
		// The child's position is taken from its parent's: one unit above the enemy.
		GameObject top = Make (0, 1, 0);
		// The position was set while the object had no parent, so it stays as the local offset.
		// Set after parenting, it would be converted into the parent's frame, and top would sit at
		// world (0, 1, 0).
		top.transform.parent = enemy.transform;
		Trigger<Stomp> (top);

		// At y -3 it is out of reach of a walking player at y 1; the loop before the kill-zone
		// print lowers the player into reach.
		PlayerRespawn respawn = Trigger<PlayerRespawn> (Make (15, -3, 0));
		respawn.Player = prefab;
		respawn.spawnPoint = spawnPoint.transform;
		Trigger<LevelComplete> (Make (20, 1, 0));

		// The first player, which the camera follows; later players are made by the scripts, which
		// point the camera at them.
		follow.target = ((GameObject)UnityEngine.Object.Instantiate (prefab, spawnPoint.transform.position, Quaternion.identity)).transform;

		Walk (3);
		GameObject player = Player ();
		AnimateTexture sheet = (AnimateTexture)player.GetComponent (typeof (AnimateTexture));
		// The key exists only once the script has set the offset, which the frames run by Walk
		// give it time to do.
		Vector2 offset = sheet.renderer.material.offsets["_MainTex"];
		Console.WriteLine ($"walking right: row {sheet.rowNumber}, sheet offset ({offset.x:0.00}, {offset.y:0.00}), scale x {player.transform.localScale.x:0.00}; camera at {Show (Camera.main.transform.position)} following the player {follow.target == player.transform}; layers at x {with.transform.position.x:0.00} (with the camera) and {against.transform.position.x:0.00} (against it); enemy at x {enemy.transform.position.x:0.00}");
		Step (-0.1f, 0, KeyCode.A);
		Console.WriteLine ($"a step left: scale x {player.transform.localScale.x:0.00}");

		Walk (5);
		Console.WriteLine ($"checkpoint: spawn point at {Show (spawnPoint.transform.position)}, checkpoint destroyed {checkpoint.gameObject.destroyed}");

		// Runs into the enemy's patrol, which kills the player; the new one stands at the moved
		// spawn point, (5, 1, 0).
		Walk (12);
		Console.WriteLine ($"enemy contact: player destroyed {player.destroyed}, new player at {Show (Player ().transform.position)}, camera following it {follow.target == Player ().transform}");

		// Stops short of the enemy, then rises one unit to the height of the stomp trigger. The
		// enemy's body, a unit lower, stays out of reach (1 > 0.5).
		Walk (enemy.transform.position.x - 1.5f);
		Step (0, 1);
		while (movement.enabled)
			Step (0.1f, 0, KeyCode.D);
		Console.WriteLine ($"stomp: enemy moving {movement.enabled}, at {Show (enemy.transform.position)}, y scale {enemy.transform.localScale.y:0.00}, trigger {movement.collider.isTrigger}");
		// Back down to y 1, the height of the goal at (20, 1, 0); the stomped enemy's collider is
		// no longer a trigger, so Step ignores it.
		Step (0, -1);
		// The stomped enemy sinks each frame until its script destroys it.
		while (enemy.live)
			Step (0, 0);
		Console.WriteLine ($"the stomped enemy sank to y {enemy.transform.position.y:0.00} and was destroyed {enemy.destroyed}");

		// The first player was destroyed by the enemy, so this fetches the one made at the spawn
		// point.
		player = Player ();
		Walk (15);
		// Drops half a unit per step until the kill zone makes a new player.
		while (Player () == player)
			Step (0, -0.5f);
		Console.WriteLine ($"kill zone: player destroyed {player.destroyed}, new player at {Show (Player ().transform.position)}, camera following it {follow.target == Player ().transform}");

		Walk (20);
		// While Up is held nothing is released, so the goal loads nothing. The step after this
		// lets go of Up, and released still holds it while the goal's OnTriggerStay runs.
		for (int i = 0; i < 10; i++)
			Step (0, 0, KeyCode.UpArrow);
		// loadedLevel stays null until a level is asked for.
		Console.WriteLine ($"goal, Up held: row {((AnimateTexture)Player ().GetComponent (typeof (AnimateTexture))).rowNumber}, level loaded {Application.loadedLevel ?? "none"}");
		Step (0, 0);
		Console.WriteLine ($"goal, Up released: level loaded {Application.loadedLevel}");
	}
}
