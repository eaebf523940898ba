/*
 * Keeps one music player alive across scene loads, restarts its clip just before the end and,
 * outside scene 0, swaps to a random track every 400 s of playback.
 */
using System;
using UnityEngine;

public class Sound : MonoBehaviour {



    public float timer;

    public AudioClip[] audios;

    public void Awake()
    {
        DontDestroyOnLoad(this);
        // DontDestroyOnLoad comes first; a second copy arriving with a new scene finds more than
        // one instance and destroys itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        // The clip restarts when less than 1/99.5 of it remains; for example, after 197 s of a 199
        // s clip.
        if (GetComponent<AudioSource>().clip.length < GetComponent<AudioSource>().time + GetComponent<AudioSource>().clip.length/99.5f)
        {
            GetComponent<AudioSource>().Play();
        }
        if (Application.loadedLevel != 0 && GetComponent<AudioSource>().isPlaying)
        {
            
            timer += Time.deltaTime;
            if (timer > 400)
            {
                // Volume drops by a third per second for 3 s, then one of audios[0] to audios[3]
                // starts, and the timer at -10 raises the volume again for 10 s; audios needs at
                // least four clips.
                GetComponent<AudioSource>().volume-=Time.deltaTime/3;
                if (timer > 400+3)
                {
                    timer = -10;
                    GetComponent<AudioSource>().clip = audios[UnityEngine.Random.Range(0, 4)];
                    GetComponent<AudioSource>().Play();
                }
            }
            if (timer < 0)
            {
                GetComponent<AudioSource>().volume += Time.deltaTime/3;
            }
        }
    }
}
