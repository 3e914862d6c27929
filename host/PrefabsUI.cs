using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Soomla.Store.norlavia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pool's UI prefabs: menus, panels, slots, cards and texts.
/// </summary>
public static partial class Prefabs
{
	static void RegisterUI()
	{
		#region Level
		UnitSlot();
		UnitSelectMenu();
		UnitSelectMenuItem();
		GameObject failed = EndMenu("LevelFailedMenu", "Stage Failed", false);
		Build.Add<LevelFailedMenu>(failed).LevelFailedInfoText = Build.Text("Info", failed);
		GameObject won = EndMenu("LevelWonMenu", "Stage Complete", true);
		Build.Add<LevelWonMenu>(won).rewardsContainer = Build.Obj("Rewards", won, true);
		// The XP bar takes in the stage's XP and, on a new level, raises the level-up menu
		XPBarScript xp = Build.Add<XPBarScript>(Build.Obj("XPBar", won, true));
		xp.XPBar = Build.Child<Slider>("Bar", xp.gameObject);
		xp.LevelText = Build.Text("Level", xp.gameObject);
		xp.CurrentXPText = Build.Text("CurrentXP", xp.gameObject);
		xp.RequiredXPText = Build.Text("RequiredXP", xp.gameObject);
		RewardCard rewardCard = Build.Add<RewardCard>(Item("RewardCard"));
		rewardCard.Icon = Build.Image("Icon", rewardCard.gameObject);
		rewardCard.AmountText = Build.Text("Amount", rewardCard.gameObject);
		LevelUpMenu();
		UpgradeMenu("UpgradeMenuUp");
		UpgradeMenu("UpgradeMenuDown");
		UpgradeMenuItem();
		PauseMenu();
		MainGameTutorialInfo();
		#endregion

		#region Weapon upgrades
		UpgradeChainItem();
		UpgradeChainItemConfirm();
		UITextWithIcon textWithIcon = Build.Add<UITextWithIcon>(Item("UITextWithIcon"));
		Call(Build.Add<Button>(textWithIcon.gameObject), textWithIcon, nameof(textWithIcon.OnClick));
		textWithIcon.icon = Build.Image("Icon", textWithIcon.gameObject);
		textWithIcon.descr = Build.Text("Text", textWithIcon.gameObject);
		UIParamSlider paramSlider = Build.Add<UIParamSlider>(Item("UIParamSlider"));
		paramSlider.slider = Slider("Slider", paramSlider.gameObject, 0f, 1f);
		paramSlider.Fill = Build.Image("Fill", paramSlider.slider.gameObject);
		paramSlider.NameText = Build.Text("Name", paramSlider.gameObject);
		paramSlider.BonusText = Build.Text("Bonus", paramSlider.gameObject);
		#endregion

		#region Store
		StoreCanvas();
		BuyCard(Item("StoreMarketItem"));
		BuyCard(Item("StoreVirtualItem"));
		#endregion

		#region Menus and popups
		UISettings();
		UIProfile();
		UIGenericInfo info = Build.Add<UIGenericInfo>(Window("UIGenericInfo"));
		info.HeadingText = Build.Text("Heading", info.gameObject);
		info.InfoText = Build.Text("Info", info.gameObject);
		Button("Close", info.gameObject, info, nameof(info.Close));
		RewardedVideoMenu();
		UICapturePlanet();
		PlanetPlayMenu();
		TempTestAccess();
		PopUp("UINotificationTop");
		UIPopUp confirm = PopUp("PopUpConfirm");
		Button("Yes", confirm.gameObject, confirm, nameof(confirm.Yes));
		Button("No", confirm.gameObject, confirm, nameof(confirm.No));
		UIPopUp popUpInfo = PopUp("PopUpInfo");
		Button("OK", popUpInfo.gameObject, popUpInfo, nameof(popUpInfo.Yes));
		Build.Add<Image>(Item("TutorialHandClick"));
		Build.Add<Image>(Item("UIIconMove"));
		#endregion
	}

