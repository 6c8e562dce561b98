/*
 * Stores any value in PlayerPrefs as a LitJson string and reads it back into a requested type, so
 * Set and Get must agree on the type used for a key. Callers reach it through the static Instance.
 */
using LitJson;
using UnityEngine;

namespace Assets.Main.src.app.storage
{
    public class LocalStorage : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it is unset until this component has awoken, and the last
        /// component to wake replaces any earlier one.
        /// </summary>
        public static LocalStorage Instance;

        void Awake()
        {
            Instance = this;
        }

        public void Set(string key, object value)
        {
            PlayerPrefs.SetString(key, JsonMapper.ToJson(value));
        }

        public T Get<T>(string key)
        {
            string value = PlayerPrefs.GetString(key);
            return JsonMapper.ToObject<T>(value);
        }

        public bool Exists(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void Delete(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
