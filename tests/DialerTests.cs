/*
 * Drives the dialer, call history, SMS and profile screens against the server's account "ann".
 * Checks cover what the screen shows, the calls and messages the server recorded, and how history
 * text is parsed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DialerTests : Scene
{
	[Fact]
	public void ACallShowsBothNumbersAndTheServersStatusAndFinishReturnsForAContactsNumber()
	{
		// A second number and a contact holding +12 are added to the account before the dialer
		// loads them.
		Server.Accounts["ann"].Numbers.Add("+447700900009");
		Server.Accounts["ann"].Contacts.Add(new[] { "Bo", "+12", "0", "0" });
		Dialer();
		Click("+447700900001");
		Click("+447700900001");
		Assert.True(Shows("+447700900009"));
		Click("1");
		Click("2");
		Click("3");
		Click("<");
		// Dialing 1, 2, 3 and deleting one digit with < leaves 12. The button with empty text then
		// places the call to +12.
		Click("");
		See("Connecting");
		Assert.True(Shows("with"));
		See("Status:Ringing +447700900009, then connecting it with +12");
		// makecall2.php stores the called number without its +, so +12 is recorded as "12".
		Assert.Equal("12", Server.Accounts["ann"].Calls[0][1]);
		Click("Finish");
		See("View History");
	}

	[Fact]
	public void ACallWhoseServerCannotBeReachedShowsTheErrorAsStatus()
	{
		Dialer();
		Server.Stop();
		Click("");
		See("Status:Connection refused");
	}

	[Fact]
	public void CallHistoryListsTheNewestFirstMovesAndATapDialsItsNumber()
	{
		Server.Accounts["ann"].Calls.Add(new[] { "+447700900001", "111", "3", "2026-12-01 10:00", "0.1000" });
		Server.Accounts["ann"].Calls.Add(new[] { "+447700900001", "222", "4", "2026-12-02 10:00", "0.2000" });
		Dialer();
		Click("View History");
		// The newest call, 222, comes first, with the price and duration from the server's record.
		See("tel:222\nPrice:0.2000$\t4min\nDate:2026-12-02 10:00");
		Assert.Single(Host.Controls, c => c.text == "Next >");
		Click("Next >");
		// 1100 frames of 0.1 s give 110 s of frame time, enough for the moving list to take
		// tel:222 off the screen.
		for (int i = 0; i < 1100; i++)
			Host.Frame(0.1f);
		Assert.False(Shows("tel:222"));
		Click("< Back");
		See("tel:222");
		// A tap on an entry dials its number with a + in front, so 222 becomes +222.
		Click(c => c.text.StartsWith("tel:"));
		See("+222");
		Assert.True(Shows("View History"));
	}

	[Fact]
	public void ParseHistoryReadsCallsAndSmsNewestFirst()
	{
		ViewHistoryVoiceAndSMS history = new ViewHistoryVoiceAndSMS();
		// A call entry is index, caller, called, duration, date, price. The second entry comes out
		// first, and its telephone is the called number.
		List<AssemblyCSharp.historyEntry> calls = history.ParseHistory("1,+441,111,3,d1,0.1!2,+441,222,4,d2,0.2!");
		Assert.Equal(new[] { "222", "4", "d2", "0.2" }, new[] { calls[0].telephone, calls[0].duration, calls[0].Date, calls[0].Price });
		Assert.Equal("111", calls[1].telephone);
		history.typeOfHistory = "sms";
		// An SMS entry has only index, receiver, date and price, so the receiver becomes the
		// telephone.
		AssemblyCSharp.historyEntry sms = history.ParseHistory("1,+333,d3,0.3!")[0];
		Assert.Equal(new[] { "+333", "d3", "0.3" }, new[] { sms.telephone, sms.Date, sms.Price });
	}

	[Fact]
	public void AnSmsReachesTheServerIsListedInItsHistoryAndTheCreditsAreFetchedAgain()
	{
		Dialer();
		Click("SMS");
		See("Show panel");
		Click("Show panel");
		See("+");
		Click("+");
		Click("4");
		Click("2");
		Click("Done");
		Type(Host.Controls.FindIndex(c => c.kind == "TextArea"), "Hello");
		Offline(true);
		Click("Send");
		Host.Frame(0.1f);
		// A failed Send keeps the typed text in the TextArea.
		Assert.Equal("Hello", Host.Controls.Find(c => c.kind == "TextArea").value);
		Offline(false);
		Click("Send");
		Host.Frame(0.1f);
		Assert.Equal(new[] { "+42", "Hello" }, new[] { Server.Accounts["ann"].Sms[0][0], Server.Accounts["ann"].Sms[0][3] });
		// Credits changed on the server show once they are fetched again, in login.php's
		// four-place format.
		Server.Accounts["ann"].Credits = 7.25m;
		See("7.2500$");
		// A credit string set in the session is shown as it stands, without that formatting.
		AssemblyCSharp.session.CustomerAtTheCurrentSession.credits = "7.5";
		See("7.5$");
		Click("View History");
		See("tel:+42\nPrice:0.0000$");
		Click(c => c.text.StartsWith("tel:"));
		See("Call");
		Click("Call");
		See("ContactButton");
	}

	[Fact]
	public void TappingTheNamePlaysTheFramesThenShowsTheProfileAndEscapeReturns()
	{
		Dialer();
		Click("Ann");
		// Scenes.Add named the four frames ProfileAnimations[0] to [3], so frame 2 on screen shows
		// the animation is playing.
		See("ProfileAnimations[2]");
		See("Your Profile");
		Assert.True(Shows("Name:Ann Lee") && Shows("Username:ann") && Shows("Credits:12.5000") && Shows("+447700900001"));
		Key("escape");
		See("ContactButton");
		Assert.False(Shows("Your Profile"));
	}

	[Fact]
	public void AfterTheSmsScreensRefetchTheProfileListsEachNumberOnce()
	{
		Dialer();
		Click("SMS");
		See("Show panel");
		Click("Show panel");
		Server.Accounts["ann"].Credits = 7.25m;
		See("7.2500$");
		Click("Ann");
		See("Your Profile");
		// login.php sends the default number twice, once alone and once in the full list, so the
		// profile has to drop the repeat.
		Assert.Single(Host.Controls, c => c.text == "+447700900001");
	}
}
