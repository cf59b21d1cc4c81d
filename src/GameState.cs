/*
 * Runs the game's screen flow as one persistent object and holds most shared game values in static
 * fields that Fish, GameProgressBar and GameResult read and write. Awake keeps the first instance
 * across scene loads and destroys later copies. Start initialises the fader, camera, border and
 * audio helpers, loads or creates the save string in PlayerPrefs and opens the main menu. Each
 * load method sets uiState first, because setWindow, setBackground and setUI switch object groups
 * off and then on from that value. Level numbers live in fixed three-digit fields of gameData,
 * read by setLevelNumber and written by saveLevelNumber.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Класс состояния игры.
/// </summary>
public class GameState : MonoBehaviour
{
    /// <summary>
    /// Объект состояния игры.
    /// </summary>
    public static GameState gameState;

    /// <summary>
    /// Перечисление состояний интерфейса.
    /// </summary>
    public enum UIStates
    {
        /// <summary>
        /// setWindow and setBackground handle only MainMenu, SelectLevel and Game, and setUI also
        /// handles Pause, Lose and Win; NextLevel and Replay have no case in any of them, so every
        /// group those methods touch stays hidden.
        /// </summary>
        MainMenu, SelectLevel, Game, Pause, Lose, Win, NextLevel, Replay
    }

    /// <summary>
    /// Состояние интерфейса.
    /// </summary>
    public static UIStates uiState;

    /// <summary>
    /// Перечисление типов игрока.
    /// </summary>
    public enum PlayerStates
    {
        /// <summary>
        /// Picks which bear objects are shown and which gameData fields hold the level numbers.
        /// </summary>
        BBear, LBear
    }

    public static PlayerStates playerState;

    /// <summary>
    /// Все объекты состояния.
    /// </summary>
    public GameObject backgroundObj,
                                    backMainMenu,
                                    backSelectLevel;
    public Transform                bgPicture;
    public GameObject               backGame;

    public GameObject mainMenuObj,
                                    mainMenuBBear,
                                    mainMenuLbear,
                                    mainMenuSoundOn,
                                    mainMenuSoundOff;

    public GameObject selectLevelObj,
                                    selectLevelBBear,
                                    selectLevelLBear;

    public GameObject GameObj,
                                    gameBBear,
                                    gameLBear,
                                    gameRope,
                                    gameHook;

    public GameObject UIObj,
                                    uiMainMenu,
                                    uiGame,
                                    uiSelectLevel,  
                                    uiPauseMenu,
                                    uiLevelEnd,
                                    uiNextLevel,
                                    uiReplay,
                                    uiBBear,
                                    uiLBear,
                                    uiProgressBar,
                                    uiStar,                                    
                                    uiFishLine,
                                    uiProgressLine,
                                    uiTimeBar,
                                    fishesPoolPref;

    /// <summary>
    /// Текущий уровень.
    /// </summary>
    public static int currentLevel;

    /// <summary>
    /// Достигнутый максимальный уровень.
    /// </summary>
	public static int maxLevel;

    /// <summary>
    /// Игровое время.
    /// </summary>
    public static float gameTime;

    /// <summary>
    /// Максимальное игровое время.
    /// </summary>
    public static float maxGameTime;

    /// <summary>
    /// Триггер подсчета игрового времени.
    /// </summary>
    public static bool isRunningTime;

    /// <summary>
    /// Текущее количество рыб.
    /// </summary>
    public static int fishesCurrent;

    /// <summary>
    /// Количество рыб.
    /// </summary>
    public static int fishesMax;

    /// <summary>
    /// Количество видимых рыб на экране.
    /// </summary>
    [SerializeField] public static int activeFishes;

    /// <summary>
    /// Титгер остановки игры.
    /// </summary>
    public static bool isPaused;

    /// <summary>
    /// Строка сохранения игровых данных.
    /// </summary>
    public static string gameData = string.Empty;

    ///<summary>
    /// Обновлялся ли счетчик/
    /// </summary>
    public static bool isCounterUpdated = true;

	/// <summary>
	/// Ссылка на скрипт управления шторкой.
	/// </summary>
	[SerializeField] private C_Fader mc_fader;

	/// <summary>
	/// Управление камерой.
	/// </summary>
	[SerializeField] private CameraSwipe mc_cameraSwipe;

	/// <summary>
	/// Границы игрового мира.
	/// </summary>
	[SerializeField] private WorldBorders mc_worldBorders;

	/// <summary>
	/// Управление звуковым фоном.
	/// </summary>
	[SerializeField] private C_Audio mc_audio;

	/// <summary>
	/// Триггер нажатия кнопки.
	/// </summary>
	public static bool isAnyButtonPressed;

	/// <summary>
	/// Условия создания синглтона.
	/// </summary>
	private void Awake()
    {
        // The first instance survives scene loads and becomes gameState; any later GameState
        // object destroys itself, so only one copy handles the screens.
        if (gameState == null)
        {
            DontDestroyOnLoad(gameObject);
            gameState = this;
        }
        else if (gameState != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Загрузка данных.
    /// </summary>
    private void Start()
    {
		mc_fader.f_Init();
		mc_cameraSwipe.f_Init();
		mc_worldBorders.f_Init();
		mc_audio.f_Init();
		// Moves the level-select background's x to the world x of the screen's bottom-left corner,
		// keeping its y and z.
		backSelectLevel.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x, backSelectLevel.transform.position.y, backSelectLevel.transform.position.z);

		if (PlayerPrefs.HasKey("gameData"))
        {
            gameData = PlayerPrefs.GetString("gameData");
        }
        else
        {
            // First run writes a default save. Traced through setLevelNumber, characters 1-3, 4-6,
            // 8-10 and 11-13 each read "001", so both players start with current and maximum level
            // 1.
            PlayerPrefs.SetString("gameData", "b001001l001001s1");
            PlayerPrefs.Save();
            gameData = PlayerPrefs.GetString("gameData");
        }

		loadMainMenu();
	}

    /// <summary>
    /// Загрузка объектов главного меню.
    /// </summary>
    public void loadMainMenu()
    {
        uiState = UIStates.MainMenu;
        MainMenuBears.isSelected = false;
        setWindow();
        setBackground();
        setUI();
        C_Audio.f_PlayMusic1();
		isAnyButtonPressed = false;
	}

    /// <summary>
    /// Загрузка объектов меню выбора уровня.
    /// </summary>
    public void loadSelectLevel()
    {
        uiState = UIStates.SelectLevel;
        // Level numbers are read for the chosen player here; loadLevel does not re-read them and
        // plays whatever currentLevel holds.
        setLevelNumber();
        SelectLevelStars.isLevelUpdated = true;
        setWindow();
        setBackground();
        setUI();
        C_Audio.f_PlayMusic1();
        C_Audio.f_Music1Volume(1, false, true);
		isAnyButtonPressed = false;
		InteractableObjects.sounds.Clear();
	}

    /// <summary>
    /// Загрузка объектов уровня.
    /// </summary>
    public void loadLevel()
    {
        uiState = UIStates.Game;        
        setWindow();
        setBackground();
        // The fish pool is rebuilt on every level load, replays included, so fish start again from
        // the prefab.
        instantiateFishesPool();
        setUI();
        // Clearing isCounterUpdated inside this call makes GameProgressBar draw the empty bar for
        // the new level.
        setLevelParameters();
        gameTime = 0;
        C_Audio.f_PlayMusic2();
		isAnyButtonPressed = false;
		InteractableObjects.sounds.Clear();
	}

    /// <summary>
    /// Метод установки игрового окна.
    /// </summary>
    private void setWindow()
    {

        // All three windows go off first, so exactly one is active in MainMenu, SelectLevel or
        // Game and none in any other state.
        mainMenuObj.SetActive(false);
        selectLevelObj.SetActive(false);
        GameObj.SetActive(false);        

        switch (uiState)
        {
            case UIStates.MainMenu:
                mainMenuObj.SetActive(true);
                break;
            case UIStates.SelectLevel:
                selectLevelObj.SetActive(true);
                switch (playerState)
                {
                    case PlayerStates.BBear:
                        selectLevelBBear.SetActive(true);
                        selectLevelLBear.SetActive(false);                        
                        break;
                    case PlayerStates.LBear:
                        selectLevelBBear.SetActive(false);
                        selectLevelLBear.SetActive(true);                        
                        break;
                }
                break;
            case UIStates.Game:
                GameObj.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Метод установки параметров уровня.
    /// </summary>
    private void setLevelParameters()
    {
        switch (playerState)
        {
            case PlayerStates.BBear:
                gameBBear.SetActive(true);
                gameLBear.SetActive(false);                
                break;
            case PlayerStates.LBear:
                gameBBear.SetActive(false);
                gameLBear.SetActive(true);                
                break;
        }
        fishesCurrent = 0;
        // Integer division: level 1 needs 7 fish, level 5 needs 8, level 10 needs 10. Levels below
        // 20 get maxGameTime 70, level 20 and above get 110.
        fishesMax = 7 + currentLevel / 3;
        if (currentLevel < 20)
        {
            maxGameTime = 70;
        }
        else if (currentLevel >= 20)
        {
            maxGameTime = 110;
        }
        isCounterUpdated = false;
        // Restarts the count for the new pool, which Fish decrements each time one of its fish is
        // deactivated.
        activeFishes = 0;
    }

    /// <summary>
    /// Метод установки картинок игрового окна.
    /// </summary>
    private void setBackground()
    {
        backMainMenu.SetActive(false);
        backSelectLevel.SetActive(false);
        backGame.SetActive(false);

        switch (uiState)
        {
            case UIStates.MainMenu:
                backMainMenu.SetActive(true);
                break;
            case UIStates.SelectLevel:
                backSelectLevel.SetActive(true);                
                break;
            case UIStates.Game:
                backGame.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Метод создания пулла рыбок.
    /// </summary>
    private void instantiateFishesPool()
    {
        // Destroy with delay 0 still removes the old pool only at the end of the frame, so for the
        // rest of this frame two objects named "FishesPool" can exist and GameObject.Find may
        // return either.
        if (GameObject.Find("FishesPool"))
        {
            Destroy(GameObject.Find("FishesPool"), 0);
        }

        GameObject fishesPool = Instantiate(fishesPoolPref, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // As a child of GameObj, the pool is hidden and shown together with the game window.
        fishesPool.transform.SetParent(GameObj.transform);
        fishesPool.name = "FishesPool";           
    }

    /// <summary>
    /// Метод установки параметров игрового интерфейса.
    /// </summary>
    public void setUI()
    {
        uiMainMenu.SetActive(false);
        uiSelectLevel.SetActive(false);
        uiGame.SetActive(false);
        uiLevelEnd.SetActive(false);
        uiLBear.SetActive(false);
        uiBBear.SetActive(false);
        uiPauseMenu.SetActive(false);
        uiTimeBar.SetActive(false);
        uiProgressBar.SetActive(false);

        switch (uiState)
        {
            case UIStates.MainMenu:
                uiMainMenu.SetActive(true);                
                // Volume exactly 0 shows the sound-off icon; any positive volume shows sound-on.
                if (AudioListener.volume > 0)
                {
                    mainMenuSoundOff.SetActive(false);
                    mainMenuSoundOn.SetActive(true);
                }
                else if (AudioListener.volume == 0)
                {
                    mainMenuSoundOff.SetActive(true);
                    mainMenuSoundOn.SetActive(false);
                }
                break;
            case UIStates.SelectLevel:
                uiSelectLevel.SetActive(true);                
                break;
            case UIStates.Game:
                // Entering Game clears isPaused; Lose and Win set it and stop isRunningTime, while
                // Pause leaves both flags as they were.
                isPaused = false;
                uiGame.SetActive(true);
                uiTimeBar.SetActive(true);
                uiProgressBar.SetActive(true);                
                break;
            case UIStates.Pause:
                uiGame.SetActive(true);
                uiTimeBar.SetActive(true);
                uiProgressBar.SetActive(true);
                uiPauseMenu.SetActive(true);                
                break;
            case UIStates.Lose:                
                isPaused = true;
                uiGame.SetActive(true);
                uiTimeBar.SetActive(true);
                uiProgressBar.SetActive(true);
                uiLevelEnd.SetActive(true);
                switch (playerState)
                {
                    case PlayerStates.BBear:
                        uiBBear.SetActive(true);
                        uiBBear.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"lose",true);  
                        break;
                    case PlayerStates.LBear:
                        uiLBear.SetActive(true);
                        uiLBear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "lose", true);
                        break;
                }
                isRunningTime = false;
                break;
            case UIStates.Win:
                isPaused = true;
                uiGame.SetActive(true);
                uiTimeBar.SetActive(true);
                uiProgressBar.SetActive(true);
                uiLevelEnd.SetActive(true);
                switch (playerState)
                {
                    case PlayerStates.BBear:
                        uiBBear.SetActive(true);
                        uiBBear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "win", true);
                        break;
                    case PlayerStates.LBear:
                        uiLBear.SetActive(true);
                        uiLBear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "win", true);
                        break;
                }
                isRunningTime = false;
                break;
        }

		// Clears the press guard that GameResult and InteractableObjects check, so buttons work
		// again after every screen change made through setUI.
		isAnyButtonPressed = false;
    }

    /// <summary>
    /// Метод установки номера уровня.
    /// </summary>
    private void setLevelNumber()
    {

        if (playerState == PlayerStates.BBear)
        {
            // Substring reads fixed positions: BBear's current level is characters 1-3 and its
            // maximum 4-6, and LBear uses 8-10 and 11-13. A string shorter than 14 characters, or
            // a non-numeric field, makes this throw.
            currentLevel = int.Parse(gameData.Substring(1, 3));
            maxLevel = int.Parse(gameData.Substring(4, 3));
        }
        else if (playerState == PlayerStates.LBear)
        {
            currentLevel = int.Parse(gameData.Substring(8, 3));
            maxLevel = int.Parse(gameData.Substring(11, 3));
        }
    }    

    /// <summary>
    /// Метод сохранения номера уровня игрока в тех же полях, что читает setLevelNumber.
    /// </summary>
    public void saveLevelNumber(int _current, int _max)
    {
        // Format "000" pads to three digits: 12 and 15 give "012015", which replaces characters
        // 1-6 for BBear or 8-13 for LBear. Values must stay within 0-999 for the later fields to
        // keep their positions.
        string fields = _current.ToString("000") + _max.ToString("000");
        if (playerState == PlayerStates.BBear)
        {
            gameData = gameData.Substring(0, 1) + fields + gameData.Substring(7);
        }
        else
        {
            gameData = gameData.Substring(0, 8) + fields + gameData.Substring(14);
        }
        // Written and saved at once, so the new numbers are what Start loads next time.
        PlayerPrefs.SetString("gameData", gameData);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Метод сброса состояний рыбака и удочки.
    /// </summary>
    public void resetBearAndRod()
    {
        FRod.isHook = true;
        FRod.fishType = 0;
        Bear.bearState = Bear.bearStates.Waiting;
        FRod.rodState = FRod.FRodStates.Waiting;  
        // The skeleton reset is skipped when Bear.bearAnimation is null; the states above are
        // reset either way.
        if (Bear.bearAnimation != null)
        {
            Bear.bearAnimation.skeleton.SetToSetupPose();
            Bear.bearAnimation.state.SetAnimation(0, "idle", true);
        }
        // Scale 0 in y and z collapses the rope until something scales it again.
        gameRope.transform.localScale = new Vector3(1f, 0f, 0f);
        // Rope and hook are turned back by FRod.angle before it is zeroed; zeroing first would
        // make these rotations do nothing.
        gameRope.transform.Rotate(0f, 0f, -FRod.angle);
        gameHook.transform.Rotate(0f, 0f, -FRod.angle);
        FRod.angle = 0;
        FRod.hasFish = false;
    }
}
