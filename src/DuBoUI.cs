using UnityEngine;

/// <summary>
/// 资产界面打开的面板
/// </summary>
public class DuBoUI : MonoBehaviour, IUIManager
{
    public void Init()
    {
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
}
