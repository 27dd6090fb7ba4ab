/*
 * Runs the main menu scene with seeded balances and checks every menu action: plane choice,
 * upgrades, sound and music, shop tabs, purchases, the daily reward, the side menu and the Android
 * service calls. Each test starts from a fresh prefs file, where stars are 0, bombs 5 and lives 3.
 * The tests compare the AndroidJavaObject call log from a recorded length onward, and read
 * settings back from the prefs file with Game.Saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>The main menu: planes, upgrades, settings, shop, daily reward, navigation, services.</summary>
public class MenuTests : GameTest
{
	internal static MainMenuScript Menu() { return Game.Find<MainMenuScript>(); }

	// The upgrade button on a stat bar: attributeBarDef holds btUpgradeDef, and so on
	internal static ButtonEx Button(GameObject bar) { return bar.transform.FindChild("btUpgrade" + bar.name.Substring(12)).GetComponent<ButtonEx>(); }

	static ButtonEx[] Buttons(MainMenuScript m) { return new[] { m.attributeBarDef, m.attributeBarFire, m.attributeBarSpec }.Select(Button).ToArray(); }

	/// <summary>
	/// The fill of the bar's green image, from 0 to 1.
	/// </summary>
	static float Green(GameObject bar) { return Game.Child(bar, "Bar/green").GetComponent<Image>().fillAmount; }

	[Fact]
	public void MainMenuStartShowsBalancesSavedPlaneAndPlaysMenuMusic()
	{
		// Plane index 2 is Spike, so the scroll view opens on screen 2.
		Game.Start("MainMenu", () => { GameConstant.setStars(7); GameConstant.setNuclear(4); GameConstant.setCurrentSelectedAirCraft(2); });
		var m = Menu();
		Assert.Equal("7", m.lblStar.text);
		Assert.Equal("4", m.lblRocket.text);
		Assert.Equal("Spike", Game.Text(m.textPlaneName));
		Assert.Equal(2, m.horizontalScrollView.GetComponent<HorizontalScrollSnap>().CurrentScreen());
		Assert.Equal("mainmenu music", Game.Music());
	}

	[Fact]
	public void NextAndPreviousPlaneSaveTheChoiceAndLockUpgradesOfLockedPlanes()
	{
		// With levels up to 3 unlocked, Hurricane (index 1) is open and Spike (index 2) is still
		// locked.
		Game.Start("MainMenu", () => { GameConstant.setStars(5); GameConstant.unlockLevel(3); });
		var m = Menu();
		m.nextPlane();
		Assert.Equal("Hurricane", Game.Text(m.textPlaneName));
		Assert.Equal(1, GameConstant.getCurrentSelectedAirCraft());
		Assert.False(m.textUnlock.activeSelf);
		m.nextPlane();
		Assert.Equal("Spike", Game.Text(m.textPlaneName));
		Assert.Equal("Complete Level 4 to unlock.", Game.Text(m.textUnlock));
		Assert.True(m.textUnlock.activeSelf);
		Assert.All(Buttons(m), b => Assert.False(b.enabled));
		// Clicking a disabled upgrade button must spend none of the 5 stars.
		Button(m.attributeBarFire).gameObject.SendMessage("OnClick");
		Assert.Equal(5, GameConstant.getStars());
		m.previousPlane();
		Assert.Equal("Hurricane", Game.Text(m.textPlaneName));
		Assert.Equal(1, GameConstant.getCurrentSelectedAirCraft());
		Assert.All(Buttons(m), b => Assert.True(b.enabled));
	}

	[Fact]
	public void UpgradeButtonSpendsAStarToRaiseTheStat()
	{
		// Two stars, one upgrade: 1 star left, attackAdded 1, and the fire bar at 4/25 = 0.16.
		Game.Start("MainMenu", () => GameConstant.setStars(2));
		var m = Menu();
		Button(m.attributeBarFire).gameObject.SendMessage("OnClick");
		Assert.Equal(1, GameConstant.getStars());
		Assert.Equal("1", m.lblStar.text);
		Assert.Equal(1, GameConstant.getAttackAdded());
		Assert.Equal(4 / 25f, Green(m.attributeBarFire));
	}

	[Fact]
	public void UpgradeWithoutStarsShowsAToastAndSpendsNothing()
	{
		Game.Start("MainMenu");
		int mark = AndroidJavaObject.log.Count;
		// With 0 stars the only effect is one toast call; neither the stat nor the balance
		// changes.
		Button(Menu().attributeBarDef).gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { "ShowToastText(Sorry. You haven't enough stars for upgrade!)" }, Game.AndroidSince(mark));
		Assert.Equal(0, GameConstant.getDefAdded());
		Assert.Equal(0, GameConstant.getStars());
	}

	[Fact]
	public void SoundAndMusicSettingsAreSavedAndMusicStopsAndRestarts()
	{
		Game.Start("MainMenu");
		var m = Menu();
		m.clickSoundCheckBox();
		m.clickMusicCheckBox();
		// Game.Saved reads the value column of the prefs file, so both settings are checked as
		// written to disk.
		Assert.Equal("0", Game.Saved("sound"));
		Assert.Equal("0", Game.Saved("music"));
		Assert.Equal("stopped", Game.Music());
		Assert.True(m.tickMusic.transform.FindChild("Off").gameObject.activeSelf);
		m.clickMusicCheckBox();
		Assert.Equal("1", Game.Saved("music"));
		Assert.Equal("mainmenu music", Game.Music());
	}

	[Fact]
	public void ShopTabsShowTheirOwnBalance()
	{
		Game.Start("MainMenu", () => { GameConstant.setStars(4); GameConstant.setNuclear(6); GameConstant.setLife(2); });
		var m = Menu();
		// Joins the shop's info text and its icon's sprite name, for example "4 star icon".
		Func<string> shown = () => Game.Text(m.shop, "Info/Text") + " " + Game.Child(m.shop, "Info/Icon").GetComponent<Image>().sprite.name;
		m.StarShop();
		Assert.True(m.shop.activeSelf);
		Assert.Equal("4 star icon", shown());
		Assert.True(m.starTab.activeSelf);
		m.BompShop();
		Assert.Equal("6 bomb icon", shown());
		Assert.True(m.bompTab.activeSelf && !m.starTab.activeSelf);
		m.LifeShop();
		Assert.Equal("2 life icon", shown());
		Assert.True(m.lifeTab.activeSelf && !m.bompTab.activeSelf);
	}

	[Fact]
	public void UnpaidPurchaseCreditsNothingAndShowsAToast()
	{
		Game.Start("MainMenu");
		int mark = AndroidJavaObject.log.Count;
		// Without PayNextPurchaseForTest the purchase fails, and bombs stay at the fresh 5.
		MenuControl.instance.Buy9Bomp();
		Assert.Equal(5, GameConstant.getNuclear());
		Assert.Equal(new[] { "ShowToastText(Purchase failed. Nothing was charged.)" }, Game.AndroidSince(mark));
	}

	// Fresh balances: 0 stars, 5 bombs, 3 lives
	[Theory]
	[InlineData("Buy3star", 3, 5, 3)]
	[InlineData("Buy9Bomp", 0, 14, 3)]
	[InlineData("Buy20Life", 0, 5, 23)]
	public void PaidPurchaseCreditsItsItems(string handler, int stars, int bombs, int lives)
	{
		Game.Start("MainMenu");
		// Lets the next purchase succeed. From 0/5/3: Buy3star gives 3 stars, Buy9Bomp 5 + 9 = 14
		// bombs, Buy20Life 3 + 20 = 23 lives.
		Store.PayNextPurchaseForTest();
		typeof(MenuControl).GetMethod(handler).Invoke(MenuControl.instance, null);
		Assert.Equal(stars, GameConstant.getStars());
		Assert.Equal(bombs, GameConstant.getNuclear());
		Assert.Equal(lives, GameConstant.getLife());
	}

	[Fact]
	public void DailyRewardIsCollectedThenCountsDown()
	{
		Game.Start("MainMenu");
		var m = Menu();
		var reward = Game.Find<DailyReward>();
		Assert.Equal("Collect", reward.inforTime.text);
		// Opening the dialog collects the day-one gift: daysPlay becomes 1 and lives go from 3 to
		// 4.
		m.ShowRewardDialog();
		Assert.True(m.rewardDialog.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("daysPlay"));
		Assert.Equal("life +1", reward.item.sprite.name + " " + reward.numberGetReward.text);
		Assert.Equal(4, GameConstant.getLife());
		reward.thank();
		Engine.Run(2);
		Assert.False(m.rewardDialog.activeSelf);
		// After 2 s the next gift is 24 h minus 2 s away.
		Assert.Equal("23:59:58", reward.inforTime.text);
	}

	[Fact]
	public void BackKeyClosesTheDailyRewardSoTheGiftIsTakenOnce()
	{
		Game.Start("MainMenu");
		var m = Menu();
		m.ShowRewardDialog();
		// Escape closes the dialog. Reopening it gives nothing more: lives stay 4 and the
		// countdown still runs.
		Input.PressKey(KeyCode.Escape);
		Engine.Run(1);
		Assert.False(m.rewardDialog.activeSelf);
		m.ShowRewardDialog();
		Assert.Equal(4, GameConstant.getLife());
		Assert.Equal("23:59:59", Game.Find<DailyReward>().inforTime.text);
	}

	internal static void SaveLastGift(DateTime last)
	{
		// Stored as six integer keys, from the year down to the second.
		PlayerPrefs.SetInt("LastOpened_Year", last.Year); PlayerPrefs.SetInt("LastOpened_Month", last.Month); PlayerPrefs.SetInt("LastOpened_Day", last.Day);
		PlayerPrefs.SetInt("LastOpened_Hours", last.Hour); PlayerPrefs.SetInt("LastOpened_Minutes", last.Minute); PlayerPrefs.SetInt("LastOpened_Seconds", last.Second);
	}

	// Each visit asks the time again: a first answer an hour old must not stretch the wait
	[Fact]
	public void LaterMenuVisitCountsTheWaitFromTheCurrentTime()
	{
		DateTime last = DateTime.UtcNow.AddMinutes(-10);
		// Set before Start, so the menu sees a ready time service whose stored time is an hour
		// old.
		EZ_Time.isReady = true;
		EZ_Time.myDateTime = last.AddMinutes(-50);
		Game.Start("MainMenu", () => SaveLastGift(last));
		// The gift was 10 min ago, so the current time gives 23:49:xx; the hour-old value would
		// give 22:59:xx.
		Assert.StartsWith("23:49:", Game.Find<DailyReward>().inforTime.text);
	}

	[Fact]
	public void SideMenuClosesItselfAfterTenSecondsAndBackKeyTogglesExitDialog()
	{
		Game.Start("MainMenu");
		var m = Menu();
		Transform content = Game.Child(m.menu, "Mark/Content").transform;
		m.ShowMenu();
		// After 9 s the menu is still open at y = -114; by 10.5 s it has moved to 813.
		Engine.Run(9);
		Assert.Equal(-114, content.position.y, 1);
		Engine.Run(1.5f);
		Assert.Equal(813, content.position.y, 1);
		// The first Escape opens the exit dialog and the second closes it.
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(m.exitDialog.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.False(m.exitDialog.activeSelf);
	}

	[Fact]
	public void MenuStartTracksTheScreenHidesTheBannerAndSubmitsProgress()
	{
		// Recorded before Start, so the four start-up calls are included, in this order.
		int mark = AndroidJavaObject.log.Count;
		Game.Start("MainMenu");
		Assert.Equal(new[] { "AddOncreat(Home Screen)", "unshowads()", "checkpdate()", "AddScoreFromUnity(1, LEADERBOARD_TOP_LEVEL_UNLOCKED_ID)" }, Game.AndroidSince(mark));
	}

	[Theory]
	[InlineData("leaderboard", "ShowLeaderBoardAll()")]
	[InlineData("achievement", "showAchievementUnity()")]
	[InlineData("rate", "rate()")]
	[InlineData("shareConnect", "shareButton()")]
	[InlineData("moregame", "moregame()")]
	[InlineData("feedback", "EmailUs()")]
	[InlineData("showBanner", "showads()")]
	[InlineData("unShowbanner", "unshowads()")]
	public void MenuServiceHandlersReachAndroid(string handler, string call)
	{
		Game.Start("MainMenu");
		int mark = AndroidJavaObject.log.Count;
		typeof(MenuControl).GetMethod(handler).Invoke(MenuControl.instance, null);
		// Each handler makes exactly one Android call.
		Assert.Equal(new[] { call }, Game.AndroidSince(mark));
	}

	[Fact]
	public void LanguagePopupSetsTheLanguage()
	{
		Game.Start("MainMenu");
		try
		{
			Game.Find<UIPopupList>().value = "Vietnamese";
			// The popup's value sets Localization.language.
			Assert.Equal("Vietnamese", Localization.language);
		}
		finally { Localization.language = "English"; }
	}
}
