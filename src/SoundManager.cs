/*
 * The first instance to wake becomes Instance and holds the background-music source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource bgMusic;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }
}
