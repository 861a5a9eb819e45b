/*
 * Drives the player's ship during a run. The ship follows a held touch, and the run ends when the
 * finger lifts or the ship hits a meteor. Power-ups bought elsewhere are picked before the first
 * touch and stored by name in nameOfPower. OnMouseDown spends a shield, and gameOver spends a
 * heart or the score multiplier. gameOver records high and daily scores, adds the score to coins,
 * shows the game-over canvas, and shows an interstitial if one has loaded. Run state is shared
 * through CameraTracksShip's static fields, and counts, coins and scores persist through
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class ShipScript : MonoBehaviour {

	private Vector3 newpos;
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Background1, Background2;

	public GameObject checknetObject ;
	public GameObject tapAndHold ;
	SpriteRenderer back1;
	
	SpriteRenderer back2;
	/// <summary>
	/// Set on the first touch, so the run starts and the tutorial objects are destroyed only once.
	/// </summary>
	bool playedOnce ;


	public Text textPerformance,textScore,textHighScore,textcoins;	
	public Image imgStar;

	public GameObject shieldObj;
	public GameObject gameOverCanObj;
	public GameObject PowerUpsCanObj;
	public GameObject hand;
	public static int musicOn;

	public Sprite bronzeSprite,silverSprite,goldSprite,heartSprite,shieldSprite,x2mulSprite;
	public GameObject imgPower;


	/// <summary>
	/// True while a shield is active and for two seconds after it ends; meteor hits are ignored
	/// during that time.
	/// </summary>
	bool isPlayerImmune;

	private InterstitialAd interstitial;
	string strLeaderboard = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Holds the PlayerPrefs key of the power-up picked for this run, or empty. Only one is held,
	/// and picking another replaces it.
	/// </summary>
	string nameOfPower = string.Empty;

	public string zoneeId = "YOUR_ADCOLONY_ZONE_ID";
	public string apppId = "YOUR_ADCOLONY_APP_ID";

	void Start()
	{
		
		
		AdColony.OnVideoFinished = OnVideoFinished;
		back1 = Background1.GetComponent<SpriteRenderer> ();
		back2 = Background2.GetComponent<SpriteRenderer> ();
		gameOverCanObj.SetActive(false);


		musicOn = PlayerPrefs.GetInt ("musicOn", 1);

		CameraTracksShip.coins = PlayerPrefs.GetInt ("coins", 0);

		Social.localUser.Authenticate((bool success) => {
		});

		imgPower.SetActive (false);


		
		// The admob flag flips on every Start, so an interstitial is requested only on alternate
		// loads of this scene. gameOver shows it only once it has loaded.
		if (PlayerPrefs.GetInt ("admob", 0) == 0) 
		{
			RequestInterstitial();
			PlayerPrefs.SetInt ("admob", 1);
			
		
			PlayerPrefs.Save ();
			
		} 
		else 
		{
			PlayerPrefs.SetInt ("admob", 0);
		
			PlayerPrefs.Save ();
			
		}

	
	}

	public void RequestInterstitial()
	{
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		// Create an interstitial.
		this.interstitial = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);

		Debug.Log ("loading interstitial");
	}

	void OnTriggerEnter2D(Collider2D collider)
	{   

		if(collider.tag == "meteor")
		{
			// A hit counts only while the run is live and no shield immunity is in effect.
			if (CameraTracksShip.isPlayerAlive == false) {
				return;
			}

			if (isPlayerImmune == true) {
				return;	
			}


			if (musicOn == 1) 
			{
				audio.Play();
				audio.mute=false;
			}
			else 
			{
				audio.mute=true;
			}

			gameOver();
		}
	}
	
	void OnMouseDown()
	{
		
		// The first touch destroys the power-ups canvas, so powers can be picked only before it.
		// The Save also stores the power counts that the buttons decremented.
		btnPlayClick ();

		// Keeps the gap between ship and touch, so the ship does not jump under the finger when
		// dragging starts.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));


		if (playedOnce != true) 
		{
			


			CameraTracksShip.isPlayerAlive = true;
			Destroy(hand);
			Destroy(tapAndHold);
			playedOnce = true;
		}


		// A picked shield is spent on touch. It raises movementSpeed to 14 and makes the ship
		// immune until EndShield and EndImmunity reset both.
		if (nameOfPower == "noofShield") {

			shieldObj.SetActive(true);
			nameOfPower = string.Empty ;
			Debug.Log("shield used");
			CameraTracksShip.movementSpeed = 14.0f ;
			isPlayerImmune = true;
			StartCoroutine (EndShield());

		}

	}

	/// <summary>
	/// After 4 seconds the shield and its icon hide and speed returns to 5. Immunity lasts 2
	/// seconds more, so it spans 6 seconds in total.
	/// </summary>
	IEnumerator EndShield() {
		
		yield return new WaitForSeconds(4);
		imgPower.SetActive(false);
		shieldObj.SetActive (false);
		CameraTracksShip.movementSpeed = 5.0f ;

		StartCoroutine (EndImmunity());

		

		
	}

	IEnumerator EndImmunity() {
		yield return new WaitForSeconds(2);
		isPlayerImmune = false;




		
	}
	
	void OnMouseDrag()
	{
		if (CameraTracksShip.isPlayerAlive == true) {
		
			//This function is called while dragging the player
			
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y,screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition ;

		}
		
	}

	void OnMouseUp()
	{   

		// Releasing the hold is itself a loss while the run is live. The backgrounds turn red even
		// if a heart then absorbs the loss.
		if (CameraTracksShip.isPlayerAlive == true) {
			back1.color = Color.red;
			back2.color = Color.red;
			gameOver ();
		}
	}

	/// <summary>
	/// Reverses the failure path of playAVideo, which hid the game-over canvas to show the message.
	/// </summary>
	public void checkNetOk() {
		

		gameOverCanObj.SetActive (true);
		checknetObject.SetActive (false);


	}


	
	public void gameOver()
	{


		// Vibrates before the heart check, so a loss absorbed by a heart still vibrates.
		Handheld.Vibrate ();

		// A heart absorbs one loss: it is cleared and the run continues with isPlayerAlive
		// unchanged.
		if (nameOfPower == "noofHeart") {
			nameOfPower = string.Empty ;
			imgPower.SetActive(false);
			return;
		}

		CameraTracksShip.isPlayerAlive = false;

		// This comparison runs before the doubling below, so the stored and reported high score
		// uses the undoubled score.
		if (CameraTracksShip.HighScore < CameraTracksShip.score) 
		{
			PlayerPrefs.SetInt ("HighScore", CameraTracksShip.score);
			CameraTracksShip.HighScore = CameraTracksShip.score;


						//report to glb
			Social.ReportScore (CameraTracksShip.HighScore, strLeaderboard, (bool success) => {
				// handle success or failure
			});
		}

		if (dailyHSScript.dailyHS < CameraTracksShip.score) {
			PlayerPrefs.SetInt ("HStoday", CameraTracksShip.score);
		}

		gameOverCanObj.SetActive (true);

		

		// Doubling comes after the high score checks, so coins and setStrPerforance see the
		// doubled score. Example: prior high 100 and score 150 make HighScore 150, then score
		// becomes 300 and coins gain 300. setStrPerforance sees 150 differ from 300 and shows
		// GREAT JOB.
		if (nameOfPower == "noof2Xmul") {
			nameOfPower = string.Empty ;
			imgPower.SetActive(false);
			textScore.GetComponent<Text>().text = "SCORE : " + CameraTracksShip.score + " X 2 = " +(2*CameraTracksShip.score);
			CameraTracksShip.score = CameraTracksShip.score * 2 ;
		}
		else {
			textScore.GetComponent<Text>().text = "SCORE : " + CameraTracksShip.score;
		}


		textHighScore.GetComponent<Text>().text = "HIGH SCORE : " + CameraTracksShip.HighScore;


		CameraTracksShip.coins += CameraTracksShip.score;


		PlayerPrefs.SetInt("coins", CameraTracksShip.coins);
		
		PlayerPrefs.Save ();

		setStrPerforance();

		textcoins.GetComponent<Text>().text = "" + CameraTracksShip.coins;


		if (interstitial != null && interstitial.IsLoaded()) {
			
			Debug.Log("showing interstitial");
			interstitial.Show();
			
		}

			

	}

	/// <summary>
	/// Picks the result message and star sprite from the final score, and reports the achievement
	/// for the band the score falls in.
	/// </summary>
	void setStrPerforance () {

		
		// This check runs first, so a new high score never reports an achievement. Below it, only
		// the highest threshold reached is reported.
		if (CameraTracksShip.HighScore == CameraTracksShip.score) 
		{			
			textPerformance.GetComponent<Text>().text = "NEW HIGH SCORE :D";
			imgStar.GetComponent<Image>().sprite = goldSprite;
		}
		else if (CameraTracksShip.score >= 400)
		   {
			
			textPerformance.GetComponent<Text>().text = "AWESOME !!";
			imgStar.GetComponent<Image>().sprite = goldSprite;

			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_400",100.0f, (bool success) => {
				// handle success or failure
			});
		}	

		else if(CameraTracksShip.score >= 300){
			
			textPerformance.GetComponent<Text>().text = "GREAT JOB !!";
			imgStar.GetComponent<Image>().sprite = goldSprite;

			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_300",100.0f, (bool success) => {
				// handle success or failure
			});
		}
		else if(CameraTracksShip.score >= 200){
			
			textPerformance.GetComponent<Text>().text = "GOOD JOB !!";
			imgStar.GetComponent<Image>().sprite = silverSprite;

			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_200",100.0f, (bool success) => {
				// handle success or failure
			});
		}
		else if(CameraTracksShip.score >= 100){
			
			textPerformance.GetComponent<Text>().text = "WELL DONE !!";
			imgStar.GetComponent<Image>().sprite = bronzeSprite;

			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_100",100.0f, (bool success) => {
				// handle success or failure
			});
		}
		else if(CameraTracksShip.score < 100){
			
			textPerformance.GetComponent<Text>().text = "NICE TRY !!";
			imgStar.GetComponent<Image>().sprite = bronzeSprite;


			// Scores from 50 to 99 still report an achievement; below 50 nothing is reported.
			if (CameraTracksShip.score >= 50) 
			{
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_50",100.0f, (bool success) => {
					// handle success or failure
				});
			}

		}

	}

	public void btnHeartClick() {

		// Each power button spends one stored unit at once, before the power is used. The new
		// count is written to PlayerPrefs and saved later by btnPlayClick or gameOver.
		int noofHeart = PlayerPrefs.GetInt ("noofHeart", 0);

		if (noofHeart > 0) {
			noofHeart = noofHeart - 1 ;
			imgPower.SetActive(true);
			imgPower.GetComponent<Image>().sprite = heartSprite;
			PlayerPrefs.SetInt("noofHeart", noofHeart);
			nameOfPower = "noofHeart";
		} else {
			Debug.Log("no of Hearts 0 - go to shop");
		}


	}

	public void btn2XmulClick() {

		int noof2Xmul = PlayerPrefs.GetInt ("noof2Xmul", 0);
		
		if (noof2Xmul > 0) {
			noof2Xmul = noof2Xmul - 1 ;

			imgPower.SetActive(true);
			imgPower.GetComponent<Image>().sprite = x2mulSprite;
			PlayerPrefs.SetInt("noof2Xmul", noof2Xmul);

			nameOfPower = "noof2Xmul";
			
		} else {
			Debug.Log("no of 2Xmul 0 - go to shop");
		}


	}

	public void btnSheildClick() {

		int noofShield = PlayerPrefs.GetInt ("noofShield", 0);
		
		if (noofShield > 0) {
			noofShield = noofShield - 1 ;
			imgPower.SetActive(true);
			imgPower.GetComponent<Image>().sprite = shieldSprite;
			PlayerPrefs.SetInt("noofShield", noofShield);
			nameOfPower = "noofShield";
			Debug.Log("shield acivates");
		} else {
			Debug.Log("no of Shield 0 - go to shop");
		}


	}




	public void btnPlayClick() 
	{
		
		Destroy(PowerUpsCanObj);
		
		PlayerPrefs.Save ();


	}
	

	public void btnGetPowerUps () {
		
		
		Application.LoadLevel ("Store");
		
	}

	
	public void gotoHOME()
	{
		Application.LoadLevel("Home");
	}
	
	public void PlayAgain()
	{
		Application.LoadLevel("Level1");
	}

	
	public void playAVideo()
	{

			// Unity Ads is tried first and AdColony is the fallback. A completed video adds 200
			// coins, through the result callback here or, for AdColony, through OnVideoFinished
			// registered in Start.
			if (Advertisement.isReady()) {
				
				ShowOptions options = new ShowOptions();
				options.pause=true;
				
				options.resultCallback = result => {
					Debug.Log(result.ToString());
				switch (result)
				{
					
				case ShowResult.Finished:
					                              
					CameraTracksShip.coins += 200;
					
					PlayerPrefs.SetInt("coins", CameraTracksShip.coins);
					
					PlayerPrefs.Save ();
					
					textcoins.GetComponent<Text>().text = "" + CameraTracksShip.coins;
					
					break;
					
				case ShowResult.Skipped:
				
					
					
					
					break;
					
				// When the video fails, the game-over canvas is swapped for the checknet message
				// until checkNetOk swaps it back.
				case ShowResult.Failed:
					
					//Video Not Available;
					
					gameOverCanObj.SetActive(false);
					checknetObject.SetActive(true);
					
					break;
				}
			};
			Advertisement.Show(null, options);

			

		}else  {

				//show adcolony video
				Debug.Log("play a video clicked");

				if (AdColony.IsVideoAvailable(zoneeId))
				{
				
					Debug.Log("Play AdColony Video");
					AdColony.ShowVideoAd(zoneeId);
					
				}
				else
				{
				

					Debug.Log("Video Not Available");
					gameOverCanObj.SetActive(false);
					checknetObject.SetActive(true);

					
				}
		}
		

	}

	private void OnVideoFinished(bool ad_was_shown)
	{
			CameraTracksShip.coins += 200;
			
			PlayerPrefs.SetInt("coins", CameraTracksShip.coins);
			
			PlayerPrefs.Save ();
			
			textcoins.GetComponent<Text>().text = "" + CameraTracksShip.coins;
	}

}
