// The menu part of the main scene (store, chests, bank, dialogs, missions, stats, daily letters,
// free coins, quit), and the model-viewer scene.
//
// Each panel sits under the UI root, named after the buttoncontrol field that holds it, and starts
// hidden; a dialog that must stay hidden when its panel opens (SetActiveRecursively activates every
// child) is a panel of its own under the UI root. Each button is a UIButtonMessage (Sends) on the
// object that the scripts show and hide: `click TARGET MESSAGE` presses it while it shows (see the README).
using System;
using System.Collections.Generic;
using UnityEngine;

// The example's own widget, not the game's: a label that puts into words what the screen shows of
// widgets that have no text (a bar's fill, a sprite's name, a tint), read from them each frame.
public class ReadoutLabel : MonoBehaviour
{
	internal Func<string> read;
	UILabel label;

	void OnEnable() { Refresh(); }
	void LateUpdate() { Refresh(); }

	internal void Refresh()
	{
		if (label == null) label = GetComponent<UILabel>();
		if (read != null) label.text = read();
	}
}

public static partial class Scene
{
	// The characters in the store's order (Store's characterIndex), as RoleStore maps them to items.
	internal static readonly string[] roleNames = { "文森 Vincent", "艾娃 Ava", "忍者 Ninja", "怪物 Monster", "凯文 Kevin", "泰勒 Taylor", "玛瑞 Mary" };

	static GameObject Panel(buttoncontrol bc, string field)
	{
		GameObject panel = Obj(field, ui);
		typeof(buttoncontrol).GetField(field).SetValue(bc, panel);
		return panel;
	}

	// A label that shows what `read` says, refreshed each frame (and when it is shown).
	static UILabel Readout(GameObject parent, string name, Func<string> read)
	{
		UILabel label = Label(parent, name);
		Add<ReadoutLabel>(label.gameObject).read = read;
		return label;
	}

	// An NGUI image button: the sprite it shows, the collider that takes the touch, and its label.
	static UIImageButton Button(GameObject parent, string name, string labelName = null, string text = "", string sprite = "enable button")
	{
		GameObject go = Obj(name, parent);
		UISprite image = Add<UISprite>(go);
		Add<BoxCollider>(go);
		UIImageButton button = Add<UIImageButton>(go);
		button.target = image;
		button.normalSprite = button.hoverSprite = button.pressedSprite = sprite;
		if (labelName != null) Label(go, labelName, text);
		return button;
	}

	static void Gray(params UILabel[] labels)
	{
		foreach (UILabel l in labels) l.color = Color.gray;
	}

	static string Lit(params UILabel[] labels)
	{
		string s = "";
		foreach (UILabel l in labels) s += (s.Length > 0 ? " " : "") + (l.color.r > 0.9f && l.text.Length > 0 ? l.text : "_");
		return s;
	}

	static void BuildMenus(buttoncontrol bc, mytime mt)
	{
		// Panels first, so that the scripts can hold each other's panels.
		GameObject store = Panel(bc, "storePanel");
		GameObject missions = Panel(bc, "missionPanel");
		GameObject stats = Panel(bc, "statPanel");
		GameObject box = Panel(bc, "boxPanel");
		GameObject bank = Panel(bc, "bankPanel");
		GameObject free = Panel(bc, "freePanel");
		GameObject daily = Panel(bc, "dailyPanel");
		GameObject dailyDone = Panel(bc, "dailyfinishPanel");
		GameObject quit = Panel(bc, "pannelgameobject");

		BuildStore(bc, store, bank, box);
		BuildBox(box, store);
		Label(bank, "title", "Bank");
		Common bankMoney = Add<Common>(bank);
		BuildBank(bank, bank, bankMoney.coinLabel = Label(bank, "gold"), bankMoney.diamondLabel = Label(bank, "diamonds"));
		Sends(Label(bank, "back", "Back").gameObject, bank, "ExitBankPanel");

		BuildMissions(missions);
		BuildStats(stats);
		BuildFree(free);
		BuildDaily(daily, mt);
		Label(dailyDone, "text", "Daily word complete!");
		Label(quit, "text", "Quit the game?");
		Sends(Label(quit, "yes", "Yes").gameObject, control, "QuitmyYes");
		Sends(Label(quit, "no", "No").gameObject, control, "QuitmyNo");
		BuildNoMoney(box, bank);

		foreach (GameObject panel in new[] { store, missions, stats, box, bank, free, daily, dailyDone, quit })
			panel.SetActiveRecursively(false);
	}

