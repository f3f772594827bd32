/*
 * Checks the start screen: the name kept in NameInput, how Start keeps, cuts, saves or replaces
 * the name before the round begins, and that Skins and Tips open panels which Close hides again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests : SceneTest
{
    /// <summary>
    /// The field is looked up on each read, so after a reload it comes from the newly loaded scene.
    /// </summary>
    static InputField NameField => GameObject.Find("NameInput").GetComponent<InputField>();

    [Fact]
    public void NewPlayerSeesAnEmptyNameAndTheLoginPanel()
    {
        Assert.Equal(string.Empty, NameField.text);
        Assert.NotNull(GameObject.Find("LoginPanel"));
    }

    [Fact]
    public void StartSavesTheNameAndStartsTheRoundUnderIt()
    {
        Do("type Bob", "click Start");
        Assert.Null(GameObject.Find("StartScreen"));
        Assert.Equal("Bob", Controller.playerName);
        Scene.Load();
        Assert.Equal("Bob", NameField.text);
    }

    [Fact]
    public void ANameThatCounts30IsCutTo9AndOneThatCounts29IsKept()
    {
        // Twenty-nine characters are kept whole, while thirty are cut to the first nine, and the
        // cut name is the one saved.
        Do("type " + new string('a', 29), "click Start");
        Assert.Equal(new string('a', 29), Controller.playerName);
        Scene.Load();
        Do("type " + new string('b', 30), "click Start");
        Assert.Equal(new string('b', 9), Controller.playerName);
        Scene.Load();
        Assert.Equal(new string('b', 9), NameField.text);
    }

    [Fact]
    public void AnEmptyNameStartsUnderARandomNameThatIsNotSaved()
    {
        Do("click Start");
        // An empty name becomes U followed by six digits, and the field is still empty after a
        // reload.
        Assert.Matches("^U[0-9]{6}$", Controller.playerName);
        Scene.Load();
        Assert.Equal(string.Empty, NameField.text);
    }

    [Fact]
    public void SkinsOpensTheBuiltShopCloseHidesItAndSkinsShowsItUnrebuilt()
    {
        Do("click Skins");
        GameObject tile = Tiles("TabPanelSpinners")[0];
        Do("click Close");
        Assert.Null(GameObject.Find("SkinShop"));
        Do("click Skins");
        // Assert.Same shows that the second Skins click reuses the same tile object rather than
        // rebuilding the shop.
        Assert.Same(tile, Tiles("TabPanelSpinners")[0]);
    }

    [Fact]
    public void TipsOpensTheTipsPanelAndCloseHidesIt()
    {
        Do("click Tips");
        Assert.NotNull(GameObject.Find("TipsPanel"));
        Do("click Close");
        Assert.Null(GameObject.Find("TipsPanel"));
    }
}
