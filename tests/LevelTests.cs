/*
 * Jobs J13–J27: playing a level, in the example's level scene, with the host sending the contacts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests {

	/// <summary>
	/// World x of the paddle; each paddle check compares it to three decimals, and
	/// ClickOnABombHoldsThePaddleUntilRelease expects it to read 0 before the pointer has moved it.
	/// </summary>
	static float PaddleX { get { return Play.Paddle.transform.position.x; } }

	/// <summary>
	/// Points at (x, y) and then lets the given time run, 0.2 s by default, which the paddle checks
	/// treat as long enough to reach a reachable target.
	/// </summary>
	static void Follow(float x, float y, float seconds = 0.2f) {
		Host.PointAt(new Vector2(x, y));
		Host.Run(seconds);
	}

	[Fact]
	public void J13_PaddleControl() {
		Play.Level();
		Player_Platform_Control paddle = Play.Paddle;
		// The state is set outright so the checks do not depend on the state the level starts in.
		paddle.platformState = Player_Platform_Control.PlatformControl.Normal;
		Host.PointAt(new Vector2(1.5f, -3));
		// The button is pressed once and held; the later Follow calls only move the pointer.
		Host.MouseDown();
		Host.Run(0.2f);
		Assert.Equal(1.5f, PaddleX, 3);
		Follow(2.8f, -3);
		// Pointer x 2.8 leaves the paddle at 2, so 2 is the expected right-hand limit of its
		// travel.
		Assert.Equal(2, PaddleX, 3);
		Follow(-1, 2.5f);
		// A pointer at y 2.5 does not steer it: x -1 is ignored and the paddle stays at 2.
		Assert.Equal(2, PaddleX, 3);
		paddle.platformState = Player_Platform_Control.PlatformControl.Inverted;
		Follow(1, -3);
		// Inverted mirrors the pointer about x 0: pointing at 1 sends the paddle to -1.
		Assert.Equal(-1, PaddleX, 3);
		paddle.platformState = Player_Platform_Control.PlatformControl.Frozen;
		// Frozen holds the paddle at -1 for 2.9 s; the next 0.2 s both ends the freeze and lets it
		// reach 0.5, so the freeze lasts between 2.9 and 3.1 s.
		Follow(0.5f, -3, 2.9f);
		Assert.Equal(-1, PaddleX, 3);
		Follow(0.5f, -3);
		Assert.Equal(Player_Platform_Control.PlatformControl.Normal, paddle.platformState);
		Assert.Equal(0.5f, PaddleX, 3);
		paddle.platformState = Player_Platform_Control.PlatformControl.WaitingForBall;
		// While WaitingForBall the pointer at -1 is ignored and the paddle keeps 0.5.
		Follow(-1, -3);
		Assert.Equal(0.5f, PaddleX, 3);
		paddle.platformState = Player_Platform_Control.PlatformControl.Normal;
		Host.PointAt(new Vector2(-1, -3));
		// A touch that begins while the host reports the pointer over UI must not move the paddle;
		// once that flag clears, the same held touch moves it to -1.
		Host.touches.Add(new Touch { position = Host.mousePosition, phase = TouchPhase.Began });
		Host.pointerOverUI = true;
		Host.Run(0.2f);
		Assert.Equal(0.5f, PaddleX, 3);
		Host.pointerOverUI = false;
		Host.Run(0.2f);
		Assert.Equal(-1, PaddleX, 3);
	}

	[Fact]
	public void ClayIsSlowAndStatesAndSizesWearOff() {
		Play.Level();
		Player_Platform_Control paddle = Play.Paddle;
		// Inverted, Small and clay are set together so one run can show when each wears off.
		paddle.platformState = Player_Platform_Control.PlatformControl.Inverted;
		paddle.platformSize = Player_Platform_Control.PlatformSize.Small;
		paddle.clay = true;
		Host.MouseDown();
		// With inversion the pointer at -2 means a target of 2, but with clay the paddle covers
		// only 1 unit from 0 in 0.5 s.
		Follow(-2, -3, 0.5f);
		Assert.Equal(1, PaddleX, 2);
		// At 5.1 s in total clay is gone and inversion stays; at 10.1 s inversion is gone and
		// Small stays; at 30.1 s the size is Normal again, so each wears off within those windows.
		Host.Run(4.6f);
		Assert.False(paddle.clay);
		Assert.Equal(Player_Platform_Control.PlatformControl.Inverted, paddle.platformState);
		Host.Run(5);
		Assert.Equal(Player_Platform_Control.PlatformControl.Normal, paddle.platformState);
		Assert.Equal(Player_Platform_Control.PlatformSize.Small, paddle.platformSize);
		Host.Run(20);
		Assert.Equal(Player_Platform_Control.PlatformSize.Normal, paddle.platformSize);
		// The paddle part in use is expected to be named after the size, so Normal size shows as a
		// part named Normal.
		Assert.Equal("Normal", Play.PaddlePart.name);
	}

	[Fact]
	public void ClickOnABombHoldsThePaddleUntilRelease() {
		Play.Level();
		Play.Paddle.platformState = Player_Platform_Control.PlatformControl.Normal;
		GameObject bomb = Drop("Bomb", Item_Control.ItemType.Bomb, new Vector3(1, 0, 0));
		// Kinematic so the bomb stays at (1, 0) under the pointer for the click instead of
		// falling.
		bomb.GetComponent<Rigidbody2D>().isKinematic = true;
		Host.PointAt(new Vector2(1, 0));
		Host.MouseDown();
		// One frame lets the press land on the bomb before the pointer moves to the paddle row.
		Host.Frame();
		Follow(1, -3);
		// A press that started on a bomb does not steer the paddle while it is held, so it stays
		// at 0.
		Assert.Equal(0, PaddleX, 3);
		Host.MouseUp();
		Host.Frame();
		// Only a fresh press after release steers again, bringing the paddle to 1.
		Host.MouseDown();
		Follow(1, -3);
		Assert.Equal(1, PaddleX, 3);
	}

	[Fact]
	public void J14_BallLaunchAndFlight() {
		Play.Level();
		Player_Ball_Control ball = Play.Ball;
		// The ball waits on the paddle at (0, -3.4) with its aiming arrow shown.
		Assert.Equal(new Vector3(0, -3.4f, 0), ball.transform.position);
		Assert.True(ball.ballArrow.activeSelf);
		// A touch ending over UI, with no position set, must not launch the ball.
		Host.touches.Add(new Touch { phase = TouchPhase.Ended });
		Host.pointerOverUI = true;
		Host.Frame();
		Assert.Equal(Player_Ball_Control.BallMovement.StickToPlatform, ball.ballMovement);
		Host.touches.Clear();
		Host.pointerOverUI = false;
		Host.PointAt(new Vector2(2, 2));
		Host.Frame();
		// The arrow's up axis must point from the arrow to the pointer at (2, 2); a
		// squared-difference bound is used because the rotation is computed in floats.
		Vector3 toPointer = (new Vector3(2, 2, 0) - ball.ballArrow.transform.position).normalized;
		Assert.True((ball.ballArrow.transform.rotation * Vector3.up - toPointer).sqrMagnitude < 1e-6f);
		// 0.1 s after launching at (2, 2) the ball is Free, the arrow is hidden and the paddle is
		// Normal.
		Play.Launch(new Vector2(2, 2));
		Host.Run(0.1f);
		Assert.Equal(Player_Ball_Control.BallMovement.Free, ball.ballMovement);
		Assert.False(ball.ballArrow.activeSelf);
		Assert.Equal(Player_Platform_Control.PlatformControl.Normal, Play.Paddle.platformState);
		Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
		// Speed 6 along the aim: from (0, -3.4) towards (2, 2) the direction is (2, 5.4), and 5.4
		// is more than twice 2, which the last check tests.
		Assert.Equal(6, velocity.magnitude, 3);
		Assert.True(velocity.x > 0 && velocity.y > 2 * velocity.x);
	}

	[Fact]
	public void LaunchOnlyBelowYFiveAndBallSpeedSizeAndStateWearOff() {
		Play.Level();
		Player_Ball_Control ball = Play.Ball;
		// Aiming at y 5.5 leaves the ball on the paddle.
		Play.Launch(new Vector2(0, 5.5f));
		Assert.Equal(Player_Ball_Control.BallMovement.StickToPlatform, ball.ballMovement);
		Play.Launch(new Vector2(-1, 2));
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		// Slow gives 3.6 against the normal 6, and Fast 9.6; Large scales the ball to 1.5 and
		// Small to 0.7.
		ball.ballSpeed = Player_Ball_Control.BallSpeeds.Slow;
		Host.Run(0.1f);
		Assert.Equal(3.6f, body.velocity.magnitude, 3);
		ball.ballSpeed = Player_Ball_Control.BallSpeeds.Fast;
		ball.ballSize = Player_Ball_Control.BallSizes.Large;
		ball.ballState = Player_Ball_Control.BallStates.Fire;
		Host.Run(0.1f);
		Assert.Equal(9.6f, body.velocity.magnitude, 3);
		Assert.Equal(1.5f, ball.transform.localScale.x, 3);
		// Of the four objects in balls only the second is shown while the ball is Fire; the first
		// is the normal one, as the check after 10 s shows.
		Assert.Equal(new[] { false, true, false, false }, Array.ConvertAll(ball.balls, b => b.activeSelf));
		// 10 s returns speed, size and state to normal together.
		Host.Run(10);
		Assert.Equal(6, body.velocity.magnitude, 3);
		Assert.Equal(1, ball.transform.localScale.x, 3);
		Assert.True(ball.balls[0].activeSelf && !ball.balls[1].activeSelf);
		// Size is set again after that reset to check Small on its own.
		ball.ballSize = Player_Ball_Control.BallSizes.Small;
		Host.Run(0.1f);
		Assert.Equal(0.7f, ball.transform.localScale.x, 3);
	}

	[Fact]
	public void J15_LosingABall() {
		Level_Data_Control level = Play.Level();
		Play.Launch(new Vector2(0, 2));
		GameObject lost = Play.Ball.gameObject;
		// A ball hitting an object named bottom is lost; after one frame it is destroyed, lives go
		// from 3 to 2 and an OOPS popup appears.
		Play.Hit(lost, Host.Make("bottom", null));
		Host.Frame();
		// Relies on a destroyed object converting to false, as UnityEngine.Object does.
		Assert.False(lost);
		Assert.Equal(2, level.playerLives);
		Assert.NotNull(GameObject.Find("OOPS(Clone)"));
		// Play.Ball is read again because the lost ball is replaced by a new one stuck to the
		// paddle.
		Player_Ball_Control ball = Play.Ball;
		Assert.Equal(Player_Ball_Control.BallMovement.StickToPlatform, ball.ballMovement);
		Assert.Equal(Player_Platform_Control.PlatformControl.WaitingForBall, Play.Paddle.platformState);
		// The aiming arrow is moved under the new ball and shown again, and the ball is back at
		// the start point.
		Assert.Same(ball.transform, ball.ballArrow.transform.parent);
		Assert.True(ball.ballArrow.activeSelf);
		Assert.Equal(new Vector3(0, -3.4f, 0), ball.transform.position);
	}

	[Fact]
	public void ShieldSavesTheBallAndExtraBallsAreJustRemoved() {
		Level_Data_Control level = Play.Level();
		Play.Launch(new Vector2(0, 2));
		GameObject bottom = Host.Make("bottom", null);
		// With Shield the same loss keeps all 3 lives.
		Play.Ball.ballState = Player_Ball_Control.BallStates.Shield;
		Play.Hit(Play.Ball.gameObject, bottom);
		Host.Frame();
		Assert.Equal(3, level.playerLives);
		// Shield is cleared first so the split and the later loss are not protected.
		Play.Ball.ballState = Player_Ball_Control.BallStates.Normal;
		// SplitBall leaves two tagged balls; losing one of them removes it without costing a life
		// or showing OOPS.
		Catch("SplitBall");
		GameObject[] balls = GameObject.FindGameObjectsWithTag("PlayerBall");
		Assert.Equal(2, balls.Length);
		Play.Hit(balls[1], bottom);
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerBall"));
		Assert.Equal(3, level.playerLives);
		Assert.Null(GameObject.Find("OOPS(Clone)"));
	}

	/// <summary>
	/// Swaps the camera's drop table for a single item, drops it by name, runs a frame and finds it
	/// by that bare name, so a dropped item is expected to carry the item name without (Clone).
	/// </summary>
	static GameObject Drop(string item, Item_Control.ItemType type, Vector3 position) {
		Drop_Items_Control drops = Camera.main.GetComponent<Drop_Items_Control>();
		drops.Items = new[] { Play.Item(item, type) };
		drops.DropItemsAtPosition(item, position);
		Host.Frame();
		return GameObject.Find(item);
	}

	/* The paddle catches an item dropped just above it. */
	static GameObject Catch(string item, Item_Control.ItemType type = Item_Control.ItemType.Bonus) {
		GameObject caught = Drop(item, type, new Vector3(0, -3.5f, 0));
		// The paddle's trigger is sent directly rather than waiting for the fall; the frame after
		// it lets the effect take hold.
		Play.Trigger(Play.PaddlePart, caught);
		Host.Frame();
		return caught;
	}

	[Fact]
	public void J16_BreakingBlocks() {
		Block_Control block = null;
		Level_Data_Control level = Play.Level("1_1", () => {
			// A two-part block with 2 hit points and the Explosion behaviour; it drops
			// IncreaseBallSize and spawns a Basic ghost, and the camera's tables are set to match.
			block = Program.MakeBlock("Chest", new Vector3(0, 1, 0), 2, Block_Control.BlockPartBehavior.Explosion, 2);
			block.dropItem = Block_Control.Items.IncreaseBallSize;
			block.spawnedGhostType = Block_Control.SpawnGhost.Basic;
			GameObject cam = GameObject.Find("Main Camera");
			cam.GetComponent<Drop_Items_Control>().Items = new[] { Play.Item("IncreaseBallSize") };
			cam.GetComponent<Ghost_Spawn_Control>().ghosts = new[] { Play.Ghost("Ghost_Basic", Ghost_Control.GhostType.Basic) };
		});
		GameObject ball = Play.Ball.gameObject;
		Transform first = block.transform.FindChild("Part1"), second = block.transform.FindChild("Part2");
		// The first hit costs one hit point, frees Part1 to fall with its collider off and leaves
		// Part2 fixed; no score is given yet.
		Play.Hit(ball, first.gameObject);
		Host.Frame();
		Assert.Equal(1, block.hitPoints);
		Assert.False(first.collider2D.enabled || first.rigidbody2D.isKinematic);
		Assert.True(second.rigidbody2D.isKinematic);
		Assert.Equal(0, level.levelScore);
		// The second hit destroys the block for a score of 200, which fits 100 per starting hit
		// point, as the 3-point block in FireBreaksAtOnceAmmoIsUsedUpAndIndestructibleStays gives
		// 300.
		Play.Hit(ball, second.gameObject);
		Host.Frame();
		Assert.Equal(200, level.levelScore);
		Assert.Contains(block.gameObject, level.destroyedBlocksList);
		Assert.Equal(Block_Control.BlockState.Destroyed, block.blockState);
		Assert.False(second.rigidbody2D.isKinematic);
		// Destruction also drops the item, spawns the ghost and adds one ScorePopUp showing 200
		// under InformationContainer.
		Assert.NotNull(GameObject.Find("IncreaseBallSize"));
		Assert.NotNull(GameObject.Find("Ghost_Ghost_Basic"));
		Transform popups = GameObject.Find("InformationContainer").transform;
		Assert.Equal(1, Play.Children(popups));
		Assert.Equal("200", popups.FindChild("ScorePopUp(Clone)").GetComponent<Score_POPUP>().scoreText.text);
		// 3 s later both parts are hidden, no child counts as alive and Part2 is expected back at
		// its originalPosition.
		Host.Run(3);
		Assert.False(first.gameObject.activeSelf || second.gameObject.activeSelf);
		Assert.Equal(0, block.aliveChilds);
		Assert.Equal(second.GetComponent<Block_Part_Control>().originalPosition, second.position);
	}

	/// <summary>
	/// Loads level 1_1 with an extra three-part Chest block at (0, 1), built with the given
	/// behaviour, hit points and type.
	/// </summary>
	static Block_Control Block(Block_Control.BlockPartBehavior behaviour, int hitPoints, Block_Control.BlockType type = Block_Control.BlockType.Normal) {
		Block_Control block = null;
		Play.Level("1_1", () => {
			block = Program.MakeBlock("Chest", new Vector3(0, 1, 0), hitPoints, behaviour, 3);
			block.blockType = type;
		});
		return block;
	}

	[Fact]
	public void TogglePartsTakeTurnsAndSerialPartsFlyInOrder() {
		Block_Control block = Block(Block_Control.BlockPartBehavior.Toggle, 3);
		Transform[] parts = { block.transform.FindChild("Part1"), block.transform.FindChild("Part2"), block.transform.FindChild("Part3") };
		// Parts 2 and 3 start hidden and without colliders, so only Part1 can be hit.
		for(int i = 1; i < 3; i++) {
			parts[i].collider2D.enabled = false;
			parts[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		// No frame is run after the hit: the toggle is expected at once, hiding Part1, enabling
		// Part2 and leaving Part3 off.
		Play.Hit(Play.Ball.gameObject, parts[0].gameObject);
		Assert.False(parts[0].gameObject.activeSelf);
		Assert.True(parts[1].collider2D.enabled && parts[1].GetComponent<SpriteRenderer>().enabled);
		Assert.False(parts[2].collider2D.enabled);

		block = Block(Block_Control.BlockPartBehavior.Serial, 3);
		// Serial parts leave in order: hitting Part3 frees Part1 while Part3 stays, and one hit
		// point is spent.
		Play.Hit(Play.Ball.gameObject, block.transform.FindChild("Part3").gameObject);
		Assert.False(block.transform.FindChild("Part1").rigidbody2D.isKinematic);
		Assert.True(block.transform.FindChild("Part3").rigidbody2D.isKinematic);
		Assert.Equal(2, block.hitPoints);
	}

	[Fact]
	public void FireBreaksAtOnceAmmoIsUsedUpAndIndestructibleStays() {
		Block_Control block = Block(Block_Control.BlockPartBehavior.Explosion, 3);
		Level_Data_Control level = Camera.main.GetComponent<Level_Data_Control>();
		// A collider tagged LaunchedAmmunition costs one hit point and is destroyed after a frame.
		GameObject ammo = Host.Make("Shot", null, typeof(Collider2D));
		ammo.tag = "LaunchedAmmunition";
		Play.Trigger(block.transform.FindChild("Part1").gameObject, ammo);
		Host.Frame();
		Assert.False(ammo);
		Assert.Equal(2, block.hitPoints);
		// An object named Fire takes all remaining points at once, 2 to 0, for a score of 300.
		Play.Trigger(block.transform.FindChild("Part2").gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Assert.Equal(0, block.hitPoints);
		Assert.Equal(300, level.levelScore);
		Assert.Contains(block.gameObject, level.destroyedBlocksList);

		// An Indestructible block keeps its 1 hit point and Normal state after both a ball hit and
		// fire.
		block = Block(Block_Control.BlockPartBehavior.Explosion, 1, Block_Control.BlockType.Indestructible);
		Play.Hit(Play.Ball.gameObject, block.transform.FindChild("Part1").gameObject);
		Play.Trigger(block.transform.FindChild("Part2").gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Assert.Equal(1, block.hitPoints);
		Assert.Equal(Block_Control.BlockState.Normal, block.blockState);
	}

	[Fact]
	public void BallAndBlockSoundsFollowMuteSFX() {
		foreach(int mute in new[] { 0, 1 }) {
			// MuteSFX is set in the setup callback, before the level runs; 0 lets the block part
			// and the ball play their sounds, 1 silences both.
			Play.Level("1_1", () => PlayerPrefs.SetInt("MuteSFX", mute));
			GameObject part = GameObject.Find("Block3").transform.FindChild("Part1").gameObject;
			Play.Hit(Play.Ball.gameObject, part);
			Play.Hit(Play.Ball.gameObject, Host.Make("Wall", null));
			Assert.Equal(mute == 0, part.audio.isPlaying);
			Assert.Equal(mute == 0, Play.Ball.audio.isPlaying);
		}
	}

	[Fact]
	public void J17_MovingBlockGroups() {
		blocksGroupScript right = null, left = null, up = null, side = null;
		Play.Scene("1_1", () => {
			right = Play.Add<blocksGroupScript>("Right");
			right.isRotatingRightBool = true;
			left = Play.Add<blocksGroupScript>("Left");
			left.isRotatingLeftBool = true;
			up = Play.Add<blocksGroupScript>("Up");
			up.isVerticalMovementBool = true;
			up.verticalMoveToPoint = 1;
			side = Play.Add<blocksGroupScript>("Side");
			side.isHorisontalMovementBool = true;
			side.horizontalMoveToPoint = 1;
		});
		// For up to point below x -0.5 the Right group has turned counterclockwise by between 30
		// and 150 degrees in 0.5 s; Left has turned as far the other way.
		Host.Run(0.5f);
		Assert.True((right.transform.rotation * Vector3.up).x < -0.5f);
		Assert.True((left.transform.rotation * Vector3.up).x > 0.5f);
		// After 0.5 s both moving groups are halfway to 1; at 1.5 s they are at 0.5 again and the
		// next frame lowers them, so they have turned back, and another second finds them above
		// 0.4.
		Assert.Equal(0.5f, up.transform.position.y, 1);
		Assert.Equal(0.5f, side.transform.position.x, 1);
		Host.Run(1);
		Vector3 upAt = up.transform.position, sideAt = side.transform.position;
		Assert.Equal(0.5f, upAt.y, 1);
		Assert.Equal(0.5f, sideAt.x, 1);
		Host.Frame();
		Assert.True(up.transform.position.y < upAt.y && side.transform.position.x < sideAt.x);
		Host.Run(1);
		Assert.True(up.transform.position.y > 0.4f && side.transform.position.x > 0.4f);
	}

	[Fact]
	public void J18_PowerUps() {
		Play.Level("1_1", () => {
			// Block1 is set to drop ShieldBall, and fire on its Part1 makes it drop the item.
			GameObject.Find("Block1").GetComponent<Block_Control>().dropItem = Block_Control.Items.ShieldBall;
			GameObject.Find("Main Camera").GetComponent<Drop_Items_Control>().Items = new[] { Play.Item("ShieldBall") };
		});
		Play.Trigger(GameObject.Find("Block1").transform.FindChild("Part1").gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Host.Frame();
		GameObject caught = GameObject.Find("ShieldBall");
		// Caught without a frame: the shield applies at once, the item's animator gets PickedUp
		// and it stops colliding and falling.
		Play.Trigger(Play.PaddlePart, caught);
		Assert.Equal(Player_Ball_Control.BallStates.Shield, Play.Ball.ballState);
		Assert.True(caught.GetComponent<Animator>().GetBool("PickedUp"));
		Assert.True(caught.rigidbody2D.isKinematic && !caught.collider2D.enabled);
		Catch("IncreaseBallSize");
		Assert.Equal(Player_Ball_Control.BallSizes.Large, Play.Ball.ballSize);
		Catch("FireBall");
		Assert.Equal(Player_Ball_Control.BallStates.Fire, Play.Ball.ballState);
		// A larger paddle shows as the part named Large.
		Catch("IncreasePlatformSize");
		Assert.Equal("Large", Play.PaddlePart.name);
		Catch("Freeze");
		Assert.Equal(Player_Platform_Control.PlatformControl.Frozen, Play.Paddle.platformState);
	}

	[Fact]
	public void EveryOtherPowerUpAppliesAndIgnoreTriggersIgnoresThem() {
		Play.Level();
		Player_Ball_Control ball = Play.Ball;
		Player_Platform_Control paddle = Play.Paddle;
		Catch("DecreaseBallSize");
		Assert.Equal(Player_Ball_Control.BallSizes.Small, ball.ballSize);
		Catch("IncreaseBallSpeed");
		Assert.Equal(Player_Ball_Control.BallSpeeds.Fast, ball.ballSpeed);
		// Caught twice, so from Fast the speed ends at Slow.
		Catch("DecreaseBallSpeed");
		Catch("DecreaseBallSpeed");
		Assert.Equal(Player_Ball_Control.BallSpeeds.Slow, ball.ballSpeed);
		Catch("DecreasePlatformSize");
		Assert.Equal("Small", Play.PaddlePart.name);
		// Clay and Invert apply together, and Minigun starts the PreparingGuns animation.
		Catch("Clay");
		Catch("Invert");
		Assert.True(paddle.clay);
		Assert.Equal(Player_Platform_Control.PlatformControl.Inverted, paddle.platformState);
		Catch("Minigun");
		Assert.True(paddle.animation.IsPlaying("PreparingGuns"));
		// With IgnoreTriggers a caught Freeze changes nothing and is not marked PickedUp.
		paddle.platformState = Player_Platform_Control.PlatformControl.IgnoreTriggers;
		GameObject ignored = Catch("Freeze");
		Assert.Equal(Player_Platform_Control.PlatformControl.IgnoreTriggers, paddle.platformState);
		Assert.False(ignored.GetComponent<Animator>().GetBool("PickedUp"));
		// An item placed at x -10.5 is expected gone after one frame, as is a shot at x 10.5 in
		// J20_Minigun.
		GameObject gone = Play.Spawn<Transform>(Play.Item("Stray"), new Vector3(-10.5f, 0, 0)).gameObject;
		Host.Frame();
		Assert.False(gone);
	}

	[Fact]
	public void J19_Bombs() {
		Level_Data_Control level = Play.Level();
		// A caught bomb costs a life, 3 to 2, shows OOPS and plays Poof.
		GameObject caught = Catch("Bomb", Item_Control.ItemType.Bomb);
		Assert.Equal(2, level.playerLives);
		Assert.NotNull(GameObject.Find("OOPS(Clone)"));
		Assert.True(caught.GetComponent<Animator>().GetBool("Poof"));
		// A clicked bomb and one touched by the ball also go Poof, but lives stay at 2.
		GameObject clicked = Drop("Bomb", Item_Control.ItemType.Bomb, new Vector3(1, 1, 0));
		clicked.rigidbody2D.isKinematic = true;
		Host.PointAt(new Vector2(1, 1));
		Host.MouseDown();
		Host.Frame();
		Assert.True(clicked.GetComponent<Animator>().GetBool("Poof") && !clicked.collider2D.enabled);
		GameObject touched = Drop("Bomb", Item_Control.ItemType.Bomb, new Vector3(-1, 1, 0));
		Play.Trigger(touched, Play.Ball.gameObject);
		Assert.True(touched.GetComponent<Animator>().GetBool("Poof") && touched.rigidbody2D.isKinematic);
		Assert.Equal(2, level.playerLives);
	}

	[Fact]
	public void J20_Minigun() {
		Play.Level();
		Player_Platform_Control paddle = Play.Paddle;
		Catch("Minigun");
		Assert.True(paddle.animation.IsPlaying("PreparingGuns"));
		// State 2 switches the guns to ShootingGuns.
		paddle.gameObject.SendMessage("MinigunStatesControl", 2);
		Host.Frame();
		Assert.True(paddle.animation.IsPlaying("ShootingGuns"));
		// Shots come from the right barrel first, then the left; the test takes shots[1] to be the
		// second shot.
		paddle.gameObject.SendMessage("MinigunShoots");
		GameObject shot = GameObject.FindWithTag("LaunchedAmmunition");
		Assert.Equal(paddle.transform.FindChild("Normal/Right/RightGun/RightBarrel").position, shot.transform.position);
		paddle.gameObject.SendMessage("MinigunShoots");
		GameObject[] shots = GameObject.FindGameObjectsWithTag("LaunchedAmmunition");
		Assert.Equal(paddle.transform.FindChild("Normal/Left/LeftGun/LeftBarrel").position, shots[1].transform.position);
		Vector3 from = shot.transform.position;
		Host.Run(0.5f);
		// A shot moves 4 units up in 0.5 s, 8 units per second.
		Assert.Equal(from + new Vector3(0, 4, 0), shot.transform.position);
		// Four more shots make six, after which a frame starts HidingGuns.
		for(int i = 0; i < 4; i++) paddle.gameObject.SendMessage("MinigunShoots");
		Host.Frame();
		Assert.True(paddle.animation.IsPlaying("HidingGuns"));
		shot.transform.position = new Vector3(10.5f, 0, 0);
		Host.Frame();
		Assert.False(shot);
	}

	/// <summary>
	/// The prefab is named Ghost_ plus the type, such as Ghost_Basic.
	/// </summary>
	static Ghost_Control Ghost(Ghost_Control.GhostType type, Vector3 position) {
		return Play.Spawn<Ghost_Control>(Play.Ghost("Ghost_" + type, type), position);
	}

	[Fact]
	public void J21_Ghosts() {
		Play.Level();
		Ghost_Control ghost = Ghost(Ghost_Control.GhostType.Basic, new Vector3(0, 1, 0));
		ghost.castedItems = new[] { Play.Item("Freeze") };
		Host.Frame();
		// One frame after spawning, the ghost's x scale is -1.
		Assert.Equal(-1, ghost.transform.localScale.x);
		// By 11 s it is casting, with x scale -1 when speed is positive and 1 otherwise.
		Host.Run(11);
		Assert.Equal(Ghost_Control.GhostState.Casting, ghost.ghostState);
		Assert.True(ghost.GetComponent<Animator>().GetBool("Casting_Spell"));
		Assert.Equal(ghost.speed > 0 ? -1 : 1, ghost.transform.localScale.x);
		// FinishCasting spawns a clone of the castedItems entry and returns the ghost to Idle.
		ghost.gameObject.SendMessage("FinishCasting");
		Assert.NotNull(GameObject.Find("Freeze(Clone)"));
		Assert.Equal(Ghost_Control.GhostState.Idle, ghost.ghostState);
		// A plain ball hit only puts it in Hit; after HitAnimationEnded a Fire ball kills it and
		// turns off its collider, and after DeathAnimationEnded it is destroyed within a frame.
		Play.Hit(ghost.gameObject, Play.Ball.gameObject);
		Assert.Equal(Ghost_Control.GhostState.Hit, ghost.ghostState);
		ghost.gameObject.SendMessage("HitAnimationEnded");
		Play.Ball.ballState = Player_Ball_Control.BallStates.Fire;
		Play.Hit(ghost.gameObject, Play.Ball.gameObject);
		Assert.Equal(Ghost_Control.GhostState.Death, ghost.ghostState);
		Assert.False(ghost.collider2D.enabled);
		ghost.gameObject.SendMessage("DeathAnimationEnded");
		Host.Frame();
		Assert.False(ghost);
	}

	[Fact]
	public void BuilderRepairsTheLastBrokenBlockAndItsScoreIsTakenBack() {
		Level_Data_Control level = Play.Level();
		Block_Control block = GameObject.Find("Block2").GetComponent<Block_Control>();
		// Fire destroys Block2, worth 200.
		Play.Trigger(block.transform.FindChild("Part1").gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Assert.Equal(200, level.levelScore);
		Ghost_Control builder = Ghost(Ghost_Control.GhostType.Builder, new Vector3(0, 1, 0));
		// Within 1 s the builder sits on the destroyed block in Repairing.
		Host.Run(1);
		Assert.Equal(Ghost_Control.GhostState.Repairing, builder.ghostState);
		Assert.Equal(block.transform.position, builder.transform.position);
		// FinishRepairing restores the block with 2 hit points, takes the 200 back and empties the
		// destroyed list; each part is active, colliding, kinematic and at its originalPosition
		// again.
		builder.gameObject.SendMessage("FinishRepairing");
		Host.Frame();
		Assert.Equal(Block_Control.BlockState.Normal, block.blockState);
		Assert.Equal(2, block.hitPoints);
		Assert.Equal(0, level.levelScore);
		Assert.Empty(level.destroyedBlocksList);
		foreach(Transform part in block.transform) {
			Assert.True(part.gameObject.activeSelf && part.collider2D.enabled && part.rigidbody2D.isKinematic);
			Assert.Equal(part.GetComponent<Block_Part_Control>().originalPosition, part.localPosition);
		}
	}

	[Fact]
	public void ThievesCarryBonusesOffShamansCastGhostsAmmoAndFireHurt() {
		Play.Level();
		Ghost_Control thief = Ghost(Ghost_Control.GhostType.Thief, new Vector3(1, 0, 0));
		Host.Frame();
		// The thief at (1, 0) targets a bonus dropped at (-1, 1), holds it within 0.5 s, and 3 s
		// later is at y 3 with the bonus at its own position.
		GameObject bonus = Drop("Clay", Item_Control.ItemType.Bonus, new Vector3(-1, 1, 0));
		Assert.Same(bonus, thief.bonusToCatch);
		Host.Run(0.5f);
		Assert.Equal(Ghost_Control.GhostState.HoldingItem, thief.ghostState);
		Host.Run(3);
		Assert.Equal(3, thief.transform.position.y, 3);
		Assert.Equal(thief.transform.position, bonus.transform.position);

		Ghost_Control shaman = Ghost(Ghost_Control.GhostType.Shaman, Vector3.zero);
		// FinishCasting makes a shaman spawn a clone of its castedGhosts entry.
		shaman.castedGhosts = new[] { Play.Ghost("Ghost_Basic", Ghost_Control.GhostType.Basic) };
		Host.Frame();
		shaman.gameObject.SendMessage("FinishCasting");
		Assert.NotNull(GameObject.Find("Ghost_Basic(Clone)"));
		GameObject ammo = Host.Make("Shot", null, typeof(Collider2D));
		ammo.tag = "LaunchedAmmunition";
		// One ammo hit destroys the ammo and leaves the shaman with 1 hit point; fire then kills
		// it.
		Play.Trigger(shaman.gameObject, ammo);
		Host.Frame();
		Assert.False(ammo);
		Assert.Equal(1, shaman.hitPoints);
		Play.Trigger(shaman.gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Assert.Equal(Ghost_Control.GhostState.Death, shaman.ghostState);
	}

	[Fact]
	public void J22_Portals() {
		Portal_Control a = null, b = null;
		GameObject ball = null;
		Play.Scene("1_1", () => {
			a = Play.Add<Portal_Control>("PortalA");
			b = Play.Add<Portal_Control>("PortalB");
			b.transform.position = new Vector3(2, 2, 0);
			a.connectedPortal = b.gameObject;
			b.connectedPortal = a.gameObject;
			// The ball is a bare collider tagged PlayerBall.
			ball = Host.Make("PlayerBall", null, typeof(Collider2D));
			ball.tag = "PlayerBall";
		});
		Host.Frame();
		// Entering A moves the ball to B; entering B right away keeps it there, and after 2.1 s B
		// sends it back to A, so a portal stays unusable for some time under 2.1 s after use.
		Play.Trigger(a.gameObject, ball);
		Assert.Equal(b.transform.position, ball.transform.position);
		Play.Trigger(b.gameObject, ball);
		Assert.Equal(b.transform.position, ball.transform.position);
		Host.Run(2.1f);
		Play.Trigger(b.gameObject, ball);
		Assert.Equal(a.transform.position, ball.transform.position);
	}

	[Fact]
	public void J23_LevelEndAndScore() {
		Level_Data_Control level = Play.Level("1_7");
		// Level 1_7 stores 1 under FocusOn:1.
		Assert.Equal(1, PlayerPrefs.GetInt("FocusOn:1"));
		Assert.False(level.comboContainer.activeSelf);
		Assert.Equal("3", level.livesText.text);
		// The shown score climbs: one frame after levelScore becomes 25 it reads 10, and by 0.04 s
		// it reads 25.
		level.levelScore = 25;
		Host.Frame();
		Assert.Equal("10", level.scoreDisplayText.text);
		Host.Run(0.04f);
		Assert.Equal("25", level.scoreDisplayText.text);
		// Fire on Part1 of the three blocks ends the game within 0.1 s: the ball is made
		// kinematic, the paddle control component is removed and the completion menu replaces the
		// game menu.
		foreach(string name in new[] { "Block1", "Block2", "Block3" })
			Play.Trigger(GameObject.Find(name).transform.FindChild("Part1").gameObject, Host.Make("Fire", null, typeof(Collider2D)));
		Host.Run(0.1f);
		Assert.Equal(Level_Data_Control.GameState.Ended, level.gameState);
		Assert.True(Play.Ball.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Null(GameObject.Find("Player_Platform").GetComponent<Player_Platform_Control>());
		Assert.False(level.GameMenu.activeSelf);
		Assert.True(level.CompleteMenu.activeSelf);
	}

	[Fact]
	public void HousesFollowTheLevelNumberAndNoLivesLeftEndsWithoutOOPS() {
		// 2_26 loads last and leaves 5 under FocusOn:2; loading 2_4 then stores 0.
		foreach(string scene in new[] { "2_4", "2_13", "2_20", "2_25", "2_26" }) Play.Level(scene);
		Assert.Equal(5, PlayerPrefs.GetInt("FocusOn:2"));
		Level_Data_Control level = Play.Level("2_4");
		Assert.Equal(0, PlayerPrefs.GetInt("FocusOn:2"));
		// With no lives left, ShowOOPSText shows no OOPS and ends the game instead.
		level.playerLives = 0;
		level.ShowOOPSText();
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("OOPS(Clone)"));
		Assert.Equal(Level_Data_Control.GameState.Ended, level.gameState);
	}

	[Fact]
	public void J25_PauseAndResume() {
		IngameMenuControl menu = null;
		PauseMenuLinks links = null;
		Play.Fresh();
		// MainMenu is registered before loading 1_1 and 1_2 after it, so the later loads can find
		// both.
		Host.AddScene("MainMenu", null);
		Host.Load("1_1", () => {
			menu = Play.Add<IngameMenuControl>("GameMenu");
			Play.Add<PauseExit>("PauseExit");
			links = Play.Add<PauseMenuLinks>("Links");
			links.advertisingIcons = new[] { Host.Make("A", null), Host.Make("B", null), Host.Make("C", null) };
		});
		Host.AddScene("1_2", null);
		Host.Frame();
		// Exactly one of the three advertising icons is shown.
		Assert.Single(Array.FindAll(links.advertisingIcons, i => i.activeSelf));
		menu.SetTimeScale(0);
		// ExitPause resumes late: timeScale is still 0 at 1.4 s and 1 at 1.6 s.
		menu.ExitPause();
		Host.Run(1.4f);
		Assert.Equal(0, Time.timeScale);
		Host.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		// Pausing again 1 s after ExitPause cancels the pending resume, since timeScale is still 0
		// at 2 s.
		menu.SetTimeScale(0);
		menu.ExitPause();
		Host.Run(1);
		menu.SetTimeScale(0);
		Host.Run(1);
		Assert.Equal(0, Time.timeScale);
		// PauseExit.ExitPause resumes at once.
		GameObject.Find("PauseExit").GetComponent<PauseExit>().ExitPause();
		Assert.Equal(1, Time.timeScale);
		Time.timeScale = 0;
		// Restart and LoadMainMenu reset timeScale to 1 at once; the scene change shows after a
		// frame.
		menu.Restart();
		Assert.Equal(1, Time.timeScale);
		Host.Frame();
		Assert.Equal("1_1", Application.loadedLevelName);
		// The menu is looked up again since the reloaded scene holds a new one.
		GameObject.Find("GameMenu").GetComponent<IngameMenuControl>().LoadNextLevel();
		Host.Frame();
		Assert.Equal("1_2", Application.loadedLevelName);
		// 1_2 is reloaded with a menu added, so asking for the next level from the last one logs a
		// message.
		Host.Load("1_2", () => menu = Play.Add<IngameMenuControl>("GameMenu"));
		menu.LoadNextLevel();
		Assert.True(Play.Logged("This is the last level!"));
		Time.timeScale = 0;
		menu.LoadMainMenu();
		Assert.Equal(1, Time.timeScale);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J26_ManagerDialogs() {
		Manager_Control manager = null;
		GameObject caller = null;
		Play.Scene("1_1", () => {
			// The manager menu starts inactive with three emotion sprites and sounds named 0 to 2,
			// and the game menu as cachedVer.
			manager = Host.Make("ManagerMenu", null, typeof(AudioSource), typeof(Manager_Control)).GetComponent<Manager_Control>();
			manager.managerImage = Play.Add<Image>("Face");
			manager.dialogText = Play.Add<Text>("Say");
			manager.managerEmotions = new[] { new Sprite { name = "0" }, new Sprite { name = "1" }, new Sprite { name = "2" } };
			manager.managerSoundEmotions = new[] { new AudioClip { name = "0" }, new AudioClip { name = "1" }, new AudioClip { name = "2" } };
			manager.cachedVer = Play.Add<IngameMenuControl>("GameMenu");
			manager.gameObject.SetActive(false);
			// The caller is inactive and tagged DialogStarter, set to show Introduction once;
			// activating it opens the dialog.
			caller = Host.Make("Caller", null, typeof(Manager_Call_Control));
			caller.tag = "DialogStarter";
			caller.GetComponent<Manager_Call_Control>().dialogName = Manager_Call_Control.Dialogs.Introduction;
			caller.GetComponent<Manager_Call_Control>().showOnce = true;
			caller.GetComponent<Manager_Call_Control>().managerMenu = manager.gameObject;
			caller.SetActive(false);
		});
		Host.Frame();
		caller.SetActive(true);
		// Opening pauses time and shows the first sentence with emotion 0; the next shows sentence
		// two with sound 1, and the one after closes the menu, with time back to 1 by 1.6 s.
		Assert.True(manager.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Hello! I am the manager of this haunted estate.", manager.dialogText.text);
		Assert.Equal("0", manager.managerImage.sprite.name);
		manager.ShowNextSentence();
		Assert.Equal("Ghosts have moved into every house, and you are here to clear them out.", manager.dialogText.text);
		Assert.Equal("1", manager.audio.clip.name);
		manager.ShowNextSentence();
		Assert.False(manager.gameObject.activeSelf);
		Host.Run(1.6f);
		Assert.Equal(1, Time.timeScale);

		// With showOnce, reactivating the caller does not reopen the dialog.
		caller.SetActive(false);
		caller.SetActive(true);
		Assert.False(manager.gameObject.activeSelf);
		// A second caller without the DialogStarter tag opens Life_Lost with emotion 2.
		GameObject other = Host.Make("Other", null, typeof(Manager_Call_Control));
		other.SetActive(false);
		other.GetComponent<Manager_Call_Control>().dialogName = Manager_Call_Control.Dialogs.Life_Lost;
		other.SetActive(true);
		Assert.Equal("Oops, the ball got away! That cost you a life.", manager.dialogText.text);
		Assert.Equal("2", manager.managerImage.sprite.name);
		manager.gameObject.SetActive(false);
		// With cachedVer cleared, ShowDialog by name pauses, and closing after two sentences
		// restores timeScale at once rather than after a delay.
		manager.cachedVer = null;
		Time.timeScale = 1;
		manager.ShowDialog("Introduction");
		Assert.Equal(0, Time.timeScale);
		manager.ShowNextSentence();
		manager.ShowNextSentence();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void J27_SceneAnimations() {
		LevelEnter enter = null;
		AudioSource sound = null;
		AnimationDelayControl delayed = null;
		CloudsControl clouds = null;
		Play.Scene("1_1", () => {
			enter = Play.Add<LevelEnter>("Room");
			// The entering room and its background both start at y 13.94 after one frame; 5 s in,
			// LevelEnter is gone and the room is at y 0.
			enter.background = Host.Make("Background", null).transform;
			sound = Host.Make("Sound", null, typeof(AudioSource), typeof(LevelEnterSound)).GetComponent<AudioSource>();
			// With delay 1 the Pop animation and the entry sound have not started at 0.96 s but
			// have at 1 s.
			delayed = Host.Make("Delayed", null, typeof(RectTransform), typeof(Animation), typeof(AnimationDelayControl)).GetComponent<AnimationDelayControl>();
			delayed.delay = 1;
			delayed.animation.clip = "Pop";
			clouds = Play.Add<CloudsControl>("Clouds");
			clouds.clouds = new[] { Host.Make("Cloud", null) };
			clouds.cloudsSpeed = new[] { 1f };
		});
		Host.Frame();
		Assert.Equal(13.94f, enter.transform.localPosition.y, 3);
		Assert.Equal(13.94f, enter.background.localPosition.y, 3);
		Host.Run(0.96f);
		Assert.False(sound.isPlaying || delayed.animation.isPlaying);
		Host.Run(0.04f);
		Assert.True(sound.isPlaying);
		Assert.Equal("Pop", delayed.animation.lastPlayed);
		// After 1 s the cloud is at x -1; later it advances 1 unit per second, matching
		// cloudsSpeed 1.
		Assert.Equal(-1, clouds.clouds[0].transform.position.x, 1);
		// Re-enabling restarts the delay: startAnimation stays true through 0.96 s and is false by
		// 1.02 s.
		delayed.gameObject.SetActive(false);
		delayed.gameObject.SetActive(true);
		Assert.True(delayed.startAnimation);
		Host.Run(0.96f);
		Assert.True(delayed.startAnimation);
		Host.Run(0.06f);
		Assert.False(delayed.startAnimation);
		Host.Run(3);
		Assert.False(enter);
		Assert.Equal(0, GameObject.Find("Room").transform.localPosition.y);
		Host.Run(10);
		float x = clouds.clouds[0].transform.position.x;
		Host.Run(1);
		Assert.Equal(x + 1, clouds.clouds[0].transform.position.x, 2);
	}

	[Fact]
	public void MenuGhostPulseShakeAndScorePopup() {
		Ghost_Menu_Behavior ghost = null;
		Camera_Shake_Control shake = null;
		Score_POPUP popup = null;
		Play.Scene("MainMenu", () => {
			// On the main menu the ghost image starts at alpha 0.01 and is Moving by 2 s, with x
			// scale -1 while moving right and 1 otherwise.
			ghost = Host.Make("MenuGhost", null, typeof(RectTransform), typeof(Image), typeof(Ghost_Menu_Behavior)).GetComponent<Ghost_Menu_Behavior>();
			// Pulse's x scale is expected to equal the cosine of unscaled time.
			Play.Add<mathPlay>("Pulse");
			shake = Play.Add<Camera_Shake_Control>("Main Camera");
			// A 0.5 s shake moves the camera off zero at first and leaves it at zero after 2 s,
			// and ShakeIt starts it again.
			shake.shakeTime = 0.5f;
			popup = Host.Make("Popup", null, typeof(RectTransform), typeof(Image), typeof(Score_POPUP)).GetComponent<Score_POPUP>();
			popup.scoreText = Play.Add<Text>("Score", popup.gameObject);
		});
		popup.SetScore(300);
		Host.Frame();
		Assert.Equal(0.01f, ghost.GetComponent<Image>().color.a, 3);
		Assert.Equal(Mathf.Cos(Time.unscaledTime), GameObject.Find("Pulse").transform.localScale.x, 4);
		Assert.NotEqual(Vector3.zero, shake.transform.position);
		Host.Run(2);
		Assert.Equal(Ghost_Menu_Behavior.GhostState.Moving, ghost.ghostState);
		float x = ghost.transform.position.x;
		Host.Frame();
		Assert.Equal(ghost.transform.position.x > x ? -1 : 1, ghost.transform.localScale.x);
		Assert.Equal(Vector3.zero, shake.transform.position);
		shake.ShakeIt();
		Host.Frame();
		Assert.NotEqual(Vector3.zero, shake.transform.position);
		// On the main menu the popup is gone after about 2 s.
		Assert.False(popup);

		Play.Scene("1_1", () => {
			popup = Host.Make("Popup", null, typeof(RectTransform), typeof(Image), typeof(Score_POPUP)).GetComponent<Score_POPUP>();
			popup.scoreText = Play.Add<Text>("Score", popup.gameObject);
		});
		// In a level the popup shows 300, is at y 0.4 with alpha 0.5 after 0.4 s, and is gone by
		// 0.82 s.
		popup.SetScore(300);
		Host.Run(0.4f);
		Assert.Equal("300", popup.scoreText.text);
		Assert.Equal(0.4f, popup.transform.position.y, 3);
		Assert.Equal(0.5f, popup.scoreText.color.a, 3);
		Host.Run(0.42f);
		Assert.False(popup);
	}
}
