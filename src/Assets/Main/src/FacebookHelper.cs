using Facebook.Unity;
using UnityEngine;

namespace Assets.Main.src
{
    /// <summary>
    /// Starts a Facebook login and logs how it ended.
    /// </summary>
    public class FacebookHelper : MonoBehaviour
    {
        public static FacebookHelper Instance;

        void Awake()
        {
            Instance = this;
        }

        public void Login()
        {
            FB.LogInWithReadPermissions(new[] { "public_profile" }, OnLoginResult);
        }

        void OnLoginResult(string error)
        {
            Debug.Log("Facebook login: " + (error ?? "done"));
        }
    }
}
