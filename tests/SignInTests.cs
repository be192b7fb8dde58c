/*
 * Drives the phone scene's sign-in screen through the Scene helpers, where each key, typed text or
 * click runs one 0.1 s frame and See keeps running frames until the text shows. The tests cover
 * quitting, the connection timeout, a refused password, the Remember Me file and RandomNum's
 * range.
 */
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class SignInTests : Scene
{
	[Fact]
	public void EscapeOnTheSignInScreenQuits()
	{
		Key("escape");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void SignInWithNoServerEndsInConnectionErrorAfterTheTimeout()
	{
		Server.Stop();
		SignIn();
		// These 550 frames are 55 s of game time, and the error must not be up yet.
		for (int i = 0; i < 550; i++)
			Host.Frame(0.1f);
		Assert.False(Shows("Connection Error"));
		See("Connection Error");
		Click("Ok");
		See("Sign In");
	}

	[Fact]
	public void SignInOpensTheDialerWithTheCreditsAndTheDefaultNumber()
	{
		Dialer();
		Assert.True(Shows("+447700900001"));
		// The dialer rereads the session Customer's credits on later frames.
		session.CustomerAtTheCurrentSession.credits = "9.5";
		See("9.5$");
	}

	[Fact]
	public void SignInAfterAnEscapedSignUpShowsTheAccountsNumber()
	{
		Click("Sign Up");
		Key("escape");
		Dialer();
		Assert.True(Shows("+447700900001"));
	}

	[Fact]
	public void AWrongPasswordIsRefusedAndOkBringsTheFormBack()
	{
		SignIn("wrong");
		See("Your User Name or Password is incorrect:");
		Click("Ok");
		See("Sign In");
	}

	[Fact]
	public void RememberMeFillsInTheNextStartUntickedDeletesAndLogOutReturnsToSignIn()
	{
		SignIn();
		See("Show panel");
		// Sign-in with Remember Me ticked writes username and password here, one per line.
		string saved = Path.Combine(Data, "ii.csx");
		Assert.Equal(new[] { "ann", "secret" }, File.ReadAllLines(saved));
		Click("Show panel");
		See("Log Out");
		Click("Log Out");
		See("Sign In");
		// The scene is rebuilt but the data folder is kept, so field 1 comes back filled.
		NewPhone();
		Assert.Equal("ann", Host.Controls[1].value);
		Click("Remember Me");
		Click("Sign In");
		See("Show panel");
		Assert.False(File.Exists(saved));
	}

	[Fact]
	public void RandomNumberStaysWithinMinAndMaxLeavingMaxOut()
	{
		// The upper bound is left out, so only 3 and 4 can come back.
		for (int i = 0; i < 200; i++)
			Assert.InRange(RandomNum.RandomNumber(3, 5), 3, 4);
	}
}
