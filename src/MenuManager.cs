/*
 * Holds references to the game's manager components and initializes them when its GameObject
 * awakes. Awake publishes the first instance through the static field, calls Initialize on each
 * Inspector-assigned manager in a fixed order, and looks up the analytics and quest managers on
 * the same GameObject.
 */
using UnityEngine;


public class MenuManager : MonoBehaviour 
{
    //public variable
    public static MenuManager instance = null;
    public SaveLoadManager_t3 saveLoadManager_t3;
    public eLanguage_t3 currentLanguage;
    public EnergyManager_t3 energyManager_t3;
    public LowPowerModeManager_t3 lowPowerModeManager_t3;
    public CoinManager_t3 coinManager_t3;
    public DigiPointsManager_t3 digiPointsManager_t3;
    public DisplayCanvasHandler_t3 displayCanvasHandler_t3;
    public TierManager_t3 tierManager_t3;
    public LadderManager_t3 ladderManager_t3;
    public ScreenManager_t3 screenManager_t3;
    public LoadingScreenUI_t3 loadingScreenUI_t3;
    public SoundManager_t3 soundManager_t3;
    public GachaData_t3 gachaData_t3;
    public ProductData_t3 productData_t3;
    public ControlHandler_t3 controlHandler_t3;
    public RewardManager_t3 rewardManager_t3;
    public RewardData_t3 rewardData_t3;
    public GameData_t3 gameData_t3;
    public MusicController_t3 musicController_t3;
    public InAppManager_t3 inappManager_t3;
    public PopupManager_t3 popupManager_t3;
    public ProfileCanvasHandler_t3 profileCanvasHandler_t3;
    //private 
    private AnalyticsManager_t3 analyticsManager_t3;
    /// <summary>
    /// Found with GetComponent in Awake rather than assigned in the Inspector; it stays null if the
    /// GameObject has no QuestManager_t3.
    /// </summary>
    private QuestManager_t3 questManager_t3;

    public void Awake()
    {
        // The check uses Unity's object truthiness, so instance is taken over when it is null or
        // refers to a destroyed MenuManager; a second live MenuManager leaves instance alone but
        // still runs every Initialize below.
        if (!instance)
        {
            instance = this;
        }

        // These calls run in this order within a single Awake; if any referenced field is
        // unassigned the call throws, and the managers listed after it are not initialized.
        saveLoadManager_t3.Initialize();
        energyManager_t3.Initialize();
        lowPowerModeManager_t3.Initialize();
        coinManager_t3.Initialize();
        digiPointsManager_t3.Initialize();
        displayCanvasHandler_t3.Initialize();
        analyticsManager_t3 = GetComponent<AnalyticsManager_t3>();
        tierManager_t3.Initialize();
        ladderManager_t3.Initialize();
        screenManager_t3.Initialize();
        loadingScreenUI_t3.Initialize();
        soundManager_t3.Initialize();
        gachaData_t3.Initialize();
        productData_t3.Initialize();
        controlHandler_t3.Initialize();
        rewardManager_t3.Initialize();
        rewardData_t3.Initialize();
        gameData_t3.Initialize();
        questManager_t3 = GetComponent<QuestManager_t3>();
        musicController_t3.Initialize();
        inappManager_t3.Initialize();
        popupManager_t3.Initialize();
        profileCanvasHandler_t3.Initialize();
    }
}
