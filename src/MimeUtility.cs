using System;
using System.Collections;
using System.IO;
using System.Text;
using aspNetMime;

/// <summary>
/// File, stream and text helpers shared by the parts, headers, addresses and the reader.
/// </summary>
internal static class MimeUtility
{
	/// <summary>
	/// Characters that may not stand in a file name.
	/// </summary>
	internal static readonly char[] InvalidPathChars = Path.GetInvalidFileNameChars();

	// Pairs of file extension and content type; the first pair of a type gives its extension.
	private static readonly string[] MimeTypes = {
		".txt", "text/plain",
		".html", "text/html",
		".htm", "text/html",
		".xml", "text/xml",
		".gif", "image/gif",
		".jpg", "image/jpeg",
		".jpeg", "image/jpeg",
		".png", "image/png",
		".bmp", "image/bmp",
		".pdf", "application/pdf",
		".zip", "application/zip",
		".eml", "message/rfc822"
	};

	/// <summary>
	/// Returns the index of the first occurrence of marker in array at or after offset, or -1.
	/// </summary>
	internal static int IndexOf(byte[] array, byte[] marker, int offset)
	{
		int index = new ReadOnlySpan<byte>(array, offset, array.Length - offset).IndexOf(marker);
		return (index < 0) ? -1 : index + offset;
	}

	internal static byte[] ReadBinaryFile(string path)
	{
		return File.ReadAllBytes(path);
	}

	internal static byte[] GetStreamBytes(Stream stream)
	{
		MemoryStream data = new MemoryStream();
		stream.CopyTo(data);
		return data.ToArray();
	}

	/// <summary>
	/// Throws ArgumentNullException when value is null or empty.
	/// </summary>
	internal static void CheckForNonZeroLengthString(string name, string value)
	{
		if (value == null || value.Length == 0)
			throw new ArgumentNullException(name);
	}

