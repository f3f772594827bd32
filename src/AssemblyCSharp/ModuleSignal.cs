/*
 * Static events any module can raise or listen to: login state, items granted with their channel,
 * and the owned list after it changes.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace AssemblyCSharp
{
    public class ModuleSignal
    {
        public static UnityEvent<bool> LoginStatusChanged = new UnityEvent<bool>();
        public static UnityEvent<Api.Item, ItemObtainChannel> ObtainItemEvent = new UnityEvent<Api.Item, ItemObtainChannel>();
        public static UnityEvent<List<Api.Item>> MineItemsUpdate = new UnityEvent<List<Api.Item>>();
    }
}
