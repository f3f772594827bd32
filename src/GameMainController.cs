using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// On the main camera: switches between the start screen, the tips panel and the skin shop, and
/// starts the round.
/// </summary>
public class GameMainController : MonoBehaviour
{
    public GameObject startUI;
    public GameObject tipsPanel;
    public SkinShop skinShop;
    public string playerName;

    public void ShowSkinShop()
    {
        skinShop.gameObject.SetActive(true);
        skinShop.ShowSkinShop();
    }

    public void HideSkinShop()
    {
        skinShop.gameObject.SetActive(false);
    }

    public void ShowTipsPanel()
    {
        tipsPanel.SetActive(true);
    }

    /// <summary>
    /// The round itself is not part of these scripts: the name is kept and logged.
    /// </summary>
    public void StartGame(string name)
    {
        startUI.SetActive(false);
        playerName = name;
        Debug.Log("StartGame " + name);
    }
}
