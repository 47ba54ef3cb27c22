/*
 * Checks the start button and the HUD controller by building them in an empty scene, setting
 * GlobalParam fields, stepping frames with Run and reading label texts, active flags, animations
 * and played sounds. Hud wires a GUIController with a 3 s combo window, a 1 s popup time and combo
 * sound clip 5, and starts its popups hidden.
 */
using UnityEngine;
using Xunit;

// The start button and the HUD: title, play, combo, treasure bonus and game end
public class HudTests : SceneTest
{
	/// <summary>
	/// Returns the label's object because the HUD fields hold GameObjects; passing false starts a
	/// popup hidden so a test can see it appear.
	/// </summary>
	static GameObject Label(bool active = true)
	{
		UILabel label = Make<UILabel>("Label");
		label.gameObject.SetActive(active);
		return label.gameObject;
	}

	static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

	GUIController Hud()
	{
		Sound();
		GUIController hud = Make<GUIController>("GUI");
		// Sound has to run first, or FindWithTag finds no SoundController.
		hud.soundController = GameObject.FindWithTag("SoundController");
		hud.conboTime = 3f;
		hud.ShowTime = 1f;
		hud.comboAudio = 5;
		hud.scoreLabel = Label();
		hud.timeLabel = Label();
		hud.distanceLabel = Label();
		hud.haveGoldObj = Label();
		hud.TitleGoldObj = Label();
		hud.TitleBestScoreObj = Label();
		hud.comboObj = Make<Animation>("Combo").gameObject;
		hud.comboObj.SetActive(false);
		hud.comboText = Label();
		hud.comboText.AddComponent<Animation>();
		hud.AddGoldText = Label(false);
		hud.AddTimeText = Label(false);
		hud.bunasText = hud.bunasObj = Label(false);
		hud.missileTarget = Label(false);
		return hud;
	}

	[Theory]
	[InlineData(false, GlobalParam.STEP.TURTREAL)]
	[InlineData(true, GlobalParam.STEP.GAMESTANDBY)]
	public void StartButtonShowsTutorialOnFirstPlayElseGoesToStandby(bool saved, GlobalParam.STEP step)
	{
		// With no saved key the button takes the first-play path.
		if (saved) PlayerPrefs.SetInt("trutreal", 1);
		Make<StepController>("StepController");
		GameStart button = Make<GameStart>("StartButton");
		button.tyutorealObj = Label(false);
		Run(1);

		button.GameStartButton();
		// The click alone leaves the step at TITLE; the new step is seen only after the next
		// frame.
		Assert.Equal(GlobalParam.STEP.TITLE, GlobalParam.nowStep);
		Run(1);
		Assert.Equal(step, GlobalParam.nowStep);
		Assert.Equal(!saved, button.tyutorealObj.activeSelf);
	}

	[Theory]
	[InlineData(false, "0")]
	[InlineData(true, "42")]
	public void TitleShowsMoneyAndSavedBestScore(bool saved, string best)
	{
		if (saved) PlayerPrefs.SetInt("BestScore", 42);
		GlobalParam.money = 120;
		GUIController hud = Hud();
		Run(1);
		Assert.Equal("120", Text(hud.TitleGoldObj));
		Assert.Equal(best, Text(hud.TitleBestScoreObj));
	}

	[Fact]
	public void HudShowsTimeDistanceScoreMoneyAndMissileTarget()
	{
		GUIController hud = Hud();
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		GlobalParam.gameTime = 12.34f;
		GlobalParam.distance = 56.7f;
		GlobalParam.money = 30;
		Run(1);
		// 12.34 shows as 12:34 and 56.7 as 56m, so the distance is cut down, not rounded.
		Assert.Equal("12:34", Text(hud.timeLabel));
		Assert.Equal("56m", Text(hud.distanceLabel));
		Assert.Equal("0", Text(hud.scoreLabel));
		Assert.Equal("30", Text(hud.haveGoldObj));
		Assert.False(hud.missileTarget.activeSelf);

		// destroyCount 3 is above missileMaxCount 2, which brings up the missile target.
		GlobalParam.destroyCount = 3;
		GlobalParam.missileMaxCount = 2;
		Run(1);
		Assert.Equal("3", Text(hud.scoreLabel));
		Assert.True(hud.missileTarget.activeSelf);
	}

