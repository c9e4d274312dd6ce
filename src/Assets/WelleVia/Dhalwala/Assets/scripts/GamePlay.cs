/*
 * Runs one level of the driving game. On scene start it reads the chosen car and level from
 * PlayerPrefs, looks up that level's props, vehicle, start point and parking markers in
 * LEVELManagement, spawns them, and plays a short countdown before releasing the vehicle. During
 * play, Update points the arrow at the next uncleared area, and callbacks such as enemyDown,
 * collisioneffect and getMoreTimePanel change life, coins, time and the visible panels. Each
 * ending (complete, failed, time up) first clears the static GameStart flag so that only one
 * ending runs, then saveScore adds to the saved total and freezes the vehicle. The UI panels are
 * switched only through SetActiveItem, and lastUi remembers which one is showing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can read it without a reference. loadCar sets it true before the
    /// countdown ends, which is why Update also checks sceneLoaded.
    /// </summary>
    public static bool GameStart;
    public Sprite[] StartSprite;
    /// <summary>
    /// Panels are addressed by index: 0 is level complete, 2 is level complete on level 20, 1 is
    /// failed, 3 is pause, 4 is time up, 5 and 9 are the in-play HUD, 6 is loading/countdown, 10 is
    /// the level-one tutorial, 11 is the buy-life offer and 12 is the buy-time offer.
    /// </summary>
    public GameObject[] UI;
    public GameObject[] Players;
    public GameObject[] tut;
    public Canvas MainCanvas;
    public GameObject arrow;
    Text PText;
    Text fps;
    Text parking_txt;
    Text Coin_txt;
    Text Distance_Text;
    public GameObject Force;
    public GameObject EnemyContainer;
    public GameObject levelPropsPostion;
    public GameObject healthSlider;
    public GameObject[] levelProps;
    public GameObject coinAnimation;
    bool sceneLoaded;
    /// <summary>
    /// Sized to the level's levelPath entry but filled with one fewer element, because the first
    /// entry places the player. The unfilled last slot stays null, which stops the arrow once the
    /// last area is cleared.
    /// </summary>
    GameObject[] parkingArea;
    [HideInInspector]
    public GameObject PlayerVehicle;
    [HideInInspector]
    public int CarNumber;
    [HideInInspector]
    public int dataLoadToLevel;
    [HideInInspector]
    public int currentlevel;

    GameObject player;
    /// <summary>
    /// Starts at totalParking and counts down in enemyDown, so totalParking - ParkingAreaLeft is
    /// the index of the current target area.
    /// </summary>
    public static int ParkingAreaLeft;
    int totalParking;
    int totalParked;

    int newestLevel;
    int life;
    /// <summary>
    /// Index of the panel shown last. Escape handling and warning_cancel use it to decide what to
    /// restore or ignore.
    /// </summary>
    int lastUi;
    int totalCoin;
    int levelscore;
    int CoinTarget;


    int[] tempObj;
    int[] newvalue;

    int randomNumber;

 


    int parkingAreaAdded;
    int nextValue;
    /// <summary>
    /// Saved respawn pose for resetPostion. An x of exactly 0 is treated as no saved pose.
    /// </summary>
    [HideInInspector]
    public Vector3 newPostion;
    [HideInInspector]
    public Vector3 newRotaion;
    [HideInInspector]
    public GameObject lastPostionObject;
    bool newValue;
    /// <summary>
    /// Stays false until loadCar uses the first levelPath entry as the player's start point.
    /// </summary>
    bool playerPlaced;
    soundControll soundhandler;


    public GameObject _EnemyPosition;

    public GameObject[] Enemy_;
    LEVELManagement levelData;

    GameObject carload;

    private AD Ad;

    void Start()
    {
      

        Ad = GetComponent<AD>();

        GameStart = false;
        // Resets to normal speed, since Pause and getMoreTimePanel set the time scale to 0.
        Time.timeScale = 1;

        sceneLoaded = false;
        // StartCoroutine runs Initializ up to its first yield immediately, so the car and level
        // assets already exist when the following lines run.
        StartCoroutine(Initializ());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        soundhandler = transform.GetComponent<soundControll>();

        soundhandler.sound_();


    }
   
    void Update()
    {


        // The index equals the number of areas already cleared. For example, with levelPath {2,
        // 1}, totalParking is 1 and ParkingAreaLeft is 1, giving slot 0. After that area is
        // cleared the index is 1, that slot is null, and the arrow stops turning.
        if (GameStart && parkingArea.Length>0 && sceneLoaded && parkingArea[totalParking - ParkingAreaLeft])
        {
            arrow.transform.LookAt(parkingArea[totalParking - ParkingAreaLeft].transform);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && sceneLoaded && GameStart)
        {


            // Escape is ignored while the buy-life or buy-time offer is open, so those panels can
            // only be left through their buttons.
            if (lastUi == 11 || lastUi ==12)
            {
                return;
            }

            RandomAd.AdLoaded = false;
            // Escape toggles between Pause and Resume, depending on whether pause panel 3 is
            // showing.
            if (!UI[3].activeSelf)
            {
                Pause();
            }
            else
            {
                Time.timeScale = 1;
                Resume();
            }

        }

    }
    IEnumerator Initializ()
    {
        // levelData must be fetched first because loadCar and loadGameAssets index its tables.
        // loadGameAssets also needs the CarNumber and currentlevel values that loadCar sets.
        levelData = GetComponent<LEVELManagement>();

        loadCar();
        loadGameAssets();


        tempObj = new int[] { 6 };
        SetActiveItem(tempObj);
        lastUi = 6;
        arrowDistance(0);
        // Shows the first task line of the loaded level on the loading panel.
        UI[6].transform.GetChild(0).GetComponent<Text>().text = levelData.levelTask[dataLoadToLevel - 1][0] + "\n";

        yield return new WaitForSeconds(.5f);

        Ad.RequestInterstitial();



        // The vehicle's scripts are found by type name and enabled only after the half-second
        // wait.
        MonoBehaviour carControll = PlayerVehicle.GetComponent("CarController") as MonoBehaviour;
      
        MonoBehaviour carAudio = PlayerVehicle.GetComponent("CarAudio") as MonoBehaviour;
        MonoBehaviour carUserControl = PlayerVehicle.GetComponent("CarUserControl") as MonoBehaviour;


        carControll.enabled = true;
       
        carAudio.enabled = true;
        carUserControl.enabled = true;

        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
        transform.GetComponent<AudioSource>().enabled = true;

        yield return new WaitForSeconds(1);

        int uicheck = PlayerPrefs.GetInt("UIcheck");

        // Equals the number of parking areas actually spawned, which is one fewer than the length
        // of the levelPath entry.
        totalParking = parkingArea.Length - 1;
        ParkingAreaLeft = totalParking;


        // Two sprites are shown one second apart as a countdown on panel 6.
        UI[6].GetComponent<Image>().overrideSprite = StartSprite[0];

        yield return new WaitForSeconds(1);
        UI[6].GetComponent<Image>().overrideSprite = StartSprite[1];
        yield return new WaitForSeconds(1);

        GameStart = true;
        updateStatus();

        // The tutorial appears only on level 1 and only while the UIcheck count is at most 5.
        // hideTutorial raises that count by one each time the tutorial is dismissed.
        if (currentlevel == 1 && uicheck <= 5)
        {
            tempObj = new int[] { 5, 9, 10 };
            SetActiveItem(tempObj);

            tutorial();
            lastUi = 3;
        }
        else
        {
            tempObj = new int[] { 5, 9 };
            SetActiveItem(tempObj);
            lastUi = 9;
        }

        // Physics stays frozen until the countdown ends. Setting sceneLoaded afterwards lets
        // Update steer the arrow and accept Escape.
        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;
        sceneLoaded = true;
		yield return new WaitForSeconds(1f);
		Ad.ShowInterstitial ();
        yield return new WaitForSeconds(3);
		Ad.RequestInterstitial();

    }

    /// <summary>
    /// Refreshes the HUD texts and health slider from the saved coin balance, life, collected coins
    /// and level. Call it after any of these change.
    /// </summary>
    public void updateStatus()
    {

      
        Coin_txt.text = PlayerPrefs.GetInt("Coin") + "";

        PText.text = "Life : " + life;
        parking_txt.text = "COIN TARGET : " + CoinTarget + " / " + totalCoin;
        Distance_Text.text = "LEVEL : " + currentlevel;


        healthSlider.GetComponent<Slider>().value = life;

    }

    public void tutorial()
    {
        int controller = PlayerPrefs.GetInt("Controller");
        if (currentlevel > 1)
        {
            return;
        }

        if (controller == 0)
        {
            tut[1].SetActive(true);
            tut[0].SetActive(false);
        }
        else
        {
            tut[1].SetActive(false);
            tut[0].SetActive(true);
        }

    }

    public void hideTutorial()
    {
        Debug.Log("hideTut");
        // Counts dismissals, so Initializ stops showing the tutorial once the count passes 5.
        PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);
        tempObj = new int[] { 5, 9 };
        SetActiveItem(tempObj);
        lastUi = 9;
    }

    public void coinCollect()
    {
        // Each pickup adds 500 to this level's totalCoin and also to the saved "Coin" balance.
        totalCoin += 500;

        int newCoin = PlayerPrefs.GetInt("Coin") + 500;



        PlayerPrefs.SetInt("Coin", newCoin);

        updateStatus();

    }

    public void arrowDistance(int i)
    {
        // Only indices 0 and 1 exist in LEVELManagement.arrowDistance.
        arrow.transform.localPosition = levelData.arrowDistance[i][0];
    }

    public void resetPostion()
    {

        // With no saved pose, the vehicle returns to the level's start marker (the first levelPath
        // entry). Otherwise it takes the saved pose with roll set to zero. Velocity is cleared in
        // both cases.
        if (newPostion.x == 0)
        {
            PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][0]).transform.rotation;
            PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][0]).transform.position;
        }
        else
        {
            PlayerVehicle.transform.eulerAngles = new Vector3(newRotaion.x, newRotaion.y, 0);
            PlayerVehicle.transform.position = newPostion;
        }
        PlayerVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

    }


    public void loadCar()
    {

        CarNumber = PlayerPrefs.GetInt("car");

        // newestLevel is the highest level this car may play: the saved count of cleared levels
        // plus one. For example, Car1Level 3 gives 4. Any other car number leaves it at 0.
        if (CarNumber == 1)
        {
            newestLevel = PlayerPrefs.GetInt("Car1Level") + 1;


            Debug.Log(newestLevel + " newestLevel");
        }
        else if (CarNumber == 2)
        {

            newestLevel = PlayerPrefs.GetInt("Car2Level") + 1;

            Debug.Log(newestLevel + " newestLevel");
        }

        currentlevel = PlayerPrefs.GetInt("CurrentLevel");

        // levelToLoad maps the level number to a data row. The shown table maps each level to
        // itself.
        dataLoadToLevel = levelData.levelToLoad[currentlevel - 1];

        // The vehicle type selects both the camera preference and the Players prefab. For example,
        // level 5 gives vehicleType[4] = 1, which selects Players[1].
        PlayerPrefs.SetInt("camera", levelData.vehicleType[dataLoadToLevel - 1]);

        CoinTarget = 0;

        //Instantiate Props in the scene

        GameObject gameProps = Instantiate(levelProps[levelData.propsPosition[currentlevel - 1][0]], levelPropsPostion.transform.localPosition, levelPropsPostion.transform.localRotation);

        //Instantiate player in the scene
        PlayerVehicle = Instantiate(Players[levelData.vehicleType[dataLoadToLevel - 1]], transform.position, transform.rotation);

        // This controller becomes a child of the spawned vehicle, so it moves with the vehicle.
        transform.parent = PlayerVehicle.transform;

        PlayerPrefs.SetString("carName", PlayerVehicle.name);

        GameStart = true;

        ParkingTrigger.PlayerCar = PlayerVehicle;

        newvalue = new int[_EnemyPosition.transform.childCount];


        // Every marker under _EnemyPosition is made invisible; the markers serve only as
        // positions.
        for (int i = 0; i < _EnemyPosition.transform.childCount; i++)
        {

            newvalue[i] = 100;
            _EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled = false;

        }

        parkingArea = new GameObject[levelData.levelPath[dataLoadToLevel - 1].Length];



        // The first levelPath entry places the player. Each later entry spawns an inactive parking
        // area from Enemy_[0] under EnemyContainer, stored in parkingArea starting at slot 0. For
        // example, level 1's {2, 1} puts the player at marker 2 and one area at marker 1.
        for (int x = 0; x < levelData.levelPath[dataLoadToLevel - 1].Length; x++)
        {


            if (!playerPlaced)
            {

                playerPlaced = true;
                PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][x]).transform.rotation;
                PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][x]).transform.position;

            }
            else
            {
                GameObject area = Instantiate(Enemy_[0], _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][x]).transform.position, _EnemyPosition.transform.GetChild(levelData.levelPath[dataLoadToLevel - 1][x]).transform.rotation);

                area.transform.parent = EnemyContainer.transform;
                area.SetActive(false);

                parkingArea[parkingAreaAdded] = area;
                parkingAreaAdded++;
            }


        }




    }
   

    public IEnumerator waitforDhalaOpen()
    {

 
        // Shows only panel 5 for three seconds in total, then brings back the HUD pair 5 and 9.
        tempObj = new int[] { 5 };
        SetActiveItem(tempObj);

        yield return new WaitForSeconds(1);
      

		yield return new WaitForSeconds(2);

        tempObj = new int[] { 5, 9 };
        SetActiveItem(tempObj);
    }

    public void loadGameAssets()
    {

        timer.currentLevel = currentlevel;

        // The time limit is the table value for this car and level plus 50 seconds. For example,
        // car 2 on level 1 gets 35 + 50 = 85. CarNumber is expected to be 1 or 2 to select a row.
        timer.timeLeft = levelData.levelTimer[CarNumber - 1][currentlevel - 1] + 50;
        life = 100;

        // HUD texts are found by object name, so these objects must exist in the scene.
        fps = GameObject.Find("FPS").GetComponent<Text>();
        fps.gameObject.SetActive(true);

        PText = GameObject.Find("P_txt").GetComponent<Text>();
        PText.enabled = false;
        PText.resizeTextMaxSize = 12;
        parking_txt = GameObject.Find("parking_txt").GetComponent<Text>();
        parking_txt.resizeTextMaxSize = 12;
        Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();
        Coin_txt.resizeTextMaxSize = 12;

        Distance_Text = GameObject.Find("Distance_mesh").GetComponent<Text>();
        Distance_Text.resizeTextForBestFit = true;
        Distance_Text.resizeTextMaxSize = 12;
        Distance_Text.horizontalOverflow = HorizontalWrapMode.Wrap;

        updateStatus();
    }

    public void warning_cancel()
    {
        Time.timeScale = 1;
        RandomAd.AdLoaded = false;
        // Restores the panels that were open before the warning; a lastUi of 9 stands for the HUD
        // pair 5 and 9.
        if (lastUi == 9)
        {
            tempObj = new int[] { 5, 9 };
            SetActiveItem(tempObj);
        }
        else
        {
            tempObj = new int[] { lastUi };
            SetActiveItem(tempObj);

        }
    }

    public void Quit_app()
    {
        // Time.timeScale is global, so it is reset before each scene load (also in Retry, Level
        // and Menu) to keep a paused scale from carrying into the next scene.
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void enemyDown()
    {
        // Each cleared area lowers the count, adds 500 coins and tries to complete the level.
        // LeveComplete does nothing until the count reaches 0.
        ParkingAreaLeft--;

        totalParked++;

        coinCollect();

        LeveComplete();


        if (ParkingAreaLeft == 0)
        {
            return;
        }

    }


    public IEnumerator collisioneffect(float damage)
    {
        // Damage is truncated to an int and life is clamped at 0. For example, life 15 with damage
        // 20.7 gives -5, which is stored as 0.
        if (life > 0)
        {
            life = life - (int)damage;
        }
        if (life < 0)
        {
            life = 0;
        }

        updateStatus();

        // At zero life, a player with at least 100 coins gets the buy-life offer. Otherwise the
        // level fails.
        if (life <= 0 && PlayerPrefs.GetInt("Coin") >= 100 && GameStart)
        {
            tempObj = new int[] { 11 };
            SetActiveItem(tempObj);
            lastUi = 11;
        }
		else if(life<=0)
		{
			levelFailed();
		}

        yield return new WaitForSeconds(1);

    }

    public void getMoreLife()
    {

        // Ignored after the level has ended or while the failed panel is showing.
        if (!GameStart || lastUi == 1)
        {
            return;
        }

        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 0.05f;

        // 100 coins buy 20 life. Without enough coins, the level fails.
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            life = life + 20;
            int newCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", newCoin - 100);
            tempObj = new int[] { 5, 9 };
            SetActiveItem(tempObj);
            lastUi = 5;
            updateStatus();
        }
        else
        {
            levelFailed();
        }

    }

    public void cancelMoreLife()
    {
        levelFailed();
    }
    public void getMoreTimePanel()
    {
        // Time is frozen while the buy-time offer is open. With fewer than 100 coins, time runs
        // out at once.
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            tempObj = new int[] { 12 };
            SetActiveItem(tempObj);
            lastUi = 12;
			Time.timeScale = 0;
        }
        else
        {


            Timeup();

            return;
        }
    }
    public void getMoreTime()
    {
        if (!GameStart)
        {
            return;
        }

        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 0.05f;

        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            // 100 coins buy 20 seconds and unfreeze time.
            timer.timeLeft = timer.timeLeft + 20;
            int newCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", newCoin - 100);


            updateStatus();
            tempObj = new int[] { 5, 9 };
            SetActiveItem(tempObj);
            lastUi = 5;
			Time.timeScale=1;
        }
		else
		{
			Timeup();
		}
    }

	public void cancelMoreTime()
	{
		// Time is unfrozen before Timeup so that the ending runs at normal speed.
		Time.timeScale = 1;
		Timeup ();
	}

    public void SetActiveItem(int[] obj)
    {

        // Every non-null panel is hidden, then each index listed in obj is shown. Indices outside
        // UI are ignored and repeats are harmless, but each listed index must hold a panel. For
        // example, {5, 9} leaves only panels 5 and 9 visible.
        for (int i = 0; i < UI.Length; i++)
        {
            if (UI[i])
            {
                UI[i].SetActive(false);

            }
            for (int x = 0; x < obj.Length; x++)
            {
                if (obj[x] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    public void Pause()
    {

        // Pausing shows an interstitial and freezes time; Resume requests the next interstitial.
        Ad.ShowInterstitial();
        RandomAd.AdLoaded = false;
        Debug.Log("Pause");
        Time.timeScale = 0;
        tempObj = new int[] { 3 };
        SetActiveItem(tempObj);
        lastUi = 3;

        soundhandler.muteSound();
    }

    public void Resume()
    {
        Time.timeScale = 1;
        tempObj = new int[] { 5, 9 };
        SetActiveItem(tempObj);
        lastUi = 9;

        soundhandler.muteSound();
        Ad.RequestInterstitial();
    }

    public void Next()
    {
        Debug.Log("Next");

        // Stores the next level number and reloads this scene; its Start then reads the stored
        // number.
        PlayerPrefs.SetInt("CurrentLevel", (currentlevel + 1));
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Retry()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
        Debug.Log("Retry");
    }

    public void Level()
    {
        Debug.Log("Level");
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void Menu()
    {
        Debug.Log("Menu");
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void LeveComplete()
    {

        // Completes only once all areas are cleared and no other ending has run. Clearing
        // GameStart then blocks any later ending.
        if (ParkingAreaLeft != 0)
        {
            return;
        }
        if (!GameStart)
        {
            return;
        }
		 
        GameStart = false;

        PlayerVehicle.GetComponent<Rigidbody>().drag = 5f;




        // Progress is saved only when this was the car's newest level and the level is below 20.
        // For example, with Car1Level 3, completing level 4 saves 4.
        if (newestLevel == currentlevel && currentlevel < 20)
        {
            if (CarNumber == 1)
            {
                int nextLevel = PlayerPrefs.GetInt("Car1Level");
                PlayerPrefs.SetInt("Car1Level", nextLevel + 1);
            }
            else if (CarNumber == 2)
            {
                Debug.Log(CarNumber + " Car2Level");
                int nextLevel = PlayerPrefs.GetInt("Car2Level");
                PlayerPrefs.SetInt("Car2Level", nextLevel + 1);
            }


        }


        // Level 20 gets panel 2. Other levels get panel 0, since new int[1] holds a single 0.
        if (currentlevel == 20)
        {
            tempObj = new int[] { 2 };
            SetActiveItem(tempObj);
            lastUi = 2;
        }
        else
        {
            tempObj = new int[1];
            SetActiveItem(tempObj);
            lastUi = 0;
        }

       
        saveScore(1);

        Ad.ShowInterstitial();

    }
    int postionNumber;

    /// <summary>
    /// Every 5 seconds, moves the first parking area to the next marker under _EnemyPosition,
    /// restarting itself until every marker has been used.
    /// </summary>
    public IEnumerator checkPostion()
    {
        yield return new WaitForSeconds(5);

        if (postionNumber < _EnemyPosition.transform.childCount)
        {
            parkingArea[0].transform.position = _EnemyPosition.transform.GetChild(postionNumber).transform.position;
            parkingArea[0].transform.rotation = _EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
            postionNumber++;
            StartCoroutine(checkPostion());
        }
    }

    public void Timeup()
    {
        // Like levelFailed, guarded by GameStart so that only the first ending shows its panel and
        // saves a score.
        if (!GameStart)
        {
            return;
        }
        GameStart = false;

        tempObj = new int[] { 4 };
        lastUi = 4;

        SetActiveItem(tempObj);
        saveScore(2);

        Ad.ShowInterstitial();


    }
    public void levelFailed()
    {
        if (!GameStart)
        {
            return;
        }

       GameStart = false;
        tempObj = new int[] { 1 };
        lastUi = 1;
        SetActiveItem(tempObj);
        saveScore(2);

        Ad.ShowInterstitial();

    }

    /*
	 * @params gameState - {1 - level complete on level, 2 - failth on level }
     * */
    public void saveScore(int gameState)
    {
        // A completed level scores 1000 per cleared area, 10 per life point and 10 per whole
        // second left. For example, 1 area, 80 life and 37.6 s give 1000 + 800 + 370 = 2170. A
        // failure scores 100 per cleared area.
        if (gameState == 1)
        {
            levelscore = ((totalParked * 1000) + (life * 10) + ((int)timer.timeLeft * 10));
        }
        else if (gameState == 2)
        {
            levelscore = totalParked * 100;
        }

        // The level score is added to the saved running total.
        int oldScore = PlayerPrefs.GetInt("TotalScore");

        int newScore = oldScore + levelscore;

        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore;

        PlayerPrefs.SetInt("TotalScore", newScore);



        // The vehicle is braked and made kinematic so it stops after any ending.
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5f;
        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;

        StartCoroutine(showScore());
    }

    /// <summary>
    /// Alternates between the score and the remaining time every second and restarts itself, so it
    /// runs for as long as this object exists.
    /// </summary>
    public IEnumerator showScore()
    {

        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore;
        yield return new WaitForSeconds(1);
        score.text = "Time : " + (int)timer.timeLeft;
        yield return new WaitForSeconds(1);
        StartCoroutine(showScore());

    }

	public void AD1(){

		// Opens one of eight store pages chosen by RandomAd.AdNumber 0 to 7. Any other value opens
		// nothing.
		if (RandomAd.AdNumber == 0) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.cityhelicoptersimulatorgame");
		} else if (RandomAd.AdNumber == 1) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.flightflypilotsimulator&hl=en");
		} else if (RandomAd.AdNumber == 2) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.flightflysim");
		} else if (RandomAd.AdNumber == 3) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.flightsimulator&hl=en");
		} else if (RandomAd.AdNumber == 4) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.forageharvestersimulator");
		} else if (RandomAd.AdNumber == 5) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.hillClimbdirttrucker");
		} else if (RandomAd.AdNumber == 6) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.planeparkingsimulator");
		} else if (RandomAd.AdNumber == 7) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trainsimulatordrive");
		}
	}
}
