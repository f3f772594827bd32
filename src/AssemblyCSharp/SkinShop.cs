/*
 * Builds the skin shop's four tile lists, three fetched from ShopModule by category name and one
 * from the player's owned items, and keeps the tab buttons' sprites and text colors in step with
 * the selected tab. Start wires the four tab buttons and subscribes to the login-status and
 * owned-items signals, which OnDestroy removes. ShowSkinShop builds everything once. After that,
 * RefreshSkinShop (run on a login change or on a message sent up from a tile) destroys the tracked
 * tiles and builds again, while an owned-items update rebuilds only the owned list. Each tile is
 * given the current login flag before its item data and is placed at a fixed pixel offset.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Api;

namespace AssemblyCSharp
{
    public class SkinShop : MonoBehaviour
    { 

        /// <summary>
        /// Taken from the main camera in Awake; HideSkinShop depends on it.
        /// </summary>
        GameMainController gameBehavior;

        public GameObject spinnersSkinContentView;
        public GameObject rewardsSkinContenView;
        public GameObject youtubersSkinContentView;
        public GameObject ownedSkinContenView;

        public GameObject tabPanelOwned;
        public GameObject tabPanelSpinners;
        public GameObject tabPanelRewards;
        public GameObject tabPanelYoutubers;

        public SkinListItem skinListItemPrefab;

        public Loading loadingUIPrefab;

        List<Api.Item> spinnersSkinList;
        List<Api.Item> rewardsSkinList;
        List<Api.Item> youtubersSkinList;
        List<Api.Item> ownedSkinList;

        /// <summary>
        /// Set only after the first full build; it gates the build in ShowSkinShop and the
        /// login-triggered refresh.
        /// </summary>
        bool isInit;

        /// <summary>
        /// Starts empty so that iterating it before Start does nothing; Start replaces it with the
        /// four tab buttons.
        /// </summary>
        Button[] tabPanelButtons = new Button[] { };
        Button tabPanelOwnedBtn;
        Button tabPanelSpinnersBtn;
        Button tabPanelRewardsBtn;
        Button tabPanelYoutubersBtn;

        Sprite tabLeftChecked;
        Sprite tabLeftNormal;

        Sprite tabMiddleChecked;
        Sprite tabMiddleNormal;

        Sprite tabRightChecked;
        Sprite tabRightNormal;

        /// <summary>
        /// Every tile created by CreateSkinListItem is added here so RefreshSkinShop can destroy
        /// it; the list itself is never emptied.
        /// </summary>
        List<GameObject> skinListItemObjects = new List<GameObject>();

        bool isLogin;
        /// <summary>
        /// Items with these ids are skipped in every list and never get a tile.
        /// </summary>
        int[] filterItemIds = new int[] { 2, 3, 4, 5, 6 };

        /// <summary>
        /// Width, gap and left margin in pixels: the n-th shown tile (from 0) is placed at x = 33 +
        /// n * 198.
        /// </summary>
        float skinListItemWidth = 175;
        float skinListItemGap = 23;
        float skinLeftGap = 33;

        void Awake()
        {
            gameBehavior = (GameMainController)Camera.main.GetComponent(typeof(GameMainController));
        }

        void Start()
        {
            tabLeftChecked = (Sprite)Resources.Load("TextureAssets/btn_spinners_left_checked", typeof(Sprite));
            tabLeftNormal = (Sprite)Resources.Load("TextureAssets/btn_spinners_left_normal", typeof(Sprite));

            tabMiddleChecked = (Sprite)Resources.Load("TextureAssets/btn_spinners_middle_checked", typeof(Sprite));
            tabMiddleNormal = (Sprite)Resources.Load("TextureAssets/btn_spinners_middle_normal", typeof(Sprite));

            tabRightChecked = (Sprite)Resources.Load("TextureAssets/btn_spinners_right_checked", typeof(Sprite));
            tabRightNormal = (Sprite)Resources.Load("TextureAssets/btn_spinners_right_normal", typeof(Sprite));


            // Slot order is owned, spinners, rewards, youtubers. The children are found by name,
            // and the same names are matched in RefreshTabPanelButtonBackgroundImg, so renaming a
            // child in the scene breaks both.
            tabPanelButtons = new Button[4];

            GameObject obj = tabPanelOwned.transform.Find("TabPanelOwnedButton").gameObject;
            tabPanelOwnedBtn = obj.GetComponent<Button>();
            tabPanelButtons[0] = tabPanelOwnedBtn;
            tabPanelOwnedBtn.onClick.AddListener(delegate { TabPanelOwnedOnClick(tabPanelOwnedBtn); });

            obj = tabPanelSpinners.transform.Find("TabPanelSpinnersButton").gameObject;
            tabPanelSpinnersBtn = obj.GetComponent<Button>();
            tabPanelButtons[1] = tabPanelSpinnersBtn;
            tabPanelSpinnersBtn.onClick.AddListener(delegate { TabPanelSpinnersOnClick(tabPanelSpinnersBtn); });

            obj = tabPanelRewards.transform.Find("TabPanelRewardsButton").gameObject;
            tabPanelRewardsBtn = obj.GetComponent<Button>();
            tabPanelButtons[2] = tabPanelRewardsBtn;
            tabPanelRewardsBtn.onClick.AddListener(delegate { TabPanelRewardsOnClick(tabPanelRewardsBtn); });

            obj = tabPanelYoutubers.transform.Find("TabPanelYoutubersButton").gameObject;
            tabPanelYoutubersBtn = obj.GetComponent<Button>();
            tabPanelButtons[3] = tabPanelYoutubersBtn;
            tabPanelYoutubersBtn.onClick.AddListener(delegate { TabPanelYoutubersOnClick(tabPanelYoutubersBtn); });

            // Both subscriptions are paired with removals in OnDestroy, so the static signals stop
            // calling this object once it is destroyed.
            ModuleSignal.LoginStatusChanged.AddListener(UpdateLoginStatus);

            ModuleSignal.MineItemsUpdate.AddListener(UpdateOwnedSkin);
        }

        void OnDestroy()
        {
            ModuleSignal.LoginStatusChanged.RemoveListener(UpdateLoginStatus);
            ModuleSignal.MineItemsUpdate.RemoveListener(UpdateOwnedSkin);
        }

        /// <summary>
        /// The argument is ignored; the flag is re-read from UserModule, and tiles are rebuilt only
        /// once the shop has been built.
        /// </summary>
        public void UpdateLoginStatus(bool isLogin)
        {
            UpdateIsLogin();
            if (isInit)
            {
                RefreshSkinShop();
            }
        }

        public void SetIsLogin() {
            isLogin = UserModule.Instance.IsLogin;
        }

        public void UpdateIsLogin()
        {
            SetIsLogin();
        }

        void GetSpinnersSkinList() {
            spinnersSkinList = GetSkinList(Api.Category.Spinner);
        }

        void InitSpinnersSkinView() {
            CreateSkinListItem(spinnersSkinList,spinnersSkinContentView);
        }

        void GetRewardsSkinList()
        {
            rewardsSkinList = GetSkinList(Api.Category.Reward);
        }

        void InitRewardsSkinView()
        {
            CreateSkinListItem(rewardsSkinList, rewardsSkinContenView);
        }

        void GetYoutubersSkinList() {
            youtubersSkinList = GetSkinList(Api.Category.YouTuber);
        }

        void InitYoutubersSkinView() {
            CreateSkinListItem(youtubersSkinList, youtubersSkinContentView);
        }

        void GetOwnedSkinList() {
            ownedSkinList = ShopModule.Instance.GetMineItems(); 
        }

        void InitOwnedSkinView() {
            Debug.Log("owned skin list count is " + ownedSkinList.Count);
            CreateSkinListItem(ownedSkinList, ownedSkinContenView);
        }

        void RefreshOwnedSkinView() {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and indexing by i reaches every old child.
            for (int i = 0; i < ownedSkinContenView.transform.childCount; i++)
            {
                GameObject child = ownedSkinContenView.transform.GetChild(i).gameObject;
                GameObject.Destroy(child);
            }
            InitOwnedSkinView();
        }

        /// <summary>
        /// Rebuilds the owned view from the new list; the tiles already there are cleared first.
        /// </summary>
        public void UpdateOwnedSkin(List<Api.Item> newOwnedSkinList)
        {
            // Called by the MineItemsUpdate signal; only the owned view is rebuilt.
            ownedSkinList = newOwnedSkinList;
            RefreshOwnedSkinView();
        }

        List<Api.Item> GetSkinList(Category category)
        {
            return ShopModule.Instance.GetCategoryList(category.ToString());
        }

      

        /// <summary>
        /// A null list is treated as empty. Worked example with three shown tiles: x = 33, 231,
        /// 429, and the content width becomes 396 + 175 + 23 + 33 = 627. With no tiles the width is
        /// 231.
        /// </summary>
        void CreateSkinListItem(List<Api.Item> data, GameObject contentView)
        { 
            int dataCount = 0;
            if (data != null)
            {
                dataCount = data.Count;
            }
           
          
            float widthTmp = 0.0f;
            int currentItemCount = 0;
            for (int i = 0; i < dataCount; i++)
            {
                // Skipped items do not advance currentItemCount, so no gap is left where they
                // would have been.
                if (System.Array.IndexOf(filterItemIds, data[i].id) != -1)
                {
                    continue;
                }
                SkinListItem skinListItem = Instantiate(skinListItemPrefab, contentView.transform);
                skinListItem.transform.SetAsLastSibling();
                // The login flag must be set before SetItemData, because SetItemData immediately
                // picks the button from it.
                skinListItem.SetIsLogin(isLogin);
                skinListItem.SetItemData(data[i]);
                skinListItemObjects.Add(skinListItem.gameObject);
                RectTransform childRectTransform = skinListItem.GetComponent<RectTransform>();
                if (i > 0)
                {
                    // widthTmp keeps the offset of the last placed tile; the content size below is
                    // computed from it.
                    widthTmp = currentItemCount * (skinListItemWidth + skinListItemGap);
                }
                childRectTransform.anchoredPosition3D = new Vector3(widthTmp + skinLeftGap, 0, 0);
                currentItemCount++;
            }
            RectTransform contentViewRectTransform = contentView.GetComponent<RectTransform>();
            // The height is fixed at 343; only the width grows with the number of tiles.
            contentViewRectTransform.sizeDelta = new Vector2(widthTmp + skinListItemWidth + skinListItemGap + skinLeftGap, 343);
        }

        void TabPanelOwnedOnClick(Button btn)
        {
            // All tabs are reset first and this one is highlighted afterwards; in the reverse
            // order the reset would overwrite the teal text and checked sprite.
            RefreshTabPanelButtonBackgroundImg(btn.name);
            btn.GetComponentInChildren<Text>().color = new Color(0.21f, 0.5f, 0.56f, 1f);

            Image tabPanelOwnedBackgroundImg = btn.GetComponent<Image>();
            tabPanelOwnedBackgroundImg.sprite = tabLeftChecked;
        }

        void TabPanelSpinnersOnClick(Button btn)
        {
            RefreshTabPanelButtonBackgroundImg(btn.name);
            btn.GetComponentInChildren<Text>().color = new Color(0.21f, 0.5f, 0.56f, 1f);

            Image tabPanelSpinnersBackgroundImg = btn.GetComponent<Image>();
            tabPanelSpinnersBackgroundImg.sprite = tabMiddleChecked;

        }

        void TabPanelRewardsOnClick(Button btn)
        {
            RefreshTabPanelButtonBackgroundImg(btn.name);
            btn.GetComponentInChildren<Text>().color = new Color(0.21f, 0.5f, 0.56f, 1f);

            Image tabPanelRewardsBackgroundImg = btn.GetComponent<Image>();
            tabPanelRewardsBackgroundImg.sprite = tabRightChecked;
        }

        void TabPanelYoutubersOnClick(Button btn)
        {
            RefreshTabPanelButtonBackgroundImg(btn.name);
            btn.GetComponentInChildren<Text>().color = new Color(0.21f, 0.5f, 0.56f, 1f);

            Image tabPanelYoutubersBackgroundImg = btn.GetComponent<Image>();
            // The youtubers tab uses the right-end sprites, the same ones as the rewards tab.
            tabPanelYoutubersBackgroundImg.sprite = tabRightChecked;
        }

        /// <summary>
        /// Every tab's text is set to white, except the youtubers tab, which is always set to
        /// orange here. The clicked tab's handler then recolors it. Unclicked tabs get their normal
        /// sprite, and an unknown button name is only logged.
        /// </summary>
        void RefreshTabPanelButtonBackgroundImg(string btnName) {
            foreach (Button btn in tabPanelButtons)
            {
                btn.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
                switch (btn.name)
                {
                    case "TabPanelOwnedButton":  
                        if (btnName != btn.name)
                        {
                            Image tabPanelOwnedBackgroundImg = btn.GetComponent<Image>();
                            tabPanelOwnedBackgroundImg.sprite = tabLeftNormal;
                        }
                        break;
                    case "TabPanelSpinnersButton" :
                        if (btnName != btn.name)
                        {
                            Image tabPanelBackgroundImg = btn.GetComponent<Image>();
                            tabPanelBackgroundImg.sprite = tabMiddleNormal;
                        }
                        break;
                    case "TabPanelRewardsButton":
                        if (btnName != btn.name)
                        {
                            Image tabPanelBackgroundImg = btn.GetComponent<Image>();
                            tabPanelBackgroundImg.sprite = tabRightNormal;
                        }
                        break;
                    case "TabPanelYoutubersButton":
                        btn.GetComponentInChildren<Text>().color = new Color(1f, 0.58f, 0.12f, 1f);
                        if (btnName != btn.name)
                        {
                            Image tabPanelBackgroundImg = btn.GetComponent<Image>();
                            tabPanelBackgroundImg.sprite = tabRightNormal;
                        }
                        break;
                    default:
                        Debug.Log("error: unknow tab panel button name"); 
                        break;

                }
            }
        }

        /// <summary>
        /// Builds spinners, rewards, youtubers and owned lists in order, all through synchronous
        /// ShopModule calls. The loading overlay is created before the build and destroyed after
        /// it.
        /// </summary>
        public void InitSkinShop()
        {

            GameObject canvas = GameObject.Find("Canvas");
            Loading loadingUI = Instantiate(loadingUIPrefab, canvas.transform);
          
            GetSpinnersSkinList();
            InitSpinnersSkinView();
            GetRewardsSkinList();
            InitRewardsSkinView();
            GetYoutubersSkinList();
            InitYoutubersSkinView();
            GetOwnedSkinList();
            InitOwnedSkinView();
            isInit = true;
            Destroy(loadingUI.gameObject);
        }

        /// <summary>
        /// Destroys every tile tracked so far, then runs the full build again, owned view included.
        /// </summary>
        public void RefreshSkinShop() {
            foreach (GameObject obj in skinListItemObjects)
            {
                GameObject.Destroy(obj);
            }
            InitSkinShop();
        }

        /// <summary>
        /// The login flag is refreshed on every show, but the lists are built only the first time.
        /// The owned panel is moved to the last sibling so it is drawn above the other tab panels.
        /// </summary>
        public void ShowSkinShop() {
            UpdateIsLogin();
            if (!isInit)
            {
                InitSkinShop();
                tabPanelOwned.transform.SetAsLastSibling();
            }
        }

        public void HideSkinShop() {
            gameBehavior.HideSkinShop();
        }
    }

}