	#region Level
	/// <summary>
	/// A weapon slot of the level UI, filled during unit select (the level's fixed module slots are
	/// copies with other settings).
	/// </summary>
	static void UnitSlot()
	{
		GameObject go = Item("UnitSlot");
		UIUnitSlot slot = Build.Add<UIUnitSlot>(go);
		slot.slotType = UIUnitSlot.SlotType.WeaponSlot;
		slot.assignable = true;
		slot.slot = Build.Button("Slot", go).gameObject;
		slot.icon = Build.Image("Icon", go);
		slot.CurrentUPGLevelIcon = Build.Image("UpgLevel", go);
		slot.slotCover = Build.Image("Cover", go);
		slot.slotSelectIndicator = Hide(Build.Image("Selected", go).gameObject);
		slot.CancelButton = Build.Button("Cancel", go);
		Hide(slot.CancelButton.gameObject);
		slot.ResourcesRequiredObj = Hide(Build.Obj("Cost", go, true));
		slot.crystalsReqText = Build.Text("Crystals", slot.ResourcesRequiredObj);
		slot.powerReqText = Build.Text("Power", slot.ResourcesRequiredObj);
	}

	static void UnitSelectMenu()
	{
		GameObject go = Window("UnitSelectMenu");
		UnitSelectMenu menu = Build.Add<UnitSelectMenu>(go);
		menu.StageName = Build.Text("Stage", go);
		menu.CrystalsText = Build.Text("Crystals", go);
		menu.PowerText = Build.Text("Power", go);
		menu.UnitsAvailableCount = Build.Text("Remaining", go);
		menu.scrollRectComp = List("Units", go, out menu.ScrollItems);
		menu.GameStartButton = Button("Defend", go, menu, nameof(menu.LetTheGameBegin));
		menu.GameStartButtonAnimator = Build.Add<Animator>(menu.GameStartButton.gameObject);
		UnitDescription(go);
	}

	/// <summary>
	/// A unit tile, in the unit select menu and in the store's weapons list. A click on the tile
	/// goes to the tile itself; its info and premium tags are buttons.
	/// </summary>
	static void UnitSelectMenuItem()
	{
		GameObject go = Item("UnitSelectMenuItem");
		Button button = Build.Add<Button>(go);
		UnitSelectMenuItem item = Build.Add<UnitSelectMenuItem>(go);
		item.background = Build.Image("Background", go).gameObject;
		button.targetGraphic = item.background.GetComponent<Image>();
		item.icon = Build.Image("Icon", go);
		item.CurrentUPGLevelIcon = Build.Image("UpgLevel", go);
		item.SelectIndicator = Hide(Build.Image("Selected", go).gameObject);
		item.CheckMark = Hide(Build.Image("CheckMark", go).gameObject);
		item.Lock = Hide(Build.Image("Lock", go).gameObject);
		item.XPTag = Hide(Build.Image("XPTag", go).gameObject);
		item.UnlockedAtXPLevelText = Build.Text("Level", item.XPTag);
		item.PremiumTag = Hide(Button("Premium", go, item, nameof(item.OpenPremiumPackTab)).gameObject);
		item.InfoButtonBG = (Image)Button("Info", go, item, nameof(item.LoadJustTheUnitDetails)).targetGraphic;
	}

	/// <summary>
	/// The details of the unit chosen in a list (UnitMenuItemDescription).
	/// </summary>
	static void UnitDescription(GameObject parent)
	{
		GameObject go = Build.Obj("Details", parent, true);
		UnitMenuItemDescription d = Build.Add<UnitMenuItemDescription>(go);
		d.UnitImage = Build.Image("Icon", go);
		d.UnitCurrentLevel = Build.Image("Level", go);
		d.UnitName = Build.Text("Name", go).gameObject;
		d.UnitDescription = Build.Text("Description", go).gameObject;
		d.ResourceText = Build.Text("Crystals", go).gameObject;
		d.PowerText = Build.Text("Power", go).gameObject;
		d.RechargeTimeText = Build.Text("Recharge", go).gameObject;
		d.ParamterSlidersContainer = Build.Obj("Params", go, true);
		d.LockObject = Hide(Build.Image("Lock", go).gameObject);
		d.UnlockedAtLevelText = Build.Text("Level", d.LockObject);
	}

