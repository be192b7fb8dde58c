/*
 * Fetches the signed-in customer's contacts from the server and rebuilds the session's contact
 * list from the reply. GetContracts must be the entry point, since it empties the list before the
 * request. The coroutine stores the reply or error text in confirmationn.
 */
using UnityEngine;
using System.Collections;
using System;
using AssemblyCSharp;

public class RetreiveContracts : MonoBehaviour {
	public string confirmationn = string.Empty;
	// Use this for initialization
	void Start () {
	}
	IEnumerator ConnectToDB() {
		WWWForm form = new WWWForm();

		form.AddField (
			"username",
			session.CustomerAtTheCurrentSession.Username
			);
		form.AddField (
			"password",
			session.CustomerAtTheCurrentSession.Password
			);

		WWW download = new WWW("https://api.example/beta/mobile/retcontacts.php", form);
		yield return download;

		if(!string.IsNullOrEmpty(download.error)) {
			confirmationn=download.error;
		} else {
			updateContract(download.text);
			confirmationn=download.text;
		}
	}
	public void GetContracts()
	{
		session.CustomerAtTheCurrentSession.AllContracts = new System.Collections.Generic.List<AssemblyCSharp.contact>();
		StartCoroutine(ConnectToDB());
	}
	private	void updateContract(string cont)
	{
		// Records are split on '-' and fields on ','. For "Ann,555,0,0-EN!D", one contact is added
		// with only mobile "555" set, and the "EN!D" record is skipped. A field of "0" leaves that
		// number unset. A record with fewer than four fields throws.
		string[] contractData = cont.Split('-');
		contact currentcontact=new contact();
		foreach(string theContract in contractData){
			if(!theContract.Contains("EN!D")){
			String[] contactFields= theContract.Split(',');
			currentcontact.name=contactFields[0];
			if(!contactFields[1].Equals("0")){
			currentcontact.mobile=contactFields[1];
			}
			if(!contactFields[2].Equals("0")){
				currentcontact.home=contactFields[2];
			}
			if(!contactFields[3].Equals("0")){
				currentcontact.work=contactFields[3];
			}
			session.CustomerAtTheCurrentSession.AllContracts.Add(currentcontact);
			// A fresh object per record keeps each list entry separate.
			currentcontact=new contact();
			}
		}
	}
	// Update is called once per frame
	void Update () {

	}
}
