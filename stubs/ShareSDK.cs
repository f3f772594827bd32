// Stand-in for the ShareSDK sign-in service, not ShareSDK: Authorize answers Success at once, and both
// calls print what they do.
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QQ,
        SinaWeibo,
        WeChat
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

        public EventHandler authHandler;
        int reqID;

        public int Authorize(PlatformType type)
        {
            Console.WriteLine("Authorize " + type);
            authHandler?.Invoke(++reqID, ResponseState.Success, type, new Hashtable());
            return reqID;
        }

        public void CancelAuthorize(PlatformType type)
        {
            Console.WriteLine("CancelAuthorize " + type);
        }
    }
}