	/// <summary>
	/// The won or failed menu: a title and buttons that close it and go on (to the next stage
	/// after a win).
	/// </summary>
	static GameObject EndMenu(string name, string title, bool canContinue)
	{
		GameObject go = Window(name);
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		Build.Text("Title", go, title);
		if (canContinue)
		{
			Leave("Continue", go, h, nameof(h.LoadNextAvailable));
		}
		Leave("Restart", go, h, nameof(h.RestartLevel));
		Leave("MainMenu", go, h, nameof(h.LoadMainMenu));
		return go;
	}

	static void LevelUpMenu()
	{
		GameObject go = Window("LevelUpMenu");
		LevelUpMenu menu = Build.Add<LevelUpMenu>(go);
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		menu.FocusBG = Build.Image("Focus", go);
		GameObject box = Build.Obj("Menu", go, true);
		menu.Menu = (RectTransform)box.transform;
		Build.Text("Title", box, "Level Up!");
		menu.LevelText = Build.Text("Level", box);
		menu.UnlocksParentObject = Build.Obj("Unlocks", box, true);
		Button("Close", box, h, nameof(h.ReturnObjectToPool), go);
	}

	/// <summary>
	/// The power-ups and sell menu of a placed weapon, opened on the world canvas above or below
	/// its pod (half its height away), so it has a size in world units.
	/// </summary>
	static void UpgradeMenu(string name)
	{
		GameObject go = Item(name);
		((RectTransform)go.transform).sizeDelta = new Vector2(3f, 2f);
		UpgradeMenu menu = Build.Add<UpgradeMenu>(go);
		menu.upgradeIDS = new List<string>();
		menu.scroll = List("Upgrades", go, out menu.MenuLayout);
		menu.NoUpgradesText = Hide(Build.Text("NoUpgrades", go, "No power-ups for this unit").gameObject);
		menu.SellButton = Button("Sell", go, menu, nameof(menu.Sell));
		Button("Close", go, menu, nameof(menu.CloseMenu));
	}

	/// <summary>
	/// One power-up row: its UpgradeItem goes under Icon; Store opens the power-ups tab.
	/// </summary>
	static void UpgradeMenuItem()
	{
		GameObject go = Item("UpgradeMenuItem");
		UpgradeMenuItem item = Build.Add<UpgradeMenuItem>(go);
		item.Icon = Build.Obj("Icon", go, true);
		item.ItemCount = Build.Text("Count", go, "0");
		item.disabledIndicator = Build.Image("Disabled", go);
		// Stretched over the row, it lies over the power-up's button
		((RectTransform)item.disabledIndicator.transform).anchorMin = Vector2.zero;
		((RectTransform)item.disabledIndicator.transform).anchorMax = new Vector2(1f, 1f);
		Button("Store", go, item, nameof(item.OpenPowerUpsStore));
	}

	static void PauseMenu()
	{
		GameObject go = Window("PauseMenu");
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		Build.Add<UIPauseMenu>(go).StageText = Build.Text("Stage", go);
		Button("Resume", go, h, nameof(h.UnPauseGame));
		Leave("Restart", go, h, nameof(h.RestartLevel));
		Leave("MainMenu", go, h, nameof(h.LoadMainMenu));
	}

