using System;

namespace AssemblyCSharp
{
    /// <summary>
    /// The player's login state (not saved: each start is logged out), equipped item and purchases.
    /// </summary>
    public class UserModule
    {
        static UserModule instance;

        public static UserModule Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UserModule();
                }
                return instance;
            }
        }

        public bool IsLogin { get; private set; }

        public int CurrentItemId
        {
            get { return LocalStorage.Instance().GetCurrentItemId(); }
            set { LocalStorage.Instance().SetCurrentItemId(value); }
        }

        /// <summary>
        /// Pays the item's cost in coins and owns it; the callback gets an error instead when the
        /// player has too few coins.
        /// </summary>
        public void BuyItem(int id, Action<Exception, Api.Item> callback)
        {
            LocalStorage storage = LocalStorage.Instance();
            Api.Item item = ShopModule.Instance.GetItem(id);
            int coins = storage.GetCoins();
            if (item.cost_coins > coins)
            {
                callback(new Exception("Not enough coins: " + item.name + " costs " + item.cost_coins + ", you have " + coins), null);
                return;
            }
            storage.SetCoins(coins - item.cost_coins);
            storage.AddOwnedItemId(id);
            ModuleSignal.MineItemsUpdate.Invoke(ShopModule.Instance.GetMineItems());
            callback(null, item);
        }

        /// <summary>
        /// Logs in and grants each Reward that cannot be bought and is not owned yet.
        /// </summary>
        public void Login()
        {
            IsLogin = true;
            bool granted = false;
            foreach (Api.Item item in ShopModule.Instance.GetCategoryList(Api.Category.Reward.ToString()))
            {
                if (!item.can_purchase && !ShopModule.Instance.IsOwner(item.id))
                {
                    LocalStorage.Instance().AddOwnedItemId(item.id);
                    ModuleSignal.ObtainItemEvent.Invoke(item, ItemObtainChannel.LOGIN);
                    granted = true;
                }
            }
            if (granted)
            {
                ModuleSignal.MineItemsUpdate.Invoke(ShopModule.Instance.GetMineItems());
            }
            ModuleSignal.LoginStatusChanged.Invoke(true);
        }

        public void Logout()
        {
            IsLogin = false;
            ModuleSignal.LoginStatusChanged.Invoke(false);
        }
    }
}
