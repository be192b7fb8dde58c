/*
 * Runs a sign-up wizard that OnGUI draws each frame, where Step picks the screen and coroutines
 * posting forms to the server move it on. Step 0 takes username and password, and CheckUsername
 * leads to 1 for details or 5 for a taken name. Step 2 takes the phone number, and
 * CheckNumberBeforeCall leads to 9, which requests a verification call and shows its code at 10.
 * After that call, CheckNumberAfterCall leads to 3 for the promo code or 11 for retry, and
 * SignUpFinal then hands control back to SignIn. Step 4 is the wait screen shown while a request
 * runs. All entered data lives in session.CustomerAtTheCurrentSession, whose Telephones list
 * OnEnable seeds with a prefix and a number slot.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class SignUpForm : MonoBehaviour {
	
	/// <summary>
	/// Screen selector; OnGUI handles 0–6 and 9–11, and any other value draws nothing.
	/// </summary>
	public int Step;
	public GUISkin aSk;
	/// <summary>
	/// Last server reply or error text; Step 10 shows it to the user as the number to enter during
	/// the call.
	/// </summary>
	public string confirmation=string.Empty;
	/// <summary>
	/// Seconds spent on the Step 4 wait screen; every button that starts a request resets it to 0.
	/// </summary>
	public float timeOut;
	
	// Use this for initialization
	void OnEnable () {
		// Index 0 holds the country prefix, starting as "+", and index 1 holds the number; Steps
		// 2, 9, 10 and SignUpFinal join them as [0]+[1].
		session.CustomerAtTheCurrentSession.Telephones.Add("+");
		session.CustomerAtTheCurrentSession.Telephones.Add(string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so the value stays 10 for as long as this component is enabled.
		session.dontQuitPlease=10;
		// Escape returns to the first screen and re-enables SignIn; the session fields typed so
		// far are kept.
		if(Input.GetKey("escape")){
			Step=0;
			enabled=false;
			gameObject.GetComponent<SignIn>().enabled=true;
		}
	}

	/// <summary>
	/// A reply of "0" moves to Step 1 and "1" to Step 5; any other reply or a network error leaves
	/// Step at 4 with the text in confirmation, so the wait screen stays until its 30-second limit.
	/// </summary>
	IEnumerator CheckUsername(){
		
		
		WWWForm form = new WWWForm();
		form.AddField("username",session.CustomerAtTheCurrentSession.Username);
		WWW download = new WWW("https://www.renvalio.example/beta/ajax_check_username.php",form);
		yield return download;
		
	
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
			confirmation="Error downloading: " + download.error;
		} else {
			confirmation=download.text;
			if(confirmation.Equals("0")){
				Step=1;
				confirmation=string.Empty;
			}
			else if(confirmation.Equals("1")){
				Step=5;
			}
		}
	
	}

	/// <summary>
	/// Same reply handling as CheckUsername: "0" goes to Step 9, which starts the verification
	/// call, and "1" goes to Step 5.
	/// </summary>
	IEnumerator CheckNumberBeforeCall(string Telephone){
		
		
		WWWForm form = new WWWForm();
		form.AddField("telephone",Telephone);
		WWW download = new WWW("https://www.renvalio.example/beta/checkvalid.php",form);
		yield return download;
		
		
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
			confirmation="Error downloading: " + download.error;
		} else {
			confirmation=download.text;
			if(confirmation.Equals("0")){
				Step=9;
				confirmation=string.Empty;
			}
			else if(confirmation.Equals("1")){
				Step=5;
			}
		}
		
	}

	/// <summary>
	/// Uses the same endpoint as CheckNumberBeforeCall, but here "0" leads to the failure screen
	/// (11) and "1" to the promo step (3).
	/// </summary>
	IEnumerator CheckNumberAfterCall(string Telephone){
		
		
		WWWForm form = new WWWForm();
		form.AddField("telephone",Telephone);
		WWW download = new WWW("https://www.renvalio.example/beta/checkvalid.php",form);
		yield return download;
		
		
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
			confirmation="Error downloading: " + download.error;
		} else {
			confirmation=download.text;
			if(confirmation.Equals("0")){
				Step=11;
				confirmation=string.Empty;
			}
			else if(confirmation.Equals("1")){
				Step=3;
			}
		}
		
	}
	
	/// <summary>
	/// On success, the reply becomes the code shown on Step 10; on error, the error text is shown
	/// in its place, because OnGUI has already moved to Step 10.
	/// </summary>
	IEnumerator RequestVerificationCall(string Username,string Telephone){
		
		
		WWWForm form = new WWWForm();
		form.AddField("telephone",Telephone);
		form.AddField("username",Username);
		WWW download = new WWW("https://www.renvalio.example/beta/test.php",form);
		yield return download;
		
		
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
			confirmation="Error downloading: " + download.error;
		} else {
			confirmation=download.text;
			Step=10;
		}
	}
	
	IEnumerator SignUpFinal(){
		
		WWWForm form = new WWWForm();
		// The prefix and the number are sent joined, e.g. "+1" and "5551234" become "+15551234".
		form.AddField("telephone",session.CustomerAtTheCurrentSession.Telephones[0]+session.CustomerAtTheCurrentSession.Telephones[1]);
		form.AddField("username",session.CustomerAtTheCurrentSession.Username);
		form.AddField("password",session.CustomerAtTheCurrentSession.Password);
		// The form has a single password field, so the same value fills both password and
		// confirmation.
		form.AddField("confirmation",session.CustomerAtTheCurrentSession.Password);
		form.AddField("email",session.CustomerAtTheCurrentSession.email);
		form.AddField("country",session.CustomerAtTheCurrentSession.country);
		form.AddField("last",session.CustomerAtTheCurrentSession.Surname);
		form.AddField("first",session.CustomerAtTheCurrentSession.Name);
		// The promo field is sent only when the code is non-empty; promoCode must not be null,
		// since Equals is called on it.
		if(!session.CustomerAtTheCurrentSession.promoCode.Equals(string.Empty)){
			form.AddField("promo",session.CustomerAtTheCurrentSession.promoCode);
		}
		
		WWW download = new WWW("https://www.renvalio.example/beta/mobile/insert.php", form);
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
			confirmation="Error downloading: " + download.error;
		} else {
			// On success the Telephones list is replaced with an empty one, so the next OnEnable
			// again seeds exactly two entries; on error the user stays on Step 3 and can press
			// Complete again.
			session.CustomerAtTheCurrentSession.Telephones=new System.Collections.Generic.List<string>();
			Step=0;
			enabled=false;
			gameObject.GetComponent<SignIn>().enabled=true;
		}
	}
	
	
	
	
	/// <summary>
	/// Draws only the screen for the current Step; buttons that start a request switch to Step 4
	/// until the coroutine's reply sets the next Step.
	/// </summary>
	private void OnGUI(){
		GUI.skin=aSk;
		
		
		if(Step==0){
			GUI.Box(RectBuilder.build(0.0f,0.0f,1,0.2f),"Please Enter Your Username and Password:");
			GUI.Label(RectBuilder.build(0.0f,0.2f,0.5f,0.15f),"Username:");
			GUI.Label(RectBuilder.build(0.0f,0.37f,0.5f,0.15f),"Password:");
			session.CustomerAtTheCurrentSession.Username=GUI.TextField(RectBuilder.build(0.50f,0.20f,0.45f,0.15f),session.CustomerAtTheCurrentSession.Username);
			session.CustomerAtTheCurrentSession.Password=GUI.PasswordField(RectBuilder.build(0.50f,0.37f,0.45f,0.15f),session.CustomerAtTheCurrentSession.Password,'*');
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Next")){
				StartCoroutine(CheckUsername());
				timeOut=0;
				// StartCoroutine runs CheckUsername only up to its yield on the download, so Step
				// 4 set here holds until the reply overrides it.
				Step=4;
			}
			
		}
		else if(Step==1){
			GUI.Box(RectBuilder.build(0.0f,0.0f,1,0.2f),"Please Enter Your Details:");
			GUI.Label(RectBuilder.build(0.0f,0.2f,0.5f,0.15f),"Forename:");
			GUI.Label(RectBuilder.build(0.0f,0.35f,0.5f,0.15f),"Surname:");
			GUI.Label(RectBuilder.build(0.0f,0.5f,0.5f,0.15f),"Email:");
			GUI.Label(RectBuilder.build(0.0f,0.65f,0.5f,0.15f),"Country:");
			session.CustomerAtTheCurrentSession.Name=GUI.TextField(RectBuilder.build(0.50f,0.2f,0.5f,0.15f),session.CustomerAtTheCurrentSession.Name);
			session.CustomerAtTheCurrentSession.Surname=GUI.TextField(RectBuilder.build(0.50f,0.35f,0.5f,0.15f),session.CustomerAtTheCurrentSession.Surname);
			session.CustomerAtTheCurrentSession.email=GUI.TextField(RectBuilder.build(0.50f,0.5f,0.5f,0.15f),session.CustomerAtTheCurrentSession.email);
			session.CustomerAtTheCurrentSession.country=GUI.TextField(RectBuilder.build(0.50f,0.65f,0.5f,0.15f),session.CustomerAtTheCurrentSession.country);
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Next")){
				Step=2;
			}
			
			
			
		}
		else if(Step==2){
			GUI.Box(RectBuilder.build(0.0f,0.0f,1,0.2f),"Please enter your number and the country code bellow:");
			// The narrow field edits the prefix (Telephones[0]) and the wide field edits the
			// number (Telephones[1]); both must exist, which OnEnable ensures.
			session.CustomerAtTheCurrentSession.Telephones[0]=GUI.TextField(RectBuilder.build(0.0f,0.2f,0.2f,0.2f),session.CustomerAtTheCurrentSession.Telephones[0]);
			session.CustomerAtTheCurrentSession.Telephones[1]=GUI.TextField(RectBuilder.build(0.2f,0.2f,0.8f,0.2f),session.CustomerAtTheCurrentSession.Telephones[1]);
			GUI.Label(RectBuilder.build(0.0f,0.5f,1f,0.2f),"When you click verify number,\n we will call you to the above number for verification");
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Verify Number")){
				StartCoroutine(CheckNumberBeforeCall(session.CustomerAtTheCurrentSession.Telephones[0]+session.CustomerAtTheCurrentSession.Telephones[1]));
				timeOut=0;
				Step=4;
			}
			
		}else if(Step==3){
			GUI.Box(RectBuilder.build(0.0f,0.0f,1,0.2f),"If you have a Promo Code enter it bellow or click complete");
			GUI.Label(RectBuilder.build(0.0f,0.36f,0.5f,0.15f),"Promo Code:");
			session.CustomerAtTheCurrentSession.promoCode=GUI.TextField(RectBuilder.build(0.5f,0.36f,0.5f,0.15f),session.CustomerAtTheCurrentSession.promoCode);
			GUI.Label(RectBuilder.build(0.0f,0.5f,1f,0.2f),"When you click Complete you accept the term and conditions which are avaiable at renvalio.example");
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Complete")){
				StartCoroutine(SignUpFinal());
			}
			
		}else if(Step==4){
			// Time.deltaTime is added on every OnGUI call, and Unity calls OnGUI once per GUI
			// event; with a layout and a repaint event per frame, the 30 limit is reached after
			// about 15 seconds.
			timeOut+=1f*Time.deltaTime;
			if(timeOut<30){
				GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"Please wait....");
			}else{
				GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"It looks like you have been disconecceted from the internet..");
				// Ok always returns to Step 0, whichever step started the request; that request's
				// coroutine may still finish later and change Step.
				if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Ok")){
					Step=0;
					timeOut=0;
				}
			}
			
		}
		else if(Step==5){
			GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"Please choose A Different username");
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Ok")){
					Step=0;
			}
		}else if(Step==6){
			
			GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"Please choose A Different username");
			if(GUI.Button(RectBuilder.build(0.5f,0.57f,0.55f,0.2f),"Ok")){
				Step=0;
			}
		}else if(Step==9){
			// Step 9 lasts a single OnGUI call: the request starts and Step moves to 10 at once,
			// so only one call is requested.
			StartCoroutine(RequestVerificationCall(session.CustomerAtTheCurrentSession.Username,session.CustomerAtTheCurrentSession.Telephones[0]+session.CustomerAtTheCurrentSession.Telephones[1]));
			Step=10;
		}else if(Step==10){
			// confirmation was cleared on entering Step 9, so the code appears here only once
			// RequestVerificationCall's reply arrives.
			GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"You will be called in 10 Seconds \n ,Please enter The following Number when you are called:"+confirmation+"\n After Validating your number tap on Done");
			if(GUI.Button(RectBuilder.build(0.0f,0.8f,1f,0.2f),"Done")){
				timeOut=0;
				StartCoroutine(CheckNumberAfterCall(session.CustomerAtTheCurrentSession.Telephones[0]+session.CustomerAtTheCurrentSession.Telephones[1]));
				Step=4;
			}
		}else if(Step==11){
			GUI.Box(RectBuilder.build(0.0f,0.5f,1,0.5f),"Sorry you faild to validate your Number, please try Again");
			if(GUI.Button(RectBuilder.build(0.5f,0.57f,0.55f,0.2f),"Ok")){
				// Retry goes back to phone entry, with the previously typed prefix and number
				// still in Telephones.
				Step=2;
			}
		}
		
	}
	
}
