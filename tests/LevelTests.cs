/*
 * Checks how LevelOrganiser sets up the chosen level and spawns its humans, tanks and helicopters
 * into path slots, and exercises its helpers. Started opens the city level with a hook on the
 * first mission's first level, taps to play and runs 1.5 s so the first wave is out. Later waves
 * are then driven by starting the wave coroutines directly. Expected counts follow from Level1's
 * data: 12 enemies, 3 tank slots and 2 helicopter slots.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static LevelOrganiser Started(Action<LevelOrganiser> beforeStart = null)
    {
        // The level data is edited before the first step, so the level's start-up reads the
        // changed values.
        Play.City(game => beforeStart?.Invoke(game.missionHandler.missionArray[0].levelsArray[0])).TapToPlay();
        Engine.Step(1.5f);
        return GameController.Instance.currentLevel;
    }

    [Fact]
    public void TheSelectedLevelStartsWithItsHumansFreeSlotsAndMissiles()
    {
        GamePlayUiController hud = Play.City(game => game.storeManager.GiveMissile(3));
        LevelOrganiser level = GameController.Instance.currentLevel;
        Assert.Equal("Level1", level.gameObject.name);
        Assert.True(level.gameObject.activeSelf);
        // Of 12 enemies, 3 are tanks and 2 helicopters, which leaves 7 humans. The 5 missiles
        // shown are the 3 given plus the level's 2.
        Assert.Equal(12 - 3 - 2, level.totalhumanEnemies);
        Assert.Equal(new[] { false, false, false }, level.tankFillIndex);
        Assert.Equal(new[] { false, false }, level.HeliFillIndex);
        Assert.Equal(new[] { 0, 0, 0 }, level.allowedSpwanIndex);
        Assert.Equal(("1", "5"), (hud.missionNoText.text, hud.missileText.text));
        Assert.True(hud.tapToPlayPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheSecondLevelComesFromTheNextMissionAndWithoutVehiclesAllItsEnemiesAreHumans()
    {
        GamePlayUiController hud = Play.City(game => game.SelectedLevel = 2);
        LevelOrganiser level = GameController.Instance.currentLevel;
        Assert.Equal("Level2", level.gameObject.name);
        // With no missiles saved, the 1 shown is Level2's own.
        Assert.Equal(5, level.totalhumanEnemies);
        Assert.Equal(("2", "1"), (hud.missionNoText.text, hud.missileText.text));
    }

    [Fact]
    public void ALevelWithoutTankParamsStillGetsItsHeliSlots()
    {
        Started(first => first.tankParams = null);
        LevelOrganiser level = GameController.Instance.currentLevel;
        // Without tank data nothing is subtracted for tanks, leaving 10 humans, while the
        // helicopter slots remain.
        Assert.Equal((12 - 2, 0), (level.totalhumanEnemies, level.tankFillIndex.Count));
        Assert.Equal(new[] { false, false }, level.HeliFillIndex);
    }

    [Fact]
    public void TapToPlayRunsTimeAndSpawnsTheFirstWaveOnItsPaths()
    {
        GamePlayUiController hud = Play.City();
        hud.TapToPlay();
        Assert.False(hud.tapToPlayPanel.activeSelf);
        Assert.True(hud.inGameGUi.crossHair.activeSelf && hud.inGameGUi.controls.activeSelf);
        // -1 is only GetInt's default for a missing key, so reading 0 shows that tapping to play
        // wrote it.
        Assert.Equal((1f, 0), (Time.timeScale, PlayerPrefs.GetInt("rate", -1)));
        Engine.Step(1.5f);
        LevelOrganiser level = GameController.Instance.currentLevel;
        // After 1.5 s the first wave has alerted three humans and sent one tank at speed 2.5 and
        // one helicopter at 6. Each is in slot 0 on a path from its initialMeta.
        Assert.Equal(3, Play.InPlay("enemy").Count(enemy => enemy.GetComponent<DescribeEnemyBehaviour>().isAlerted));
        SWS.splineMove tank = Play.Spawned<SWS.splineMove>("tank").Single();
        SWS.splineMove heli = Play.Spawned<SWS.splineMove>("heli").Single();
        Assert.Equal((2.5f, 0), (tank.speed, tank.GetComponent<humvee_controller>().index));
        Assert.Equal((6f, 0), (heli.speed, heli.GetComponent<heli_controller>().index));
        Assert.Contains(tank.pathContainer, level.tankParams.initialMeta.Select(meta => meta.path));
        Assert.Contains(heli.pathContainer, level.HeliParams.initialMeta.Select(meta => meta.path));
        // The tank is expected to have left its path's first waypoint.
        Assert.NotEqual(tank.pathContainer.waypoints[0].position, tank.transform.position);
    }

    [Fact]
    public void EveryInitialVehicleTakesADifferentMetaOfItsKind()
    {
        LevelOrganiser level = Started(first =>
        {
            // Raising initialCount to the number of metas makes every meta needed, and equal path
            // sets show none was used twice.
            first.tankParams.initialCount = first.tankParams.initialMeta.Count;
            first.HeliParams.initialCount = first.HeliParams.initialMeta.Count;
        });
        Assert.Equal(level.tankParams.initialMeta.Select(meta => meta.path).ToHashSet(), Play.Spawned<SWS.splineMove>("tank").Select(tank => tank.pathContainer).ToHashSet());
        Assert.Equal(level.HeliParams.initialMeta.Select(meta => meta.path).ToHashSet(), Play.Spawned<SWS.splineMove>("heli").Select(heli => heli.pathContainer).ToHashSet());
    }

    [Fact]
    public void HumanWavesAlertPooledEnemiesUpToTheHumansLeftAfterTheFirstWave()
    {
        LevelOrganiser level = Started();
        // One dynamic wave brings the enemies in play to 5.
        level.StartCoroutine(level.generateEnemiesWave());
        Engine.Step(1);
        Assert.Equal(5, Play.InPlay("enemy").Length);
        level.StartCoroutine(level.generateEnemiesWaveStatic());
        level.StartCoroutine(level.generateEnemiesWave());
        Engine.Step(1);
        level.StartCoroutine(level.generateEnemiesWaveStatic());
        Engine.Step(1);
        // However many waves run, alerted humans stop at 7, Level1's total of humans.
        Assert.Equal(7, Play.InPlay("enemy").Count(enemy => enemy.GetComponent<DescribeEnemyBehaviour>().isAlerted));
    }

    [Fact]
    public void VehicleWavesAreCappedAndEachVehicleHoldsTheSlotItMarkedAndItsPath()
    {
        LevelOrganiser level = Started(first =>
        {
            first.tankParams.enemiesCount++;
            first.HeliParams.enemiesCount++;
        });
        level.StartCoroutine(level.generateTankWave(0));
        Engine.Step(1);
        level.StartCoroutine(level.generateTankWave(1));
        level.StartCoroutine(level.generateHeliWave(0));
        level.StartCoroutine(level.generateHeliWave(1));
        Engine.Step(1);
        // Skip(1) drops the first wave's vehicle, leaving those from the wave coroutines.
        humvee_controller[] tanks = Play.Spawned<humvee_controller>("tank").Skip(1).ToArray();
        heli_controller[] helis = Play.Spawned<heli_controller>("heli").Skip(1).ToArray();
        Assert.Equal((3, 2), (tanks.Length, helis.Length));
        // Each vehicle's index names a slot marked true, and the vehicle follows that slot's
        // wavesMeta path.
        Assert.All(tanks, tank => Assert.Equal((true, level.tankParams.wavesMeta[tank.index].path), (level.tankFillIndex[tank.index], tank.GetComponent<SWS.splineMove>().pathContainer)));
        Assert.All(helis, heli => Assert.Equal((true, level.HeliParams.wavesMeta[heli.index].path), (level.HeliFillIndex[heli.index], heli.GetComponent<SWS.splineMove>().pathContainer)));
        foreach (humvee_controller tank in tanks)
        {
            // FreeIndex takes kind 1 for tanks and 2 for helicopters. Once every vehicle's slot is
            // freed, none stays marked.
            level.FreeIndex(tank.index, 1);
        }
        foreach (heli_controller heli in helis)
        {
            level.FreeIndex(heli.index, 2);
        }
        Assert.DoesNotContain(true, level.tankFillIndex.Concat(level.HeliFillIndex));
    }

    [Fact]
    public void LevelHelpersPlaceThePlayerSwitchObjectsAndFreeSpawnSlots()
    {
        GamePlayUiController hud = Play.City();
        LevelOrganiser level = GameController.Instance.currentLevel;
        Transform player = hud.playerDamageController.transform;
        level.setRandomPlayerPosition(player);
        Assert.Contains(player.position, level.playerSpawningPoints.Select(point => point.position));
        GameObject[] switched = { level.fakeTank, level.playerHurdles, level.tankHurdles, level.permanentHurdles, level.allTriggers };
        // Each switch is tried on and then off, so a setter that ignored its argument would fail.
        foreach (bool enable in new[] { true, false })
        {
            level.enableFakeTank(enable);
            level.enablePlayerHurdles(enable);
            level.enableTankHurdles(enable);
            level.enablePermanentHurdles(enable);
            level.enableAllTriggers(enable);
            Assert.All(switched, gameObject => Assert.Equal(enable, gameObject.activeSelf));
        }
        // Marking slot 1 taken and then freeing it must bring all three counters back to 0.
        level.allowedSpwanIndex[1] = 1;
        level.MakeSpawningSlotsFree(1);
        Assert.Equal(new[] { 0, 0, 0 }, level.allowedSpwanIndex);
    }
}
