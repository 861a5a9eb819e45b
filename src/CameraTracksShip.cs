/*
 * Moves the camera up at movementSpeed while the player is alive, turns the height climbed into
 * the score, and spawns meteors stacked one above another. Its static fields are shared with other
 * scripts, so Start resets them for each run. Start also applies the ship the player chose. Looper
 * calls makeMeteor each time it removes a meteor. makeMeteor first calls setMetNum, so the current
 * score sets both the speed and which meteor prefabs can appear. ypos and oldHalfMetSize keep each
 * new meteor just above the last one.
 */
using UnityEngine;
public class CameraTracksShip : MonoBehaviour {

	int rnd;
	public GUISkin theSkin;
	public static float movementSpeed=5f;
	public static string[] nameMet = {"Meteor01","Meteor02","Meteor03","Meteor04","Meteor05",
			   						  "Meteor06","Meteor07","Meteor08","Meteor09","Meteor10",
					  				  "Meteor11","Meteor12","Meteor13","Meteor14","Meteor15", 
									  "Meteor16","Meteor17","Meteor18","Meteor19","Meteor20"};
	/// <summary>
	/// Height of each meteor prefab, matched to nameMet by index; makeMeteor uses half of each
	/// value for spacing.
	/// </summary>
	static float[]sizeMet = 	 {9f,8f,8f,8f,7f,9f,9f,6f,10f,8f,
								  10f,6f,10f,7f,8f,8f,8f,10f,11f,8f};
	public static int score = 0;
	public static int HighScore = 0;

	private int lowMet;
	private int highMet = 5;
	public static int coins;
	/// <summary>
	/// Center height of the most recently spawned meteor; it only grows.
	/// </summary>
	float ypos=    24;
	public static bool isPlayerAlive= false;
	float oldHalfMetSize=4f;
	public GameObject ship;
	public Sprite[] mSprites;
	int noofship;
	// Use this for initialization
	void Start () 
	{ 

		FB.Init(SetInit, null);
		if (ShipScript.musicOn == 1)
		{
			audio.Play ();
			audio.mute=false;
		}
		else
		{
			audio.mute=true;
		}
		HighScore = PlayerPrefs.GetInt ("HighScore", 0);
		// The statics outlive the scene, so each run starts again from rest.
		score = 0;
		movementSpeed = 5f;
		isPlayerAlive = false;
		Screen.orientation =ScreenOrientation.Portrait;
		Screen.autorotateToPortrait = false;  
		Screen.autorotateToPortraitUpsideDown = false;  
		Screen.autorotateToLandscapeRight = false;  
		Screen.autorotateToLandscapeLeft = false;
		changeSpriteAndColliders();

		PlayerPrefs.Save();
	}
	void changeSpriteAndColliders()
	{ 
		// Collider offsets per ship index, paired entry by entry with SizeS.
		Vector2[] CenterS = new Vector2[]{new Vector2(0f,0.2f),new Vector2(0,0),
			                              new Vector2(0,0),new Vector2(0,-0.7f),
			                              new Vector2(0,0),new Vector2(0.1f,0.1f)};
	
		Vector2[] SizeS = new Vector2 [] {new Vector2(1,2),new Vector2(0.5f,1.5f),
			 							  new Vector2(1,2),new Vector2(2.5f,0.6f),
			 							  new Vector2(1,1),new Vector2(1.4f,2)};
		// The saved index selects the sprite, size and offset together, so mSprites, SizeS and
		// CenterS must line up by index. If nothing is saved, the fallback is noofship's current
		// value, which is 0 on the first Start.
		noofship = PlayerPrefs.GetInt("noofShip",noofship);
		ship.GetComponent <SpriteRenderer>().sprite = mSprites[noofship];
		ship.GetComponent<BoxCollider2D>().size =  SizeS[noofship];
		ship.GetComponent<BoxCollider2D>().center =  CenterS[noofship];		

	}
	void FixedUpdate () 
	{
		if(!isPlayerAlive)
			return;

		Vector3 pos = transform.position;
		
		// With a 0.02 s fixed step at speed 5, the camera rises 0.1 units per physics step.
		pos.y += movementSpeed * Time.fixedDeltaTime;
		transform.position = pos;

		// The score is the camera's height truncated to an int, i.e. whole units climbed above the
		// origin.
		score = (int)transform.position.y;
		
	}
	void OnGUI()
	{
		if(isPlayerAlive)
		{
			GUI.skin = theSkin;
			
			GUIStyle style = new GUIStyle(GUI.skin.button);
			style.fontSize=70;
			GUI.Label(new Rect((Screen.width/2)-25,30,100,100),""+score,style);
		}
		else
		{
			//JUST FOR HIDING ALL OTHER TXT
		}
	}
	public void makeMeteor()
	{	
		setMetNum ();
		// The gap between centers is the old half size plus the new half size. From the start, 24
		// + 4 = 28, and a size-9 meteor then lands at 32.5.
		ypos = ypos + oldHalfMetSize;
		
		// The integer Random.Range excludes highMet, so the first band picks indices 0 to 4.
		rnd = Random.Range(lowMet, highMet);
		oldHalfMetSize = sizeMet[rnd]/2f;
		ypos = ypos + oldHalfMetSize;
		
		Instantiate(Resources.Load(nameMet[rnd]),new Vector3(0,ypos,-5),
		                                      Quaternion.identity);
	}

	public void setMetNum()
	{
		// Higher score bands raise speed and shift to later meteors. 400 and up match no branch and
		// keep the previous values.
		if(score< 100)
		{  
			lowMet = 0;
			highMet =5;
		}
		else if(score >=100 && score < 200)
		{  movementSpeed = 6f;
			lowMet = 4;
			highMet = 10;
		}
		else if(score >=200 && score < 300)
		{   movementSpeed = 7f;
			lowMet =9;
			highMet =15;
		}
		else if(score >=300 && score <400 )
		{   movementSpeed = 8f;
			lowMet =15;
			// An exclusive 20 lets this band reach the last of the 20 names.
			highMet =20;
		}
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape, which Unity also reports for the mobile back button, returns to the Home
			// scene.
			Application.LoadLevel ("Home");			
		}
	}
	public void screenShareFB()
	{
		if(!FB.IsLoggedIn)
			FB.Login("email", LoginCallback);
		else 
			ShareWithFriends();
		}
		
	private void LoginCallback(FBResult result)
	{
		FbDebug.Log("LoginCallback");
		
		if(FB.IsLoggedIn)
			ShareWithFriends();
	}
	
	public void ShareWithFriends()
	{
		FB.Feed(
			link: "https://play.google.com/store/apps/details?id=com.almenia.aliendash",
			linkName: "Awesome Game ALIEN DASH",
			picture: "http://almenia.com/1.jpg",
			linkDescription: "I challenge you to beat my HIGH SCORE " + HighScore
			);
	}
	void LogCallback(FBResult response)
	{
		
		Time.timeScale = 1;
	}
	void SetInit()
	{
		if (FB.IsLoggedIn) 
		{
			Debug.Log ("FB LOGGED IN at init");
		}
	}
}
