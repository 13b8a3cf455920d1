// Tests of the game's scripts, joined as a scene would join them. The engine's state is static, so
// the tests stay in this one class, which xunit runs one at a time.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	/// <summary>
	/// A prefab made outside the scene, so clearing the scene leaves it alone and Frame never runs
	/// it. xunit makes a new instance of the class, and so a new prefab, for each test.
	/// </summary>
	GameObject prefab = new GameObject (false);
	Transform spawnPoint;
	SmoothFollow follow;

	public ScriptTests ()
	{
		// The engine's state is static and outlives each test, so the scene, clock, keys and level
		// are reset before each one.
		GameObject.scene.Clear ();
		Time.time = 0;
		Input.held.Clear ();
		Input.released.Clear ();
		Application.loadedLevel = null;
		prefab.tag = "Player";
		// Every coordinate differs, so a test can tell which ones a script changed.
		spawnPoint = Make (4, 2, 3).transform;
		// The camera is outside the scene, so Frame never runs SmoothFollow's Update. The camera
		// stays where a test puts it, and the SmoothFollow test calls Update itself.
		Camera.main = new GameObject (false).AddComponent<Camera> ();
		follow = Camera.main.gameObject.AddComponent<SmoothFollow> ();
	}

	static GameObject Make (float x, float y, float z)
	{
		GameObject gameObject = new GameObject ();
		gameObject.transform.position = new Vector3 (x, y, z);
		return gameObject;
	}

	/// <summary>
	/// An object in the scene at the origin with a plain Collider. Tests pass it straight to
	/// trigger methods, so reach is never checked.
	/// </summary>
	static Collider Touching (string tag)
	{
		Collider collider = Make (0, 0, 0).AddComponent<Collider> ();
		collider.gameObject.tag = tag;
		return collider;
	}

	/// <summary>
	/// Sets the held keys but leaves released alone, and Frame then clears released; each frame is
	/// 0.1 s.
	/// </summary>
	static void Frame (params KeyCode[] keys)
	{
		Input.held = new HashSet<KeyCode> (keys);
		GameObject.Frame (0.1f);
	}

	EnemyInteraction Enemy (out Stomp stomp)
	{
		GameObject enemy = Make (0, 1, 0);
		enemy.AddComponent<Collider> ().isTrigger = true;
		enemy.AddComponent<Movement> ();
		EnemyInteraction interaction = enemy.AddComponent<EnemyInteraction> ();
		interaction.Player = prefab;
		interaction.spawnPoint = spawnPoint;
		// The stomp trigger is made at the origin and then parented, so its local offset is zero
		// and it sits on the enemy at (0, 1, 0).
		stomp = Touching ("Untagged").gameObject.AddComponent<Stomp> ();
		stomp.transform.parent = enemy.transform;
		return interaction;
	}

	PlayerRespawn KillZone ()
	{
		PlayerRespawn zone = Make (0, -5, 0).AddComponent<PlayerRespawn> ();
		zone.Player = prefab;
		zone.spawnPoint = spawnPoint;
		return zone;
	}

	void AssertMadeAnew (Collider player)
	{
		// The newest object tagged Player is the one the script made; the touching object was made
		// earlier.
		GameObject made = GameObject.scene.FindLast (gameObject => gameObject.tag == "Player");
		Assert.True (player.gameObject.destroyed);
		Assert.False (made.destroyed);
		Assert.Equal (spawnPoint.position, made.transform.position);
		Assert.Same (made.transform, follow.target);
	}

	static AnimateTexture Sheet ()
	{
		GameObject gameObject = Make (0, 0, 0);
		gameObject.AddComponent<Renderer> ();
		return gameObject.AddComponent<AnimateTexture> ();
	}

	[Fact]
	public void AnimateTextureShowsTheCellOfTheTime ()
	{
		AnimateTexture sheet = Sheet ();
		// One frame runs Start and then Update, so the material holds values after this single
		// call, with Time.time at 0.25.
		GameObject.Frame (0.25f);
		Assert.Equal (new Vector2 (0.5f, 0.75f), sheet.renderer.material.offsets["_MainTex"]);
		Assert.Equal (new Vector2 (0.25f, 0.25f), sheet.renderer.material.scales["_MainTex"]);
	}

	[Fact]
	public void AnimateTextureWrapsAtTotalCellsAndRowNumberMovesDownARow ()
	{
		AnimateTexture sheet = Sheet ();
		sheet.rowNumber = 1;
		// x matches the previous test's although more time has passed, and y is one cell height of
		// 0.25 lower, for row 1.
		GameObject.Frame (0.65f);
		Assert.Equal (new Vector2 (0.5f, 0.5f), sheet.renderer.material.offsets["_MainTex"]);
	}

	[Fact]
	public void PlayerAnimateRunsWhileALeftOrRightKeyIsHeld ()
	{
		AnimateTexture sheet = Sheet ();
		sheet.gameObject.AddComponent<PlayerAnimate> ();
		// LeftArrow counts as a left key; with no key held the row goes back to 0.
		Frame (KeyCode.LeftArrow);
		Assert.Equal (1, sheet.rowNumber);
		Frame ();
		Assert.Equal (0, sheet.rowNumber);
	}

	[Fact]
	public void TextureFlipFacesLeftWithTheStartScaleRightWithItsNegativeAndKeepsItWithBoth ()
	{
		Transform player = Make (0, 0, 0).AddComponent<TextureFlip> ().transform;
		// The scale is set before the first frame, so this is the start scale the script keeps.
		player.localScale = new Vector3 (2, 1, 1);
		Frame (KeyCode.RightArrow);
		Assert.Equal (-2, player.localScale.x);
		Frame (KeyCode.A, KeyCode.D);
		Assert.Equal (-2, player.localScale.x);
		// A alone turns the scale back to 2, so the next assert shows that two opposite keys keep
		// it rather than flip it.
		Frame (KeyCode.A);
		Frame (KeyCode.LeftArrow, KeyCode.D);
		Assert.Equal (2, player.localScale.x);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void MovementTurnsAtStartPlusMaxAndAgainBelowItsStart (bool vertical)
	{
		Movement movement = Make (0, 0, 0).AddComponent<Movement> ();
		movement.HorizontalMovement = !vertical;
		movement.VerticalMovement = vertical;
		movement.HorizontalMax = movement.VerticalMax = 1;
		movement.HorizontalStep = movement.VerticalStep = 0.5f;
		// With max 1 and step 0.5, it rises to start plus max, turns, falls past the start to
		// -0.5, and turns up again.
		foreach (float expected in new [] { 0.5f, 1, 0.5f, 0, -0.5f, 0 })
		{
			Frame ();
			Vector3 position = movement.transform.position;
			Assert.Equal (expected, vertical ? position.y : position.x);
		}
		// SendMessage skips a disabled behaviour, so Update does not run and the position stays at
		// its last value, 0.
		movement.enabled = false;
		Frame ();
		Assert.Equal (new Vector3 (0, 0, 0), movement.transform.position);
	}

	[Fact]
	public void CheckpointMovesTheSpawnPointsXAndIsRemoved ()
	{
		Checkpoint checkpoint = Make (7, 0, 0).AddComponent<Checkpoint> ();
		checkpoint.spawnPoint = spawnPoint.gameObject;
		checkpoint.removeCheckpointOnActivation = true;
		// Only the checkpoint's x, 7, is taken; the spawn point's y and z stay 2 and 3.
		checkpoint.OnTriggerEnter (Touching ("Player"));
		Assert.Equal (new Vector3 (7, 2, 3), spawnPoint.position);
		Assert.True (checkpoint.gameObject.destroyed);
	}

	[Fact]
	public void CheckpointIgnoresOthersAndStaysWithoutRemoval ()
	{
		Checkpoint checkpoint = Make (7, 0, 0).AddComponent<Checkpoint> ();
		checkpoint.spawnPoint = spawnPoint.gameObject;
		// Enemy is not the Player tag, so the spawn point stays put. Without
		// removeCheckpointOnActivation, the checkpoint then survives a player's touch.
		checkpoint.OnTriggerEnter (Touching ("Enemy"));
		Assert.Equal (new Vector3 (4, 2, 3), spawnPoint.position);
		checkpoint.OnTriggerEnter (Touching ("Player"));
		Assert.Equal (7, spawnPoint.position.x);
		Assert.False (checkpoint.gameObject.destroyed);
	}

	[Fact]
	public void KillZoneMakesThePlayerAnewAtTheSpawnPoint ()
	{
		Collider player = Touching ("Player");
		KillZone ().OnTriggerEnter (player);
		AssertMadeAnew (player);
	}

	[Fact]
	public void KillZoneDestroysOthersAndMakesNobody ()
	{
		Collider other = Touching ("Enemy");
		PlayerRespawn zone = KillZone ();
		// Counted before the call, so an equal count afterwards shows no object was made; the
		// camera's target was never set and stays null.
		int count = GameObject.scene.Count;
		zone.OnTriggerEnter (other);
		Assert.True (other.gameObject.destroyed);
		Assert.Equal (count, GameObject.scene.Count);
		Assert.Null (follow.target);
	}

	[Fact]
	public void EnemyContactMakesThePlayerAnewAtTheSpawnPoint ()
	{
		Collider player = Touching ("Player");
		Enemy (out Stomp stomp).OnTriggerEnter (player);
		AssertMadeAnew (player);
	}

	[Fact]
	public void StompByAnotherChangesNothingAndAStompedEnemyDoesNotKill ()
	{
		EnemyInteraction enemy = Enemy (out Stomp stomp);
		// A stomp by an Enemy sets no flag. A stomp by a Player does, and after it the enemy's
		// contact no longer destroys a player.
		stomp.OnTriggerEnter (Touching ("Enemy"));
		Assert.False (enemy.stomp);
		stomp.OnTriggerEnter (Touching ("Player"));
		Collider player = Touching ("Player");
		enemy.OnTriggerEnter (player);
		Assert.False (player.gameObject.destroyed);
	}

	[Fact]
	public void StompedEnemyStopsFlattensAndSinksUntilDestroyed ()
	{
		EnemyInteraction enemy = Enemy (out Stomp stomp);
		// The first frame runs Start before the stomp, and the second frame applies it.
		Frame ();
		stomp.OnTriggerEnter (Touching ("Player"));
		Frame ();
		Assert.False (((Movement)enemy.GetComponent (typeof (Movement))).enabled);
		Assert.Equal (new Vector3 (0, 0.95f, 6), enemy.transform.position);
		Assert.Equal (0.5f, enemy.transform.localScale.y);
		Assert.False (enemy.collider.isTrigger);
		// With the frame above, this makes 159 frames after the stomp.
		for (int frame = 2; frame < 160; frame++)
			Frame ();
		// It has sunk 7.95, and a frame later more than 8.
		Assert.True (enemy.gameObject.live);
		Frame ();
		Assert.True (enemy.gameObject.destroyed);
	}

	[Fact]
	public void LevelCompleteLoadsScene2WhenUpIsReleasedInside ()
	{
		// released is set by hand and no frame follows to clear it; OnTriggerStay is called
		// directly.
		Input.released.Add (KeyCode.UpArrow);
		Make (0, 0, 0).AddComponent<LevelComplete> ().OnTriggerStay (Touching ("Player"));
		Assert.Equal ("Scene2", Application.loadedLevel);
	}

	[Fact]
	public void LevelCompleteLoadsNothingWhileUpIsHeldOrForAnother ()
	{
		LevelComplete goal = Make (0, 0, 0).AddComponent<LevelComplete> ();
		// Up is held, not released, so the first call loads nothing; the second call has Up
		// released but comes from an Enemy.
		Input.held.Add (KeyCode.UpArrow);
		goal.OnTriggerStay (Touching ("Player"));
		Input.released.Add (KeyCode.UpArrow);
		goal.OnTriggerStay (Touching ("Enemy"));
		Assert.Null (Application.loadedLevel);
	}

	[Theory]
	[InlineData (true, 2)]
	[InlineData (false, -2)]
	public void ParallaxMovesByTheCamerasTravelOverOffset (bool followCamera, float x)
	{
		// The camera is at x 4 for the layer's first frame and at 12 for the second, a travel of
		// 8. Over offset 4 that is 2, with the camera or against it.
		Camera.main.transform.position = new Vector3 (4, 0, 0);
		Parallax layer = Make (0, 0, 0).AddComponent<Parallax> ();
		layer.followCamera = followCamera;
		layer.offset = 4;
		Frame ();
		Camera.main.transform.position = new Vector3 (12, 0, 0);
		Frame ();
		Assert.Equal (x, layer.transform.position.x);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void SmoothFollowDampsTowardsThePointBehindAndAboveTheTarget (bool smoothRotation)
	{
		// The camera starts at the origin, and Update is called directly with deltaTime 0.1.
		follow.target = Make (10, 0, 0).transform;
		follow.smoothRotation = smoothRotation;
		Time.deltaTime = 0.1f;
		follow.Update ();
		// (5, 1.5, -1.5) is halfway from the origin to (10, 3, -3), a point above the target and
		// behind it in z. The rotation stays the identity in both modes.
		Assert.Equal (new Vector3 (5, 1.5f, -1.5f), follow.transform.position);
		Assert.Equal (Quaternion.identity, follow.transform.localRotation);
	}
}
