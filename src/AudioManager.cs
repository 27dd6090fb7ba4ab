/*
 * Keeps one audio object alive across scene loads and plays background music and sound effects
 * through it. Awake enforces a single instance: a later copy destroys its own GameObject, while
 * the first stores itself in the static field and takes two AudioSource components, the first for
 * music and the second for effects. The music methods check GameConstant.isMusicOn and swap the
 * clip on the music source. The effect methods check isSoundOn and fire PlayOneShot on the effects
 * source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Stays null until the first Awake runs.
	/// </summary>
	public static AudioManager instance = null;
	public AudioClip mainmenuMusic;
	public AudioClip gameplayMusic;
	public AudioClip bossMusic;
	public AudioClip warningSound;
	public AudioClip clickSound;
	public AudioClip playerBulletSound;
	public AudioClip playerBullet2Sound;
	public AudioClip enemyExplodeSound;
	public AudioClip bossExplodeSound;
	public AudioClip nuclearExplodeSound;
	public AudioClip getItemSound;
	private AudioSource musicAudioSource;
	private AudioSource soundAudioSource;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        // Relies on component order: the object needs at least two AudioSources or this indexing
        // throws. Index 0 is music and index 1 is effects.
        this.musicAudioSource = GetComponents<AudioSource>()[0];
        this.soundAudioSource = GetComponents<AudioSource>()[1];
        // Without this, loading a scene would destroy the manager and cut off the music.
        DontDestroyOnLoad(this.gameObject);
    }

	void Start () {
	}
	
	public void playMainMenuMusic(){
		// Only the exact value 1 enables music. Any other value returns early and leaves the
		// current track untouched.
		if (GameConstant.isMusicOn() != 1)
			return;
		// Stops the current track before the clip is replaced.
		stopMusic ();
		this.musicAudioSource.clip = mainmenuMusic;
		this.musicAudioSource.Play ();
	}

	public void pauseMusic(){
		this.musicAudioSource.Pause ();
	}

	public void resumeMusic(){
		this.musicAudioSource.Play ();
	}

	public void playClickSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		// PlayOneShot layers each clip on the shared source, so rapid calls overlap rather than
		// cutting each other off.
		this.soundAudioSource.PlayOneShot (clickSound);
	}

	public void playEnemyExlodeSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (enemyExplodeSound);
	}

	public void playBulletSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (playerBulletSound);
	}

	public void playBullet2Sound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (playerBullet2Sound);
	}

	public void playNuclearSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (nuclearExplodeSound);
	}

	public void playBossExplodeSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (bossExplodeSound);
	}

	public void playGetItemSound(){
		if (GameConstant.isSoundOn () != 1)
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (getItemSound);
	}

	public void stopMusic(){
		this.musicAudioSource.Stop ();
	}

	public void playGamePlayMusic(){
		if (GameConstant.isMusicOn () != 1)
			return;
		stopMusic ();
		this.musicAudioSource.clip = gameplayMusic;
		this.musicAudioSource.Play ();
	}

	public void playWarningBoss(){
		if (GameConstant.isSoundOn() != 1) 
			return;
		this.soundAudioSource.loop = false;
		this.soundAudioSource.PlayOneShot (warningSound);
	}

	public void playBossMusic(){
		if (GameConstant.isMusicOn() != 1) 
			return;
		stopMusic ();
		this.musicAudioSource.clip = bossMusic;
		this.musicAudioSource.Play ();
	}
}
