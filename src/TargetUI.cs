/*
 * Scrollable list of level targets. Init binds the ScroViewList and registers OnUpdateCellInfo,
 * which fills each cell with the target name, the reward, a numbered list of requirements and a
 * finished marker. Show pulls the full target list from the data manager each time it opens.
 * BackClick hides all cells and returns the game to the function UI state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetUI : MonoBehaviour,IUIManager
{
    private ScroViewList scroViewList;
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
    }

    private void OnUpdateCellInfo(ScroViewCell cell,CellDataInfo dataInfo)
    {
        TargetInfo info = (TargetInfo)dataInfo;
        Text lvltext = cell.transform.Find("lvl").GetComponent<Text>();
        Text context = cell.transform.Find("des").GetComponent<Text>();
        Text rewardnode = cell.transform.Find("reward").GetComponent<Text>();
        Transform finishnode = cell.transform.Find("finishicon");


        rewardnode.text = string.Format(LgManager.GetLgById(86), info.addMoneyBuff);
        
        lvltext.text = info.GetTargetName();
        string contextstr = string.Format(LgManager.GetLgById(87),1, GlobaleData.MoneySplit(info.needMoney.ToString()));
        string swstr = string.Format(LgManager.GetLgById(88), 2, info.needsw);
        contextstr += string.Format("\n{0}",swstr);

        // Requirements 1 and 2 are fixed, so produce entries are numbered from 3. The returned
        // index is the next free number for the optional lines below.
        int index=  ConfigTargetDes(info,ref contextstr);

        PersonalLvl curlvl = Game.GameDataManager.PersonLvl;
        // Targets at or below the player's current level are marked as done.
        if(info.level <= curlvl)
        {
            finishnode.gameObject.SetActive(true);
        }
        else
        {
            finishnode.gameObject.SetActive(false);
        }

        // Optional requirements appear only when their value is positive, and they continue the
        // numbering. With two produce entries, they take numbers 5 and 6.
        if(0 < info.ckSPace)
        {
            string ckspacestr = string.Format(LgManager.GetLgById(106), index, info.ckSPace);
            contextstr += string.Format("\n{0}", ckspacestr);
            index++;
        }

        if (0 < info.yunSHuDuiLie)
        {
            string yunshunum = string.Format(LgManager.GetLgById(107), index, info.yunSHuDuiLie);
            contextstr += string.Format("\n{0}", yunshunum);
            index++;
        }


        context.text = contextstr;
    }

    /// <summary>
    /// Appends one line to des for each entry in produceList, in enumeration order, and returns 3
    /// plus the entry count. An empty list leaves des unchanged and returns 3.
    /// </summary>
    private int ConfigTargetDes(TargetInfo targetinfo,ref string des)
    {
        int index = 3;
        foreach(var kv in targetinfo.produceList)
        {
            GoodsBigType type = kv.Key;
            int num = kv.Value;

            des += "\n";
            string str = string.Format(LgManager.GetLgById(105), index, LgManager.GetHuoJiaName(type), num);
            des += str;
            index ++;
        }

        return index;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();

        UpdateList();
    }

    private void UpdateList()
    {
        List<CellDataInfo> targetinfo;
        Game.GameDataManager.GetTargetInfoList(out targetinfo);

        scroViewList.UpdateShow(targetinfo, true);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
        Game.Instance.SetGameState(GameState.GameState_funcUI);
    }
}
