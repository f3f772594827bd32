/*
 * Lazy singleton that needs setShareSdk before any login or logout call. It installs its handler
 * as the SDK's auth callback, so a successful authorization records the platform and logs in
 * through UserModule. Logout cancels that platform and then logs out.
 */
using System.Collections;
using AssemblyCSharp;
using cn.sharesdk.unity3d;

namespace Services
{
    /// <summary>
    /// Logs the player in and out through the ShareSDK component that StartUI hands it.
    /// </summary>
    public class LoginAndShareManager
    {
        static LoginAndShareManager instance;
        ShareSDK shareSdk;
        PlatformType platform;

        public static LoginAndShareManager Instance()
        {
            if (instance == null)
            {
                instance = new LoginAndShareManager();
            }
            return instance;
        }

        public void setShareSdk(ShareSDK shareSdk)
        {
            this.shareSdk = shareSdk;
            // The assignment replaces any handler set before, so only this manager hears results.
            shareSdk.authHandler = AuthResultHandler;
        }

        public void QQLogin()
        {
            shareSdk.Authorize(PlatformType.QQ);
        }

        public void WeiboLogin()
        {
            shareSdk.Authorize(PlatformType.SinaWeibo);
        }

        public void WechatLogin()
        {
            shareSdk.Authorize(PlatformType.WeChat);
        }

        public void Logout()
        {
            shareSdk.CancelAuthorize(platform);
            UserModule.Instance.Logout();
        }

        void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            // Fail or Cancel changes neither the login state nor the remembered platform.
            if (state == ResponseState.Success)
            {
                platform = type;
                UserModule.Instance.Login();
            }
        }
    }
}