	// The store: Store (tabs, pages, the character carousel), PowerupStore, UpgradeStore and RoleStore
	// all on the panel, so every store button sends to storePanel; the bank page has its BankPage.
	static void BuildStore(buttoncontrol bc, GameObject panel, GameObject bank, GameObject box)
	{
		Store st = Add<Store>(panel);
		PowerupStore ps = Add<PowerupStore>(panel);
		UpgradeStore us = Add<UpgradeStore>(panel);
		RoleStore rs = Add<RoleStore>(panel);
		ps.boxPanel = box;

		st.common = Obj("common", panel);
		Common common = Add<Common>(st.common);
		st.coinLabel = common.coinLabel = Label(st.common, "gold");
		st.diamondLabel = common.diamondLabel = Label(st.common, "diamonds");
		Sends(Label(st.common, "bank", "+ Bank").gameObject, panel, "ShowBankPanel");
		st.storeButton = Button(panel, "storeTab", "text", "Power-ups");
		st.characterButton = Button(panel, "characterTab", "text", "Characters");
		Sends(st.storeButton.gameObject, panel, "StorePage");
		Sends(st.characterButton.gameObject, panel, "CharacterPage");
		bc.bankbutton = Sends(Obj("bankbutton", panel), panel, "BankPage");
		Label(bc.bankbutton, "text", "Bank");
		st.freeBtn = Sends(Obj("freeButton", panel), panel, "ClickFreeCoin");
		Label(st.freeBtn, "text", "Free coins");
		Sends(Label(panel, "back", "Back").gameObject, panel, "mainMenu");

		// The store page: the item list (ItemSort's order: a title, five power-ups, a title, seven upgrades).
		st.storePage = Obj("storePage", panel);
		GameObject list = Obj("items", st.storePage);
		ItemManager im = Add<ItemManager>(list);
		ItemSort sort = Add<ItemSort>(list);
		List<ItemSelf> rows = new List<ItemSelf>();
		List<Transform> all = new List<Transform>();
		UILabel[] labels;
		GameObject title = Obj("powerupsTitle", list);
		Label(title, "text", "Power-ups");
		all.Add(title.transform);
		foreach (string id in new[] { "20001", "20002", "20004", "20005", "20009" })
		{
			ItemSelf row = Item(list, id, im, sort, out labels);
			rows.Add(row);
			all.Add(row.transform);
			typeof(PowerupStore).GetField("countLabel" + id).SetValue(ps, labels[0]);
			typeof(PowerupStore).GetField("priceLabel" + id).SetValue(ps, labels[1]);
			typeof(PowerupStore).GetField("desLabel" + id).SetValue(ps, labels[2]);
			typeof(PowerupStore).GetField("infoLabel" + id).SetValue(ps, labels[3]);
			row.button_buy = Sends(Button(row.gameObject, "buy", "text", "Buy", "buy").gameObject, panel, "buy" + id);
			if (id == "20009") Sends(Label(row.button_buy, "open", "Open one now").gameObject, panel, "OpenBox");
		}
		title = Obj("upgradesTitle", list);
		Label(title, "text", "Upgrades");
		all.Add(title.transform);
		foreach (string id in new[] { "20010", "20011", "20012", "20013", "20033", "20034", "20035" })
		{
			ItemSelf row = Item(list, id, im, sort, out labels);
			rows.Add(row);
			all.Add(row.transform);
			UpgradeItemSet set = Add<UpgradeItemSet>(row.gameObject);
			typeof(UpgradeStore).GetField("set" + id).SetValue(us, set);
			labels[0].gameObject.name = "level";
			Add<ReadoutLabel>(labels[0].gameObject).read = () => "bar " + set.levelSlider.sliderValue.ToString("0.00") + ", " + set.moneySprite.spriteName + " icon, button " + set.buyButton.target.spriteName;
			set.priceLabel = labels[1];
			set.desLabel = labels[2];
			set.infoLabel = labels[3];
			set.levelSlider = Add<UISlider>(Obj("levelBar", row.gameObject));
			set.moneySprite = Add<UISprite>(Obj("money", row.gameObject));
			set.moneySprite.spriteName = "gold";
			set.buyButton = Button(row.gameObject, "upgrade", "text", "Upgrade", "upgrade");
			row.button_buy = Sends(set.buyButton.gameObject, panel, "upgrade" + id);
		}
		im.itemSelfAll = rows.ToArray();
		sort.itemAll = all.ToArray();
		Readout(list, "layout", () =>
		{
			string gaps = "";
			for (int i = 1; i < sort.itemAll.Length; i++) gaps += " " + Mathf.Round(sort.itemAll[i - 1].localPosition.y - sort.itemAll[i].localPosition.y);
			string open = "none";
			foreach (ItemSelf r in im.itemSelfAll) if (r.backgroundSprite.spriteName == r.pressName) open = r.name;
			return "open: " + open + ", gaps:" + gaps;
		});

		// The character page: the seven models, the arrows, the name and the one button that fits.
		GameObject cp = st.characterPage = Obj("characterPage", panel);
		GameObject models = Obj("models", cp);
		st.characters = new GameObject[7];
		for (int i = 0; i < 7; i++) st.characters[i] = Obj("model" + i, models);
		st.touYing = Obj("shadow", cp).transform;
		st.touYingScale0 = Vector3.one;
		st.touYingScale1 = new Vector3(1.5f, 1, 1.5f);
		st.leftButton = Sends(Obj("leftButton", cp), panel, "leftCharacter");
		Label(st.leftButton, "text", "<");
		st.rightButton = Sends(Obj("rightButton", cp), panel, "rightCharacter");
		Label(st.rightButton, "text", ">");
		rs.nameObj = Obj("names", cp);
		rs.names = new GameObject[7];
		for (int i = 0; i < 7; i++) rs.names[i] = Label(rs.nameObj, "name" + i, roleNames[i]).gameObject;
		rs.activeButton = Button(cp, "activeButton");
		rs.activeButtonObj = Sends(rs.activeButton.gameObject, panel, "ActiveRole");
		rs.activeLabel = Label(rs.activeButtonObj, "text");
		rs.buyButton = Button(cp, "buyButton");
		rs.buyButtonObj = Sends(rs.buyButton.gameObject, panel, "BuyRole");
		rs.buyLabel = Label(rs.buyButtonObj, "price");
		rs.goldIcon = Label(rs.buyButtonObj, "goldIcon", "gold").gameObject;
		rs.diamondIcon = Label(rs.buyButtonObj, "diamondIcon", "diamonds").gameObject;
		rs.exchangeButton = Button(cp, "exchangeButton");
		rs.exchangeButtonObj = Sends(rs.exchangeButton.gameObject, panel, "BuyRole");
		rs.exchangeLabel = Label(rs.exchangeButtonObj, "fragments");
		rs.fragment_20031Icon = Label(rs.exchangeButtonObj, "fragment20031Icon", "Taylor fragments").gameObject;
		rs.fragment_20032Icon = Label(rs.exchangeButtonObj, "fragment20032Icon", "Mary fragments").gameObject;
		rs.boxButton = Button(cp, "boxButton", "text", "Open a chest for fragments");
		rs.boxButtonObj = Sends(rs.boxButton.gameObject, panel, "BuyBox");
		rs.boxTween = Add<TweenScale>(rs.boxButtonObj);
		rs.boxTween.from = Vector3.one;
		rs.boxTween.to = new Vector3(1.1f, 1.1f, 1);
		rs.boxTween.style = UITweener.Style.PingPong;
		rs.boxTween.enabled = false;

		// The bank page.
		st.bankPage = Obj("bankPage", panel);
		BuildBank(st.bankPage, bank, st.coinLabel, st.diamondLabel);
	}

