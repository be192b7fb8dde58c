/*
 * Runs the login screen. The text fields write straight into the session customer. Sign In hides
 * the form, sets pleaseWait and posts the credentials. The coroutine stores the reply in
 * confirmation, and Update then parses it. A reply containing "ERROR" opens the error dialog. A
 * reply with a comma fills the session, opens GUIEconnect and writes or deletes the remember-me
 * file. OnGUI plays a four-frame wait animation and gives up after the timeout.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using System.Collections.Generic;
using System;
using System.IO;

public class SignIn : MonoBehaviour {
	public string confirmation = string.Empty;
	public string username="Tap to Enter username";
	public string todayPassword="Tap to write pass";
	
	public Texture2D mainText;
	
	public List<Texture2D> SignInAnimation = new List<Texture2D> ();
	public int signInAnimationCounter =0;
	public float switchCounter=0;
	public bool isActive=true;
	public bool isError=false;
	public bool pleaseWait =false;
	public bool savePass=true;
	private bool connectionError=false;
	private float countdown=0f;
	public float timeout=0f;
	public GUISkin aSk;
	public GUISkin aSkk;
	// Use this for initialization
	void Start () {
		if(System.IO.File.Exists(Application.persistentDataPath+"/ii.csx"))
		{
			savePass=true;
		}
	}

	IEnumerator SignInToDB() {
		WWWForm form = new WWWForm();
	
		form.AddField (
				"username",
				session.CustomerAtTheCurrentSession.Username
				);
		form.AddField (
			"password",
			session.CustomerAtTheCurrentSession.Password
			);
		
		WWW download = new WWW("https://api.example/beta/mobile/login.php", form);
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
		} else {
			// While the form waits, parsing is left to Update. A reply that arrives after waiting
			// stopped, for example through refire or after a timeout, is parsed here instead.
			if(!pleaseWait){
				confirmation=download.text;
				buildSession(download.text,false);			
			}
			else confirmation=download.text;
		}
	}
	void OnGUI()
	{
		GUI.skin=aSk;
		if(isActive){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainText);
			GUI.SetNextControlName("player_name");
			session.CustomerAtTheCurrentSession.Username=GUI.TextField(RectBuilder.build(0.2f,0.26f,0.6f,0.1f)	,session.CustomerAtTheCurrentSession.Username);
			GUI.SetNextControlName("Password");
			session.CustomerAtTheCurrentSession.Password=GUI.PasswordField(RectBuilder.build(0.2f,0.4f,0.6f,0.1f)	,session.CustomerAtTheCurrentSession.Password,'*');
			// On repaint, focusing the username field clears the "Username" placeholder; leaving
			// the field empty and unfocused puts it back.
			if(Event.current.type == EventType.Repaint)
			{
				if(GUI.GetNameOfFocusedControl() == "player_name"){
					if(session.CustomerAtTheCurrentSession.Username=="Username")
						session.CustomerAtTheCurrentSession.Username=string.Empty;
				}else if(session.CustomerAtTheCurrentSession.Username==string.Empty)
					session.CustomerAtTheCurrentSession.Username="Username";
			}
			if(GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.67f,Screen.width*0.6f,Screen.height*0.13f),"Sign Up"))
			{
				// Starts sign-up with a fresh customer and hands the screen to SignUpForm.
				session.CustomerAtTheCurrentSession = new Customer();
				this.gameObject.GetComponent<SignUpForm>().enabled=true;
				this.enabled=false;
				
			}
			if(GUI.Button(RectBuilder.build(0.2f,0.52f,0.6f,0.13f),"Sign In"))
			{
				pleaseWait=true;
				isActive=false;
				StartCoroutine(SignInToDB());
			}
			savePass=GUI.Toggle(RectBuilder.build(0.24f,0.86f,0.58f,0.2f),savePass,"Remember Me");
			GUI.Label(RectBuilder.build(0.35f,0.95f,0.58f,0.08f),"Powered By Callwave");
		}
		if(pleaseWait)
		{
			timeout+=1f*Time.deltaTime;
			switchCounter+=1f*Time.deltaTime;
			// The frame index steps every 2 units and wraps after 3, so SignInAnimation must hold
			// at least four textures.
			if(switchCounter>2f){
				switchCounter=0f;
				signInAnimationCounter++;
				if(signInAnimationCounter>3) signInAnimationCounter=0;
			}
			// Past 60 units of waiting, the wait screen stops and the connection-error dialog
			// shows.
			if(timeout>60f){
				timeout=0;
				pleaseWait=false;
				connectionError=true;
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),SignInAnimation[signInAnimationCounter]);
		}
		// isError takes priority, so only one dialog shows at a time; Ok brings the form back.
		if(isError)
		{
			pleaseWait=false;
			GUI.Box(RectBuilder.build(0,0.4f,1f,0.6f),"Your User Name or Password is incorrect:");
			if(GUI.Button(RectBuilder.build(0,0.8f,1f,0.2f),"Ok"))
			{
				isError=false;
				isActive=true;
			}
		}else if(connectionError)
		{
			GUI.Box(RectBuilder.build(0,0.4f,1f,0.6f),"Connection Error,\nplease ensure that you are connected to the internet");
			if(GUI.Button(RectBuilder.build(0,0.8f,1f,0.2f),"Ok"))
			{
				timeout=0;
				connectionError=false;
				isActive=true;
			}
		}
	}
	public void refire()
	{
		StartCoroutine(SignInToDB());
	}
	/// <summary>
	/// '!' is treated like ','. For "Ann Lee,12!555!777": Name "Ann", Surname "Ann Lee", credits
	/// "12", Telephones ["555","777"]. Any exception is swallowed, leaving the fields set before
	/// it.
	/// </summary>
	private void buildSession(string StrgFromDb)
	{
		try{
			StrgFromDb=StrgFromDb.Replace('!',',');
		session.CustomerAtTheCurrentSession.Name =StrgFromDb.Split(',')[0].Split(' ')[0];
		session.CustomerAtTheCurrentSession.Surname = StrgFromDb.Split(',')[0];
		session.CustomerAtTheCurrentSession.credits = StrgFromDb.Split(',')[1];
		session.CustomerAtTheCurrentSession.Telephones.Clear();
			for(int counter=2;counter<StrgFromDb.Split(',').Length;counter++)
		{
			session.CustomerAtTheCurrentSession.Telephones.Add(StrgFromDb.Split(',')[counter]);
		}
		}catch(Exception){
			
		}
		
	}
	
	
	/// <summary>
	/// Same parsing as the one-argument overload; the coroutine calls this one when the reply
	/// arrives after waiting has stopped.
	/// </summary>
	private void buildSession(string StrgFromDb,bool sda)
	{
		try{
			StrgFromDb=StrgFromDb.Replace('!',',');
			session.CustomerAtTheCurrentSession.Name =StrgFromDb.Split(',')[0].Split(' ')[0];
			session.CustomerAtTheCurrentSession.Surname = StrgFromDb.Split(',')[0];
			session.CustomerAtTheCurrentSession.credits = StrgFromDb.Split(',')[1];
			session.CustomerAtTheCurrentSession.Telephones.Clear();
			for(int counter=2;counter<StrgFromDb.Split(',').Length;counter++)
			{
				session.CustomerAtTheCurrentSession.Telephones.Add(StrgFromDb.Split(',')[counter]);
			}
		}catch(Exception){
			
		}
		
	}
	// Update is called once per frame
	void Update () {
		if(countdown>0)
			countdown-=1f*Time.deltaTime;
		// Escape quits only when dontQuitPlease is below 1 and the countdown is under 1. Escape
		// from the profile screen resets the flag and sets a 2-second countdown, so the same key
		// hold cannot quit until about one second has passed.
		if(session.dontQuitPlease<1){
			if(Input.GetKey("escape")&&countdown<1f)
			{
				Application.Quit();
				this.enabled=false;
			}
			
		}else {
			if(Input.GetKey("escape"))
			{
				session.dontQuitPlease=0;
				countdown=2;
			}
			
		}
		if(pleaseWait){
			// "ERROR" is checked before the comma test, so an error reply is never parsed as a
			// session.
			if(confirmation.Contains("ERROR")){
				confirmation=string.Empty;
				isError=true;
				pleaseWait=false;
			}else
			if(confirmation.Contains(",")){
				buildSession(confirmation);
				isActive=false;
				gameObject.GetComponent<GUIEconnect>().enabled=true;
				pleaseWait=false;
				confirmation = string.Empty;
				// The remember file holds the username on its first line and the password on its
				// second; unticking the box deletes it.
				if(savePass)
				{
					string[] saveLines= new string[2];
					saveLines[0]=session.CustomerAtTheCurrentSession.Username;
					saveLines[1]=session.CustomerAtTheCurrentSession.Password;
					System.IO.File.WriteAllLines(Application.persistentDataPath+"/ii.csx",saveLines);
				}				
				else
					System.IO.File.Delete(Application.persistentDataPath+"/ii.csx");
			}
		}
	}
}
