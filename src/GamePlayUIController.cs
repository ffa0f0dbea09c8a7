/*
 * Runs the in-level HUD. It holds the game frozen behind a tap-to-play panel. It fires the machine
 * gun on a timer while fire is held and fades the hit flash. It spends medi packs, air strikes,
 * armour and missiles through GameController's store manager, then refreshes the counters. When
 * medi packs, air strikes or missiles run out, a store prompt opens and freezes time until
 * answered. GameComplete and GameOver exclude each other: whichever runs first sets its flag, and
 * the other then returns early. Time.timeScale acts as the shared pause switch for the tap panel,
 * the pause button and the store prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUiController : MonoBehaviour
{

    public GameObject pausePanel;
    public GameObject levelUpPanel;
    public GameObject levelFailPanel;
    public GameObject rateusPOPup;
    public WeaponController weaponController;
    public Image ChangeWeaponImage;
    public Sprite[] change_btn_texs;
    public Text healthText;
    public Text mediText;
    public Text airStrikeText;
    public Text missileText;
    public bool isGameOver;
    public bool isGameComplete;

    /// <summary>
    /// Shown health value. health_changes recomputes it from total damage each time rather than
    /// adjusting it.
    /// </summary>
    private int player_health = 100;
    private int shield_value;
    public player_damage_controller playerDamageController;
    bool isShoot;
    /// <summary>
    /// Time of the last machine-gun shot. Together with nextTime it keeps shots at least 0.15 s
    /// apart.
    /// </summary>
    float currentTime;
    private float nextTime = 0.15f;

    public InGameGUI inGameGUi;
    public GameObject armourHealthBar;
    public GameObject armourBtn;
    public Image armourhealthBarImage;
    public Image hitEffect;
    bool isStartHitEffect;

    public GameObject tapToPlayPanel;
    public Text missionNoText;

    bool isLeft;

    public Slider sliderSensitivity;
    MouseLook usedMouseLook;

    public GameObject jet;
    /// <summary>
    /// Missiles come from two stocks, the level's own grant and the saved store stock. totalMissile
    /// is their sum and is the number the HUD shows.
    /// </summary>
    private int levelMissile;
    private int savedMissile;
    private int totalMissile;

    public GameObject mgBtn;
    public GameObject rlBtn;

    public GameObject storePopUp;
    public GameObject storeObj;


    public GameObject genericPopUp;
    public Text genericTitle;
    public Text genericDesc;

    public Text remainingEnemiesText;
    /// <summary>
    /// Runs when the HUD turns on. It resets the end-state flags, shows the mission number and
    /// freezes time until TapToPlay. It also registers itself on GameController as the
    /// uiController.
    /// </summary>
    void OnEnable()
    {
        isGameOver = false;
        isGameComplete = false;
        missionNoText.text = "" + GameController.Instance.SelectedLevel;
        tapToPlayPanel.SetActive(true);
        Time.timeScale = 0;
        GameController.Instance.uiController = this;
    }
    public void TapToPlay()
    {
        tapToPlayPanel.SetActive(false);
        inGameGUi.StartMineGame();
        inGameGUi.ShowCrossHair(true);
        Time.timeScale = 1;
        // Seeds the rating counter that GameComplete reads and increments.
        if (!PlayerPrefs.HasKey("rate"))
            PlayerPrefs.SetInt("rate", 0);
    }
    public void OnSliderValueChange()
    {
        PlayerPrefs.SetFloat("sensitivityValue", sliderSensitivity.value);
    }

    // Use this for initialization
    void Start()
    {
        currentTime = Time.time;
        UpdateAllUI();
        ChangeWeaponStatus(true);
        // Detaches the damage controller from its parent and clears its rotation, so it no longer
        // follows the parent's transform.
        playerDamageController.transform.parent = null;
        playerDamageController.transform.rotation = Quaternion.identity;
    }

    // Update is called once per frame
    void Update()
    {
        if (isShoot)
        {
            // Fires once more than nextTime has passed since the last shot. At 0.15 s this gives
            // at most about 6.7 shots per second, each from the opposite side to the one before.
            if (Time.time > currentTime + nextTime)
            {
                currentTime = Time.time;

                isLeft = !isLeft;

                weaponController.ShootFromMG(isLeft);
            }
        }

        if (isStartHitEffect)
        {
            // Moves the flash alpha toward zero at 1.5 per second, so a full flash clears in about
            // 0.67 s. It then resets alpha to 1 and hides the image, ready for the next
            // ShowHitEffect.
            hitEffect.color = new Color(1, 1, 1, Mathf.MoveTowards(hitEffect.color.a, 0, Time.deltaTime * 1.5f));
            if (hitEffect.color.a == 0)
            {
                isStartHitEffect = false;
                hitEffect.color = new Color(1, 1, 1, 1);
                hitEffect.transform.gameObject.SetActive(false);
            }
        }
    }

    public void PressDown()
    {
        GameController.Instance.canTouch = true;
    }

    public void PressUp()
    {
        GameController.Instance.canTouch = false;
    }

    public void health_changes(int overall_damage)
    {
        // Health is 100 minus the accumulated damage, then clamped. Damage 30 gives 70. Damage -20
        // gives 120, which becomes health 100 with shield 20. Damage 150 gives 0. The shield is
        // cleared on every call.
        player_health = 100 - overall_damage;
        shield_value = 0;
        if (player_health > 100)
        {
            shield_value = player_health - 100;
            player_health = 100;
        }
        if (player_health < 0)
        {
            player_health = 0;
        }
        healthText.text = "" + player_health;
    }

    public void PausePress()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0f;
        inGameGUi.ShowCrossHair(false);
    }
    public void Shoot(bool isPress)
    {
        // Holding fire turns on the timed MG loop in Update and the camera animation; releasing
        // turns both off.
        isShoot = isPress;
        playerDamageController.PlayCameraAnimation(isShoot);
    }

    public void RLShoot()
    {
        // Level missiles are spent before saved ones, and only saved ones are taken off the store.
        // Example: 2 level and 3 saved give a total of 5. The first two shots use level stock; the
        // next three each call GiveMissile(-1).
        if (totalMissile > 0)
        {
            weaponController.LaunchWeapon();
            totalMissile--;
            if (levelMissile > 0)
            {
                levelMissile--;
            }
            else
            {
                savedMissile--;
                GameController.Instance.storeManager.GiveMissile(-1);
            }
            missileText.text = "" + totalMissile;
        }
        else
        {
            OpenStorePopUp();
        }
    }

    public void ChangeWeapon()
    {
        weaponController.ChangeWeapon();
    }

    public void ChangeBtnSprite(int id)
    {
        // The sprite index doubles as the mode. 0 switches the HUD to the rocket launcher button
        // and 1 back to the machine gun; any other id only changes the sprite.
        ChangeWeaponImage.sprite = change_btn_texs[id];
        if (id == 0)
        {
            ChangeWeaponStatus(false);
        }
        else if (id == 1)
        {
            ChangeWeaponStatus(true);
        }
    }

    public void MediPackTapped()
    {
        if (GameController.Instance.storeManager.GetMediPackCount() > 0)
        {
            playerDamageController.use_medic_kit();
            if (GameController.Instance.soundController != null)
            {
                GameController.Instance.soundController.PlayStoreProduct();
            }
            GameController.Instance.storeManager.GiveMediPack(-1);
            UpdateMedi();
        }
        else
        {
            OpenStorePopUp();
        }
    }

    public void AirStrikePackTapped()
    {
        if (GameController.Instance.storeManager && GameController.Instance.storeManager.GetAirStrikeCount() > 0)
        {
            // The target is the object tagged Player, else the main camera, else the world origin.
            // The jet spawns 10 units toward negative x and 2 below that point, then turns to face
            // it.
            Vector3 playerPosition = Vector3.zero;
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
            }
            else if (Camera.main != null)
            {
                playerPosition = Camera.main.transform.position;
            }
            GameObject jetObj = Instantiate(jet, new Vector3(playerPosition.x - 10, playerPosition.y - 2, playerPosition.z), Quaternion.identity) as GameObject;
            jetObj.transform.LookAt(playerPosition);
            GameController.Instance.storeManager.GiveAirStrike(-1);
            UpdateAirStrike();
        }
        else
        {
            OpenStorePopUp();
        }
    }

    public void ArmourPackTapped()
    {
        if (GameController.Instance.storeManager)
        {
            int selectedArmour = GameController.Instance.storeManager.GetSelectedArmour();
            // -1 means no armour is selected, so nothing is consumed and the HUD stays as it is.
            if (selectedArmour == -1)
            {
                return;
            }
            GameController.Instance.storeManager.consumeArmour(selectedArmour);
            // Passes the selected armour's item count from armourPackItemCount. The bar starts
            // full and the armour button hides.
            playerDamageController.ArmourPurchased(GameController.Instance.storeManager.armourPackItemCount[selectedArmour]);
            armourHealthBar.SetActive(true);
            armourhealthBarImage.fillAmount = 1;
            armourBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Expects a fill from 0 to 1; at zero or below the bar is hidden.
    /// </summary>
    public void ShowArmourHealthBar(float value)
    {
        armourhealthBarImage.fillAmount = value;
        if (armourhealthBarImage.fillAmount <= 0)
        {
            armourHealthBar.SetActive(false);
        }
    }

    public void ShowHitEffect()
    {
        hitEffect.transform.gameObject.SetActive(true);
        isStartHitEffect = true;
    }

    /// <summary>
    /// Refreshes every counter from the store manager. Each part does nothing while no store
    /// manager is set.
    /// </summary>
    public void UpdateAllUI()
    {
        UpdateMedi();
        UpdateMissile();
        UpdateAirStrike();
        UpdateArmour();
    }

    private void UpdateMedi()
    {
        if (GameController.Instance.storeManager)
        {
            mediText.text = "" + GameController.Instance.storeManager.GetMediPackCount();
        }
    }
    private void UpdateMissile()
    {
        if (GameController.Instance.storeManager)
        {
            // Re-reads the saved stock from the store and recomputes the total, so the level
            // portion set by LevelMissiles is kept.
            savedMissile = GameController.Instance.storeManager.GetMissileCount();
            SetTotalMissiles();
            missileText.text = "" + totalMissile;
        }
    }
    private void UpdateAirStrike()
    {
        if (GameController.Instance.storeManager)
        {
            airStrikeText.text = "" + GameController.Instance.storeManager.GetAirStrikeCount();
        }
    }
    private void UpdateArmour()
    {
        if (GameController.Instance.storeManager)
        {
            if (GameController.Instance.storeManager.GetSelectedArmour() != -1)
            {
                armourBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the level's missile grant and recomputes the total but leaves the text as it is.
    /// ShowMissileCount or UpdateMissile refresh it.
    /// </summary>
    public void LevelMissiles(int amount)
    {
        levelMissile = amount;
        SetTotalMissiles();
    }

    void SetTotalMissiles()
    {
        totalMissile = levelMissile + savedMissile;
    }

    public void ShowMissileCount(int amount)
    {
        missileText.text = "" + amount;
    }

    /// <summary>
    /// Switching to the launcher also clears the held-fire state and stops the camera animation, so
    /// MG fire does not carry over.
    /// </summary>
    public void ChangeWeaponStatus(bool isMG)
    {
        if (isMG)
        {
            mgBtn.SetActive(true);
            rlBtn.SetActive(false);
        }
        else
        {
            mgBtn.SetActive(false);
            rlBtn.SetActive(true);
            isShoot = false;
            playerDamageController.PlayCameraAnimation(false);
        }
    }

    public void GameComplete()
    {
        if (isGameOver)
        {
            return;
        }
        inGameGUi.GameIsEnded();
        levelUpPanel.SetActive(true);
        // Until the player has chosen to rate, every completion bumps a stored counter. When the
        // counter reads 3, the prompt shows and the counter restarts at 0, so the prompt appears
        // on every fourth completion.
        if (PlayerPrefs.GetString("YesRated") != "Yes")
        {
            int rateint = PlayerPrefs.GetInt("rate");
            if (rateint == 3)
            {
                rateusPOPup.SetActive(true);
                PlayerPrefs.SetInt("rate", 0);
            }
            else
            {
                PlayerPrefs.SetInt("rate", rateint + 1);
            }
        }
        isGameOver = false;
        isGameComplete = true;
    }
    public void GameOver()
    {
        if (isGameComplete)
        {
            return;
        }
        inGameGUi.GameIsEnded();
        levelFailPanel.SetActive(true);
        isGameOver = true;
        isGameComplete = false;
    }

    public void OpenStorePopUp()
    {
        // Freezes time and hides the crosshair. StoreNo undoes both. StoreYes opens the store and
        // leaves time frozen.
        Time.timeScale = 0;
        inGameGUi.ShowCrossHair(false);
        storePopUp.SetActive(true);
    }

    public void StoreYes()
    {
        storeObj.SetActive(true);
        storePopUp.SetActive(false);
        storeObj.GetComponent<CanvasGroup>().alpha = 1;
    }
    public void StoreNo()
    {
        Time.timeScale = 1;
        inGameGUi.ShowCrossHair(true);
        storePopUp.SetActive(false);
    }

    public void rateYes()
    {
        // Marks the player as rated, which stops the counter in GameComplete. It then opens the
        // store page built from this app's identifier.
        if (!(PlayerPrefs.HasKey("YesRated")) || PlayerPrefs.GetString("YesRated") == "No")
        {
            PlayerPrefs.SetString("YesRated", "Yes");
        }
        rateusPOPup.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void rateNo()
    {
        // Writes No only when no answer is stored yet, so an earlier Yes is kept.
        if (!(PlayerPrefs.HasKey("YesRated")))
        {
            PlayerPrefs.SetString("YesRated", "No");
        }
        rateusPOPup.SetActive(false);
    }

    public void EnableGenericPopUp(string title, string desc)
    {
        inGameGUi.ShowCrossHair(false);
        genericPopUp.SetActive(true);
        genericTitle.text = "" + title;
        genericDesc.text = "" + desc;
    }
    public void DisableGenericPouUp()
    {
        genericPopUp.SetActive(false);
    }

    public void ShowRemainingEnemies(int current,int total)
    {
        // Shown as current/total, for example 3/10.
        remainingEnemiesText.text = "" + current + "/" + total;
    }
}
