/*
 * Keeps one persistent audio controller that plays sound effects and background music through
 * static calls. Awake keeps the first instance alive across scene loads and removes any later
 * copy. Each effect gets its own AudioSource on the instance's GameObject, and a coroutine removes
 * that source once it stops playing. All background music shares one AudioSource, created on first
 * use. Mute flags apply when a sound starts; for music they also apply when the flag changes.
 */
using System.Collections;
using UnityEngine;

public class SoundAndMusicController : MonoBehaviour {

    public AudioClip buttonClick;
    public AudioClip eightbitExplosion;
    public AudioClip smw_pipe;
    public AudioClip smw_message_block;
    public AudioClip smw_1up;
    public AudioClip smw_yoshi_tongue;
    public AudioClip warning;
    public AudioClip smw_coin;
    public AudioClip fire_laser;
    public AudioClip charge_laser;
    public AudioClip buy_click;
    public AudioClip gem_collect;
    public AudioClip error_buy;
    public AudioClip use;
    public AudioClip firework;
    public AudioClip newrecord;
    public bool isMuteSFX = false;
	public AudioClip rollinat5;
	public AudioClip pamgaea;
	/// <summary>
	/// PlayBGMProcess, MuteBGM or UnMuteBGM creates this on first use, and StopBGM assumes one of
	/// them has already run.
	/// </summary>
	AudioSource backgroundMusicSource;
	public bool isMuteBGM = false;

	static SoundAndMusicController instance = null;
	public static SoundAndMusicController Instance
	{
		get{ return instance;}
	}
	public static bool IsMuteSFX
	{
		get{ return instance.isMuteSFX;}
	}
	public static AudioSource BackgroundMusicSource
	{
		get{ return instance.backgroundMusicSource;}
		set{ instance.backgroundMusicSource = value;}
	}
	public static bool IsMuteBGM
	{
		get{ return instance.isMuteBGM;}
	}
    void Awake()
    {
        // A later duplicate destroys this component here, and the search below destroys its
        // GameObject too.
        if (instance)
        {
            Destroy(this);
        }
        else
        {
            
            // Calling DontDestroyOnLoad on a component preserves its whole GameObject, so the
            // instance survives scene changes.
            DontDestroyOnLoad(this);
            instance = this;
        }
        // Of the two controllers the search returns, the one that is not the instance is destroyed
        // along with its whole GameObject.
        var selves = FindObjectsOfType<SoundAndMusicController>();
        if (selves.Length > 1)
        {
            Destroy(selves[selves[1] == instance ? 0 : 1].gameObject);
        }
    }
	// Use this for initialization
	void Start () {

		// The start-up track plays once without looping; GameplayMusicController later switches to
		// the looping gameplay track.
		PlayBGM (BGM.pamgaea,false);
    }
	public static void PlaySFX(SFX sfx)
    {
        instance.PlaySFXProcess(sfx);
    }


    private void PlaySFXProcess(SFX sfx)
    {
   
        // A fresh AudioSource for each call lets several effects overlap without cutting each
        // other off.
        AudioSource audioSource = instance.gameObject.AddComponent<AudioSource>();
        // An SFX value with no matching case leaves the new source without a clip.
        switch (sfx)
        {

            case SFX.buttonClick:
                audioSource.clip = instance.buttonClick;
                break;
            case SFX.eightbitExplosion:
                audioSource.clip = instance.eightbitExplosion;
                break;
            case SFX.smw_pipe:
                audioSource.clip = instance.smw_pipe;
                break;
            case SFX.smw_message_block:
                audioSource.clip = instance.smw_message_block;
                break;
            case SFX.smw_1up:
                audioSource.clip = instance.smw_1up;
                break;
            case SFX.smw_yoshi_tongue:
                audioSource.clip = instance.smw_yoshi_tongue;
                break;

            case SFX.warning:
                audioSource.clip = instance.warning;
                break;
            case SFX.smw_coin:
                audioSource.clip = instance.smw_coin;
                break;
            case SFX.fire_laser:
                audioSource.clip = instance.fire_laser;
                break;
            case SFX.charge_laser:
                audioSource.clip = instance.charge_laser;
                break;
            case SFX.buy_click:
                audioSource.clip = instance.buy_click;
                break;
            case SFX.gem_collect:
                audioSource.clip = instance.gem_collect;
                break;
            case SFX.error_buy:
                audioSource.clip = instance.error_buy;
                break;
            case SFX.use:
                audioSource.clip = instance.use;
                break;
            case SFX.firework:
                audioSource.clip = instance.firework;
                break;
            case SFX.newrecord:
                audioSource.clip = instance.newrecord;
                break;
            
        }

        // Muting is fixed when the effect starts, so changing isMuteSFX later does not reach
        // effects already playing.
        audioSource.mute = this.isMuteSFX;
        audioSource.Play();
        // This is always called on the instance, so the coroutine runs there and removes the
        // source once playback ends.
        StartCoroutine(instance.CheckAudioFinished(audioSource));
    }

    public static void PlayBGM(BGM bgm,bool isLoop = false)
    {
        instance.PlayBGMProcess(bgm,isLoop);
    }

    private void PlayBGMProcess(BGM bgm,bool isLoop= false)
    {
        // The source is reused, so a new track replaces the current one rather than playing over
        // it.
        if(BackgroundMusicSource==null)
        {
            BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource>();
            
        }

        switch(bgm)
        {
            
		case BGM.rollinat5:
			BackgroundMusicSource.clip = instance.rollinat5;	
			break;
		case BGM.pamgaea:
			BackgroundMusicSource.clip = instance.pamgaea;	
			break;
        
        }

        // Looping and mute are set on every call, so a new track never inherits the previous
        // track's settings.
        BackgroundMusicSource.loop = isLoop;
        BackgroundMusicSource.mute = isMuteBGM;
        BackgroundMusicSource.Play();
    }

	/// <summary>
	/// The check runs once per frame, and a source already destroyed elsewhere ends the loop
	/// without a second Destroy.
	/// </summary>
	IEnumerator CheckAudioFinished(AudioSource source)
	{
		while (source != null && source.isPlaying)
			yield return null;
		if (source != null)
				Destroy (source);
	}

	public static void MuteSFX()
	{
        instance.isMuteSFX = true;
    }

    public static void UnMuteSFX()
    {
        instance.isMuteSFX = false;
    }

	/// <summary>
	/// Unlike MuteSFX, this also updates the live music source, creating it first if no track has
	/// played yet.
	/// </summary>
	public static void MuteBGM()
	{
		if (BackgroundMusicSource == null) {
			BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource> ();

		}
		instance.isMuteBGM = true;
		BackgroundMusicSource.mute = instance.isMuteBGM;

	}

	public static void UnMuteBGM()
	{
		if (BackgroundMusicSource == null) {
			BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource> ();

		}

		instance.isMuteBGM = false;
		BackgroundMusicSource.mute = instance.isMuteBGM;

	}

	public static void StopBGM()
	{
		// Stopping does not clear the clip; the next PlayBGM sets a clip before it plays.
		BackgroundMusicSource.Stop ();
	}

}

/// <summary>
/// Each value selects the clip field of the same name in PlaySFXProcess.
/// </summary>
public enum SFX {
    buttonClick,
    eightbitExplosion,
    smw_pipe,
    smw_message_block,
    smw_1up,
    smw_yoshi_tongue,
    warning,
    smw_coin,
    fire_laser,
    charge_laser,
    buy_click,
    gem_collect,
    error_buy,
    use,
    firework,
    newrecord
}

public enum BGM {
    rollinat5,
    pamgaea
}
