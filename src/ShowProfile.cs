/*
 * Draws the customer's profile over two full-screen backgrounds: name, username, credits and phone
 * numbers. On its first frame after enabling, it switches off the GUIEconnect and GUISMS screens.
 * Escape hands control back to GUIEconnect and disables this component.
 */
using UnityEngine;
using AssemblyCSharp;

public class ShowProfile : MonoBehaviour {
	public Texture2D firstBackground;
	public Texture2D SecondBackground;
	public GUISkin askin;
	private bool once;
	// Use this for initialization
	void Start () {
	}
	void OnGUI()
	{
		GUI.skin=askin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),firstBackground);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),SecondBackground);
		GUI.Label(new Rect(0,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.1f),"Your Profile");
		GUI.Label(new Rect(0,Screen.height*0.2f,Screen.width*0.8f,Screen.height*0.1f),"Name:"+session.CustomerAtTheCurrentSession.Surname);
		GUI.Label(new Rect(0,Screen.height*0.3f,Screen.width*0.8f,Screen.height*0.1f),"Username:"+session.CustomerAtTheCurrentSession.Username);
		GUI.Label(new Rect(0,Screen.height*0.4f,Screen.width*0.8f,Screen.height*0.1f),"Credits:"+session.CustomerAtTheCurrentSession.credits);
		GUI.Label(new Rect(0,Screen.height*0.5f,Screen.width*0.8f,Screen.height*0.1f),"All Your Numbers:");
		float first=0.6f;
		int counter=0;
		// The first telephone entry is skipped; each other number goes 10% of the screen height
		// lower, starting at 60%.
		foreach(string aNum in  session.CustomerAtTheCurrentSession.Telephones)
		{
			if(counter!=0){
			GUI.Label(new Rect(0,Screen.height*first,Screen.width*0.8f,Screen.height*0.1f),aNum);	
				first+=0.1f;
			}counter++;
		}

	}
	// Update is called once per frame
	void Update () {
		// Set every frame so SignIn treats the next escape as leaving this screen, not quitting
		// the app.
		session.dontQuitPlease=1;
		// once stops the disabling from repeating each frame; it is reset on escape so it runs
		// again when this component is re-enabled.
		if(!once)
		{
			gameObject.GetComponent<GUIEconnect>().enabled=false;
			gameObject.GetComponent<GUISMS>().enabled=false;
			once=true;
		}
		if (Input.GetKey("escape")) {
			gameObject.GetComponent<GUIEconnect>().enabled=true;
			gameObject.GetComponent<ProfileAnimation>().enabled=false;
			once=false;

			this.enabled=false;
		}
	}
}
