/*
 * Plays short sound effects by name from Resources/Sounds, rotating through every AudioSource on
 * the object so that sounds can overlap; Awake must run before Play.
 */
using UnityEngine;

public class GameSound : MonoBehaviour
{
    static GameSound instance;
    AudioSource[] audioSource;

    static int totalAudios;
    static int currentIndex;
    public void Awake()
    {
        instance = this;
        audioSource = GetComponents<AudioSource>();
        totalAudios = audioSource.Length;
    }
    public static void Play(string name)
    {
        instance.audioSource[currentIndex].clip = LoadMusic(name);
        instance.audioSource[currentIndex].Play();
        // With three sources the indices go 0, 1, 2, 0, so a fourth sound reuses the first source.
        currentIndex++;
        if(currentIndex > totalAudios - 1)
        {
            currentIndex = 0;
        }
    }
    static AudioClip LoadMusic(string path)
    {
        return Resources.Load<AudioClip>("Sounds/"+path);
    }
}
