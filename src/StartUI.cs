/*
 * Runs the start screen: restores the saved player name, shows the login panel only while logged
 * out, forwards social login and logout to LoginAndShareManager, and starts the game with the
 * typed name or a random one. Awake attaches the share component and hands it to
 * LoginAndShareManager before any login button is used. The login-status listener is added in
 * OnEnable and removed in OnDisable. The obtain-item listener lives from Start to OnDestroy.
 */
using System;
using AssemblyCSharp;
using Services;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StartUI : MonoBehaviour
{
    private const string TAG = "StartUI";
    GameMainController gameBehavior;
    public GameObject loginUI;
    public GameObject logoutUI;
    public InputField nameInput;
    public ObtainItemDialog dialog;
    /// <summary>
    /// Stores the lambda so OnDestroy can remove the same delegate instance it added.
    /// </summary>
    UnityAction<Api.Item, ItemObtainChannel> obtainItemListener;

    void Awake()
    { 
		Debug.Log("StartUI Awake");
        gameBehavior = (GameMainController)Camera.main.GetComponent(typeof(GameMainController));
        cn.sharesdk.unity3d.ShareSDK shareSdk = this.gameObject.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
        Services.LoginAndShareManager.Instance().setShareSdk(shareSdk);
    }

    void OnEnable()
    {
        Debug.Log("StartUI OnEnable");
        string storedName = AssemblyCSharp.LocalStorage.Instance().GetPlayerName();
        if (storedName != null && storedName.Length > 0)
        {
            nameInput.text = storedName;
        }

        updateLoginButtons(AssemblyCSharp.UserModule.Instance.IsLogin);

        ModuleSignal.LoginStatusChanged.AddListener(LoginStatusChanged);
    }

    void LoginStatusChanged(bool loginStatus)
    {
		Debug.Log("LoginStatusChanged: " + loginStatus);
        updateLoginButtons(loginStatus);
    }

    public void ShowSkinShop()
    {
        gameBehavior.ShowSkinShop();
    }

    public void ShowTipsPanel()
    {
        gameBehavior.ShowTipsPanel();
    }

    void Start()
    {
		Debug.Log("StartUI Start");
        // Only items obtained through login open the dialog; the item itself is not passed to it.
        ModuleSignal.ObtainItemEvent.AddListener(obtainItemListener = (Api.Item item, ItemObtainChannel type) => 
        {
            if (type == ItemObtainChannel.LOGIN)
            {
                ShowObtainItemDialog();
            }
        });
    }

    private void ShowObtainItemDialog()
    {
        Instantiate(dialog, transform);
        
    }

    void updateLoginButtons(bool loginStatus) 
    {
        // Only loginUI is toggled here; logoutUI is controlled by the logout buttons.
        if (loginStatus)
        {
            loginUI.SetActive(false);
        }
        else
        {
            loginUI.SetActive(true);
        }
    }

    /**
     * listeners
     */

    public void StartGameButtonClickListener()
    {
        string inputName = nameInput.text;
        if (inputName != null && inputName.Length > 0)
        {
            // Each character counts at most 3, so a total of 30 or more means at least 10
            // characters and Substring(0, 9) stays in range. For example, 10 CJK characters give
            // 30 and are cut to 9.
            if (CalculateBytes(inputName) >= 30)
            {
                inputName = inputName.Substring(0, 9);
            }
            LocalStorage.Instance().SetPlayerName(inputName);
        }
        else
        {
            // A generated name is used for this game but is not saved to LocalStorage.
            inputName = randomName();
        }

        gameBehavior.StartGame(inputName);
    }

    public int CalculateBytes(string name)
    {
        //30个字节
        int bytesCount = 0;
        foreach (char ch in name)
        {
            // Characters from 0x4E00 to 0x9FA5 count 3, characters up to 0xFF count 1, and all
            // others count 0. For example, "ab中" gives 1 + 1 + 3 = 5.
            if (ch >= 0x4e00 && ch <= 0x9fa5)
            {
                bytesCount += 3;
            }
            else if (ch >= 0 && ch <= 0xff)
            {
                bytesCount += 1;
            }
        }

        Debug.Log("-----num:" + bytesCount);
        return bytesCount;
    }

    private string randomName() 
    {
        // Unity's integer Random.Range excludes the maximum, so the name is "U" followed by a
        // number from 100000 to 999998.
        int num = UnityEngine.Random.Range(100000, 999999);
        return "U" +  num;
    }

    public void OnQQLoginClick()
    {
        LoginAndShareManager.Instance().QQLogin();
    }

    public void OnWeiboLoginClick()
    {
        LoginAndShareManager.Instance().WeiboLogin();
    }

    public void OnWechatLoginClick()
    {
        LoginAndShareManager.Instance().WechatLogin();
    }

    public void OnLogoutClick()
    {
        // Opens a confirmation panel; the actual logout happens in OnLogoutCheck.
        logoutUI.SetActive(true);
    }

    public void OnLogoutCheck()
    {
        logoutUI.SetActive(false);
        LoginAndShareManager.Instance().Logout();
    }

    public void OnLogoutCancel()
    {
        logoutUI.SetActive(false);
    }

    void OnDisable()
    {
        ModuleSignal.LoginStatusChanged.RemoveListener(LoginStatusChanged);
    }

    void OnDestroy()
    {
        ModuleSignal.ObtainItemEvent.RemoveListener(obtainItemListener);
    }
}
