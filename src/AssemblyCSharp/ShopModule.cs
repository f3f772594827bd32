/*
 * Lazy singleton whose catalogue is read once, on the first Instance access, and afterwards only
 * filtered. Ownership is not cached; it is read from LocalStorage on every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The catalogue from Resources/items and the items the player owns.
    /// </summary>
    public class ShopModule
    {
        static ShopModule instance;
        List<Api.Item> items;

        public static ShopModule Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShopModule();
                    // Expects a JSON object with an items array, such as {"items":[{"id":1,...}]};
                    // if the items resource is missing, Load gives null and .text throws.
                    instance.items = JsonUtility.FromJson<Catalogue>(Resources.Load<TextAsset>("items").text).items;
                }
                return instance;
            }
        }

        public List<Api.Item> GetCategoryList(string category)
        {
            // Exact, case-sensitive match against a Category name such as "Reward".
            return items.FindAll(item => item.category == category);
        }

        public List<Api.Item> GetMineItems()
        {
            List<int> ownedIds = LocalStorage.Instance().GetOwnedItemIds();
            return items.FindAll(item => ownedIds.Contains(item.id));
        }

        public bool IsOwner(int id)
        {
            return LocalStorage.Instance().GetOwnedItemIds().Contains(id);
        }

        public Api.Item GetItem(int id)
        {
            // Gives null when no item has that id.
            return items.Find(item => item.id == id);
        }

        class Catalogue
        {
            public List<Api.Item> items;
        }
    }
}
