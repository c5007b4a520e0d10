/*
 * Central MonoBehaviour singleton that ties the game together. Awake publishes itself as Instance,
 * fetches the GameDataManager and TurnBased components that RequireComponent guarantees on the
 * same object, and runs Init on each serialized UI panel before the first frame. Start shows the
 * loading screen. EnterGame later opens or creates the save, queues the startup events on
 * GameDataManager.GameEventM and switches to the function panel. SetGameState records a gameState
 * and toggles panel visibility, while the "bgm" PlayerPrefs flag decides whether the looping
 * background track plays.
 */
using UnityEngine;
using UnityEngine.UI;

//游戏管理脚本
[RequireComponent(typeof(GameDataManager))]
[RequireComponent(typeof(TurnBased))]
public class Game : MonoBehaviour
{   
	/// <summary>
	/// Assigned in Awake. Any access through Game.Instance before this object's Awake has run gets
	/// null.
	/// </summary>
	public static Game Instance;
	// No game runs before EnterGame: TurnBased neither steps nor saves at the loading screen.
	public const GameState GAME_NONE = GameState.GameState_LoadUI;
	 [SerializeField] 	private LoadUI loadui;
	 [SerializeField]	private FuncUI funcUI;
	 [SerializeField]	private JiuHuiUI jiuhuiUI;
	 [SerializeField]	private PopBox popBox;
	 [SerializeField]	private TipsUI tipsUI;
	 [SerializeField]	private LogTextUI logTextUI;
	 [SerializeField]	private ChengJiuUI chengjiuUI;
	 [SerializeField]	private SetUI setUI;
	 [SerializeField]	private TargetUI targetUI;
	 [SerializeField]	private InputUI inputUI;
	 [SerializeField]   private Text testText;
     [SerializeField]   private SignInUI signinUI;
     [SerializeField]   private RemoveadsUI removeadsui;
     [SerializeField]  private ZiChanUI zichanUI;
     [SerializeField]  private DuBoUI duboUI;
     [SerializeField]  private OtherUI otherUI;
     [SerializeField]  private GuaJiUI guajiUI;
     [SerializeField]  private GoodsManagerUI goodsmanagerUI;
     [SerializeField]  private NetWorkTime networktime;
	 [SerializeField]  private AudioSource bgmSource;

     //游戏管理类
    public static GameDataManager GameDataManager
    {
        // Assigned once in Awake from the component on this GameObject; static so events can reach
        // it as Game.GameDataManager without an instance.
        get;private set;
    }

    //回合类
    public static TurnBased TurnBased
    {
        get;private set;
    }

    public void UpdateTestText(string str)
    {
        testText.text = str;
    }

   
    //游戏状态
    GameState gameState;
    public GameState GetGameState()
    {
        return gameState;
    }
    
    
	public MyPlatformType PlatformType
    {
        get;private set;
    }
    void Awake()
    {
        // The platform is fixed here, and TestInfo passes it to GlobaleData.GetGameURl to choose
        // the URL it opens.
        PlatformType = MyPlatformType.Platform_Tap;
        // Set before any Init call below, so code they run already finds Game.Instance assigned.
        Instance = this;
        NetWorkTime.Init();
        //初始化游戏管理类
        GameDataManager = GetComponent<GameDataManager>();
        // The data manager, its ChengJiuM and TurnBased are all initialised before any UI panel's
        // Init runs.
        GameDataManager.InitInfo();
        GameDataManager.ChengJiuM.InitInfo();

        TurnBased = GetComponent<TurnBased>();
        TurnBased.InitInfo();

        LoadUI.Init();
        FuncUI.Init();
        JiuHuiUI.Init();
        PopBox.Init();
        tipsUI.Init();
        LogTextUI.Init();
        ChengJiuUI.Init();
        SetUI.Init();
        TargetUI.Init();

        InputUI.Init();
        SignInUI.Init();
        RemoveadsUI.Init();
        ZiChanUI.Init();
        DuBoUI.Init();
        OtherUI.Init();
        GuaJiUI.Init();
        GoodsManagerUI.Init();
        // Applies the stored preference at startup: with no saved "bgm" key IsPlayBGM returns
        // true, so music starts on first launch.
        SetBGMState(IsPlayBGM());
    }
    
    //游戏状态变换
    public void SetGameState(GameState state)
    {
        // The state is recorded before the switch, so a state with no case below still changes
        // GetGameState while leaving every panel as it is.
        gameState = state;
        switch (state)
        {
            // FuncUI is hidden here and shown only in the funcUI case; the remaining cases leave
            // FuncUI, PopBox, InputUI and OtherUI as they are.
            case GameState.GameState_LoadUI:
                {
                    LoadUI.Show();
                    FuncUI.Hide();
                    JiuHuiUI.Hide();
                    TargetUI.Hide();
                    PopBox.Hide();
                    InputUI.Hide();
                    SetUI.Hide();
                    ZiChanUI.Hide();
                    TargetUI.Hide();
                    OtherUI.Hide();
                }
                break;
            case GameState.GameState_funcUI:
                {
                    LoadUI.Hide();
                    FuncUI.Show();
                    JiuHuiUI.Hide();
                    TargetUI.Hide();
                    ChengJiuUI.Hide();
                    SetUI.Hide();
                    ZiChanUI.Hide(); 
                }
                break;
            case GameState.GameState_JiuHuiUI:
                {
                    LoadUI.Hide();
                    JiuHuiUI.Show();
                    TargetUI.Hide();
                    ChengJiuUI.Hide();
                    SetUI.Hide();
                    ZiChanUI.Hide();
                }
                break;
            case GameState.GameState_targetUI:
                {
                    LoadUI.Hide();
                    JiuHuiUI.Hide();
                    TargetUI.Show();
                    ChengJiuUI.Hide();
                    SetUI.Hide();
                    ZiChanUI.Hide();
                }
                break;
            case GameState.GameState_chengJiuUI:
                {
                    LoadUI.Hide();
                    JiuHuiUI.Hide();
                    TargetUI.Hide();
                    ChengJiuUI.Show();
                    SetUI.Hide();
                    ZiChanUI.Hide();
                }
                break;
            case GameState.GameState_settUI:
                {
                    LoadUI.Hide();
                    JiuHuiUI.Hide();
                    TargetUI.Hide();
                    ChengJiuUI.Hide();
                    SetUI.Show();
                    ZiChanUI.Hide();
                }
                break;
            case GameState.GameState_zichanUI:
                {
                    LoadUI.Hide();
                    JiuHuiUI.Hide();
                    TargetUI.Hide();
                    ChengJiuUI.Hide();
                    SetUI.Hide();
                    ZiChanUI.Show();
                }
                break;
        }
    }

