// The host's part: builds the game's two scenes in code, as Unity would load them from the scene
// files. Art is left out: models, panels and buttons are plain objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The names of the panels, buttons and spawned objects that the screen lists while active.
    public static HashSet<string> shown = new HashSet<string>();

    public static void Setup()
    {
        // Scene names and builder keys must match exactly, since each name in the list is paired
        // with the builder stored under the same string.
        Engine.scenes = new List<string> { "MainMenu", "Env 1 city" };
        Engine.builders["MainMenu"] = MainMenu;
        Engine.builders["Env 1 city"] = City;
    }

    public static void MainMenu()
    {
        new GameObject("AdsManager").AddComponent<AdsManager>();
        Zalrotro.Loading loading = new GameObject("Loading").AddComponent<Zalrotro.Loading>();
        Wire(loading);
        // The loading bar starts empty; Wire created its image child but left the fill at its
        // default.
        loading.LoadingFiller.fillAmount = 0;
    }

    public static void City()
    {
        // The controller's managers live as components on the same object, so each can be reached
        // through the game's fields.
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.storeManager = game.gameObject.AddComponent<StoreManager>();
        game.storeManager.armourPackItemCount = new[] { 50, 100 };
        game.soundController = game.gameObject.AddComponent<SoundController>();
        Wire(game.soundController);
        game.enemiesPulling = game.gameObject.AddComponent<EnemiesPullingHandling>();
        // A pool of eight inactive enemies; since shown is a set, the shared name "enemy" is
        // listed once, not eight times.
        for (int counter = 0; counter < 8; counter++)
        {
            GameObject enemy = Show(new GameObject("enemy"));
            enemy.AddComponent<DescribeEnemyBehaviour>();
            enemy.SetActive(false);
            game.enemiesPulling.enemies.Add(enemy);
        }
        game.missionHandler = new GameObject("MissionHandler").AddComponent<MissionHandler>();
        // Level 1 asks for 12 enemies with 3 tanks, 2 helicopters and 2 missiles; level 2 asks for
        // 5 enemies, no vehicles and 1 missile.
        game.missionHandler.missionArray.Add(Mission(Level(1, 12, 3, 2, 2)));
        game.missionHandler.missionArray.Add(Mission(Level(2, 5, 0, 0, 1)));

        GamePlayUiController hud = new GameObject("HUD").AddComponent<GamePlayUiController>();
        hud.gameObject.AddComponent<BaseUi>();
        // These fields are set before Wire(hud) runs, so Wire sees them as filled and skips them
        // instead of adding empty children.
        hud.weaponController = Wire(new GameObject("WeaponController").AddComponent<WeaponController>());
        hud.playerDamageController = Wire(new GameObject("player").AddComponent<player_damage_controller>());
        hud.inGameGUi = Wire(new GameObject("InGameGUI").AddComponent<InGameGUI>());
        Wire(hud);
        // hitEffect, healthText and the other HUD fields used below exist only because Wire(hud)
        // has just created them as children of the HUD.
        hud.hitEffect.gameObject.SetActive(false);
        hud.healthText.text = "100";
        // Wire parents every child to the HUD itself, so the bar image and the popup texts are
        // moved under their own containers here.
        hud.armourhealthBarImage.transform.parent = hud.armourHealthBar.transform;
        hud.genericTitle.transform.parent = hud.genericPopUp.transform;
        hud.genericDesc.transform.parent = hud.genericPopUp.transform;
        hud.change_btn_texs = new[] { new Sprite { name = "mg icon" }, new Sprite { name = "rl icon" } };
        // Index 1 selects the "rl icon" sprite as the starting image.
        hud.ChangeWeaponImage.sprite = hud.change_btn_texs[1];
        hud.sliderSensitivity.onValueChanged = value => hud.OnSliderValueChange();
        hud.storeObj.AddComponent<CanvasGroup>().alpha = 0;
        // jet was made by Wire as an inactive child; Prefab detaches it and activates it.
        Prefab(hud.jet);

        GameObject player = hud.playerDamageController.gameObject;
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        // cameraAnimator got its own child object from Wire on the player, so the camera tag and
        // Camera land on that child.
        hud.playerDamageController.cameraAnimator.gameObject.tag = "MainCamera";
        hud.playerDamageController.cameraAnimator.gameObject.AddComponent<Camera>();

        WeaponController weapon = hud.weaponController;
        weapon.mgModel.SetActive(true);
        weapon.leftBarrel.position = new Vector3(-0.3f, 1, 1);
        weapon.rightBarrel.position = new Vector3(0.3f, 1, 1);
        weapon.launcher.position = new Vector3(0, 1.2f, 1);
        weapon.aimPoint.position = new Vector3(0, 1, 31);
        weapon.aimPoint.gameObject.AddComponent<Collider>();
        foreach (GameObject shot in new[] { weapon.bullet, weapon.rocket })
        {
            // Each shot is detached and activated, then given bulletNormal, whose rig is a
            // Rigidbody added to the same object.
            Prefab(shot).AddComponent<bulletNormal>().rig = shot.AddComponent<Rigidbody>();
        }
    }

    static MissionOrganiser Mission(LevelOrganiser level)
    {
        MissionOrganiser mission = new GameObject("Mission").AddComponent<MissionOrganiser>();
        mission.levelsArray.Add(level);
        return mission;
    }

    /// <summary>
    /// A level, inactive until chosen, with three human metas, cover points and spawn points, and
    /// one tank and one helicopter meta for each vehicle.
    /// </summary>
    static LevelOrganiser Level(int number, int totalEnemies, int tanks, int helis, int levelMissiles)
    {
        // Wire runs before the level's lists are filled, so only fields still null get children.
        LevelOrganiser level = Wire(new GameObject("Level" + number).AddComponent<LevelOrganiser>());
        level.gameObject.SetActive(false);
        level.totalEnemies = totalEnemies;
        level.levelMissiles = levelMissiles;
        level.enemiesInFirstWave = 3;
        level.numberOfEnemiesInWave = 2;
        // The environment sits on a point at the origin and collects one set of cover and alert
        // points per pass below.
        level.environment = Point(level, 0, 0).gameObject.AddComponent<PositionMeta>();
        for (int counter = 0; counter < 3; counter++)
        {
            level.enemyMetas.Add(new EnemyMeta());
            level.enemyWavesMeta.Add(new EnemyMeta());
            // Spawn points fall at x = 0, 4 and 8, all at z = -10.
            level.playerSpawningPoints.Add(Point(level, 4 * counter, -10));
            // For lane x = counter, an enemy starts at z = 40, takes cover at z = 25, is alerted
            // at z = 30 and ends at z = 20.
            level.environment.coverAndAlertPoints.Add(new PositionMeta.CoverAndAlertPoints
            {
                startPoint = Point(level, counter, 40),
                endPoint = Point(level, counter, 20),
                coverPoints = new List<Transform> { Point(level, counter, 25) },
                alertPoints = new List<Transform> { Point(level, counter, 30) }
            });
        }
        // Tanks move at 2.5 and helicopters at 6; each kind gets its own prefab even when its
        // count is 0.
        Vehicles(level, level.tankParams, "tank", typeof(humvee_controller), tanks, 2.5f);
        Vehicles(level, level.HeliParams, "heli", typeof(heli_controller), helis, 6);
        return level;
    }

    /// <summary>
    /// One initial and one wave meta for each vehicle.
    /// </summary>
    static void Vehicles(LevelOrganiser level, weaponVehicle vehicles, string kind, Type controller, int count, float speed)
    {
        GameObject prefab = Prefab(Show(new GameObject(kind)));
        prefab.AddComponent<SWS.splineMove>();
        prefab.AddComponent(controller);
        vehicles.enemiesCount = count;
        vehicles.initialCount = 1;
        vehicles.enemiesInWaveArray = new[] { 2, 2 };
        // With count = 3, six metas are built: counters 0 to 2 go to initialMeta at x = 0, 10 and
        // 20, and counters 3 to 5 go to wavesMeta at x = 30, 40 and 50.
        for (int counter = 0; counter < 2 * count; counter++)
        {
            EnemyMeta meta = new EnemyMeta();
            meta.prefab = prefab;
            meta.speed = speed;
            meta.enemyTransform = Point(level, 10 * counter, 60);
            meta.path = Point(level, 0, 0).gameObject.AddComponent<SWS.PathManager>();
            meta.path.gameObject.name = kind + " path";
            // Each path starts at the vehicle's own point (x, 60), moves to (x, 30) and then
            // sideways to (x + 20, 30).
            meta.path.waypoints = new[] { meta.enemyTransform, Point(level, 10 * counter, 30), Point(level, 10 * counter + 20, 30) };
            (counter < count ? vehicles.initialMeta : vehicles.wavesMeta).Add(meta);
        }
    }

    static Transform Point(Component level, float x, float z)
    {
        Transform point = new GameObject("point").transform;
        point.parent = level.transform;
        // The position is set in world space after parenting, so the coordinates hold wherever the
        // level sits.
        point.position = new Vector3(x, 0, z);
        return point;
    }

    static GameObject Show(GameObject gameObject)
    {
        shown.Add(gameObject.name);
        return gameObject;
    }

    static GameObject Prefab(GameObject gameObject)
    {
        // The object is dropped from Engine.objects, taken out of any parent and activated.
        Engine.objects.Remove(gameObject);
        gameObject.transform.parent = null;
        gameObject.SetActive(true);
        return gameObject;
    }

    /// <summary>
    /// Gives each empty GameObject field a child object named after the field, inactive, and each
    /// empty engine component field a child object holding that component.
    /// </summary>
    static T Wire<T>(T script) where T : Component
    {
        // Only public fields of the type T named in the call are visited, and a field that already
        // holds a value is never replaced.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            bool isObject = field.FieldType == typeof(GameObject);
            // Apart from GameObject, only field types from the engine's own assembly are filled;
            // game scripts, lists and numbers are skipped.
            if (field.GetValue(script) != null || !isObject && field.FieldType.Assembly != typeof(GameObject).Assembly)
            {
                continue;
            }
            GameObject child = new GameObject(field.Name);
            child.transform.parent = script.transform;
            if (isObject)
            {
                child.SetActive(false);
            }
            // A GameObject field takes the child itself and adds its name to shown, a Transform
            // field takes the child's transform, and any other engine type is added to the child
            // as a component.
            field.SetValue(script, isObject ? Show(child) : field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
        }
        return script;
    }
}
