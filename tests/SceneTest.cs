using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in and the game's singletons hold static state: each test starts from cleared
/// PlayerPrefs, a logged-out player and a freshly loaded scene, and reads what is printed.
/// </summary>
public abstract class SceneTest
{
    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        ModuleSignal.LoginStatusChanged.RemoveAllListeners();
        ModuleSignal.ObtainItemEvent.RemoveAllListeners();
        ModuleSignal.MineItemsUpdate.RemoveAllListeners();
        UserModule.Instance.Logout();
        File.Delete("PlayerPrefs.txt");
        System.Console.SetOut(output);
        Scene.Load();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    protected static GameMainController Controller => Camera.main.GetComponent<GameMainController>();

    protected static List<GameObject> Tiles(string panel)
    {
        Transform content = GameObject.Find(panel).transform.Find("Content");
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).ToList();
    }

    protected static string Name(GameObject tile)
    {
        return tile.transform.Find("Name").GetComponent<Text>().text;
    }

    protected static GameObject Tile(string panel, string name)
    {
        return Tiles(panel).First(tile => Name(tile) == name);
    }

    protected static Button BuyButton(GameObject tile)
    {
        return tile.transform.Find("BuyButton").GetComponent<Button>();
    }

    protected static bool Locked(GameObject tile)
    {
        return tile.transform.Find("Lock").GetComponent<Image>().enabled;
    }

    /// <summary>
    /// Clicks the tile's button as the start does, and ends the frame.
    /// </summary>
    protected static void Click(GameObject tile)
    {
        BuyButton(tile).Click();
        Object.EndFrame();
    }
}