	/// <summary>
	/// Returns the name after the last slash or backslash; null stays null.
	/// </summary>
	internal static string GetFilenameWithoutDirectory(string name)
	{
		if (name == null)
			return null;
		return name.Substring(name.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
	}

	/// <summary>
	/// Returns the Content-Transfer-Encoding word of a MimeEncoding.
	/// </summary>
	internal static string GetTransferEncodingName(MimeEncoding encoding)
	{
		if (encoding == MimeEncoding.Base64)
			return "base64";
		else if (encoding == MimeEncoding.QuotedPrintable)
			return "quoted-printable";
		return "7bit";
	}

	/// <summary>
	/// Returns the content type of a file name's extension, or application/octet-stream.
	/// </summary>
	internal static string GetMimeMappedTypeFromFile(string name)
	{
		string extension = Path.GetExtension(name).ToLower();
		for (int i = 0; i < MimeTypes.Length; i += 2)
		{
			if (MimeTypes[i] == extension)
				return MimeTypes[i + 1];
		}
		return "application/octet-stream";
	}

	/// <summary>
	/// Returns the file extension of a content type, or an empty string when it is not known.
	/// </summary>
	internal static string GetFileExtensionFromMimeMappedType(string type)
	{
		if (type != null)
		{
			type = type.Trim().ToLower();
			for (int i = 0; i < MimeTypes.Length; i += 2)
			{
				if (MimeTypes[i + 1] == type)
					return MimeTypes[i];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Trims a time zone and turns the RFC 822 zone names into "+HHMM" or "-HHMM".
	/// </summary>
	internal static string CleanTimeZone(string zone)
	{
		zone = zone.Trim();
		switch (zone.ToUpper())
		{
			case "UT":
			case "GMT":
			case "Z":
				return "+0000";
			case "EDT":
				return "-0400";
			case "EST":
			case "CDT":
				return "-0500";
			case "CST":
			case "MDT":
				return "-0600";
			case "MST":
			case "PDT":
				return "-0700";
			case "PST":
				return "-0800";
		}
		return zone;
	}

	/// <summary>
	/// Encodes data as base64 in lines of 76 characters.
	/// </summary>
	internal static string EncodeBase64(byte[] data)
	{
		return Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks);
	}

	/// <summary>
	/// Encodes text as quoted-printable (RFC 2045). CRLF stays a line break; "=", bytes outside
	/// printable ASCII and white space at the end of a line become "=XX"; a soft line break "="
	/// keeps every line within maxLineLength characters.
	/// </summary>
	internal static string EncodeQP(string text, Encoding encoding, int maxLineLength)
	{
		byte[] bytes = encoding.GetBytes(text);
		StringBuilder result = new StringBuilder();
		int lineLength = 0;
		for (int i = 0; i < bytes.Length; i++)
		{
			byte b = bytes[i];
			if (b == '\r' && i + 1 < bytes.Length && bytes[i + 1] == '\n')
			{
				result.Append("\r\n");
				lineLength = 0;
				i++;
				continue;
			}

			bool lineEnds = (i + 1 == bytes.Length) ||
				(bytes[i + 1] == '\r' && i + 2 < bytes.Length && bytes[i + 2] == '\n');
			string token;
			if ((b >= 33 && b <= 126 && b != '=') || ((b == ' ' || b == '\t') && !lineEnds))
				token = ((char)b).ToString();
			else
				token = "=" + b.ToString("X2");

			// One character is kept free for the "=" of a soft line break.
			if (lineLength + token.Length > maxLineLength - 1)
			{
				result.Append("=\r\n");
				lineLength = 0;
			}
			result.Append(token);
			lineLength += token.Length;
		}
		return result.ToString();
	}

	/// <summary>
	/// Splits text into its CRLF lines.
	/// </summary>
	internal static string[] splitHeaders(string text)
	{
		return text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
	}

	/// <summary>
	/// Splits a list of addresses at the commas that stand outside quotes and angle brackets.
	/// Entries are trimmed and empty ones dropped.
	/// </summary>
	internal static string[] splitEmailAddresses(string text)
	{
		ArrayList addresses = new ArrayList();
		bool quoted = false;
		int angle = 0;
		int start = 0;
		for (int i = 0; i <= text.Length; i++)
		{
			if (i == text.Length || (text[i] == ',' && !quoted && angle == 0))
			{
				string address = text.Substring(start, i - start).Trim();
				if (address.Length > 0)
					addresses.Add(address);
				start = i + 1;
			}
			else if (text[i] == '"')
				quoted = !quoted;
			else if (text[i] == '<' && !quoted)
				angle++;
			else if (text[i] == '>' && !quoted && angle > 0)
				angle--;
		}
		return (string[])addresses.ToArray(typeof(string));
	}

	/// <summary>
	/// Encodes a header value as RFC 2047 encoded words, Q or B, of at most 75 characters each;
	/// the words are folded onto new lines that start with foldWhitespace.
	/// </summary>
	internal static string EncodeHeaderValue(string value, string charSet, MimeEncoding encoding, char foldWhitespace)
	{
		if (value == null || value.Length == 0 || encoding == MimeEncoding.None)
			return value;

		Encoding textEncoding = Utility.GetEncoding(charSet);
		string prefix = "=?" + charSet + (encoding == MimeEncoding.Base64 ? "?B?" : "?Q?");
		int room = 75 - prefix.Length - 2;
		ArrayList words = new ArrayList();
		string chunk = string.Empty;
		for (int i = 0; i < value.Length; )
		{
			// A surrogate pair is never cut between two words.
			int count = char.IsSurrogatePair(value, i) ? 2 : 1;
			string piece = value.Substring(i, count);
			if (chunk.Length > 0 && EncodeWord(chunk + piece, textEncoding, encoding).Length > room)
			{
				words.Add(prefix + EncodeWord(chunk, textEncoding, encoding) + "?=");
				chunk = string.Empty;
			}
			chunk += piece;
			i += count;
		}
		words.Add(prefix + EncodeWord(chunk, textEncoding, encoding) + "?=");
		return string.Join("\r\n" + foldWhitespace, (string[])words.ToArray(typeof(string)));
	}

	private static string EncodeWord(string text, Encoding textEncoding, MimeEncoding encoding)
	{
		byte[] bytes = textEncoding.GetBytes(text);
		if (encoding == MimeEncoding.Base64)
			return Convert.ToBase64String(bytes);

		StringBuilder word = new StringBuilder();
		foreach (byte b in bytes)
		{
			if (b == ' ')
				word.Append('_');
			else if ((b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || "!*+-/".IndexOf((char)b) > -1)
				word.Append((char)b);
			else
				word.Append('=').Append(b.ToString("X2"));
		}
		return word.ToString();
	}
}
