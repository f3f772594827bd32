/*
 * Lazily created singleton that maps the player's name, coins, equipped item and owned item ids
 * onto PlayerPrefs keys. Nothing is cached, so each getter reads PlayerPrefs again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The player's saved data. A new player has no name, no coins, and owns and uses item 1.
    /// </summary>
    public class LocalStorage
    {
        static LocalStorage instance;

        public static LocalStorage Instance()
        {
            if (instance == null)
            {
                instance = new LocalStorage();
            }
            return instance;
        }

        public string GetPlayerName()
        {
            return PlayerPrefs.GetString("name", string.Empty);
        }

        public void SetPlayerName(string name)
        {
            PlayerPrefs.SetString("name", name);
        }

        public int GetCoins()
        {
            return PlayerPrefs.GetInt("coins", 0);
        }

        public void SetCoins(int coins)
        {
            PlayerPrefs.SetInt("coins", coins);
        }

        public int GetCurrentItemId()
        {
            return PlayerPrefs.GetInt("current_item_id", 1);
        }

        public void SetCurrentItemId(int id)
        {
            PlayerPrefs.SetInt("current_item_id", id);
        }

        public List<int> GetOwnedItemIds()
        {
            // Owned ids are kept comma-joined, so "1,4" gives [1, 4]; int.Parse throws on an empty
            // or malformed entry.
            return PlayerPrefs.GetString("owned_item_ids", "1").Split(',').Select(int.Parse).ToList();
        }

        public void AddOwnedItemId(int id)
        {
            // There is no duplicate check: adding 4 to "1,4" stores "1,4,4".
            PlayerPrefs.SetString("owned_item_ids", string.Join(",", GetOwnedItemIds().Append(id)));
        }
    }
}