	// One row of the item list: the row (ItemSelf, its background sprite) with its count (or level),
	// price, name and info labels; the info label and the buy button show while the row is open.
	static ItemSelf Item(GameObject list, string id, ItemManager im, ItemSort sort, out UILabel[] labels)
	{
		GameObject go = Obj("item" + id, list);
		ItemSelf row = Add<ItemSelf>(Sends(go, null, "OnPressItem"));
		row.mItemManager = im;
		row.mItemSort = sort;
		row.backgroundSprite = Add<UISprite>(Obj("background", go));
		row.normalName = "item normal";
		row.pressName = "item pressed";
		labels = new[] { Label(go, "count"), Label(go, "price"), Label(go, "name"), Label(go, "info") };
		row.price = labels[1].gameObject;
		row.label_Info = labels[3].gameObject;
		return row;
	}

	static void BuildBank(GameObject page, GameObject bankPanel, UILabel gold, UILabel diamonds)
	{
		BankPage bp = Add<BankPage>(page);
		bp.bankPanel = bankPanel;
		bp.coinPayPanel = PayDialog(page, "coinPayPanel", "BuyCoin", "Buy this gold pack with TomPay?");
		bp.diamondPayPanel = PayDialog(page, "diamondPayPanel", "BuyDiamond", "Buy this diamond pack with TomPay?");
		bp.coinLabel = gold;
		bp.diamondLabel = diamonds;
		bp.set20069 = Pack(page, "goldPack");
		bp.set20073 = Pack(page, "diamondPack");
		Sends(bp.set20069.gameObject, page, "Buy20019");
		Sends(bp.set20073.gameObject, page, "Buy20023");
	}

