/*
 * What the tests share: a fresh host and game state for each test, the example's scene builders,
 * and small helpers for the host's part (contacts, triggers, prefabs).
 */
using System;
using UnityEngine;
using Soomla.Store;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {

	public static void Fresh() {
		Host.Reset();
		AdMobStatic.interstitial = null;
		AdMobStatic.bannerView = null;
		AdMobStatic.InterstitialsFrequences = null;
		LastActiveMenu.lastActiveMenuName = "MainMenuContainer";
		Billing.paid = false;
	}

	public static void Scene(string name, Action build) {
		Fresh();
		Host.Load(name, build);
	}

	/* The example's level scene, woken and started. */
	public static Level_Data_Control Level(string name = "1_1", Action more = null) {
		Scene(name, () => { Program.BuildLevel(); if(more != null) more(); });
		Host.Frame();
		return Camera.main.GetComponent<Level_Data_Control>();
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component { return Program.Add<T>(name, parent); }

	public static Player_Ball_Control Ball { get { return GameObject.FindWithTag("PlayerBall").GetComponent<Player_Ball_Control>(); } }
	public static Player_Platform_Control Paddle { get { return GameObject.Find("Player_Platform").GetComponent<Player_Platform_Control>(); } }
	public static GameObject PaddlePart { get { return GameObject.FindWithTag("PlayerPlatform"); } }

	/* The host's physics: what touched what. */
	public static void Hit(GameObject receiver, GameObject other) { receiver.SendMessage("OnCollisionEnter2D", new Collision2D(other)); }
	public static void Trigger(GameObject receiver, GameObject other) { receiver.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }

	public static int Children(Transform parent) {
		int count = 0;
		foreach(Transform child in parent) count++;
		return count;
	}

	public static bool Logged(string text) { return Host.log.Exists(l => l.Contains(text)); }
	public static int Count(string text) { return Host.log.FindAll(l => l.Contains(text)).Count; }

	/* A falling item as Drop_Items_Control and the ghosts hold them. */
	public static GameObject Item(string name, Item_Control.ItemType type = Item_Control.ItemType.Bonus) {
		GameObject item = Host.Prefab(name, typeof(Rigidbody2D), typeof(Collider2D), typeof(Animator), typeof(Item_Control));
		item.GetComponent<Item_Control>().itemType = type;
		if(type == Item_Control.ItemType.Bomb) item.tag = "Bomb";
		return item;
	}

	public static GameObject Ghost(string name, Ghost_Control.GhostType type) {
		GameObject ghost = Host.Prefab(name, typeof(AudioSource), typeof(Animator), typeof(Collider2D), typeof(Ghost_Control));
		ghost.tag = "Ghost";
		Ghost_Control control = ghost.GetComponent<Ghost_Control>();
		control.ghostType = type;
		control.ghostState = Ghost_Control.GhostState.Idle;
		AudioClip[] clip = { new AudioClip() };
		control.ghostEmergeSounds = control.ghostHitSounds = control.ghostDeadSounds = control.ghostLaughSounds = clip;
		return ghost;
	}

	public static T Spawn<T>(GameObject prefab, Vector3 position) {
		return ((GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity)).GetComponent<T>();
	}

	/* Lets go of the mouse at world point p, launching a stuck ball toward it. */
	public static void Launch(Vector2 p) {
		Host.PointAt(p);
		Host.MouseUp();
		Host.Frame();
	}
}
