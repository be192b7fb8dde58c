/*
 * Shows the contact list from session.CustomerAtTheCurrentSession.AllContracts as scrollable
 * buttons, filtered by a case-insensitive prefix search. Tapping an entry enables DisplayAContract
 * with that entry's list index, and "Add New Contract" enables AddEditContractMenu with -1.
 * DisplayContact and showKeyboard share displayC, indicator and text: an empty number slot's
 * button sets indicator, and the keypad's Done writes text into that slot. Update sends escape
 * back to GUIEconnect unless session.pleaseWAIT is set; in that case it restarts a four-second
 * countdown, after which dontQuitPlease is set to 2.
 */
using UnityEngine;

public class ViewContracts : MonoBehaviour {
	public GUISkin thisSkin;
	
	/// <summary>
	/// Scroll position, kept between frames so the list does not jump back to the top.
	/// </summary>
	Vector2 scrollViewVector =  Vector2.zero;
	
	/// <summary>
	/// Search text; when it is empty, every contact is listed.
	/// </summary>
	private string searchThis=string.Empty;
	
	/// <summary>
	/// Index into AllContracts of the chosen contact, read by DisplayContact and showKeyboard.
	/// </summary>
	public int displayC;
	
	/// <summary>
	/// Number typed on the keypad; it starts as "+", and backspace never removes that first
	/// character.
	/// </summary>
	public string text="+";
	/// <summary>
	/// Field the keypad's Done writes to: 1 home, 2 mobile, 3 work; any other value writes nothing.
	/// </summary>
	public int indicator=-1;
	
	/// <summary>
	/// Starts at 4, so Update sets dontQuitPlease every frame until an escape during pleaseWAIT
	/// resets it to 0.
	/// </summary>
	float countDonw=4;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI(){
		GUI.skin=thisSkin;
		
		GUI.Box(new Rect(0,0,Screen.width,Screen.height*0.1f),"Contacts");
		searchThis=GUI.TextField(new Rect(0,Screen.height*0.1f,Screen.width,Screen.height*0.1f),searchThis);
		
		// The argument is not read by displayBox.
		displayBox(string.Empty);
		
		if(GUI.Button(new Rect(0,Screen.height*0.9f,Screen.width,Screen.height*0.1f),"Add New Contract")){
			gameObject.GetComponent<AddEditContractMenu>().enabled=true;
			AssemblyCSharp.session.dontQuitPlease=2;
			// -1 is passed as contractToEdit instead of a list index.
			gameObject.GetComponent<AddEditContractMenu>().contractToEdit=-1;
			enabled=false;
		}
		
	}
	
	private void displayBox(string aSt){
		if(searchThis.Equals(string.Empty)){
		
		
		// Content height in screen heights is 0.1 per contact plus 0.2; for example, 5 contacts
		// give 0.7.
		float contentHeight=0.1f*AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts.Count+0.2f;
		
		scrollViewVector =  GUI.BeginScrollView(new Rect(0, 0.2f*Screen.height, Screen.width*1 , 0.7f*Screen.height),scrollViewVector, new Rect(0, 0.19f*Screen.height, Screen.width * 0.95f, Screen.height * contentHeight));
		
		// Row position as a fraction of screen height; each row is 0.1 tall, starting just below
		// the search field.
		float top=0.2F;
		
		
	
		
		
		int counter=0;
		foreach(AssemblyCSharp.contact aCont in AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts){
			
		
			
			if(GUI.Button(new Rect(0, Screen.height*top, Screen.width * 0.95f , 0.1f*Screen.height),aCont.name)){
				// counter is the contact's position in AllContracts, and it is the value handed to
				// DisplayAContract.
				displayC=counter;
				AssemblyCSharp.session.dontQuitPlease=2;
				gameObject.GetComponent<DisplayAContract>().enabled=true;
				gameObject.GetComponent<DisplayAContract>().contractToEdit=counter;
				enabled=false;
			}
			counter++;
			
			top+=.1f;
			
			
			
		}
		
		
		GUI.EndScrollView();
		
	}
	else{
		
		
		// The height still counts every contact, so when filtering the scroll area stays sized for
		// the full list.
		float contentHeight=0.1f*AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts.Count+0.2f;
		
		scrollViewVector =  GUI.BeginScrollView(new Rect(0, 0.2f*Screen.height, Screen.width*1 , 0.7f*Screen.height),scrollViewVector, new Rect(0, 0.19f*Screen.height, Screen.width * 0.95f, Screen.height * contentHeight));
		
		float top=0.2F;
		
		
		int counter=0;
		foreach(AssemblyCSharp.contact aCont in AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts){
			
			// The match is a case-insensitive prefix, so "jo" matches "John" and "Jo Smith" but
			// not "Bojo".
			if(aCont.name.ToLower().StartsWith(searchThis.ToLower())){
			
			
			if(GUI.Button(new Rect(0, Screen.height*top, Screen.width * 0.95f , 0.1f*Screen.height),aCont.name)){
				displayC=counter;
				AssemblyCSharp.session.dontQuitPlease=2;
				gameObject.GetComponent<DisplayAContract>().enabled=true;
				gameObject.GetComponent<DisplayAContract>().contractToEdit=counter;
				enabled=false;
			}
			
			// top advances only for shown rows, so matches stack without gaps, while counter
			// advances for every contact and stays the real list index. With Ann, Bob and Bea and
			// search "b", Bob is drawn at 0.2 with index 1 and Bea at 0.3 with index 2.
			top+=.1f;
			}
			counter++;
			
			
		}
		
		GUI.EndScrollView();
		
	}
		
		
		
		
	}
	