	/// <summary>
	/// Shown while the game is paused without a menu; closing it resumes.
	/// </summary>
	static void MainGameTutorialInfo()
	{
		GameObject go = Window("MainGameTutorialInfo");
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		Build.Text("Info", go, "Drag a weapon from a slot onto a pod, or tap the slot and then the pod. Weapons cost crystals and power. Destroy every enemy ship before one reaches the planet.");
		Call(Button("Close", go, h, nameof(h.ReturnObjectToPool), go), h, nameof(h.UnPauseGame));
	}
	#endregion

	#region Weapon upgrades
	/// <summary>
	/// One level of a weapon's upgrade chain: a click on it shows the level's details, Upgrade buys it.
	/// </summary>
	static void UpgradeChainItem()
	{
		GameObject go = Item("UpgradeChainItem");
		UpgradeChainItem item = Build.Add<UpgradeChainItem>(go);
		Button details = Build.Add<Button>(go);
		details.targetGraphic = item.ChainItemImage = Build.Add<Image>(go);
		Call(details, item, nameof(item.ShowUpradeDetails));
		item.LockedColor = new Color(0.4f, 0.4f, 0.4f, 1f);
		item.LevelImage = Build.Image("LevelIcon", go);
		item.LevelNameText = Build.Text("Level", go);
		item.UpgradedIndicator = Hide(Build.Image("Upgraded", go).gameObject);
		item.NextLevelConnector = Build.Image("Connector", go);
		item.UpgradeButton = Button("Upgrade", go, item, nameof(item.BuyUpgrade));
		item.UpgradeText = Build.Text("Text", item.UpgradeButton.gameObject, "Upgrade");
		item.LockObject = Hide(Build.Image("Lock", go).gameObject);
	}

	static void UpgradeChainItemConfirm()
	{
		GameObject go = Window("UpgradeChainItemConfirm");
		UpgradeChainItemConfirm confirm = Build.Add<UpgradeChainItemConfirm>(go);
		Build.Text("Title", go, "Upgrade with");
		confirm.SkillCostButton = Button("SkillPoint", go, confirm, nameof(confirm.UpgradeWithSkillPoint));
		confirm.SkillCost = Build.Text("Cost", confirm.SkillCostButton.gameObject);
		confirm.CoinsCostButton = Button("Coins", go, confirm, nameof(confirm.UpgradeWithCoins));
		confirm.CoinsCost = Build.Text("Cost", confirm.CoinsCostButton.gameObject);
		Button("Cancel", go, confirm, nameof(confirm.CancelMenu));
	}
	#endregion

	#region Store
	/// <summary>
	/// The store: a tab button per StoreUI.StoreTabs under Tabs, each showing its panel under Panels.
	/// </summary>
	static void StoreCanvas()
	{
		GameObject go = Window("StoreCanvas");
		StoreUI store = Build.Add<StoreUI>(go);
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		GameObject tabs = Build.Obj("Tabs", go, true);
		GameObject panels = Build.Obj("Panels", go, true);
		Dictionary<StoreUI.StoreTabs, GameObject> panel = new Dictionary<StoreUI.StoreTabs, GameObject>();
		foreach (StoreUI.StoreTabs tab in Enum.GetValues(typeof(StoreUI.StoreTabs)))
		{
			Button button = Build.Button(tab.ToString(), tabs);
			StoreUITab storeTab = Build.Add<StoreUITab>(button.gameObject);
			Call(button, storeTab, nameof(storeTab.OnClick));
			storeTab.tab = tab;
			storeTab.button = button;
			storeTab.panel = panel[tab] = Hide(Build.Obj(tab.ToString(), panels, true));
		}
		Build.Text("Title", panel[StoreUI.StoreTabs.Store], "Store");
		WeaponsPanel(panel[StoreUI.StoreTabs.Weapons], h);
		Build.Add<InAppVirtualGoodsLoader>(panel[StoreUI.StoreTabs.PowerUps]).virtualGoodsParent = Build.Obj("Items", panel[StoreUI.StoreTabs.PowerUps], true);
		ProductsPanel(panel[StoreUI.StoreTabs.CoinPacks], StoreAssets.InAppProductType.CurrencyPack);
		ProductsPanel(panel[StoreUI.StoreTabs.Scanners], StoreAssets.InAppProductType.MarketItem);
		StoreBuyHelper premium = BuyCard(panel[StoreUI.StoreTabs.GoPremium]);
		premium.productId = StoreAssets.GO_PREMIUM_ID;
		premium.PriceText.text = "4.99";
		premium.DescriptionText.text = "Premium Pack: unlocks the premium weapons";
		Button("Close", go, store, nameof(store.CloseStore));
	}

