/*
 * Drives one shop tile: from a login flag and an item record it fills in the name, lock icon and
 * item sprite, plus a single action button whose label, image and click handler depend on
 * purchasability, ownership, the selected item, category, login state and item id. SetIsLogin must
 * be called before SetItemData, because SetItemData runs Init at once and the button choice reads
 * isLogin. A click either sends a purchase request through UserModule, whose result comes back to
 * BuyCallback and re-runs Init, changes the selected item and asks ancestors to refresh the shop,
 * or shows a short-lived error message.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
   public class SkinListItem : MonoBehaviour
    {
        public Image spinBackgroundImg;
        public Text spinNameText;
        public Image spinLockImg;
        public Image spinImg;
        public Button spinBuyButton;
        public Text spinBuyButtonCoinText;
        /// <summary>
        /// Both prefabs are instantiated under the scene object named "Canvas", not under this
        /// tile.
        /// </summary>
        public ErrorMessage errorMessageUIPrefab;
        public Loading loadingUIPrefab;
        /// <summary>
        /// Holds the overlay created in OnBuy, so BuyCallback or an external-action branch can
        /// destroy it later.
        /// </summary>
        public GameObject loadingUI;
        public bool isLogin;
        public int[] snsItemIds = new int[] { 7, 8, 9, 10, 67 };
        /// <summary>
        /// Set together with itemId in SetItemData; BuyCallback later replaces itemData but leaves
        /// itemId as it was.
        /// </summary>
        public Api.Item itemData;
        int itemId;


        public void SetIsLogin(bool isLoginStatus)
        {
            isLogin = isLoginStatus;
        }

        /// <summary>
        /// Entry point that fills the tile; Init reads isLogin, so call SetIsLogin before this.
        /// </summary>
        public void SetItemData(Api.Item data)
        {
            itemData = data;
            itemId = itemData.id;
            Init();
        }

        /// <summary>
        /// Re-run after every purchase result, so each step must overwrite the previous state, not
        /// assume a fresh tile.
        /// </summary>
        void Init()
        {
            SetSpinName(itemData.name);
            SetSpinLockImg(itemData.can_purchase);
            SetSpinImg();
            SetButton();
        }

        void SetSpinName(string spinName)
        {
            spinNameText.text = spinName;
        }

        /// <summary>
        /// Lock visibility comes only from ShopModule ownership of itemId; the can_purchase
        /// argument is not consulted.
        /// </summary>
        void SetSpinLockImg(bool can_purchase)
        {
            if (!ShopModule.Instance.IsOwner(itemId))
            {
                ShowSkinLockImg();
            }
            else {
                HideSkinLockImg();
            }
        }

        void SetSpinImg()
        {
            // The sprite path is built from the id, e.g. id 25 loads
            // "TextureAssets/spin/items-t25"; when no such sprite exists the items-t1 sprite is
            // shown instead.
            Sprite spinImgSprite = (Sprite)Resources.Load("TextureAssets/spin/items-t" + itemId, typeof(Sprite));
            if (spinImgSprite == null)
            {
                spinImgSprite = (Sprite)Resources.Load("TextureAssets/spin/items-t1", typeof(Sprite));
            }

            spinImg.sprite = spinImgSprite;
        }

        /// <summary>
        /// Branches are tested in order and the first match wins: purchasable and unowned, then
        /// currently selected, then owned, then Reward category, otherwise the button is hidden.
        /// </summary>
        void SetButton()
        {
            Button btn = spinBuyButton.GetComponent<Button>();
            if (itemData.can_purchase && !ShopModule.Instance.IsOwner(itemId))
            {
                string btnTxt = string.Empty;
                string btnImgName = "buy_by_coins";
                bool isUseCoin = false;
                // Ids 7, 8, 9, 10 and 67 get an external-action label and image instead of a coin
                // price; any other id falls through to the login-dependent coin purchase.
                if (itemId == 7)
                {
                    btnTxt = "Follow";
                    btnImgName = "follow";
                }
                else if (itemId == 8)
                {
                    btnTxt = "Tweet";
                    btnImgName = "tweet";
                }
                else if (itemId == 9)
                {
                    btnTxt = "Like";
                    btnImgName = "like";
                }
                else if (itemId == 10)
                {
                    btnTxt = "Subscribe";
                    btnImgName = "subscribe";
                }
                else if (itemId == 67)
                {
                    btnTxt = "Join";
                    btnImgName = "join";
                }
                else
                {
                    // Example: a logged-in player on purchasable, unowned item 12 gets the
                    // "coin_cost" image, the coin text is shown, and a click reaches OnBuy and
                    // then UserModule.BuyItem.
                    if ( isLogin )
                    {
                        isUseCoin = true;
                        btnTxt = "Buy" + itemData.cost_coins;
                        btnImgName = "coin_cost";
                    }
                    else {
                        btnTxt = "Login to Buy";
                        btnImgName = "logintobuy";
                    }

                }

                SetButtonText(btnTxt, isUseCoin);
                SetButtonImg(btn, btnImgName);

                // A logged-out player is routed to LoginToBuy for every id, the external-action
                // ids included.
                if (isLogin)
                {
                    btn.onClick.AddListener(delegate { OnBuy(btn); });
                }
                else {
                    btn.onClick.AddListener(delegate
                    {
                       LoginToBuy(btn);
                    });
                }

            }
            else if (itemId == UserModule.Instance.CurrentItemId)
            {
                // The selected item shows the checked background and a 48 by 48 icon, and its
                // button is disabled so it cannot be clicked again.
                ChangeSpinBackground(true);
                SetButtonText(string.Empty, false);
                RectTransform rt = btn.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(48, 48);
                SetButtonImg(btn, "ic_item_checked");
                btn.enabled = false;
            }
            else if (ShopModule.Instance.IsOwner(itemId))
            {
                SetButtonText("Use It", false);
                SetButtonImg(btn, "use");
                // UseIt changes the selection and triggers a shop rebuild, which gives this tile
                // the checked state.
                btn.onClick.AddListener(delegate { UseIt(btn); });
            }
            else if (itemData.category == Api.Category.Reward.ToString())
            {
                // A Reward item that cannot be purchased shows a disabled Unlock button.
                SetButtonText("Unlock", false);
                SetButtonImg(btn, "unlock");
                btn.enabled = false;
            }
            else {
                HideBuyButton();
            }
        }


        void SetButtonImg(Button btn, string btnImgName) {
            // Looks the sprite up under TextureAssets by name; no fallback is applied if the name
            // is missing.
            Sprite btnImg = (Sprite)Resources.Load("TextureAssets/" + btnImgName, typeof(Sprite));
            btn.image.sprite = btnImg;
        }

        /// <summary>
        /// Only the coin-text visibility is applied here; btnTxt is not written to any Text
        /// component.
        /// </summary>
        void SetButtonText(string btnTxt, bool isUseCoin) {
            ChangeSpinBuyButtonStyle(isUseCoin);
        }

        /// <summary>
        /// The loading overlay is created first and stored in loadingUI, so every branch below can
        /// remove it.
        /// </summary>
        void OnBuy(Button btn)
        {
          
            GameObject canvas = GameObject.Find("Canvas");
            Loading loadingUI = Instantiate(loadingUIPrefab, canvas.transform);
            this.loadingUI = loadingUI.gameObject;
            // Clearing listeners stops repeated clicks from sending more requests while one is
            // pending; the Init run by BuyCallback attaches a listener again.
            btn.onClick.RemoveAllListeners();
            if (itemId == 7)
            {
                TwitterFollow();
            }
            else if (itemId == 8)
            {
                TwitterTweet();
            }
            else if (itemId == 9)
            {
                FacebookLike();
            }
            else if (itemId == 10)
            {
                YoutubeSubscribe();
            }
            else if (itemId == 67)
            {
                DiscordJoin();
            }
            else
            {
                // Any other id is a coin purchase; BuyCallback receives the error or the updated
                // item.
                UserModule.Instance.BuyItem(itemId,BuyCallback);
            }
        }

        /// <summary>
        /// The message is moved to the last sibling so it draws above the Canvas's other children,
        /// and it is destroyed after 2 seconds.
        /// </summary>
        void ShowErrorMessage(string errorMessageText) {
            GameObject canvas = GameObject.Find("Canvas");
            ErrorMessage errorMessage = Instantiate(errorMessageUIPrefab, canvas.transform);
            errorMessage.SetErrorMessageText(errorMessageText);
            errorMessage.transform.SetAsLastSibling();
            Destroy(errorMessage.gameObject,2.0f);
        }

        /// <summary>
        /// SendMessageUpwards calls RefreshSkinShop on this object and its ancestors, so the shop
        /// must sit above the tile in the hierarchy for the rebuild to happen.
        /// </summary>
        void UseIt(Button btn)
        {
            UserModule.Instance.CurrentItemId = itemId;
            SendMessageUpwards("RefreshSkinShop");
        }

        /// <summary>
        /// Called when a purchase request completes. The overlay is removed and Init runs in both
        /// outcomes: on success with the returned item so the lock and button reflect the new
        /// ownership, on an error so the button can be tried again.
        /// </summary>
        public void BuyCallback(System.Exception err, Api.Item item)
        {
            // After an external-action branch the overlay is already destroyed, and Unity's null
            // comparison treats a destroyed object as null, so this check skips it.
            if (this.loadingUI != null)
            {
                Destroy(this.loadingUI);
            }
            if (err != null)
            {
                ShowErrorMessage(err.Message);
                Init();
            }
            else
            {
                
                itemData = item;
                Init();
            }
        }

        /// <summary>
        /// Only shows a message; the listener stays attached, so the button can be pressed again.
        /// </summary>
        void LoginToBuy(Button btn)
        {
            Debug.Log("+++ login to buy +++"); 
            ShowErrorMessage("Please login to buy");
        }

        void TwitterFollow()
        {
            Debug.Log("+++ twitter follow +++");
            // The overlay is removed before the external page opens, so the purchase request that
            // follows runs without it.
            if (this.loadingUI != null)
            {
                Destroy(this.loadingUI);
            }
            Application.OpenURL("https://twitter.com/intent/follow?original_referer=http%3A%2F%2Fgame.example%2F&ref_src=twsrc%5Etfw&screen_name=examplegame&tw_p=followbutton");
            // The item request is sent right after the page is opened, without waiting for the
            // player to act there.
            UserModule.Instance.BuyItem(itemId, BuyCallback);
        }

        void TwitterTweet()
        {
            Debug.Log("+++ twitter tweet +++");
            if (this.loadingUI != null)
            {
                // Same sequence as the other external-action methods: remove the overlay, open the
                // page, then request the item.
                Destroy(this.loadingUI);
            }
            Application.OpenURL("https://twitter.com/intent/tweet?url=http%3A%2F%2Fgame.example%2F");
            UserModule.Instance.BuyItem(itemId, BuyCallback);
        }

        void FacebookLike()
        {
            Debug.Log("+++ facebook like +++");
            if (this.loadingUI != null)
            {
                // Same overlay removal as in the other external-action methods.
                Destroy(this.loadingUI);
            }
            Application.OpenURL("fb://page/EXAMPLE_PAGE_ID");
            // The request goes out immediately, as in the other external-action branches.
            UserModule.Instance.BuyItem(itemId, BuyCallback);
        }

        void YoutubeSubscribe()
        {
            Debug.Log("+++ youtube subscribe +++");
            if (this.loadingUI != null)
            {
                Destroy(this.loadingUI);
            }
            Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
            // Result handling is the same as for coin purchases, through BuyCallback.
            UserModule.Instance.BuyItem(itemId, BuyCallback);
        }

        void DiscordJoin()
        {
            Debug.Log("+++ discord join +++");
            if (this.loadingUI != null)
            {
                Destroy(this.loadingUI);
            }
            Application.OpenURL("https://discordapp.com/invite/EXAMPLE_INVITE");
            // Same request-and-callback step as the other four external-action methods.
            UserModule.Instance.BuyItem(itemId, BuyCallback);
        }

        void SetSpinBuyButtonCoinText()
        {
            // Reads the cost from itemData at call time, so it reflects the item returned by the
            // latest BuyCallback.
            spinBuyButtonCoinText.text = itemData.cost_coins.ToString();
        }

        void ShowSkinLockImg()
        {
            // Only the Image component is toggled, so the lock's GameObject stays active.
            Image spinLockImgComponent = spinLockImg.GetComponent<Image>();
            spinLockImgComponent.enabled = true;
        }

        void HideSkinLockImg()
        {
            Image spinLockImgComponent = spinLockImg.GetComponent<Image>();
            spinLockImgComponent.enabled = false;
        }

        void ShowBuyButton()
        {
            Button spinBuyButtonComponent = spinBuyButton.GetComponent<Button>();
            spinBuyButtonComponent.gameObject.SetActive(true);
        }

        void HideBuyButton()
        {
            Button spinBuyButtonComponent = spinBuyButton.GetComponent<Button>();
            spinBuyButtonComponent.gameObject.SetActive(false);
        }

        /// <summary>
        /// The coin amount is written and shown only for coin purchases; every other button state
        /// hides it.
        /// </summary>
        void ChangeSpinBuyButtonStyle(bool isUseCoin )
        {
            if (isUseCoin)
            {
                SetSpinBuyButtonCoinText();
                ShowSpinBuyButtonCoinText();

            }
            else {

                HideSpinBuyButtonCoinText();
            }
        }

        /// <summary>
        /// With false the normal case sprite is loaded, with true the checked one, both from
        /// TextureAssets.
        /// </summary>
        void ChangeSpinBackground(bool selected)
        {
            string spinBackgroundImg = "bg_itemcase_normal";
            if (selected)
            {
                spinBackgroundImg = "bg_itemcase_checked";
            }
            Sprite spinBackground = (Sprite)Resources.Load("TextureAssets/" + spinBackgroundImg, typeof(Sprite));
            this.spinBackgroundImg.sprite = spinBackground;
        }

        void ShowSpinBuyButtonCoinText()
        {
            Text spinBuyButtonCoinTextComponent = spinBuyButtonCoinText.GetComponent<Text>();
            spinBuyButtonCoinTextComponent.gameObject.SetActive(true);
        }

        void HideSpinBuyButtonCoinText()
        {
            Text spinBuyButtonCoinTextComponent = spinBuyButtonCoinText.GetComponent<Text>();
            spinBuyButtonCoinTextComponent.gameObject.SetActive(false);
        }

    }

}
