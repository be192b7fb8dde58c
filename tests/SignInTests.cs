using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class SignInTests : Scene
{
	[Fact]
	public void EscapeOnTheSignInScreenQuits()
	{
		Host.Key("escape");
		Host.Frame(0.1f);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void SignInWithNoServerEndsInConnectionErrorAfterTheTimeout()
	{
		Type(1, "ann");
		Click("Sign In");
		for (int i = 0; i < 550; i++)
			Host.Frame(0.1f);
		Assert.False(Shows("Connection Error"));
		See("Connection Error");
		Click("Ok");
		See("Sign In");
	}

	[Fact]
	public void RandomNumberStaysWithinMinAndMaxLeavingMaxOut()
	{
		for (int i = 0; i < 200; i++)
			Assert.InRange(RandomNum.RandomNumber(3, 5), 3, 4);
	}
}
