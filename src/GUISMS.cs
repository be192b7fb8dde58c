/*
 * Draws the SMS screen, where a recipient number is entered on a keypad and a message is typed
 * into a text area. Send posts both through a coroutine. ShowKeyBoard, set by tapping the number
 * and cleared by Done, chooses between the keypad and the message view. The screen shares the
 * sliding history panel, the progress bars and the session customer with GUIEconnect, and its Call
 * tab hands control back to that component. Update asks SignIn to refire roughly every 30 seconds
 * while the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Handles the 'SMS' GUI. 
/// </summary>
public class GUISMS : MonoBehaviour {
	
	public GUISkin aGUISkin;
	public GUISkin second;
	
	public GUISkin unselcted_Top;
	public GUISkin Selected_Top;
	
	//Images
	public Texture2D MainBackground;
	public Texture2D BlueOnTopOfBackground;
	public Texture2D ConnectMeButton;
	public Texture2D ViewHistory;
	public Texture2D EmptyDisplayTexture;
	public Texture2D RenvalioTexture;
	public Texture2D InfoRect;
	
	public Texture2D InfoRect2;
	public Texture2D InfoRect3;
	
	public float overshoot;
	public float goAwayCounter;
	
	bool ShowKeyBoard;
	
	bool tryToConnect;
	
	/// <summary>
	/// Seconds since the last refire call; it resets to 0 once it passes 30.
	/// </summary>
	public float CreditsCheck = 0.0f;
	
	public List<Texture2D> connectTextures = new List<Texture2D>();
	public List<Texture2D> SMSTexture = new List<Texture2D>();
	
	/// <summary>
	/// Recipient number; backspace keeps the leading "+".
	/// </summary>
	public string texttt = "+";
	
	/// <summary>
	/// Message body bound to the text area; only a successful send clears it.
	/// </summary>
	string smsText = string.Empty;
	/// <summary>
	/// Response body from the last successful send.
	/// </summary>
	public string confirmation = string.Empty;
	
    public bool goAway = true;
	public float goAwayTimeNeed =  87.0f;
	
	void Start () 
	{
		
	}
	
	private void OnGUI () 
	{
		GUI.DrawTexture (new Rect(0, 0,Screen.width,Screen.height),MainBackground);
		GUI.DrawTexture (new Rect(0, 0,Screen.width,Screen.height),BlueOnTopOfBackground);
		
		GUI.skin = unselcted_Top;	
			if(GUI.Button(new Rect(0, Screen.height*(0f - overshoot), Screen.width*0.25f, Screen.height*0.11f), session.CustomerAtTheCurrentSession.Name))
			{
				gameObject.GetComponent<ProfileAnimation>().enabled = true;
				gameObject.GetComponent<ProfileAnimation>().step = 1;
			}
			
			
		
		GUI.skin = Selected_Top;
		GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*(0.1f - overshoot), Screen.width*0.2f,Screen.height*0.11f),RenvalioTexture);
			
		GUI.skin = unselcted_Top;
		if(GUI.Button(new Rect((Screen.width*0.1f), Screen.height*(0.1f - overshoot),Screen.width*0.3f,Screen.height*0.1f),"Call"))
		{
			gameObject.GetComponent<GUIEconnect>().enabled = true;
			this.enabled = false;
		}
		GUI.skin = Selected_Top;
		if(GUI.Button(new Rect((Screen.width*0.6f), Screen.height*(0.1f - overshoot), (Screen.width*0.4f), (Screen.height*0.1f)), "SMS"))
		{
		}
			
		GUI.skin = aGUISkin;
		GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*(0.1f - overshoot), Screen.width*0.2f,Screen.height*0.11f),RenvalioTexture);
		
		GUI.DrawTexture(new Rect(0,Screen.height*(0f - overshoot), Screen.width,Screen.height*0.11f),InfoRect);
		GUI.Label(new Rect(Screen.width*0.4f,Screen.height*(0f - overshoot), Screen.width*0.2f,Screen.height*0.11f),session.CustomerAtTheCurrentSession.credits.Substring(0,System.Math.Min(6,session.CustomerAtTheCurrentSession.credits.Length)) + "$");
		
		// Logging out here replaces the customer and reactivates SignIn without reloading the
		// saved credentials that the call screen reads.
		if(GUI.Button(new Rect((Screen.width*0.7f), Screen.height*(0 - overshoot),(Screen.width*0.25f),(Screen.height*0.11f)),"Log Out", "label"))
			{
				session.CustomerAtTheCurrentSession = new Customer();
				this.enabled = false;
				gameObject.GetComponent<SignIn>().isActive = true;
			}
			
		
		GUI.skin = second;	
		// Tapping the recipient number replaces the message view with the keypad.
		if(GUI.Button(new Rect(0, Screen.height*(0.2f - overshoot), Screen.width, Screen.height*0.1f), texttt))
		{
			ShowKeyBoard = true;
		}
		if(ShowKeyBoard)
		{
			showKeyboard();
			
			if(GUI.Button(new Rect(Screen.width*0.8f, Screen.height*(0.3f - overshoot), Screen.width*0.2f, Screen.height*0.1f), "<"))
			{
				if(texttt.Length > 1)
				texttt = texttt.Substring(0,texttt.Length-1);
			}	
			// Done returns to the message view and keeps the digits entered so far.
			if(GUI.Button(new Rect(0,Screen.height*(0.8f - overshoot), Screen.width, Screen.height*0.2f), "Done"))
			{
				ShowKeyBoard = false;
			}
		}
		else
		{
			// GUI.TextArea returns the edited text on each call, and assigning it back is what
			// keeps the typed characters.
			smsText = GUI.TextArea(new Rect(0,Screen.height*(0.3f - overshoot), Screen.width, Screen.height*0.35f), smsText, "TextField");
			
			if(GUI.Button(new Rect(0,Screen.height*(0.75f - overshoot), Screen.width, Screen.height*0.12f), "Send"))
			{
				// Each press starts another SendSMS coroutine, even if an earlier one is still
				// waiting.
				StartCoroutine(SendSMS());
			}
			
			imageDisplayer();
			 
			if(goAway == true)
			{
				
				if(GUI.Button(new Rect(0, Screen.height*(0.87f - overshoot), Screen.width, Screen.height*0.12f), "Show panel"))
				{
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().isActive = false;
					goAway = false;
					// Resets the history component's YOvershott to 0, whereas the call screen sets
					// session.overshottingForHistory to 1.0 instead.
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().YOvershott = 0.0f;
				}
					
				gameObject.GetComponent<ViewHistoryVoiceAndSMS>().DisplayGUIForHistory();
				
			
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
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().typeOfHistory = "sms";
					gameObject.GetComponent<ViewHistoryVoiceAndSMS>().UpdateHistory();
					goAway = true;
				}
				
				if(goAwayCounter > 1.0f)
				{
					overshoot-= 0.01f;
          			goAwayCounter--;
				}
				
				GUI.skin = second;
			}
			
		
		}
	}
	
	/// <summary>
	/// Uses the same bar layout as the call screen, but lowers PercentageOfImage by 0.2 × deltaTime
	/// per call until it reaches −0.01. The left bar shrinks toward its right edge at 0.4, and the
	/// right bar widens back toward 0.3 of the screen.
	/// </summary>
	public void imageDisplayer()
	{
		GUI.DrawTexture(new Rect(Screen.width*(0.1f + (0.3f- session.PercentageOfImage)) ,Screen.height*(0.11f - overshoot), Screen.width*(0f + session.PercentageOfImage), Screen.height*0.08f),InfoRect2);
		GUI.DrawTexture(new Rect(Screen.width*0.6f,Screen.height*(0.11f - overshoot), Screen.width*(0.3f - session.PercentageOfImage), Screen.height*0.08f),InfoRect3);
		
		if(session.PercentageOfImage > -0.01)
		{
			session.PercentageOfImage -= 0.2f * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Uses the same three-column keypad as the call screen, but y does not subtract overshoot, so
	/// the keys stay in place while the view slides.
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
				if(GUI.Button(new Rect((Screen.width*0.3307f)*ii, Screen.height*0.4f + (Screen.height*0.086f)*j, (Screen.width*0.34f), (Screen.height*0.086f)), ch.ToString()))
				{
					texttt += ch.ToString();
				}
				
				ii++;
			}
	}
	
	
	
	/// <summary>
	/// Posts the username, password, receiver and message. On error it only logs, keeping smsText
	/// for another try; on success it stores the reply and empties the message.
	/// </summary>
	IEnumerator SendSMS()
	{
		WWWForm form = new WWWForm();
		form.AddField("username", session.CustomerAtTheCurrentSession.Username);
		form.AddField("receiver", texttt);
		form.AddField("password", session.CustomerAtTheCurrentSession.Password);
		form.AddField("sms", smsText);
		
		
		WWW download = new WWW("https://voip.example/beta/mobile/sms-rest.php", form);
		yield return  download;
	    if(!string.IsNullOrEmpty(download.error)) 
		{
			print("Error downloading: " + download.error);
		} 
		else 
		{
			confirmation = download.text;
			smsText = string.Empty;
		}
	}
	
	void Update()
	{
		// Accumulates real seconds; once the count exceeds 30, it resets and SignIn.refire runs.
		CreditsCheck += 1.0f * Time.deltaTime;
	
		if(CreditsCheck > 30.0f)
		{
			CreditsCheck = 0.0f;
			gameObject.GetComponent<SignIn>().refire();
		}
		else
		{
		
		}
		
		
		if(tryToConnect)
		{
		}
	}
}
