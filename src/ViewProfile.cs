/*
 * Shows the signed-in student's profile and, while active, polls a server every five seconds to
 * learn when a quiz is available. Update drives a timer that starts checkDone on each tick. Once
 * checkDone has seen its marker text, each tick also starts CheckDBforQuiz, which loads the
 * question fields and hands control to the QuestionRedirect component on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class ViewProfile : MonoBehaviour {
	public bool isActive;
	public bool readyToProcude;
	private float everyFiveSeconds;
	public string confirmation = string.Empty;
	public string confirmation2 = string.Empty;
	// Use this for initialization
	void Start ()
	{
	
	}
	void OnGUI(){
		if(isActive){
			GUI.Box(RectBuilder.build(0,0,1,0.1f), "Welcome " + aStudent.oneStudent.FullName + "(" + aStudent.oneStudent.UserName + ")");
			GUI.Box(RectBuilder.build(0,0.2f,1,0.1f), "Your Score:" + aStudent.oneStudent.Score);
			GUI.Box(RectBuilder.build(0,0.3f,1,0.1f), "Your Daily Score:" + aStudent.oneStudent.DailyScore);
			GUI.Box(RectBuilder.build(0,0.4f,1,0.1f), "You have been Absent in " + aStudent.oneStudent.AbsentsCount + " Lecuters");
			GUI.Box(RectBuilder.build(0, 0.5f,1,0.5f), "Please Wait, you will be redirected to a Quiz when Promt by the lecturer");
		}
	}
	IEnumerator CheckDBforQuiz()
	{
		WWWForm form = new WWWForm();
		form.AddField("username", aStudent.oneStudent.UserName);
		WWW download = new WWW("http://www.quizserver.example/app/quiz.php", form);
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) 
		{
			print( "Error downloading: " + download.error);
		} 
		else 
		{
			confirmation2 = download.text;
			if(confirmation2.Contains(","))
			{
				AssemblyCSharp.TheOneQuenstion.QuenstionFields.Clear();
				// Only the parts before the last comma are kept: "q,a,b," adds q, a and b, while
				// "q,a" adds only q.
				for(int i=0;i<confirmation2.Split(',').Length-1;i++)
				{
					AssemblyCSharp.TheOneQuenstion.QuenstionFields.Add(confirmation2.Split(',')[i]);
				}
			}
			// This runs on any successful response, even one without a comma, so the question
			// fields already stored are reused.
			isActive = false;
			this.gameObject.GetComponent<QuestionRedirect>().isActive = true;
			confirmation2 = string.Empty;
		}
	}
	IEnumerator checkDone()
	{
	WWW download = new WWW("http://www.quizserver.example/app/done.php");
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) 
		{
			print( "Error downloading: " + download.error);
		} 
		else 
		{
			confirmation = download.text;
			if(download.text.Contains("F!ALSE"))
			{
				readyToProcude = true;
				
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(isActive)
		{
			if(everyFiveSeconds<5)
			{
				// Adds up real seconds, and at 5 or more the timer resets and the polling requests
				// start.
				everyFiveSeconds+=1 * Time.deltaTime;
			}
			else
			{
				if(readyToProcude)
				{
					everyFiveSeconds=0;
					StartCoroutine(CheckDBforQuiz());
				}
				else
				{
					everyFiveSeconds=0;
				}
				StartCoroutine(checkDone());
			} 
		}
	}
}
