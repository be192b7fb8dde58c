/*
 * Offers ways to file a phone number held in Number. Stage 0 offers a new contact with the number
 * as home, mobile or office. It prefills AddEditContractMenu and sets its contractToEdit to -5, so
 * that menu's Update neither clears nor reloads the prefilled contact. Stage 1 lists the
 * customer's contacts with a name filter, and picking one stores its index in displayC and moves
 * to stage 2. Stage 2 writes the number into a chosen field of that contact. Finishing or
 * declining returns control to GUIEconnect.
 */
using UnityEngine;
using AssemblyCSharp;

public class AddNewContractPopUp : MonoBehaviour {


	public GUISkin thisSkin;
	public GUISkin second;
	/// <summary>
	/// 0 offers a new contact, 1 lists existing contacts, and any other value shows the field
	/// choice for displayC.
	/// </summary>
	public int stage =0;
	public string Number = string.Empty;
	/// <summary>
	/// Index into the full AllContracts list, not into the filtered buttons.
	/// </summary>
	public int displayC = 0;
	string searchThis = string.Empty;
	Vector2 scrollViewVector = Vector2.zero;
	
	private void Start(){
	}
	
	private void OnGUI(){
		
		if (stage == 0) {
			GUI.skin = thisSkin;
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height * 0.2f), "This number doen't exist in your contract would you like to add it?");
			if (GUI.Button (new Rect (0, Screen.height * 0.3f, Screen.width, Screen.height * 0.1f), "Add New Home Number")) {
				GetComponent<AddEditContractMenu> ().enabled = true;
				session.dontQuitPlease = 2;
				GetComponent<AddEditContractMenu> ().aContact = new contact ();
								GetComponent<AddEditContractMenu> ().contractToEdit = -5;
								GetComponent<AddEditContractMenu> ().aContact.home = Number;
				enabled = false;


						}if (GUI.Button (new Rect (0, Screen.height * 0.41f, Screen.width, Screen.height * 0.1f), "Add New Mobile Number")) {
								GetComponent<AddEditContractMenu> ().enabled = true;
				session.dontQuitPlease = 2;
				GetComponent<AddEditContractMenu> ().aContact = new contact ();
				GetComponent<AddEditContractMenu> ().contractToEdit = -5;
				GetComponent<AddEditContractMenu> ().aContact.mobile = Number;
								enabled = false;
						}if (GUI.Button (new Rect (0, Screen.height * 0.52f, Screen.width, Screen.height * 0.1f), "Add New Office Number")) {
								GetComponent<AddEditContractMenu> ().enabled = true;
				session.dontQuitPlease = 2;
				GetComponent<AddEditContractMenu> ().aContact = new contact ();
				GetComponent<AddEditContractMenu> ().contractToEdit = -5;
				GetComponent<AddEditContractMenu> ().aContact.work = Number;
								enabled = false;
						}
			// Only switches stage; the list is drawn from the next OnGUI pass.
			if (GUI.Button (new Rect (0, Screen.height * 0.63f, Screen.width, Screen.height * 0.1f), "Existing Contract")) {
				
				
				stage = 1;
			}
			
