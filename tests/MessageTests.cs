/*
 * Exercises parsing and output of messages and parts once past the licence check. The tests cover
 * loading from text, stream and file, cutting a multipart body at its boundary, and looking up,
 * replacing and removing headers. They also cover decoding base64 and quoted-printable content,
 * classifying parts by their headers, and saving parts to disk. Each test builds its input in
 * memory or in the folder LicensedTests gives it, so no test sees another's files.
 */
using System;
using System.IO;
using System.Text;
using aspNetMime;
using Xunit;

public class MessageTests : LicensedTests
{
	/// <summary>
	/// One header, the blank line ending the headers, then a one-line body; RawText and DecodedText
	/// keep the body's trailing CRLF, so comparisons trim it.
	/// </summary>
	private const string Text = "Subject: x\r\n\r\nHello\r\n";

	[Fact]
	public void MessageLoadsFromTextStreamAndConstructor()
	{
		MimeMessage fromText = new MimeMessage();
		fromText.LoadFromText(Text, Encoding.ASCII);
		MimeMessage fromStream = new MimeMessage();
		fromStream.LoadFromStream(new MemoryStream(Encoding.ASCII.GetBytes(Text)));

		foreach (MimeMessage message in new[] { fromText, fromStream, new MimeMessage(Text) })
		{
			Assert.Equal("Hello", message.RawText.TrimEnd());
			Assert.Equal("Hello", message.DecodedText().TrimEnd());
		}

		// The first 65535-byte read ends inside the two bytes of the "é"; the body still starts
		// right after the headers.
		MimeMessage large = new MimeMessage();
		// The prefix "X-Long: " is 8 bytes, and with 65526 letters that makes 65534, so the two
		// bytes of the é are the 65535th and 65536th.
		large.LoadFromText("X-Long: " + new string('a', 65526) + "é\r\n\r\nHello\r\n", Encoding.UTF8);
		Assert.Equal("Hello", large.RawText.TrimEnd());
	}

	[Fact]
	public void MultipartBodyIsCutAtItsBoundary()
	{
		MimePart part = new MimePart();
		part.ContentTypeString = "multipart/mixed";
		part.Boundary = "b";
		// The leading CRLF is the blank line ending the empty headers; only the two sections
		// between delimiters become parts, so the epilogue after --b-- does not add a third.
		part.Parse("\r\npreamble\r\n--b\r\n\r\nfirst\r\n--b\r\n\r\nsecond\r\n--b--\r\nepilogue\r\n");

		Assert.Equal("preamble\r\n", part.Preamble);
		Assert.Equal(2, part.MimeParts.Count);
		Assert.Equal("first", part.MimeParts[0].DecodedText());
		Assert.Equal("second", part.MimeParts[1].DecodedText());
		Assert.Same(part, part.MimeParts[1].Parent);
	}

	[Fact]
	public void ParsingGivesFromAnAddressListAndLeavesTheDate()
	{
		MimePart part = new MimePart();
		Header date = new Header("Date", "Tue, 1 Dec 2026 10:00:00 -0500");
		date.RawValue = date.Value;
		Header from = new Header("From", "a@example.com");
		from.RawValue = from.Value;
		part.Headers.Add(date);
		part.Headers.Add(from);
		part.Parse("\r\nbody");

		// Only the From header gets an address list, and the Date text comes out of ToString
		// exactly as given.
		Assert.Null(part.Headers["Date"].Addresses);
		Assert.Contains("Tue, 1 Dec 2026 10:00:00 -0500", part.ToString());
		Assert.NotNull(part.Headers["From"].Addresses);
	}

	[Fact]
	public void ReaderReturnsTheSinglePartThenNull()
	{
		string path = Path.Combine(dir, "m.eml");
		File.WriteAllText(path, Text);
		aspNetMime.MimeReader reader = new aspNetMime.MimeReader();
		reader.LoadFile(path);

		// The file is a single message, so the first ReadPart returns it and the next returns
		// null; LoadBinary rejects an empty array with ArgumentNullException.
		Assert.Equal("Hello", reader.ReadPart().RawText.TrimEnd());
		Assert.Null(reader.ReadPart());
		Assert.Throws<ArgumentNullException>(() => reader.LoadBinary(new byte[0]));
	}

