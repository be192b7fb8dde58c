/*
 * Loads the user's call or SMS history from the server and draws it as pages of four buttons.
 * UpdateHistory starts ConnectToDBHistory, which posts username and typeOfHistory and, if isActive
 * is set, fills displayHist through ParseHistory. This class's own OnGUI is empty, so drawing
 * happens only when DisplayGUIForHistory is called. Tapping an entry copies its number into
 * GUIEconnect or GUISMS and clears isActive, after which the next draw empties the list. Next and
 * Back slide the pages by changing YOvershott a little on each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ViewHistoryVoiceAndSMS : MonoBehaviour {

	/// <summary>
	/// Parsed entries, with the last record of the reply first; emptied once isActive is false.
	/// </summary>
	public List<AssemblyCSharp.historyEntry> displayHist=new List<AssemblyCSharp.historyEntry>();
	/// <summary>
	/// ParseHistory uses the SMS layout only for "sms", while DisplayGUIForHistory uses the call
	/// layout only for "e-connect"; any other value is parsed as calls but drawn as SMS.
	/// </summary>
	public string typeOfHistory="e-connect";
	public string confirmation=string.Empty;
	public float rightOrLeft;
	/// <summary>
	/// Page offset in screen widths; 1.0 slides exactly one page to the left.
	/// </summary>
	public float YOvershott;

	public GUISkin aSk;
	public bool isActive;

	private bool GoForward;
	private bool GoBackWard;

	private float FCounter;
	private float BCounter;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// If isActive is false when the reply arrives, the text is kept only in confirmation.
	/// </summary>
	IEnumerator ConnectToDBHistory(){
		WWWForm form = new WWWForm();
		form.AddField("username",AssemblyCSharp.session.CustomerAtTheCurrentSession.Username);
		form.AddField("type",typeOfHistory);
		WWW download = new WWW("https://www.renvalio.example/beta/mobile/apphistory.php",form);
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			
			
			confirmation=download.error;
		} else {
			confirmation=download.text;
			
			if(isActive){
				displayHist=ParseHistory(download.text);
			}
			
		}
	}
	
	/// <summary>
	/// Parses the call or SMS history, as typeOfHistory says, newest first.
	/// </summary>
	public List<AssemblyCSharp.historyEntry> ParseHistory(string AllTheHistory){
		List<AssemblyCSharp.historyEntry> aReturn=new List<AssemblyCSharp.historyEntry>();
		
	
		
		// Records are split on '!' and fields on ','. Calls read telephone, duration, date and
		// price from fields 2–5, SMS read telephone, date and price from fields 1–3. A record with
		// a comma but too few fields throws, ending the coroutine before displayHist is set.
		if(AllTheHistory.Contains("!")){
			string[] entries=AllTheHistory.Split('!');
			foreach(string aString in entries){
				
				// Pieces without a comma, such as the empty piece after a trailing '!', are
				// skipped.
				if(aString.Contains(",")){
					if(!typeOfHistory.Equals("sms")){
						AssemblyCSharp.historyEntry aEntry=new AssemblyCSharp.historyEntry();
						aEntry.telephone=aString.Split(',')[2];
						aEntry.Date=aString.Split(',')[4];
						aEntry.duration=aString.Split(',')[3];
						aEntry.Price=aString.Split(',')[5];
						aReturn.Add(aEntry);
					}else{
						AssemblyCSharp.historyEntry aEntry=new AssemblyCSharp.historyEntry();
						aEntry.telephone=aString.Split(',')[1];
						aEntry.Date=aString.Split(',')[2];
						aEntry.Price=aString.Split(',')[3];
						aReturn.Add(aEntry);
					}
				}
			}
		}
		
		
		// Reverses the reply's order, so the last record received is shown first.
		aReturn.Reverse();
		
		return aReturn;
	}
	
	public void UpdateHistory(){
		StartCoroutine(ConnectToDBHistory());
	}
	
	void OnGUI(){
		
	}
	
	public void DisplayGUIForHistory(){
		
		if(isActive){
			
			// The "Retrieving" box is drawn before aSk is applied, so it uses whatever skin was
			// active.
			if(displayHist.Count<1){GUI.Box(new Rect(0,Screen.height*0.5f,Screen.width,Screen.height*0.5f),"Retrieving History... ");}
			
			GUI.skin=aSk;
			
			int counter=0;
			float pageX=0-YOvershott;
			
			foreach(AssemblyCSharp.historyEntry aEntry in displayHist){
				
				
				
				// After four entries the next page begins one screen width to the right, so entry
				// 4 appears at pageX 1, row 0. With YOvershott at 0.5, that page starts half a
				// screen in from the left.
				if(counter>3){pageX+=1f;counter=0;}
				// Exceptions are swallowed, for example from a missing GUIEconnect or GUISMS
				// component; counter++ is then skipped for that entry.
				try{
					if(typeOfHistory.Equals("e-connect")){
						
						if(GUI.Button(new Rect(Screen.width*pageX,Screen.height*(0.1f+0.2f*counter),Screen.width*1,Screen.height*0.2f),"tel:"+aEntry.telephone+"\nPrice:"+aEntry.Price+"$\t"+aEntry.duration+"min\nDate:"+aEntry.Date)){
							// Call history gets a "+" prefix, while SMS numbers are passed
							// unchanged.
							gameObject.GetComponent<GUIEconnect>().texttt="+"+aEntry.telephone;
							gameObject.GetComponent<GUIEconnect>().goAway=false;
							AssemblyCSharp.session.overshottingForHistory=1f;
							isActive=false;
						}
					}else{
						if(GUI.Button(new Rect(Screen.width*pageX,Screen.height*(0.1f+0.2f*counter),Screen.width*1,Screen.height*0.2f),"tel:"+aEntry.telephone+"\nPrice:"+aEntry.Price+"$\nDate:"+aEntry.Date)){
							gameObject.GetComponent<GUISMS>().texttt=aEntry.telephone;
							gameObject.GetComponent<GUISMS>().goAway=false;
							AssemblyCSharp.session.overshottingForHistory=1f;
							isActive=false;
						}
					}
					counter++;
					
					
				}catch{
					
				}
			}
				// Next starts a forward slide unless a backward slide is running.
				if(GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"Next >")){
					if(!GoBackWard){
						GoForward=true;
					}
					
				}
				if(GUI.Button(new Rect(Screen.width*0,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"< Back")){
					if(!GoBackWard){
						GoBackWard=true;
					}
					
				}
				
				if(GoForward){
					// Each call moves 0.001 of a screen width, so one page takes about a thousand
					// calls; then both flags and counters reset.
					if(FCounter<=1f){
						FCounter+=0.001f;
						YOvershott+=0.001f;
						
					}else{
						
						GoForward=false;
						GoBackWard=false;
						FCounter=0;BCounter=0;
					}
					
					
				}
				
				if(GoBackWard){
					
					// Going back stops as soon as YOvershott is no longer positive, so the view
					// cannot move left of the first page.
					if(YOvershott>0){
						if(BCounter<=1f){
							BCounter+=0.001f;
							YOvershott-=0.001f;
							
						}else{
							
							GoForward=false;
							GoBackWard=false;
							FCounter=0;BCounter=0;
						}
					}else{
						GoBackWard=false;
					}
					
					
				}
			
			
		}else{
			// Resets the offset and the list once inactive, so reactivating shows "Retrieving
			// History..." until UpdateHistory's reply is parsed.
			if(displayHist.Count>0){
				YOvershott=0;
				displayHist=new List<AssemblyCSharp.historyEntry>();
			}
			
		}
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