    public bool IsPlayBGM()
    {
        // A missing key defaults to 1, so music stays on until SetBGMState(false) stores 0.
        int bgm = PlayerPrefs.GetInt("bgm",1);
        return bgm == 1;
    }
    public void SetBGMState(bool b)
    {
		if(b)
		{
			PlayerPrefs.SetInt("bgm",1);
			// When the track is already playing, only the preference is saved and playback is not
			// restarted from the beginning.
			if(bgmSource.isPlaying)
				return;
           	bgmSource.loop = true;
			bgmSource.Play();
			
		}
		else
		{
			// Turning music off stores 0 even when nothing is playing, so the choice survives a
			// restart.
			PlayerPrefs.SetInt("bgm",0);
			if(bgmSource.isPlaying)
				bgmSource.Stop();
		}
    }
    
    //游戏界面
    public LoadUI LoadUI
    {
        get
        {
             return loadui;
        }
    }

    public NetWorkTime NetWorkTime
    {
        get
        {
            return networktime;
        }
    }

	public FuncUI FuncUI
    {
        get
        {
            return funcUI;
        }
    }

	public JiuHuiUI JiuHuiUI
    {
        get
        {
            return jiuhuiUI;
        }
    }

	public PopBox PopBox
    {
        get
        {
            return popBox;
        }
    }

	public TipsUI TipsUI
    {
        get
        {
            return tipsUI;
        }
    }
	public LogTextUI LogTextUI
    {
        get
        {
            return logTextUI;
        }
    }
	public ChengJiuUI ChengJiuUI
    {
        get
        {
            return chengjiuUI;
        }
    }
	public SetUI SetUI
    {
        get
        {
            return setUI;
        }
    }

	public TargetUI TargetUI
    {
        get
        {
            return targetUI;
        }
    }
	public InputUI InputUI
    {
        get
        {
            return inputUI;
        }
    }
    public SignInUI SignInUI
    {
        get
        {
            return signinUI;
        }
    }
    public RemoveadsUI RemoveadsUI
    {
        get
        {
            return removeadsui;
        }
    }
    public ZiChanUI ZiChanUI
    {
        get
        {
            return zichanUI;
        }
    }
    public OtherUI OtherUI
    {
        get 
        {
            return otherUI;
        }
    }
    public GuaJiUI GuaJiUI
    {
        get 
        {
            return guajiUI;
        }
    } 
    public GoodsManagerUI GoodsManagerUI
    {
        get
        {
            return goodsmanagerUI;
        }
    }
    public DuBoUI DuBoUI
    {
        get
        {
            return duboUI;
        }
    }
   
    /// <summary>
    /// Advances the data manager by dt first, then refreshes the function panel's time and list
    /// displays, so they show the values just updated.
    /// </summary>
    public void UpdateEvent(float dt)
    {
        GameDataManager.UpdateEvent(dt);
        FuncUI.UpdateTime();
        FuncUI.UpdateDataList();
    }
   
    // Use this for initialization
    void Start()
    {
        // Every launch opens on the loading screen; only EnterGame moves on to the function panel.
        SetGameState(GameState.GameState_LoadUI); 
    }
    
    public void GamesUrl()
    {

    }
    void Update()
    {

    }

    public void UpdatePersonShowInfo()
    {
        Game.Instance.FuncUI.UpdatePersonInfo();
    }

    public void EnterGame()
    {
        AdsManager.Instance.Ready();
        // TurnBased.Reset runs once before the save is opened and again after the startup events
        // are queued.
        TurnBased.Reset();
        // 数据管理类打开存档
        if (GameDataManager.OpenFile())
        {
            // Only a positive offline time queues the payout popup; zero or less queues nothing.
            if(0 < GameDataManager.OffLineTime)
            {
                GameDataManager.GameEventM.AddGameEvent(new GameOffLineProfit());
            }
       
        }
        else
        {
            // When OpenFile returns false, a new game is created instead, and no offline payout is
            // queued.
            GameDataManager.NewGame("solvabex");
        }

        // GameEventManager.UpdateEvent steps events in list order and stops at the first Step that
        // returns true, so the events queued earlier here take priority within an update.
        GameDataManager.GameEventM.AddGameEvent(new TestInfo());

        // SignInTips waits 15 s and checks IsCanSignIn again before it opens the panel.
        if (GameDataManager.IsCanSignIn())
        {
            GameDataManager.GameEventM.AddGameEvent(new SignInTips());
        }
        GameDataManager.GameEventM.AddGameEvent(new SaveGameInfo());
        TurnBased.Reset();
        //设置游戏状态为fun界面
        SetGameState(GameState.GameState_funcUI);
        // Refreshes the time display immediately rather than waiting for the next UpdateEvent.
        FuncUI.UpdateTime();
    }
}
