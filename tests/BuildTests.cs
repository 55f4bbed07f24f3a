/*
 * xUnit tests that build parts from files, strings, streams and bytes, then check that base64,
 * quoted-printable and RFC 2047 header encoding decode back and keep their line limits. They also
 * cover e-mail date zones and address-list splitting; the file-based test writes into the
 * inherited dir.
 */
using System;
using System.IO;
using System.Text;
using aspNetMime;
using Xunit;

public class BuildTests : LicensedTests
{
	[Fact]
	public void PartFromFileHasTheFilesTypeNameAndBytes()
	{
		byte[] bytes = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16 };
		string path = Path.Combine(dir, "photo.jpg");
		File.WriteAllBytes(path, bytes);

		MimePart part = MimePart.CreateFromFile(path);
		Assert.Equal("image/jpeg", part.ContentTypeString);
		Assert.Equal("photo.jpg", part.Name);
		Assert.Equal("photo.jpg", part.Filename);
		Assert.Equal(bytes, part.Data());

		// The same bytes under an extension missing from the type table give
		// application/octet-stream, so the type follows the extension and not the content.
		File.WriteAllBytes(Path.Combine(dir, "data.xyz"), bytes);
		Assert.Equal("application/octet-stream", MimePart.CreateFromFile(Path.Combine(dir, "data.xyz")).ContentTypeString);
	}

	[Fact]
	public void PartFromStringIsQuotedPrintable()
	{
		MimePart part = MimePart.CreateFromString("Grüße");
		// ü and ß each become a single =XX escape because they lie outside printable ASCII.
		Assert.Equal("Gr=FC=DFe", part.RawText);
		Assert.Equal("Grüße", part.DecodedText());
	}

	[Fact]
	public void RawTextSetFromBytesRoundTripsThroughData()
	{
		MimePart part = MimePart.CreateFromStream(new MemoryStream(Encoding.ASCII.GetBytes("a=b")), MimeEncoding.QuotedPrintable);
		// The equals sign is always escaped, here as =3D.
		Assert.Equal("a=3Db", part.RawText);
		Assert.Equal("a=b", Encoding.ASCII.GetString(part.Data()));

		byte[] bytes = { 1, 2, 3, 200 };
		part = MimePart.CreateFromBinary(new byte[0]);
		part.SetRawText(bytes, MimeEncoding.Base64);
		Assert.Equal(bytes, part.Data());
	}

	[Fact]
	public void MultipartPartIsWrittenBetweenBoundaries()
	{
		MimePart part = new MimePart();
		part.ContentTypeString = "multipart/mixed";
		part.Boundary = "b";
		part.MimeParts.Add(MimePart.CreateFromString("one", "us-ascii", MimeEncoding.None));
		part.MimeParts.Add(MimePart.CreateFromString("two", "us-ascii", MimeEncoding.None));

		// Each child follows a "--b" line and its own headers; "--b--" closes the body at the very
		// end.
		Assert.Matches("(?s)\r\n--b\r\n.*\r\none\r\n--b\r\n.*\r\ntwo\r\n--b--\r\n$", part.ToString());
	}

	[Fact]
	public void Base64DecodesBackFromShortLines()
	{
		byte[] bytes = new byte[500];
		new Random(1).NextBytes(bytes);
		string encoded = Utility.EncodeBase64(bytes);

		// 500 bytes are 668 base64 characters, so several lines are checked.
		Assert.All(encoded.Split("\r\n"), line => Assert.True(line.Length <= 76));
		Assert.Equal(bytes, Utility.DecodeBase64(encoded));
	}

	[Fact]
	public void QuotedPrintableDecodesBackFromLinesWithinTheLength()
	{
		// The space before CRLF and the final tab test escaping of white space at line ends; the
		// 200 x's force soft line breaks.
		string text = "Grüße aus Köln = " + new string('x', 200) + " \r\nzweite Zeile\t";
		string byCharSet = Utility.EncodeQP(text, "utf-8");
		string byEncoding = Utility.EncodeQP(text, Encoding.UTF8);

		Assert.All(byCharSet.Split("\r\n"), line => Assert.True(line.Length <= 76));
		// The Encoding overload keeps a tighter limit, 72, than the charset overload's 76.
		Assert.All(byEncoding.Split("\r\n"), line => Assert.True(line.Length <= 72));
		Assert.Equal(text, Utility.DecodeQP(byCharSet, "utf-8"));
		Assert.Equal(text, Utility.DecodeQP(byEncoding, Encoding.UTF8));
	}

	[Fact]
	public void QuotedPrintableEscapesEqualsSignsAndWhiteSpaceAtLineEnds()
	{
		// "c " before CRLF becomes c=20 and the final tab becomes =09, while inner white space
		// stays literal.
		Assert.Equal("a=3Db c=20\r\nd=09", Utility.EncodeQP("a=b c \r\nd\t", Encoding.ASCII));
		// 71 characters plus the soft-break "=" make a 72-character line; the remaining 29 follow.
		Assert.Equal(new string('x', 71) + "=\r\n" + new string('x', 29), Utility.EncodeQP(new string('x', 100), Encoding.ASCII));
	}

	[Fact]
	public void HeaderValueIsEncodedAsRfc2047Words()
	{
		// In UTF-8, ü is C3 BC and ß is C3 9F; B encoding base64-encodes those same seven bytes.
		Assert.Equal("=?utf-8?Q?Gr=C3=BC=C3=9Fe?=", Header.EncodeHeaderValue("Grüße", "utf-8", MimeEncoding.QuotedPrintable));
		Assert.Equal("=?utf-8?B?R3LDvMOfZQ==?=", Header.EncodeHeaderValue("Grüße", "utf-8", MimeEncoding.Base64));

		// 60 ü are 360 escaped characters, far beyond one 75-character word, so the value must
		// fold; the pattern also proves no word splits a ü.
		string[] lines = Header.EncodeHeaderValue(new string('ü', 60), "utf-8", MimeEncoding.QuotedPrintable).Split("\r\n");
		Assert.True(lines.Length > 1);
		Assert.All(lines, line => Assert.Matches("^\t?=\\?utf-8\\?Q\\?(=C3=BC)+\\?=$", line));
		Assert.All(lines, line => Assert.True(line.TrimStart('\t').Length <= 75));
	}

	[Fact]
	public void EmailDateZoneNamesMatchTheirOffsets()
	{
		DateTime utc = Utility.FromEmailDate("Thu, 1 Jan 2026 10:00:00 +0000");
		DateTime est = Utility.FromEmailDate("Thu, 1 Jan 2026 10:00:00 EST");
		Assert.Equal(utc, Utility.FromEmailDate("Thu, 1 Jan 2026 10:00:00 GMT"));
		// EST is five hours behind UTC, so 10:00 EST is 15:00 UTC, the same instant as -0500.
		Assert.Equal(utc.AddHours(5), est);
		Assert.Equal(est, Utility.FromEmailDate("Thu, 1 Jan 2026 10:00:00 -0500"));
	}

	[Fact]
	public void AddressIsAddedFoundAndRemovedByAddress()
	{
		AddressCollection addresses = new AddressCollection();
		addresses.Add("a@b.example", "A");
		Assert.True(addresses.Contains("a@b.example"));
		Assert.Equal(0, addresses.IndexOf("a@b.example"));
		addresses.Remove("a@b.example");
		Assert.Equal(0, addresses.Count);
	}

	[Fact]
	public void AddressListsSplitOnlyAtCommasOutsideQuotesAndBrackets()
	{
		// The comma inside the quoted display name does not split the list.
		Assert.Equal(2, AddressCollection.Parse("\"Doe, John\" <j@x.example>, b@y.example").Count);
		// The comma within angle brackets is kept, entries are trimmed and the empty entry between
		// ",," is dropped.
		Assert.Equal(new[] { "<a,b@x.example>", "c@y.example" }, MimeUtility.splitEmailAddresses(" <a,b@x.example> ,, c@y.example"));
	}

	[Fact]
	public void FoldedValuesSplitAtCrlfOnly()
	{
		// A lone \n does not split, and the trailing CRLF leaves an empty last element.
		Assert.Equal(new[] { "a\nb", "\tc", "" }, MimeUtility.splitHeaders("a\nb\r\n\tc\r\n"));
	}
}