	[Fact]
	public void ComboCountsEachHitAndEndsWhenItsWindowRunsOut()
	{
		GUIController hud = Hud();
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		// A rise in destroyCount between frames counts as a hit, so 1 then 2 makes a combo of 2.
		GlobalParam.destroyCount = 1;
		Run(1);
		GlobalParam.destroyCount = 2;
		Run(1);
		Assert.Equal(2, GlobalParam.conboCount);
		Assert.Equal(2, GlobalParam.maxComboCount);
		Assert.True(hud.comboObj.activeSelf);
		Assert.Equal("2", Text(hud.comboText));

		// window 3 - 0.2 s, of which 0.1 s ran in the hit's frame
		Run(1, 2.65f);
		// 0.1 + 2.65 = 2.75 s is still inside the 2.8 s window; the next 0.1 s reaches 2.85 and
		// ends the combo.
		Assert.Equal(2, GlobalParam.conboCount);
		Run(1);
		Assert.Equal(0, GlobalParam.conboCount);
		Assert.True(hud.comboObj.GetComponent<Animation>().IsPlaying("ComboOutAnimation"));
		Run(1, 1f);
		Assert.False(hud.comboObj.activeSelf);
	}

	[Fact]
	public void EveryFifthHitPaysMoneyAndTimeThenComboResetsItsLook()
	{
		GUIController hud = Hud();
		UILabel comboNum = hud.comboText.GetComponent<UILabel>();
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		// Going from 29 to 30 is a fifth hit: money 30 × 30 / 5 = 180 and +3 time, yet gameTime
		// stops at 60 though 58.5 + 3 passes it.
		GlobalParam.conboCount = 29;
		GlobalParam.gameTime = 58.5f;
		GlobalParam.destroyCount = 1;
		Run(1);
		Assert.Equal(30 * 30 / 5, GlobalParam.money);
		Assert.Equal(60f, GlobalParam.gameTime);
		Assert.Equal("+180 Money", Text(hud.AddGoldText));
		Assert.Equal("+3 Time", Text(hud.AddTimeText));
		Assert.Equal(21, comboNum.fontSize);
		Assert.NotEqual(new Color(1f, 1f, 1f), comboNum.color);
		Assert.True(hud.comboText.GetComponent<Animation>().IsPlaying("ComboUpAnimation"));
		Assert.True(Played(5));

		// the window is at most 2 s shorter: 1 s, of which 0.1 s ran in the hit's frame
		Run(1, 0.85f);
		// At 0.95 s the combo and popups stay; at 1.05 s, past both the window and ShowTime, all
		// go.
		Assert.Equal(30, GlobalParam.conboCount);
		Assert.True(hud.AddGoldText.activeSelf);
		Run(1);
		Assert.Equal(0, GlobalParam.conboCount);
		Assert.False(hud.AddGoldText.activeSelf);
		Assert.False(hud.AddTimeText.activeSelf);
		Run(1, 1f);
		// One second after the combo ends the text is back to size 16 and white.
		Assert.Equal(16, comboNum.fontSize);
		Assert.Equal(new Color(1f, 1f, 1f), comboNum.color);
	}

	[Fact]
	public void RewardWhileItsPopupShowsKeepsItUpForAnotherShowTime()
	{
		GUIController hud = Hud();
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		GlobalParam.conboCount = 9;
		GlobalParam.destroyCount = 1;
		// Combo 10 pays here and combo 15 pays 0.5 s later; 0.8 s after that the popups still
		// show, though 1.3 s have passed since the first reward.
		Run(1, 0.5f);
		GlobalParam.conboCount = 14;
		GlobalParam.destroyCount = 2;
		Run(2, 0.4f);
		Assert.True(hud.AddGoldText.activeSelf);
		Assert.True(hud.AddTimeText.activeSelf);
	}

	[Fact]
	public void TreasureShowsBonusAndHidesItTwoSecondsLater()
	{
		GUIController hud = Hud();
		Run(1);
		// The bonus sets GlobalParam.bunas to 500 and shows its label for 2 s: it stays at 1.9 s
		// and is gone at 2.1 s.
		hud.gameObject.SendMessage("ShowTrejearBunas");
		Assert.Equal("+500 Bonus", Text(hud.bunasObj));
		Assert.True(hud.bunasObj.activeSelf);
		Assert.Equal(500, GlobalParam.bunas);
		Run(1, 1.9f);
		Assert.True(hud.bunasObj.activeSelf);
		Run(1, 0.2f);
		Assert.False(hud.bunasObj.activeSelf);
	}

	[Fact]
	public void GameEndHidesMissileTargetAndCombo()
	{
		GUIController hud = Hud();
		hud.missileTarget.SetActive(true);
		hud.comboObj.SetActive(true);
		// GAMEEND hides the missile target at once and lets the combo play out for a second before
		// hiding it.
		GlobalParam.nowStep = GlobalParam.STEP.GAMEEND;
		Run(1);
		Assert.False(hud.missileTarget.activeSelf);
		Assert.True(hud.comboObj.GetComponent<Animation>().IsPlaying("ComboOutAnimation"));
		Run(1, 1f);
		Assert.False(hud.comboObj.activeSelf);
	}
}