	// A bank page's own pay dialog, a panel of its own: Yes and No send BuyCoinYes/BuyCoinNo (or
	// BuyDiamondYes/BuyDiamondNo) to that page.
	static GameObject PayDialog(GameObject page, string name, string buy, string text)
	{
		GameObject dialog = Obj(name, ui);
		Label(dialog, "text", text);
		Sends(Label(dialog, "yes", "Yes").gameObject, page, buy + "Yes");
		Sends(Label(dialog, "no", "No").gameObject, page, buy + "No");
		dialog.SetActiveRecursively(false);
		return dialog;
	}

	static BankValueSet Pack(GameObject page, string name)
	{
		GameObject go = Obj(name, page);
		BankValueSet set = Add<BankValueSet>(go);
		set.descriptLabel = Label(go, "name");
		set.mountLabel = Label(go, "amount");
		set.priceLabel = Label(go, "price");
		set.infoLabel = Label(go, "info");
		return set;
	}

	// The chest: the box that shakes and opens, and under `others` the five results (the character
	// 20036, a fragment 20031, the character 20037, a fragment 20032, gold with its amount).
	static void BuildBox(GameObject panel, GameObject store)
	{
		BoxPanel bp = Add<BoxPanel>(panel);
		bp.storePanel = store;
		Label(panel, "title", "Treasure chest");
		bp.box = Obj("box", panel);
		bp.boxOpen = Obj("lid", bp.box).transform;
		bp.tween = Add<TweenPosition>(bp.box);
		bp.tween.from = new Vector3(-3, 0, 0);
		bp.tween.to = new Vector3(3, 0, 0);
		bp.tween.duration = 0.1f;
		bp.tween.style = UITweener.Style.PingPong;
		bp.tween.enabled = false;
		Label(bp.box, "text", "The chest is opening...");
		bp.others = Obj("others", panel);
		bp.resultObjs = new GameObject[5];
		string[] results = { "Character unlocked: " + roleNames[5], "A fragment of " + roleNames[5], "Character unlocked: " + roleNames[6], "A fragment of " + roleNames[6], "Gold" };
		string[] names = { "unlock20036", "fragment20031", "unlock20037", "fragment20032", "gold" };
		for (int i = 0; i < 5; i++)
		{
			bp.resultObjs[i] = Obj(names[i], bp.others);
			Label(bp.resultObjs[i], "text", results[i]);
		}
		bp.goldMountLabel = Label(bp.resultObjs[4], "amount");
	}

	// The missions panel: MissionStat and its 17 rows (MissionSet: text, progress bar, done mark, icon).
	static void BuildMissions(GameObject panel)
	{
		MissionStat ms = Add<MissionStat>(panel);
		Label(panel, "title", "Missions");
		ms.coinLabel = Label(panel, "gold");
		ms.diamondLabel = Label(panel, "diamonds");
		GameObject list = Obj("missions", panel);
		foreach (string id in new[] { "10001", "10002", "10003", "10013", "10014", "10015", "10022", "10023", "10025", "10027", "10028", "10029", "10030", "10031", "10032", "10033", "10034" })
		{
			GameObject row = Obj("m" + id, list);
			MissionSet set = Add<MissionSet>(row);
			set.missionLabel = Label(row, "text");
			set.missionProgress = Add<UISlider>(Obj("progress", row));
			set.missionProgress.sliderValue = 0;
			Readout(set.missionProgress.gameObject, "bar", () => "bar " + set.missionProgress.sliderValue.ToString("0.00"));
			set.completeSprite = Label(row, "done", "done").gameObject;
			set.iconSprite = Add<UISlicedSprite>(Obj("icon", row));
			set.iconNoFinishName = "mission open";
			set.iconYesFinishName = "mission done";
			typeof(MissionStat).GetField("mission" + id).SetValue(ms, row);
		}
		Sends(Label(panel, "back", "Main menu").gameObject, panel, "MainMenu");
	}

