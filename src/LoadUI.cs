/*
 * Runs the loading screen. Show enters the ready state, which hides the enter button, zeroes the
 * progress bar and asks the shared NetWorkTime for the time. GetTimeResult is the time callback.
 * On success the state moves from ready to ing, and Update then advances the bar one percent per
 * frame until the finish state fills it and reveals the enter button. On failure a retry-only
 * PopBox appears, and its button calls HandleData again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadUI : MonoBehaviour , IUIManager
{
    [SerializeField]
    private Button gotogamebtn;

    [SerializeField]
    private Text processText;

    [SerializeField]
    private Image processImg;


    /// <summary>
    /// Current phase; Update advances progress only in the ing state, and FinishHandleData leaves
    /// any state other than ready untouched.
    /// </summary>
    private LoadState loadsate;
    private int curprocess;
    private float curStep;
    private float stepTime = 0.1f;
    public  void Init()
    {
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        // The state is set before AdsManager is readied, so the time request starts first.
        SetLoadState(LoadState.LoadState_ready);
        AdsManager.Instance.Ready();
    }

    private void  SetLoadState(LoadState state)
    {
        loadsate = state;
        if( state == LoadState.LoadState_ready )
        {
            gotogamebtn.gameObject.SetActive(false);
            curStep = 0.0f;
            SetProcess(0);
            HandleData();
        }
        else if( state == LoadState.LoadState_ing )
        {
            
        }
        else
        {
            //这里可以用于预加载资源或者请求数据
            SetProcess(100);
            // The enter button appears only in the finish state, after progress reaches 100.
            gotogamebtn.gameObject.SetActive(true);
        }
    }

    private void HandleData()
    {
        // Passing state_init hits an empty branch. Assigning the callback with = replaces any
        // earlier handler, so repeated retries do not stack callbacks. It must be set before
        // InitTime so the result reaches this screen.
        GetTimeResult(TimeState.state_init);
        NetWorkTime nTime = Game.Instance.NetWorkTime;
        nTime.onNetWorkTimeDelCallBack = GetTimeResult;
        nTime.InitTime();
    }

    private void FinishHandleData()
    {
        // Only a success that arrives in the ready state starts the progress run; a late or
        // repeated success cannot restart it.
        if (loadsate == LoadState.LoadState_ready )
        {
            SetLoadState(LoadState.LoadState_ing);
        }
    }

    private void SetProcess( int v )
    {
        curprocess = v;
        // Values are capped at 100, with no lower bound; e.g. 37 gives a fillAmount of 0.37 and
        // the text "37%".
        curprocess = Mathf.Min(100 , curprocess);
        float rate = curprocess *1.0f/ 100;
        processImg.fillAmount = rate;
        processText.text = string.Format("{0}%" , curprocess);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if( loadsate == LoadState.LoadState_ing  )
        {
            curStep += 0.02f;
            if( stepTime <= curStep)
            {
                curStep = 0.0f;
                
            }
             // Progress rises by one every frame in the ing state, so a run from 0 ends after 100
             // frames.
             curprocess ++;
             SetProcess(curprocess);

           if( 100 <= curprocess  )
           {
               SetLoadState(LoadState.LoadState_finish);
           }
       }
    }

    //进入游戏
    public void GoToGame()
    {
        Game.Instance.EnterGame();
    }

    public void GameClick()
    {
        MyPlatformType _platform = Game.Instance.PlatformType;
        if( _platform == MyPlatformType.Platform_Ios | _platform == MyPlatformType.Platform_Tap | _platform == MyPlatformType.Platform_haouyou  )
        {
        }
    }



    //------------时间获取----------//

    private void GetTimeResult( TimeState state )
    {
        if( state == TimeState.state_init )
        {
            
        }
        else if(state == TimeState.state_success  )
        {
            FinishHandleData();
        }
        else if( state == TimeState.state_fail )
        {
            // The popup is raised from a coroutine that waits one frame first.
            StartCoroutine(GetDataError());
        }
    }

    private IEnumerator GetDataError()
    {
        yield return null;
        Debug.Log("get time fail");
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = string.Format( "{0}\n{1}" , LgManager.GetLgById( 2 ) , LgManager.WelcomeToQQ() ) ;
        info.btnTitle[0] = LgManager.GetLgById( 1 );
        // With no close button, the only way out is button 0, which retries.
        info.isShowClose = false;
        info.onClickEvent = GetDataErrorBoxClick;
        Game.Instance.PopBox.Show(info);
    }

    private int GetDataErrorBoxClick(int type)
    {
        if( type == 0 )
        {
            // Returning 0 lets PopBox close while the new time request runs.
            HandleData();
        }
        return 0;
    }
}