	[Fact]
	public void Base64PartGivesBackItsBytes()
	{
		// Bytes such as 0, 255, LF and CR would be altered by any step treating the content as
		// text; Data and SaveAs must give them back exactly.
		byte[] bytes = { 0, 1, 2, 250, 255, 10, 13 };
		MimePart part = MimePart.CreateFromBinary(bytes);
		Assert.Equal(bytes, part.Data());

		string path = Path.Combine(dir, "out.bin");
		Assert.True(part.SaveAs(path));
		Assert.Equal(bytes, File.ReadAllBytes(path));
	}

	[Fact]
	public void SaveNamesTheFileAndKeepsExistingOnes()
	{
		MimePart part = MimePart.CreateFromString("hello", "us-ascii", MimeEncoding.None);
		part.MarkAsAttachment();
		part.Filename = "note.txt";
		// Save returns true when it writes note.txt, false when the file exists and overwrite is
		// not asked for, and true again with overwrite; a folder that does not exist throws
		// instead.
		Assert.True(part.Save(dir));
		Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "note.txt")));
		Assert.False(part.Save(dir));
		Assert.True(part.Save(dir, true));
		Assert.Throws<MimeException>(() => part.Save(Path.Combine(dir, "missing")));

		// With no name at all, the file gets a new name with the extension of its content type.
		MimePart image = MimePart.CreateFromBinary(new byte[] { 1 });
		image.ContentTypeString = "image/png";
		Assert.True(image.Save(dir));
		Assert.Single(Directory.GetFiles(dir, "*.png"));
	}

	[Fact]
	public void PartsAreClassifiedByTheirHeaders()
	{
		MimePart parent = new MimePart();
		parent.CharSet = "utf-8";
		MimePart child = new MimePart();
		child.ContentTypeString = "text/html";
		// ContentSubType is the text after the slash; GetCharSet falls back to us-ascii, and once
		// a parent is set it takes the parent's charset.
		Assert.Equal("html", child.ContentSubType);
		Assert.Equal("us-ascii", child.GetCharSet());
		child.Parent = parent;
		Assert.Equal("utf-8", child.GetCharSet());

		MimePart file = new MimePart();
		file.ContentTypeString = "application/pdf";
		// A non-text type counts as an attachment until a Content-ID is added; the part is then
		// embedded under the ID without its angle brackets.
		Assert.True(file.IsAttachment());
		file.ContentID = Header.ContentID("<img1@x>");
		Assert.False(file.IsAttachment());
		Assert.True(file.IsEmbedded());
		Assert.Equal("img1@x", file.EmbeddedName());
		file.MarkAsInLine();
		Assert.True(file.IsInline());
		Assert.False(file.IsImage());

		MimePart text = MimePart.CreateFromString("Hello\r\n\r\n\r\nWorld  ", "us-ascii", MimeEncoding.None);
		// The run of blank lines collapses to one line break and the trailing spaces are trimmed;
		// a length of 3 cuts the preview to three characters.
		Assert.Equal("Hello\r\nWorld", text.PreviewText());
		Assert.Equal("Hel", text.PreviewText(3));
	}

	[Fact]
	public void QuotedPrintableTextDecodesWithTheCharsetAndCaseFlag()
	{
		MimePart part = new MimePart();
		part.CharSet = "utf-8";
		part.ContentTransferEncoding = Header.ContentTransferEncoding("quoted-printable");
		part.RawText = "caf=c3=a9";
		// The escapes =c3=a9 are the UTF-8 bytes of é; only the call passing true returns café.
		Assert.Equal("café", part.DecodedText(true));
		Assert.NotEqual("café", part.DecodedText());
	}

	[Fact]
	public void HeadersAreFoundInAnyCaseReplacedAndRemoved()
	{
		HeaderCollection headers = new HeaderCollection();
		headers.Add(new Header("Content-Type", "text/plain"));
		// Header names match in any case, and GetHeader finds a parameter whatever the case of its
		// name.
		headers["CONTENT-TYPE"].HeaderParameters["charset"] = "utf-8";
		Assert.Equal("utf-8", headers.GetHeader("content-type", "CharSet"));

		// Assigning through the indexer replaces the existing header rather than adding a second
		// one; assigning null removes it.
		headers["content-type"] = new Header("Content-Type", "text/html");
		Assert.Equal(1, headers.Count);
		Assert.Equal("text/html", headers[0].Value);

		headers["content-type"] = null;
		Assert.Equal(0, headers.Count);
		Assert.Null(headers.GetHeader("content-type", "charset"));
	}
}
