using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void ScroViewUpdateDelegate(ScroViewCell cell, CellDataInfo dataInfo);
public delegate void ScroViewClickDelegate(CellDataInfo dataInfo, int type);

/// <summary>
/// 滚动列表：每条数据一个格子，格子由 cellPrefab 复制并放在 content 下，多余的格子隐藏以便复用
/// </summary>
public class ScroViewList : MonoBehaviour
{
    [SerializeField]
    private ScroViewCell cellPrefab;

    [SerializeField]
    private RectTransform content;

    private List<ScroViewCell> cellList = new List<ScroViewCell>();

    public ScroViewUpdateDelegate onUpdateDelegate;
    public ScroViewClickDelegate onClickDelegate;

    /// <summary>
    /// 行间距
    /// </summary>
    public int SpaceRow { get; set; }

    public void InitInfo()
    {
        // The prefab is only a template and is never shown itself.
        cellPrefab.gameObject.SetActive(false);
    }

    public void UpdateShow(List<CellDataInfo> list, bool isReset)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (cellList.Count <= i)
            {
                ScroViewCell newcell = Instantiate(cellPrefab);
                newcell.transform.SetParent(content);
                newcell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                newcell.ListView = this;
                cellList.Add(newcell);
            }
            ScroViewCell cell = cellList[i];
            cell.gameObject.SetActive(true);
            cell.CellData = list[i];
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell, list[i]);
            }
        }
        for (int i = list.Count; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
        if (isReset)
        {
            // (0,1) is the top of the list.
            GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        }
    }

    public void HideAllCell()
    {
        foreach (ScroViewCell cell in cellList)
        {
            cell.gameObject.SetActive(false);
        }
    }
}
