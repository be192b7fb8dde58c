/*
 * Shows one stored contact, with a call button and an SMS button for each number that is set, plus
 * an Edit button. The call button hands the number to GUIEconnect through its texttt field, and
 * the SMS button does the same with GUISMS; each disables this view. Edit passes contractToEdit on
 * to AddEditContractMenu, and Escape returns to ViewContracts.
 */
using UnityEngine;
using AssemblyCSharp;

public class DisplayAContract : MonoBehaviour {
	public int stage =0;
	public Texture sms;
	public GUISkin aSkin;
	public contact aContact = new contact ();
	public int contractToEdit=-1;
	private void Start(){
	}

	/// <summary>
	/// A number counts as empty when it is blank or just "+", which is what AddEditContractMenu
	/// stores for a field left blank.
	/// </summary>
	public bool checkIfEmpty(string number){
		if (!number.Equals (string.Empty) && !number.Equals ("+")) {
						return false;
				} else {
			return true;

				}

	}

	public void OnGUI(){
		GUI.skin = aSkin;
		if (contractToEdit < 1) {
						aContact = session.CustomerAtTheCurrentSession.AllContracts [contractToEdit];
				}

		GUI.Box(RectBuilder.build (0, 0f, 1f, 0.15f),aContact.name);

		// Rows stack only for numbers that are set: with no home number, the mobile row starts at
		// 0.16 instead of 0.36.
		float startingPoint = 0.16f;
				if (!checkIfEmpty (aContact.home)) {
						GUI.Label (RectBuilder.build (0, startingPoint, 0.5f, 0.15f), "Home:");
			CreateButtons (startingPoint + 0.01f, aContact.home);
						startingPoint+=0.2f;
				}
				if (!checkIfEmpty (aContact.mobile)) {
						GUI.Label (RectBuilder.build (0, startingPoint, 0.5f, 0.15f), "Mobile:");
			CreateButtons (startingPoint + 0.01f, aContact.mobile);
			startingPoint+=0.2f;
				}

				if (!checkIfEmpty (aContact.work)) {
						GUI.Label (RectBuilder.build (0, startingPoint, 0.5f, 0.15f), "Work:");
			CreateButtons (startingPoint + 0.01f, aContact.work);
				}

		if (GUI.Button(RectBuilder.build (0,0.85f, 1f, 0.15f),"Edit Contract")) {
						
			GetComponent<AddEditContractMenu> ().enabled = true;
			GetComponent<AddEditContractMenu> ().contractToEdit = contractToEdit;
			
			enabled = false;
				}
		
	}


	public void CreateButtons(float height,string numb){
		
		if (GUI.Button (RectBuilder.build (0, height, 0.8f, 0.2f), numb)) {

			enabled = false;

			GetComponent<GUIEconnect> ().enabled = true;
			GetComponent<GUIEconnect> ().texttt = numb;


				}
		if (GUI.Button (RectBuilder.build (.81f, height, 0.2f, 0.2f), sms)) {
			
			
			enabled = false;
				GetComponent<GUISMS> ().enabled = true;
				GetComponent<GUISMS> ().texttt = numb;


							}
	}
		
	
	
	// Update is called once per frame
	private void Update ()
	{	session.pleaseWAIT = true;
		
		if (contractToEdit == -1) {
			contractToEdit = -2;
			aContact = new contact();

		} else if (contractToEdit > 0) {
			
			aContact = session.CustomerAtTheCurrentSession.AllContracts[contractToEdit] ;
			
		}
		if (Input.GetKey ("escape")) {
		
						GetComponent<ViewContracts> ().enabled = true;
						enabled = false;
				}

		
		
	}
}
