using UnityEngine;

/// <summary>
/// Plays the match sounds, only while sounds are enabled: the crowd loop on its own source,
/// everything else as one-shots on a second source. The crowd horn sounds now and then.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Seconds until the crowd horn sounds next
	/// </summary>
	public float nextHornTime;
	
	private AudioSource crowdSource;
	private AudioSource effectSource;
	
	/// <summary>
	/// Clips by sound id, null where no sound
	/// </summary>
	private AudioClip[] clips = new AudioClip[11];
	
	void Awake()
	{
		crowdSource = gameObject.AddComponent<AudioSource>();
		crowdSource.loop = true;
		effectSource = gameObject.AddComponent<AudioSource>();
		
		clips[SoundID.CROWD] = Resources.Load<AudioClip>("Sounds/crowd");
		clips[SoundID.WHISTLE_END] = Resources.Load<AudioClip>("Sounds/whistleEnd");
		clips[SoundID.KEEPER_POWERSAVE] = Resources.Load<AudioClip>("Sounds/keeperSave");
		clips[SoundID.WHISTLE_PERIOD] = Resources.Load<AudioClip>("Sounds/whistlePeriod");
		clips[SoundID.GOAL] = Resources.Load<AudioClip>("Sounds/goal");
		clips[SoundID.HORN] = Resources.Load<AudioClip>("Sounds/horn");
		clips[SoundID.KICK] = Resources.Load<AudioClip>("Sounds/kick");
		clips[SoundID.WHISTLE] = Resources.Load<AudioClip>("Sounds/whistle");
	}
	
	void Start()
	{
		//match starts: crowd
		PlaySound(SoundID.CROWD);
		// Int overload: a whole number of seconds, 30 to 59.
		nextHornTime = Random.Range(30, 60);
	}
	
	void Update()
	{
		// While paused or muted the horn countdown stands still, so a long pause never leaves the
		// horn due the moment play resumes.
		if(Vars.isGamePaused || !Vars.soundsEnabled)
			return;
		
		nextHornTime -= Time.deltaTime;
		if(nextHornTime < 0)
		{
			PlaySound(SoundID.HORN);
			nextHornTime = Random.Range(30, 60);
		}
	}
	
	/// <summary>
	/// Plays the sound by its id (see SoundID)
	/// </summary>
	public void PlaySound(int id)
	{
		if(!Vars.soundsEnabled)
			return;
		
		// Ids outside the array or without a loaded clip play nothing; Awake fills eight of the
		// eleven slots.
		if(id < 0 || id >= clips.Length || clips[id] == null)
			return;
		
		if(id == SoundID.CROWD)
		{
			crowdSource.clip = clips[id];
			// A repeated crowd request leaves a running loop alone instead of restarting it.
			if(!crowdSource.isPlaying)
				crowdSource.Play();
		}
		else
		{
			effectSource.PlayOneShot(clips[id]);
		}
	}
	
	/// <summary>
	/// Stops all sounds, the crowd too
	/// </summary>
	public void StopSounds()
	{
		crowdSource.Stop();
		effectSource.Stop();
	}
}