	static void BuildStats(GameObject panel)
	{
		UserStatSet us = Add<UserStatSet>(panel);
		Label(panel, "title", "Stats");
		us.coinLabel = Label(panel, "gold");
		us.diamondLabel = Label(panel, "diamonds");
		us.maxCoinLabel = Label(panel, "totalCoins");
		us.maxDistanceLabel = Label(panel, "totalDistance");
		us.maxScoreLabel = Label(panel, "totalScore");
		us.playTimeLabel = Label(panel, "runs");
		us.maxCoinPerRunLabel = Label(panel, "bestCoins");
		us.maxDisPerRunLabel = Label(panel, "bestDistance");
		us.maxScorePerRunLabel = Label(panel, "bestScore");
		Sends(Label(panel, "back", "Menu").gameObject, panel, "ClickMenu");
	}

	static void BuildFree(GameObject panel)
	{
		FreePanel fp = Add<FreePanel>(panel);
		Label(panel, "title", "Free coins");
		fp.coinLabel = Label(panel, "gold");
		fp.diamondLabel = Label(panel, "diamonds");
		fp.registerArea = Sends(Obj("register", panel), panel, "Register");
		Label(fp.registerArea, "text", "Register your name and email");
		fp.moreCoinObj = Sends(Obj("moreCoin", panel), panel, "MoreCoin");
		Label(fp.moreCoinObj, "text", "More coins: offers");
		Sends(Label(panel, "video", "Watch a video: +2000 gold").gameObject, panel, "MoreGame");
		Sends(Label(panel, "back", "Return").gameObject, panel, "Return");
	}

	// The daily panel: mytime's labels (today's word, the time left, the streak's days) and its
	// done / not-done buttons. A letter or a day lights up (mytime sets its colour) once it counts.
	static void BuildDaily(GameObject panel, mytime mt)
	{
		Label(panel, "title", "Daily word");
		mt.timelable = Label(panel, "time", "Collect letters");
		GameObject word = Obj("word", panel);
		mt.zimu1 = Label(word, "letter1");
		mt.zimu2 = Label(word, "letter2");
		mt.zimu3 = Label(word, "letter3");
		mt.zimu4 = Label(word, "letter4");
		Gray(mt.zimu1, mt.zimu2, mt.zimu3, mt.zimu4);
		GameObject streak = Obj("streak", panel);
		mt.dailyzimu1 = Label(streak, "day1", "1");
		mt.dailyzimu2 = Label(streak, "day2", "2");
		mt.dailyzimu3 = Label(streak, "day3", "3");
		mt.dailyzimu4 = Label(streak, "day4", "4");
		Gray(mt.dailyzimu2, mt.dailyzimu3, mt.dailyzimu4);
		Readout(panel, "lit", () => "letters " + Lit(mt.zimu1, mt.zimu2, mt.zimu3, mt.zimu4) + ", streak days " + Lit(mt.dailyzimu1, mt.dailyzimu2, mt.dailyzimu3, mt.dailyzimu4));
		mt.wanchenButton = Obj("doneButton", panel);
		Label(mt.wanchenButton, "text", "Today's word is complete: come back tomorrow");
		mt.notwanchenButton = Obj("notDoneButton", panel);
		Label(mt.notwanchenButton, "text", "Pick up the letters on the road: each day's word gives diamonds");
		Sends(Label(panel, "back", "Close").gameObject, control, "HideDailyPanel");

		// The run panel's letters (runPanelDaily) light up the same way as they are picked up.
		Gray(mt.playzimu1, mt.playzimu2, mt.playzimu3, mt.playzimu4);
		Readout(mt.playdailybutton.gameObject, "lit", () => "picked up: " + Lit(mt.playzimu1, mt.playzimu2, mt.playzimu3, mt.playzimu4)).gameObject.active = false;
	}

