/*
 * Runs the quiz client against the server's lecturer endpoints. Each test posts a question,
 * answers it by tapping a button, closes it, and checks the result screen and scores.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class QuizTests : Scene
{
	public QuizTests()
	{
		// The student and the question fields are static, so each test clears them before building
		// the quiz scene.
		aStudent.oneStudent = new student();
		TheOneQuenstion.QuenstionFields.Clear();
		Scenes.Quiz("ann", "Ann Lee");
		Host.Frame(0.1f);
	}

	/// <summary>The lecturer asks 2+2? with the answers 3, 4 and 5, and the question shows.</summary>
	void Ask()
	{
		// quiz.php then answers "2+2?,3,4,5,2,". Correct "2" picks the second answer, 4.
		Post("/lecturer/ask", "question", "2+2?", "answers", "3,4,5", "correct", "2");
		See("2+2?");
	}

	static string[] Answers()
	{
		return Host.Controls.Where(c => c.kind == "Button").Select(c => c.text).ToArray();
	}

	[Fact]
	public void TheWelcomeScreenWaitsAndTheLecturersQuestionShowsWithinSeconds()
	{
		Assert.True(Shows("Welcome Ann Lee(ann)") && Shows("Your Score:0") && Shows("Your Daily Score:0") && Shows("Absent in 0"));
		Ask();
		Assert.Equal(new[] { "3", "4", "5" }, Answers());
	}

	[Fact]
	public void ACorrectAnswerWaitsForTheCloseThenShowsCorrectWithTheServersScore()
	{
		Ask();
		Click("4");
		See("Please Wait for the rest of the students to Answer");
		Post("/lecturer/close");
		See("Your answer was Correct");
		// scores.php raises both the score and the daily score for a correct answer, from 0 to 1.
		Assert.Equal(new[] { "1", "1" }, new[] { aStudent.oneStudent.Score, aStudent.oneStudent.DailyScore });
	}

	[Fact]
	public void AfterAWrongAnswerTheOpenQuestionAndALaterOneShowOnlyThemselves()
	{
		Ask();
		Click("3");
		See("Please Wait for the rest of the students to Answer");
		// A wrong answer leaves the question open, so done.php answers F!ALSE and the question
		// shows again with all three answers.
		See("2+2?");
		Assert.Equal(new[] { "3", "4", "5" }, Answers());
		Click("5");
		Post("/lecturer/close");
		See("Your answer was Wrong");
		Post("/lecturer/ask", "question", "Capital of France?", "answers", "Paris,Rome", "correct", "1");
		See("Capital of France?");
		Assert.Equal(new[] { "Paris", "Rome" }, Answers());
	}
}
