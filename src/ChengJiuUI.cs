/*
 * Shows the achievement list panel and lets the player collect finished achievements. Init wires a
 * ScroViewList to OnUpdateCellInfo, which fills each visible cell from its ChengJiuInfo. Show
 * rebuilds the list from Game.GameDataManager and brings the panel to the front. A Get button
 * click finds its cell, checks the entry, grants the reward and refreshes the list without
 * resetting the scroll. Init must run before Show, because the text and list references are only
 * set there.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ChengJiuUI : MonoBehaviour, IUIManager
{
    Text titleText;
    Text numText;
    ScroViewList scroViewList;
    ChengJiuInfo curdateinfo;

    // Use this for initialization
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();
        // InitInfo runs before the delegate is assigned and before any UpdateShow call, so the
        // list is ready before it is first filled.
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();

        scroViewList.onUpdateDelegate = OnUpdateCellInfo;

        // The panel starts hidden; only Show makes it visible.
        Hide();
    }
    /// <summary>
    /// Called by the list for each cell it shows; cells are reused, so every child is set on each
    /// call instead of once per cell.
    /// </summary>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        var cellData = (ChengJiuInfo)dataInfo;

        Text nameText = cell.transform.Find("name").GetComponent<Text>();
        Text desText = cell.transform.Find("text1").GetComponent<Text>();
        Text rewardText = cell.transform.Find("text2").GetComponent<Text>();
        GameObject finish = cell.transform.Find("finish").gameObject;
        finish.SetActive(cellData.IsFinish);
        Button getbtn = cell.transform.Find("get").GetComponent<Button>();
        // Removing before adding keeps one GetCilck handler on a reused cell; otherwise each
        // refresh would stack another and fire the reward path several times.
        getbtn.onClick.RemoveListener(GetCilck);
        getbtn.onClick.AddListener(GetCilck);
        // The button shows only for finished entries whose reward has not been taken; finished and
        // collected entries just show the finish mark.
        if (cellData.IsFinish && !cellData.IsGet)
        {
            getbtn.gameObject.SetActive(true);
        }
        else
        {
            getbtn.gameObject.SetActive(false);
        }

        string des = LgManager.GetLgById(4);
        string name = cellData.GetName();
        nameText.text = name;

        // Text 4 is a two-slot template filled here with a label and the description, and again
        // below with a label and the progress.
        string desurl = string.Format(des, LgManager.GetLgById(79), cellData.GetDes());

        // These start at 0 and 100 and are passed by ref, so GetCurValue can overwrite them;
        // progress 3 of 10 prints as "3/10".
        long curv = 0, targetv = 100;
        cellData.GetCurValue(ref curv, ref targetv);
        string curtext = string.Format("{0}/{1}", curv, targetv);
        string targettext = string.Format(des, LgManager.GetLgById(80), curtext);

        string desinfo = string.Format("{0}\n{1}", desurl, targettext);
        desText.text = desinfo;
        rewardText.text = string.Format(LgManager.GetLgById(81), cellData.GetRewardStr());
    }
    /// <summary>
    /// 点击 获取按钮
    /// </summary>
    public void GetCilck()
    {
        // The clicked button is the selected object, and its parent must hold the ScroViewCell, so
        // the button has to stay a direct child of the cell.
        GameObject sender = EventSystem.current.currentSelectedGameObject;
        ScroViewCell cell = sender.transform.parent.GetComponent<ScroViewCell>();
        var cellData = (ChengJiuInfo)cell.CellData;

        curdateinfo = cellData;

        // Re-checks the same condition that showed the button, so a stale or repeated click grants
        // nothing.
        if (curdateinfo == null || !curdateinfo.IsFinish || curdateinfo.IsGet)
        {
            Debug.Log("error chengjiu info");
            return;
        }
        string sLg = string.Format(LgManager.GetLgById(82), curdateinfo.GetName());
        Game.Instance.LogTextUI.Show(sLg, LogType.LogType_good);
        curdateinfo.GetReward();

        // false keeps the scroll position, so the list stays where the player was.
        UpdateList(false);

    }

    public void Show()
    {
        UpdateList(true);

        transform.gameObject.SetActive(true);
        // Moving to last sibling draws the panel above the other UI under the same parent.
        transform.SetAsLastSibling();
    }

    void UpdateList(bool isreset)
    {
        List<CellDataInfo> allCellList = new List<CellDataInfo>();
        // GetChengJiuList fills the list and returns the finished count; with 3 finished out of 10
        // the header reads "label:3/10".
        int nFinishSum = Game.GameDataManager.GetChengJiuList(allCellList);


        scroViewList.UpdateShow(allCellList, isreset);

        titleText.text = LgManager.GetLgById(83);
        numText.text = string.Format("{0}:{1}/{2}", LgManager.GetLgById(84), nFinishSum, allCellList.Count);

    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
    public void BackClick()
    {
        // The cells are hidden before the panel, so the next Show rebuilds them from scratch.
        scroViewList.HideAllCell();
        Hide();
    }
}
