// The host's scenes: each builder makes a scene's objects, names, tags and wired public fields.
// Art is a blank placeholder: a Texture or AudioClip that has only a name.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Engine.Load clears every object, then calls the builder registered under the scene's name.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Logo"] = () => Obj("Logo").AddComponent<Logo>();
		Engine.scenes["MyLogo"] = () => Obj("MyLogo").AddComponent<MyLogo>().progress = With<Renderer>(Obj("Progress")).gameObject;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["SelectionList"] = SelectionList;
		// i.ToString("000") gives Stage001 to Stage023, and all 23 names share the one Stage
		// builder, so every stage has the same layout.
		for (int i = 1; i <= 23; i++)
			Engine.scenes["Stage" + i.ToString("000")] = Stage;
		Engine.scenes["ComputeScore"] = ComputeScore;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates. The GameObject constructor registers the object with
	/// Engine.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// AddComponent runs the new script's Awake at once, so Awake sees none of the public fields
	/// that the builders wire afterwards.
	/// </summary>
	static T With<T>(GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

	// An object with a sphere collider and the script that answers its contacts.
	static T Trigger<T>(string name, float x, float radius = 0.5f) where T : MonoBehaviour, new()
	{
		// The collider is added before the script, so the script's Awake can already reach it
		// through GetComponent.
		GameObject o = Obj(name, x);
		With<Collider>(o).radius = radius;
		return With<T>(o);
	}

	// A GUITexture positioned in viewport units with an 800x480 pixelInset.
	static GUITexture Gui(string name, GameObject page, float x, float y, float w, float h, string texture = null)
	{
		GUITexture g = With<GUITexture>(Obj(name, x, y, 0, page));
		// The inset starts at the object's own position and is w by h pixels; a null texture name
		// leaves the texture null.
		g.pixelInset = new Rect(0, 0, w, h);
		g.texture = texture == null ? null : new Texture { name = texture };
		return g;
	}

	static GUITexture[] Guis(string name, int n, GameObject page, float x, float y, float step)
	{
		// Each GUITexture is 30x40 pixels and step viewport units right of the last. A negative
		// step runs leftwards, and 0 stacks them on one spot.
		return Enumerable.Range(0, n).Select(i => Gui(name + i, page, x + step * i, y, 30, 40)).ToArray();
	}

	/// <summary>
	/// For example, Textures("digit", 10) gives digit0 to digit9.
	/// </summary>
	static Texture[] Textures(string name, int n) { return Enumerable.Range(0, n).Select(i => new Texture { name = name + i }).ToArray(); }
	static AudioClip[] Clips(string name, int n) { return Enumerable.Range(0, n).Select(i => new AudioClip { name = name + i }).ToArray(); }

	static AudioSource Audio(GameObject o, string clip)
	{
		AudioSource a = With<AudioSource>(o);
		a.clip = new AudioClip { name = clip };
		return a;
	}

	static void MainMenu()
	{
		// The bean sits at the camera's x and y, with the camera 5 units behind on z.
		GameObject bean = Obj("GreenBean", -0.6768128f, 0.7469702f, 0);
		With<Rigidbody>(bean);
		With<Collider>(bean);
		GameObject page = Obj("MenuPage");
		GameObject cam = Obj("MyCamera", -0.6768128f, 0.7469702f, -5);
		With<Camera>(cam);
		// Marked as playing without calling Play, so nothing is printed for it.
		Audio(cam, "menu").isPlaying = true;
		// The menu script goes on the camera after its Camera and AudioSource, so GetComponent
		// from it finds both.
		MainMenu menu = With<MainMenu>(cam);
		menu.m_GBean = bean;
		menu.m_Page[0] = page;
		menu.m_PlayBtn = Gui("PlayBtn", page, 0.35f, 0.1f, 240, 80, "play");
		menu.m_ExitBtn = Gui("ExitBtn", page, 0.75f, 0.1f, 160, 80, "exit");
		With<AdmobBanner>(Obj("Banner"));
	}

	// The tiles are made before MyCamera, so that their Start runs first.
	static void SelectionList()
	{
		Texture[] digits = Textures("digit", 10);
		OneStageBtn[] tiles = new OneStageBtn[23];
		for (int i = 0; i < 23; i++)
		{
			// Six tiles to a row, rows 0.24 apart going down. Tile 8 (i = 7) lands at x 0.03 +
			// 0.16 = 0.19, y 0.78 - 0.24 = 0.54.
			GameObject tile = Obj("Tile" + (i + 1), 0.03f + i % 6 * 0.16f, 0.78f - i / 6 * 0.24f);
			OneStageBtn b = tiles[i] = With<OneStageBtn>(tile);
			// The tile's own GUITexture serves as its background.
			b.Info_BG = With<GUITexture>(tile);
			b.Info_BG.pixelInset = new Rect(0, 0, 110, 100);
			b.m_Texture = new[] { new Texture { name = "open" }, new Texture { name = "closed" } };
			b.m_Num = digits;
			// Both digit slots and all three stars sit at the tile's origin, because the step is
			// 0.
			b.Info_StageNum = Guis(tile.name + "Digit", 2, tile, 0, 0, 0);
			b.Info_Star = Guis(tile.name + "Star", 3, tile, 0, 0, 0);
			b.Info_Score = With<GUIText>(Obj(tile.name + "Score", 0, 0, 0, tile));
		}
		GameObject cam = Obj("MyCamera");
		SelectStage select = With<SelectStage>(cam);
		// SelectStage's m_audio has one slot, so only type 0 of SoundPlay has a source.
		select.m_audio[0] = With<AudioSource>(cam);
		// Five clips, select0 to select4, one per index SoundPlay accepts.
		select.m_sound = Clips("select", 5);
		// SelectStage.Start calls SetInit on every slot, so all 23 tiles must be filled. Tile i
		// opens if i + 1 is no more than the saved CurrentMaxStageIndex.
		select.m_StageBtn = tiles;
	}

	// One stage for every name. MyCamera and its GameMain come last, so that GameMain's opening
	// pause reaches objects that have started, and its pause after a restart follows theirs.
	static void Stage()
	{
		Texture[] digits = Textures("digit", 10);
		Obj("StartPoint", 0, 1, 0);
		GameObject light = Obj("GBLight");
		GBLight gbLight = With<GBLight>(light);
		// The bean is tagged Player and starts at StartPoint's height.
		GameObject bean = Obj("GreenBean", 0, 1, 0, null, "Player");
		With<Rigidbody>(bean);
		With<Collider>(bean);
		With<Renderer>(bean);
		GreedSeed seed = With<GreedSeed>(bean);
		seed.m_Texture = new[] { new Texture { name = "halimate" }, new Texture { name = "porcelain" }, new Texture { name = "iron" } };
		seed.m_GBLight = light.transform;
		Obj("GSeedShadow");

		CheckPoint check = Trigger<CheckPoint>("CheckPoint", 10);
		// The particles hang under the light, and the light under the checkpoint, so they are
		// active only while both ancestors are.
		check.m_light = Obj("CheckLight", 0, 1, 0, check.gameObject);
		for (int i = 0; i < 2; i++)
			With<ParticleSystem>(Obj("CheckParticle" + i, 0, 0, 0, check.m_light)).startColor = new Color(1, 0.844f, 0.453f, 1);

		for (int i = 1; i <= 2; i++)
		{
			// Sensors sit at x 4 and 8 with a radius-2 collider; each coin, tagged Coin, sits at
			// its sensor's origin.
			GameObject sensor = Obj("Coin" + i + "Sensor", 4 * i, 1, 3);
			With<Collider>(sensor).radius = 2;
			GameObject coin = Obj("Coin" + i, 0, 0, 0, sensor, "Coin");
			With<Renderer>(coin);
			With<Collider>(coin);
			GameObject glow = Obj("Coin" + i + "Light", 0, 0, 0, coin);
			With<GrayLight>(glow);
			// The Coin script comes after the coin's Renderer and Collider, and is then linked to
			// its sensor's CoinSensor.
			Coin c = With<Coin>(coin);
			c.Sensor = With<CoinSensor>(sensor);
			c.m_GrayLight = glow;
		}

		BallTurnOn turnOn = Trigger<BallTurnOn>("BallSwitch", 15);
		// Two balls, tagged Ball, sit at x 15 and z 2 and 4. Only their Rigidbodies are handed to
		// the switch, as ball and ball2.
		Rigidbody[] balls = Enumerable.Range(1, 2).Select(i => Obj("Ball" + i, 15, 1, 2 * i, null, "Ball")).Select(b =>
		{
			With<Collider>(b);
			Rigidbody r = With<Rigidbody>(b);
			With<Ball>(b);
			return r;
		}).ToArray();
		turnOn.ball = balls[0];
		turnOn.ball2 = balls[1];

		GameObject alter = Obj("Alter", 30, 1, 0);
		With<Alter>(alter);
		With<RoleRotate>(Obj("Role", 32, 1, 0));
		// The orbiter is given the Alter's transform to turn around.
		With<RotateAround>(Obj("Orbiter", 33, 1, 0)).obj = alter.transform;
		With<Path030>(Obj("Swing", 35, 0, 0));
		Leaf01 leaf = Trigger<Leaf01>("Leaf", 37);
		leaf.ani = With<Animation>(leaf.gameObject);
		leaf.ani.clip = "leaf";

		NoGood ng = Trigger<NoGood>("NoGood", 40);
		ng.m_smoke = Obj("Smoke", 40, 1, 0);
		ng.m_coin = Obj("NoGoodCoin", 40, 1, 1);
		// The reward coin starts inactive.
		ng.m_coin.SetActive(false);
		ng.m_Alter = alter;
		for (int i = 0; i < 3; i++)
		{
			// Each path starts with the "broken" material; path0 to path2 and indexes 0 to 2 are
			// its replacements.
			ng.m_path[i] = Obj("Path" + i, 41 + i, 0, 0);
			With<Renderer>(ng.m_path[i]).material = new Material { name = "broken" };
			ng.m_material[i] = new Material { name = "path" + i };
			ng.m_materialIndex[i] = i;
		}

		Director001_2 show = Trigger<Director001_2>("Director", 45);
		// ObjectNum matches the two show objects built below.
		show.ObjectNum = 2;
		for (int i = 0; i < 2; i++)
		{
			show.obj[i] = Obj("Show" + i, 45, 1, i);
			With<Renderer>(show.obj[i]);
			show.ani[i] = With<Animation>(show.obj[i]);
			show.ani[i].clip = "show" + i;
		}
		With<Director001>(Obj("Director001", 46, 0, 0));

		// Two turn triggers, at x 50 and x 52, set to 270 and 0.
		Trigger<ObjTurnRight>("TurnRight", 50).Angular = 270;
		Trigger<ObjTurnRight>("TurnBack", 52).Angular = 0;
		Trigger<FinishStage>("Finish", 60);
		With<Animation>(Obj("Object_burgeon", 61, 0, 0)).clip = "Take 001";

		// The land trigger has radius 2, and the trigger object itself carries the land's sound
		// and children. It moves between x 70 and x 76.
		MoveLand move = Trigger<MoveLand>("MoveLand", 70, 2);
		GameObject land = move.gameObject;
		Audio(land, "land");
		move.oFrom = Obj("LandFrom", 70, 0, 0).transform;
		move.oTo = Obj("LandTo", 76, 0, 0).transform;
		move.m_Land = Obj("Land", 0, 0, 0, land);
		With<Renderer>(move.m_Land);
		move.m_material = new[] { new Material { name = "open" }, new Material { name = "locked" } };
		for (int i = 0; i < 3; i++)
			With<Renderer>(move.objLight[i] = Obj("LandLight" + i, i - 1, 0.5f, 1, land));
		for (int i = 0; i < 2; i++)
			move.m_MagicLight[i] = Obj("MagicLight" + i, i, 0.5f, -1, land);
		// Two, matching the two coins built above.
		move.NumCoin = 2;

		GameObject center = Obj("CameraCenter", 0, 1, 0);
		// The camera is a child of CameraCenter, placed 3 back on x and 3 up.
		GameObject cam = Obj("MyCamera", -3, 3, 0, center);
		// Yaw 90 turns forward from +z to +x, the way stage x grows, and pitch 43 tilts the view
		// down toward the centre.
		cam.transform.localRotation = Quaternion.Euler(43, 90, 0);
		With<Camera>(cam);
		// Both AudioSources sit on the camera and together form m_audio.
		AudioSource[] audio = { With<AudioSource>(cam), With<AudioSource>(cam) };
		GameObject game = Obj("GamePage");
		GameObject pause = Obj("PausePage");
		GameObject info = Obj("ShowInfo", 0.1f, 0.1f);
		With<GUITexture>(info).pixelInset = new Rect(0, 0, 640, 384);
		// The info panel (640x384) starts hidden.
		info.SetActive(false);
		gbLight.m_Camera = cam.transform;
		// The GameMain script is added last, after every object it is wired to exists; its own
		// fields are set after its Awake.
		GameMain gm = With<GameMain>(cam);
		// Page 0 is the game UI and page 1 the pause UI.
		gm.m_Page[0] = gm.m_UIGame = game;
		gm.m_Page[1] = gm.m_UIPause = pause;
		gm.m_audio = audio;
		gm.m_sound = Clips("sound", 15);
		gm.m_music = Clips("music", 5);
		gm.m_Num = digits;
		gm.m_ShowInfo = info.GetComponent<GUITexture>();
		gm.m_InfoTexture = Textures("info", 5);
		gm.m_BtnCamera = Gui("BtnCamera", game, 0.02f, 0.02f, 80, 80);
		gm.m_BtnPause = Gui("BtnPause", game, 0.88f, 0.8f, 80, 80);
		gm.m_PicStartGame = new Texture { name = "startgame" };
		gm.m_PicDropDown = new Texture { name = "dropdown" };
		gm.m_BtnStartGame = Gui("BtnStartGame", game, 0.35f, 0.35f, 240, 120, "startgame");
		// Four time digits run right from 0.4 and four seed icons from 0.02. The two stage digits
		// run left from 0.84.
		gm.m_BTime = Guis("Time", 4, game, 0.4f, 0.9f, 0.04f);
		gm.m_BtnSeed = Guis("Seed", 4, game, 0.02f, 0.9f, 0.05f);
		gm.m_StageNum = Guis("StageNum", 2, game, 0.84f, 0.9f, -0.04f);
		gm.m_CoinNum = Gui("CoinNum", game, 0.9f, 0.6f, 30, 40);
		gm.m_BtnBackMMenu = Gui("BtnBackMenu", pause, 0.2f, 0.4f, 120, 80);
		gm.m_BtnContinue = Gui("BtnContinue", pause, 0.42f, 0.4f, 120, 80);
		gm.m_BtnRePlay = Gui("BtnReplay", pause, 0.64f, 0.4f, 120, 80);
	}

	static void ComputeScore()
	{
		GameObject page = Obj("ScorePage");
		GameObject cam = Obj("MyCamera");
		Audio(cam, "win");
		ComputeScore score = With<ComputeScore>(cam);
		score.m_Page[0] = page;
		score.Num = Textures("digit", 10);
		// Both results share one spot, with the lost and win textures.
		score.Result01 = Gui("Result01", page, 0.3f, 0.75f, 320, 80, "lost");
		score.Result02 = Gui("Result02", page, 0.3f, 0.75f, 320, 80, "win");
		// Six digits each for the high and current score, three stars 0.1 apart, then the Back,
		// Replay and Next buttons.
		score.HightScore = Guis("High", 6, page, 0.3f, 0.6f, 0.05f);
		score.CurrentScore = Guis("Score", 6, page, 0.3f, 0.45f, 0.05f);
		score.Star = Guis("Star", 3, page, 0.35f, 0.3f, 0.1f);
		score.Btn = new[] { Gui("BtnBack", page, 0.1f, 0.05f, 120, 60), Gui("BtnReplay", page, 0.42f, 0.05f, 120, 60), Gui("BtnNext", page, 0.75f, 0.05f, 120, 60) };
	}
}
