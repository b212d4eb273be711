// The level and minigame scenes, built in code as their scene files would hold them (art blank): the goat's world,
// the modules with their obstacles, notes and enemies, and the HUD.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds a play level in a fixed order: the shared world and goat, the tinted Game holder with
	/// the power-up moon, the smoke, six run modules plus the long end module, the controller, and
	/// last the HUD.
	/// </summary>
	static void Level(string scene)
	{
		GoatControls goat = World();
		GameObject game = Make("Game"), tint = Make("Tint", game), moon = Make("PowerupMoon", game, Tags.PowerupMoon);
		// Tint by scene: City bluish grey, Farm light green, any other name such as Tutorial
		// white.
		Add<MeshRenderer>(tint, r => r.material.color = scene == "City" ? new Color(.7f, .7f, .8f) : scene == "Farm" ? new Color(.8f, 1, .7f) : Color.white);
		TintAdjuster t = Add<TintAdjuster>(tint, x => { x.eclipseColor = new Color(.1f, .1f, .3f); x.finishColor = new Color(1, .5f, .3f); });
		Add<PowerupMoon>(moon, x => { x.moon = Off("Moon", moon); x.label = Label("PowerupName", x.moon); x.tint = t; });
		// The smoke is a trigger tagged Danger at x = -8 with no parent. Hold moves it under Game
		// later.
		BlackSmoke smoke = Add<BlackSmoke>(Body("BlackSmoke", null, Tags.Danger, -8, 0, true));
		// the last module is long: nothing stops the goat (no physics), and ModuleController fails once all modules are behind it
		GameObject end = Module("EndModule", 1000), portal = Body("Portal", end, null, 20, 0, true);
		// The venue sits 10 units into the end module and the portal 20, so moving along +x
		// reaches the venue first.
		Add<TriggerVenueArrival>(Body("Venue", end, null, 10, 0, true));
		// The return point stands 3 units past the portal.
		Add<MinigamePortal>(portal, x => x.playerReturnPosition = Make("ReturnPoint", portal, null, true, 3));
		// Range(1, 6) gives RunModule1 to RunModule6.
		Controller(false, smoke, Enumerable.Range(1, 6).Select(RunModule).ToArray(), end);
		// Hold must come after every builder above because it collects root objects by name.
		Hud(Hold(game), goat);
	}

	/// <summary>
	/// Same shape as Level, but with note modules, no smoke, and a finish line in place of the
	/// venue and portal.
	/// </summary>
	static void Minigame()
	{
		GoatControls goat = World();
		GameObject end = Module("MiniEndModule", 1000);
		Add<EndMiniGameTrigger>(Body("FinishLine", end, null, 10, 0, true));
		Controller(true, null, Enumerable.Range(1, 6).Select(NoteModule).ToArray(), end);
		Hud(Hold(Make("Game")), goat);
	}

	// the game world stands under the HUD's Game object: the HUD shows it at its start, or when the cutscene ends
	static GameObject Hold(GameObject game)
	{
		// Game is switched off before anything is moved under it, so the goat and modules stay
		// inactive while Game is off.
		game.SetActive(false);
		// Only root objects with exactly these names move. ToList fixes the set of matches before
		// any parent changes.
		foreach (GameObject g in Engine.Objects.Where(o => o.transform.parent == null && new[] { "Goat", "BlackSmoke", "StartModule", "ModuleController", "ObjectController" }.Contains(o.name)).ToList())
			g.transform.parent = game.transform;
		return game;
	}

	// as many modules as the longest goal takes, so that ModuleController need not reuse one
	static GameObject NoteModule(int number)
	{
		// Each note module is 30 units long.
		GameObject m = Module("NoteModule" + number, 30);
		int i = 0;
		foreach (MusicNote.MusicNoteType t in Enum.GetValues(typeof(MusicNote.MusicNoteType)))
			for (int k = 0; k < 2; k++)
			{
				// Each type gives two notes, and the k-th note overall sits at x = 3 + 3k, so the
				// first is at 3 and the fourth at 12. Bad notes are tagged EvilMusicNote. Every
				// type except Platform is a trigger, so Platform notes are solid.
				GameObject g = Body(t + "Note", m, t == MusicNote.MusicNoteType.Bad ? Tags.EvilMusicNote : null, 3 + 3 * i++, 1, t != MusicNote.MusicNoteType.Platform);
				Add<MeshRenderer>(Make("Glow", g));
				// Add runs the init at once, so the loop variable is read while it still holds
				// this type.
				Add<MusicNote>(g, n => n.noteType = t);
			}
		return m;
	}

	// what the level and the minigame share: camera, sound, music, the goat, the coin pool, the object holder
	static GoatControls World()
	{
		// true gives the camera the follow component.
		Common(true);
		GameObject a = Make("AudioController", null, Tags.AudioController), m = Make("Music", null, Tags.Music);
		Sound(a, false);
		Add<AudioController>(a);
		Sound(m, true);
		// Each song becomes an empty AudioClip named with the song's ID.
		Add<LoadChallengeMusic>(m, l => l.songs = CampaignManager.GetInstance().GetSongs().Select(s => new AudioClip { name = s.ID }).ToArray());
		GoatControls goat = Goat();
		// The coin prefab is a generated Record, so it is solid and has a Rigidbody2D rather than
		// being a trigger.
		Add<CoinPool>(Make("CoinPool", null, Tags.CoinPool), p => p.coinPrefab = Engine.Prefab(Record("Coin", null, 0, true)));
		Add<ObjectController>(Make("ObjectController", null, Tags.ObjectController), o => o.wantToSaveGame = true);
		return goat;
	}

	/// <summary>
	/// The goat is tagged Player and sits on the RegularGoat layer. It has drag 2, and its range-6
	/// pickup magnet starts disabled.
	/// </summary>
	static GoatControls Goat()
	{
		GameObject g = Make("Goat", null, Tags.Player);
		g.layer = Layers.RegularGoat;
		Add<Rigidbody2D>(g, r => r.drag = 2);
		Add<BoxCollider2D>(g);
		Add<Animator>(g);
		Add<PickupMagnet>(g, m => { m.range = 6; m.enabled = false; });
		return Add<GoatControls>(g, c =>
		{
			c.shieldEffect = Off("ShieldEffect", g);
			// The jump smoke and the checkpoint flag are stored as prefabs, while the other
			// effects are inactive children of the goat.
			c.jumpEffect = Engine.Prefab(Make("JumpSmoke"));
			c.jumpEffectSpawn = Make("JumpSpawn", g, null, true, 0, -.5f);
			c.leftTrailEmittor = Add<ParticleEmitter>(Make("LeftTrail", g));
			c.rightTrailEmittor = Add<ParticleEmitter>(Make("RightTrail", g));
			c.PUPShades = Off("PUPShades", g);
			c.PUPRage = Off("PUPRage", g);
			c.PUPPlatinum = Off("PUPPlatinum", g);
			c.PUPSpin = Off("PUPSpin", g);
			c.PUPRiff = Off("PUPRiff", g);
			c.RamEffect = Off("RamEffect", g);
			Add<ParticleSystem>(c.RamEffect);
			Add<ParticleSortingLayer>(c.RamEffect);
			c.loseMoneyEffect = Off("LoseMoneyEffect", g);
			GameObject flag = Make("CheckpointFlag");
			Add<Animator>(flag);
			c.checkpointFlag = Engine.Prefab(flag);
			c.ramSound = Sound(Make("RamSound", g), false);
			c.spriteBase = Make("GoatSprite", g);
			c.indicator = Off("Indicator", g);
		});
	}

	/// <summary>
	/// generated picks the kind. A placed record (false) is a trigger with no rigidbody, and a
	/// generated one (true) is solid with a Rigidbody2D. Both are tagged Pickup at height 1.
	/// </summary>
	static GameObject Record(string n, GameObject p, float x, bool generated)
	{
		GameObject g = Body(n, p, Tags.Pickup, x, 1, !generated, generated), disc = Make("Disc", g);
		MeshRenderer r = Add<MeshRenderer>(disc);
		Add<PickupSpin>(disc);
		Add<Pickup>(g, k => { k.wasGenerated = generated; k.image = r; k.platMaterial = new Material { name = "Platinum" }; k.pickupEffect = Off("PickupEffect", g); });
		return g;
	}

	/// <summary>
	/// The Start connector sits at the module origin and End at x = length. The solid ground is
	/// centred at length / 2, one unit down, so a 60-long module has its ground at x = 30.
	/// </summary>
	static GameObject Module(string n, float length)
	{
		GameObject g = Make(n);
		ModuleConnector s = Add<ModuleConnector>(Make("Start", g)), e = Add<ModuleConnector>(Make("End", g, null, true, length));
		Add<Module>(g, m => { m.start = s; m.end = e; });
		Body("Ground", g, Tags.Ground, length / 2, -1, false);
		return g;
	}

	static void Controller(bool mini, BlackSmoke smoke, GameObject[] modules, GameObject end)
	{
		// The start module stays a live object placed at x = -5, so with length 15 its End
		// connector is at x = 10. The other modules are handed over as prefabs.
		GameObject start = Module("StartModule", 15);
		start.transform.position = new Vector3(-5, 0, 0);
		Add<ModuleController>(Make("ModuleController", null, Tags.ModuleController), c =>
		{
			c.isMiniController = mini;
			c.modules = modules.Select(Engine.Prefab).ToArray();
			c.startModule = start;
			c.endModule = Engine.Prefab(end);
			c.blackSmoke = smoke;
		});
	}

	/// <summary>
	/// Every obstacle is a solid rigid body tagged Obstacle. Its inactive Puff child is set as
	/// deathPuff1 before init runs, so init can still change it.
	/// </summary>
	static T Obstacle<T>(string n, GameObject p, float x, Action<T> init = null) where T : Obstacle
	{
		GameObject g = Body(n, p, Tags.Obstacle, x, 0, false, true);
		return Add<T>(g, o => { o.deathPuff1 = Off("Puff", g); if (init != null) init(o); });
	}

	static GameObject RunModule(int number)
	{
		// The meteor is made at the root, outside the module, and is used only as the spawner's
		// prefab.
		GameObject g = Module("RunModule" + number, 60), meteor = Body("Meteor", null, "Meteor", 0, 0, false, true);
		GameObject flock = Make("Flock", g, null, true, 47, 4), tornado = Body("Tornado", g, Tags.Enemy, 52, 0, true);
		// Pieces follow each other along x: records at 2 and 56, obstacles from 4 to 10, platforms
		// and hazards from 12 to 26, power-ups from 28, ranged enemies at 40 and 43, the flock at
		// 47 and the tornado at 52.
		Record("Record", g, 2, false);
		Obstacle<Obstacle>("Crate", g, 4);
		// Spikes are fatal and cannot be rammed, while the fence always stuns.
		Obstacle<Obstacle>("Spikes", g, 6, o => { o.isFatal = o.spikeDeath = true; o.isRammable = false; });
		Obstacle<Obstacle>("Fence", g, 8, o => o.alwaysStun = true);
		Obstacle<BarrelObstacle>("Barrel", g, 10, o => o.xVelocity = -1);
		Add<BouncingCorner>(Body("Corner", g, Tags.Ground, 12, 0, false));
		GameObject collapse = Body("CollapsingPlatform", g, Tags.Ground, 14, 1, false, true);
		Add<Collapse>(collapse);
		Body("CollapserTop", collapse, Tags.Collapser, 0, .5f, true);
		Add<Meteor>(meteor, x => { x.shadow1 = Off("Shadow", meteor); x.explosionEffect = Off("Explosion", meteor); });
		// The spawner sits at (16, 8) with period 3 and a start force of (-30, -150).
		Add<RepeatCreateInstance>(Make("MeteorSpawner", g, null, true, 16, 8), r => { r.prefab = Engine.Prefab(meteor); r.period = 3; r.startForce = new Vector3(-30, -150, 0); });
		Body("Mud", g, Tags.Slowing, 18, 0, true);
		Body("DangerBlock", g, Tags.Danger, 20, -1, true);
		Body("Pit", g, Tags.DangerContinue, 22, -2, true);
		Body("Door", g, "Rammable", 24, 0, false);
		Body("Trampoline", g, "Bounce", 26, 0, false);
		// One power-up for each type before Count, at x = 28, 30, 32 and so on, each a trigger at
		// height 1.
		for (Powerup.PowerupType t = 0; t < Powerup.PowerupType.Count; t++)
		{
			Powerup.PowerupType type = t;
			Add<Powerup>(Body(t.ToString(), g, null, 28 + 2 * (int)t, 1, true), p => p.powerupType = type);
		}
		Ranged("Thrower", g, 40, Shot<Projectile>("Pot"));
		Ranged("Spitter", g, 43, Shot<StickyProjectile>("Goo"));
		FlockController f = Add<FlockController>(flock);
		foreach (string n in new[] { "Seagull", "Seagull2" })
		{
			// n.Length - 7 puts Seagull at x = 0 and Seagull2 at x = 1 inside the flock.
			GameObject b = Body(n, flock, Tags.Enemy, n.Length - 7, 0, true, true);
			Add<Animator>(b);
			Add<SwoopEnemy>(b, s => { s.flockController = f; s.sound = Sound(b, false); });
		}
		// The tornado core stands one unit above the tornado.
		Add<TornadoEnemy>(tornado, x => x.TornadoCore = Make("TornadoCore", tornado, null, true, 0, 1));
		Record("Record", g, 56, false);
		return g;
	}

	static void Ranged(string n, GameObject p, float x, GameObject shot)
	{
		Add<RangedEnemy>(Body(n, p, Tags.Enemy, x, 0, false, true), r => r.projectile = shot);
	}

	static GameObject Shot<T>(string n) where T : Projectile
	{
		// A root-level trigger with a rigidbody, turned into the projectile prefab for a ranged
		// enemy.
		GameObject g = Body(n, null, null, 0, 0, true, true);
		Add<T>(g);
		return Engine.Prefab(g);
	}

	static GameObject Control(string n, GameObject p)
	{
		// Controls carry the ControlButton tag and a 3D box collider.
		GameObject g = Make(n, p, Tags.ControlButton);
		Add<BoxCollider>(g);
		return g;
	}

	/// <summary>
	/// Builds the HUD and stores its parts on the HUD component. Game is the inactive holder from
	/// Hold.
	/// </summary>
	static void Hud(GameObject game, GoatControls goat)
	{
		GameObject h = Make("HUD", null, Tags.HUD);
		HUD u = Add<HUD>(h);
		u.Game = game;
		u.swipeText = Label("SwipeText", h);
		u.softCurrencyLabel = Label("Records", h);
		Add<CountToValue>(u.softCurrencyLabel.gameObject);
		Add<FPSText>(Label("FPS", h).gameObject);
		GameObject[] b = Buttons(h, u, "RecordButton:StartRecording StopButton:StopRecording MoreGamesButton:ShowMoreGames SwipeModeButton:ToggleSwipeMode");
		// b[0] and b[1] follow the first two pairs in the string above.
		u.recordButton = b[0];
		u.stopButton = b[1];

		GameObject c = u.controls = Make("Controls", h), tc = u.tutorialControls = Make("TutorialControls", h), sp = Make("SwipePad", c);
		// The tap indicator tween starts disabled, and the jump and ram buttons share it.
		TweenAlpha ind = Add<TweenAlpha>(Make("TapIndicator", tc), x => x.enabled = false);
		Add<UISprite>(ind.gameObject);
		// Jump fires on click, and Ram fires as soon as its button goes down.
		Add<TapButton>(Control("JumpButton", c), x => { x.indicator = ind; x.onClick.Add(new EventDelegate(u, "Jump")); });
		Add<HoldButton>(Control("RamButton", c), x => { x.indicator = ind; x.onDown.Add(new EventDelegate(u, "Ram")); });
		Add<RamSwipePad>(Control("RamSwipePad", c));
		Add<BoxCollider>(sp);
		Add<DragControllrer>(sp, d =>
		{
			d.effect = Add<ParticleSystem>(Make("SwipeEffect", sp));
			d.minRamColor = Color.yellow;
			d.maxRamColor = Color.red;
			// A swipe calls Swipe on the goat directly, not on the HUD.
			d.onClick.Add(new EventDelegate(goat, "Swipe"));
		});

		GameObject rp = u.regularPanel = Make("RegularPanel", h), mp = u.miniPanel = Make("MiniPanel", h);
		u.regularScore = Label("Score", rp);
		u.checkPointButton = Button("CheckpointButton", rp, u, "SetCheckpoint");
		u.checkpointCost = Label("CheckpointCost", u.checkPointButton);
		u.undoCheckPointButton = Button("UndoCheckpointButton", rp, u, "UndoCheckpoint");
		u.miniScore = Label("MiniScore", mp);
		u.miniScoreTarget = Label("MiniScoreTarget", mp);
		u.resetMiniButton = Button("RestartMiniButton", mp, u, "TryRestartMinigame");
		u.resetMiniCost = Label("RestartMiniCost", u.resetMiniButton);
		GameObject amp = Make("AmpMeter", mp);
		u.miniProgressBar = Add<UIProgressBar>(amp);
		u.ampMeter = Add<AmpMeter>(amp);
		u.miniFill = Add<UITexture>(Make("MiniFill", amp));
		u.MiniGameBadColor = Color.red;
		u.MiniGameGoodColor = Color.yellow;
		u.MiniGamePassColor = Color.green;
		u.overlay = Make("Overlay", h);

		GameObject pm = Make("PauseMenu", h), grid = Titled(Make("IGM", pm), "Paused");
		IGM_Controller ig = u.igmController = Add<IGM_Controller>(pm);
		ig.IGM = grid;
		Add<UIGrid>(grid);
		// The pause menu's IGM gets an empty array of button names.
		Add<IGM>(grid, x => x.buttonName = new string[0]);
		Buttons(grid, ig, "ResumeButton:pauseGame RestartLevelButton:Restart QuitToMenuButton:backToMainMenu IGMHelpButton:openHelpMenu");
		ig.musicToggle = Toggle("MusicToggle", grid, ig, "clickOnMusicButton");
		ig.fxToggle = Toggle("SFXToggle", grid, ig, "clickOnSFXButton");
		ig.swipeToggle = Toggle("SwipeToggle", grid, ig, "clickOnSwipeButton");
		ig.swipeLabel = Label("SwipeLabel", grid);
		ig.helpMenu = Titled(Make("IGMHelp", pm), "Tap to jump, swipe right to ram.");
		Buttons(ig.helpMenu, ig, "CloseHelpButton:closeHelpMenu");
		Buttons(h, ig, "PauseButton:pauseGame");

		GameObject r = Off("Results", h), shop = Titled(Off("InGameStore", h), "Store");
		// The in-game store reuses Shop, so sv[0] is the upgrades and sv[1] the packs here as
		// well.
		UIScrollView[] sv = Shop(shop);
		Results res = u.resultsMenu = Add<Results>(r, x =>
		{
			x.results3DCamera = Make("Results3DCamera", r);
			x.scoreValue = Label("ResultScore", r);
			x.challengeTitle = Label("ChallengeTitle", r);
			x.coinsLabel = Label("RunRecords", r);
			x.totalCoinsLabel = Label("TotalRecords", r);
			x.cluckTaunt = Label("CluckTaunt", r);
			x.tauntCount = 5;
			x.goalContainer = Make("Goals", r);
			x.checkpointPanel = Make("CheckpointPanel", r);
			x.IAPPanel = shop;
			x.UpgradeMenu = sv[0].gameObject;
			x.StoreMenu = sv[1].gameObject;
			x.MusicItem = Make("MusicItem", r);
			x.SongLabel = Label("SongLabel", x.MusicItem);
			GameObject gp = Make("GoalResult");
			Add<GoalResults>(gp, y => { y.objective = Label("Objective", gp); y.objectiveDesc = Label("ObjectiveDesc", gp); y.prize = Add<UITexture>(Make("Prize", gp)); y.prizeAmount = Label("PrizeAmount", gp); y.completedCheck = Make("CompletedCheck", gp); });
			x.goalPrefab = Engine.Prefab(gp);
		});
		// checkpointPanel is created in the Results init, so these buttons can only be made after
		// Add returns.
		res.checkpointButton = Button("LastCheckpointButton", res.checkpointPanel, res, "LastCheckpoint");
		res.restartButton = Button("RestartButton", res.checkpointPanel, res, "RestartChallenge");
		res.continueButton = Button("SkipButton", r, res, "Continue");
		Label("SkipText", res.continueButton, "Skip");
		res.skipCost = Label("SkipCost", res.continueButton);
		// The replay button is nested inside the skip button and calls TryRestartMinigame on the
		// HUD. Its cost label is kept as resetMiniCost2.
		u.resetMiniCost2 = Label("ReplayCost", Button("ReplayButton", res.continueButton, u, "TryRestartMinigame"));
		Buttons(r, res, "CloseSkipButton:CloseContinue MenuButton:Menu UpgradesButton:Upgrades MoreRecordsButton:StoreButton");
		Buttons(res.MusicItem, res, "BuySongButton:BuySong");
		Buttons(shop, res, "CloseStoreButton:CloseStores");
		// b is reused for the watch and upload buttons, in the order of the pairs.
		b = Buttons(r, u, "WatchButton:WatchVideo UploadButton:UploadVideo");
		u.watchButton = b[0];
		u.uploadButton = b[1];

		ig.confirmPopUp = PopUp(h, x => x.results = res);
		// The pause menu and the HUD share one confirm pop-up through its PopUp component.
		u.popUp = ig.confirmPopUp.GetComponent<PopUp>();
		GameObject cs = Off("Cutscene", h), tp = Off("TutorialPrompt", h), box = Make("PromptBox", tp, null, true, 0, -300), cc = Off("ChallengeCompleted", h);
		u.cutscene = Add<Cutscene>(cs, x => x.label = Label("CutsceneText", cs));
		Buttons(cs, u.cutscene, "SkipCutscene:Skip");
		u.tutorialPrompt = Add<Prompt>(tp, x =>
		{
			x.titleLabel = Label("PromptTitle", box);
			x.textLabel = Label("PromptText", box);
			// from is read while the box is still at (0, -300), so the tween raises it to the
			// origin over 0.5 seconds once enabled.
			x.tutorialBox = Add<TweenPosition>(box, y => { y.from = box.transform.localPosition; y.to = Vector3.zero; y.duration = .5f; y.enabled = false; });
		});
		Buttons(box, u, "PromptOKButton:TutorialPromptDismissed");
		Titled(cc, "Challenge completed!");
		u.challengeCompleted = Add<ChallengeCompletedUI>(cc);
		u.tutorialOverPrompt = Titled(Off("TutorialOver", h), "Tutorial complete!");
		Buttons(u.tutorialOverPrompt, u, "LeaveTutorialButton:LeaveTutorial RetryTutorialButton:RetryTutorial");
		u.tutorialDeathPrompt = Titled(Off("TutorialDeath", h), "Ouch! Try again.");
		Buttons(u.tutorialDeathPrompt, u, "TutorialRetryButton:RetryTutorialFromFailure");
		// The HUD gets its own purchase pop-up, separate from the menu's.
		u.IAPPopUp = IapPopUp(h, u, out u.IAPPopUpText, out u.IAPLoading);
	}
}
