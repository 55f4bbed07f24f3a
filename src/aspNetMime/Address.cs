using System;
using System.Text.RegularExpressions;

namespace aspNetMime
{
	/// <summary>
	/// Address class encapsulates a single entry of email addresses.
	/// </summary>
	/// <remarks>
	/// <para>This class represents a single entry of an email address, consisting of a name part and an email address part.</para>
	/// <para>If you've stored this email adress in the <see cref="RawAddress">RawAddress</see> Property, the other properties will be filled automatically
	/// (after calling <see cref="Parse">Parse</see> method. If you already know the two parts of the adress you can set the <see cref="Name">Name</see> and 
	/// <see cref="EmailAddress">EmailAddress</see> properties instead.</para>
	/// <para>This class doesn't provide checks for RFC 822 compliance. That's something you must check yourself before setting one of the properties OR
	/// storing a full email address or from an incoming email message.</para>
	/// </remarks>
	[Serializable]
	[CLSCompliant(true)]
	public class Address 
	{
		private string emailAddress = null;
		private string name = null;
		private string pattern;
		private string rawAddress;
		private MimeEncoding nameEncoding = MimeEncoding.None;
		private string charSet;


		/// <summary>
		/// Ctor with default regex pattern.
		/// </summary>
		public Address()
		{
			// This runs first in every constructor of this class, before any field is used.
			LibraryInitializer.Initialize(ref MimeMessage.libraryState);
			//defaults
			this.pattern = StringDecryptor.Decrypt("ᒑᓅᓠᒔᒑᓄᒖᒐᒔᒗᓆᓅᓠᒔᒒᒓᒒᒩᒑᓄᓅᓠᒖᓆᒔᓅᒗᒒᒔᓄᓅᓠᒖᓆᒔ"); 
		}

		/// <summary>
		/// Ctor setting <see cref="RawAddress">RawAddress</see> property.
		/// </summary>
		/// <param name="rawAddress">The full email address</param>
		public Address(string rawAddress) : this()
		{
			// Only the raw-address constructor rejects null; the parameterless one leaves
			// RawAddress unset, and Parse then throws.
			if( rawAddress == null )
				throw new MimeException(StringDecryptor.Decrypt("ᒮᓖᓊᓒᓕᒉᓊᓍᓍᓛᓎᓜᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓞᓕᓕ"));
			this.rawAddress = rawAddress;
			// Parsing at once means Name and EmailAddress are filled as soon as the object is
			// built. A malformed address can make the constructor fail.
			this.Parse();
		}

	
		/// <summary>
		/// Gets the name part of the <see cref="EmailAddress">EmailAddress</see> property.
		/// </summary>
		/// <remarks>
		/// <para>If the <see cref="EmailAddress">EmailAddress</see> property has been 'actually set' to <c>john.doe@somedomain.example</c>,
		/// the name part is <c>john.doe</c>. For all other cases it will be a empty string</para>
		/// <para>This property is <c>read-only</c>.</para>
		/// </remarks>
		/// <returns>string containing Name part of the email address</returns>
		public string Alias() 
		{
			// No email address yet gives an empty alias, not null.
			if ( emailAddress == null ) 
			{
				return string.Empty;
			}
			int at = emailAddress.IndexOf(StringDecryptor.Decrypt("ᒩ"));
			// Without the separator the whole address counts as the alias.
			if( at == -1 ) 
			{
				return( emailAddress );
			} 
			else 
			{
				return( emailAddress.Substring( 0, at ) );
			}      
		}

		/// <summary>
		/// Gets the domain part of the <see cref="EmailAddress">EmailAddress</see> property.
		/// </summary>
		/// <remarks>
		/// <para>If the <see cref="EmailAddress">EmailAddress</see> property has been 'actually set' to <c>john.doe@somedomain.example</c>,
		/// the domain part is <c>somedomain.example</c>. If the <see cref="EmailAddress">EmailAddress</see> property is <c>john.doe</c>, the <see cref="Domain">Domain</see> is
		/// a empty string.
		/// </para>
		/// </remarks>
		/// <returns>String containing the domain part</returns>
		public string Domain() 
		{
			if ( emailAddress == null ) 
			{
				return string.Empty;
			}
			// The +1 turns "not found" (-1) into 0, so a single test catches it.
			int at = emailAddress.IndexOf(StringDecryptor.Decrypt("ᒩ")) + 1;
			// If the separator is missing, or is the last character, the whole address is returned
			// rather than an empty domain.
			if( at <= 0 || at == emailAddress.Length ) 
			{
				return( emailAddress );
			} 
			else 
			{
				// Only the domain part is trimmed. Alias returns its text untrimmed.
				return emailAddress.Substring( at ).Trim();
			}      
		}

