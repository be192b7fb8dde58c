/*
 * Drives the phone client's contact screens and checks three things: what the last Repaint pass
 * shows, what reached the server's account "ann", and what is in the session's contact list. The
 * tests expect Bob Stone (+11), Al Ray (mobile +22, home +33) and Cy Dee (+44), in that order.
 * Controls are found by their text, or by their number in Host.Controls, where 1 is the filter, 4
 * the name field and 6 the mobile field.
 */
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class ContactTests : Scene
{
	/// <summary>
	/// Indexes the session's list, which keeps the server's order: 0 is Bob Stone, 1 is Al Ray, and
	/// 3 is the first contact added.
	/// </summary>
	static contact Contact(int index)
	{
		return session.CustomerAtTheCurrentSession.AllContracts[index];
	}

	[Fact]
	public void TheServersContactsAreListedAPrefixOfAnyCaseFiltersThemAndATapOpensOne()
	{
		Contacts();
		Assert.True(Shows("Bob Stone") && Shows("Al Ray") && Shows("Cy Dee"));
		// Control 1 is the filter. "aL" keeps only Al Ray, so the prefix match ignores case.
		Type(1, "aL");
		Assert.True(Shows("Al Ray") && !Shows("Bob Stone") && !Shows("Cy Dee"));
		Type(1, "");
		Click("Bob Stone");
		See("Edit Contract");
		Assert.True(Shows("Bob Stone") && Shows("+11"));
	}

	[Fact]
	public void AFilteredTapOpensThatContact()
	{
		Contacts();
		Type(1, "c");
		Click("Cy Dee");
		See("+44");
		Assert.True(Shows("Cy Dee"));
	}

	[Fact]
	public void AContactShowsItsNumbersWhichDialOrTextAndEscapeReturnsToTheList()
	{
		Contacts();
		Click("Al Ray");
		See("+33");
		// Al Ray has no work number, so no Work label is drawn.
		Assert.True(Shows("Home:") && Shows("+33") && Shows("Mobile:") && Shows("+22") && !Shows("Work:"));
		Key("escape");
		See("Add New Contract");
		Click("Al Ray");
		Click("+22");
		// A tap on a number opens the dialer with that number. The number stays on screen and the
		// contact page is gone.
		Assert.True(Host.Controls.Exists(c => c.text == "+22" && c.OnScreen) && Shows("ContactButton") && !Shows("Edit Contract"));
		Click("ContactButton");
		Click("Al Ray");
		Click("sms");
		Assert.True(Shows("Send") && Shows("+33"));
	}

	[Fact]
	public void AnAddedContactKeepsPlusAndDigitsAndIsInTheListAndOnTheServer()
	{
		Contacts();
		Click("Add New Contract");
		// Control 4 is the name field and 6 the mobile. "(555) 12-34" is stored as "+5551234", and
		// the empty home and office fields reach the server as "+".
		Type(4, "Dee Jay");
		Type(6, "(555) 12-34");
		Click("Add To Contracts");
		See("Dee Jay");
		// Host.Frame waits on a coroutine's pending WWW before stepping it, so one more frame lets
		// the add request finish.
		Host.Frame(0.1f);
		Assert.Equal(new[] { "Dee Jay", "+5551234", "+", "+" }, Server.Accounts["ann"].Contacts[3]);
	}

	[Fact]
	public void AnEditedContactShowsItsNameAndIsChangedInTheListAndOnTheServer()
	{
		Contacts();
		Click("Al Ray");
		Click("Edit Contract");
		Host.Frame(0.1f);
		// Control 0 of the edit screen carries the contact's name.
		Assert.Equal("Al Ray", Host.Controls[0].text);
		Type(6, "+99");
		Click("Update Contact");
		Host.Frame(0.1f);
		Assert.Equal("+99", Contact(1).mobile);
		// On the server the empty work number was sent as "+". editcontact.php found the contact
		// by its unchanged name.
		Assert.Equal(new[] { "Al Ray", "+99", "+33", "+" }, Server.Accounts["ann"].Contacts[1]);
	}

	[Fact]
	public void EditingTheFirstContactAfterAnAddEditsThatContactNotTheAddedOne()
	{
		Contacts();
		Click("Add New Contract");
		Type(4, "Dee Jay");
		Click("Add To Contracts");
		Click("Bob Stone");
		Click("Edit Contract");
		Host.Frame(0.1f);
		Assert.Equal("Bob Stone", Host.Controls[0].text);
		Type(4, "Bobby");
		// Contact(3) must still be "Dee Jay": the edit changed index 0 only.
		Assert.Equal(new[] { "Bobby", "Dee Jay" }, new[] { Contact(0).name, Contact(3).name });
	}

	[Fact]
	public void AnUnknownNumberAfterACallCanBeLeftOrAddedAsANewContact()
	{
		Contacts();
		Click("Bob Stone");
		Click("+11");
		// Bob's +11 stays in the dialer and "5" is appended, so +115 is called, which no contact
		// holds.
		CallAndFinish("5");
		See("This number doen't exist in your contract");
		Click("No Thanks");
		See("ContactButton");
		CallAndFinish("6");
		Click("Add New Home Number");
		// The dialer kept +115 after Finish and "6" was appended, so "+115" + "6" = "+1156" is
		// prefilled in control 5.
		Assert.Equal("+1156", Host.Controls[5].value);
		Type(4, "New Guy");
		Click("Add To Contracts");
		See("New Guy");
		Assert.Equal("+1156", Contact(3).home);
	}

	[Fact]
	public void AnUnknownNumberGoesIntoTheFreeSlotOfAnExistingContact()
	{
		Contacts();
		Click("Bob Stone");
		Click("+11");
		CallAndFinish("5");
		Click("Existing Contract");
		Type(1, "al");
		Click("Al Ray");
		// Al Ray holds a mobile and a home number, so the work slot, labelled Office, is the only
		// one offered.
		Assert.True(Shows(" Office Number") && !Shows(" Home Number") && !Shows(" mobile Number"));
		Click(" Office Number");
		Assert.Equal("+115", Contact(1).work);
	}

	[Fact]
	public void AfterASlotWasPickedTheNextUnknownNumberIsAskedAboutAgain()
	{
		Contacts();
		Click("Bob Stone");
		Click("+11");
		CallAndFinish("5");
		Click("Existing Contract");
		Click("Al Ray");
		Click(" Office Number");
		CallAndFinish("6");
		See("No Thanks");
	}

	[Fact]
	public void AnUnknownNumberAddedAfterAnAddStartsANewContact()
	{
		Contacts();
		Click("Add New Contract");
		Type(4, "Dee Jay");
		Click("Add To Contracts");
		Click("Bob Stone");
		Click("+11");
		CallAndFinish("7");
		Click("Add New Mobile Number");
		Type(4, "Eve");
		Click("Add To Contracts");
		// Eve is appended as a fifth contact rather than written into Dee Jay's slot.
		Assert.Equal(new[] { "Bob Stone", "Al Ray", "Cy Dee", "Dee Jay", "Eve" }, session.CustomerAtTheCurrentSession.AllContracts.Select(c => c.name));
		// Dee Jay's empty mobile stays "+". Eve holds +11 with "7" appended.
		Assert.Equal(new[] { "+", "+117" }, new[] { Contact(3).mobile, Contact(4).mobile });
	}

	[Fact]
	public void ContactsAreWrittenToTheDeviceReadBackAndSortedByFirstCharacter()
	{
		session.CustomerAtTheCurrentSession.AllContracts.Add(new contact { name = "bo", home = "+1" });
		session.CustomerAtTheCurrentSession.AllContracts.Add(new contact { name = "Al", mobile = "+2", work = "+3" });
		session.CustomerAtTheCurrentSession.AllContracts.Add(new contact { name = "Émile" });
		deployContacts.DeployContracts();
		Assert.True(File.Exists(Path.Combine(Data, "con.ctc")));
		session.CustomerAtTheCurrentSession = new Customer();
		deployContacts.withdrawContracts();
		contact al = Contact(1);
		// Contacts are read back in the order written: bo at 0, then Al at 1, with their numbers
		// unchanged.
		Assert.Equal(new[] { "bo", "+1", "Al", "+2", "+3" }, new[] { Contact(0).name, Contact(0).home, al.name, al.mobile, al.work });
		// The expected sorted order is Al, bo, Émile: capital A comes before lowercase b, and É
		// comes after both.
		Assert.Equal(new[] { "Al", "bo", "Émile" }, new deployContacts().AplhabeticSort(session.CustomerAtTheCurrentSession.AllContracts).Select(c => c.name));
	}
}
