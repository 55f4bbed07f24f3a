using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace aspNetMime
{
	#region MimeReader
	/// <summary>
	/// Performs the actual reading of a MIME message.
	/// </summary>
	public class MimeReader
	{
		#region reader instance
		private global::MimeReader reader;
		private ArrayList _boundaryList;
		private Encoding _encoding;
		#endregion

		#region Encoding
		/// <summary>
		/// Gets/Sets the encoding used to read the stream and data.
		/// </summary>
		public Encoding Encoding
		{
			get { return _encoding;	}
			set { _encoding = value; }
		}
		#endregion

		#region MimeReader()
		/// <summary>
		/// <see cref="MimeReader()"/>
		/// </summary>
		public MimeReader()
		{
			// Encoding.Default is the system ANSI code page, so the default decoding depends on
			// the machine it runs on. Set Encoding before calling any Load method for it to take
			// effect.
			_encoding = Encoding.Default;
			_boundaryList = new ArrayList();
		}
		#endregion

		#region MimeReader(string)
		/// <summary>
		/// Initializes a new instance of the MimeReader class from a file.
		/// </summary>
		/// <param name="path">The path of the file to load.</param>
		public MimeReader(string path) : this()
		{
			LoadFile(path);
		}
		#endregion

		#region MimeReader(Stream)
		/// <summary>
		/// Initializes a new instance of the MimeReader class from a stream.
		/// </summary>
		/// <param name="stream">The stream to load.</param>
		public MimeReader(Stream stream) : this()
		{
			LoadStream(stream);
		}
		#endregion

		#region MimeReader(binary)
		/// <summary>
		/// Initializes a new instance of the MimeReader class from a binary.
		/// </summary>
		/// <param name="data">The binary path to load.</param>
		public MimeReader(byte[] data) : this()
		{
			LoadBinary(data);
		}
		#endregion

		#region LoadFile(string)
		/// <summary>
		/// Loads an email message from a file.
		/// </summary>
		/// <param name="path">The path of the file to load.</param>
		public void LoadFile(string path)
		{
			// An empty or whitespace-only path is reported the same way as a null path.
			if(path==null || path.Trim().Length==0)
				throw new ArgumentNullException("path");
			LoadStream(File.OpenRead(path));
		}
		#endregion

		#region LoadStream(Stream)
		/// <summary>
		/// Loads an email message from the specified stream.
		/// </summary>
		/// <param name="stream">The stream to load.</param>
		public void LoadStream(Stream stream)
		{
			// Each load replaces the underlying reader but keeps _boundaryList. Nothing is read
			// until ReadPart is called.
			reader = new global::MimeReader(stream, _encoding);
		}
		#endregion

		#region LoadBinary(binary)
		/// <summary>
		/// Loads an email message from the specified binary.
		/// </summary>
		/// <param name="data">The binary data to load.</param>
		public void LoadBinary(byte[] data)
		{
			if(data==null || data.Length==0)
				throw new ArgumentNullException("data");
			LoadStream(new MemoryStream(data));
		} 
		#endregion

		#region MimePart ReadPart()
		/// <summary>
		/// Reads the next part of this message. 
		/// </summary>
		/// <remarks>This is a "low level" method to parse MIME messages. 
		/// The MimeMessage class has higher level methods for parsing MIME 
		/// messages.
		/// </remarks>
		/// <returns>The mime part that represents the next part,
		/// or null if there are no more parts.</returns>
		public MimePart ReadPart()
		{
			// A null return means no stream has been loaded yet or the stream is exhausted.
			// Callers loop until null.
			if(reader==null || reader.Peek()==-1)
				return null;
			MimePart thisPart = new MimePart();
			global::MimeReader.ReadHeaders(reader, thisPart.Headers);
			// A part whose headers run to the end of the stream is returned without a body.
			if(reader.Peek()==-1)
				return thisPart;
			if(thisPart.IsMultiPart())
			{
				// Each multipart part pushes its boundary onto the front of _boundaryList, so
				// index 0 always holds the innermost open boundary. Later calls for child parts
				// read their bodies up to this boundary and pop it when its closing "--" marker is
				// seen.
				string boundary = thisPart.Headers[HeaderNames.ContentType].HeaderParameters[ParameterNames.Boundary];
				_boundaryList.Insert(0,boundary);
				string totalBoundary="--" + boundary;
				string nextLine=reader.ReadLine();
				StringBuilder preambleText = new StringBuilder();
				while(nextLine!=null)
				{
					// Any line that begins with "--" plus the boundary ends the preamble,
					// including the closing "--boundary--" form. The matched line is consumed and
					// not kept in the preamble.
					if(nextLine.StartsWith(totalBoundary))
						break;
					// ReadLine strips the line ending, so CRLF is appended back to every line. A
					// two-line preamble "a", "b" becomes "a\r\nb\r\n".
					preambleText.Append(nextLine);
					preambleText.Append("\r\n");
					nextLine=reader.ReadLine();
				}
				thisPart.Preamble = preambleText.ToString();
				preambleText = null;
			}
			else if(_boundaryList.Count>0)
			{
				//we are on the child of a multipart header, so get the parent boundary
				string boundary = "--" + _boundaryList[0].ToString();
				// The boundary is searched as raw ASCII bytes so the body can be cut before any
				// charset decoding. The body bytes are decoded afterwards with the part's own
				// charset.
				byte[] byteData = Encoding.ASCII.GetBytes(boundary);
				byte[] bodyBytes = reader.ReadUntil(byteData);
				string bodyText = GetString(thisPart,bodyBytes);
				thisPart.RawText=bodyText;
				bodyText=null;
				//check if we have a "--" at the end of the boundary, which means the multiparts

				//have ended.
				string nextLine = reader.ReadLine();
				// The text is compared against "--boundary--". When it matches, the innermost
				// multipart is closed and its boundary is popped.
				if(nextLine!=null && nextLine.StartsWith(boundary+"--"))
				{
					_boundaryList.RemoveAt(0);
					// When no outer multipart remains, one line after the closing marker is
					// skipped. When an outer multipart remains, lines are discarded up to the
					// parent's next boundary line, so the next ReadPart call starts on that part's
					// headers.
					if(_boundaryList.Count==0)
						reader.SkipOneLineForMultiPartEnding();
					else
					{
						boundary = "--" + _boundaryList[0].ToString();
						nextLine=reader.ReadLine();					
						while(nextLine!=null)
						{
							if(nextLine.StartsWith(boundary))
								break;
							else
								nextLine=reader.ReadLine();
						}
					}
				}
			}
			else
				thisPart.Load(reader);

			return thisPart;
		}
		#endregion

		#region GetString(text, encoding)
		/// <summary>
		/// Gets a string from a byte array, using the encoding specified by the part
		/// if the part does not include an encoding, then the reader's encoding is used.
		/// </summary>
		/// <param name="e">The mimepart</param>
		/// <param name="data">the binary data of the string</param>
		/// <returns>The encoded string</returns>
		private string GetString(MimePart e, byte[] data)
		{
			Encoding useEncoding = _encoding;
			// An unknown or unsupported CharSet name makes GetEncoding throw. In that case the
			// reader-wide encoding is used instead.
			if(e!=null && e.CharSet!=null)
			{
				try
				{
					useEncoding = Encoding.GetEncoding(e.CharSet);
				}
				catch
				{
					useEncoding = _encoding;
				}
			}
			return useEncoding.GetString(data);
		}
		#endregion
	}
	#endregion

	#region Utility class
	/// <summary>
	/// Provides utility methods for decoding and encoding strings.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class Utility
	{
		#region DecodeQP(string, charSet)
		/// <summary>
		/// Decodes a string that has been encoded using quoted-printable encoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="charSet">The character set to use when decoding.</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode, string charSet)
		{
			Encoding encoding = GetEncoding(charSet);
			return Utility.DecodeQP(stringToDecode, encoding);
		}
		#endregion

		#region DecodeQP(string, charSet, bool)
		/// <summary>
		/// Decodes a string that has been encoded using quoted-printable encoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="charSet">The character set to use when decoding.</param>
		/// <param name="ignoreCase">Indicates if the decoding should be case insensitive.</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode, string charSet, bool ignoreCase)
		{
			Encoding encoding = GetEncoding(charSet);
			return Utility.DecodeQP(stringToDecode, encoding, ignoreCase);
		}
		#endregion

		#region DecodeQP(string, encoding)
		/// <summary>
		/// Decodes a string that has been encoded using quoted-printable encoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="encoding">The encoding to use to decode the string.</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode, Encoding encoding)
		{
			return DecodeQP(stringToDecode, encoding, false);
		}
		#endregion

		#region DecodeQP(string, encoding, bool)
		/// <summary>
		/// Decodes a string that has been encoded using quoted-printable encoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="encoding">The encoding to use to decode the string.</param>
		/// <param name="ignoreCase">Indicates if the decoding should be case insensitive.</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode, Encoding encoding, bool ignoreCase)
		{
			byte[] buffer = new byte[1];
			RegexOptions regexOptions = RegexOptions.None;
			if(ignoreCase == true)
			{
				regexOptions = RegexOptions.IgnoreCase;
			}
			Regex hexPair = new Regex("[0-9 A-F]{2}", regexOptions);
			// Soft line breaks ("=" at the end of a line) are removed first, so wrapped lines are
			// joined before escapes are decoded. CRLF is replaced before the bare CR and LF forms,
			// so "=\r\n" is not left behind as a stray "\n".
			stringToDecode = stringToDecode.Replace("=\r\n", string.Empty);
			stringToDecode = stringToDecode.Replace("=\r", string.Empty);
			stringToDecode = stringToDecode.Replace("=\n", string.Empty);
			int iLen = stringToDecode.Length;
			MemoryStream stream = new MemoryStream();
			int iLoopIndex;
			for(iLoopIndex = 0; iLoopIndex < iLen; iLoopIndex++)
			{
				// An "=" needs two following characters to count as an escape. A trailing "=" or
				// "=X" near the end is copied through as literal text.
				if(stringToDecode[iLoopIndex] == '=' && iLoopIndex + 3 <= iLen)
				{
					string sInt = stringToDecode.Substring(iLoopIndex + 1, 2);
					if(hexPair.IsMatch(sInt))
					{
						// "=3D" yields byte 0x3D. Bytes are collected first and decoded with the
						// encoding at the end, so multi-byte sequences such as UTF-8 "=C3=A9" form
						// one character.
						buffer[0] = Convert.ToByte(sInt, 16);
						stream.WriteByte(buffer[0]);
					}
					// The two hex characters are skipped even when they fail the pattern. In that
					// case nothing is written for the "=" and those two characters.
					iLoopIndex += 2;
				}
				else
				{
					try
					{
						// Each character is narrowed to its low byte with an unchecked cast.
						// Characters above 0xFF therefore lose their high bits.
						stream.WriteByte((byte)stringToDecode[iLoopIndex]);
					}
					catch
					{
					}
				}
			}
			return encoding.GetString(stream.ToArray());
		}
		#endregion

		#region DecodeQP(string)
		/// <summary>
		/// Decodes a string encoded using quoted-printable encoding.  Uses UTF8 as the
		/// default character set.
		/// </summary>
		/// <param name="stringToDecode">The string to decode</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode)
		{
			return DecodeQP(stringToDecode,Encoding.UTF8);
		}
		#endregion

		#region DecodeQP(string, bool)
		/// <summary>
		/// Decodes a string encoded using quoted-printable encoding.  Uses UTF8 as the
		/// default character set.
		/// </summary>
		/// <param name="stringToDecode">The string to decode</param>
		/// <param name="ignoreCase">Indicates that string matches should not be case sensitive.</param>
		/// <returns>The decoded string.</returns>
		public static string DecodeQP(string stringToDecode, bool ignoreCase)
		{
			return DecodeQP(stringToDecode,Encoding.UTF8,ignoreCase);
		}
		#endregion	
		
		#region DecodeBase64(string)
		/// <summary>
		/// Decodes a string encoded using base64 encoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode into a binary array.</param>
		/// <returns>The decoded string.</returns>
		public static byte[] DecodeBase64(string stringToDecode)
		{
			byte[] decodedBytes = null;

			if(stringToDecode!=null)
			{
				// Only CRLF pairs are removed before decoding. Bare LF line breaks are left for
				// Convert.FromBase64String to skip as whitespace.
				stringToDecode=stringToDecode.Replace("\r\n",string.Empty).Trim();
				if(stringToDecode.EndsWith("===="))
					stringToDecode = stringToDecode.Substring(0,stringToDecode.Length-4);
				try
				{
					decodedBytes = Convert.FromBase64String(stringToDecode);
				}
				catch
				{
					//this happens when we know we have some encoded chars outside
					//of the set for base 64, and Convert.FromBase64String fails.
					//this code makes a decoded string that has already been
					//erased of "illegal" characters.
					try
					{
						decodedBytes = MicroDecodeBase64(stringToDecode);
					}
					catch(Exception ex)
					{
						throw new Exception("Error decoding base64 string - " + ex.ToString() + "\r\n" + stringToDecode);
					}
				}
			}
			return decodedBytes;
		}
		#endregion

		#region MicroDecodeBase64
		/// <summary>
		/// Tries to decode the stringToDecode by only sending decodable "chunks" to the
		/// convert object.
		/// </summary>
		/// <param name="stringToDecode">The string to decode from base 64.</param>
		/// <returns>The decoded string bytes.</returns>
		private static byte[] MicroDecodeBase64(string stringToDecode)
		{
			MemoryStream ms = new MemoryStream();
			//base64 length must be a multiple of 4
			int lenMod = stringToDecode.Length % 4;
			if(lenMod > 0)
			{
				// The input is padded to a multiple of four so it can be cut into exact
				// 4-character groups. A 10-character input gets "==" appended and is decoded as 3
				// groups.
				string addTrail = new string('=',4-lenMod);
				stringToDecode += addTrail;
			}
			for(int i = 0; i < stringToDecode.Length; i+=4)
			{
				string dChunk = stringToDecode.Substring(i,4);
				try
				{
					// Each 4-character group decodes to at most 3 bytes on its own. Groups that
					// fail to decode are dropped and the rest are kept, so the output can be
					// shorter than expected.
					byte[] part = Convert.FromBase64String(dChunk);
					ms.Write(part,0,part.Length);
				}
				catch
				{
				}
			}
			return ms.ToArray();
		}
		#endregion

		#region FromBase64String(string)
		/// <summary>
		/// Decodes a string encoded using base64 encoding.  Default encoding UTF8;
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <returns>The decoded string.</returns>
		public static string FromBase64String(string stringToDecode)
		{
			return FromBase64String(stringToDecode,Encoding.UTF8);
		}
		#endregion

		#region FromBase64String(string, charSet)
		/// <summary>
		/// Decodes a string encoded using base64 encoding. Uses the specified
		/// charSet to create an Encoding instance to perform the final decoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="charSet">The character set used by the string to decode.</param>
		/// <returns>The decoded string.</returns>
		public static string FromBase64String(string stringToDecode, string charSet)
		{
			Encoding encoding = GetEncoding(charSet);
			return FromBase64String(stringToDecode,encoding);
		}
		#endregion

		#region FromBase64String(string, Encoding)
		/// <summary>
		/// Decodes a string encoded using base64 encoding. Uses the specified
		/// encoding to perform the final decoding.
		/// </summary>
		/// <param name="stringToDecode">The string to decode.</param>
		/// <param name="encoding">The encoding to use when decoding the bytes into a string.</param>
		/// <returns>The decoded string.</returns>
		public static string FromBase64String(string stringToDecode, Encoding encoding)
		{
			if(stringToDecode==null)
				return null;
			// DecodeBase64 can return an empty array. It throws when even the group-by-group
			// decode fails.
			byte[] bytes = Utility.DecodeBase64(stringToDecode);
			return encoding.GetString(bytes);
		}
		#endregion

		#region FromEmailDate(string)
		/// <summary>
		/// Analyzes a date string in RFC822 format and returns the DateTime value.
		/// </summary>
		/// <param name="emailDate">The string containing a date encoded in RFC822 format.</param>
		/// <returns>A datetime value.</returns>
		public static DateTime FromEmailDate(string emailDate)
		{
			return FromEmailDate(emailDate,TimeSpan.Zero);
		}
		#endregion

		#region FromEmailDate(string, TimeSpan)
		/// <summary>
		/// Analyzes a date string in RFC822 format and returns the DateTime value.
		/// </summary>
		/// <param name="emailDate">The string containing a date encoded in RFC822 format.</param>
		/// <param name="dateTimeOffset">Optional time offset to add to date part.</param>
		/// <returns>A datetime value.</returns>
		public static DateTime FromEmailDate(string emailDate, TimeSpan dateTimeOffset)
		{
			DateTime dtOut;
			emailDate = emailDate.Trim();
			emailDate = RemoveComments(emailDate);
			// The date is split at its last space. Everything after that space is taken as the
			// zone, and everything before it is the date and time passed to DateTime.Parse.
			int indexOf = emailDate.LastIndexOf(" ");
			if(indexOf > 0)
			{
				// The zone text still starts with the space here. CleanTimeZone is expected to
				// turn it into the 5-character "+HHMM" or "-HHMM" form that HandleTimeChange
				// checks for.
				string timeChange = MimeUtility.CleanTimeZone(emailDate.Substring(indexOf));
				string dPart = emailDate.Substring(0,indexOf);
				try
				{
					dtOut = DateTime.Parse(dPart);
				}
				catch(Exception err1)
				{
					DateTime dtOut2 = DateTime.MinValue;
					try
					{
						// The fallback parses the whole string, zone included. ParseDateSplit
						// ignores any token that does not look like a time, month, day or year.
						dtOut2 = ParseDateSplit(emailDate);
					}
					catch(Exception err2)
					{
						throw new MimeException("Error parsing date - " + err2.Message + " " + err1.Message);
					}
					if(dtOut2==DateTime.MinValue)
					{
						throw new MimeException("Error parsing date - Input String: " + dPart + " - " + err1.Message);
					}
					else
						dtOut = dtOut2;
				}
				// The order of steps matters. First the sender's zone is subtracted to reach UTC,
				// and then the local whole-hour offset is added. For example, 10:00 +0200 becomes
				// 08:00 UTC, which is 09:00 on a +1 machine.
				dtOut = HandleTimeChange(timeChange, dtOut);
				int tz = TimeZoneOffset();
				dtOut = dtOut.AddHours(tz);
			}
			else
			{
				// A string with no space past the first character cannot carry a zone, so it is
				// rejected here.
				throw new MimeException("Error parsing date - no timezone offset.");
			}
			// The caller's offset is applied last, after the conversion to local time.
			if(dateTimeOffset!=TimeSpan.Zero)
				dtOut = dtOut.Add(dateTimeOffset);
			return dtOut;
		}
		#endregion

		#region GetEncoding
		/// <summary>
		/// Gets an encoding that matches the specified character set.
		/// </summary>
		/// <param name="charSet">The character set to use to get the encoding.</param>
		/// <returns>An encoding either UTF8 if the character set was invalid, or the
		/// encoding that pertains to the character set.</returns>
		public static Encoding GetEncoding(string charSet)
		{
			// UTF-8 is returned when charSet is null or unknown. Any exception from
			// Encoding.GetEncoding is swallowed.
			Encoding encoding = Encoding.UTF8;
			try
			{
				encoding = Encoding.GetEncoding(charSet);
			}
			catch
			{
			}
			return encoding;
		}
		#endregion

		#region ConvertHtmlToText
		/// <summary>
		/// Converts a string containing HTML content into a plain text string.
		/// </summary>
		/// <param name="htmlContent">The string containing the HTML data to convert.</param>
		/// <returns>A string with HTML markup removed.</returns>
		public static string ConvertHtmlToText(string htmlContent)
		{
			return (HtmlUnescaper.Unescape(htmlContent));
		}
		#endregion

		#region EncodeBase64(binary)
		/// <summary>
		/// Encodes a binary array into base 64.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <returns>A base 64 encoded string.</returns>
		public static string EncodeBase64(byte[] data)
		{
			return (MimeUtility.EncodeBase64(data));
		}
		#endregion

		#region EncodeBase64(string, charset)
		/// <summary>
		/// Encodes a string into base 64 using the specified encoding.
		/// </summary>
		/// <param name="text">The string to encode.</param>
		/// <param name="charSet">The character set to use.</param>
		/// <returns>A base 64 encoded string.</returns>
		public static string EncodeBase64(string text, string charSet)
		{
			return EncodeBase64(text,GetEncoding(charSet));
		}
		#endregion

		#region EncodeBase64(string, encoding)
		/// <summary>
		/// Encodes a string into base 64 using the specified encoding.
		/// </summary>
		/// <param name="text">The string to encode.</param>
		/// <param name="encoding">The encoding to use to encode the string.</param>
		/// <returns>A base 64 encoded string.</returns>
		public static string EncodeBase64(string text, Encoding encoding)
		{
			// A null encoding falls back to the system ANSI code page, not to UTF-8.
			if(encoding==null)
				encoding = Encoding.Default;
			byte[] buffer = encoding.GetBytes(text);
			return MimeUtility.EncodeBase64(buffer);
		}
		#endregion

		#region EncodeQP(string, charset)
		/// <summary>
		/// Encodes a string in quoted-printable format using the specified encoding.
		/// </summary>
		/// <param name="text">The string to encode.</param>
		/// <param name="charSet">The character set to use.</param>
		/// <returns>A string encoded in quoted-printable format.</returns>
		public static string EncodeQP(string text, string charSet)
		{
			Encoding encoding = GetEncoding(charSet);
			// Encoding by charset name wraps lines at 76 characters, while the Encoding overload
			// wraps at 72.
			return MimeUtility.EncodeQP(text,encoding,76);
		}
		#endregion

		#region EncodeQP(string, encoding)
		/// <summary>
		/// Encodes a string in quoted-printable format using the specified encoding.
		/// </summary>
		/// <param name="text">The string to encode.</param>
		/// <param name="encoding">The encoding to use to encode the string.</param>
		/// <returns>A string encoded in quoted-printable format.</returns>
		public static string EncodeQP(string text, Encoding encoding)
		{
			int maxLineLength = 72;
			return MimeUtility.EncodeQP(text,encoding,maxLineLength);
		}
		#endregion

		#region TimeZoneOffset
		/// <summary>
		/// Returns the offset of the current time zone in an integer
		/// representation of the hours.
		/// </summary>
		/// <returns>The time zone offset as an integer (hours).</returns>
		private static int TimeZoneOffset()
		{
			TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
			TimeSpan offset = currentTimeZone.GetUtcOffset(DateTime.Now);
			// Only the whole-hour component is kept. An offset of +5:30 yields 5.
			return offset.Hours;
		}
		#endregion

		#region HandleTimeChange
		/// <summary>
		/// Makes an adjustment to the date's hour and minute values based on the
		/// time change string (HHMM).
		/// </summary>
		/// <param name="sEmailTime">The string representing the time change as an email.</param>
		/// <param name="dateTime">Resultant date time value (adjusted).</param>
		/// <returns>An adjusted datetime value that represents the date from the email.
		/// </returns>
		private static DateTime HandleTimeChange(string sEmailTime, DateTime dateTime)
		{
			try
			{
				// Zone strings whose length is not 5 leave the time unchanged.
				if(sEmailTime.Length==5)
				{
					//make adjustment based on number of hours difference
					int modifier = -1;
					if(sEmailTime[0] == '-')
					{
						modifier = 1;
					}
					int hours = int.Parse(sEmailTime.Substring(1,2)) * modifier;
					int minutes = int.Parse(sEmailTime.Substring(3,2)) * modifier;
					dateTime = dateTime.AddMinutes(minutes);
					dateTime = dateTime.AddHours(hours);
				}
			}
			catch(Exception err)
			{
				throw new MimeException("Error handling the date/time change - " + err.Message + ".");
			}
			return dateTime;
		}
		#endregion

		#region RemoveComments
		/// <summary>
		/// Removes a parenthesis comment from the end of a dateTime string.
		/// </summary>
		/// <param name="emailDate">The email date text string.</param>
		/// <returns>The email date string with the parenthesis comment stripped
		/// from the end of the string.</returns>
		private static string RemoveComments(string emailDate)
		{
			string openParen = "(";
			string closeParen = ")";
			string retText = emailDate;
			// Adding Length - 1 (which is zero here) leaves openIndex at the position of "(", or
			// at -1 when there is none.
			int openIndex = emailDate.IndexOf(openParen) + openParen.Length - 1;
			int closeIndex = emailDate.LastIndexOf(closeParen);
			int diff = closeIndex - openIndex - 1;
			// The parentheses must enclose at least one character. Everything from the first "("
			// onward is then cut off. For example, "... +0200 (EET)" becomes "... +0200".
			if(openIndex > -1 && closeIndex > -1 && diff > 0)
			{
				retText = emailDate.Substring(0,openIndex).Trim();
			}
			return retText;
		}
		#endregion

		#region ParseDateSplit
		/// <summary>
		/// Attempts to parse a date made of whitespace separated day, month, year and time
		/// parts.  This method does not take any time zone offset, and
		/// just parses out values from the original string and recreates the datetime value.
		/// </summary>
		/// <param name="inDateString">The input string that contains the date and time</param>
		/// <returns>A DateTime value representing the supplied date.</returns>
		private static DateTime ParseDateSplit(string inDateString)
		{
			// Splitting on single whitespace characters yields empty entries for runs of spaces.
			// Those entries match none of the tests and are ignored.
			string[] arDateParts = System.Text.RegularExpressions.Regex.Split(inDateString,"\\s");
			string sTime = string.Empty;
			string sMonth = string.Empty;
			string sDay = string.Empty;
			string sYear = string.Empty;
			string sMonthHolder = string.Empty;
			for(int iLoop = 0; iLoop < arDateParts.Length; iLoop++)
			{
				string value = arDateParts[iLoop];
				// The tests run in a fixed order and each slot is filled only once. A two-digit
				// token is taken as the day before the year is considered, and only the first
				// matching token wins each slot.
				if(sTime==string.Empty && IsTimeString(value))
				{
					sTime = value;
				}
				else if(sMonth==string.Empty && IsMonthString(value.ToLower(),out sMonthHolder))
				{
					sMonth = sMonthHolder;
				}
				else if(sDay==string.Empty && IsDayString(value))
				{
					sDay = value;
				}
				else if(sYear==string.Empty && IsYearString(value))
				{
					sYear = value;
				}
			}
			DateTime dtOut;
			try
			{
				// With the argument order (time, month, year, day), this produces "year/month/day
				// time", such as "2008/01/15 10:00:00". That form avoids culture-dependent
				// day/month ordering.
				string dateFormat = "{2}/{1}/{3} {0}";
				string dateText = string.Format(dateFormat,sTime,sMonth,sYear,sDay);
				dtOut = DateTime.Parse(dateText);
			}
			catch(Exception err)
			{
				throw new MimeException("An error occurred parsing the inDateString - " + err.Message + ".");
			}
			return dtOut;
		}
		#endregion

		#region IsTimeString
		/// <summary>
		/// Returns a value indicating whether or not the passed in value is
		/// a time value (hh:mm:ss).
		/// </summary>
		/// <param name="str">The string to test.</param>
		/// <returns>True if the value is a time value, false otherwise.</returns>
		private static bool IsTimeString(string str)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(str,"\\d\\d:\\d\\d:\\d\\d");
		}
		#endregion

		#region IsYearString
		/// <summary>
		/// Returns a value indicating whether or not the passed in string value
		/// represents a year value.
		/// </summary>
		/// <param name="value">the string value to test for a match.</param>
		/// <returns>True if value is a match, False otherwise.</returns>
		private static bool IsYearString(string value)
		{
			bool isYear = false;
			// A year needs exactly four digits, and its first two digits must be above 18. This
			// rules out values such as "1800" and numeric tokens like "0000".
			if(value.Length==4 && IsNumeric(value))
			{
				//ensure the first two digits are greater than 18 
				int year = int.Parse(value.Substring(0,2));
				if(year>18)
					isYear = true;
			}
			return isYear;
		}
		#endregion

		#region IsDayString
		/// <summary>
		/// Returns a value indicating whether or not the passed in string value
		/// represents a day value (single-double digit number).
		/// </summary>
		/// <param name="value">the string value to test for a match.</param>
		/// <returns>True if value is a match, False otherwise.</returns>
		private static bool IsDayString(string value)
		{
			bool isDay = false;
			// A day needs one or two numeric characters. Range is not checked here, so "45" passes
			// and fails later in DateTime.Parse.
			if(value.Length==1 || value.Length==2)
			{
				isDay=IsNumeric(value);
			}
			return isDay;
		}
		#endregion

		#region IsNumeric
		/// <summary>
		/// Returns a value indicating whether or not the passed in argument is numeric.
		/// Only tests for one decimal (.) in the string.
		/// </summary>
		/// <param name="str">The string to test for a numeric value.</param>
		/// <returns>True if str is numeric, false otherwise.</returns>
		private static bool IsNumeric(string str)
		{
			bool isNumeric = false;
			for(int iLoop=0; iLoop<str.Length; iLoop++)
			{
				// At most one "." is accepted. An empty string returns true, and Char.IsNumber
				// also accepts non-ASCII digits.
				if(str[iLoop]=='.')
				{
					if(isNumeric == true)
						return false;
					else
						isNumeric = true;
				}
				else if(Char.IsNumber(str[iLoop])==false)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region IsMonthString
		/// <summary>
		/// Returns a value indicating whether or not the input string
		/// is a month value.  The out string has the two digit month number
		/// placed inside of it.
		/// </summary>
		/// <param name="str">the string to test.</param>
		/// <param name="outStr">the output string.</param>
		/// <returns>True if str is a month, otherwise false.</returns>
		private static bool IsMonthString(string str, out string outStr)
		{
			bool res = false;
			outStr = string.Empty;
			// The input must already be lower case and exactly three letters. "january" does not
			// match.
			switch(str)
			{
				case "jan":
					res = true;
					outStr = "01";
					break;
				case "feb":
					res = true;
					outStr = "02";
					break;
				case "mar":
					res = true;
					outStr = "03";
					break;
				case "apr":
					res = true;
					outStr = "04";
					break;
				case "may":
					res = true;
					outStr = "05";
					break;
				case "jun":
					res = true;
					outStr = "06";
					break;
				case "jul":
					res = true;
					outStr = "07";
					break;
				case "aug":
					res = true;
					outStr = "08";
					break;
				case "sep":
					res = true;
					outStr = "09";
					break;
				case "oct":
					res = true;
					outStr = "10";
					break;
				case "nov":
					res = true;
					outStr = "11";
					break;
				case "dec":
					res = true;
					outStr = "12";
					break;
				default:
					res = false;
					outStr = string.Empty;
					break;
			}
			return res;
		}
		#endregion
	}
	#endregion

}