		/// <summary>
		/// Parses the <see cref="RawAddress">RawAddress</see> property with the regex pattern specified.
		/// </summary>
		public void Parse()
		{
			// RawAddress must be set before Parse is called, whether by the constructor or by the
			// property.
			if( rawAddress == null )
				throw new MimeException(StringDecryptor.Decrypt("ᒽᓑᓎᒉᒻᓊᓠᒪᓍᓍᓛᓎᓜᓜᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓞᓕᓕ"));

			string _emailAddress = String.Empty; 
			string _alias = String.Empty; 
			int indStartPar;
			int indEndPar;

			// First, check for a RFC822 style address ( name <address> )
			indStartPar = rawAddress.LastIndexOf(StringDecryptor.Decrypt("ᒥ"));
			indEndPar = rawAddress.LastIndexOf(StringDecryptor.Decrypt("ᒧ"));
			// The test is > 0, not >= 0, so a bracket at position 0 produces no alias.
			if( indStartPar > 0 ) 
			{
				// The alias is everything before the last opening bracket.
				_alias = rawAddress.Substring(0, indStartPar).Trim();
				// At most one leading and one trailing quote character is stripped, never more.
				if (_alias.StartsWith(StringDecryptor.Decrypt("ᒋ")))
				{
					_alias = _alias.Remove(0, 1);
				}
				if(_alias.EndsWith(StringDecryptor.Decrypt("ᒋ")))
				{
					_alias = _alias.Remove(_alias.Length - 1, 1);
				}
				// Decoding also sets nameEncoding and charSet, so ToString can encode the name
				// again the same way.
				if( Header.IsEncodedHeader(_alias) )
				{
					// based on MIME-spec
					_alias = Header.DeocodeHeaderValue(_alias, out nameEncoding, out charSet);
				}
			}

			// pullout email address,if present
			if (indStartPar > -1 && indEndPar > -1 && indEndPar > indStartPar && (indEndPar - indStartPar) > 2)
			{
				_emailAddress = this.rawAddress.Substring(indStartPar + 1, (indEndPar-indStartPar) - 1);
			}

			// Email address is not specified in RFC 822 format, so apply regex
			if( _emailAddress.Length == 0 )
			{
				Regex rx = new Regex( this.pattern );
				Match match = rx.Match( this.rawAddress );
				// Group 0 is the whole match. An empty match counts as no address.
				if( match != null && match.Groups.Count > 0 && match.Groups[0] != null && match.Groups[0].Length > 0 )
				{
					_emailAddress = match.Groups[0].Value;
					// extract alias only if NOT already set
					if( _alias.Length == 0 )
					{
						// The alias is whatever remains after removing the matched address and the
						// listed strings.
						_alias = this.rawAddress.Replace(_emailAddress, string.Empty).Replace(StringDecryptor.Decrypt("ᒋ"), string.Empty).Replace(StringDecryptor.Decrypt("ᓄᓆ"), string.Empty).Trim();
					}
				}
			}
			// save data
			this.emailAddress = _emailAddress;
			name = _alias;
		}

		/// <summary>
		/// Outputs the address in RFC822 format: if <see cref="Name">Name</see> is available,
		/// it will be: <c>"Name" &lt;emailAddress&gt;</c>. If only the <see cref="EmailAddress">EmailAddress</see> is available, 
		/// only that is returned: <c>emailAddress</c>.
		/// </summary>
		/// <returns>Returns the address in RFC 822 format.</returns>
		public override string ToString()
		{
			string sRes = string.Empty;
			if ( this.name != null && this.name.Trim().Length > 0 )
			{
				// The name is encoded only when both an encoding and a character set are known.
				// Otherwise it is written quoted as is.
				if( (this.nameEncoding != MimeEncoding.None) && (this.charSet != null) )
				{
					// name needs to be encoded
					string name = StringDecryptor.Decrypt("ᒋ") + Header.EncodeHeaderValue(this.name, this.charSet, this.nameEncoding) + StringDecryptor.Decrypt("ᒋ");
					sRes += name + StringDecryptor.Decrypt("ᒉ");
				}
				else
				{
					sRes += StringDecryptor.Decrypt("ᒋ") + this.name + StringDecryptor.Decrypt("ᒋᒉ");	
				}
			}
			// The bracketed address is always appended, even when EmailAddress is empty or null.
			sRes += StringDecryptor.Decrypt("ᒥ") + this.emailAddress + StringDecryptor.Decrypt("ᒧ");

			return sRes;
		}
	    
		// properties below...

		/// <summary>
		/// Get or sets the regex pattern used by the <see cref="Parse">Parse</see> method to find the email address.
		/// </summary>
		public string Pattern 
		{  
			// Changing the pattern affects only later Parse calls.
			get { return this.pattern; }  
			set { this.pattern = value; } 
		}

		/// <summary>
		/// Get or sets the full email address.
		/// </summary>
		/// <remarks>
		/// Set this property and execute the <see cref="Parse">Parse</see> method 
		/// to extract the Name part and the EmailAddress part (if not specified already).
		/// </remarks>
		public string RawAddress 
		{  		
			// Setting this does not parse. Call Parse afterwards.
			get { return this.rawAddress; } 
			set { this.rawAddress = value; } 
		}

		/// <summary>
		/// Gets or sets the email address part of a full email address.
		/// </summary>
		public string EmailAddress 
		{  
			get { return this.emailAddress; } 
			set { this.emailAddress = value; } 
		}

		/// <summary>
		/// Gets or sets the name part of a full email address.
		/// </summary>
		public string Name 
		{  
			get { return this.name; } 
			set { this.name = value; } 
		}

		/// <summary>
		/// Gets or sets the character set to use to encode the name part of email address.
		/// </summary>
		public string CharSet
		{  
			get { return this.charSet; } 
			set { this.charSet = value; } 
		}

		/// <summary>
		/// <para>Gets or sets the <see cref="MimeEncoding">MimeEncoding</see> to use to encode the 
		/// name part of email address.</para>
		/// </summary>
		public MimeEncoding NameEncoding 
		{  		
			get { return this.nameEncoding; } 
			set { this.nameEncoding = value; } 
		}

	}
}
