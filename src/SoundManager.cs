/*
 * Plays music and effects. The AudioSource on this object carries the music, while three assigned
 * sources carry effects, vehicle engine and rain. PlaySound is the main entry: it reads
 * GameManager's current sound state and acts on it. When isDualSound is set, it then swaps the
 * music between the menu and gameplay clips based on the game state. PlayPreySound maps a numeric
 * id to an animal clip. setMusicAndSound turns the UserPrefs sound and music flags into mute or
 * unmute sound-state changes on GameManager.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager> {
	
	public AudioClip levelUpSound;
	public AudioClip buttonClickSound;
	public AudioClip menuBGSound;
	public AudioClip gamePlayBGSound;
	public AudioClip questCompletionSound;
	public AudioClip upgradeSound;
	public AudioClip nightBGSound;

	public AudioClip thunderSound;
	public AudioClip rainSound;

	public AudioClip playerDeathSound;
	public AudioClip playerRunSound;
	public AudioClip stingBombSound;
	public AudioClip eatPreySound;
	public AudioClip attackSound;
	public AudioClip digSound;
	public AudioClip waterSplashSound;
	public AudioClip healthDownSound;
	public AudioClip hitSound;

	public AudioClip lionRoarSound;
	public AudioClip bearGrowlSound;
	public AudioClip zebraSound;
	public AudioClip buffaloSound;
	public AudioClip wolfSound;
	public AudioClip foxSound;
	public AudioClip deerSound;
	public AudioClip annacondaSound;
	public AudioClip wildCatSound;
	public AudioClip ratSound;
	public AudioClip rabbitSound;
	public AudioClip rhinoSound;
	public AudioClip elephantSound;
	public AudioClip sheepSound;
	public AudioClip stagSound;
	public AudioClip goatSound;
	public AudioClip CompsognathusSound;
	public AudioClip DiplodocusSound;
	public AudioClip ParasaurolophusSound;
	public AudioClip StegosaurusSound;
	public AudioClip VelociraptorSound;
	public AudioClip SabertoothSound;
	public AudioClip TyransaurusRex;

	/// <summary>
	/// PlayOneShot lets overlapping effects play on this one source.
	/// </summary>
	public AudioSource gamePlayEffectsSource;
	public AudioSource vehicleEngineSoundSource;
	public AudioSource rainthunderSoundSource;
	
	/// <summary>
	/// When true, the music switches between the menu and gameplay clips. When false, gameplay
	/// music plays throughout, and PlaySound instead stops the engine sound on the main menu.
	/// </summary>
	public bool isDualSound = true;
	
	/// <summary>
	/// Records which clip the music source holds, so PlaySound restarts the music only on a real
	/// menu/gameplay change, not on every call.
	/// </summary>
	private bool isGamePlaySound = false;
	
	void Start () 
	{
		DontDestroyOnLoad(this);
		
		// Picks the starting clip before anything plays; the music is started below only if the
		// source is not already playing.
		if(isDualSound)
		{
			GetComponent<AudioSource>().clip = menuBGSound;
			
			isGamePlaySound = false;
		}
		else
		{
			GetComponent<AudioSource>().clip = gamePlayBGSound;			
			isGamePlaySound = true;
		}
		
		// Mutes effects and engine from the sound flag; the rain source and the music mute are not
		// set here.
		if(!UserPrefs.isSound)
		{
			GetComponent<AudioSource>().mute = true;
			gamePlayEffectsSource.mute = true;
			vehicleEngineSoundSource.mute = true;
		}
		if(!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Ids 0 to 22 each map to one clip, in field order; any other id plays nothing. Example: 12
	/// plays elephantSound.
	/// </summary>
	public void PlayPreySound(int preyId)
	{
		switch(preyId)
		{
		case 0:
			gamePlayEffectsSource.PlayOneShot(lionRoarSound);
			break;
		case 1:
			gamePlayEffectsSource.PlayOneShot(bearGrowlSound);
			break;
		case 2:
			gamePlayEffectsSource.PlayOneShot(zebraSound);
			break;
		case 3:
			gamePlayEffectsSource.PlayOneShot(buffaloSound);
			break;
		case 4:
			gamePlayEffectsSource.PlayOneShot(wolfSound);
			break;
		case 5:
			gamePlayEffectsSource.PlayOneShot(foxSound);
			break;
		case 6:
			gamePlayEffectsSource.PlayOneShot(deerSound);
			break;
		case 7:
			gamePlayEffectsSource.PlayOneShot(annacondaSound);
			break;
		case 8:
			gamePlayEffectsSource.PlayOneShot(wildCatSound);
			break;
		case 9:
			gamePlayEffectsSource.PlayOneShot(ratSound);
			break;
		case 10:
			gamePlayEffectsSource.PlayOneShot(rabbitSound);
			break;
		case 11:
			gamePlayEffectsSource.PlayOneShot(rhinoSound);
			break;
		case 12:
			gamePlayEffectsSource.PlayOneShot(elephantSound);
			break;
		case 13:
			gamePlayEffectsSource.PlayOneShot(sheepSound);
			break;
		case 14:
			gamePlayEffectsSource.PlayOneShot(stagSound);
			break;
		case 15:
			gamePlayEffectsSource.PlayOneShot(goatSound);
			break;
		case 16:
			gamePlayEffectsSource.PlayOneShot(CompsognathusSound);
			break;
		case 17:
			gamePlayEffectsSource.PlayOneShot(DiplodocusSound);
			break;
		case 18:
			gamePlayEffectsSource.PlayOneShot(ParasaurolophusSound);
			break;
		case 19:
			gamePlayEffectsSource.PlayOneShot(StegosaurusSound);
			break;
		case 20:
			gamePlayEffectsSource.PlayOneShot(VelociraptorSound);
			break;
		case 21:
			gamePlayEffectsSource.PlayOneShot(SabertoothSound);
			break;
		case 22:
			gamePlayEffectsSource.PlayOneShot(TyransaurusRex);
			break;
		}
	}
	
	/// <summary>
	/// Acts once on the sound state GameManager holds at call time, and NONE does nothing. The
	/// music check below runs on every call, whatever the sound state.
	/// </summary>
	public void PlaySound(){
		switch(SingeltonBase<GameManager>.Instance.GetSoundState())
		{
		case GameManager.SoundState.BUTTONCLICKSOUND:
			ButtonClickSound();
			break;
		case GameManager.SoundState.MUTESOUND:
			MuteSound();
			break;
		case GameManager.SoundState.UNMUTESOUND:
			UnMuteSound();
			break;
		case GameManager.SoundState.MUTEMUSIC:
			MuteMusic();
			break;
		case GameManager.SoundState.UNMUTEMUSIC:
			UnMuteMusic();
			break;
		case GameManager.SoundState.MENUSOUND:
			PlayMenuBGSound();
			break;
		case GameManager.SoundState.NIGHTBGSOUND:
			PlayNightBGSound();
			break;
		case GameManager.SoundState.LEVELUPSOUND:
			gamePlayEffectsSource.PlayOneShot(levelUpSound);
			break;
		case GameManager.SoundState.QUESTCOMPLETIONSOUND:
			gamePlayEffectsSource.PlayOneShot(questCompletionSound);
			break;
		case GameManager.SoundState.PLAYERDEATHSOUND:
			gamePlayEffectsSource.PlayOneShot(playerDeathSound);
			break;
		case GameManager.SoundState.PLAYERRUNSOUND:
			gamePlayEffectsSource.PlayOneShot(playerRunSound);
			break;
		case GameManager.SoundState.STINGBOMBSOUND:
			gamePlayEffectsSource.PlayOneShot(stingBombSound);
			break;
		case GameManager.SoundState.PREYEATSOUND:
			gamePlayEffectsSource.PlayOneShot(eatPreySound);
			break;
		case GameManager.SoundState.PLAYERATTACKSOUND:
			gamePlayEffectsSource.PlayOneShot(attackSound);
			break;
		case GameManager.SoundState.DIGSOUND:
			gamePlayEffectsSource.PlayOneShot(digSound);
			break;
		case GameManager.SoundState.WATERSPLASHSOUND:
			gamePlayEffectsSource.PlayOneShot(waterSplashSound);
			break;	
		case GameManager.SoundState.PLAYERHEALTHDOWNSOUND:
			gamePlayEffectsSource.PlayOneShot(healthDownSound);
			break;		
		case GameManager.SoundState.HITSOUND:
			gamePlayEffectsSource.PlayOneShot(hitSound);
			break;
		case GameManager.SoundState.UPGRADESOUND:
			gamePlayEffectsSource.PlayOneShot(upgradeSound);
			break;
		case GameManager.SoundState.THUNDERSOUND:
			gamePlayEffectsSource.PlayOneShot(thunderSound);
			break;
		case GameManager.SoundState.RAINSOUND:	
			playRainSound();
			break;
		case GameManager.SoundState.NONE:
			
			break;
		}
		
		// Only MAINMENU and LEVELSETTINGS count as menu states. Example: going from MAINMENU to
		// LEVELSELECTIONMENU with the menu clip set switches to gamePlayBGSound and restarts it. A
		// second call in the same state does nothing because isGamePlaySound is already true.
		if(isDualSound)
		{
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSETTINGS)
			{
				if(isGamePlaySound)
				{
					GetComponent<AudioSource>().clip = menuBGSound;
					isGamePlaySound = false;
					GetComponent<AudioSource>().Play();
				}
			}
			else
			{
				if(!isGamePlaySound)
				{
					GetComponent<AudioSource>().clip = gamePlayBGSound;
					isGamePlaySound = true;
					GetComponent<AudioSource>().Play();
				}
			}
		}
		else
		{
			
			// Without dual music, returning to the main menu stops the engine loop.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
			{
				if(vehicleEngineSoundSource.isPlaying)
				{
					vehicleEngineSoundSource.Stop();
				}
			}
		}
	}
	
	void ButtonClickSound()
	{
		gamePlayEffectsSource.PlayOneShot(buttonClickSound);
	}
	
	/// <summary>
	/// Mutes all three effect sources; MuteMusic handles the music source separately.
	/// </summary>
	void MuteSound()
	{
		vehicleEngineSoundSource.mute = true;
		gamePlayEffectsSource.mute = true;
		rainthunderSoundSource.mute = true;
	}
	void UnMuteSound()
	{
		vehicleEngineSoundSource.mute = false;
		gamePlayEffectsSource.mute = false;
		rainthunderSoundSource.mute = false;
	}
	void MuteMusic()
	{
		GetComponent<AudioSource>().mute = true;
	}
	void UnMuteMusic()
	{
		GetComponent<AudioSource>().mute = false;
	}
	/// <summary>
	/// Restarts the clip from the beginning even if it is already playing, and leaves
	/// isGamePlaySound unchanged.
	/// </summary>
	void PlayMenuBGSound()
	{
		GetComponent<AudioSource>().clip = menuBGSound;
		GetComponent<AudioSource>().Play();
	}
	
	void dontPlaySound()
	{
		GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Music is lowered to 0.3 while rain plays; stopRainSound sets it back to 1.
	/// </summary>
	void playRainSound()
	{	
		rainthunderSoundSource.GetComponent<AudioSource>().clip = rainSound;
		rainthunderSoundSource.GetComponent<AudioSource>().Play();

		GetComponent<AudioSource>().volume = 0.3f;
	}
	
	/// <summary>
	/// Leaves isGamePlaySound unchanged, so a later PlaySound in a non-menu state keeps the night
	/// clip when the flag is already true.
	/// </summary>
	void PlayNightBGSound()
	{
		GetComponent<AudioSource>().clip = nightBGSound;
		GetComponent<AudioSource>().Play();
	}
	
	public void stopRainSound()
	{
		rainthunderSoundSource.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1f;
	}
	
	/// <summary>
	/// Makes two state changes per call, sound first, then music. Example: with sound off and music
	/// on, MUTESOUND is set, then UNMUTEMUSIC.
	/// </summary>
	public void setMusicAndSound()
	{
		if(!UserPrefs.isSound)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		if(!UserPrefs.isMusic)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
		}
	}
}
