/*
 * Checks the skin shop built from the catalogue and the saved PlayerPrefs: which tiles each tab
 * panel holds and where they sit, how the tab buttons change sprite and label colour, and which
 * sprite and state each tile's buy button shows for equipped, owned, reward, social and coin
 * items. Purchases are checked through the coin balance, the owned panel and a reload. Failures
 * are checked through an ErrorMessage clone placed last under the Canvas. Click presses a tile's
 * button and then ends the frame, so that any Destroy whose time has come takes effect.
 */
using System.IO;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinShopTests : SceneTest
{
    [Fact]
    public void TheShopLaysOutTheCatalogueLeavingOutIds2To6()
    {
        // Id 3 is owned yet left out of the shop, so the owned panel still lists only Classic.
        File.WriteAllText("PlayerPrefs.txt", "owned_item_ids=1,3\n");
        Do("click Skins");
        Assert.Equal(new[] { "Classic", "Bronze", "Golden" }, Tiles("TabPanelSpinners").ConvertAll(Name));
        // Tiles step 198 units apart from x = 33: 33, 231, 429.
        Assert.Equal(new[] { 33f, 231f, 429f }, Tiles("TabPanelSpinners").ConvertAll(tile => tile.GetComponent<RectTransform>().anchoredPosition3D.x));
        Assert.Equal(new Vector2(627, 343), GameObject.Find("TabPanelSpinners").transform.Find("Content").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(6, Tiles("TabPanelRewards").Count);
        Assert.Equal(new[] { "Streamer", "Legend" }, Tiles("TabPanelYoutubers").ConvertAll(Name));
        Assert.Equal(new[] { "Classic" }, Tiles("TabPanelOwned").ConvertAll(Name));
        Transform shop = GameObject.Find("SkinShop").transform;
        // With no tab clicked, the owned panel is the last child of SkinShop, so it is drawn in
        // front.
        Assert.Equal("TabPanelOwned", shop.GetChild(shop.childCount - 1).name);
    }

    [Theory]
    [InlineData("Owned")]
    [InlineData("Spinners")]
    [InlineData("Rewards")]
    [InlineData("Youtubers")]
    public void ATabButtonIsCheckedAndBringsItsPanelToTheFront(string tab)
    {
        Do("click Skins", "click TabPanel" + tab + "Button");
        Transform shop = GameObject.Find("SkinShop").transform;
        Assert.Equal("TabPanel" + tab, shop.GetChild(shop.childCount - 1).name);
        // Each tab belongs to a left, middle or right sprite family, and Rewards and Youtubers
        // share the right one.
        foreach ((string other, string side) in new[] { ("Owned", "left"), ("Spinners", "middle"), ("Rewards", "right"), ("Youtubers", "right") })
        {
            Button button = GameObject.Find("TabPanel" + other + "Button").GetComponent<Button>();
            // The checked tab's label gets one colour, an unchecked Youtubers label another, and
            // every other label is white.
            Color colour = other == tab ? new Color(0.21f, 0.5f, 0.56f, 1f) : other == "Youtubers" ? new Color(1f, 0.58f, 0.12f, 1f) : new Color(1f, 1f, 1f, 1f);
            Assert.Equal("btn_spinners_" + side + (other == tab ? "_checked" : "_normal"), button.image.sprite.name);
            Assert.Equal(colour, button.GetComponentInChildren<Text>().color);
        }
    }

    [Fact]
    public void EachTileShowsItsArtLockAndTheButtonForItsState()
    {
        File.WriteAllText("PlayerPrefs.txt", "owned_item_ids=1,30\n");
        Do("click Skins");
        GameObject classic = Tile("TabPanelSpinners", "Classic");
        // Classic is equipped without any choice being made, so its button is the disabled 48 by
        // 48 check mark on the checked background.
        Button equipped = BuyButton(classic);
        Assert.Equal(("ic_item_checked", false, "bg_itemcase_checked"), (equipped.image.sprite.name, equipped.enabled, classic.GetComponent<Image>().sprite.name));
        Assert.Equal(new Vector2(48, 48), equipped.GetComponent<RectTransform>().sizeDelta);
        Assert.False(Locked(classic));
        Assert.Equal("use", BuyButton(Tile("TabPanelYoutubers", "Streamer")).image.sprite.name);
        // While logged out, the login reward tile is disabled, and the other reward tiles show
        // their social action.
        Button unlock = BuyButton(Tile("TabPanelRewards", "Login Gift"));
        Assert.Equal(("unlock", false), (unlock.image.sprite.name, unlock.enabled));
        Assert.Equal(new[] { "unlock", "follow", "tweet", "like", "subscribe", "join" }, Tiles("TabPanelRewards").ConvertAll(tile => BuyButton(tile).image.sprite.name));
        GameObject bronze = Tile("TabPanelSpinners", "Bronze");
        // A coin item shows logintobuy while logged out and stays locked.
        Assert.Equal(("logintobuy", true), (BuyButton(bronze).image.sprite.name, Locked(bronze)));
        Assert.Equal("items-t11", bronze.transform.Find("Spin").GetComponent<Image>().sprite.name);
        Assert.Equal("items-t1", Tile("TabPanelSpinners", "Golden").transform.Find("Spin").GetComponent<Image>().sprite.name);
        // Legend's button is hidden entirely, not just disabled.
        Assert.False(BuyButton(Tile("TabPanelYoutubers", "Legend")).gameObject.activeSelf);
    }

    [Fact]
    public void BuyingWithEnoughCoinsOwnsTheItemForGood()
    {
        // With 120 coins, buying Bronze at the 50 it shows once logged in leaves 70, and this is
        // read after a reload, so the purchase must have been saved.
        File.WriteAllText("PlayerPrefs.txt", "coins=120\n");
        Do("click Skins", "click QQ");
        Click(Tile("TabPanelSpinners", "Bronze"));
        // Login Gift is listed because logging in also grants the login reward.
        Assert.Equal(new[] { "Classic", "Bronze", "Login Gift" }, Tiles("TabPanelOwned").ConvertAll(Name));
        Scene.Load();
        Do("click Skins");
        GameObject bronze = Tile("TabPanelSpinners", "Bronze");
        Assert.Equal(("use", false), (BuyButton(bronze).image.sprite.name, Locked(bronze)));
        Assert.Equal(new[] { "Classic", "Bronze", "Login Gift" }, Tiles("TabPanelOwned").ConvertAll(Name));
        Assert.Equal(70, LocalStorage.Instance().GetCoins());
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsAnErrorFor2SecondsAndCanBeTriedAgain()
    {
        Do("click Skins", "click QQ");
        GameObject golden = Tile("TabPanelSpinners", "Golden");
        Click(golden);
        Transform canvas = GameObject.Find("Canvas").transform;
        Assert.Equal("ErrorMessage(Clone)", canvas.GetChild(canvas.childCount - 1).name);
        Assert.Contains("Not enough coins", canvas.GetChild(canvas.childCount - 1).GetComponentInChildren<Text>().text);
        Assert.True(Locked(golden));
        // Waits just over the 2 seconds that the error stays up; EndFrame then carries out the
        // Destroy that has come due.
        Thread.Sleep(2100);
        Object.EndFrame();
        Assert.Null(GameObject.Find("ErrorMessage(Clone)"));
        // Once the error is gone, a second click shows it again, so a failed purchase does not
        // block further tries.
        Click(golden);
        Assert.NotNull(GameObject.Find("ErrorMessage(Clone)"));
    }

    [Fact]
    public void LoggedOutABuyButtonAsksToLogIn()
    {
        Do("click Skins");
        Click(Tile("TabPanelSpinners", "Bronze"));
        Assert.Equal("Please login to buy", GameObject.Find("ErrorMessage(Clone)").GetComponentInChildren<Text>().text);
    }

    [Theory]
    [InlineData("Follower", "https://twitter.com/intent/follow?")]
    [InlineData("Tweeter", "https://twitter.com/intent/tweet?")]
    [InlineData("Liker", "fb://page/")]
    [InlineData("Subscriber", "https://www.youtube.com/channel/")]
    [InlineData("Joiner", "https://discordapp.com/invite/")]
    public void ASocialTileOpensItsLinkAndTheItemIsOwned(string name, string link)
    {
        Do("click Skins", "click QQ");
        Click(Tile("TabPanelRewards", name));
        // The link shows up as a printed OpenURL line, and the tile shows use straight after the
        // click.
        Assert.Contains("OpenURL " + link, output.ToString());
        Assert.Equal("use", BuyButton(Tile("TabPanelRewards", name)).image.sprite.name);
    }

    [Fact]
    public void UseItEquipsTheItemAndTheCheckMarkMovesToIt()
    {
        // Bronze (id 11) is owned while logged out; clicking its use button equips it, the check
        // mark moves over from Classic, and Golden stays at logintobuy.
        File.WriteAllText("PlayerPrefs.txt", "owned_item_ids=1,11\n");
        Do("click Skins");
        Click(Tile("TabPanelSpinners", "Bronze"));
        Assert.Equal(new[] { "use", "ic_item_checked", "logintobuy" }, Tiles("TabPanelSpinners").ConvertAll(tile => BuyButton(tile).image.sprite.name));
        Assert.Equal(11, UserModule.Instance.CurrentItemId);
    }
}