	static void ProductsPanel(GameObject panel, StoreAssets.InAppProductType type)
	{
		InAppMarketProductLoader loader = Build.Add<InAppMarketProductLoader>(panel);
		loader.marketItemType = type;
		loader.ProductItemsParent = Build.Obj("Items", panel, true);
	}

	/// <summary>
	/// The weapons tab: the weapons list, the chosen weapon's details and locks, its upgrade chain
	/// and the details of the chain level clicked.
	/// </summary>
	static void WeaponsPanel(GameObject panel, GeneralHelperMethods h)
	{
		UpgradeChain chain = Build.Add<UpgradeChain>(panel);
		chain.unitsScrollRect = List("Units", panel, out chain.scrollItemsParent);
		GameObject details = Build.Obj("Details", panel, true);
		chain.UnitIcon = Build.Image("Icon", details);
		chain.UnitNameText = Build.Text("Name", details);
		chain.CurrentLevelIcon = Build.Image("Level", details);
		chain.CrystalsText = Build.Text("Crystals", details);
		chain.PowerText = Build.Text("Power", details);
		chain.WeaponParametersParent = Build.Obj("Params", details, true);
		chain.Chain = Build.Obj("Chain", panel, true);
		chain.UpgradeDescriptonObj = Build.Obj("UpgradeDetails", panel, true);
		chain.LockPanel = Hide(Build.Obj("Lock", panel, true));
		chain.XPLockInfo = Hide(Build.Obj("XP", chain.LockPanel, true));
		chain.UnlockedAtLevlText = Build.Text("Level", chain.XPLockInfo);
		chain.PremiumLockInfo = Hide(Build.Obj("Premium", chain.LockPanel, true));
		Button("GoPremium", chain.PremiumLockInfo, h, nameof(h.OpenInAppStoreWithTab), null, ((int)StoreUI.StoreTabs.GoPremium).ToString());
	}

	/// <summary>
	/// A store card (StoreBuyHelper) on the object: price, description and a Buy button.
	/// </summary>
	static StoreBuyHelper BuyCard(GameObject go)
	{
		StoreBuyHelper card = Build.Add<StoreBuyHelper>(go);
		card.PriceText = Build.Text("Price", go);
		card.DescriptionText = Build.Text("Description", go);
		Button("Buy", go, card, nameof(card.Buy));
		return card;
	}
	#endregion

	#region Menus and popups
	/// <summary>
	/// Audio settings: the sliders run from -25 (muted) to 0 dB; the version shows at the bottom.
	/// </summary>
	static void UISettings()
	{
		GameObject go = Window("UISettings");
		UISettings settings = Build.Add<UISettings>(go);
		settings.musicControl = Slider("Music", go, -25f, 0f);
		settings.soundEffectControl = Slider("Effects", go, -25f, 0f);
		settings.soundToggle = Build.Child<Toggle>("Sound", go);
		settings.musicControl.onValueChanged.AddListener(settings.SetMusicVolume);
		settings.soundEffectControl.onValueChanged.AddListener(settings.SetSoundEffectsVolume);
		settings.soundToggle.onValueChanged.AddListener(on => settings.SetSoundOnOff(settings.soundToggle));
		settings.appVersion = "1.0";
		settings.appVersionText = Build.Text("Version", go);
		Button("Close", go, settings, nameof(settings.CloseMenu));
	}

