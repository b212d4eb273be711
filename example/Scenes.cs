// The scenes the game loads by name, built in code as the scene files would hold them (art blank): the register,
// the builders' helpers, Splash, Loading and the menu.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each scene name to the builder that Engine runs when that scene loads. Tutorial, Farm
	/// and City all use Level and each gets its own Minigame scene, so Farm pairs with
	/// FarmMinigame.
	/// </summary>
	public static void RegisterAll()
	{
		Engine.RegisterLevel("Splash", Splash);
		Engine.RegisterLevel("Loading", () => { Common(false); Add<Loading>(Make("Loading")); });
		Engine.RegisterLevel("SceneSelect", Menu);
		foreach (string s in new[] { "Tutorial", "Farm", "City" })
		{
			// Level receives the name the lambda captured and uses it only to choose the tint.
			Engine.RegisterLevel(s, () => Level(s));
			Engine.RegisterLevel(s + "Minigame", Minigame);
		}
	}

	/// <summary>
	/// Position is local to the parent, or world position when there is no parent. An object made
	/// with on set to false is switched off only after it is tagged, parented and placed.
	/// </summary>
	static GameObject Make(string n, GameObject p = null, string tag = null, bool on = true, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(n);
		if (tag != null) g.tag = tag;
		if (p != null) g.transform.parent = p.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		if (!on) g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Shorthand for an inactive child at the parent's origin with no tag.
	/// </summary>
	static GameObject Off(string n, GameObject p) { return Make(n, p, null, false); }

	/// <summary>
	/// Runs init on the new component before returning it, so a builder can wire fields inside a
	/// single expression.
	/// </summary>
	static T Add<T>(GameObject g, Action<T> init = null) where T : Component
	{
		T c = g.AddComponent<T>();
		if (init != null) init(c);
		return c;
	}

	static UILabel Label(string n, GameObject p, string text = "") { return Add<UILabel>(Make(n, p), l => l.text = text); }

	/// <summary>
	/// Adds a label named after g plus "Title" and returns g itself, so the call can wrap Make or
	/// Off.
	/// </summary>
	static GameObject Titled(GameObject g, string text)
	{
		Label(g.name + "Title", g, text);
		return g;
	}

	static UISprite Sprite(string n, GameObject p) { return Add<UISprite>(Make(n, p)); }

	/// <summary>
	/// A clickable element made of a sprite, a 3D box collider and a button whose click calls
	/// method m on t by name.
	/// </summary>
	static GameObject Button(string n, GameObject p, MonoBehaviour t, string m, bool on = true)
	{
		GameObject g = Make(n, p, null, on);
		Add<UISprite>(g);
		Add<BoxCollider>(g);
		Add<UIButton>(g, b => b.onClick.Add(new EventDelegate(t, m)));
		return g;
	}

	// "Name:method Name2:method2": buttons whose click calls that method of t
	static GameObject[] Buttons(GameObject p, MonoBehaviour t, string pairs)
	{
		// Each pair is split at the colon, so "PlayButton:playClick" gives a button PlayButton
		// that calls playClick. A pair with no colon throws. The array keeps the order of the
		// pairs, and callers index into it.
		return pairs.Split(' ').Select(s => Button(s.Split(':')[0], p, t, s.Split(':')[1])).ToArray();
	}

	static UIToggle Toggle(string n, GameObject p, MonoBehaviour t, string m) { return Add<UIToggle>(Button(n, p, t, m)); }

	/// <summary>
	/// The optional Rigidbody2D is added before the BoxCollider2D. The trigger flag decides whether
	/// the collider is a sensor or solid.
	/// </summary>
	static GameObject Body(string n, GameObject p, string tag, float x, float y, bool trigger, bool rigid = false)
	{
		GameObject g = Make(n, p, tag, true, x, y);
		if (rigid) Add<Rigidbody2D>(g);
		Add<BoxCollider2D>(g, c => c.isTrigger = trigger);
		return g;
	}

	static AudioSource Sound(GameObject g, bool music)
	{
		AudioSource s = Add<AudioSource>(g);
		Add<VolumeController>(g, v => v.music = music);
		return s;
	}

	static TextAsset Strings() { return (TextAsset)Resources.Load("Strings", typeof(TextAsset)); }

	/// <summary>
	/// Every scene gets its own camera at z = -10, and only level scenes add the follow component.
	/// The SDKS object is made only when no object with its tag exists yet.
	/// </summary>
	static void Common(bool follow)
	{
		GameObject c = Make("Main Camera", null, Tags.MainCamera);
		c.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(c);
		if (follow) Add<CameraMovement>(c);
		if (GameObject.FindGameObjectWithTag(Tags.SDKS) == null)
		{
			GameObject s = Make("SDKS", null, Tags.SDKS);
			Add<IAPController>(s);
			Add<FlurryBunch>(s);
		}
	}

	static void Splash()
	{
		Common(false);
		Add<Splash>(Make("Splash"), s => s.strings = Strings());
	}

	/// <summary>
	/// Builds the purchase pop-up and a separate loading panel, both inactive. The pop-up is
	/// returned, and its label and loading panel come back through out parameters so the caller can
	/// store them in its own fields.
	/// </summary>
	static GameObject IapPopUp(GameObject p, MonoBehaviour t, out UILabel text, out GameObject loading)
	{
		GameObject g = Off("IAPPopUp", p);
		text = Label("IAPPopUpText", g);
		Buttons(g, t, "CloseIAPPopUp:HideIAPPopup");
		loading = Titled(Off("IAPLoading", p), "Please wait...");
		Add<ZRotate>(Make("Spinner", loading));
		return g;
	}

	static GameObject PopUp(GameObject p, Action<PopUp> init)
	{
		GameObject g = Off("PopUp", p);
		Label("PopUpText", g);
		// The PopUp component is added first so the yes and no buttons can target it.
		Buttons(g, Add<PopUp>(g, init), "YesButton:yesButtonPress NoButton:noButtonPress");
		return g;
	}

	// the upgrade list and the record pack list, each in its scroll view
	static UIScrollView[] Shop(GameObject p)
	{
		// Each value becomes the name and quantity of one pack, and pack i gets a product id
		// ending in i + 1.
		int[] q = { 500, 2500, 4000, 7000, 15000, 100000 };
		// Index 0 is the upgrade list and index 1 the record pack list. Both Menu and Hud rely on
		// this order.
		return new[] {
			List(p, "Upgrades", "Upgrade", false, Enumerable.Range(0, 7).Select(i => new item { itemId = "" + i }).ToArray()),
			List(p, "RecordPacks", "Pack", true, q.Select((v, i) => new item { name = v + " Gold Records", quantity = v, itemId = "com.fenrorix.goats.gold" + (i + 1) }).ToArray()) };
	}

	/// <summary>
	/// Builds an inactive scroll view holding a grid. The list gets the items, whether they are
	/// currency packs, its scroll view and a row prefab named after itemName.
	/// </summary>
	static UIScrollView List(GameObject p, string n, string itemName, bool packs, item[] items)
	{
		GameObject g = Off(n, p), l = Make(n + "List", g);
		UIScrollView sv = Add<UIScrollView>(g);
		Add<UIGrid>(l);
		Add<IAP_List>(l, x => { x.items = items; x.isCurrencyMenu = packs; x.scrollView = sv; x.itemButtonPrefab = ShopItem(itemName); });
		return sv;
	}

	static GameObject ShopItem(string n)
	{
		GameObject g = Make(n);
		IAPControlItem c = Add<IAPControlItem>(g, x =>
		{
			x.lblName = Label("Name", g);
			x.lblDesc = Label("Desc", g);
			x.lblPrice = Label("Price", g);
			x.sprCurrency = Sprite("Currency", g);
			x.sprAvatar = Add<UI2DSprite>(Make("Avatar", g));
			UISprite[] lv = Enumerable.Range(1, 5).Select(i => Sprite("Level" + i, g)).ToArray();
			x.lvl1 = lv[0]; x.lvl2 = lv[1]; x.lvl3 = lv[2]; x.lvl4 = lv[3]; x.lvl5 = lv[4];
		});
		// The background button is made after the component exists, so its click can target c.
		c.sprItemBG = Button("Background", g, c, "LaunchScene").GetComponent<UISprite>();
		return Engine.Prefab(g);
	}

	static GameObject LevelItem()
	{
		GameObject g = Make("LevelItem");
		levelItemController c = Add<levelItemController>(g, x =>
		{
			x.lblName = Label("LevelName", g);
			x.lblDesc = Label("LevelDesc", g);
			x.lblPrice = Label("LevelPrice", g);
			x.sprCurrency = Sprite("Currency", g);
			x.sprAvatar = Sprite("Avatar", g);
			x.sprItemBG = Sprite("Background", g);
			// Gig1 to Gig5, each an object with a texture.
			x.gigs = Enumerable.Range(1, 5).Select(i => Add<UITexture>(Make("Gig" + i, g)).gameObject).ToArray();
			x.lockIcon = Make("Lock", g);
			x.centerPoint = Make("Center", g).transform;
			x.radius = 60;
		});
		// PlayLevel and FreePlay both call LaunchScene, while ClearCheckpoint calls
		// RemoveCheckpoint.
		c.button = Button("PlayLevel", g, c, "LaunchScene").GetComponent<UIButton>();
		c.checkpointButton = Button("ClearCheckpoint", g, c, "RemoveCheckpoint");
		c.freePlayButton = Button("FreePlay", g, c, "LaunchScene");
		return Engine.Prefab(g);
	}

	/// <summary>
	/// Builds the main menu. Every window is an inactive child of MainMenu, is stored in a
	/// MainMenuController field, and has close buttons that call back into the controller.
	/// </summary>
	static void Menu()
	{
		Common(false);
		GameObject m = Make("MainMenu", null, Tags.MainMenuController);
		MainMenuController c = Add<MainMenuController>(m);
		c.strings = Strings();
		c.currencyLabel = Label("Records", m);
		Sound(Make("MenuMusic", m), true);
		Buttons(m, c, "PlayButton:playClick OptionsButton:optionClick UpgradesButton:iapClick RecordsButton:currencyClick StickersButton:ShowStickers MusicButton:ShowMusic AboutButton:ShowAbout HelpButton:helpClick MoreGamesButton:ShowMoreGames");

		GameObject o = c.optionMenu = Titled(Off("Options", m), "Options");
		Add<OptionsMenu>(o, x =>
		{
			x.musicToggle = Toggle("MusicToggle", o, x, "OnMusicToggle");
			x.fxToggle = Toggle("SFXToggle", o, x, "OnFXToggle");
			x.swipeToggle = Toggle("SwipeToggle", o, x, "OnSwipeToggle");
			x.swipeLabel = Label("SwipeLabel", o);
		});
		Buttons(o, c, "CloseOptions:optionClose");

		c.iapMenu = Titled(Off("Store", m), "Store");
		UIScrollView[] sv = Shop(c.iapMenu);
		// sv[1], the record packs, fills the item fields and sv[0], the upgrades, fills the
		// currency fields. The store buttons below open them with the method names that match.
		c.itemsSV = sv[1];
		c.IAP_ItemMenu = sv[1].gameObject;
		c.currencySV = sv[0];
		c.IAP_CurrencyMenu = sv[0].gameObject;
		Buttons(c.iapMenu, c, "CloseStore:iapClose ShowRecordPacks:IAP_OpenItemMenu ShowUpgrades:IAP_OpenCurrencyMenu");

		c.helpMenu = Titled(Off("Help", m), "Tap to jump, swipe right to ram.");
		Buttons(c.helpMenu, c, "CloseHelp:helpClose");

		c.levelMenu = Titled(Off("LevelSelect", m), "Choose a stage");
		GameObject levels = Make("Levels", c.levelMenu);
		Add<UIGrid>(levels);
		Add<SceneList>(levels, x => x.sceneButtonPrefab = LevelItem());
		Buttons(c.levelMenu, c, "CloseLevelSelect:playClose");

		c.confirmPopUp = PopUp(m, x => x.mainMenuController = c);

		GameObject st = Titled(Off("Stickers", m), "The band"), grid = Make("StickerGrid", st);
		// The description panel is created inside this init, so the CloseDescription button can
		// only be added after Add returns.
		StickerWindow w = c.stickerWindow = Add<StickerWindow>(st, x =>
		{
			x.stickerContainer = Add<UIGrid>(grid);
			// Five stickers, each built from a name:method pair the same way Buttons splits them.
			x.stickers = "Elwood:ShowElroy Cluck:ShowCluck Milton:ShowMilton Rex:ShowRex Wilma:ShowWilma".Split(' ').Select(s => Sticker(s.Split(':')[0], grid, x, s.Split(':')[1])).ToArray();
			x.description = Off("StickerDescription", st);
			x.descriptionLabel = Label("DescriptionText", x.description);
		});
		Buttons(w.description, w, "CloseDescription:CloseDescription");
		Buttons(st, c, "CloseStickers:HideStickers");

		GameObject mw = c.musicWindow = Titled(Off("MusicWindow", m), "The music");
		Add<MusicPanel>(mw, x =>
		{
			x.songContainer = Add<UIGrid>(Make("Songs", mw));
			GameObject song = Make("Song");
			Add<UILabel>(song);
			// SongButton is added inside the click wiring so the delegate targets it. The song
			// object then becomes the row prefab.
			Add<UIButton>(song, b => b.onClick.Add(new EventDelegate(Add<SongButton>(song), "AttemptBuySong")));
			x.songPrefab = Engine.Prefab(song);
		});
		Buttons(mw, c, "CloseMusic:HideMusic");

		c.aboutMenu = Titled(Off("About", m), "Goat, a runner that rocks.");
		Buttons(c.aboutMenu, c, "CloseAbout:HideAbout VisitButton:VisitBelvefen");
		// The out parameters write straight into the controller's label and loading fields.
		c.IAPPopUp = IapPopUp(m, c, out c.IAPPopUpText, out c.IAPLoading);
	}

	static GameObject Sticker(string n, GameObject p, StickerWindow w, string m)
	{
		GameObject g = Make(n, p);
		Add<UI2DSprite>(g);
		// Sticker buttons start disabled, and their name label reads "?".
		Add<UIButton>(g, b => { b.onClick.Add(new EventDelegate(w, m)); b.isEnabled = false; });
		Add<StickerPrefab>(g, s => s.nameLabel = Label("StickerName", g, "?"));
		return g;
	}
}
