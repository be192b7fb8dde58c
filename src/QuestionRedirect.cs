/*
 * Shows the current question as a header box and answer buttons. A click posts the result to the
 * scores endpoint and updates the student's totals from the reply. While the question is open or
 * the player is waiting, Update polls the done endpoint every three seconds into confirmation.
 * When that reply holds the marker string, the flags are cleared and control returns to
 * ViewProfile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class QuestionRedirect : MonoBehaviour {

	public bool isActive = false;
	public bool correct = false;
	public bool wrong = false;
	public bool wait = false;
	private float every3Seconds=0;
	public string confirmation = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	void OnGUI()
	{
		if(isActive){
			int counter=0;
			float top=0f;
			// The first field is the question text, the middle fields are answers, and the last
			// field is never drawn but holds the correct answer's index as text. For
			// ["Q","A","B","C","2"], buttons are counters 1 to 3, and clicking "B" (counter 2)
			// matches "2".
			foreach(string theField in TheOneQuenstion.QuenstionFields)
			{				
				if(counter==0)
				{
					GUI.Box (RectBuilder.build(0f,top,1f,0.2f), theField );
				}else if(counter<(TheOneQuenstion.QuenstionFields.Count-1))
				{
					if(GUI.Button (RectBuilder.build(0f,top,1f,0.2f), theField)){
						if(counter.ToString().Equals(TheOneQuenstion.QuenstionFields[TheOneQuenstion.QuenstionFields.Count-1]))
						{
							this.correct=true;
							isActive=false;
							// correct is set before the coroutine starts because StartCoroutine
							// runs it up to its first yield at once, and it reads correct to
							// choose the posted answer.
							StartCoroutine( retreiveScores()     );
						}
						else{
							// On this path correct is still false, so the coroutine posts "false"
							// and resets the flags first; wrong and wait are set after it returns.
							StartCoroutine( retreiveScores()     );
							isActive=false;
							this.wrong=true;
						}
						this.wait=true;
					}
				}
				top+=0.2f;
				counter++;
			}			
		}else 
			if(wait)
		{
			// Shown after any answer until the done poll clears wait.
			GUI.Box (RectBuilder.build(0f,0.5f,1f,0.5f), "Please Wait for the rest of the students to Answer" );
			
		}
		else if(correct&&!wait){
			GUI.Box (RectBuilder.build(0f,0.5f,1f,0.5f), "Your answer was Correct" );
		}else if(wrong&&!wait){
			GUI.Box (RectBuilder.build(0f,0.5f,1f,0.5f), "Your answer was Wrong" );
		}
		
	}
	IEnumerator retreiveScores() {

		WWWForm form = new WWWForm();
		form.AddField ("username", aStudent.oneStudent.UserName);
		if(correct){
			form.AddField ("answer", "correct");
		}else{
			form.AddField ("answer", "false");
			isActive=false;
			wrong = false;
			correct = false;
			wait = false;
			isActive = false;
			this.gameObject.GetComponent<ViewProfile>().isActive=true;
		}
		WWW download = new WWW("http://quiz.example/scores.php", form);
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
		} else {
			confirmation=download.text;
			// The reply is read as "score,daily"; with no comma, index 1 throws inside the
			// coroutine.
			aStudent.oneStudent.Score=confirmation.Split(',')[0];
			aStudent.oneStudent.DailyScore= confirmation.Split(',')[1];
		}
		
	}
	IEnumerator checkDone(){
		
		WWW download = new WWW("http://quiz.example/done.php");
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
		} else {
			confirmation=download.text;
		}
	}
	// Update is called once per frame
	void Update () {
		if(isActive||wait)
		{
			every3Seconds+=1f*Time.deltaTime;
			if(every3Seconds>3f)
			{
				every3Seconds=0;
				StartCoroutine(checkDone());
			}
			if(confirmation.Contains("T!RUE"))
			{
				// Reaching here without having answered (wait false) sends the player straight
				// back to ViewProfile; after an answer, only wait is cleared, so the correct or
				// wrong box shows next.
				if(!wait)
				{
					confirmation=string.Empty;
					isActive=false;
					wrong = false;
					correct = false;
					wait = false;
					isActive = false;
					this.gameObject.GetComponent<ViewProfile>().isActive=true;
				}
				this.gameObject.GetComponent<ViewProfile>().readyToProcude=false;
				wait=false;
			}
		}
	}
}
