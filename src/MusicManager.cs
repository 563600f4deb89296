/*
 * Plays the game's sounds over a pool of five AudioSources, mapping each Sounds value to an
 * inspector clip. PlaySound claims the first idle source and starts it only while
 * gameManager.soundStatus is 1, and Stop silences the pool. Start replaces the inspector source
 * references with objects named audioPlayer1 to audioPlayer5, so PlaySound relies on Start having
 * run.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// One clip per Sounds value; PlaySound selects among them.
    /// </summary>
    public AudioClip boom;
    public AudioClip hit;
    public AudioClip music;
    public AudioClip steal;
    public AudioClip win;
    public AudioClip pickup;
    public AudioClip magnet;
    public AudioClip invi;
    public AudioClip gulp;
    public AudioClip jump;
    public AudioClip click;
    public AudioClip winBonus;
    public AudioSource audioPlayer1;
    public AudioSource audioPlayer2;
    public AudioSource audioPlayer3;
    public AudioSource audioPlayer4;
    public AudioSource audioPlayer5;
    private GameManager gameManager;

    void Start()
    {
        this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        this.audioPlayer1 = GameObject.Find("audioPlayer1").GetComponent<AudioSource>();
        this.audioPlayer2 = GameObject.Find("audioPlayer2").GetComponent<AudioSource>();
        this.audioPlayer3 = GameObject.Find("audioPlayer3").GetComponent<AudioSource>();
        this.audioPlayer4 = GameObject.Find("audioPlayer4").GetComponent<AudioSource>();
        this.audioPlayer5 = GameObject.Find("audioPlayer5").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Halts every source except one holding the boom clip, letting an explosion finish, and clears
    /// loop, which MUSIC sets.
    /// </summary>
    public void Stop()
    {
        if (audioPlayer1.clip != this.boom)
        {
            this.audioPlayer1.loop = false;
            this.audioPlayer1.Stop();
        }
        if (this.audioPlayer2.clip != this.boom)
        {
            this.audioPlayer2.loop = false;
            this.audioPlayer2.Stop();
        }
        if (this.audioPlayer3.clip != this.boom)
        {
            this.audioPlayer3.loop = false;
            this.audioPlayer3.Stop();
        }
        if (this.audioPlayer4.clip != this.boom)
        {
            this.audioPlayer4.loop = false;
            this.audioPlayer4.Stop();
        }
        if (this.audioPlayer5.clip != this.boom)
        {
            this.audioPlayer5.loop = false;
            this.audioPlayer5.Stop();
        }
    }

    public void PlaySound(Sounds sound)
    {
        // Sources are checked from 1 to 4 in order. When all four are busy the fifth is used
        // whether or not it is playing, so the new clip cuts off whatever it held. Example: with 1
        // to 3 playing and 4 idle, source 4 is picked.
        AudioSource audioPlayer;

        if (!audioPlayer1.isPlaying)
        {
            audioPlayer = this.audioPlayer1;
        }
        else if (!audioPlayer2.isPlaying)
        {
            audioPlayer = this.audioPlayer2;
        }
        else if (!audioPlayer3.isPlaying)
        {
            audioPlayer = this.audioPlayer3;
        }
        else if (!audioPlayer4.isPlaying)
        {
            audioPlayer = this.audioPlayer4;
        }
        else
        {
            audioPlayer = this.audioPlayer5;
        }
        // Loop is cleared first so a source that last played MUSIC does not loop the new clip;
        // only the MUSIC case sets it back.
        audioPlayer.loop = false;
        switch (sound)
        {
            case Sounds.BOOM:
                audioPlayer.clip = this.boom;
                break;
            case Sounds.HIT:
                audioPlayer.clip = this.hit;
                break;
            case Sounds.MUSIC:
                audioPlayer.clip = this.music;
                audioPlayer.loop = true;
                break;
            case Sounds.STEAL:
                audioPlayer.clip = this.steal;
                break;
            case Sounds.WIN:
                audioPlayer.clip = this.win;
                break;
            case Sounds.PICKUP:
                audioPlayer.clip = this.pickup;
                break;
            case Sounds.MAGNET:
                audioPlayer.clip = this.magnet;
                break;
            case Sounds.INVI:
                audioPlayer.clip = this.invi;
                break;
            case Sounds.GULP:
                audioPlayer.clip = this.gulp;
                break;
            case Sounds.JUMP:
                audioPlayer.clip = this.jump;
                break;
            case Sounds.CLICK:
                audioPlayer.clip = this.click;
                break;
            case Sounds.WINBONUS:
                audioPlayer.clip = this.winBonus;
                break;
        }
        // With sound off the clip is still assigned but not played, so the source stays idle and
        // can be claimed again.
        if (this.gameManager.soundStatus == 1)
        {
            audioPlayer.Play();
        }
    }
}
