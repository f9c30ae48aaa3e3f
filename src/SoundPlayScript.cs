/*
 * A persistent audio singleton: the first instance survives scene loads, later copies destroy
 * themselves, and Awake builds one non-autoplaying AudioSource per clip. Music and effects are
 * gated by PLAY_MUSIC and PLAY_SOUND, which Start reads from PlayerPrefs. Update starts menu music
 * in the menu scene and stops it in the objective scene. It also drives an interstitial ad plugin:
 * adCached turns true on the plugin's cache callback and false once an ad loads or is shown, and
 * each load starts another caching pass.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayScript : MonoBehaviour {
	public static VservPlugin vservPluginInterstitial ;
	public static SoundPlayScript i ;
    private static SoundPlayScript instance ;
	public static bool PLAY_MUSIC = true ;
	public static bool PLAY_SOUND  = true ;
	private AudioSource enemyHitSoundSource ;
	private AudioSource playerHitSource ;
	private AudioSource swordHitSource ;
	private AudioSource itemPickupSource ;
	private AudioSource gameOverSource ;
	private AudioSource menuBgSource ;
	private AudioSource buttonSource ;
	private AudioSource enmeyDeadSource ;
	private bool playMenuOnce = true ;
	private bool adCached ;
	public AudioSource bgSource ;
	public AudioClip bgMusicClip ;
	public AudioClip enemyHit ;
	public AudioClip playerHit ;
	public AudioClip swordHit ;
	public AudioClip itemPickup ;
	public AudioClip playerLost ;
	public AudioClip playerWon ;
	public AudioClip menuBgClip ;
	public AudioClip buttonClickClip ;
	public AudioClip enemyDeadClip ;

    /// <summary>
    /// Gets the instance of Sound Manager singleton.
    /// </summary>
    /// <value>Instance of SoundPlayScript object.</value>
    /// <returns>Reference to SoundPlayScript object.</returns>
    public static SoundPlayScript Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Awake this instance. The object is initialized 
    /// and its audio sources are created.
    /// </summary>
    void Awake()
    {
        // A second copy, such as one from a reloaded scene, removes itself before creating any
        // sources, keeping a single set of audio.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);

		enemyHitSoundSource = AddAudio(enemyHit,false,false,0.5f) ;
		playerHitSource = AddAudio(playerHit,false,false,0.5f) ;
		swordHitSource = AddAudio(swordHit,false,false,0.5f) ;
		itemPickupSource = AddAudio(itemPickup,false,false,0.5f) ;
		bgSource = AddAudio(bgMusicClip,true,false,0.65f) ;
		// This source starts with the win clip; playPlayerLost and playPlayerWon swap its clip
		// before playing.
		gameOverSource = AddAudio(playerWon,false,false,0.85f) ;
		menuBgSource = AddAudio(menuBgClip,true,false,0.95f) ;
		buttonSource = AddAudio(buttonClickClip,false,false,0.65f) ;
		enmeyDeadSource = AddAudio(enemyDeadClip,false,false,0.85f) ;
		vservAd();
		adCached = false;

    }

	void Start() {
		// A missing key defaults to 1, so music and sound stay on until a 0 is stored.
		if(PlayerPrefs.GetInt("Music",1) > 0)
                PLAY_MUSIC = true ;
            else
                PLAY_MUSIC = false ;
            if(PlayerPrefs.GetInt("Sound",1) > 0)
                PLAY_SOUND = true ;
            else
                PLAY_SOUND = false ;

		StartCoroutine(cacheAd());
	}

	void vservAd()
	{
		vservPluginInterstitial = new VservPlugin ("YOUR_VSERV_ZONE_ID", 1);
		// The plugin's callbacks, such as adViewDidCacheAd, are addressed to this object by its
		// name.
		vservPluginInterstitial.setCallbackHandlerName (gameObject.name);
		vservPluginInterstitial.setAdListener ();
	}
	
	IEnumerator cacheAd()
	{
		// Waits half a second before asking the plugin to cache an ad.
		yield return new WaitForSeconds(0.5f);
		vservPluginInterstitial.cacheAd();
	}
	
	public void showAd()
	{
		// Shows an ad only when one is reported as cached, then clears the flag so the same ad is
		// not shown twice.
		if(adCached) {
		vservPluginInterstitial.showAd ();
			adCached = false;
		}
	}
	
	AudioSource AddAudio(AudioClip clip,bool loop , bool playAwake , float vol) {
		AudioSource newAudio = gameObject.AddComponent<AudioSource>() ;
		newAudio.clip = clip ;
		newAudio.loop = loop ;
		newAudio.playOnAwake = playAwake ;
		newAudio.volume = vol ;
		return newAudio ;
	}

	void Update() {
		// playMenuOnce alternates between scenes. In the menu it is cleared after the music
		// starts, and in the objective scene it is set again after the music stops. With music off
		// it stays set and nothing plays.
		if(Application.loadedLevelName == LevelScript.OBJECTIVELEVEL && !playMenuOnce) {
			menuBgSource.Stop();
			playMenuOnce = true ;
		}

		if(Application.loadedLevelName == LevelScript.MENULEVEL && playMenuOnce) {
			 if(PLAY_MUSIC) {
			menuBgSource.Play();
				playMenuOnce = false ;
			}
		}
	}

	public void playButtonPressed() {
		if(PLAY_SOUND)
		buttonSource.Play() ;
	}

	public void playMenuSound() {
		if(PLAY_MUSIC)
		menuBgSource.Play() ;
	}

	public void playEnemyDead() {
		if(PLAY_SOUND)
		enmeyDeadSource.Play() ;
	}

	/// <summary>
	/// The win and loss jingles count as music, so they need PLAY_MUSIC and stop the background
	/// track first.
	/// </summary>
	public void playPlayerLost() {
		if(PLAY_MUSIC) {
			bgSource.Stop() ;
		gameOverSource.clip = playerLost ;
		gameOverSource.Play() ;
		}
	}
	
	public void playPlayerWon() {
		if(PLAY_MUSIC) {
			bgSource.Stop() ;
		gameOverSource.clip = playerWon ;
		gameOverSource.Play() ;
		}
	}

	public void playEnemyHitSound() {
		if(PLAY_SOUND)
		enemyHitSoundSource.Play() ;
	}

	public void playPlayerHitSound() {
		if(PLAY_SOUND)
		playerHitSource.Play() ;
	}

	public void playSwordHitSound() {
		if(PLAY_SOUND)
		swordHitSource.Play() ;
	}

	public void playItemPickupSound() {
		if(PLAY_SOUND)
		itemPickupSource.Play() ;
	}

	public void playBGMusic() {
		if(PLAY_MUSIC)
		bgSource.Play() ;
		// Every call also queues another ad-caching pass, even when music is off.
		StartCoroutine(cacheAd());
	}

	public void stopBGMusic() {
		bgSource.Stop() ;
		menuBgSource.Stop();
	}

	public void playGameBGMusic() {
		if(Application.loadedLevelName == LevelScript.MENULEVEL)
		   menuBgSource.Play() ;
	}

	public void adViewDidCacheAd(string msg)
	{
		adCached = true;
	}
	
	public void adViewDidLoadAd(string msg)
	{
		adCached = false;
		StartCoroutine(cacheAd());
	}

	/// <summary>
	/// Must be run with StartCoroutine. The half-second wait lets the ad appear before the
	/// application quits.
	/// </summary>
	public IEnumerator exitGame() {
		showAd() ;
		yield return new WaitForSeconds(0.5f);
		Application.Quit() ;
	}
}
