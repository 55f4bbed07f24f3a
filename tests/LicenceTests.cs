/*
 * Checks that the library refuses to work without an acceptable licence. Initialize throws a
 * MimeException mentioning StringTable.Text10 and leaves its ref flag false. LoadLicenseString
 * throws for an expired licence, for one naming another product and for markup that never closes.
 */
using aspNetMime;
using Xunit;

// No valid licence is written here: each licence below fails the check on purpose. These tests
// never touch the shared MimeMessage.libraryState flag.
public class LicenceTests
{
	/// <summary>
	/// Nests the product, type and expiry values inside a root element, taking every element name
	/// from StringTable.
	/// </summary>
	private static string Licence(string product, string type, string expires)
	{
		return "<" + StringTable.Text05 + "><" + StringTable.Text06 + ">" + product + "</" + StringTable.Text06 + ">" +
			"<" + StringTable.Text08 + ">" + type + "</" + StringTable.Text08 + ">" +
			"<" + StringTable.Text09 + ">" + expires + "</" + StringTable.Text09 + "></" + StringTable.Text05 + ">";
	}

	[Fact]
	public void InitializeRefusesWithoutALicenceFile()
	{
		bool licensed = false;
		MimeException refusal = Assert.Throws<MimeException>(() => LibraryInitializer.Initialize(ref licensed));
		Assert.Contains(StringTable.Text10, refusal.Message);
		Assert.False(licensed);
	}

	[Fact]
	public void ExpiredLicenceOfTheExpiringTypeIsRefused()
	{
		Assert.Throws<MimeException>(() => MimeMessage.LoadLicenseString(Licence(StringTable.Text03, StringTable.Text04, "2000-01-01")));
	}

	[Fact]
	public void LicenceForAnotherProductIsRefused()
	{
		Assert.Throws<MimeException>(() => MimeMessage.LoadLicenseString(Licence("another product", StringTable.Text04, "2999-01-01")));
		Assert.Throws<MimeException>(() => MimeMessage.LoadLicenseString("<unclosed"));
	}
}
