/*
 * Builds each of the game's scenes as GameObjects and registers them with EngineHost under a build
 * index and a name, so Register has to run before EngineHost.Start loads one. The scene methods
 * take no arguments and return nothing: they make objects through the Make helpers and wire those
 * objects, and the components on them, straight into the public fields of each scene's scripts.
 * Label, Slider, Item, Point, Prefab, Projectile and Pool are thin layers over Make that set the
 * few values a script reads. All six level scenes share Mission, so they get the same layout and
 * differ only in name and index.
 */
using System.Linq;
using ParticleFX01;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes, built in code in place of the scene files: only the objects, names, tags,
/// children and inspector values that each scene's scripts read.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Store items and the achievement icons all start with this grey color.
	/// </summary>
	static readonly Color Dim = new Color (0.3f, 0.3f, 0.3f, 1f);

	/// <summary>
	/// Registers every scene under its build index.
	/// </summary>
	public static void Register ()
	{
		EngineHost.AddScene (1, "MainMenu", MainMenu);
		EngineHost.AddScene (2, "Store", Store);
		EngineHost.AddScene (3, "Options", Options);
		EngineHost.AddScene (4, "LevelsChoise", LevelsChoise);
		// Level 1 gets index 4 + 1 = 5 and level 6 gets 10, so the levels sit between LevelsChoise
		// at 4 and MISHINS at 11.
		for (int level = 1; level <= 6; level++) {
			EngineHost.AddScene (4 + level, "Level_" + level, Mission);
		}
		EngineHost.AddScene (11, "MISHINS", Mishins);
	}

	/// <summary>
	/// Every scene object goes through here. The tag defaults to "Untagged", and the object is
	/// parented only when a parent is given. With active false, GameObject.Find will not return the
	/// object, so Program's tap and touch actions cannot reach it, while its show action can still
	/// report it.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		var made = new GameObject (name) { tag = tag };
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		// The active state is set last, after the tag and the parent.
		made.SetActive (active);
		return made;
	}

	/// <summary>
	/// Returns the added component rather than the GameObject, so callers reach the object through
	/// .gameObject.
	/// </summary>
	static T Make<T> (string name, GameObject parent = null, string tag = "Untagged", bool active = true) where T : Component
	{
		return Make (name, parent, tag, active).AddComponent<T> ();
	}

	/// <summary>
	/// Labels are always made at the root. The tag lets a script reach a label that no field points
	/// to, as with XpCount in Mission.
	/// </summary>
	static Text Label (string name, string text, string tag = "Untagged")
	{
		Text label = Make<Text> (name, null, tag);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Only the bounds are set, so the value stays at whatever the Slider starts with.
	/// </summary>
	static Slider Slider (string name, float min, float max)
	{
		Slider slider = Make<Slider> (name);
		slider.minValue = min;
		slider.maxValue = max;
		return slider;
	}

	/// <summary>
	/// Numbering starts at 1, so Sprites("Stars", 6) gives Stars1 through Stars6. These are new
	/// Sprite objects, not loaded assets.
	/// </summary>
	static Sprite[] Sprites (string name, int count)
	{
		return Enumerable.Range (1, count).Select (i => new Sprite { name = name + i }).ToArray ();
	}

	/// <summary>
	/// A store item: dimmed, with the "Cost" child that InitializeStore and the buy handlers hide.
	/// </summary>
	static Image Item (string name, GameObject panel)
	{
		Image item = Make<Image> (name, panel);
		item.color = Dim;
		// The Cost child has no component; only its name and its active state exist.
		Make ("Cost", item.gameObject);
		return item;
	}

	/// <summary>
	/// A weapon point under the craft's model, x to the side of its centre.
	/// </summary>
	static Transform Point (string name, GameObject model, float x)
	{
		// Places the point relative to the model at (x, -1, 0). For example, RocketMuzzleL at x -2
		// sits at (-2, -1, 0).
		Transform point = Make (name, model).transform;
		point.localPosition = new Vector3 (x, -1, 0);
		return point;
	}

	static GameObject Prefab (string name, string tag = "Untagged")
	{
		// The object is built without a parent, and the caller uses whatever EngineHost.Prefab
		// gives back.
		return EngineHost.Prefab (new GameObject (name) { tag = tag });
	}

	static GameObject Projectile (string name, float timeToDie)
	{
		// timeToDie is set per projectile: 1 for the bullet, and 3 for the rocket, missile and
		// tank shell.
		GameObject projectile = Prefab (name);
		projectile.AddComponent<AudioSource> ();
		projectile.AddComponent<DestroyProjectile> ().timeToDie = timeToDie;
		return projectile;
	}

	static ObjectPoolerScript Pool (string name, GameObject pooled)
	{
		// The pool starts empty, so the first GetPooledObject call instantiates pooledObject.
		// Later calls reuse any copy that is inactive again.
		ObjectPoolerScript pool = Make<ObjectPoolerScript> (name);
		pool.pooledObject = pooled;
		return pool;
	}

	static void MainMenu ()
	{
		Make<DataStore> ("DataStore");
		// The object's name, AudioSources, is the name that Options hands to AudioSourceSlider as
		// audioSourceHolderName. The clip is loaded from a Resources path and starts playing
		// before the AudioSources component is added.
		AudioSource music = Make<AudioSource> ("AudioSources");
		music.clip = Resources.Load<AudioClip> ("game_music/intro_no_loop");
		music.Play ();
		music.gameObject.AddComponent<AudioSources> ();
		MainMenuController menu = Make<MainMenuController> ("MainMenu");
		menu.fade = Make<Animator> ("Fade");
		// Loading starts inactive.
		menu.loading = Make ("Loading", null, "Untagged", false);
		menu.MyRank = Make<Image> ("Rank");
		Make<LeadrBoardAndArchevmentsISOAndroid> ("LeaderBoard");
		Make<UM_Social_NativeSharing> ("Share");
	}

	static void Store ()
	{
		StoreManager store = Make<StoreManager> ("Store");
		store.points = Label ("Points", "0");
		store.stuff = Make<Animator> ("Panels");
		store.fade = Make<Animator> ("Fade");
		store.timeToWait = 0.2f;
		// Of the four store panels, only GunnerPanel is made active, and all four hang under the
		// Panels animator's object.
		GameObject gunner = Make ("GunnerPanel", store.stuff.gameObject);
		// In each panel the first item costs 0, except the camo panel, where the first item costs
		// 30. Each cost rises along the item list, for example 0, 500 and 750 for the barrels.
		store.go = new StoreManager.GunnerOptions {
			gunnerAttachments = gunner,
			dual = Item ("DualBarrel", gunner), triple = Item ("TripleBarrel", gunner), quad = Item ("QuadBarrel", gunner),
			dualCost = 0, tripleCost = 500, quadCost = 750
		};
		GameObject primary = Make ("PrimaryPanel", store.stuff.gameObject, "Untagged", false);
		store.po = new StoreManager.PrimaryOptions {
			primaryAttachments = primary,
			dualPod = Item ("DualPod", primary), triplePod = Item ("TriplePod", primary), minigun = Item ("Minigun", primary),
			miLike = Item ("MiLike", primary), havocLike = Item ("HavocLike", primary),
			dualCost = 0, tripleCost = 750, miniCost = 1000, miCost = 1500, havocCost = 2000
		};
		GameObject bombardment = Make ("BombardmentPanel", store.stuff.gameObject, "Untagged", false);
		store.bo = new StoreManager.BombardmentOptions {
			bombardmentAttachments = bombardment,
			rbk = Item ("RBK", bombardment), m17 = Item ("M17", bombardment), shturm = Item ("Shturm", bombardment),
			rbkCost = 0, m17Cost = 1000, shturmCost = 2000
		};
		GameObject camo = Make ("CamoPanel", store.stuff.gameObject, "Untagged", false);
		store.co = new StoreManager.CamoOptions {
			camoChoices = camo,
			frst = Item ("Camo1", camo), scnd = Item ("Camo2", camo), thrd = Item ("Camo3", camo), frth = Item ("Camo4", camo),
			frstCost = 30, scndCost = 300, thrdCost = 600, frthCost = 900
		};
		Make<GarageChopperRotation> ("GarageChopper").rotationSpeed = 20f;
		Make<StoreScript> ("StoreLink");
	}

	static void Options ()
	{
		OptionsManager options = Make<OptionsManager> ("Options");
		options.fade = Make<Animator> ("Fade");
		// The fields are arrays, so each label goes in as a one-element array.
		options.deff = new[] { Label ("DifficultyLabel", "") };
		options.music = new[] { Label ("MusicLabel", "") };
		options.sound = new[] { Label ("SoundLabel", "") };
		// Difficulty runs from 1 to 3, music and sound from 0 to 100, and the separate
		// VolumeSlider from 0 to 1.
		options.deffS = Slider ("DifficultySlider", 1, 3);
		options.musicS = Slider ("MusicSlider", 0, 100);
		options.soundS = Slider ("SoundSlider", 0, 100);
		// The sliders report to OptionsManager only through these listeners, which are added here
		// in code.
		options.deffS.onValueChanged.AddListener (options.ChangedDefficultySlider);
		options.musicS.onValueChanged.AddListener (options.ChangedMusicSlider);
		options.soundS.onValueChanged.AddListener (options.ChangedSoundSlider);
		Slider ("VolumeSlider", 0, 1).gameObject.AddComponent<AudioSourceSlider> ().audioSourceHolderName = "AudioSources";
	}

	static void LevelsChoise ()
	{
		choiseLevelScript choice = Make<choiseLevelScript> ("LevelChoice");
		choice.LevelsMenu = Make<Animation> ("LevelsMenu").gameObject;
		choice.LevelsCounterImage = Make<Image> ("LevelsCounter");
		// Five counter sprites, Counter1 to Counter5, and six star sprites, Stars1 to Stars6, go
		// with fifteen lock images, LevelLock1 to LevelLock15. Every lock image starts on the
		// Locked sprite.
		choice.LevelsCounterSprites = Sprites ("Counter", 5);
		choice.locked = new Sprite { name = "Locked" };
		choice.Uncked = new Sprite { name = "Unlocked" };
		choice.LevelsLocks = Enumerable.Range (1, 15).Select (i => Make<Image> ("LevelLock" + i)).ToArray ();
		foreach (Image levelLock in choice.LevelsLocks) {
			levelLock.sprite = choice.locked;
		}
		// The three lock icons are plain objects with no component.
		choice.LocksIcons = new[] { Make ("LockLevel"), Make ("LockNormal"), Make ("LockHard") };
		choice.StarsEasy = Make<Image> ("StarsEasy");
		choice.StarsNormal = Make<Image> ("StarsNormal");
		choice.StarsHard = Make<Image> ("StarsHard");
		choice.StarsSprites = Sprites ("Stars", 6);
		choice.LoadingMenu = Make ("Loading", null, "Untagged", false);
		choice.StarsUi = Make ("StarsUi");
	}

	static void Mishins ()
	{
		Artchevments achievements = Make<Artchevments> ("Achievements");
		achievements.fade = Make<Animator> ("Fade");
		// Twenty-two achievement images, Achievement1 to Achievement22, all start dimmed.
		achievements.Artchevment = Enumerable.Range (1, 22).Select (i => Make<Image> ("Achievement" + i)).ToArray ();
		foreach (Image icon in achievements.Artchevment) {
			icon.color = Dim;
		}
		Make<ArchevmentsOnline> ("AchievementsOnline");
		Make<LeaderBoardAndArch> ("LeaderBoards");
	}

	/// <summary>
	/// Every mission level: the chopper on its route, the round's menus, the enemies of each
	/// type, the mission triggers and one object for each effect script.
	/// </summary>
	static void Mission ()
	{
		// One explosion prefab serves as ChopperHealth's BulletEXOver and endEx and as every
		// enemy's TankExp. Its particle duration is 2. Sparks differs only in having
		// OnlyDeactivate set.
		GameObject explosion = Prefab ("Explosion");
		explosion.AddComponent<CFX_AutoDestructShuriken> ();
		explosion.GetComponent<ParticleSystem> ().duration = 2f;
		GameObject sparks = Prefab ("Sparks");
		sparks.AddComponent<CFX_AutoDestructShuriken> ().OnlyDeactivate = true;
		// HealthHelp is tagged GameHelp with HelpTipe 1, the same tag and type as the HealthBox
		// trigger. It is handed to the PickUp enemy as its helps.
		GameObject help = Prefab ("HealthHelp", "GameHelp");
		help.AddComponent<BoxCollider> ();
		help.AddComponent<HelpsTypes> ().HelpTipe = 1;
		// This one clip is the shot sound for the cannon, the rockets and the missiles.
		AudioClip shot = new AudioClip { name = "Shot" };

		// The route and the chopper that it carries.
		Spline spline = Make<Spline> ("Spline");
		// The nodes sit at height 50, the same height at which Trigger places every mission
		// trigger. With the Spline shown here, t 0.25 gives 0.5 of the first stretch, (0, 50,
		// 500), and t 0.75 gives half of the second stretch, (250, 50, 1500).
		spline.nodes = new[] { new Vector3 (0, 50, 0), new Vector3 (0, 50, 1000), new Vector3 (500, 50, 2000) }
			.Select ((at, i) => { GameObject node = Make ("Node" + (i + 1), spline.gameObject); node.transform.position = at; return node.transform; })
			.ToArray ();
		SplineAnimator route = Make<SplineAnimator> ("Route");
		route.spline = spline;
		route.speed = 0.005f;
		route.wrapMode = WrapMode.Clamp;
		// The chopper is a child of Route, so it moves with Route's transform. It is tagged
		// Player.
		GameObject chopper = Make ("Chopper", route.gameObject, "Player");
		BoxCollider chopperCollider = chopper.AddComponent<BoxCollider> ();
		// The hierarchy is Chopper > Model > Sway > Mesh and OuterMesh, and the two rotors are
		// also made under Sway.
		GameObject model = Make ("Model", chopper);
		GameObject sway = Make ("Sway", model);
		GameObject mesh = Make ("Mesh", sway);
		mesh.AddComponent<Animation> ();
		GameObject outerMesh = Make ("OuterMesh", sway);
		GameObject chopperLight = Make ("ChopperLight", chopper, "Untagged", false);
		chopperLight.AddComponent<Light> ();
		// Cam1 is tagged MainCamera and starts active, while Cam2 starts inactive. Both get a
		// disabled Grayscale and a disabled PostprocessStarter, but only Cam1 gets
		// NightVisionEffect.
		GameObject cam1 = Make ("Cam1", chopper, "MainCamera");
		GameObject cam2 = Make ("Cam2", chopper, "Untagged", false);
		foreach (GameObject cam in new[] { cam1, cam2 }) {
			cam.AddComponent<Camera> ();
			cam.AddComponent<Grayscale> ().enabled = false;
			cam.AddComponent<PostprocessStarter> ().enabled = false;
		}
		NightVisionEffect nightVision = cam1.AddComponent<NightVisionEffect> ();

		Controller controller = chopper.AddComponent<Controller> ();
		controller.controllerSpeed = 20f;
		controller.chopperSpeed = 10f;
		controller.chopperSwayAmount = 20f;
		controller.chopperSwaySpeed = 2f;
		controller.maximumSway = 1f;
		controller.chopperModel = model;
		controller.ChopperSwayModel = sway;
		controller.controllerMoveDirection = Vector3.forward;
		controller.RotorRotateAxis = new Vector3 (0, 1000, 0);
		controller.rotors = new[] { Make ("MainRotor", sway).transform, Make ("TailRotor", sway).transform };
		controller.Cam1 = cam1;
		controller.Cam2 = cam2;
		controller.OutChopperMesh = outerMesh;
		controller.IsFinish = false;

		// The round's UI.
		GameObject controls = Make ("Controls");
		GameObject joystick = Make ("Joystick");
		Image healthBar = Make<Image> ("HealthBar");
		WeaponController weapons = chopper.AddComponent<WeaponController> ();
		weapons.Boom = Make<Image> ("MissileGauge");
		weapons.BoomSwaree = Make<Image> ("RocketGauge");
		// The cannon muzzle keeps the model's origin. The rocket muzzles sit at x ±2 and the
		// missile rails at x ±3, all one unit below.
		Transform muzzle = Make ("CannonMuzzle", model).transform;
		Transform[] rocketMuzzles = { Point ("RocketMuzzleL", model, -2), Point ("RocketMuzzleR", model, 2) };
		// Each weapon gets its own pool and its own projectile prefab. The rates of fire are 0.2
		// for the cannon, 0.5 for the rockets and 1 for the missiles, and all three weapons start
		// able to fire.
		weapons.cannon = new WeaponController.Cannon {
			muzzels = new[] { muzzle }, cannonShots = new[] { shot }, cannonSource = Make<AudioSource> ("CannonSound", chopper),
			cannonROF = 0.2f, canFireCannon = true, cannonPooler = Pool ("CannonPool", Projectile ("Bullet", 1f))
		};
		weapons.rockets = new WeaponController.Rockets {
			muzzles = rocketMuzzles, rocketShots = new[] { shot }, rocketSource = Make<AudioSource> ("RocketSound", chopper),
			rocketROF = 0.5f, canFireRockets = true, rocketPooler = Pool ("RocketPool", Projectile ("Rocket", 3f))
		};
		weapons.hellFire = new WeaponController.HellFireMissiles {
			missiles = new[] { Point ("MissileRailL", model, -3), Point ("MissileRailR", model, 3) }, missileShots = new[] { shot },
			missileSource = Make<AudioSource> ("MissileSound", chopper),
			missileROF = 1f, canFireMissiles = true, missilePooler = Pool ("MissilePool", Projectile ("Missile", 3f))
		};

		GameObject enemies = Make ("Enemies");
		// ChopperHealth also holds the same activator object, as AnemyActivator.
		GameObject enemyActivator = Make ("EnemyActivator");
		enemyActivator.AddComponent<BoxCollider> ();
		enemyActivator.AddComponent<enemyTregeer> ();

		ChopperHealth health = chopper.AddComponent<ChopperHealth> ();
		// Both health fields start at 1000.
		health.health = 1000f;
		health.health2 = 1000f;
		// This field holds the joystick object. The Controller component goes into cont.
		health.controller = joystick;
		health.GameOverMenu = Make ("GameOverMenu", null, "Untagged", false);
		health.healthBar = healthBar;
		health.Smoke = Make ("Smoke", chopper, "Untagged", false);
		health.HelicopterMesh = mesh;
		health.HelecopCol = chopperCollider;
		health.GameOver = Make ("GameOver", null, "Untagged", false);
		health.cont = controller;
		health.AnemyActivator = enemyActivator;
		health.BoatWarning = Make ("BoatWarning", null, "Untagged", false);
		health.TrucksWarning = Make ("TrucksWarning", null, "Untagged", false);
		health.FireButoon = Make ("FireButton", null, "Untagged", false);
		health.FireButoon_0 = Make ("FireButton0", null, "Untagged", false);
		health.BulidingOK = Make ("Building");
		health.BulidingDm = Make ("BuildingDamaged", null, "Untagged", false);
		health.BulletEXOver = explosion;
		health.endEx = explosion;
		health.CHopercontrols = controls;
		health.worning = Prefab ("Warning");
		health.HelecopterFinish = Make<Animation> ("FinishFlight").gameObject;
		health.splineAnimator = route;
		GameHelps helps = chopper.AddComponent<GameHelps> ();
		helps.chopperHealth = health;
		helps.weaponController = weapons;
		chopper.AddComponent<mishinFalld> ().Helecopters = health;

		// The UI object's name and tag are both UIControler, so it can be found either way.
		GameUiMan ui = Make<GameUiMan> ("UIControler", null, "UIControler");
		ui.PuseMenu = Make ("PauseMenu", null, "Untagged", false);
		ui.PuseMenuButton = Make ("PauseButton");
		// StarsCount is tagged Stars. XpCount, the next label, is tagged XPR and held by no field.
		ui.TotalXp = Label ("StarsCount", "0", "Stars");
		Label ("XpCount", "0", "XPR");
		ui.TotalXXXp2 = Label ("TotalXp", "0");
		ui.ThisGameStars = Label ("RoundStars", "0");
		ui.RankGame = Label ("RoundXp", "0");
		ui.ScoreText = Label ("Score", "0");
		ui.gameXpCounter = Make ("XpCounter", null, "Untagged", false);
		ui.optionsMenu = Make ("OptionsMenu", null, "Untagged", false);
		ui.ControlsUi = controls;
		ui.Joystic = joystick;
		ui.DisableMessage = Make ("StartMessage");
		ui.EnemysEndGame = enemies;
		ui.LevelUpXp = Make ("LevelUp", null, "Untagged", false);
		ui.MyRank = Make<Image> ("RankBadge");
		Make<GameAds> ("Ads").ShowBannerOnStart = true;

		DayOrNight sky = Make<DayOrNight> ("Sky");
		sky.SunLight = Make<Light> ("Sun");
		sky.ChopperLight = chopperLight;
		// MyEfeect is Cam1's Grayscale, the one that was made disabled above.
		sky.MyEfeect = cam1.GetComponent<Grayscale> ();
		sky.CAM1 = cam1;
		sky.CAM2 = cam2;
		sky.nightVisionEffect = nightVision;
		sky.NightV = Make ("NightVisionButton", null, "Untagged", false);

		// Enemies of each type.
		EnemyHealth pickUp = Enemy ("PickUp", 1, enemies, new Vector3 (20, 0, 150), explosion, sparks);
		pickUp.helps = help;
		EnemyHealth tank = Enemy ("Tank", 2, enemies, new Vector3 (-20, 0, 250), explosion, sparks);
		// Only the tank gets a NavMeshAgent and an EnemyController. The controller's player and
		// target are both the chopper, and its pool fires Shell projectiles.
		tank.gameObject.AddComponent<NavMeshAgent> ();
		EnemyController turret = tank.gameObject.AddComponent<EnemyController> ();
		turret.player = chopper.transform;
		turret.target = chopper.transform;
		// The hierarchy is Turret > Barrel > Muzzle, each a child of the one before.
		turret.turret = Make ("Turret", tank.gameObject).transform;
		turret.barrel = Make ("Barrel", turret.turret.gameObject).transform;
		turret.muzzle = Make ("Muzzle", turret.barrel.gameObject).transform;
		turret.ROF = 2f;
		turret.distToFire = 300f;
		turret.tankPooler = Pool ("ShellPool", Projectile ("Shell", 3f));
		EnemyHealth soldier = Enemy ("Soldier", 3, enemies, new Vector3 (10, 0, 100), explosion, sparks);
		// The Animator is added before animtestaa, because animtestaa.Death calls
		// GetComponent<Animator> to set the "Death" trigger.
		soldier.isArmi = true;
		soldier.gameObject.AddComponent<Animator> ();
		soldier.ArmiAnim = soldier.gameObject.AddComponent<animtestaa> ();
		Enemy ("Boat", 4, enemies, new Vector3 (-40, 0, 400), explosion, sparks);
		GameObject homing = Make ("HomingMissile", enemies);
		homing.transform.position = new Vector3 (0, 50, 600);
		homing.AddComponent<Rigidbody> ();
		// The @ lets the type named file be written as an identifier.
		homing.AddComponent<@file> ().target = chopper.transform;

		// Mission triggers.
		Trigger ("Finish", "Finish", 1900);
		Trigger ("Snipers", "Snipers", 800);
		Trigger ("Boats", "boatM", 400);
		GameObject convoy = Make ("Convoy", enemies, "Untagged", false);
		// Convoy and Reinforcements start inactive. Each one is handed to the EnemyActive
		// component on its trigger, Trucks or SleepingGroup.
		Trigger ("Trucks", "Trucks", 500).AddComponent<EnemyActive> ().SleepEnemy = convoy;
		// The three GameHelp triggers differ only in HelpTipe, 1, 2 and 3, and in their z
		// positions, 300, 350 and 360.
		Trigger ("HealthBox", "GameHelp", 300).AddComponent<HelpsTypes> ().HelpTipe = 1;
		Trigger ("BombBox", "GameHelp", 350).AddComponent<HelpsTypes> ().HelpTipe = 2;
		Trigger ("RocketBox", "GameHelp", 360).AddComponent<HelpsTypes> ().HelpTipe = 3;
		Trigger ("MissionFailed", "mishinFaild", 2100);
		GameObject reinforcements = Make ("Reinforcements", enemies, "Untagged", false);
		Trigger ("SleepingGroup", "enymeActive", 700).AddComponent<EnemyActive> ().SleepEnemy = reinforcements;
		Make ("EnemyCleaner").AddComponent<EnemyDestroy> ();

		// Effects.
		Make<CameraFacingBillboard> ("Billboard");
		// LookAtCamera is given Cam1's transform, not whichever camera is active.
		Make<LookAtCamera> ("LookAt").Main = cam1.transform;
		Make<Rotating> ("Radar").rotationSpeed = new Vector3 (0, 90, 0);
		Make<WFX_LightFlicker> ("FlickerLight");
		// The mesh is given only its name and three vertices. The renderer that holds it is added
		// before WFX_ParticleMeshBillboard.
		Mesh quad = new Mesh { name = "Quad", vertices = new[] { new Vector3 (-1, 0, 0), new Vector3 (1, 0, 0), new Vector3 (0, 1, 0) } };
		GameObject meshBillboard = Make ("MeshBillboard");
		meshBillboard.AddComponent<ParticleSystemRenderer> ().mesh = quad;
		meshBillboard.AddComponent<WFX_ParticleMeshBillboard> ();
	}

	static EnemyHealth Enemy (string name, int type, GameObject parent, Vector3 at, GameObject explosion, GameObject sparks)
	{
		// Every enemy is tagged Enemy and gets a BoxCollider. DamageEffectPos is the enemy's own
		// object.
		EnemyHealth enemy = Make<EnemyHealth> (name, parent, "Enemy");
		enemy.transform.position = at;
		enemy.gameObject.AddComponent<BoxCollider> ();
		enemy.AnemyTybeForHealth = type;
		enemy.TankExp = explosion;
		enemy.DamageEffect = sparks;
		enemy.DamageEffectPos = enemy.gameObject;
		// Each enemy carries a HealthCanvas child holding an Image named health.
		Make<Image> ("health", Make ("HealthCanvas", enemy.gameObject));
		return enemy;
	}

	static GameObject Trigger (string name, string tag, float z)
	{
		// Each trigger is a root object at (0, 50, z) with a BoxCollider.
		GameObject trigger = Make (name, null, tag);
		trigger.transform.position = new Vector3 (0, 50, z);
		trigger.AddComponent<BoxCollider> ();
		return trigger;
	}
}
