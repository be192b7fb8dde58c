/*
 * Shows a form for adding a contact or changing a stored one, and posts the result to a remote
 * service. contractToEdit picks the mode: a negative value edits the new contact held in aContact,
 * while an index edits that entry of the current customer's AllContracts in place. Update resets
 * or reloads aContact from that value, and OnGUI draws the fields and passes every phone number
 * through checkAndAdd. The button starts a posting coroutine, then hands control back to
 * ViewContracts.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using System.Text.RegularExpressions;

public class AddEditContractMenu : MonoBehaviour {
	public contact aContact = new contact ();
	public bool pending =false;
	public GUISkin aSkin;
	/// <summary>
	/// -1 asks Update for one fresh blank contact and then becomes -2. Any negative value selects
	/// the add form, and zero or above is an index into AllContracts.
	/// </summary>
	public int contractToEdit =-1;

	/// <summary>
	/// Response or error text of the add request; confirmationn2 below keeps that of the edit
	/// request.
	/// </summary>
	public string confirmationn = string.Empty;
	public string confirmationn2 = string.Empty;

	private void Start(){
	}

	/// <summary>
	/// Sends the session's username and password along with the contact, with the work number under
	/// the office key. A network error is kept in confirmationn and disables this component;
	/// otherwise the response text is kept.
	/// </summary>
	private IEnumerator ConnectToDB(contact aConToAdd){
				WWWForm form = new WWWForm ();
				form.AddField ("username", session.CustomerAtTheCurrentSession.Username);
				form.AddField ("password", session.CustomerAtTheCurrentSession.Password);

		form.AddField ("name", aConToAdd.name);
		form.AddField ("home", aConToAdd.home);
		form.AddField ("mobile", aConToAdd.mobile);
		form.AddField ("office", aConToAdd.work);
				
				
				
				WWW download = new WWW ("https://www.contacts-service.example/beta/mobile/addcontact.php", form);
				yield return download;
				if (!string.IsNullOrEmpty (download.error)) {
						confirmationn = download.error;
						enabled = false;
				} else {
			confirmationn = download.text;

				}
		}

	private IEnumerator EditContactInDB(contact aConToEdit){
		WWWForm form = new WWWForm ();
		form.AddField ("username", session.CustomerAtTheCurrentSession.Username);
		form.AddField ("password", session.CustomerAtTheCurrentSession.Password);
		
		form.AddField ("name", aConToEdit.name);
		form.AddField ("home", aConToEdit.home);
		form.AddField ("mobile", aConToEdit.mobile);
		form.AddField ("office", aConToEdit.work);
		
		
		
		WWW download = new WWW ("https://www.contacts-service.example/beta/mobile/editcontact.php", form);
		yield return download;
		if (!string.IsNullOrEmpty (download.error)) {
			confirmationn2 = download.error;
			enabled = false;
		} else {
			confirmationn2 = download.text;
			
		}
	}
	
	/// <summary>
	/// Removes every non-digit and puts one plus in front, so "(012) 34-5" becomes "+012345" and a
	/// blank field becomes "+". It runs every frame over text it already produced, so the leading
	/// plus is stripped and re-added each time and the value stays stable.
	/// </summary>
	public string checkAndAdd(string checking){
		Regex rgx = new Regex("[^0-9]");
		return "+" + rgx.Replace(checking, string.Empty);

	}

	public void OnGUI(){
		GUI.skin = aSkin;
		if (!pending ) {
						if (contractToEdit < 0) {

								GUI.Label (RectBuilder.build (0, 0.2f, 0.5f, 0.15f), "Name:");
								GUI.Label (RectBuilder.build (0, 0.37f, 0.5f, 0.15f), "Home:");
								GUI.Label (RectBuilder.build (0, 0.54f, 0.5f, 0.15f), "Mobile:");
								GUI.Label (RectBuilder.build (0, 0.71f, 0.5f, 0.15f), "Work:");
				} else {
					
					GUI.Box (RectBuilder.build (0, 0.01f, 1f, 0.15f), aContact.name);
					GUI.Label (RectBuilder.build (0, 0.37f, 0.5f, 0.15f), "Home:");
					GUI.Label (RectBuilder.build (0, 0.54f, 0.5f, 0.15f), "Mobile:");
					GUI.Label (RectBuilder.build (0, 0.71f, 0.5f, 0.15f), "Work:");
				}
				

						if (contractToEdit < 0) {

								aContact.name = GUI.TextField (RectBuilder.build (0.5f, 0.2f, 0.45f, 0.15f), aContact.name);
								aContact.home = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.37f, 0.45f, 0.15f), aContact.home));
								aContact.mobile = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.54f, 0.45f, 0.15f), aContact.mobile));
								aContact.work = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.71f, 0.45f, 0.15f), aContact.work));



				if (GUI.Button (RectBuilder.build (0, 0.85f, 1f, 0.15f), "Add To Contracts")) {

					// The coroutine keeps running after this component disables itself below,
					// since disabling a behaviour does not stop its coroutines.
					StartCoroutine (ConnectToDB (aContact));
					
					// The same aContact instance is stored in the list. Update replaces it with a
					// new contact only when contractToEdit is -1, so the stored entry is not
					// overwritten.
					session.CustomerAtTheCurrentSession.AllContracts.Add(aContact);

					GetComponent<ViewContracts> ().enabled = true;

					enabled = false;

				}
								
						} else {
				// In edit mode the fields write straight into the stored contact on every
				// frame. Edits therefore take effect locally before Update Contact is pressed.
				session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].name = GUI.TextField (RectBuilder.build (0.5f, 0.2f, 0.45f, 0.15f), session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].name);
				
				session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].home = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.37f, 0.45f, 0.15f), session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].home));
				
				session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].mobile = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.54f, 0.45f, 0.15f), session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].mobile));
				
				session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].work = checkAndAdd(GUI.TextField (RectBuilder.build (0.5f, 0.71f, 0.45f, 0.15f), session.CustomerAtTheCurrentSession.AllContracts[contractToEdit].work));
				
				if (GUI.Button (RectBuilder.build (0.5f, 0.85f, 0.45f, 0.15f), "Update Contact")) {
					
					StartCoroutine (EditContactInDB (session.CustomerAtTheCurrentSession.AllContracts[contractToEdit]));
					
					GetComponent<ViewContracts> ().enabled = true;
					
					enabled = false;
					
				}
				
						}
				
		
				} else {
						GUI.Box (new Rect (0, Screen.height * 0.5f, Screen.width, Screen.height * 0.5f), "Please wait...Updating your contacts");
				}
	
	}

	
	
	// Update is called once per frame
	private void Update ()
	{	session.pleaseWAIT = true;
		
		// -1 is consumed once: the blank contact is created and the mode flips to -2, so later
		// frames keep what the user types. Other negative values, such as -5, leave a prefilled
		// aContact untouched.
		if (contractToEdit == -1) {
			contractToEdit = -2;
			aContact = new contact();

		} else if (contractToEdit >= 0) {
			// In edit mode aContact mirrors the stored entry, which keeps the header box showing
			// the current name.
			aContact = session.CustomerAtTheCurrentSession.AllContracts[contractToEdit];
		}


		// Leaves without sending anything; in edit mode the typed changes are already in the
		// stored contact.
		if (Input.GetKey ("escape")) {
			
			
			GetComponent<ViewContracts> ().enabled = true;
			enabled = false;
		}

		
	}
}
