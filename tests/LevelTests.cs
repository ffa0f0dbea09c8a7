using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static LevelOrganiser Started()
    {
        Play.City().TapToPlay();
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
        Assert.Equal(5, level.totalhumanEnemies);
        Assert.Equal(("2", "1"), (hud.missionNoText.text, hud.missileText.text));
    }

    [Fact]
    public void TapToPlayRunsTimeAndSpawnsTheFirstWaveOnItsPaths()
    {
        GamePlayUiController hud = Play.City();
        hud.TapToPlay();
        Assert.False(hud.tapToPlayPanel.activeSelf);
        Assert.True(hud.inGameGUi.crossHair.activeSelf && hud.inGameGUi.controls.activeSelf);
        Assert.Equal((1f, 0), (Time.timeScale, PlayerPrefs.GetInt("rate", -1)));
        Engine.Step(1.5f);
        LevelOrganiser level = GameController.Instance.currentLevel;
        Assert.Equal(3, Play.InPlay("enemy").Count(enemy => enemy.GetComponent<DescribeEnemyBehaviour>().isAlerted));
        SWS.splineMove tank = Play.Spawned<SWS.splineMove>("tank").Single();
        SWS.splineMove heli = Play.Spawned<SWS.splineMove>("heli").Single();
        Assert.Equal((2.5f, level.tankParams.initialMeta[0].path, 0), (tank.speed, tank.pathContainer, tank.GetComponent<humvee_controller>().index));
        Assert.Equal((6f, level.HeliParams.initialMeta[0].path, 0), (heli.speed, heli.pathContainer, heli.GetComponent<heli_controller>().index));
        Assert.NotEqual(level.tankParams.initialMeta[0].enemyTransform.position, tank.transform.position);
    }

    [Fact]
    public void HumanWavesAlertPooledEnemiesUpToTheHumansLeftAfterTheFirstWave()
    {
        LevelOrganiser level = Started();
        level.StartCoroutine(level.generateEnemiesWave());
        Engine.Step(1);
        Assert.Equal(5, Play.InPlay("enemy").Length);
        level.StartCoroutine(level.generateEnemiesWaveStatic());
        level.StartCoroutine(level.generateEnemiesWave());
        Engine.Step(1);
        level.StartCoroutine(level.generateEnemiesWaveStatic());
        Engine.Step(1);
        Assert.Equal(7, Play.InPlay("enemy").Count(enemy => enemy.GetComponent<DescribeEnemyBehaviour>().isAlerted));
    }

    [Fact]
    public void VehicleWavesAreCappedAndEachKindTakesItsOwnIndexAndPath()
    {
        LevelOrganiser level = Started();
        level.StartCoroutine(level.generateTankWave(0));
        Engine.Step(1);
        level.StartCoroutine(level.generateTankWave(1));
        level.StartCoroutine(level.generateHeliWave(0));
        level.StartCoroutine(level.generateHeliWave(1));
        Engine.Step(1);
        SWS.splineMove[] tanks = Play.Spawned<SWS.splineMove>("tank");
        SWS.splineMove[] helis = Play.Spawned<SWS.splineMove>("heli");
        Assert.Equal(new[] { 0, 1, 2 }, tanks.Select(tank => tank.GetComponent<humvee_controller>().index));
        Assert.Equal(new[] { 0, 1 }, helis.Select(heli => heli.GetComponent<heli_controller>().index));
        Assert.Equal(level.tankParams.wavesMeta[2].path, tanks[2].pathContainer);
        Assert.Equal(level.HeliParams.wavesMeta[1].path, helis[1].pathContainer);
        level.FreeIndex(level.tankFillIndex.IndexOf(true), 1);
        level.FreeIndex(level.HeliFillIndex.IndexOf(true), 2);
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
        foreach (bool enable in new[] { true, false })
        {
            level.enableFakeTank(enable);
            level.enablePlayerHurdles(enable);
            level.enableTankHurdles(enable);
            level.enablePermanentHurdles(enable);
            level.enableAllTriggers(enable);
            Assert.All(switched, gameObject => Assert.Equal(enable, gameObject.activeSelf));
        }
        level.allowedSpwanIndex[1] = 1;
        level.MakeSpawningSlotsFree(1);
        Assert.Equal(new[] { 0, 0, 0 }, level.allowedSpwanIndex);
    }
}
