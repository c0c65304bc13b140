/*
 * Drives the whole game from a fresh start on a preferences file of each test's own. It presses
 * GUI buttons with classHost.Tap at screen points, passes time with classHost.Wait, and tilts or
 * holds the joystick. Results are read from the gun's public fields, from the textures and labels
 * the last frame drew, from the clip names AudioSource kept, and from the preferences. Shoot is
 * the shared step that several tests use to score hits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game, played through the host's own setup and input steps.
public class GameTests
{
    // Reloads if empty, waits for the raised target, aims and fires; the bullet lands.
    static void Shoot(classGun gun, float yaw, float pitch)
    {
        // The starting gun holds one round, as ReloadRefillsTheMagazineAfterTheReloadTime shows,
        // so every shot after the first needs the reload tap.
        if (gun.magazineAmmo == 0) classHost.Tap(730, 240);
        // Waits for the gun to finish firing or reloading, for the first plate to be healed back
        // to Target2 and for the target to be at least 1 up. Only then does the shot meet a live
        // plate.
        Play.Until(() => !gun.isBusy && Play.Find("Target_Metal_White").tag == "Target2" && Play.Find("Target").transform.position.y >= 1);
        gun.angleHor = yaw;
        gun.angleVert = pitch;
        classHost.Tap(720, 400);
        // 0.2 s lets the hit land before the caller reads the score.
        classHost.Wait(0.2f);
    }

    static float Yaw(classGun gun) { return gun.transform.rotation.eulerAngles.y; }
    static float Pitch(classGun gun) { return gun.transform.rotation.eulerAngles.x; }

    [Fact]
    public void StartShowsTheMainMenuWithSavedProgress()
    {
        // The preference line unlocks level 2, so the level menu shows its button unlocked.
        classGun gun = Play.Start("isLevel_2_unlocked=1");
        Assert.True(Play.Drawn("MainBG") && Play.Drawn("btnPlay") && Play.Drawn("btnOptions") && Play.Drawn("btnStore") && Play.Drawn("btnExit"));
        classHost.Tap(400, 150);
        Assert.True(Play.Drawn("btnTarget2"));
        Assert.False(Play.Drawn("btnTargetLocked2"));
    }

    [Fact]
    public void OptionsChooseTheControlAndSensitivityAndBackSavesThem()
    {
        classGun gun = Play.Start();
        Assert.Equal(0, gun.joystickOn);
        classHost.Tap(400, 270);
        classHost.Tap(400, 130);
        Assert.Equal(1, gun.joystickOn);
        // The three sensitivity buttons give 0.4, 1 and, as the saved value later shows, 2.4.
        classHost.Tap(245, 380);
        Assert.Equal(0.4f, gun.sensetivity);
        classHost.Tap(400, 380);
        Assert.Equal(1f, gun.sensetivity);
        classHost.Tap(400, 250);
        Assert.Equal(0, gun.joystickOn);
        classHost.Tap(400, 130);
        classHost.Tap(555, 380);
        // Control and sensitivity stay on the gun until Back. Before it the file still holds 0 for
        // the joystick; after it, 1 and 2.4.
        Assert.Equal(0, PlayerPrefs.GetInt("isJoistickOn"));
        classHost.Tap(730, 420);
        Assert.True(gun.firstMenuOn && !gun.optionsMenuOn);
        Assert.Equal(1, PlayerPrefs.GetInt("isJoistickOn"));
        Assert.Equal(2.4f, PlayerPrefs.GetFloat("Sensetivity"));
    }

    [Fact]
    public void LevelSelectShowsLockedLevelsAndPagesWithinOneToFour()
    {
        classGun gun = Play.Start();
        classHost.Tap(400, 150);
        Assert.True(Play.Drawn("btnTarget1") && Play.Drawn("btnTargetLocked2") && Play.Drawn("btnTargetLocked3"));
        // Level 2 is locked, so its tap neither leaves the menu nor starts loading.
        classHost.Tap(400, 250);
        Assert.True(gun.targetMenuOn && !gun.isLoading);
        // Paging holds between 1 and 4: left on page 1 stays on 1, and four right taps from 1 end
        // on 4, not 5.
        classHost.Tap(100, 240);
        Assert.Equal(1, gun.targetPageNumber);
        for (int page = 0; page < 4; page++) classHost.Tap(700, 240);
        Assert.Equal(4, gun.targetPageNumber);
        Assert.True(Play.Drawn("btnTargetLocked12"));
        classHost.Tap(100, 240);
        Assert.Equal(3, gun.targetPageNumber);
        classHost.Tap(730, 420);
        Assert.True(gun.firstMenuOn && !gun.targetMenuOn);
    }

    [Fact]
    public void PlayLevelLoadsThenRunsTheCountdownWithTheGunRaised()
    {
        classGun gun = Play.Start();
        classHost.Tap(400, 150);
        classHost.Tap(400, 130);
        Assert.True(Play.Drawn("loadingBG"));
        Assert.Contains("Loading...", Play.Labels());
        classHost.Wait(3);
        // After 3 s the level is playing. The labels are time left 59, score 0, "of" and 50, and
        // two seconds later the timer reads 57.
        Assert.Equal(new[] { "59", "0", "of", "50" }, Play.Labels());
        Assert.Equal(gun.textureYscopeOn, gun.textureY);
        Assert.Single(Object.FindObjectsOfType(typeof(classTarget)));
        classHost.Wait(2);
        Assert.Equal("57", Play.Labels()[0]);
    }

    [Fact]
    public void TiltAndJoystickTurnTheGunWithinItsLimits()
    {
        classGun gun = Play.Start();
        Play.Level1();
        // Half a second of small tilt turns the gun to yaw 4. Two seconds of large tilt reaches
        // the limits, yaw -18 and pitch 18.
        classHost.Tilt(0.2f, -0.6f);
        classHost.Wait(0.5f);
        Assert.Equal(4, Yaw(gun), 0.01);
        classHost.Tilt(-1, -1.6f);
        classHost.Wait(2);
        Assert.Equal(-18, Yaw(gun));
        Assert.Equal(18, Pitch(gun));
        // Restarting with the joystick preference, holding the joystick point turns the gun
        // instead. Long holds toward two corners reach yaw 18 and pitch -10.
        gun = Play.Start("isJoistickOn=1");
        Play.Level1();
        classHost.Hold(170, 390, 0.5f);
        classHost.Wait(0.5f);
        Assert.InRange(Yaw(gun), 6, 7);
        classHost.Hold(170, 390, 3);
        classHost.Hold(90, 310, 3);
        Assert.Equal(18, Yaw(gun));
        Assert.Equal(-10, Pitch(gun));
    }

    [Fact]
    public void FireScoresPlatesAndHostageLeavesExplosionsAndClicksWhenEmpty()
    {
        classGun gun = Play.Start();
        Play.Level1();
        // Score trace: the plate at 0,0 gives 20, pitch -3.4 adds 10 for 30, and yaw 11.3 takes 20
        // for 10 and draws BGred. Pitch 10 scores nothing and leaves one explosion sprite that is
        // gone within 1 s.
        Shoot(gun, 0, 0);
        Assert.Equal(new[] { "soundFireSlots1", "soundHitMetal" }, AudioSource.played.TakeLast(2));
        Assert.Equal(0, gun.magazineAmmo);
        Assert.True(gun.angleVert < 0);
        Assert.Equal(20, gun.pointsScoredTotal);
        Assert.Equal("Target0", Play.Find("Target_Metal_White").tag);
        Assert.Equal(1, Play.Find("Target_Metal_White").transform.GetComponent<Renderer>().material.color.a);
        // Firing with an empty magazine plays click and does not shoot.
        classHost.Tap(720, 400);
        Assert.Equal("click", AudioSource.played.Last());
        classHost.Wait(1.5f);
        // The hit sends the target below -1, which is why Shoot waits for it to rise again.
        Assert.True(Play.Find("Target").transform.position.y < -1);
        Shoot(gun, 0, -3.4f);
        Assert.Equal(30, gun.pointsScoredTotal);
        Shoot(gun, 11.3f, 0);
        Assert.Equal(10, gun.pointsScoredTotal);
        Assert.True(Play.Drawn("BGred"));
        Shoot(gun, 0, 10);
        Assert.Equal(10, gun.pointsScoredTotal);
        Assert.Single(Object.FindObjectsOfType(typeof(classSpriteAnim)));
        classHost.Wait(1);
        Assert.Empty(Object.FindObjectsOfType(typeof(classSpriteAnim)));
    }

    [Fact]
    public void ReloadRefillsTheMagazineAfterTheReloadTime()
    {
        classGun gun = Play.Start();
        Play.Level1();
        classHost.Tap(720, 400);
        classHost.Wait(0.2f);
        Assert.Equal(0, gun.magazineAmmo);
        // Reload plays its sound at once but refills only between 1 and 2 s later, and then the
        // gun is no longer busy.
        classHost.Tap(730, 240);
        Assert.Equal("soundReloadSlots1", AudioSource.played.Last());
        classHost.Wait(1);
        Assert.Equal(0, gun.magazineAmmo);
        classHost.Wait(1);
        Assert.Equal(1, gun.magazineAmmo);
        Assert.False(gun.isBusy);
    }

    [Fact]
    public void BagTakesAnUnlockedGunWithItsMagazineAndScopeButNotALockedOne()
    {
        classGun gun = Play.Start("isGun_8_unlocked=1");
        Play.Level1();
        classHost.Tap(60, 60);
        Assert.True(gun.bagOn && Play.Drawn("btnGun1") && Play.Drawn("btnGunLocked2"));
        // Tapping gun 1, already held, leaves the bag open.
        classHost.Tap(400, 230);
        Assert.True(gun.bagOn);
        Assert.Equal(1, gun.gunType);
        // Five right taps end on page 5, which shows the locked gun 15. Two left taps then reach
        // the page with the unlocked gun 8.
        for (int page = 0; page < 5; page++) classHost.Tap(700, 230);
        Assert.Equal(5, gun.pageNumber);
        Assert.True(Play.Drawn("btnGunLocked15"));
        classHost.Tap(100, 230);
        classHost.Tap(100, 230);
        Assert.True(Play.Drawn("btnGun8"));
        classHost.Tap(400, 230);
        Assert.False(gun.bagOn);
        // The bag closes at once, but the switch completes within 3.2 s. Gun 8 comes with 20
        // rounds, its sight, the scope camera at 0.21 and a field of view of 2.2.
        classHost.Wait(3.2f);
        Assert.Equal(8, gun.gunType);
        Assert.Equal(20, gun.magazineAmmo);
        Assert.True(Play.Drawn("gunSight8"));
        Assert.Equal(0.21f, gun.childScopeScript.GetComponent<Camera>().rect.y, 3);
        Assert.Equal(2.2f, gun.childScopeScript.GetComponent<Camera>().fov);
    }

    [Fact]
    public void PauseHoldsTheCountdownAndItsMenuRepeatsOptionsAndLeaves()
    {
        classGun gun = Play.Start();
        Play.Level1();
        // (730, 60) toggles pause, and the countdown holds while paused.
        classHost.Tap(730, 60);
        Assert.True(classGun.isPaused && Play.Drawn("textGamePaused"));
        int left = gun.timeLeft;
        classHost.Wait(3);
        Assert.Equal(left, gun.timeLeft);
        classHost.Tap(730, 60);
        classHost.Wait(2);
        Assert.False(classGun.isPaused);
        Assert.True(gun.timeLeft < left);
        classHost.Tap(730, 60);
        // The pause menu opens the same options, and the sensitivity chosen there is saved on Back
        // as from the main menu.
        classHost.Tap(400, 356);
        Assert.True(gun.ingameOptionsMenuOn);
        classHost.Tap(555, 365);
        classHost.Tap(730, 420);
        Assert.False(gun.ingameOptionsMenuOn);
        Assert.Equal(2.4f, PlayerPrefs.GetFloat("Sensetivity"));
        // (554, 356) restarts the level: 3 s later play has resumed with the timer back at 59.
        classHost.Tap(554, 356);
        classHost.Wait(3);
        Assert.False(classGun.isPaused);
        Assert.Equal(59, gun.timeLeft);
        classHost.Tap(730, 60);
        // (249, 356) leaves for the main menu.
        classHost.Tap(249, 356);
        classHost.Wait(2);
        Assert.True(gun.mainMenuOn && gun.firstMenuOn && Play.Drawn("btnPlay"));
    }

    [Fact]
    public void LevelCompletePassesOnPointsUnlockingTheNextAndFailsOnTime()
    {
        classGun gun = Play.Start();
        Play.Level1();
        // Three plate hits at 20 make 60, past the 50 shown. The level passes, level 2 is unlocked
        // in the preferences and gun 2 is offered.
        for (int shot = 0; shot < 3; shot++) Shoot(gun, 0, 0);
        classHost.Wait(2);
        Assert.True(gun.completeOn && gun.levelPassed);
        Assert.True(Play.Drawn("textGoodJob") && Play.Drawn("btnGun2") && Play.Drawn("textYou"));
        Assert.Equal(1, PlayerPrefs.GetInt("isLevel_2_unlocked"));
        // Going on unlocks gun 2, index 1. Level 2 then shows 70 as its goal.
        classHost.Tap(554, 356);
        Assert.Equal(1, gun.gunUnlocked[1]);
        classHost.Wait(3);
        Assert.Equal(new[] { "59", "0", "of", "70" }, Play.Labels());
        classHost.Tap(730, 60);
        // Leaving through the pause menu unlocks nothing further.
        classHost.Tap(249, 356);
        Assert.Equal(0, gun.gunUnlocked[2]);
        classHost.Wait(2);
        Play.Level1();
        // With no shots the 60 s run out, and the level fails.
        classHost.Wait(60);
        Assert.True(gun.completeOn && !gun.levelPassed && Play.Drawn("textTooBad"));
    }

    [Fact]
    public void StoreShowsTheBuyButtonAndUnlocksGunsOnlyWhenPaid()
    {
        classGun gun = Play.Start();
        classHost.Tap(400, 375);
        classHost.Wait(2);
        Assert.True(gun.storeOn && Play.Drawn("btnUnlockGuns"));
        // ButtonBuy sits at x 0 while the store is open and moves to -1000 when it closes.
        Assert.Equal(0, gun.ButtonBuy.localPosition.x);
        Assert.Equal(1, gun.gunUnlocked.Sum());
        classHost.Tap(730, 420);
        classHost.Wait(2);
        Assert.True(!gun.storeOn && gun.firstMenuOn);
        Assert.Equal(-1000, gun.ButtonBuy.localPosition.x);
        // Moving the IAP helper to local y -1 is taken up within one frame and unlocks all 15
        // guns; before it only one was unlocked.
        gun.IAPHelper.transform.localPosition = new Vector3(0, -1, 0);
        Engine.Frame();
        Assert.Equal(15, gun.gunUnlocked.Sum());
    }

    [Fact]
    public void ExitSavesAndQuitsAndTheNextStartLoadsIt()
    {
        classGun gun = Play.Start();
        // Options, the 2.4 sensitivity, Back, then Exit at the same point. Quit saves the
        // preferences, so the file holds the line, and Restart reads that same file.
        classHost.Tap(400, 270);
        classHost.Tap(555, 380);
        classHost.Tap(730, 420);
        classHost.Tap(730, 420);
        classHost.Wait(1);
        Assert.True(Application.quitRequested);
        Assert.Contains("Sensetivity=2.4", File.ReadAllLines(PlayerPrefs.path));
        Assert.Equal(2.4f, Play.Restart().sensetivity);
    }

    [Fact]
    public void GoToStoreOnTheLevelCompleteScreenOpensTheStore()
    {
        classGun gun = Play.Start();
        Play.Level1();
        classHost.Wait(60);
        Assert.True(gun.completeOn && !gun.levelPassed && Play.Drawn("btnGoToStore"));
        // On a failed level, (400, 200) opens the store. Closing it returns to the main menu, not
        // to the level.
        classHost.Tap(400, 200);
        classHost.Wait(2);
        Assert.True(gun.storeOn && Play.Drawn("btnUnlockGuns"));
        Assert.Equal(0, gun.ButtonBuy.localPosition.x);
        classHost.Tap(730, 420);
        classHost.Wait(2);
        Assert.True(gun.mainMenuOn && gun.firstMenuOn && Play.Drawn("btnPlay"));
    }
}
