/*
 * Walks the sign-up screens from username to promo code against the local services server. The
 * verification code is read off the screen and posted to the server's keypad path, as the called
 * phone would. Other tests check a taken username and a second sign-up in one run.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SignUpTests : Scene
{
	[Fact]
	public void SignUpWithAVerifiedNumberMakesAnAccountThatSignsIn()
	{
		Click("Sign Up");
		Type(3, "bob");
		Type(4, "pw");
		Click("Next");
		See("Please Enter Your Details:");
		Type(5, "Bob");
		Type(6, "Ray");
		Click("Next");
		Type(1, "+44");
		Type(2, "7700900002");
		Click("Verify Number");
		See("Please enter The following Number");
		// The code is the digits that follow "called:" in the first control.
		string code = Regex.Match(Host.Controls[0].text, @"called:(\d+)").Groups[1].Value;
		Post("/phone/keypad", "telephone", "+447700900002", "code", code);
		Click("Done");
		See("Promo Code:");
		// The first Complete goes to a port with no listener, and a second Complete once back
		// online must still finish.
		Offline(true);
		Click("Complete");
		Host.Frame(0.1f);
		Offline(false);
		Click("Complete");
		See("Sign In");
		Assert.Equal(new[] { "Bob", "Ray", "+447700900002" }, new[] { Server.Accounts["bob"].First, Server.Accounts["bob"].Last, Server.Accounts["bob"].Numbers[0] });
		Click("Sign In");
		See("Show panel");
	}

	[Fact]
	public void ATakenUsernameIsRefusedAndEscapeGoesBackToSignIn()
	{
		Click("Sign Up");
		Type(3, "ann");
		Click("Next");
		See("Please choose A Different username");
		Key("escape");
		See("Sign In");
	}

	[Fact]
	public void ASecondSignUpInOneRunStillAsksForTheNumber()
	{
		Click("Sign Up");
		Key("escape");
		Click("Sign Up");
		Type(3, "bob");
		Click("Next");
		See("Please Enter Your Details:");
		// The details are left empty, and the number step must still come up.
		Click("Next");
		See("Verify Number");
	}
}