	/// <summary>
	/// The profile menu: a tab button and a panel for the profile (Google Play sign-in and
	/// achievements) and for the quests.
	/// </summary>
	static void UIProfile()
	{
		GameObject go = Window("UIProfile");
		UIProfile profile = Build.Add<UIProfile>(go);
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		GameObject tabs = Build.Obj("Tabs", go, true);
		Button("Profile", tabs, profile, nameof(profile.OpenProfileTab));
		Button("Quests", tabs, profile, nameof(profile.OpenQuestsTab));
		GameObject panels = Build.Obj("Panels", go, true);
		profile.ProfileTab = Build.Obj("Profile", panels, true);
		Button("SignIn", profile.ProfileTab, h, nameof(h.LoginToGPlay));
		Button("Achievements", profile.ProfileTab, h, nameof(h.OpenAchievementUI));
		profile.QuestsTab = Hide(Build.Obj("Quests", panels, true));
		Button("ShowQuests", profile.QuestsTab, h, nameof(h.ShowQuests));
		Button("Close", go, profile, nameof(profile.CloseMenu));
	}

	static void RewardedVideoMenu()
	{
		GameObject go = Window("RewardedVideoMenu");
		UIRewardedVideo menu = Build.Add<UIRewardedVideo>(go);
		Build.Text("Title", go, "Watch a video for free coins");
		menu.AmountText = Build.Text("Amount", go);
		menu.WatchButton = Button("Watch", go, menu, nameof(menu.Watch));
		Button("Close", go, menu, nameof(menu.CloseMenu));
	}

	static void UICapturePlanet()
	{
		GameObject go = Window("UICapturePlanet");
		CapturePlanet capture = Build.Add<CapturePlanet>(go);
		capture.infoText = Build.Text("Info", go);
		Button("Start", go, capture, nameof(capture.StartGame));
		Button("Planet", go, capture, nameof(capture.TapPlanet));
		Button("Close", go, capture, nameof(capture.Close));
	}

	static void PlanetPlayMenu()
	{
		GameObject go = Window("PlanetPlayMenu");
		PlanetPlayMenu menu = Build.Add<PlanetPlayMenu>(go);
		menu.StageNameText = Build.Text("Stage", go);
		menu.difficultyChooser = DifficultyChooser(go);
		menu.MessageText = Build.Text("Message", go);
		menu.PlayButton = Button("Play", go, menu, nameof(menu.Play));
		Button("Close", go, menu, nameof(menu.CloseMenu));
	}

	/// <summary>
	/// A drop-down: Current shows the chosen difficulty and opens List, whose buttons are named
	/// after the DifficultyLevel.name each one chooses.
	/// </summary>
	static DifficultyChooser DifficultyChooser(GameObject parent)
	{
		GameObject go = Build.Obj("Difficulty", parent, true);
		DifficultyChooser chooser = Build.Add<DifficultyChooser>(go);
		Button current = Button("Current", go, chooser, nameof(chooser.OpenCloseDropDown));
		chooser.DifficultyText = Build.Text("Text", current.gameObject);
		chooser.CurrentSelectedStatus = Build.Image("Status", current.gameObject);
		chooser.DropDownList = Hide(Build.Obj("List", go, true));
		chooser.NormalDifficultyButton = Difficulty(chooser, DifficultyLevel.name.Normal, out chooser.NormalDifficulty, out chooser.NormalDifficultyStatusIcon);
		chooser.HardDifficultyButton = Difficulty(chooser, DifficultyLevel.name.Hard, out chooser.HardDifficulty, out chooser.HardDifficultyStatusIcon);
		chooser.InsaneDifficultyButton = Difficulty(chooser, DifficultyLevel.name.Extreme, out chooser.InsaneDifficulty, out chooser.InsaneDifficultyStatusIcon);
		return chooser;
	}