	private void DisplayContact() {
		// Draws only when displayC is below the list's Count.
		if(AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts.Count>displayC){
			GUI.Box(new Rect(0,0,Screen.width,Screen.height*0.1f),"Display Contact");
			GUI.Box(new Rect(0,Screen.height*0.1f,Screen.width*5,Screen.height*0.1f),AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].name);
			AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].name=GUI.TextField(new Rect(0,Screen.height*0.1f,Screen.width,Screen.height*0.1f),AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].name);
		// For each of home, mobile and work, a stored number shows a button that copies it into
		// GUIEconnect.texttt, and an empty one shows an add button that sets indicator.
		if(!AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].home.Equals(string.Empty)){
				if(GUI.Button(new Rect(0,Screen.height*0.2f,Screen.width,Screen.height*0.1f),AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].home)){
					gameObject.GetComponent<GUIEconnect>().texttt=AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].home;
				}
			}else if(GUI.Button(new Rect(0,Screen.height*0.2f,Screen.width,Screen.height*0.2f),"H:Tap To add")){
				indicator=1;
			}
			if(!AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile.Equals(string.Empty)){
				if(GUI.Button(new Rect(0,Screen.height*0.4f,Screen.width,Screen.height*0.2f),AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile)){
					gameObject.GetComponent<GUIEconnect>().texttt=AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile;
				}
			}else if(GUI.Button(new Rect(0,Screen.height*0.4f,Screen.width,Screen.height*0.2f),"M:Tap To add")){
				indicator=2;
			}
			if(!AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].work.Equals(string.Empty)){
				if(GUI.Button(new Rect(0,Screen.height*0.6f,Screen.width,Screen.height*0.1f),AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].work)){
					gameObject.GetComponent<GUIEconnect>().texttt=AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].work;
				}
			}else if(GUI.Button(new Rect(0,Screen.height*0.6f,Screen.width,Screen.height*0.1f),"W:Tap To add")){
				indicator=3;
			}
		}
	}
	
	private void showKeyboard() {
		if(GUI.Button(new Rect(0,Screen.height*0.0f,Screen.width,Screen.height*0.1f),text)){
				
			}
		
		
		// Keys are laid out three per row, so the 10th key '*' lands on row 3, column 0, and the
		// 12 keys fill four rows starting at 0.4 of screen height.
		string keys="123456789*0#";
		int column=0;int row=0;
		foreach(char key in keys.ToCharArray()){
			if(column>2){
				column=0;row++;
			}
		
			if(GUI.Button(new Rect(Screen.width*(0.3307f*column)  ,Screen.height*0.4f+Screen.height*(0.086f*row),Screen.width * 0.34f , Screen.height*0.086f),key+string.Empty)){
				text+=key;
			}
			column++;
		}
		if(GUI.Button(new Rect(Screen.width*0.67f,Screen.height*0.75f,Screen.width * 0.33f , 0.12f*Screen.height),"<")){
			// At least one character is always kept, so the leading "+" survives backspace.
			if(text.Length>1){
				text=text.Substring(0,text.Length-1);
			}
		}
		if(GUI.Button(new Rect(0,Screen.height*0.8f,Screen.width,Screen.height*0.2f),"Done")){
			// Done clears indicator but not text, so the next entry starts from the digits already
			// typed.
			if(indicator==1){
				AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].home=text;
				indicator=0;
			}else if(indicator==2){
				AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile=text;
				indicator=0;
			}else if(indicator==3){
				AssemblyCSharp.session.CustomerAtTheCurrentSession.AllContracts[displayC].work=text;
				indicator=0;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey("escape")){
			
			// While session.pleaseWAIT is set, escape does not leave the screen and only restarts
			// the countdown.
			if(!AssemblyCSharp.session.pleaseWAIT){
				gameObject.GetComponent<GUIEconnect>().enabled=true;
				enabled=false;
			}else{countDonw=0;}
			
			
		}
		// During the roughly four seconds countDonw takes to climb back to 4, dontQuitPlease is
		// not rewritten.
		if(countDonw<4){
			countDonw+=1*Time.deltaTime;
		}else{
			AssemblyCSharp.session.dontQuitPlease=2;
		}
	}
}
