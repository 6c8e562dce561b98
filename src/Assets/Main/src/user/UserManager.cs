using Facebook.Unity;
using UnityEngine;

namespace Assets.Main.src.user
{
    /// <summary>
    /// Knows whether the player is logged in to Facebook.
    /// </summary>
    public class UserManager : MonoBehaviour
    {
        public static UserManager Instance;

        void Awake()
        {
            Instance = this;
        }

        public bool IsLoggendIn()
        {
            return FB.IsLoggedIn;
        }
    }
}
