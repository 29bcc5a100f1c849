using UnityEngine;

public class GameSound : MonoBehaviour
{
    static GameSound instance;
    AudioSource[] audioSource;

    static int totalAudios;
    static int curentIndex;
    public void Awake()
    {
        instance = this;
        audioSource = GetComponents<AudioSource>();
        totalAudios = audioSource.Length;
    }
    public static void Play(string name)
    {
        instance.audioSource[curentIndex].clip = LoadMusic(name);
        instance.audioSource[curentIndex].Play();
        curentIndex++;
        if(curentIndex > totalAudios - 1)
        {
            curentIndex = 0;
        }
    }
    static AudioClip LoadMusic(string path)
    {
        AudioClip clip = (AudioClip)Resources.Load<AudioClip>("Sounds/"+path);
        return clip;
    }
}
