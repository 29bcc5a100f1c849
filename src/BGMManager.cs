/*
 * Plays a background track from Resources/Sounds, named by a gun's BGM field, through one
 * AudioSource that Awake stores in a static field; Small and Big set that source's volume to one
 * of two fixed levels.
 */
using gungame;
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    static AudioSource audioSource;
    // Use this for initialization
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    public static void Small()
    {
        audioSource.volume = 0.2f;
    }
    public static void Big()
    {
        audioSource.volume = 0.8f;
    }
    public static void Change(DBGun gun)
    {
        if(audioSource!=null)
        {
            audioSource.clip = Resources.Load("Sounds/" + gun.BGM) as AudioClip;
            // The as cast gives null for a missing or non-clip asset, and then nothing is played.
            if (audioSource.clip != null)
            {
                audioSource.Play();
            }
        }
    }
}
