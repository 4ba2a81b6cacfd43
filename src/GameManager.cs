/*
 * Runs the game's flow of screens and states: ChangeState records the new GameState and keeps the
 * prior one, may swap a level completion for the rate prompt, asks SubMenuManager to show the
 * matching menu, and then runs per-state side effects such as ads, analytics events and door flags
 * in UserPrefs. Sound requests use the same ChangeState name; they store a SoundState, readable
 * through GetSoundState, just before SoundManager.PlaySound runs. Coin balances live in UserPrefs
 * and are saved after each change. Purchase results map package ids to coin grants and analytics
 * prices, and the other public methods forward to store, leaderboard and scene objects.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
	
	/// <summary>
	/// Overwritten by every SetGameState call, including the extra call made for the RATEUS
	/// redirect.
	/// </summary>
	private GameState previousGameState;
	private GameState currentGameState;
	private SoundState currentSoundState;

	/// <summary>
	/// Increased on each LEVELCOMPLETE and once more when the rate prompt replaces one, so it only
	/// passes through 2 once.
	/// </summary>
	private int RateUsCount;
	/// <summary>
	/// Lets the first main menu after launch show an ad whatever the previous state was; cleared
	/// the first time that ad is shown.
	/// </summary>
	private bool gameLaunch = true;

	public enum GameState
	{
		INTRO,MAINMENU,EPISODEMENU,LEVELSELECTIONMENU,VEHICLESELECTIONMENU,CAMERAROTATION,CRASHED,TIMEOVER,PAUSED,
		GAMEPLAY,RATEUS,OUTOFCOINS,STORE,LEVELCOMPLETE,LEVELSKIP,LEVELSETTINGS,LEVELEXIT,
		THANKYOU,EPISODEUNLOCK,LOADING,REWARDMENU,UNLOCKALLLEVELS,LOCKEDLEVELUNLOCK,DOOROPENED,TUTORIAL,DOORCLOSED
		,ATTACKINSTRUCTIONS,Escape,EVOLVEMENU,FAMILYMENU,PLAYERSELECTIONMENU,BUYMORESTEALTH
	}

	public enum SoundState
	{ 
		BUTTONCLICKSOUND,MUTESOUND,UNMUTESOUND,MENUSOUND,QUESTCOMPLETIONSOUND,LEVELUPSOUND,STINGBOMBSOUND,
		PREYEATSOUND,PLAYERATTACKSOUND,DIGSOUND,PLAYERRUNSOUND,PLAYERDEATHSOUND,WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,PREYATTACKSOUND,PREYDEATHSOUND,MUTEMUSIC,UNMUTEMUSIC,HITSOUND,UPGRADESOUND,
		THUNDERSOUND,RAINSOUND,NIGHTBGSOUND,NONE
	}
	
	public delegate void StateHandler(GameState state); 
	public event StateHandler OnStateChange;
	// Use this for initialization
	void Start ()
	{
		GAManager.Instance.LogDesignEvent("GameLaunch::Splash");
	
		UserPrefs.Load();

		SoundManager.Instance.setMusicAndSound();

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public GameState GetCurrentGameState()
	{
		return this.currentGameState;
	}

	public GameState GetPreviousGameState()
	{
		return this.previousGameState;
	}

	public SoundState GetSoundState()
	{
		return this.currentSoundState;
	}

	/// <summary>
	/// The current state moves into previous before the new one is stored, so two calls in one
	/// ChangeState leave the first state as "previous".
	/// </summary>
	private void SetGameState(GameState state)
	{
		previousGameState=currentGameState;
		currentGameState=state;

	}

	private void SetSoundState(SoundState state)
	{
		currentSoundState=state;
	}

	public void ChangeState(GameState state)
	{

		SetGameState(state);

		// Example: the first two LEVELCOMPLETE states raise the count from 0 to 2. The third
		// becomes RATEUS, which sets the count to 3, so the prompt appears at most once per
		// session and only while UserPrefs.isRatesUS is false.
		if(RateUsCount == 2 && state == GameState.LEVELCOMPLETE && UserPrefs.isRatesUS == false)
		{
			SetGameState(GameState.RATEUS);
			state = GameState.RATEUS;
			RateUsCount++;
		}


		// The menu switch receives the possibly redirected state before any of the per-state
		// actions below run.
		SubMenuManager.Instance.SwitchMenu(state);


		///things that should execute after the state has been set
		switch(currentGameState )
		{
			case GameState.INTRO:
			break;
			
		case GameState.MAINMENU:
			// The main menu ad is shown only after evolve, level exit, gameplay or family menus,
			// or on the first main menu since launch.
			if(GameManager.Instance.GetPreviousGameState()==GameState.EVOLVEMENU || GameManager.Instance.GetPreviousGameState()==GameState.LEVELEXIT || gameLaunch || GameManager.Instance.GetPreviousGameState() == GameState.GAMEPLAY || GameManager.Instance.GetPreviousGameState() == GameState.FAMILYMENU)
			{
				AdsManager.Instance.ShowMopubAdOnMainMenuScreen();
				gameLaunch = false;
			}
			break;
			
		case GameState.TIMEOVER:
			break;
			
		case GameState.PAUSED:
			break;
			
		case GameState.LEVELCOMPLETE:
			// This feeds the RATEUS check at the top; the count is not reset anywhere in this
			// class.
			RateUsCount++;
			break;
			
		case GameState.GAMEPLAY:
			GAManager.Instance.LogDesignEvent("PlayArea:Start");
			AdsManager.Instance.DisplayAd();
			break;
			
		case GameState.CRASHED:
			break;
			
		case GameState.DOOROPENED:
			UserPrefs.openDoor=true;
			break;
			
		case GameState.DOORCLOSED:
			UserPrefs.closeDoor=true;
			break;
			
		case GameState.FAMILYMENU:

			AdsManager.Instance.RequestForMopubAd();
			break;
			
		case GameState.EVOLVEMENU:

			AdsManager.Instance.RequestForMopubAd();
			break;
		case GameState.VEHICLESELECTIONMENU:
			
			AdsManager.Instance.ShowMopubAdOnLevelEnd();
			break;

		}



	}

	/// <summary>
	/// The SoundState is stored first because PlaySound takes no argument.
	/// </summary>
	public void ChangeState(SoundState soundState)
	{
		SetSoundState(soundState);
		SoundManager.Instance.PlaySound();
	}
	
	/// <summary>
	/// The sound is handled before the game state changes and the menu switch.
	/// </summary>
	public void ChangeState(SoundState soundState,GameState gameState)
	{
		ChangeState(soundState);
		ChangeState(gameState);
	}

	public void PurchasePackage(string package)
	{
		Debug.LogError("game Manager Purchase Package: "+package);

		StoreManager.Instance.PurchasePackage(package);
		// Logs 0 as the price for any package that GetPackagePrice does not list.
		GAManager.Instance.LogDesignEvent("Store:IAP:Try:"+GetPackagePrice(package));

	}

	/// <summary>
	/// Restore the completed transactions.
	/// </summary>
	public void Restore()
	{
		StoreManager.Instance.RestoreCompletedTransactions();
	}

	/// <summary>
	/// Shows the leader board.
	/// </summary>
	public void ShowLeaderBoard()
	{
		GCManager.Instance.ShowLeaderBoard();
	}

	/// <summary>
	/// To Sign in with the Google service.
	/// </summary>
	public void GoogleSignIn()
	{
		GCManager.Instance.GoogleSignIn();
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public void ShowAchievements()
	{
		GCManager.Instance.ShowAchievements();
	}

	/// <summary>
	/// Submits the score.
	/// </summary>
	/// <param name="vehiclesParked">Vehicles parked.</param>
	/// <param name="coinsCollected">Coins collected.</param>
	public void SubmitScore(long vehiclesParked,long coinsCollected)
	{
		GCManager.Instance.ValidateScore(vehiclesParked, coinsCollected);
	}

	/// <summary>
	/// Submits the achievement.
	/// </summary>
	public void SubmitAchievement()
	{
		GCManager.Instance.ValidateAchievement();
	}
	 
	public void AddCoins(int coins)
	{
		// While a challenge is active, each call adds ChallengeReward to totalCoins on top of the
		// coins argument. coinsCollected only counts the argument.
		if(Constants.ChallengeState==true)
		{
			UserPrefs.totalCoins += Constants.ChallengeReward;
		}
		UserPrefs.totalCoins+=coins;
		UserPrefs.coinsCollected+=coins;
		UserPrefs.Save();
	}

	/// <summary>
	/// Deducts straight from totalCoins and saves at once; the caller decides whether the balance
	/// is enough.
	/// </summary>
	public void SubtractCoins(int coins)
	{
		UserPrefs.totalCoins-=coins;
		UserPrefs.Save();
	}

	/// <summary>
	/// On failure, only logging runs. On success, the product is consumed, coins or ad removal are
	/// granted, prefs are saved and MenuManager is notified.
	/// </summary>
	public void PurchaseProductResult(string package, bool result)
	{
		Debug.LogError("Purchase Prod Result : "+package+" result: "+result);
		LogGAEvent(package,result);
		if(result)
		{
			GAManager.Instance.LogDesignEvent("Shop::IAP::Success"); 
			// Any successful purchase sets this flag, not only the ad-removal package.
			UserPrefs.isIgnoreAds=true;
			GoogleIAB.consumeProduct(package);
			SoundManager.Instance.PlaySound();





	
			// Each coin package grants its amount through AddCoins, so the challenge reward can
			// also apply and prefs are saved there as well. The two 40000-coin packages both set
			// currentPackageCoins to 5.
			if(package=="com.brilaro.cheetah.coins2500")
			{
				Constants.currentPackageCoins = 1;
				AddCoins(2500);
				UserPrefs.isCoinsPurchsed=true;
			}
			else if(package=="com.brilaro.cheetah.coins8000")
			{
				Constants.currentPackageCoins = 2;
				AddCoins(8000);
				UserPrefs.isCoinsPurchsed=true;
			}
			else if(package=="com.brilaro.cheetah.coins11000")
			{
				Constants.currentPackageCoins = 3;
				AddCoins(11000);
				UserPrefs.isCoinsPurchsed=true;
			}
			else if(package=="com.brilaro.cheetah.coins23500")
			{
				Constants.currentPackageCoins = 4;
				AddCoins(23500);
				UserPrefs.isCoinsPurchsed=true;
			}
			else if(package=="com.brilaro.cheetah.coins40000")
			{
				Constants.currentPackageCoins = 5;
				AddCoins(40000);
				UserPrefs.isCoinsPurchsed=true;
			}
			else if(package=="com.brilaro.smwolflight.noads")
			{
				AdsManager.Instance.removeAds();
			}
			else if(package=="com.brilaro.cheetah.vgpcoins40000")
			{
				Constants.currentPackageCoins = 5;
				AddCoins(40000);
				UserPrefs.isCoinsPurchsed=true;
			}

			// Saves the purchase flags set in the branches above.
			UserPrefs.Save();
			MenuManager.Instance.PurchaseProductResult(package, result);
		}
	}

	void LogGAEvent(string package,bool result)
	{
		if(result)
		{
			// Success is logged as a business event in USD using the listed price.
			GAManager.Instance.LogBusinessEvent("Store:IAP:Success:","USD",GetPackagePrice(package));
		}
		else
		{
			GAManager.Instance.LogDesignEvent("Store:IAP:Fail:"+GetPackagePrice(package));
		}
	}

	int GetPackagePrice(string package)
	{
		// Any package not matched below returns 0.
		int amount=0;
		if(package=="com.brilaro.cheetah.coins2500")
		{
			amount=99;
		}
		else if(package=="com.brilaro.cheetah.coins8000")
		{
			amount=199;
		}
		else if(package=="com.brilaro.cheetah.coins11000")
		{
			amount=299;
		}
		else if(package=="com.brilaro.cheetah.coins23500")
		{
			amount=399;
		}
		else if(package=="com.brilaro.smwolflight.noads")
		{
			amount=99;
		}
		return amount;
	}

	public void AddTime(float time)
	{
		// With RequireReceiver, Unity logs an error if the tagged object has no AddTime method.
		GameObject.FindWithTag("Thumb").SendMessage("AddTime",time,SendMessageOptions.RequireReceiver);

	}

	public void ShowTime(int price)
	{
		GameObject.FindWithTag("TimerText").SendMessage("ScaledTimerText",price,SendMessageOptions.RequireReceiver);
	}
 
}
