/*
 * Keeps one persistent component that signs the local user into Google Play Games, reports
 * achievements as fully complete, and opens the achievements screen or a not-connected popup.
 * Awake keeps the first instance, stops the screen from sleeping, survives scene loads and starts
 * Connect. The static instance property creates the object on demand. Connect activates the
 * platform and requests authentication, and the callback stores the result in authenticated and
 * raises GameServiceConnectionEvent. isConnected reads that flag through instance, so reading it
 * can create the manager and start sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Game services manager.
/// </summary>
public class GameServicesManager : MonoBehaviour 
{
	/// <summary>
	/// The cast value indexes AndroidIDs, so chapter3 (2) selects the third entry; a new member
	/// needs an entry at the same position.
	/// </summary>
	public enum WSAchievements
	{
		chapter1,
		chapter2,
		chapter3,
		chapter4,
		chapter5,
		normalEnding,
		alternateEnding
	}
	
	//Singleton
	protected static GameServicesManager _instance;
	
	/// <summary>
	/// Changed only by ProcessAuthentication, so it stays false until the sign-in callback reports
	/// success.
	/// </summary>
	private bool authenticated = false;
	
	private string[] iOSIDs = new string[] {"chapter1","chapter2","chapter3","chapter4","chapter5",
		"completeGame.normalEnding","completeGame.alternateEnding"};
	
	private string[] AndroidIDs = new string[] {
												"YOUR_ACHIEVEMENT_ID_CHAPTER1",
												"YOUR_ACHIEVEMENT_ID_CHAPTER2",
												"YOUR_ACHIEVEMENT_ID_CHAPTER3",
												"YOUR_ACHIEVEMENT_ID_CHAPTER4",
												"YOUR_ACHIEVEMENT_ID_CHAPTER5",
												"YOUR_ACHIEVEMENT_ID_NORMAL_ENDING",
												"YOUR_ACHIEVEMENT_ID_ALTERNATE_ENDING"};
	
	void Awake ()
	{
		// A later copy destroys its own GameObject and returns before touching _instance, so the
		// first manager keeps running.
		if(_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		_instance = this;
		
		DontDestroyOnLoad(gameObject);
		
		Connect();
	}
	
	public static GameServicesManager instance
	{
		get
		{
			if(_instance == null)
			{
				// AddComponent runs Awake at once, which registers the new object and calls
				// Connect.
				_instance = new GameObject("GameServiceManager").AddComponent<GameServicesManager>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void UnlockAchievement(WSAchievements id)
	{		
		UnlockAchievement(AndroidIDs[(int)id]);
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void UnlockAchievement(string id)
	{
		Debug.Log("Game Services :: Unlock iOS Achievement : se.lorviro.warpshift.achievement." + id);
		Debug.Log("Game Services :: Unlock Android Achievement : " + id);
		
		// Reporting 100 percent unlocks the achievement; the result arrives later in
		// ProcessAchievementResponce, which only logs it.
		IAchievement achiement = GooglePlayGames.PlayGamesPlatform.Instance.CreateAchievement();
		achiement.id = id;
		achiement.percentCompleted = 100.0;
		achiement.ReportProgress(ProcessAchievementResponce);
	}

	private void ProcessAchievementResponce(bool sucess)
	{
		if(sucess)
		{
			Debug.Log("Successfully reported achievement progress");
		}
		else
		{
			Debug.Log("Failed to report achievement progress");
		}
	}

	public void ShowGameService()
	{
		Debug.Log("Is connected : " + isConnected);
		// The popup blocks input under one identifier, and PopupOkClicked releases that same
		// identifier, so both strings must match.
		if(!isConnected)
		{
			MainMenuEvents.BlockInputEvent(true, "GameServiceManager.PopupShowing", "NotConnectedToGameCenter");
			PopupData data = new PopupData();
			data.header = "ID_POPUP_HEADER_INFORMATION";
			data.text = "ID_POPUP_PLAY_GAMES_NOT_CONNECTED";
			data.okButtonText = "ID_POPUP_OK";
			data.okCallback = PopupOkClicked;
			UIEvents.ShowPopupEventEvent(data);

			return;
		}

		GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	void PopupOkClicked()
	{
		MainMenuEvents.BlockInputEvent(false, "GameServiceManager.PopupShowing", "NotConnectedToGameCenter");
	}
	
	//Connect to Google 
	public void Connect()
	{
		Debug.Log("Connect");

			GooglePlayGames.PlayGamesPlatform.Activate();
			Debug.Log("Connect : is authenticated : " + authenticated);
			// Authentication is requested only while not yet signed in, so calling Connect again
			// after success only re-activates the platform.
			if(authenticated == false)
			{
				Debug.Log("Connect : Social.localUser.Authenticate");
				Social.localUser.Authenticate(ProcessAuthentication);
			}
	}
	
	private void ProcessAuthentication (bool success) 
	{
		if (success) 
		{
			Debug.Log ("Game service Manager :: Authenticated");
			authenticated = true;
		} 
		else 
		{
			Debug.Log ("Failed to authenticate");
			authenticated = false;
		}
		
		// Raised for both outcomes, carrying the stored flag.
		GameEvents.GameServiceConnectionEvent(authenticated);
	}

	public static bool isConnected
	{
		get{return instance.authenticated;}
	}

	public static void ResetAllAchievements()
	{
	}
}