	// NoMoneyDialog: its object stays active (its Awake sets self), its dialogs are hidden children.
	static void BuildNoMoney(GameObject box, GameObject bank)
	{
		GameObject dialogs = Obj("noMoneyDialog", ui);
		NoMoneyDialog nm = Add<NoMoneyDialog>(dialogs);
		nm.boxPanel = box;
		nm.bankPanel = bank;
		nm.noMoneyDialog = Obj("noMoney", dialogs);
		Label(nm.noMoneyDialog, "text", "Not enough money. Missing:");
		nm.label = Label(nm.noMoneyDialog, "shortfall");
		Sends(Label(nm.noMoneyDialog, "close", "Close").gameObject, dialogs, "Close");
		Sends(Label(nm.noMoneyDialog, "shop", "Open the bank").gameObject, dialogs, "OpenShop");
		string[] kinds = { "gold", "diamonds", "Taylor fragments", "Mary fragments", "dollars" };
		string[] gets = { "Get gold in the bank", "Get diamonds in the bank", "Open chests for Taylor fragments", "Open chests for Mary fragments", "Get dollars" };
		nm.typeItems = new GameObject[5];
		nm.getItems = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			nm.typeItems[i] = Label(nm.noMoneyDialog, "type" + i, kinds[i]).gameObject;
			nm.getItems[i] = Label(nm.noMoneyDialog, "get" + i, gets[i]).gameObject;
		}
		nm.comfirmDialog = Obj("confirm", dialogs);
		Label(nm.comfirmDialog, "text", "Are you sure?");
		Sends(Label(nm.comfirmDialog, "yes", "Yes").gameObject, dialogs, "ConfirmYes");
		Sends(Label(nm.comfirmDialog, "no", "No").gameObject, dialogs, "ConfirmNo");
		nm.buyBoxDialog = Obj("buyBox", dialogs);
		Label(nm.buyBoxDialog, "text", "Buy a treasure chest?");
		Sends(Label(nm.buyBoxDialog, "yes", "Yes").gameObject, dialogs, "BuyBox");
		Sends(Label(nm.buyBoxDialog, "no", "No").gameObject, dialogs, "CloseBuyBoxDialog");
		nm.noMoneyDialog.SetActiveRecursively(false);
		nm.comfirmDialog.SetActiveRecursively(false);
		nm.buyBoxDialog.SetActiveRecursively(false);
	}

	// The model viewer (TestManager, Cube): a model with two clips, three cubes, the camera, and the
	// info label under "UI Root". Middle button: the clips in turn; right button: the model slides;
	// LeftRotate/RightRotate (to TestManager) turn it; the camera shakes once a second.
	public static void BuildViewer()
	{
		Host.NewScene();
		prefabs.Clear();
		behaviours.Clear();
		GameObject cam = Obj("Main Camera", null, 0, 1, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);

		GameObject go = Obj("TestManager");
		TestManager tm = Add<TestManager>(go);
		tm.action0 = "idle";
		tm.action1 = "attack";
		GameObject model = Obj("model", go);
		Animation ani = Clips(model, tm.action0, tm.action1);
		tm.modelTransform = model.transform;
		tm.isShake = true;
		tm.cubeAll = new Cube[3];
		for (int i = 0; i < 3; i++)
		{
			Cube cube = Add<Cube>(Obj("cube" + i, null, i * 4 - 4, 0, 5));
			cube.leftPosition = Obj("left", cube.gameObject, -1).transform;
			cube.rightPosition = Obj("right", cube.gameObject, 1).transform;
			tm.cubeAll[i] = cube;
		}

		ui = Obj("UI Root");
		Add<UIRoot>(ui);
		GameObject panel = Obj("viewer", ui);
		tm._label_info = Label(panel, "info", "Position : 0");
		Sends(Label(panel, "left", "<").gameObject, go, "LeftRotate");
		Sends(Label(panel, "right", ">").gameObject, go, "RightRotate");
		Readout(panel, "view", () =>
		{
			string playing = ani.IsPlaying(tm.action0) ? tm.action0 : ani.IsPlaying(tm.action1) ? tm.action1 : "none";
			return "playing: " + playing + ", model x " + model.transform.localPosition.x.ToString("0") + " turned " + model.transform.eulerAngles.y.ToString("0") + "°, camera y " + cam.transform.position.y.ToString("0.00");
		});
		Host.LoadScene();
	}
}
