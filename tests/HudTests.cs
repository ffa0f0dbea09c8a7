/*
 * Drives the city level's HUD through the engine and checks what each button or callback leaves
 * behind: firing and weapon switching, rockets, store items, armour, health, pause, scene changes,
 * the rating prompt and the end panels. Most checks start from Playing so that time runs. Time
 * moves only through Engine.Step, so every timing assertion is read after an explicit step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    /// <summary>
    /// The hook runs before the first engine step, so store items or preferences it sets are in
    /// place when the level starts.
    /// </summary>
    static GamePlayUiController Playing(System.Action<GameController> beforeStart = null)
    {
        GamePlayUiController hud = Play.City(beforeStart);
        hud.TapToPlay();
        return hud;
    }

    [Fact]
    public void HeldFireShootsFromAlternateBarrelsEveryFifteenHundredthsUntilReleased()
    {
        GamePlayUiController hud = Playing();
        Animator camera = hud.playerDamageController.cameraAnimator;
        hud.Shoot(true);
        Assert.True(camera.GetBool("isFiring"));
        // Half a second of held fire is expected to give three bullets, one per 0.15 s, from the
        // left, right and left barrels, with the earliest already inactive.
        Engine.Step(0.5f);
        // Spawned keeps Engine.objects order, which these sequences read as firing order.
        bulletNormal[] bullets = Play.Spawned<bulletNormal>("bullet");
        Assert.Equal(new[] { true, false, true }, bullets.Select(bullet => bullet.transform.position.x < 0));
        Assert.Equal(new[] { false, true, true }, bullets.Select(bullet => bullet.gameObject.activeSelf));
        Assert.All(bullets, bullet => Assert.Equal(hud.weaponController.aimPoint.position, bullet.target));
        hud.Shoot(false);
        Assert.False(camera.GetBool("isFiring"));
        // A further half second after release must add no bullet and leave none active.
        Engine.Step(0.5f);
        Assert.Equal(3, Play.Spawned<bulletNormal>("bullet").Length);
        Assert.Empty(Play.InPlay("bullet"));
    }

    [Fact]
    public void ChangeWeaponSwapsModelsIconAndButtonsAndTheLauncherStopsHeldFire()
    {
        GamePlayUiController hud = Playing();
        WeaponController weapon = hud.weaponController;
        hud.Shoot(true);
        // Switching while fire is held shows the launcher and clears the firing flag, so the step
        // below spawns nothing.
        hud.ChangeWeapon();
        Assert.Equal((false, true, false, true), (weapon.mgModel.activeSelf, weapon.rlModel.activeSelf, hud.mgBtn.activeSelf, hud.rlBtn.activeSelf));
        // Sprite 0 goes with the launcher and sprite 1 with the machine gun.
        Assert.Equal(hud.change_btn_texs[0], hud.ChangeWeaponImage.sprite);
        Assert.False(hud.playerDamageController.cameraAnimator.GetBool("isFiring"));
        Engine.Step(0.5f);
        Assert.Empty(Play.Spawned<bulletNormal>("bullet"));
        hud.ChangeWeapon();
        Assert.Equal((true, false, true, false), (weapon.mgModel.activeSelf, weapon.rlModel.activeSelf, hud.mgBtn.activeSelf, hud.rlBtn.activeSelf));
        Assert.Equal(hud.change_btn_texs[1], hud.ChangeWeaponImage.sprite);
    }

    [Fact]
    public void RocketsSpendLevelMissilesBeforeSavedOnesAndPromptTheStoreAtNone()
    {
        // One saved missile plus the level's two gives three rockets. After two shots the saved
        // count is still 1, the third shot spends it, and the fourth opens the store prompt
        // instead of firing.
        GamePlayUiController hud = Playing(game => game.storeManager.GiveMissile(1));
        StoreManager store = GameController.Instance.storeManager;
        hud.RLShoot();
        hud.RLShoot();
        Assert.Equal((1, "1"), (store.GetMissileCount(), hud.missileText.text));
        hud.RLShoot();
        Assert.Equal((0, "0"), (store.GetMissileCount(), hud.missileText.text));
        Assert.False(hud.storePopUp.activeSelf);
        hud.RLShoot();
        Assert.Equal(3, Play.Spawned<bulletNormal>("rocket").Length);
        Assert.True(hud.storePopUp.activeSelf);
    }

    [Fact]
    public void AMediPackHealsFullyPlaysTheSoundAndWithNoneTheStoreIsPrompted()
    {
        GamePlayUiController hud = Playing(game => game.storeManager.GiveMediPack(1));
        // Reporting 40 damage first makes the heal to 100 observable.
        hud.playerDamageController.overall_damage = 40;
        hud.health_changes(40);
        hud.MediPackTapped();
        Assert.Equal(("100", "0", 0), (hud.healthText.text, hud.mediText.text, GameController.Instance.storeManager.GetMediPackCount()));
        Assert.True(GameController.Instance.soundController.storeProductSound.isPlaying);
        Assert.False(hud.storePopUp.activeSelf);
        hud.MediPackTapped();
        Assert.True(hud.storePopUp.activeSelf);
    }

    [Fact]
    public void AnAirStrikeSendsAJetFacingThePlayerAndWithNoneTheStoreIsPrompted()
    {
        GamePlayUiController hud = Playing(game => game.storeManager.GiveAirStrike(1));
        hud.AirStrikePackTapped();
        // The jet starts 10 units along -x and 2 below the player. A yaw of 90 degrees points its
        // z axis along +x, back toward the player.
        Transform jet = Play.InPlay("jet").Single().transform;
        Assert.Equal(hud.playerDamageController.transform.position + new Vector3(-10, -2, 0), jet.position);
        Assert.Equal(90, jet.eulerAngles.y, 3);
        Assert.Equal("0", hud.airStrikeText.text);
        // With no air strike left, no second jet appears.
        hud.AirStrikePackTapped();
        Assert.Single(Play.InPlay("jet"));
        Assert.True(hud.storePopUp.activeSelf);
    }

    [Fact]
    public void TheSelectedArmourIsUsedUpAndItsBarDrainsThenHides()
    {
        GamePlayUiController hud = Playing(game => PlayerPrefs.SetInt("selectedArmour", 1));
        Assert.True(hud.armourBtn.activeSelf);
        hud.ArmourPackTapped();
        // Using the armour grants 100 points, sets the selection to -1 and swaps the button for a
        // full bar.
        Assert.Equal((100, -1), (hud.playerDamageController.armourPoints, GameController.Instance.storeManager.GetSelectedArmour()));
        Assert.Equal((true, 1f, false), (hud.armourHealthBar.activeSelf, hud.armourhealthBarImage.fillAmount, hud.armourBtn.activeSelf));
        hud.ShowArmourHealthBar(0.5f);
        Assert.Equal((true, 0.5f), (hud.armourHealthBar.activeSelf, hud.armourhealthBarImage.fillAmount));
        // Once the bar is at 0, a tap with nothing selected leaves it hidden and empty.
        hud.ShowArmourHealthBar(0);
        hud.ArmourPackTapped();
        Assert.Equal((false, 0f), (hud.armourHealthBar.activeSelf, hud.armourhealthBarImage.fillAmount));
    }

    [Fact]
    public void HealthIsClampedNegativeDamageIsShieldAndTheHitEffectFadesInTwoThirdsOfASecond()
    {
        GamePlayUiController hud = Playing();
        // The argument is total damage, and 100 minus it is shown, clamped to 0..100: -20 gives
        // 120, shown as 100; 130 gives -30, shown as 0; 30 gives 70.
        hud.health_changes(-20);
        Assert.Equal("100", hud.healthText.text);
        hud.health_changes(130);
        Assert.Equal("0", hud.healthText.text);
        hud.health_changes(30);
        Assert.Equal("70", hud.healthText.text);
        hud.ShowHitEffect();
        // Alpha 0.1 at 0.6 s fits a linear fade from 1 over two thirds of a second. By 0.7 s the
        // effect is hidden and alpha is back at 1.
        Engine.Step(0.6f);
        Assert.True(hud.hitEffect.gameObject.activeSelf);
        Assert.Equal(0.1f, hud.hitEffect.color.a, 3);
        Engine.Step(0.1f);
        Assert.False(hud.hitEffect.gameObject.activeSelf);
        Assert.Equal(1, hud.hitEffect.color.a);
    }

    [Fact]
    public void PauseFreezesTimeAndHidesTheCrossHairAndResumeRestoresTime()
    {
        GamePlayUiController hud = Playing();
        // A timeScale of 0 also holds back coroutines waiting on WaitForSeconds, since they count
        // scaled time.
        hud.PausePress();
        Assert.Equal((true, 0f, false), (hud.pausePanel.activeSelf, Time.timeScale, hud.inGameGUi.crossHair.activeSelf));
        hud.GetComponent<BaseUi>().Resume();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayOpensTheLevelAfreshAndHomeTheMainMenuEachWithItsAd()
    {
        Engine.Reset();
        Scenes.Setup();
        Engine.OpenScene("MainMenu");
        Engine.Step(0.02f);
        Engine.OpenScene("Env 1 city");
        Engine.Step(0.1f);
        GamePlayUiController hud = GameController.Instance.uiController;
        hud.TapToPlay();
        hud.PausePress();
        Assert.Contains("ad placement: replay", Play.Output(hud.GetComponent<BaseUi>().Replay));
        // The new scene replaces the old one only on the next step. After that, the old HUD tests
        // false through UnityEngine.Object's bool conversion.
        Assert.Equal(1, Time.timeScale);
        Engine.Step(0.02f);
        Assert.False(hud);
        Assert.True(GameController.Instance.uiController.tapToPlayPanel.activeSelf);
        Assert.Contains("ad placement: main menu", Play.Output(GameController.Instance.uiController.GetComponent<BaseUi>().Home));
        Engine.Step(0.02f);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void EveryFourthCompletionAsksForARatingUntilThePlayerSaysYesAndAGameOverAfterIsIgnored()
    {
        GamePlayUiController hud = Playing();
        // Three completions show the level-up panel without the rating prompt, and the fourth
        // brings it up.
        hud.GameComplete();
        hud.GameComplete();
        hud.GameComplete();
        Assert.Equal((true, false, false), (hud.levelUpPanel.activeSelf, hud.rateusPOPup.activeSelf, hud.inGameGUi.controls.activeSelf));
        hud.GameComplete();
        Assert.True(hud.rateusPOPup.activeSelf);
        Assert.Contains("OpenURL", Play.Output(hud.rateYes));
        hud.rateNo();
        // After the answers the preference reads Yes, and four more completions raise no prompt.
        Assert.Equal("Yes", PlayerPrefs.GetString("YesRated"));
        for (int completion = 0; completion < 4; completion++)
        {
            hud.GameComplete();
        }
        Assert.False(hud.rateusPOPup.activeSelf);
        // Once the level is complete, a game over shows no fail panel, and the next test checks
        // the reverse.
        hud.GameOver();
        Assert.False(hud.levelFailPanel.activeSelf);
    }

    [Fact]
    public void GameOverShowsTheFailPanelIgnoresALaterCompletionAndGivesAFailMessage()
    {
        GamePlayUiController hud = Playing();
        hud.GameOver();
        Assert.Equal((true, false), (hud.levelFailPanel.activeSelf, hud.inGameGUi.crossHair.activeSelf));
        hud.GameComplete();
        Assert.False(hud.levelUpPanel.activeSelf);
        Assert.NotEqual("Value Is Null", GameController.Instance.currentLevel.getRandomfailedString());
    }

    [Fact]
    public void TheStorePromptPausesYesOpensTheStoreAndNoResumes()
    {
        GamePlayUiController hud = Playing();
        hud.OpenStorePopUp();
        Assert.Equal((0f, false, true), (Time.timeScale, hud.inGameGUi.crossHair.activeSelf, hud.storePopUp.activeSelf));
        // StoreYes shows the store fully visible but keeps time frozen; StoreNo restores time and
        // the cross-hair.
        hud.StoreYes();
        Assert.Equal((true, 1f, false, 0f), (hud.storeObj.activeSelf, hud.storeObj.GetComponent<CanvasGroup>().alpha, hud.storePopUp.activeSelf, Time.timeScale));
        hud.OpenStorePopUp();
        hud.StoreNo();
        Assert.Equal((1f, true, false), (Time.timeScale, hud.inGameGUi.crossHair.activeSelf, hud.storePopUp.activeSelf));
    }

    [Fact]
    public void TheSensitivitySliderIsSaved()
    {
        // The value is saved on change, without tapping to play.
        Play.City().sliderSensitivity.value = 0.7f;
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("sensitivityValue"));
    }

    [Fact]
    public void TheGenericPopUpShowsItsTitleAndTextAndHides()
    {
        GamePlayUiController hud = Playing();
        hud.EnableGenericPopUp("Title", "Text");
        Assert.Equal(("Title", "Text", true, false), (hud.genericTitle.text, hud.genericDesc.text, hud.genericPopUp.activeSelf, hud.inGameGUi.crossHair.activeSelf));
        hud.DisableGenericPouUp();
        Assert.False(hud.genericPopUp.activeSelf);
    }

    [Fact]
    public void RemainingEnemiesShowAsCurrentOverTotal()
    {
        GamePlayUiController hud = Play.City();
        hud.ShowRemainingEnemies(3, 7);
        Assert.Equal("3/7", hud.remainingEnemiesText.text);
    }

    [Fact]
    public void TheFireButtonSetsCanTouch()
    {
        GamePlayUiController hud = Play.City();
        // canTouch follows the fire button: true while pressed, false after release.
        hud.PressDown();
        Assert.True(GameController.Instance.canTouch);
        hud.PressUp();
        Assert.False(GameController.Instance.canTouch);
    }

    [Fact]
    public void LevelMissilesSetTheLevelPartOfTheTotalAndShowMissileCountShowsACount()
    {
        GamePlayUiController hud = Playing();
        // Setting the level's part to 4, with none saved, gives 4, and one rocket leaves 3.
        // ShowMissileCount only sets the text.
        hud.LevelMissiles(4);
        hud.RLShoot();
        Assert.Equal("3", hud.missileText.text);
        hud.ShowMissileCount(9);
        Assert.Equal("9", hud.missileText.text);
    }
}
