/*
 * Holds Inspector switches for publishing and test builds, exposed through a static Instance set
 * in Awake. Other classes read it, for example to unlock all guns or skins, so this Awake must run
 * before their checks.
 */
using gungame;
using UnityEngine;

namespace gungame
{
    public class GameDebug : MonoBehaviour
    {
        [Header("Publishing")]
        public bool HIDE_UNITY_AD;
        public bool HIDE_SHOP;

        [Header("Test")]
        public bool TEST_ACCOUNT;
        public bool CLEAR_STORAGE;
        public bool NO_SOUND;
        public bool UNLOCK_SKIN;
        public bool MORE_CURRENCIES;
        public bool MORE_BULLET;
        public bool LOSE_PROP;
        public bool PROP_TEST;
        public PropType propType;
        public bool GAME_NO_DROP;
        public bool GAME_NO_ROTATE;
        public bool SHOW_NO_ROTATE;
        [Header("Gun")]
        public bool UNLOCK_GUNS;

        public static GameDebug Instance;

        private void Awake()
        {
            Instance = this;
            if (CLEAR_STORAGE)
            {
                // Wipes every PlayerPrefs key, including the gun in use and the selected skins.
                PlayerPrefs.DeleteAll();
            }

            if (NO_SOUND)
            {
                // Mutes through the global listener volume, which SoundManager.setEnabled can set
                // back.
                AudioListener.volume = 0;
            }
            Debug.Log("systemLanguage: " + Application.systemLanguage);
        }
    }
}