	static Button Difficulty(DifficultyChooser chooser, DifficultyLevel.name level, out GameObject go, out Image status)
	{
		Button button = Build.Button(level.ToString(), chooser.DropDownList);
		go = button.gameObject;
		Call(button, chooser, nameof(chooser.SelectedDifficulty), go);
		status = Build.Image("Status", go);
		status.enabled = false;
		return button;
	}

	/// <summary>
	/// Developer access: the test level and a little XP; the other developer commands are called
	/// on its GeneralHelperMethods.
	/// </summary>
	static void TempTestAccess()
	{
		GameObject go = Window("TempTestAccess");
		GeneralHelperMethods h = Build.Add<GeneralHelperMethods>(go);
		Leave("TestLevel", go, h, nameof(h.LoadTestLevel));
		Button("GiveXP", go, h, nameof(h.GiveXP), null, "100");
		Button("Close", go, h, nameof(h.ReturnObjectToPool), go);
	}

	/// <summary>
	/// A popup or notification (UIPopUp): title, message and icon.
	/// </summary>
	static UIPopUp PopUp(string name)
	{
		UIPopUp popUp = Build.Add<UIPopUp>(Window(name));
		popUp.TitleText = Build.Text("Title", popUp.gameObject);
		popUp.MessageText = Build.Text("Message", popUp.gameObject);
		popUp.Icon = Build.Image("Icon", popUp.gameObject);
		return popUp;
	}
	#endregion

	#region Helpers
	/// <summary>
	/// A pooled UI item that callers place under their own parent.
	/// </summary>
	static GameObject Item(string name)
	{
		return Build.Prefab(name, Tags.GameTags.UI, true);
	}

	/// <summary>
	/// A pooled window with a canvas of its own.
	/// </summary>
	static GameObject Window(string name)
	{
		GameObject go = Item(name);
		Build.Add<Canvas>(go);
		return go;
	}

	static GameObject Hide(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A scroll list; its content object Items holds the entries.
	/// </summary>
	static ScrollRect List(string name, GameObject parent, out GameObject items)
	{
		ScrollRect scroll = Build.Child<ScrollRect>(name, parent);
		items = Build.Obj("Items", scroll.gameObject, true);
		return scroll;
	}

	static Slider Slider(string name, GameObject parent, float min, float max)
	{
		Slider slider = Build.Child<Slider>(name, parent);
		slider.minValue = min;
		slider.maxValue = max;
		return slider;
	}

	/// <summary>
	/// A button whose click calls the target's public method, as wired in the inspector.
	/// </summary>
	static Button Button(string name, GameObject parent, Component target, string method, UnityEngine.Object argument = null, string text = null)
	{
		Button button = Build.Button(name, parent);
		Call(button, target, method, argument, text);
		return button;
	}

	/// <summary>
	/// A button that returns its window to the pool and then calls the helper's method.
	/// </summary>
	static void Leave(string name, GameObject window, GeneralHelperMethods h, string method)
	{
		Call(Button(name, window, h, nameof(h.ReturnObjectToPool), window), h, method);
	}

	static void Call(Button button, Component target, string method, UnityEngine.Object argument = null, string text = null)
	{
		InspectorCall call = button.gameObject.AddComponent<InspectorCall>();
		call.target = target;
		call.method = method;
		call.argument = argument;
		call.text = text;
	}

	/// <summary>
	/// One persistent onClick call of a button, as the inspector keeps it: the target component,
	/// the method's name and its argument (an object, or a text for a string or number). Being
	/// fields, they are copied with the prefab and point into the copy; the copy's button gets the
	/// listener when it wakes. Several on one button run in the order they were added.
	/// </summary>
	class InspectorCall : MonoBehaviour
	{
		public Component target;
		public string method;
		public UnityEngine.Object argument;
		public string text;

		void Awake()
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0]
				: new object[] { argument != null ? argument : Convert.ChangeType(text, ps[0].ParameterType, CultureInfo.InvariantCulture) };
			Component t = target;
			GetComponent<Button>().onClick.AddListener(() => m.Invoke(t, args));
		}
	}
	#endregion
}
