/*
 * Draws the call screen with Unity's immediate-mode GUI. It has a dialing keypad that builds a
 * number string, a button that posts a call request through a coroutine, and a Finish step that
 * offers to save unknown numbers as contacts. OnGUI switches between a dial view and a connecting
 * view on tryToConnect, which the connect button sets and Finish clears. Every element's y
 * position subtracts overshoot, which slides the view up while the ViewHistoryVoiceAndSMS panel is
 * shown. Other buttons hand control to sibling components on the same GameObject by enabling them
 * and disabling this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Handles the 'e-Connect' GUI. 
/// </summary>
public class GUIEconnect : MonoBehaviour {
	
	public GUISkin aGUISkin;
	public GUISkin aGUISkinTry;
	
	public GUISkin second;
	
	public GUISkin unselcted_Top;
	public GUISkin Selected_Top;
	
	/// <summary>
	/// Counts OnGUI passes spent sliding; it rises toward goAwayTimeNeed while the history panel is
	/// shown and falls back toward 1 when it is hidden.
	/// </summary>
	public float goAwayCounter;
	
	//Images
	public Texture2D MainBackground;
	public Texture2D BlueOnTopOfBackground;
	public Texture2D ConnectMeButton;
	public Texture2D ViewHistory;
	public Texture2D EmptyDisplayTexture;
	public Texture2D RenvalioTexture;
	public Texture2D InfoRect;
	public Texture2D CallButton;
	public Texture2D ContactButton;
	
	
	/// <summary>
	/// Fraction of screen height subtracted from every element's y position, so raising it by 0.01
	/// per pass moves the whole view up.
	/// </summary>
	public float overshoot;
	bool tryToConnect;
	
	/// <summary>
	/// Starts true, so the view begins sliding away and the history panel is drawn as soon as the
	/// screen opens.
	/// </summary>
	public bool goAway = true;
	/// <summary>
	/// At 0.01 per pass, 87 passes raise overshoot by 0.87, moving the content up by 87% of the
	/// screen height.
	/// </summary>
	public float goAwayTimeNeed =  87.0f;
	
	public Texture2D InfoRect2;
	public Texture2D InfoRect3;
	
	public List<Texture2D> connectTextures = new List<Texture2D>();
	public List<Texture2D> SMSTexture = new List<Texture2D>();
	
	/// <summary>
	/// Number being dialed; it starts as "+" and both backspace buttons keep at least that first
	/// character.
	/// </summary>
	public string texttt = "+";
	/// <summary>
	/// Server reply or error text from the last call request, shown after "Status:" in the
	/// connecting view.
	/// </summary>
	public string confirmationn = string.Empty;
	
	private void Start () 
	{
		// Loads the customer's contacts at startup; Finish later compares the dialed number
		// against AllContracts.
		gameObject.GetComponent<RetreiveContracts>().GetContracts();
	}
	
	private void OnGUI () 
	{
		GUI.DrawTexture (new Rect(0, 0,Screen.width,Screen.height),MainBackground);
		GUI.DrawTexture (new Rect(0, 0,Screen.width,Screen.height),BlueOnTopOfBackground);
		
		if(tryToConnect == false)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*(0.1f - overshoot), Screen.width*0.2f,Screen.height*0.11f),RenvalioTexture);
				
			GUI.skin = Selected_Top;
			if(GUI.Button(new Rect((Screen.width*0.1f), Screen.height*(0.1f - overshoot),(Screen.width*0.3f),(Screen.height*0.1f)),"Call"))
			{
				
			}
			GUI.skin = unselcted_Top;
			if(GUI.Button(new Rect((Screen.width*0.6f), Screen.height*(0.1f - overshoot), (Screen.width*0.4f), (Screen.height*0.1f)), "SMS"))
			{
				gameObject.GetComponent<GUISMS>().enabled = true;
				this.enabled = false;
			}
				
			GUI.skin = aGUISkin;
			GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*(0.1f - overshoot), Screen.width*0.2f,Screen.height*0.11f),RenvalioTexture);
			
			GUI.DrawTexture(new Rect(0,Screen.height*(0f - overshoot), Screen.width,Screen.height*0.11f),InfoRect);
			// Shows at most the first six characters of the credit string, so "12.34567" is
			// displayed as "12.345$".
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*(0f - overshoot), Screen.width*0.2f,Screen.height*0.11f),session.CustomerAtTheCurrentSession.credits.Substring(0,System.Math.Min(6,session.CustomerAtTheCurrentSession.credits.Length)) + "$");
			if(GUI.Button(new Rect((Screen.width*0.7f), Screen.height*(0 - overshoot),(Screen.width*0.25f),(Screen.height*0.11f)),"Log Out", "label"))
			{
				// The new empty customer replaces the session data; if the saved file exists, its
				// first two lines become the username and password handed to the sign-in screen.
				session.CustomerAtTheCurrentSession = new Customer();
				
				if(System.IO.File.Exists(Application.persistentDataPath + "/ii.csx"))
				{
					string [] userandPass = System.IO.File.ReadAllLines(Application.persistentDataPath + "/ii.csx");
					session.CustomerAtTheCurrentSession.Username = userandPass[0];
					session.CustomerAtTheCurrentSession.Password = userandPass[1];				
				}
				
				this.enabled = false;
				gameObject.GetComponent<SignIn>().isActive = true;
			}
			
			
			if(GUI.Button(new Rect(0, Screen.height*(0.75f - overshoot), Screen.width*0.33f, Screen.height*0.12f), ContactButton))
			{
				gameObject.GetComponent<ViewContracts>().enabled = true;
				session.dontQuitPlease = 2;
				this.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width*0.67f, Screen.height*(0.75f - overshoot), Screen.width*0.33f, Screen.height*0.12f), "<"))
			{
				if(texttt.Length > 1)
				texttt = texttt.Substring(0,texttt.Length-1);
			}
			GUI.skin = aGUISkinTry;
			if(GUI.Button(new Rect(Screen.width*0.33f, Screen.height*(0.75f - overshoot), Screen.width*0.33f, Screen.height*0.12f), string.Empty))
			{
				// ConnectToDB runs up to its first yield, and the flag then switches the next
				// OnGUI pass to the connecting view.
				StartCoroutine(ConnectToDB());
				tryToConnect = true;
			}
			GUI.skin = aGUISkin;
			
			if(goAway == true)
			{
				
				if(GUI.Button(new Rect(0, Screen.height*(0.87f - overshoot), Screen.width, Screen.height*0.12f), "Show panel"))
				{
					goAway = false;
					// Puts the history panel offset at 1.0; the goAway branch lowers it by 0.01
					// per pass while overshoot rises.
					session.overshottingForHistory = 1.0f;
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().isActive = false;
				}
				
				gameObject.GetComponent<ViewHistoryVoiceAndSMS>().DisplayGUIForHistory();
				
			
				// This runs once per OnGUI call, and Unity raises several GUI events per frame, so
				// slide speed follows the event count rather than elapsed time.
				if(goAwayCounter < goAwayTimeNeed)
				{
          			goAwayCounter++;
					overshoot+= 0.01f;
					session.overshottingForHistory-= 0.01f;
				}
			}
			else
			{
				if(GUI.Button(new Rect(0, Screen.height*(0.87f - overshoot), Screen.width, Screen.height*0.12f), "View History"))
				{
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().enabled = true;
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().isActive = true;
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().typeOfHistory = "e-connect";
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().UpdateHistory();
					goAway = true;
				}
				
				// Counting down stops at 1, so returning from 87 takes 86 passes and lowers
				// overshoot by 0.86.
				if(goAwayCounter > 1.0f)
				{
					overshoot-= 0.01f;
          			goAwayCounter--;
				}
				
				
				GUI.skin = second;	
				if(GUI.Button(new Rect(0, Screen.height*(0.3f - overshoot), Screen.width*0.8f, Screen.height*0.1f), texttt))
				{
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().enabled = true;
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().isActive = true;
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().typeOfHistory = "e-connect";
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().UpdateHistory();
					goAway = true;
				}
			}
			
			
			imageDisplayer();
					
			
			GUI.skin = second;		
			// Any exception while drawing or handling the telephone button, such as an index
			// outside Telephones, is caught so the rest of the screen still draws.
			try
			{
			if(GUI.Button(new Rect(0, Screen.height*(0.2f - overshoot), Screen.width, Screen.height*0.1f), session.CustomerAtTheCurrentSession.Telephones[session.CustomerAtTheCurrentSession.defaultTelephoneIndex]))
			{
				// The index cycles through Count - 2 and then wraps to 1. With four telephones,
				// Count - 2 is 2, so presses go 1 → 2 → 1.
				if(session.CustomerAtTheCurrentSession.defaultTelephoneIndex < session.CustomerAtTheCurrentSession.Telephones.Count - 2)
				{
					session.CustomerAtTheCurrentSession.defaultTelephoneIndex ++;
				}
				else
				{
					session.CustomerAtTheCurrentSession.defaultTelephoneIndex = 1;
				}
			}
			}
			catch
			{
			}
			if(GUI.Button(new Rect(Screen.width*0.8f, Screen.height*(0.3f - overshoot), Screen.width*0.2f, Screen.height*0.1f), "<"))
			{
				if(texttt.Length > 1)
				texttt = texttt.Substring(0,texttt.Length-1);
			}
			
			showKeyboard();
			
			GUI.skin = unselcted_Top;	
			if(GUI.Button(new Rect(0, Screen.height*(0f - overshoot), Screen.width*0.25f, Screen.height*0.11f), session.CustomerAtTheCurrentSession.Name))
			{
				gameObject.GetComponent<ProfileAnimation>().enabled = true;
				gameObject.GetComponent<ProfileAnimation>().step = 1;
			}
		}
		else
		{
			GUI.skin = second;	
			// The connecting view uses fixed positions without overshoot.
			GUI.Box(new Rect(0, Screen.height*(0.1f), Screen.width, Screen.height*0.1f),"Connecting");
			
			if(GUI.Button(new Rect(0, Screen.height*(0.2f), Screen.width, Screen.height*0.1f), session.CustomerAtTheCurrentSession.Telephones[session.CustomerAtTheCurrentSession.defaultTelephoneIndex]))
			{
			}
			
			GUI.Box(new Rect(0, Screen.height*(0.3f), Screen.width, Screen.height*0.1f), "with");
			// Opening the contact list from here leaves tryToConnect set, so this screen reopens
			// in the connecting view.
			if(GUI.Button(new Rect(0, Screen.height*0.4f, Screen.width, Screen.height*0.1f), texttt))
			{
				gameObject.GetComponent<ViewContracts>().enabled = true;
				this.enabled = false;
			}
			
			GUI.Box(new Rect(0, Screen.height*0.5f, Screen.width, Screen.height*0.1f), "Status:" + confirmationn);
			
			GUI.Box(new Rect(0, Screen.height*0.8f, Screen.width, Screen.height*0.1f), "When you finish your call Press Finish");
			if(GUI.Button(new Rect(0, Screen.height*0.9f, Screen.width, Screen.height*0.1f), "Finish"))
			{
				tryToConnect = false;
				
				
				bool isNewNumber = true;
				// A number counts as known when it exactly equals any contact's home, work or
				// mobile entry, including the leading "+"; the first match ends the search.
				foreach(contact newC in session.CustomerAtTheCurrentSession.AllContracts)
					{
						if(newC.home.Equals(texttt))
						{
							isNewNumber = false;
							break;
						}
						if(newC.work.Equals(texttt))
						{
							isNewNumber = false;
							break;
						}
						if(newC.mobile.Equals(texttt))
						{
							isNewNumber = false;
							break;
						}
					}
				
				// Only unknown numbers open AddNewContractPopUp at stage 0 with the number filled
				// in; known numbers return to the dial view.
				if(isNewNumber)
				{
					this.enabled = false;
					gameObject.GetComponent<AddNewContractPopUp>().enabled = true;
					gameObject.GetComponent<AddNewContractPopUp>().Number = texttt;
					gameObject.GetComponent<AddNewContractPopUp>().stage = 0;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Draws the twelve TELEKEYS as a three-column grid and appends the pressed key to texttt. ii
	/// is the column and j the row, and ii wraps after 2. So "#" sits at column 2, row 3: x =
	/// 0.6614 of the width and y = 0.4 + 3 × 0.086 = 0.658 of the height, minus overshoot.
	/// </summary>
	void showKeyboard()
	{
		string TELEKEYS = "123456789*0#";
			
			int ii= 0;
			int j = 0;
			
			foreach(char ch in TELEKEYS)
			{
				if(ii>2)
				{
					ii = 0;
					j++;
				}
				if(GUI.Button(new Rect((Screen.width*0.3307f)*ii, Screen.height*(0.4f - overshoot) + (Screen.height*0.086f)*j, (Screen.width*0.34f), (Screen.height*0.086f)), ch.ToString()))
				{
					texttt += ch.ToString();
				}
				
				ii++;
			}
	}
	
	
	
	/// <summary>
	/// Posts the default telephone as caller, the dialed number as called and the username as
	/// c2caller. It then waits for the response and stores the error or the response body in
	/// confirmationn for the Status box.
	/// </summary>
	IEnumerator ConnectToDB()
	{
   		WWWForm form = new WWWForm();
		form.AddField("caller", session.CustomerAtTheCurrentSession.Telephones[session.CustomerAtTheCurrentSession.defaultTelephoneIndex]);
		form.AddField("called", texttt);
		form.AddField("c2caller", session.CustomerAtTheCurrentSession.Username);
		
		WWW download = new WWW("https://voip.example/beta/c2c/makecall2.php", form);
		yield return  download;
		if(!string.IsNullOrEmpty(download.error)) 
		{
			confirmationn = download.error;
		} 
		else 
		{
			confirmationn = download.text;
		}
	}
	
	
	//Animates the Image Progress Bar
	public void imageDisplayer()
	{
		// InfoRect2's right edge stays at 0.4 of the width while its width equals
		// PercentageOfImage, so it grows leftward; InfoRect3 starts at 0.6 and shrinks by the same
		// amount. At 0.3, the left bar spans 0.1–0.4 and the right bar has zero width.
		GUI.DrawTexture(new Rect(Screen.width*(0.1f + (0.3f- session.PercentageOfImage)) ,Screen.height*(0.11f - overshoot), Screen.width*(0f + session.PercentageOfImage), Screen.height*0.08f),InfoRect2);
		GUI.DrawTexture(new Rect(Screen.width*0.6f,Screen.height*(0.11f - overshoot), Screen.width*(0.3f - session.PercentageOfImage), Screen.height*0.08f),InfoRect3);
		
		// The value rises by 0.2 × deltaTime per call until it passes 0.31. GUISMS lowers the same
		// session value, so switching screens reverses the bars.
		if(session.PercentageOfImage < 0.31f)
		{
			session.PercentageOfImage += 0.2f * Time.deltaTime;
		}
	}

	void Update()
	{
		if(tryToConnect)
		{
		}
	}
}
