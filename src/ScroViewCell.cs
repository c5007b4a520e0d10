using UnityEngine;

/// <summary>
/// 滚动列表的一个格子，格子上的按钮把自己的类型交给列表的 onClickDelegate
/// </summary>
public class ScroViewCell : MonoBehaviour
{
    public CellDataInfo CellData { get; set; }

    public ScroViewList ListView { get; set; }

    public void ClickEvent(int type)
    {
        if (ListView != null && ListView.onClickDelegate != null)
        {
            ListView.onClickDelegate(CellData, type);
        }
    }
}
