/*
 * Load destroys the previous roots, then builds three new ones: Main Camera with the
 * GameMainController; Canvas with the start screen, tips panel and skin shop; and Prefabs with the
 * shop tile, error message, loading overlay and item dialog, which other scripts reach through
 * fields. Add and AddButton do all the parenting, and AddButton gives each button an Image and at
 * most one click listener. Prefabs is never activated, so its objects stay out of the printed tree
 * and their components get no Awake, OnEnable or Start.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene that the scripts expect, with only the objects and fields that they look up or bind.
/// It is wired while inactive and then activated, as Unity loads a scene; loading it again first
/// destroys the scene loaded before.
/// </summary>
public static class Scene
{
    public static GameObject[] Roots = new GameObject[0];

    public static void Load()
    {
        foreach (GameObject root in Roots)
        {
            Object.Destroy(root);
        }
        // On the first load Roots is empty, so nothing is destroyed before this call.
        Object.EndFrame();

        GameObject camera = new GameObject("Main Camera");
        // Made inactive before AddComponent, so GameMainController's start-up calls wait until the
        // camera is activated at the end, after startUI, tipsPanel and skinShop are assigned.
        camera.SetActive(false);
        camera.AddComponent<Camera>();
        GameMainController controller = camera.AddComponent<GameMainController>();
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        SkinListItem tile = Add("SkinListItem", prefabs).AddComponent<SkinListItem>();
        tile.spinBackgroundImg = tile.gameObject.AddComponent<Image>();
        tile.spinNameText = Add("Name", tile.gameObject).AddComponent<Text>();
        tile.spinLockImg = Add("Lock", tile.gameObject).AddComponent<Image>();
        tile.spinImg = Add("Spin", tile.gameObject).AddComponent<Image>();
        tile.spinBuyButton = AddButton("BuyButton", tile.gameObject, null);
        tile.spinBuyButtonCoinText = Add("CoinText", tile.spinBuyButton.gameObject).AddComponent<Text>();
        tile.errorMessageUIPrefab = Add("ErrorMessage", prefabs).AddComponent<ErrorMessage>();
        tile.errorMessageUIPrefab.errorMessageText = Add("Text", tile.errorMessageUIPrefab.gameObject).AddComponent<Text>();
        tile.loadingUIPrefab = Add("Loading", prefabs).AddComponent<Loading>();
        ObtainItemDialog dialog = Add("ObtainItemDialog", prefabs).AddComponent<ObtainItemDialog>();
        // The listener's target is the dialog component itself, the only kind of target that
        // UnityEvent.CopyFor retargets when the dialog is copied.
        AddButton("Close", dialog.gameObject, dialog.OnCloseClick);

        StartUI start = Add("StartScreen", canvas).AddComponent<StartUI>();
        start.dialog = dialog;
        start.nameInput = Add("NameInput", start.gameObject).AddComponent<InputField>();
        AddButton("Start", start.gameObject, start.StartGameButtonClickListener);
        AddButton("Skins", start.gameObject, start.ShowSkinShop);
        AddButton("Tips", start.gameObject, start.ShowTipsPanel);
        AddButton("Logout", start.gameObject, start.OnLogoutClick);
        start.loginUI = Add("LoginPanel", start.gameObject);
        AddButton("QQ", start.loginUI, start.OnQQLoginClick);
        AddButton("Weibo", start.loginUI, start.OnWeiboLoginClick);
        AddButton("WeChat", start.loginUI, start.OnWechatLoginClick);
        start.logoutUI = Add("LogoutConfirm", start.gameObject);
        // Starts hidden, unlike LoginPanel, which is left active here.
        start.logoutUI.SetActive(false);
        AddButton("OK", start.logoutUI, start.OnLogoutCheck);
        AddButton("Cancel", start.logoutUI, start.OnLogoutCancel);
        controller.startUI = start.gameObject;

        GameObject tips = Add("TipsPanel", canvas);
        tips.SetActive(false);
        AddButton("Close", tips, () => tips.SetActive(false));
        controller.tipsPanel = tips;

        SkinShop shop = Add("SkinShop", canvas).AddComponent<SkinShop>();
        // Stays hidden until GameMainController.ShowSkinShop activates it.
        shop.gameObject.SetActive(false);
        AddButton("Close", shop.gameObject, shop.HideSkinShop);
        // Each call writes the content view straight into the shop field through out; panels are
        // appended in this order, so Youtubers is last until a tab button moves another panel
        // behind it.
        shop.tabPanelOwned = AddTabPanel("Owned", shop, out shop.ownedSkinContenView);
        shop.tabPanelSpinners = AddTabPanel("Spinners", shop, out shop.spinnersSkinContentView);
        shop.tabPanelRewards = AddTabPanel("Rewards", shop, out shop.rewardsSkinContenView);
        shop.tabPanelYoutubers = AddTabPanel("Youtubers", shop, out shop.youtubersSkinContentView);
        shop.skinListItemPrefab = tile;
        shop.loadingUIPrefab = tile.loadingUIPrefab;
        controller.skinShop = shop;

        // Replaced before activation, so the next Load destroys these three, Prefabs included,
        // even though it never becomes active.
        Roots = new[] { camera, canvas, prefabs };
        // The camera goes first, so GameMainController wakes before the scripts under Canvas.
        camera.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>
    /// A tab panel with its button, whose click also brings the panel to the front, and its
    /// content view.
    /// </summary>
    static GameObject AddTabPanel(string tab, SkinShop shop, out GameObject contentView)
    {
        GameObject panel = Add("TabPanel" + tab, shop.gameObject);
        // The click moves the panel to the end of the shop's children, which makes it the last one
        // printed.
        Button button = AddButton("TabPanel" + tab + "Button", panel, panel.transform.SetAsLastSibling);
        Add("Text", button.gameObject).AddComponent<Text>().text = tab;
        contentView = Add("Content", panel);
        return panel;
    }

    static GameObject Add(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        // Reparenting takes the new object out of the scene roots it joined on creation; under an
        // inactive parent its components stay asleep.
        obj.transform.SetParent(parent.transform);
        return obj;
    }

    static Button AddButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject obj = Add(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
