// The phone platform's sign-in and billing SDK stand-in: answers PlusinUnitySend's calls on the current activity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Platform
{
    /// <summary>
    /// Sits behind AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity and answers
    /// the way the native SDK does: through UnitySendMessage to the GatMSDKCallBack object.
    /// Login is a guest login. No purchase is ever paid unless a test sets PurchasesArePaid.
    /// </summary>
    public static class PlatformSdk
    {
        public const string PlayerClass = "com.unity3d.player.UnityPlayer";
        public const string ActivityName = PlayerClass + ".currentActivity";

        /// <summary>Name of the object that receives the callbacks (the GatMSDKCallBack object).
        /// When no object has this name, the first object with a GatMSDKCallBack component is used.</summary>
        public static string CallbackObjectName = "GatMSDKCallBack";

        /// <summary>Guest open id; from GAME_GUEST_UID, else generated once per process.</summary>
        public static int GuestUid = ReadGuestUid();

        /// <summary>Store prices by product id, for ApiQueryShopList. Empty: the store lists nothing.</summary>
        public static readonly Dictionary<string, string> ShopPrices = new Dictionary<string, string>();

        /// <summary>Only a test sets this. False: every purchase stays unpaid.</summary>
        public static bool PurchasesArePaid { get; set; }

        /// <summary>Every ApiBuyShop call, as (productId, svrId, mark, level).</summary>
        public static readonly List<object[]> Purchases = new List<object[]>();

        private static Func<string, string, object[], object> s_next;
        private static bool s_installed;

        public static void Install()
        {
            if (!s_installed)
            {
                s_next = AndroidJNIHost.Handler;
                s_installed = true;
            }
            AndroidJNIHost.Handler = Handle;
        }

        /// <summary>Back to defaults (tests run in one process).</summary>
        public static void Reset()
        {
            PurchasesArePaid = false;
            Purchases.Clear();
            ShopPrices.Clear();
        }

        private static int ReadGuestUid()
        {
            int uid;
            string env = Environment.GetEnvironmentVariable("GAME_GUEST_UID");
            if (!string.IsNullOrEmpty(env) && int.TryParse(env, out uid))
            {
                return uid;
            }
            return new System.Random().Next(100000, 1000000);
        }

        private static object Handle(string javaName, string member, object[] args)
        {
            if (javaName == PlayerClass && member == "currentActivity")
            {
                return new AndroidJavaObject(ActivityName);
            }
            if (javaName != ActivityName)
            {
                return s_next != null ? s_next(javaName, member, args) : null;
            }
            args = args ?? new object[0];
            switch (member)
            {
                case "ApiLogin":
                    Send("OnLoginCallback", "{\"uid\":" + GuestUid + ",\"uname\":\"guest" + GuestUid
                        + "\",\"sid\":\"" + Guid.NewGuid().ToString("N") + "\",\"isGuest\":1}");
                    break;
                case "ApiQueryShopList":
                    QueryShopList(Arg(args, 1));
                    break;
                case "ApiBuyShop":
                    Purchases.Add(args);
                    // Unpaid: the native SDK reports nothing when a payment does not go through.
                    if (PurchasesArePaid)
                    {
                        Send("OnMelvofenDidPayCallback", Arg(args, 0));
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Items the store prices, in the callback's form "productId:type:price:micros:currency:title:description"
        /// joined by '_'; when none, the null-list callback.
        /// </summary>
        private static void QueryShopList(string ids)
        {
            List<string> items = new List<string>();
            foreach (string id in (ids ?? string.Empty).Split(','))
            {
                string price;
                if (id.Length > 0 && ShopPrices.TryGetValue(id, out price))
                {
                    items.Add(id + ":inapp:" + price + ":0:USD:" + id + ":" + id);
                }
            }
            if (items.Count == 0)
            {
                Send("OnNullShopListCallback", ids ?? string.Empty);
            }
            else
            {
                Send("OnQueryShopListCallback", string.Join("_", items));
            }
        }

        private static string Arg(object[] args, int i)
        {
            return i < args.Length && args[i] != null ? args[i].ToString() : string.Empty;
        }

        /// <summary>What UnitySendMessage(object, method, message) does.</summary>
        private static void Send(string method, string message)
        {
            GameObject go = GameObject.Find(CallbackObjectName);
            if (go == null)
            {
                go = EngineHost.AllObjects.FirstOrDefault(o => o != null
                    && o.GetComponents<Component>().Any(c => c != null && c.GetType().Name == "GatMSDKCallBack"));
            }
            if (go == null)
            {
                Debug.LogWarning("PlatformSdk: no callback object for " + method);
                return;
            }
            go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
