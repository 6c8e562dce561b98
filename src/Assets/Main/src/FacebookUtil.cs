/*
 * Reports whether the device has any network route, carrier data or local network alike.
 */
using UnityEngine;

namespace Assets.Main.src
{
    public static class FacebookUtil
    {
        public static bool IsInternetConnectionAwailable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
