/*
 * Holds one level's enemy setup and spawns it in timed coroutines. Awake works out how many
 * enemies are human and builds occupancy flags for each tank and helicopter wave entry. Start
 * builds the cover-point slot list and caches the enemy pool from GameController. InitEnemies runs
 * the opening spawn. The public wave coroutines keep the running counts numbOfEnemy, numbOfTank
 * and numbOfHeli across calls, so each call continues from where the last one stopped. Humans are
 * taken from the pool and alerted, while tanks and helicopters are instantiated from prefabs and
 * sent along spline paths. FreeIndex reopens a vehicle slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelOrganiser : MonoBehaviour {

    public bool isIntroNeeded;
    public int totalEnemies;
    public bool isAlertNeeded;
    public bool isAlertNeededForTanks;
    public int controllerId;
    /// <summary>
    /// Spawn data for the opening human wave and for later human waves. The coroutines copy these
    /// lists before drawing from them.
    /// </summary>
    public List<EnemyMeta> enemyMetas;
    public List<EnemyMeta> enemyWavesMeta;
    public List<Transform> playerSpawningPoints;
    public List<int> waveGenerationCount;
    public weaponVehicle tankParams;
    public weaponVehicle HeliParams;
    public weaponVehicle HumveeParams;



    /// <summary>
    /// Human wave sizing. totalhumanEnemies is derived in Awake and caps the wave spawns.
    /// </summary>
    public int totalEnemiesWaves = 1;
    public int numberOfEnemiesInWave = 1;
    public int enemiesInFirstWave = 1;
    public int totalhumanEnemies;

    public List<Transform> controllerPositions;
    public Transform targetObj;
    public Guns gun;
    /// <summary>
    /// One flag per wavesMeta entry of tankParams and HeliParams. A flag turns true when a vehicle
    /// is spawned from that entry and stays true until FreeIndex clears it.
    /// </summary>
    public List<bool> tankFillIndex;
    public List<bool> HeliFillIndex;
    public GameObject playerHurdles;
    public GameObject fakeTank;
    public GameObject tankHurdles;
    public GameObject allTriggers;
    public GameObject permanentHurdles;
    public GameObject playerPosition;
    public GameObject enemyPosition;
    public GameObject tankPosition;
    public StartingType startingType;
    public GameObject firingEnemies;
    public GameObject firingEnemiesPosition;
    public PositionMeta environment;
    /// <summary>
    /// Slot flags per cover point: 0 is free, 1 is taken.
    /// </summary>
    public List<int> allowedSpwanIndex;
    public List<PositionMeta.CoverAndAlertPoints> gotCoverAndAlertPoints;
    public EnemiesPullingHandling enemiesPulling;

    private int spawnId = 0, enemyId = 0;
    public GameObject[] levelEnemies;
    public int levelMissiles;
    public float levelTime = 300.0f;//seconds

    private string[] levelFailedStrings = { "The enemies are very dangerous!",
    "Game is over Keep Trying!!",
    "Kill the helicopter  quickly...!!!!",
    "The Air Jets are powerful! Always keep some extra medi kit and armors to protect yourself!",
    "You are dead! Purchase armors from the store to be alive",
    "Ahhh you couldnot make it! You can get some medication from the store to survive!",
    "Have faith son . Try Again",
    "Try Again and show them what your made of",
    "Watch Videos To earn coins"};

    public string levelDescription = "Kill the enemies ..";

    public int[] initialMissilesCount = new int[5];

    /// <summary>
    /// Running counts of wave-spawned humans, tanks and helicopters, kept across coroutine calls.
    /// </summary>
    int numbOfEnemy;
    int numbOfTank;
    int numbOfHeli;
    bool IsFillTank = true;
    bool IsFillHeli = true;

    public int missileAmount = 5;

    void Awake()
    {
        // Missing vehicle params count as zero. Example: 20 enemies with 3 tanks, 2 helicopters
        // and no humvee params leaves 15 humans.
        int temptank = tankParams != null ? tankParams.enemiesCount : 0;
        int tempHeli = HeliParams != null ? HeliParams.enemiesCount : 0;
        int tempHumvee = HumveeParams != null ? HumveeParams.enemiesCount : 0;

        totalhumanEnemies = totalEnemies - temptank - tempHeli - tempHumvee;

        tankFillIndex = new List<bool>();
        HeliFillIndex = new List<bool>();
        // The flag lists match the wavesMeta length, so every entry has a slot; they stay empty
        // when the params are missing.
        for (int counter = 0; tankParams != null && counter < tankParams.wavesMeta.Count; counter++)
        {
            tankFillIndex.Add(false);
        }
        for (int counter = 0; HeliParams != null && counter < HeliParams.wavesMeta.Count; counter++)
        {
            HeliFillIndex.Add(false);
        }
    }

    void Start()
    {
        gotCoverAndAlertPoints = environment.coverAndAlertPoints;
        // Adds one free flag (0) per cover point. GetAvailableSpawnIndex draws indices within the
        // point count.
        for(int i=0;i<gotCoverAndAlertPoints.Count;i++)
        {
            allowedSpwanIndex.Add(0);
        }

        enemiesPulling = GameController.Instance.enemiesPulling;
    }

    int GetAvailableSpawnIndex()
    {
        // Keeps drawing random indices until it finds a free one, marks it taken and returns it.
        // It returns only after finding a free slot; MakeSpawningSlotsFree gives the slot back.
        int randomIndex = Random.Range(0, gotCoverAndAlertPoints.Count);
        while (allowedSpwanIndex[randomIndex] == 1)
        {
            randomIndex = Random.Range(0, gotCoverAndAlertPoints.Count);
            print("In while loop");
        }
        allowedSpwanIndex[randomIndex] = 1;
        return randomIndex;
    }

   public void MakeSpawningSlotsFree(int slotId)
    {
        allowedSpwanIndex[slotId] = 0;
    }


    public void InitEnemies()
    {
        // Runs the opening spawn as a coroutine, so the spawns are spread over time instead of
        // happening in one frame.
        StartCoroutine(generateEnemies());
    }
    private IEnumerator generateEnemies()
    {
        //generating enemies till in first wave
        List<EnemyMeta> tempmeta = new List<EnemyMeta>();
        // Works on copies, so removing drawn entries leaves the inspector lists as they are.
        for (int counter = 0; counter < enemyMetas.Count; counter++)
        {
            EnemyMeta tempDataEnemyMeta = new EnemyMeta();
            tempDataEnemyMeta.CopyCOnstructor(enemyMetas[counter]);
            tempmeta.Add(tempDataEnemyMeta);
        }
        yield return new WaitForSeconds(0.1f);
        // Spawns enemiesInFirstWave humans 0.15 s apart, each taken from the pool and alerted. One
        // random meta entry is removed per spawn.
        for (int counter = 0; counter < enemiesInFirstWave; counter++)
        {
            int randomvalue = Random.Range(0, tempmeta.Count);
            if (!enemiesPulling)
            {
                enemiesPulling = GameController.Instance.enemiesPulling;
            }

             //generatng enemys in pull 
             GameObject enemyObj = enemiesPulling.GetAvaiableEnemy();
             DescribeEnemyBehaviour desEnemyScript = enemyObj.GetComponent<DescribeEnemyBehaviour>();
             if (desEnemyScript)
             {
                 desEnemyScript.AlertEnemy();
             }

            tempmeta.RemoveAt(randomvalue);
            yield return new WaitForSeconds(0.15f);
        }
        tempmeta.Clear();

        //generating initial tanks in the level 
        if (tankParams != null)
        {
            tempmeta.Clear();
            for (int counter = 0; counter < tankParams.initialMeta.Count; counter++)
            {
                EnemyMeta tempDataEnemyMeta = new EnemyMeta();
                tempDataEnemyMeta.CopyCOnstructor(tankParams.initialMeta[counter]);
                tempmeta.Add(tempDataEnemyMeta);
            }

            // Stops early when the level allows no tanks. A meta entry is drawn from the copy and
            // removed, as for the humans; the pool index is stored on the controller.
            for (int counter = 0; counter < tankParams.initialCount; counter++)
            {
                if (tankParams.enemiesCount <= 0)
                {
                    break;
                }
                if (!enemiesPulling)
                {
                    enemiesPulling = GameController.Instance.enemiesPulling;
                }
                // The pool hands out an index that the new tank's humvee_controller keeps. The
                // tank itself is a fresh instance, placed at the meta transform and sent along its
                // path at a fixed speed of 2.5.
                int humveeIndex = enemiesPulling.GetAvaiableHumvee();
                int randomvalue = Random.Range(0, tempmeta.Count);
                Transform tempTransform = tempmeta[randomvalue].enemyTransform;
                GameObject enemyObj = Instantiate(tempmeta[randomvalue].prefab) as GameObject;
                enemyObj.transform.position = tempTransform.position;
                enemyObj.transform.eulerAngles = tempTransform.eulerAngles;
                SWS.splineMove splinescript = enemyObj.GetComponent<SWS.splineMove>();
                splinescript.pathContainer = tempmeta[randomvalue].path;
                splinescript.speed = 2.5f;
                humvee_controller hum_con = enemyObj.GetComponent<humvee_controller>();
                hum_con.index = humveeIndex;

                tempmeta.RemoveAt(randomvalue);
                yield return new WaitForSeconds(0.15f);
            }
        }


        //generating initial Heli in the level 
        tempmeta.Clear();
        if (HeliParams != null)
        {
            for (int counter = 0; counter < HeliParams.initialMeta.Count; counter++)
            {
                EnemyMeta tempDataEnemyMeta = new EnemyMeta();
                tempDataEnemyMeta.CopyCOnstructor(HeliParams.initialMeta[counter]);
                tempmeta.Add(tempDataEnemyMeta);
            }

            // Helicopters follow the same pattern. They take their speed from the meta entry and
            // store the pool's heli index on heli_controller.
            for (int counter = 0; counter < HeliParams.initialCount; counter++)
            {
                if (HeliParams.enemiesCount <= 0)
                {
                    break;
                }
                if (!enemiesPulling)
                {
                    enemiesPulling = GameController.Instance.enemiesPulling;
                }
                int heliIndex = enemiesPulling.GetAvaiableHeliIndex();
                int randomvalue = Random.Range(0, tempmeta.Count);
                print(" val is : " + heliIndex + "initialize positions " + heliIndex);
                Transform tempTransform = tempmeta[randomvalue].enemyTransform;
                GameObject enemyObj = Instantiate(tempmeta[randomvalue].prefab) as GameObject;
                enemyObj.transform.position = tempTransform.position;
                enemyObj.transform.eulerAngles = tempTransform.eulerAngles;
                SWS.splineMove splinescript = enemyObj.GetComponent<SWS.splineMove>();
                splinescript.pathContainer = tempmeta[randomvalue].path;
                splinescript.speed = tempmeta[randomvalue].speed;
                heli_controller heli_con = enemyObj.GetComponent<heli_controller>();
                heli_con.index = heliIndex;

                //This is for Heli movement 
                tempmeta.RemoveAt(randomvalue);
                yield return new WaitForSeconds(0.15f);
            }
        }
        tempmeta.Clear();
    }

    public IEnumerator generateEnemiesWave()
    {
        //generating enemies till in first wave
        List<EnemyMeta> tempmeta = new List<EnemyMeta>();
        for (int counter = 0; counter < enemyWavesMeta.Count; counter++)
        {
            EnemyMeta tempDataEnemyMeta = new EnemyMeta();
            tempDataEnemyMeta.CopyCOnstructor(enemyWavesMeta[counter]);
            tempmeta.Add(tempDataEnemyMeta);
        }
        yield return new WaitForSeconds(0.1f);

        for (int counter = 0; counter < numberOfEnemiesInWave; counter++)
        {
            // Stops once wave humans plus the first wave reach the human total. Example: with 15
            // humans and 5 in the first wave, numbOfEnemy stops at 10 across all calls.
            if (numbOfEnemy + enemiesInFirstWave >= totalhumanEnemies)
            {
                break;
            }
            int randomvalue = Random.Range(0, tempmeta.Count);
            if (!enemiesPulling)
            {
                enemiesPulling = GameController.Instance.enemiesPulling;
            }

            GameObject enemyObj = enemiesPulling.GetAvaiableEnemy();
            DescribeEnemyBehaviour desEnemyScript = enemyObj.GetComponent<DescribeEnemyBehaviour>();
            if (desEnemyScript)
            {
                desEnemyScript.AlertEnemy();
            }

            tempmeta.RemoveAt(randomvalue);
            numbOfEnemy++;
            yield return new WaitForSeconds(0.15f);
        }
    }
    //after level started , generate enemies wave 
    //enemy wave refers to humans
    public IEnumerator generateEnemiesWaveStatic()
    {
        Debug.Log("generatedWave " + numbOfEnemy);
        yield return new WaitForSeconds(0.1f);

        for (int counter = 0; counter < numberOfEnemiesInWave; counter++)
        {
            // Each spawn checks three limits in order. If every wave meta entry is used up but
            // humans remain, it hands over to generateEnemiesWave and stops. If the entries are
            // used up with no humans left, or the human total is reached, it simply stops.
            if (numbOfEnemy >= enemyWavesMeta.Count && (numbOfEnemy + enemiesInFirstWave) < totalhumanEnemies)
            {
                StartCoroutine(generateEnemiesWave());
                break;
            }
            if (numbOfEnemy >= enemyWavesMeta.Count)
            {
                break;
            }
            if (numbOfEnemy + enemiesInFirstWave >= totalhumanEnemies)
            {
                break;
            }
            if (!enemiesPulling)
            {
                enemiesPulling = GameController.Instance.enemiesPulling;
            }

            GameObject enemyObj = enemiesPulling.GetAvaiableEnemy();
            DescribeEnemyBehaviour desEnemyScript = enemyObj.GetComponent<DescribeEnemyBehaviour>();
            if (desEnemyScript)
            {
                desEnemyScript.AlertEnemy();
            }

            numbOfEnemy++;
            yield return new WaitForSeconds(0.15f);
        }
    }
    public IEnumerator generateTankWave(int waveNumb)
    {
        print("enemiesInWaveArray[waveNumb]" + tankParams.enemiesInWaveArray[waveNumb] + "  waveNumb"+ waveNumb);
        print("numbOfTank]" + numbOfTank);
        yield return new WaitForSeconds(0.2f);

        // waveNumb indexes enemiesInWaveArray, so it must be below that array's length. The checks
        // then follow generateEnemiesWaveStatic using numbOfTank and the tank counts; using up
        // wavesMeta while tanks remain starts generateEnemiesWave.
        for (int counter = 0; counter < tankParams.enemiesInWaveArray[waveNumb]; counter++)
        {
            if (numbOfTank >= tankParams.wavesMeta.Count && (numbOfTank + tankParams.initialCount) < tankParams.enemiesCount)
            {
                StartCoroutine(generateEnemiesWave());
                break;
            }
            if (numbOfTank >= tankParams.wavesMeta.Count)
            {
                break;
            }
            if (numbOfTank + tankParams.initialCount >= tankParams.enemiesCount)
            {
                break;
            }
            int randomvalue = Random.Range(0, tankParams.wavesMeta.Count);
            int CheckCount = 0;
            IsFillTank = true;
            // Tries at most Count + 1 random draws for a free slot and marks the one it finds. If
            // none turns up, the last draw is used even though its flag is already set. Example: 3
            // slots all taken gives 4 draws, and the fourth index is reused.
            while (IsFillTank)
            {
                randomvalue = Random.Range(0, tankParams.wavesMeta.Count);
                if (tankFillIndex[randomvalue] == false)
                {
                    tankFillIndex[randomvalue] = true;
                    IsFillTank = false;
                }
                CheckCount++;

                if (CheckCount > tankFillIndex.Count)
                {
                    IsFillTank = false;
                }
            }
            if (!enemiesPulling)
            {
                enemiesPulling = GameController.Instance.enemiesPulling;
            }

            // The slot drawn above picks the wavesMeta entry and is the one that FreeIndex frees.
            EnemyMeta tempEnemyMeta = tankParams.wavesMeta[randomvalue];

            Transform tempTransform = tempEnemyMeta.enemyTransform;
            GameObject enemyObj = Instantiate(tempEnemyMeta.prefab) as GameObject;
            enemyObj.transform.position = tempTransform.position;
            enemyObj.transform.eulerAngles = tempTransform.eulerAngles;
            SWS.splineMove splinescript = enemyObj.GetComponent<SWS.splineMove>();
            splinescript.pathContainer = tempEnemyMeta.path;
            splinescript.speed = 2.5f;
            humvee_controller hum_con = enemyObj.GetComponent<humvee_controller>();
            // Stores the slot index rather than a pool index, so FreeIndex(index, 1) reopens the
            // entry this tank came from.
            hum_con.index = randomvalue;
            


            numbOfTank++;
            yield return new WaitForSeconds(0.1f);
        }
        print("numbOfTank  after" + numbOfTank);
    }
    public IEnumerator generateHeliWave(int waveNumb)
    {
        yield return new WaitForSeconds(0.1f);

        // Same flow as generateTankWave, but for helicopters, with the speed taken from the meta
        // entry.
        for (int counter = 0; counter < HeliParams.enemiesInWaveArray[waveNumb]; counter++)
        {
            if (numbOfHeli >= HeliParams.wavesMeta.Count && (numbOfHeli + HeliParams.initialCount) < HeliParams.enemiesCount)
            {
                StartCoroutine(generateEnemiesWave());
                break;
            }
            if (numbOfHeli >= HeliParams.wavesMeta.Count)
            {
                break;
            }
            if (numbOfHeli + HeliParams.initialCount >= HeliParams.enemiesCount)
            {
                break;
            }
            //make sure check for the enemies in Heli 
            int randomvalue = Random.Range(0, HeliParams.wavesMeta.Count);
            int CheckCount = 0;

            IsFillHeli = true;
            while (IsFillHeli)
            {
                randomvalue = Random.Range(0, HeliParams.wavesMeta.Count);
                if (HeliFillIndex[randomvalue] == false)
                {
                    HeliFillIndex[randomvalue] = true;
                    IsFillHeli = false;
                }
                CheckCount++;

                if (CheckCount > HeliFillIndex.Count)
                {
                    IsFillHeli = false;
                }
            }

            if (!enemiesPulling)
            {
                enemiesPulling = GameController.Instance.enemiesPulling;
            }
            EnemyMeta tempEnemyMeta = HeliParams.wavesMeta[randomvalue];
            print("heli is : " + HeliParams.wavesMeta[randomvalue]);
            Transform tempTransform = tempEnemyMeta.enemyTransform;
            GameObject enemyObj = Instantiate(tempEnemyMeta.prefab) as GameObject;
            enemyObj.transform.position = tempTransform.position;
            enemyObj.transform.eulerAngles = tempTransform.eulerAngles;
            SWS.splineMove splinescript = enemyObj.GetComponent<SWS.splineMove>();
            splinescript.pathContainer = tempEnemyMeta.path;
            splinescript.speed = tempEnemyMeta.speed;

            heli_controller heli_con = enemyObj.GetComponent<heli_controller>();
            // Slot index that FreeIndex(index, 2) clears.
            heli_con.index = randomvalue;


            numbOfHeli++;
            yield return new WaitForSeconds(0.15f);
        }
    }
    //this function us called when the heli or tank is destroyed 
    public void FreeIndex(int index, int enemyType)
    {
        // Type 1 frees a tank slot and type 2 a helicopter slot; other values are ignored.
        switch (enemyType)
        {
            case 1:
                tankFillIndex[index] = false;
                break;
            case 2:
                HeliFillIndex[index] = false;
                break;
        }
    }
    public string getRandomfailedString()
    {
        // Fallback text for when there are no failure messages; otherwise one message is picked at
        // random.
        string returnString = "Value Is Null";
        if (levelFailedStrings.Length > 0)
        {
            int randomindex = UnityEngine.Random.Range(0, levelFailedStrings.Length);
            returnString = levelFailedStrings[randomindex];
        }
        return returnString;
    }

    public void setRandomPlayerPosition(Transform t)
    {
        // Copies local position and rotation, so t lands on the point's world placement only when
        // both share the same parent space.
        int randomindex = UnityEngine.Random.Range(0, playerSpawningPoints.Count);
        t.localPosition = playerSpawningPoints[randomindex].localPosition;
        t.localEulerAngles = playerSpawningPoints[randomindex].localEulerAngles;
        Debug.Log("rot " + playerSpawningPoints[randomindex].localEulerAngles);

    }
    /// <summary>
    /// Direct toggles for scene objects set in the inspector.
    /// </summary>
    public void enableFakeTank(bool isenable)
    {
        fakeTank.SetActive(isenable);
    }
    public void enablePlayerHurdles(bool isEnable)
    {
        playerHurdles.SetActive(isEnable);
    }
    public void enableTankHurdles(bool isEnable)
    {
        tankHurdles.SetActive(isEnable);
    }
    public void enablePermanentHurdles(bool isEnable)
    {
        permanentHurdles.SetActive(isEnable);
    }
    public void enableAllTriggers(bool isEnable)
    {
        allTriggers.SetActive(isEnable);
    }


    /// <summary>
    /// Possible values of startingType. This class stores the value but never branches on it.
    /// </summary>
    public enum StartingType
    {
        stealth,
        enemies,
        both
    }
}
