using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Web;

namespace aspNetMime
{
	/// <summary>
	/// Mime header element.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class Header
	{
		#region fields...
		/// <summary>
		/// Name of the header
		/// </summary>
		protected string headerName;

		/// <summary>
		/// Simple value of the header
		/// </summary>
		protected string headerValue;
	
		/// <summary>
		/// Any parameters which are available in header value, such as:
		/// name in Content-Type header or boundary.
		/// </summary>
		protected NameValueCollection parameters;

		/// <summary>
		/// Collection of addresses
		/// </summary>
		private AddressCollection addresses;

		private string rawValue;
		private string charSet;

		#endregion

		#region properties...
		/// <summary>
		/// Get the <see cref="AddressCollection">AddressCollection</see> object.
		/// </summary>
		public AddressCollection Addresses
		{
			get {return addresses;}
			set {addresses = value;}
		}

		/// <summary>
		/// Character set for this mime header.
		/// </summary>
		public string CharSet
		{
			get {return charSet;}
			set {charSet = value;}
		}


		/// <summary>
		/// Gets the additional parameters for the header.
		/// </summary>
		/// <remarks>
		/// Additinal parameters are defined behind the header value. For example
		/// <c>boundary</c> and/or <c>charset</c> parameter of the Content-Type header.
		/// </remarks>
		public NameValueCollection HeaderParameters
		{
			get {return parameters;}
		}

		
		/// <summary>
		/// Gets or sets the <see cref="MimeEncoding">MimeEncoding</see> used to encode
		/// the <see cref="Value">Value</see> of the header. <see cref="MimeEncoding.None">MimeEncoding.None</see>
		/// is default.
		/// </summary>
		public MimeEncoding HeaderEncoding
		{
			get {return headerEncoding;}
			set {headerEncoding = value;}
		}

		/// <summary>
		/// Gets or sets the name of the header.
		/// </summary>
		public string Name
		{
			get {return headerName;}
			set {headerName = value;}
		}

		/// <summary>
		/// Gets or sets a raw value of the header. If the header is 'composed'
		/// with the <see cref="Name">Name</see> property and 
		/// <see cref="Value">Value</see> properties, this property is irrelavant.
		/// </summary>
		public string RawValue
		{
			get {return rawValue;}
			set {rawValue = value; }
		}

		/// <summary>
		/// Gets or sets the value of the header.
		/// </summary>
		public string Value
		{
			get 
			{
				return headerValue;
			}
			set 
			{
				// Setting a value marks the header as composed, so ToString rebuilds it from its
				// parts instead of writing rawValue.
				hasParameters = true; // just to be safe to 'evaluate' again
				headerValue = value;
			}
		}

		/// <summary>
		/// Returns a complete header value, with the header value
		/// used as supplied. This method cannot be used to set the
		/// header value.
		/// </summary>
		public string ValueComplete
		{
			get
			{
				// The capacity is only an initial hint. The builder grows as needed.
				System.Text.StringBuilder complete = new System.Text.StringBuilder(parameters.Count + 2);
				complete.Append(this.headerValue);
				if (parameters.Count > 0)
				{
					for (int j=0; j<parameters.Count; j++)
					{
						complete.Append(StringDecryptor.Decrypt("ᒤᑶᑳᑲ"));
						complete.Append(parameters.Keys[j]);
						complete.Append(StringDecryptor.Decrypt("ᒦᒋ"));
						complete.Append(parameters[j]);
						complete.Append(StringDecryptor.Decrypt("ᒋ"));
					}
				}
				return complete.ToString();
			}
		}
		#endregion

		#region private/internal vars...
		/// <summary>
		/// This stays false for headers built only from a complete header string, which makes
		/// ToString write rawValue verbatim.
		/// </summary>
		private bool hasParameters = false;
		private char headerStartingWS = '\t';
        private MimeEncoding headerEncoding = MimeEncoding.None;
		#endregion

		#region public methods...
		/// <summary>
		/// Default Ctor. Create a new Header.
		/// </summary>
		public Header ()
		{
			headerName = string.Empty;
			headerValue = string.Empty;
			// Parameters start empty and are never null, because ValueComplete and ToString read
			// Count without a check.
			parameters = new NameValueCollection(0); 
		}

		/// <summary>
		/// Constructor which defines (sets) name and value of header. If
		/// <paramref name="value"/> parameter is left empty, <see cref="Value">Value</see>
		/// property can be used to set the header value.
		/// </summary>
		/// <param name="name">Name of the header.</param>
		/// <param name="value">Value for the header.</param>
		public Header(string name, string value) : this()
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Constructor parsing <c>complete</c> header into seperate <see cref="Name">Name</see>,
		/// <see cref="Value">Value</see> and <see cref="HeaderParameters">HeaderParameters</see>.
		/// </summary>
		/// <param name="completeHeader">Complete header, including name, value, attributes (parameters).</param>
		public Header(string completeHeader) : this()
		{
			if (completeHeader != null)
			{
				int index = completeHeader.IndexOf(StringDecryptor.Decrypt("ᒣ"));
				if (index > -1 && completeHeader.Length > index)
				{
					// rawValue is everything after the first separator, with at most one leading
					// character removed.
					this.rawValue = completeHeader.Substring(index + 1);
					if (this.rawValue.StartsWith(StringDecryptor.Decrypt("ᒉ")))
					{
						this.rawValue = this.rawValue.Remove(0, 1);
					}
				}
			}
			// A null completeHeader leaves the header empty.
			if (completeHeader != null)
				Parse(completeHeader);
		}

		/// <summary>
		/// Parses a complete header into seperate <see cref="Name">Name</see>,
		/// <see cref="Value">Value</see> and <see cref="HeaderParameters">HeaderParameters</see>.
		/// </summary>
		/// <param name="completeHeader">Complete header, including name, value, attributes (parameters).</param>
		public void Parse(string completeHeader)
		{
			int nameEndIndex	= 0;
			int paramStartIndex = 0;

			// Parse resets name, value and parameters first, so a second Parse does not keep old
			// values.
			parameters = new NameValueCollection(0); 
			headerName = string.Empty;
			headerValue = string.Empty;

			nameEndIndex = completeHeader.IndexOf(StringDecryptor.Decrypt("ᒣ"));
			// Without the separator the header stays empty, and ToString returns an empty string.
			if (nameEndIndex < 0)
				return;

			headerName = completeHeader.Substring(0, nameEndIndex).Trim();
			paramStartIndex = completeHeader.IndexOf(StringDecryptor.Decrypt("ᒤ"), nameEndIndex);

			string hName = headerName.ToLower().Trim();
			// Subject and address headers take the whole rest as the value, because their text may
			// contain the parameter separator.
			if( paramStartIndex < 0 ||
				hName == HeaderNames.Subject || 
				hName == HeaderNames.To || 
				hName == HeaderNames.Cc || 
				hName == HeaderNames.Bcc) 
			{
				string header = completeHeader.Substring(nameEndIndex + 1, (completeHeader.Length - (nameEndIndex + 1)) ).Trim();
				// Decoding also records the encoding, character set and fold whitespace, so the
				// value can be encoded again on output.
				headerValue = DecodeValue( header, out headerEncoding, out charSet, out headerStartingWS  );
				// parse addresses too.
				this.ParseAddressHeader(header);
				return;
			}

			// The plain value is the text between the name separator and the first parameter
			// separator.
			headerValue = completeHeader.Substring(nameEndIndex + 1, (paramStartIndex - (nameEndIndex + 1)) ).Trim();
			if (headerValue.IndexOf(StringDecryptor.Decrypt("ᑶᑳ")) > -1)
			{
				// multi-line value. 'Fix' value
				string[] lines = MimeUtility.splitHeaders(headerValue);
				headerValue = string.Empty;
				for (int j=0; j<lines.Length; j++)
				{
					string line = lines[j];
					if (line.Length > 0)
					{
						// One leading whitespace character per folded line is removed and
						// remembered, so the value can be folded again the same way.
						if (line[0] == '\t' || line[0] == ' ')
						{
							this.headerStartingWS = line[0];
							line = line.Remove(0, 1);
						}
						headerValue += line;
					}
				}
			}
			string parameterStr = completeHeader.Substring(paramStartIndex + 1, (completeHeader.Length - (paramStartIndex + 1)));

			int index = parameterStr.IndexOf(StringDecryptor.Decrypt("ᒦ"));
			// With no assignment character after the separator, the rest is not a parameter and is
			// put back onto the value.
			if (index < 0)
			{
				headerValue += (StringDecryptor.Decrypt("ᒤ") + parameterStr.TrimEnd());
				return;
			}

			string[] headerOptions = System.Text.RegularExpressions.Regex.Split(parameterStr.Trim(), StringDecryptor.Decrypt("ᒤ"));
			foreach (string option in headerOptions)
			{
				index = option.IndexOf(StringDecryptor.Decrypt("ᒦ"));
				// index > 0 requires a non-empty parameter name. Options without one are dropped.
				if (index > 0)
				{
                    string attribName = option.Substring(0, index).Trim();
					string attribValue = option.Substring(index + 1, option.Length - (index + 1)).Trim();
					// At most one quote character is removed at each end.
					if (attribValue.StartsWith(StringDecryptor.Decrypt("ᒋ")))
						attribValue = attribValue.Substring(1, attribValue.Length -1);

					if (attribValue.EndsWith(StringDecryptor.Decrypt("ᒋ")))
						attribValue = attribValue.Substring(0, attribValue.Length -1);
					
					// NameValueCollection.Add merges values for a repeated name into one
					// comma-separated entry.
					this.HeaderParameters.Add(attribName, attribValue);
				}
			}
		}
		/// <summary>
		/// Sets the <see cref="Value">Value</see>, <see cref="HeaderEncoding">HeaderEncoding</see> and
		/// <see cref="CharSet">CharSet</see> properties at once.
		/// </summary>
		/// <param name="value">The header value</param>
		/// <param name="mimeEncoding">The <see cref="MimeEncoding">MimeEncoding</see>.</param>
		/// <param name="charSet">The character set to used to decode the header value.</param>
		public void SetHeaderValue(string value, MimeEncoding mimeEncoding, string charSet)
		{
			this.HeaderEncoding = mimeEncoding;
			this.CharSet = charSet;
			// Value is set last because its setter marks the header as composed.
			this.Value = value;
		}

		/// <summary>
		/// Concats all name, value and parameters of the header into
		/// a string.
		/// </summary>
		/// <returns> Returns a string containing all name, value and parameters
		/// of the header.
		/// </returns>
		public override string ToString()
		{
			if (headerName == null || headerName.Length == 0)
				return string.Empty;

			StringBuilder sHeader = new StringBuilder(parameters.Count + 2);
			sHeader.Append(headerName + StringDecryptor.Decrypt("ᒣᒉ"));
			// An address list takes precedence over Value and parameters. An empty list drops the
			// whole header.
			if (this.addresses != null)
			{
				string caddress = this.addresses.ToString(true);
				if (caddress.Length == 0)
					return string.Empty;
				sHeader.Append(caddress);
			}
			else
			{
				if (!hasParameters)
				{
					// this was constructed from ctor(complete)
					sHeader.Append(rawValue);
				}
				else
				{
					string sParams = this.GetParametersString();
					// With neither a value nor parameters the header is left out entirely.
					if( (headerValue == null || headerValue.Length == 0) )
					{
						if (sParams == null || sParams.Length == 0)
							return string.Empty;
					}
					// based on MIME-spec, encode any non-ascii header to = specs
					if( (this.headerEncoding != MimeEncoding.None) && (this.charSet != null) )
					{
						// On the encoded path only the value is written. Parameters are not
						// appended.
						string encHeader = EncodeValue( this.headerValue, this.charSet, this.headerEncoding, this.headerStartingWS );
						sHeader.Append(encHeader);
					}
					else
					{
						sHeader.Append(headerValue);
						if( sParams != null && sParams.Length > 0 )
						{
							sHeader.Append(sParams);
						}
					}
				}
			}
			// Every header that is written ends with the line terminator. Omitted headers return
			// an empty string without one.
			sHeader.Append(StringDecryptor.Decrypt("ᑶᑳ"));
			return sHeader.ToString();
		}

		#endregion

		#region utility methods...

		/// <summary>
		/// Deocde a header value which has been encoded with Q or B encoding,
		/// based on RFC 2047.
		/// </summary>
		/// <param name="headerValue">Header value to decode</param>
		/// <returns>Decoded header value as unicode string</returns>
		public static string DeocodeHeaderValue(string headerValue)
		{
			string charset;
			MimeEncoding encoding = MimeEncoding.None;
			// Encoding and charset are discarded here. Use the three-argument overload to keep
			// them.
			return DeocodeHeaderValue(headerValue, out encoding, out charset);
		}


		/// <summary>
		/// Deocde a header value which has been encoded with Q or B encoding,
		/// based on RFC 2047.
		/// </summary>
		/// <param name="headerValue">Header value to decode.</param>
		/// <param name="encoding">When this method returns successfully, is set to
		/// the <see cref="MimeEncoding">MimeEncoding</see> which was used to 
		/// enode the header.
		/// </param>
		/// <param name="charset">When this method returns successfully, is set to the
		/// character set which was used to encode the header.</param>
		/// <returns>Decoded header value as unicode string.</returns>
		public static string DeocodeHeaderValue(string headerValue, out MimeEncoding encoding, out string charset)
		{
			char headerStartingWS;
			return DecodeValue(headerValue, out encoding, out charset, out headerStartingWS);
		}

		/// <summary>
		/// Deocdes complete header.
		/// </summary>
		/// <param name="header">Header to decode.</param>
		/// <returns>Returns the decoded header as string. Empty string is
		/// returned if header was <c>null</c>.</returns>
		public static string DecodeHeader( Header header ) 
		{
			if( header == null ) 
			{
				return string.Empty;
			}
			// Only the Value is decoded. Parameters are not included in the result.
			string hValue = DeocodeHeaderValue( header.Value );
			return header.Name + StringDecryptor.Decrypt("ᒣᒉ") + hValue;
		}

		/// <summary>
		/// Deocdes a complete header.
		/// </summary>
		/// <param name="completeHeader">Header to decode as string.</param>
		/// <returns>Decoded header as string.</returns>
		public static string DecodeHeader( string completeHeader) 
		{
			if( completeHeader == null )
				return string.Empty;
			Header header = new Header(completeHeader);
			return DecodeHeader( header );
		}

		/// <summary>
		/// Checks whether the <paramref name="headerValue"/> is encoded
		/// based on RFC 2047.
		/// </summary>
		/// <param name="headerValue">The header value to verify.</param>
		/// <returns>Returns <c>true</c> if the header is encoded; <c>false</c> for all
		/// other cases.</returns>
		public static bool IsEncodedHeader(string headerValue)
		{
			if (headerValue == null)
			{
				return false;
			}
			string hValue = headerValue.Trim();
			int beginIndex = hValue.IndexOf(StringDecryptor.Decrypt("ᒦᒨ"));
			int endIndex   = hValue.IndexOf(StringDecryptor.Decrypt("ᒨᒦ"));
			// The end marker must come more than two characters after the begin marker. If the
			// begin marker is missing (-1), any end marker from index 2 on still counts.
			if( endIndex > beginIndex + 2 ) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a new <see cref="Header">Header</see> object if the <paramref name="header">header</paramref>
		/// argument is a null reference (<strong>Nothing</strong> in Visual Basic).
		/// </summary>
		/// <param name="header">The <see cref="Header">Header</see> to test for a null reference (<strong>Nothing</strong> in Visual Basic).</param>
		/// <returns>A new <see cref="Header">Header</see> if <paramref name="header">header</paramref>
		/// is null; Otherwise the <paramref name="header">header</paramref> itself.</returns>
		public static Header EmptyHeader(Header header)
		{
			if (header != null)
				return header;
			else
				return new Header(StringDecryptor.Decrypt("ᒣ"));
		}

		/// <summary>
		/// Encodes header value based on RFC 2047, Q encoding.
		/// </summary>
		/// <param name="headerValue">Header value to encode.</param>
		/// <param name="charSet">Character set for encoding.</param>
		/// <param name="headerEncoding">Q or B encoding. Should be Q most of the time.</param>
		/// <returns>Encoded header as string without header <c>name</c> 
		/// (for example 'Subject').</returns>
		public static string EncodeHeaderValue(string headerValue, string charSet, MimeEncoding headerEncoding)
		{
			// A tab is always used as the continuation whitespace here.
			char headerStartingWS = '\t';
			return MimeUtility.EncodeHeaderValue(headerValue, charSet, headerEncoding, headerStartingWS);
		}

		#endregion

		#region simple header creation methods
		/// <summary>
		/// Creates a Content-Type header.
		/// </summary>
		/// <param name="value">Value of the Content-Type header.</param>
		/// <returns>Returns a Content-Type header.</returns>
		public static Header ContentType(string value)
		{
			return new Header(HeaderNames.ContentType, value);

		}
		/// <summary>
		/// Creates a Content-Description header.
		/// </summary>
		/// <param name="value">Value of the Content-Description header.</param>
		/// <returns>Returns a Content-Description header.</returns>
		public static Header ContentDescription(string value)
		{
			return new Header(HeaderNames.ContentDescription, value);
		}
		/// <summary>
		/// Creates a Content-Disposition header.
		/// </summary>
		/// <param name="value">Value of the Content-Disposition header.</param>
		/// <returns>Returns a Content-Disposition header.</returns>
		public static Header ContentDisposition(string value)
		{
			return new Header(HeaderNames.ContentDisposition, value);
		}
		/// <summary>
		/// Creates a Content-Location header.
		/// </summary>
		/// <param name="value">Value of the Content-Location header.</param>
		/// <returns>Returns a Content-Location header.</returns>
		public static Header ContentLocation(string value)
		{
			return new Header(HeaderNames.ContentLocation, value);
		}
		/// <summary>
		/// Creates a Content-ID header.
		/// </summary>
		/// <param name="value">Value of the Content-ID header.</param>
		/// <returns>Returns a Content-ID header.</returns>
		public static Header ContentID(string value)
		{
			return new Header(HeaderNames.ContentID, value);
		}
		/// <summary>
		/// Creates a Content-Transfer-Encoding header.
		/// </summary>
		/// <param name="value">Value of the Content-Transfer-Encoding header.</param>
		/// <returns>Returns a Content-Transfer-Encoding header.</returns>
		public static Header ContentTransferEncoding(string value)
		{
			return new Header(HeaderNames.ContentTransferEncoding, value);
		}
		/// <summary>
		/// Creates a Mime-Version header.
		/// </summary>
		/// <param name="value">Value of the Mime-Version header.</param>
		/// <returns>Returns a Mime-Version header.</returns>
		public static Header MimeVersion(string value)
		{
			return new Header(HeaderNames.MimeVersion, value);
		}
		/// <summary>
		/// Creates a Message-ID header.
		/// </summary>
		/// <param name="value">Value of the Message-ID header.</param>
		/// <returns>Returns a Message-ID header.</returns>
		public static Header MessageId(string value)
		{
			return new Header(HeaderNames.MessageId, value);
		}
		/// <summary>
		/// Creates a Priority header.
		/// </summary>
		/// <param name="value">Value of the Priority header.</param>
		/// <returns>Returns a Priority header.</returns>
		public static Header Priority(string value)
		{
			return new Header(HeaderNames.Priority, value);
		}
		/// <summary>
		/// Creates a Reply-To header.
		/// </summary>
		/// <param name="value">Value of the Reply-To header.</param>
		/// <returns>Returns a Reply-To header.</returns>
		public static Header ReplyTo(string value)
		{
			return new Header(HeaderNames.ReplyTo, value);
		}
		/// <summary>
		/// Creates a Return-Path header.
		/// </summary>
		/// <param name="value">Value of the Return-Path header.</param>
		/// <returns>Returns a Return-Path header.</returns>
		public static Header ReturnPath(string value)
		{
			return new Header(HeaderNames.ReturnPath, value);
		}
		/// <summary>
		/// Creates a Subject header.
		/// </summary>
		/// <param name="value">Value of the Subject header.</param>
		/// <returns>Returns a Subject header.</returns>
		public static Header Subject(string value)
		{
			return new Header(HeaderNames.Subject, value);
		}
		/// <summary>
		/// Creates a X-Mailer header.
		/// </summary>
		/// <param name="value">Value of the X-Mailer header.</param>
		/// <returns>Returns a X-Mailer header.</returns>
		public static Header XMailer(string value)
		{
			return new Header(HeaderNames.XMailer, value);
		}
		#endregion

		#region private methods...
		// method used to parse the raw header value into
		// email addresses
		internal void ParseAddresses()
		{
			// With no raw value the existing address list is left unchanged.
			if (rawValue == null || rawValue.Length == 0)
				return;

			string[] emails = MimeUtility.splitEmailAddresses(rawValue);
			// The list is replaced, not appended to. Entries that fail to parse are skipped.
			this.addresses = new AddressCollection(emails.Length);
			Address adrs;
			foreach (string email in emails)
			{
				adrs = null;
				try
				{
					adrs = new Address(email);
					this.addresses.Add(adrs);
				}
				catch { }
			}
		}

		// method used to parse header value into normal header value
		// and email address
		private void ParseAddressHeader(string header)
		{
			// Only the three address headers get an address list. Other headers keep addresses
			// null, so ToString uses their value.
			if (headerName != null && headerName.Trim().Length > 0)
			{
				string hName = headerName.Trim().ToLower();
				if (hName == StringDecryptor.Decrypt("ᓝᓘ") ||
					hName == StringDecryptor.Decrypt("ᓌᓌ") ||
					hName == StringDecryptor.Decrypt("ᓋᓌᓌ"))
				{
					if (headerValue != null)
						this.addresses = AddressCollection.Parse(header);
				}
			}
		}
		#endregion

		#region internal MIME methods...
		private static Regex EncodedWordRegex = new Regex(StringDecryptor.Decrypt("ᒦᓅᒨᒑᒨᒥᓌᓑᓊᓛᓜᓎᓝᒧᒗᒔᒒᓅᒨᒑᒨᒥᓎᓝᓢᓙᓎᒧᒺᓥᒫᒒᓅᒨᒑᒨᒥᓎᓝᓎᓡᓝᒧᓄᓇᓅᒨᓆᒓᒒᓅᒨᒦ"), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
		/// <summary>
		/// This pattern removes the folding between encoded words, so adjacent words join before
		/// decoding.
		/// </summary>
		private static Regex EncodedWordFoldRegex = new Regex(StringDecryptor.Decrypt("ᓅᒨᒦᓅᓛᓅᓗᒑᓅᓜᓥᓅᓝᒒᒑᒨᒥᓎᓗᓌᓘᓍᓒᓗᓐᓙᓛᓎᓏᓒᓡᒧᒦᓅᒨᒑᒨᒥᓌᓑᓊᓛᓜᓎᓝᒧᒗᒔᒒᓅᒨᒑᒨᒥᓎᓝᓢᓙᓎᒧᒺᓥᒫᒒᓅᒨᒒ"), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

		internal static string DecodeValue(string header, out MimeEncoding headerEncoding,out string charSet, out char headerStartingWS) 
		{
			// The outputs are set before the null check, so callers always get defined values.
			headerStartingWS = '\t';
			charSet = null; // default us-ascii
			headerEncoding = MimeEncoding.None;
			
			if (header == null)
				return string.Empty;
			string sRes = header.Trim();				// Trim header value
			string res = sRes;

			if( IsEncodedHeader( sRes ) ) 
			{
				// Folding between encoded words is removed first, so each encoded word can be
				// matched whole.
				res = UnfoldEncodedWords( sRes );

				string[] headers = MimeUtility.splitHeaders(res);
				if (headers.Length > 0)
				{
					res = string.Empty;
				}
				for (int hcounter=0; hcounter<headers.Length; hcounter++)
				{
					string head = headers[hcounter];
					if (head.Length == 0)
						continue;
					// Only continuation lines lose their leading whitespace. The first line was
					// already trimmed.
					if (hcounter > 0)
					{
						char firstChar = head[0];
						if (firstChar == '\t' || firstChar == ' ' )
						{
							headerStartingWS = firstChar;
							head = head.Remove(0, 1);
						}
					}
					MatchCollection matches = EncodedWordRegex.Matches(head);
					string sMatch;
					if (matches != null && matches.Count > 0)
					{
						// it was encoded
						foreach (Match m in matches) 
						{
							sMatch = string.Empty;
							// With several encoded words, charSet and headerEncoding end up
							// reflecting the last decoded one.
							charSet = m.Groups[StringDecryptor.Decrypt("ᓌᓑᓊᓛᓜᓎᓝ")].Value; 						//get charset
							string enctype = m.Groups[StringDecryptor.Decrypt("ᓎᓝᓢᓙᓎ")].Value.ToLower();		//encoding type
							string sEncodedPart = m.Groups[StringDecryptor.Decrypt("ᓎᓝᓎᓡᓝ")].Value; 			//encoded string
							if( sEncodedPart.Length > 0 ) 
							{
								if( enctype == StringDecryptor.Decrypt("ᓚ") ) 		// Test for quoted printable
								{	
									headerEncoding = MimeEncoding.QuotedPrintable;
									sMatch = DecodeQuotedPrintable( sEncodedPart, charSet );
								}
								else if( enctype == StringDecryptor.Decrypt("ᓋ") )
								{
									headerEncoding = MimeEncoding.Base64;
									sMatch = Utility.FromBase64String( sEncodedPart, charSet );
								}
								else 
								{
									// An unknown encoding type leaves that word undecoded in the
									// output.
									continue; 		// next match
								}
								string matchValue = m.Value;
								// Replace substitutes every identical occurrence of the word in
								// the line at once.
								head = head.Replace(matchValue, sMatch);
							}
						}
						// set result when done
						res += head;
					}
					else res += head;
				}
			}
			return res;
		}

		private static string EncodeValue( string header, string charSet, MimeEncoding mimeEncoding, char headerStartingWS ) 
		{
			return MimeUtility.EncodeHeaderValue(header, charSet, mimeEncoding, headerStartingWS);
		}

		private static string DecodeQuotedPrintable( string encoded, string charSet ) 
		{
			if( encoded == null )
				return null;
			// Q encoding is mapped onto plain quoted-printable by replacing one character with a
			// space before the shared decoder runs.
			encoded = encoded.Replace( StringDecryptor.Decrypt("ᓈ"), StringDecryptor.Decrypt("ᒉ") );
			return Utility.DecodeQP( encoded, charSet );
		}

		private static string UnfoldEncodedWords(string header)
		{
			if (header == null)
				return string.Empty; 
			// Whitespace-only input is returned unchanged, not trimmed.
			if (header.Trim().Length == 0)
				return header;

			return EncodedWordFoldRegex.Replace(header, string.Empty);
		}

		// header parameter methods

		private string GetParametersString()
		{
			// This returns null, not an empty string, when there are no parameters, and callers
			// test for both.
			string result = null;
			if (parameters.Count > 0)
			{
				StringBuilder hParams = new StringBuilder();
				for (int j=0; j<parameters.Count; j++)
				{
					hParams.Append(StringDecryptor.Decrypt("ᒤᑶᑳᑲ"));
					hParams.Append(parameters.Keys[j]);
					hParams.Append(StringDecryptor.Decrypt("ᒦᒋ"));
					hParams.Append(parameters[j]);
					hParams.Append(StringDecryptor.Decrypt("ᒋ"));
				}
				result = hParams.ToString();
			}
			return result;
		}
		#endregion
	}
}
