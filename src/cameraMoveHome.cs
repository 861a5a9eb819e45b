/*
 * Runs the home screen. It locks portrait orientation, loads coins, high score and the music flag
 * from PlayerPrefs, shows the chosen ship sprite, signs in to Google Play Games and initializes
 * the Soomla store with coinAssests. The camera drifts upward in FixedUpdate, buttons load other
 * scenes or toggle music, and PlayAVideo grants 200 coins for a finished Unity Ads or AdColony
 * video.
 */
using UnityEngine;
using Soomla.Store;
using Soomla.Store.Example;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class cameraMoveHome : MonoBehaviour {

	public static int musicOn ;
	public Sprite musicOnSprite, musicOffSprite;
	public Button imgMusic;
	public Text textCoins,textHighScore;
	public int HighScore;
	/// <summary>
	/// A local copy loaded in Start. Rewards add to it and write it back to PlayerPrefs, where
	/// ShipScript reads its own count.
	/// </summary>
	public int coins ;
	int noofship ;
	
	public GameObject ship;
	public Sprite[] mSprites;
	public GameObject checkNet;


	public string zoneeId = "YOUR_ADCOLONY_ZONE_ID";
	public string apppId = "YOUR_ADCOLONY_APP_ID";

	
	
	void Awake()
	{
		
		// Registered in Awake so the AdColony reward callback is in place before Start or any
		// video.
		AdColony.OnVideoFinished = OnVideoFinished;
		
		
	}

	void Start () 
	{
		Screen.orientation = ScreenOrientation.Portrait;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;

		coins = PlayerPrefs.GetInt("coins", 0);
		HighScore = PlayerPrefs.GetInt ("HighScore", 0);
		musicOn = PlayerPrefs.GetInt ("musicOn", 1);
		
		if (musicOn == 1) 
		{
			audio.Play();
			audio.mute=false;
			imgMusic.GetComponent<Image>().sprite = musicOnSprite;
		}
		else 
		{
			imgMusic.GetComponent<Image>().sprite = musicOffSprite;
		}

		textCoins.GetComponent<Text>().text = "" + coins;
		textHighScore.GetComponent<Text>().text = "HIGH SCORE : " + HighScore;
		

		// The stored ship index selects the sprite, so it must be below mSprites.Length. With no
		// stored value, the field's default of 0 is used.
		noofship = PlayerPrefs.GetInt("noofShip", noofship);
		ship.GetComponent<SpriteRenderer>().sprite = mSprites[noofship];

		GooglePlayGames.PlayGamesPlatform.Activate ();

		Social.localUser.Authenticate((bool success) => {
			if (success) 
			{
				Debug.Log("logged in g+");
				
			} else {
				
			}
		});

		SoomlaStore.Initialize(new coinAssests());
	}
	
	void FixedUpdate()
	{
		Vector3 temp =  transform.position;
		// Climbs 2 units per second; with a 0.02 second fixed step that is 0.04 units per step.
		temp.y += 2 * Time.fixedDeltaTime;
		transform.position = temp;


		if (Input.GetKeyDown(KeyCode.Escape)) { 

						Application.Quit (); 

				}
	}
	
	
	public void PlayClicked(){

		Application.LoadLevel("Level1");
	}
	
	public void options()
	{
		Application.LoadLevel("Home");
	}
	
	public void shop()
	{
		Application.LoadLevel("Store");
	}

	public void facebook() 
	{
		
		Application.LoadLevel("fbLevel");
		
	}

	public void gpsAchievement() {
		Social.ShowAchievementsUI();
		
	}

	public void gpsLeaderboard() {
		Social.ShowLeaderboardUI();
		
	}

	public void musicToggle() 
	{
		// Rereads the stored flag rather than the static and writes its opposite. ShipScript reads
		// that flag at its next Start.
		musicOn = PlayerPrefs.GetInt ("musicOn", 1);

		if (musicOn == 0) 
		{
			PlayerPrefs.SetInt("musicOn", 1);
			audio.mute=false;
			audio.Play();
			imgMusic.GetComponent<Image>().sprite = musicOnSprite;
		} 
		else 
		{
			PlayerPrefs.SetInt("musicOn", 0);
			audio.mute=true;
			imgMusic.GetComponent<Image>().sprite = musicOffSprite;
		}
	

	}
		
	public void PlayAVideo()
	{		
		// Same order as ShipScript: Unity Ads first, AdColony as the fallback, and checkNet shown
		// when neither can play.
		if (Advertisement.isReady()) 
		{
			
			
			
			ShowOptions options = new ShowOptions();
			options.pause=true;
			
			options.resultCallback = result => {
				Debug.Log(result.ToString());
				switch (result)
				{
					
				case ShowResult.Finished:
					                              
					coins = coins + 200;
					PlayerPrefs.SetInt("coins", coins);
					PlayerPrefs.Save ();
					textCoins.GetComponent<Text>().text = "" + coins;
					break;
					
				case ShowResult.Skipped:
					Debug.Log("The ad was skipped before reaching the end.");

					
					
					break;
					
				case ShowResult.Failed:
					//Video Not Available;
					checkNet.SetActive(true);
					
					break;
				}
			};
			Advertisement.Show(null, options);
			
		} else {
				//play AdColony Video;
				Debug.Log("play a video clicked");


				
				if (AdColony.IsVideoAvailable(zoneeId))
				{
					
					Debug.Log("Play AdColony Video");
					AdColony.ShowVideoAd(zoneeId);
					
				}
				else
				{
				
				checkNet.SetActive(true);

					Debug.Log("Video Not Available");
				}
			
		}
	}

	public void checkNetOk() {


		checkNet.SetActive (false);

	}

	private void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
		
		coins = coins + 200;
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save ();
		textCoins.GetComponent<Text>().text = "" + coins;
	}
}
