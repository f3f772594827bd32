/*
 * Drives the start screen through typed commands to check the social login: a successful authorize
 * answer turns the shop's coin items from logintobuy into coin prices and grants a one-time login
 * reward, only the freshly loaded scene reacts to it, any other answer leaves the player logged
 * out, and a confirmed logout signs out of the same platform. Platform calls are read back as
 * printed lines from the console output that SceneTest captures.
 */
using AssemblyCSharp;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : SceneTest
{
    [Theory]
    [InlineData("QQ", "QQ")]
    [InlineData("Weibo", "SinaWeibo")]
    [InlineData("WeChat", "WeChat")]
    public void EachLoginButtonLogsInAndTheShownShopOffersCoinPurchases(string button, string platform)
    {
        Do("click Skins", "click " + button);
        Assert.Contains("Authorize " + platform, output.ToString());
        Assert.Null(GameObject.Find("LoginPanel"));
        Button buy = BuyButton(Tile("TabPanelSpinners", "Bronze"));
        Assert.Equal("coin_cost", buy.image.sprite.name);
        Assert.Equal("50", buy.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TheFirstLoginGrantsTheRewardWithADialogAndALaterOneDoesNot()
    {
        Do("click Skins", "click QQ");
        // The reward dialog is an instantiated copy, hence the (Clone) suffix added to its name.
        Assert.NotNull(GameObject.Find("ObtainItemDialog(Clone)"));
        Do("click Close");
        Assert.Null(GameObject.Find("ObtainItemDialog(Clone)"));
        Assert.False(Locked(Tile("TabPanelRewards", "Login Gift")));
        Assert.Equal(new[] { "Classic", "Login Gift" }, Tiles("TabPanelOwned").ConvertAll(Name));
        // Logging out and in again with the same platform shows no dialog, so the reward is
        // remembered past a logout.
        Do("click Logout", "click OK", "click QQ");
        Assert.Null(GameObject.Find("ObtainItemDialog(Clone)"));
    }

    [Fact]
    public void AReloadedSceneAnswersALoginAndTheOneDestroyedBeforeDoesNot()
    {
        Do("click Skins");
        // These references are taken before the reload so the test can check that the old scene no
        // longer reacts: it gains no dialog and its owned content keeps its single tile.
        Transform destroyedStartScreen = GameObject.Find("StartScreen").transform;
        Transform destroyedOwned = GameObject.Find("TabPanelOwned").transform.Find("Content");
        Scene.Load();
        Do("click QQ");
        Assert.Null(destroyedStartScreen.Find("ObtainItemDialog(Clone)"));
        Assert.Equal(1, destroyedOwned.childCount);
        Assert.NotNull(GameObject.Find("ObtainItemDialog(Clone)"));
    }

    [Fact]
    public void LogoutAsksFirstAndOkLogsOutOfThePlatformThatLoggedIn()
    {
        Do("click Skins", "click Weibo", "click Logout");
        Assert.NotNull(GameObject.Find("LogoutConfirm"));
        Do("click Cancel");
        Assert.Null(GameObject.Find("LogoutConfirm"));
        Assert.Null(GameObject.Find("LoginPanel"));
        Do("click Logout", "click OK");
        Assert.Null(GameObject.Find("LogoutConfirm"));
        Assert.Contains("CancelAuthorize SinaWeibo", output.ToString());
        Assert.NotNull(GameObject.Find("LoginPanel"));
        Assert.Equal("logintobuy", BuyButton(Tile("TabPanelSpinners", "Bronze")).image.sprite.name);
    }

    [Fact]
    public void AnAnswerOtherThanSuccessLeavesThePlayerLoggedOut()
    {
        // Feeds the handler a Cancel answer directly, with no click, to show that only a success
        // state logs the player in.
        GameObject.Find("StartScreen").GetComponent<ShareSDK>().authHandler(1, ResponseState.Cancel, PlatformType.QQ, null);
        Assert.False(UserModule.Instance.IsLogin);
        Assert.NotNull(GameObject.Find("LoginPanel"));
    }
}
