/*
 * Plays randomly chosen songs one after another with a gap between them, and swaps to a looping
 * boss song with volume fades. Update counts unscaled time against the current song's length plus
 * songDelay and picks a new song when that runs out. startBossSong and stopBossSong only start a
 * fade out. When the volume reaches zero, Update starts setBossSong or backToNormal, which change
 * the clip after half a second and then fade in.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class musicManager : MonoBehaviour
{
    public AudioClip[] songs;
    public float startDelay = 8;
    public float songDelay = 8;
    public AudioClip bossSong;

    

    float counter = 0;
    float songLength = 0;
    bool canPlay;
    AudioClip currentSong;
    bool fadeOut = false;
    bool fadeIn = false;
    float origVolume;
    bool usingBossMusic = false;

    public virtual IEnumerator Start()
    {
        origVolume = this.audio.volume;
        yield return new WaitForSeconds(startDelay);
        playNewSong();
    }


    public virtual void Update()
    {
        // Unscaled time keeps the song timer independent of Time.timeScale.
        counter += Time.unscaledDeltaTime;
        // canPlay makes this fire once per song. During boss music it only stops the check until
        // playNewSong runs again.
        if (counter > songLength && canPlay)
        {
            canPlay = false;
            if (!usingBossMusic)
                playNewSong();
        }

        if (fadeOut == true)
        {
            // Fades at half the original volume per second, so a full fade takes about two seconds
            // of scaled time.
            this.audio.volume -= Time.deltaTime/2 * origVolume;
            if (this.audio.volume <= 0)
            {
                fadeOut = false;
                if(usingBossMusic == true)
                    StartCoroutine(setBossSong());
                if (usingBossMusic == false)
                    StartCoroutine(backToNormal());
            }
        }

        if (fadeIn == true)
        {
            this.audio.volume += Time.deltaTime/2 * origVolume;
            if (this.audio.volume >= origVolume)
            {
                fadeIn = false;
                this.audio.volume = origVolume;
            }
        }
    }

    public virtual void playNewSong()
    {
        int songIndex = UnityEngine.Random.Range(0, songs.Length);
        // Draws again recursively until it gets a song other than the current one, unless the list
        // holds only one song.
        if (songs[songIndex] != currentSong || songs.Length == 1)
        {
            print("Song Chosen: " + songs[songIndex].name);
            counter = 0;
            currentSong = songs[songIndex];
            // Example: a 120-second clip with songDelay 8 waits 128 seconds before the next pick.
            songLength = currentSong.length + songDelay;
            canPlay = true;

            this.audio.clip = currentSong;
            this.audio.Play();
        }
        else
        {
            print("Same song repeated, trying again.");
            playNewSong();
        }
    }

    public virtual void startBossSong()
    {
        fadeIn = false;
        fadeOut = true;
        usingBossMusic = true;
    }

    public virtual IEnumerator setBossSong()
    {
        yield return new WaitForSeconds(.5f);
        this.audio.clip = bossSong;
        this.audio.loop = true;
        this.audio.Play();
        fadeIn = true;
    }

    public virtual void stopBossSong()
    {
        print("stop should have happened");
        // A stop that arrives before setBossSong has swapped the clip does not match here and is
        // ignored.
        if (this.audio.clip == bossSong)
        {
            fadeIn = false;
            fadeOut = true;
            usingBossMusic = false;
        }
    }

    public virtual IEnumerator backToNormal()
    {
        yield return new WaitForSeconds(.5f);
        this.audio.loop = false;
        playNewSong();
        fadeIn = true;
    }
}