			// Declining leaves the contacts untouched and returns to GUIEconnect.
			if (GUI.Button (new Rect (0, Screen.height * 0.8f, Screen.width, Screen.height * 0.2f), "No Thanks")) {
				
								GetComponent<GUIEconnect> ().enabled = true;
								enabled = false;
						}
						
				} else if (stage == 1) {
			GUI.skin = second;
			
			
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height * 0.1f), "Contacts");
			
			searchThis = GUI.TextField (new Rect (0, Screen.height * 0.1f, Screen.width, Screen.height * 0.1f), searchThis);
			
			displayBox (string.Empty);
			
			if (GUI.Button (new Rect (0, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f), "Add New Contract")) {
				
				
				
				
				// Returns to the offer screen; the search text and scroll position are kept.
				stage =0;
			}
			
		} else {
			GUI.skin = thisSkin;
			// Becomes true if any field is free, meaning it is empty or only "+", which is what
			// checkAndAdd in AddEditContractMenu leaves for a blank input. Only free fields are
			// offered, so a stored number is not overwritten while a free slot exists.
			bool anyFree = false;
			if(session.CustomerAtTheCurrentSession.AllContracts[displayC].home.Equals(string.Empty)||session.CustomerAtTheCurrentSession.AllContracts[displayC].home.Equals("+")){
				if (GUI.Button (new Rect (0, Screen.height * 0.3f, Screen.width, Screen.height * 0.15f), " Home Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].home = Number;
					enabled = false;
				}
				anyFree = true;
			}
			if(session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile.Equals(string.Empty)||session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile.Equals("+")){
				if (GUI.Button (new Rect (0, Screen.height * 0.46f, Screen.width, Screen.height * 0.15f), " mobile Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile = Number;
					enabled = false;
				}
				anyFree = true;
			}
			if(session.CustomerAtTheCurrentSession.AllContracts[displayC].work.Equals(string.Empty)||session.CustomerAtTheCurrentSession.AllContracts[displayC].work.Equals("+")){
				if (GUI.Button (new Rect (0, Screen.height * 0.62f, Screen.width, Screen.height * 0.15f), " Office Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].work = Number;
					enabled = false;
				}
				anyFree = true;
			}
			// Every field already holds a number, so all three are offered and the chosen one is
			// replaced.
			if(!anyFree){
				
				if (GUI.Button (new Rect (0, Screen.height * 0.3f, Screen.width, Screen.height * 0.15f), " Home Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].home = Number;
					enabled = false;
				}
				if (GUI.Button (new Rect (0, Screen.height * 0.46f, Screen.width, Screen.height * 0.15f), " mobile Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].mobile = Number;
					enabled = false;
				}
				if (GUI.Button (new Rect (0, Screen.height * 0.62f, Screen.width, Screen.height * 0.15f), " Office Number")) {
					
					GetComponent<GUIEconnect> ().enabled = true;
					session.CustomerAtTheCurrentSession.AllContracts[displayC].work = Number;
					enabled = false;
				}
				
			}
		}
	}
	/// <summary>
	/// Draws one button per contact inside a scroll view; pressing one records its index and moves
	/// to stage 2.
	/// </summary>
	private void displayBox(string aSt){
		if (searchThis.Equals (string.Empty)) {
			// Content height is a fraction of the screen: 0.1 per contact plus 0.2. Five contacts
			// give 0.7, the same as the visible area, so scrolling appears from the sixth contact
			// on.
			float contentHeight =0.1f*session.CustomerAtTheCurrentSession.AllContracts.Count + 0.2f;
			scrollViewVector = GUI.BeginScrollView (new Rect (0, 0.2f * Screen.height, Screen.width * 1f, 0.7f * Screen.height), scrollViewVector, new Rect (0, (0.19f)*Screen.height, Screen.width*0.95f, Screen.height*contentHeight));
			float top = 0.2f;
			int index =0;
			foreach (contact aaC in session.CustomerAtTheCurrentSession.AllContracts) {
				
				if (GUI.Button (new Rect (0, Screen.height * top + 0.02f, Screen.width * 0.95f, Screen.height * 0.1f), aaC.name)) {
					displayC = index;
					stage = 2;
				}
				
				index++;
				top +=0.1f;
			}
			
			GUI.EndScrollView ();
		} else {
			// The height still counts every contact, not only the matches, so the scroll area does
			// not shrink while filtering.
			float contentHeight =0.1f*session.CustomerAtTheCurrentSession.AllContracts.Count + 0.2f;
			scrollViewVector = GUI.BeginScrollView (new Rect (0, 0.2f * Screen.height, Screen.width * 1f, 0.7f * Screen.height), scrollViewVector, new Rect (0, (0.19f)*Screen.height, Screen.width*0.95f, Screen.height*contentHeight));
			float top = 0.2f;
			int index =0;
			foreach (contact aaC in session.CustomerAtTheCurrentSession.AllContracts) {
				// Case-insensitive prefix match on the name, so "jo" shows "John" but not "Major".
				if(aaC.name.ToLower().StartsWith(searchThis.ToLower())){
				
				if (GUI.Button (new Rect (0, Screen.height * top + 0.02f, Screen.width * 0.95f, Screen.height * 0.1f), aaC.name)) {
					
					displayC = index;
					stage = 2;
				}
			
				top +=0.1f;}
				// index counts every contact, matched or not, so displayC stays an index into the full
				// AllContracts list. top advances only for shown buttons, so matches pack
				// together.
				index++;
			}
			
			GUI.EndScrollView ();
		}
	}

	
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
}
