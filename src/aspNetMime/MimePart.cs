using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace aspNetMime
{
	/// <summary>
	/// Represents a single MIME part within a message.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public partial class MimePart
	{
		private string defaultCharSet = "us-ascii";

		private HeaderCollection headers;
		private MimePartCollection mimeParts;
		private MimePart parent;
		private string preamble;
		private string rawText;
		private byte[] binaryData;

		/// <summary>
		/// Gets or sets the boundary string for this MimePart
		/// </summary>
		public string Boundary
		{
			get { return this.headers.GetHeader(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.Boundary); }
			set { this.SetHeaderParameter(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.Boundary, value); }
		}

		/// <summary>
		/// Gets or sets the character set encoding of the text contained in this MimePart.
		/// </summary>
		public string CharSet
		{
			get
			{
				string value = this.headers.GetHeader(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.CharSet);
				if (value == null)
				{
					return string.Empty;
				}
				else
				{
					return value;
				}
			}
			set { this.SetHeaderParameter(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.CharSet, value); }
		}

		/// <summary>
		/// Gets or sets the content description of this MimePart
		/// </summary>
		public Header ContentDescription
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_DESCRIPTION]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_DESCRIPTION] = value; }
		}

		/// <summary>
		/// Gets or sets the content disposition of this MimePart.
		/// </summary>
		public Header ContentDisposition
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_DISPOSITION]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_DISPOSITION] = value; }
		}

		/// <summary>
		/// Gets or sets the content location of this MimePart.
		/// </summary>
		public Header ContentLocation
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_LOCATION]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_LOCATION] = value; }
		}

		/// <summary>
		/// Gets or sets the Id of this MimePart
		/// </summary>
		public Header ContentID
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_ID]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_ID] = value; }
		}

		/// <summary>
		/// Gets or sets the contet transer encoding used on this MimePart.
		/// </summary>
		public Header ContentTransferEncoding
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_TRANSER_ENCODING]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_TRANSER_ENCODING] = value; }
		}

		/// <summary>
		/// Gets or sets the content type of this MimePart.
		/// </summary>
		public Header ContentType
		{
			get { return this.Headers[HeaderNames.HEADER_CONTENT_TYPE]; }
			set { this.Headers[HeaderNames.HEADER_CONTENT_TYPE] = value; }
		}

		/// <summary>
		/// Gets the content sub type of this MimePart.
		/// </summary>
		public string ContentSubType
		{
			get
			{
				string contentType = ContentTypeString;
				string outputValue = null;

				if (contentType != null && contentType.Length > 0) 
				{
					int pos = contentType.IndexOf("/");
					if (pos > -1) 
					{
						// Substring starts just past the slash, so "text/html" yields "html".
						outputValue = contentType.Substring(pos + 1);
					}
				}

				return outputValue;
			}
		}

		/// <summary>
		/// Gets or sets the string value of the content type of this MimePart.
		/// </summary>
		public string ContentTypeString
		{
			get
			{
				Header headerContentType = this.ContentType;
				if (headerContentType != null)
				{
					return headerContentType.Value;
				}
				return null;
			}
			set
			{
				Header headerContentType = this.ContentType;
				if (headerContentType != null)
				{
					headerContentType.Value = value;
				}
				else
				{
					this.ContentType = new Header();
					this.ContentType.Name = HeaderNames.HEADER_CONTENT_TYPE;
					this.ContentType.Value = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the default charset used when parsing this MimeMessage and decoding the text if the RawText property is set.
		/// </summary>
		public string DefaultCharSet
		{
			get { return this.defaultCharSet; }
			set { this.defaultCharSet = value; }
		}

		/// <summary>
		/// Gets the headers of this HeaderCollection.
		/// </summary>
		public HeaderCollection Headers
		{
			get { return this.headers; }
		}

		/// <summary>
		/// Gets or sets the filename parameter of the content disposition header.
		/// </summary>
		public string Filename
		{
			get
			{
				string filename = this.headers.GetHeader(HeaderNames.HEADER_CONTENT_DISPOSITION, ParameterNames.Filename);
				return MimeUtility.GetFilenameWithoutDirectory(filename);
			}
			set { this.SetHeaderParameter(HeaderNames.HEADER_CONTENT_DISPOSITION, ParameterNames.Filename, value); }
		}

		/// <summary>
		/// Gets the collection of child MimeParts that belong to this MimePart.
		/// </summary>
		public MimePartCollection MimeParts
		{
			get { return this.mimeParts; }
		}

		/// <summary>
		/// Gets or sets the Name of this MimePart.
		/// </summary>
		public string Name
		{
			get
			{
				string name = this.headers.GetHeader(HeaderNames.HEADER_CONTENT_DISPOSITION, ParameterNames.Name);
				if (name == null)
				{
					name = this.headers.GetHeader(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.Name);
				}
				return MimeUtility.GetFilenameWithoutDirectory(name);
			}
			set { this.SetHeaderParameter(HeaderNames.HEADER_CONTENT_TYPE, ParameterNames.Name, value); }
		}

		/// <summary>
		/// Gets or sets the parent MimePart of this MimePart if it has one.
		/// </summary>
		public MimePart Parent
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		/// <summary>
		/// Gets or sets the Preamble of this MimePart.
		/// </summary>
		public string Preamble
		{
			get { return this.preamble; }
			set { this.preamble = value; }
		}

		/// <summary>
		/// Gets or sets the undecoded string of text that represents the contents of this MimePart.
		/// </summary>
		public string RawText
		{
			get { return this.rawText; }
			set { this.rawText = value; }
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		public MimePart()
		{
			LibraryInitializer.Initialize(ref MimeMessage.libraryState);

			//set up internal vars
			this.headers = new HeaderCollection();
			this.mimeParts = new MimePartCollection();
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		/// <param name="text">The raw text of the MIME part including headers and contents.</param>
		public MimePart(string text)
			: this(text, null)
		{
			LibraryInitializer.Initialize(ref MimeMessage.libraryState);
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		/// <param name="text">The raw text of the MIME part including headers and contents.</param>
		/// <param name="parent">The parent MimePart of this MimePart.</param>
		public MimePart(string text, MimePart parent)
			: this(text, parent, Encoding.ASCII)
		{
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		/// <param name="text">The raw text of the MIME part including headers and contents.</param>
		/// <param name="parent">The parent MimePart of this MimePart.</param>
		public MimePart(string text, MimePart parent, Encoding encoding)
			: this()
		{
			// A null encoding is resolved from the charset. At this point no headers have been
			// parsed, so this comes down to DefaultCharSet or UTF-8.
			if (encoding == null)
			{
				encoding = this.GetTextEncoding();
			}

			//set up internal vars
			this.parent = parent;

			//parse the MimePart information
			this.Parse(text, encoding);
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		/// <param name="stream">Stream object containing the raw text of the MIME part.</param>
		public MimePart(Stream stream)
			: this(stream, null)
		{
			LibraryInitializer.Initialize(ref MimeMessage.libraryState);
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class.
		/// </summary>
		/// <param name="stream">Stream object containing the raw text of the MIME part.</param>
		/// <param name="parent">The parent MimePart of this MimePart.</param>
		public MimePart(Stream stream, MimePart parent)
			: this()
		{
			//set up internal vars
			this.parent = parent;

			//parse the MimePart information
			this.Parse(stream);
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class from the binary data of the contents.
		/// </summary>
		/// <param name="data">Byte array of the binary data of the contents of this MimePart.</param>
		/// <param name="encoding">Encoding to be used for the header portions of this MimePart.</param>
		public MimePart(byte[] data, Encoding encoding)
			: this(data, encoding, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the MimePart class from the binary data of the contents.
		/// </summary>
		/// <param name="data">Byte array of the binary data of the contents of this MimePart.</param>
		/// <param name="encoding">Encoding to be used for the header portions of this MimePart.</param>
		/// <param name="parent">The parent MimePart of this MimePart.</param>
		public MimePart(byte[] data, Encoding encoding, MimePart parent)
			: this()
		{
			//set up internal vars
			this.parent = parent;

			//parse the MimePart information
			this.Parse(data, encoding);
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Gets the value of the filename parameter to be used when saving this MimePart as an attachment to disk.
		/// </summary>
		/// <returns>Path and file name that should be used when this MimePart is saved.</returns>
		public string AttachmentName()
		{
			if (!this.IsAttachment())
			{
				return null;
			}

			string filename = this.Filename;
			string name = this.Name;

			if (filename != null)
			{
				return filename;
			}
			else if (name != null)
			{
				return name;
			}
			else
			{
				// With no filename or name parameter, only an attached message gets a name. It is
				// built from the subject of the inner message, with ".eml" added.
				if (this.ContentType != null &&
					this.ContentType.Value != null &&
					this.ContentType.Value.ToLower().IndexOf("message/rfc822") > -1)
				{
					MimeMessage innerMessage = new MimeMessage(this.rawText);
					string subject = innerMessage.Subject.Value;
					if (subject.IndexOfAny(MimeUtility.InvalidPathChars) > -1)
					{
						// Only the characters up to the second-to-last entry of
						// Path.InvalidPathChars are used to index MimeUtility.InvalidPathChars
						// here.
						for (int i = 0; i < Path.InvalidPathChars.Length - 1; i++)
						{
							subject = subject.Replace(MimeUtility.InvalidPathChars[i], '_');
						}
					}

					// Directory and volume separators are also replaced, so the subject cannot add
					// a folder level or a drive to the saved path. For example, "Re: a/b" becomes
					// "Re_ a_b.eml" on Windows.
					subject = subject
						.Replace(Path.DirectorySeparatorChar, '_')
						.Replace(Path.AltDirectorySeparatorChar, '_')
						.Replace(Path.VolumeSeparatorChar, '_');

					// The check ignores case, so a subject that already ends in ".EML" is left as
					// it is.
					if (!subject.ToLower().EndsWith(".eml"))
					{
						subject += ".eml";
					}

					return subject;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the decoded raw data based on the charset specified on this MimePart.
		/// </summary>
		/// <returns>Byte array of data</returns>
		public byte[] Data()
		{
			// An unknown or unsupported charset name makes Encoding.GetEncoding throw; the
			// exception is swallowed and UTF-8 is used instead.
			string charSet = this.GetCharSet();
			Encoding textEncoding = Encoding.UTF8;
			try
			{
				textEncoding = Encoding.GetEncoding(charSet);
			}
			catch
			{
			}

			return this.Data(textEncoding);
		}

		/// <summary>
		/// Gets a stream object that can be accessed.
		/// </summary>
		/// <returns>Stream object filled with the data from this MimePart.</returns>
		public Stream DataStream()
		{
			byte[] data = this.Data();
			if (data != null)
			{
				return new MemoryStream(data);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves the decoded raw text of this MimePart
		/// </summary>
		/// <returns>Processed string</returns>
		public string DecodedText()
		{
			return this.DecodedText(false);
		}

		/// <summary>
		/// Gets a friendly name to be used with a multipart/related section of a message.
		/// </summary>
		/// <returns>string friendly name to be used when embedding content.</returns>
		public string EmbeddedName()
		{
			// Content-ID takes priority over Content-Location. The angle brackets are stripped, so
			// "<img1@x>" becomes "img1@x".
			if (this.ContentID != null && this.ContentID.Value.Length > 0)
			{
				return this.ContentID.Value.Replace("<", string.Empty).Replace(">", string.Empty);
			}
			else if (this.ContentLocation != null && this.ContentLocation.Value.Length > 0)
			{
				return this.ContentLocation.Value;
			}
			return null;
		}

		/// <summary>
		/// Gets the character set to use when decoding the contents.
		/// </summary>
		/// <returns>string containing the character set to use.</returns>
		public string GetCharSet()
		{
			// The charset is inherited: the first non-empty charset found walking from this part
			// up through its parents wins. If none is found, DefaultCharSet is used, which is
			// "us-ascii" unless it has been set.
			string charset = this.CharSet;

			MimePart currentPart = this.parent;
			while (charset == null || charset.Length == 0)
			{
				if (currentPart == null)
				{
					break;
				}

				charset = currentPart.CharSet;
				currentPart = currentPart.Parent;
			}

			if (charset != null && charset.Length > 0)
			{
				return charset;
			}
			else
			{
				return this.defaultCharSet;
			}
		}

		/// <summary>
		/// Gets the Content-ID/Content-location name for this MimePart to be used when embedding content in an HTML body.
		/// </summary>
		/// <returns>String name</returns>
		public string InlineName()
		{
			// Returns null for parts that are not inline, and an empty string for inline parts
			// that have no name at all.
			if (this.IsInline() == false)
			{
				return null;
			}

			string filename = this.Filename;
			string name = this.Name;

			if (filename != null && filename.Length > 0)
			{
				return filename;
			}
			else if (name != null && name.Length > 0)
			{
				return name;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Determines if this MimePart should be handled as an attachment.
		/// </summary>
		/// <returns>Value indicating this MimePart is an attachment.</returns>
		public bool IsAttachment()
		{
			// The Content-Disposition header decides the result on its own whenever it exists. The
			// content-type rules below apply only when it is absent.
			bool value = false;

			//check if a content-disposition line exists for us to evaluate.
			if (this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION] != null)
			{
				// Matching is by substring, so any disposition value containing "attachment"
				// counts.
				string contentDisposition = this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION].Value.ToLower();
				if (contentDisposition != null && contentDisposition.Length > 0 && contentDisposition.IndexOf("attachment") > -1)
				{
					value = true;
				}
			}
			else if (this.headers[HeaderNames.HEADER_CONTENT_TYPE] != null)
			{
				string contentType = this.headers[HeaderNames.HEADER_CONTENT_TYPE].Value.ToLower();
				if (contentType.IndexOf("message/rfc822") > -1)
				{
					value = true;
				}
				else if (
					this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION] == null &&
					this.headers[HeaderNames.HEADER_CONTENT_LOCATION] == null &&
					this.headers[HeaderNames.HEADER_CONTENT_ID] == null &&
					contentType.IndexOf("application/") > -1)
				{
					value = true;
				}
			}

			return value;
		}

		/// <summary>
		/// Indicates that the body part is an embedded resource.
		/// </summary>
		/// <returns></returns>
		public bool IsEmbedded()
		{
			bool value = false;

			// Disposition "attachment" overrides any Content-ID or Content-Location, so a part is
			// never both attachment-by-disposition and embedded.
			if (this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION] != null)
			{
				string contentDisposition = this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION].Value.ToLower();
				if (contentDisposition != null && contentDisposition.Length > 0 && contentDisposition.IndexOf("attachment") > -1)
				{
					return false;
				}
			}

			if (this.headers[HeaderNames.HEADER_CONTENT_ID] != null &&
				this.headers[HeaderNames.HEADER_CONTENT_ID].Value.Length > 0)
			{
				return true;
			}

			if (this.headers[HeaderNames.HEADER_CONTENT_LOCATION] != null &&
				this.headers[HeaderNames.HEADER_CONTENT_LOCATION].Value.Length > 0)
			{
				return true;
			}

			return value;
		}

		/// <summary>
		/// Determines if this MimePart is marked as an inline attachment.
		/// </summary>
		/// <returns></returns>
		public bool IsInline()
		{
			bool value = false;

			//check if a content-disposition line exists for us to evaluate.
			if (this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION] != null)
			{
				string contentDisposition = this.headers[HeaderNames.HEADER_CONTENT_DISPOSITION].Value.ToLower();
				if (contentDisposition != null && contentDisposition.Length > 0 && contentDisposition.IndexOf("inline") > -1)
				{
					value = true;
				}
			}

			return value;
		}

		/// <summary>
		/// Determines if the content type of this MimePart indicates it may be an image.
		/// </summary>
		/// <returns>Value indicting if the MimePart is an image.</returns>
		public bool IsImage()
		{
			return this.IsImage(null);
		}

		/// <summary>
		/// Determines if the content type of this MimePart indicates it may be an image.
		/// </summary>
		/// <returns>Value indicting if the MimePart is an image.</returns>
		public bool IsImage(string subtype)
		{
			string contentType = this.ContentTypeString;

			if (contentType == null || contentType.Trim().Length == 0)
			{
				return false;
			}
			else
			{
				contentType = contentType.ToLower().Trim();
			}

			bool result = false;

			if (subtype == null || subtype.Trim().Length == 0)
			{
				if (contentType.StartsWith("image/"))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				if (contentType == "image/" + subtype.Trim().ToLower())
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Determines if the content type of this MimePart indicates it may be an email (aka attached message)
		/// </summary>
		/// <returns>Value indicting if the MimePart is an email.</returns>
		public bool IsMessage()
		{
			bool isMessage = false;

			if (this.headers[HeaderNames.HEADER_CONTENT_TYPE] != null)
			{
				string contentType = this.headers[HeaderNames.HEADER_CONTENT_TYPE].Value.ToLower();
				if (contentType.IndexOf("message/rfc822") > -1)
				{
					isMessage = true;
				}
			}
			return isMessage;
		}

		/// <summary>
		/// Determines if the content type of this MimePart indicates it may have multiple parts.
		/// </summary>
		/// <returns>Value indicting if the MimePart is can have mutliple parts.</returns>
		public bool IsMultiPart()
		{
			bool hasMultipleParts = false;
			if (this.headers[HeaderNames.HEADER_CONTENT_TYPE] != null)
			{
				string contentType = this.headers[HeaderNames.HEADER_CONTENT_TYPE].Value.ToLower();
				if (contentType.IndexOf("multipart/") > -1)
				{
					hasMultipleParts = true;
				}
			}

			return hasMultipleParts;
		}

		/// <summary>
		/// Flags this MimePart as an attachment in the contents of a MimeMessage.
		/// </summary>
		public void MarkAsAttachment()
		{
			if (this.ContentDisposition == null)
			{
				Header disp = new Header();
				disp.Name = HeaderNames.HEADER_CONTENT_DISPOSITION;
				this.ContentDisposition = disp;
			}
			this.ContentDisposition.Value = "attachment";
		}

		/// <summary>
		/// Flags this MimePart as an inline part in the contents of a MimeMessage.
		/// </summary>
		public void MarkAsInLine()
		{
			if (this.ContentDisposition == null)
			{
				Header disp = new Header();
				disp.Name = HeaderNames.HEADER_CONTENT_DISPOSITION;
				this.ContentDisposition = disp;
			}
			this.ContentDisposition.Value = "inline";
		}

		/// <summary>
		/// Gets the parent message of this MimePart or MimeMessage
		/// </summary>
		/// <returns>MimePart of message that is the top of this MimePart</returns>
		public MimePart ParentMessage()
		{
			// Walks the Parent links to the root; returns this part itself when it has no parent.
			MimePart result = this;

			while (result.Parent != null)
			{
				result = result.Parent;
			}

			return result;
		}

		/// <summary>
		/// Gets a preview of the text up to 512 chars in length.
		/// </summary>
		/// <returns>Preview string.</returns>
		public string PreviewText()
		{
			return this.PreviewText(512);
		}

		/// <summary>
		/// Gets a preview of the text up to the number of characters specified.
		/// </summary>
		/// <returns>Preview string.</returns>
		public string PreviewText(int characterCount)
		{
			string text = this.DecodedText();
			if (text == null || text.Trim().Length == 0)
			{
				return string.Empty;
			}

			// EmptyHeader stands in for a missing Content-Type, so a part without one is previewed
			// as plain text.
			if (Header.EmptyHeader(this.ContentType).Value.ToLower().IndexOf("html") > -1)
			{
				text = this.PreviewText_ParseHtml(text);
			}
			else
			{
				text = this.PreviewText_ParseText(text);
			}

			// Trimming happens before truncation, so leading whitespace does not use up the
			// character budget.
			text = text.Trim();
			if (text.Length > characterCount)
			{
				text = text.Substring(0, characterCount);
			}
			return text;
		}

		/// <summary>
		/// Saves the data of this MimePart to a directory.
		/// </summary>
		/// <param name="directoryPath">Directory where file should be saved.</param>
		/// <returns>Value telling if the file was saved.</returns>
		public bool Save(string directoryPath)
		{
			return this.Save(directoryPath, false, null);
		}

		/// <summary>
		/// Saves the data of this MimePart to a directory.
		/// </summary>
		/// <param name="directoryPath">Directory where file should be saved.</param>
		/// <param name="overwriteFile">Value specifying if the file should be overwritten if it already exists.</param>
		/// <returns>Value telling if the file was saved.</returns>
		public bool Save(string directoryPath, bool overwriteFile)
		{
			return this.Save(directoryPath, overwriteFile, null);
		}

		/// <summary>
		/// Saves the data of this MimePart to a directory.
		/// </summary>
		/// <param name="directoryPath">Directory where file should be saved.</param>
		/// <param name="overwriteFile">Value specifying if the file should be overwritten if it already exists.</param>
		/// <param name="filename">Name to use for the file save.</param>
		/// <returns>Value telling if the file was saved.</returns>
		public bool Save(string directoryPath, bool overwriteFile, string filename)
		{
			return this.Save(directoryPath,overwriteFile,filename,null);
		}

		/// <summary>
		/// Saves the data of this MimePart to a directory.
		/// </summary>
		/// <param name="directoryPath">Directory where file should be saved.</param>
		/// <param name="overwriteFile">Value specifying if the file should be overwritten if it already exists.</param>
		/// <param name="filename">Name to use for the file save.</param>
		/// <param name="suggestedName">Default file name without the file extension to use if no name cannot be determined by another header value.</param>
		/// <returns>Value telling if the file was saved.</returns>
		public bool Save(string directoryPath, bool overwriteFile, string filename, string suggestedName)
		{
			string path = directoryPath;
			// A separator is appended so that dir.FullName ends with one, and a file name can then
			// be concatenated directly after it.
			DirectoryInfo dir = new DirectoryInfo(path + System.IO.Path.DirectorySeparatorChar);

			if (!Directory.Exists(dir.FullName))
			{
				throw new MimeException("Directory '" + dir.FullName + "' does not exist.");
			}

			//determine filename
			string fileToSave = null;
			// Name priority: the caller's filename first, then the attachment name, then the
			// filename parameter, then the name parameter, and finally a generated name.
			if (filename != null && filename.Trim().Length > 0)
			{
				fileToSave = filename; //use the one the user supplied
			}
			else
			{
				string attachName = this.AttachmentName();
				if (attachName != null && attachName.Length > 0)
				{
					fileToSave = attachName;
				}
				else if (this.Filename != null && this.Filename.Length > 0)
				{
					fileToSave = this.Filename;
				}
				else if (this.Name != null && this.Name.Length > 0)
				{
					fileToSave = this.Name;
				}
				else
				{
					//build a new filename
					fileToSave = this.GetNewFilename(suggestedName, this.ContentTypeString);
				}
			}

			string absoluteFilePath = dir.FullName + fileToSave;
			// When overwrite is off and the file already exists, nothing is written and false is
			// returned; no exception is raised.
			if (overwriteFile == false && File.Exists(absoluteFilePath))
			{
				return false;
			}

			//write data to file
			FileStream stream = null;
			try
			{
				stream = File.Create(absoluteFilePath);
			}
			catch (ArgumentException ex)
			{
				//try a new filename
				string newname = this.GetNewFilename(suggestedName, this.ContentTypeString);
				if (fileToSave != newname)
				{
					absoluteFilePath = dir.FullName + newname;
					stream = File.Create(absoluteFilePath);
				}
				else
				{
					throw ex;
				}
			}

			// The stream is closed also when WriteToStream throws.
			try
			{
				this.WriteToStream(stream);
			}
			finally
			{
				stream.Close();
			}
			stream = null;
			return true;
		}

		/// <summary>
		/// Saves the data of this MimePart as a file using the specified path and filename to the file.
		/// </summary>
		/// <param name="path">Path and filename of file to save</param>
		/// <returns>Value telling if the file was saved.</returns>
		public bool SaveAs(string path)
		{
			FileStream fs = File.Create(path);
			try
			{
				byte[] bits = this.Data();
				fs.Write(bits, 0, bits.Length);
			}
			finally
			{
				fs.Close();
			}
			fs = null;
			return true;
		}

		/// <summary>
		/// Sets the raw text property of this MimePart by encoding the string passed into it using the encoding type selected and the charset of this MimePart.
		/// </summary>
		/// <param name="text">The text that should be encoded.</param>
		/// <param name="encoding">Encoding value to be used when encoding.</param>
		public void SetRawText(string text, MimeEncoding encoding)
		{
			// A null text clears the body but leaves the headers untouched; the transfer-encoding
			// header is not set in that case.
			if (text == null)
			{
				this.rawText = string.Empty;
				return;
			}

			string charset = this.GetCharSet();
			// The Content-Transfer-Encoding header is always rewritten to match the encoding
			// applied below, so the header and the body stay consistent.
			this.ContentTransferEncoding = Header.ContentTransferEncoding(MimeUtility.GetTransferEncodingName(encoding));
			if (encoding == MimeEncoding.Base64)
			{
				System.Text.Encoding textEncoding = Utility.GetEncoding(charset);
				byte[] data = textEncoding.GetBytes(text);
				this.rawText = Utility.EncodeBase64(data);
			}
			else if (encoding == MimeEncoding.QuotedPrintable)
			{
				this.rawText = Utility.EncodeQP(text, charset);
			}
			else
			{
				this.rawText = text;
			}
		}

		/// <summary>
		/// Sets the raw text of this mimepart by encoding the byte array passed in withh the mime encoding passed in.
		/// </summary>
		/// <param name="data">Byte array containing data that needs to be encoded.</param>
		/// <param name="encoding">Encoding to be used.</param>
		public void SetRawText(byte[] data, MimeEncoding encoding)
		{
			// Unlike the string overload, this one never sets the Content-Transfer-Encoding
			// header. CreateFromBinary sets it before calling LoadData.
			if (data == null || data.Length == 0)
			{
				this.rawText = string.Empty;
				return;
			}

			if (encoding == MimeEncoding.Base64)
			{
				this.rawText = Utility.EncodeBase64(data);
			}
			else if (encoding == MimeEncoding.QuotedPrintable)
			{
				string charset = this.GetCharSet();
				System.Text.Encoding textEncoding = Utility.GetEncoding(charset);
				string contents = textEncoding.GetString(data);
				this.rawText = Utility.EncodeQP(contents, charset);
			}
			else
			{
				string charset = this.GetCharSet();
				System.Text.Encoding textEncoding = Utility.GetEncoding(charset);
				string contents = textEncoding.GetString(data);
				this.rawText = contents;
			}
		}

		/// <summary>
		/// Returns the string version of this MimePart.
		/// </summary>
		/// <returns>String containing text that represents the contents of this MimePart.</returns>
		public override string ToString()
		{
			StringBuilder returnString = new StringBuilder();

			//if there are headers output them first
			if (this.headers != null && this.headers.Count > 0)
			{
				returnString.Append(this.headers.ToString());
			}

			//append a starting line read so that we output the preamble in the right spot
			returnString.Append("\r\n");

			//check if we should use the mimeParts or rawText property
			if (this.mimeParts != null && this.mimeParts.Count > 0)
			{
				string boundary = this.Boundary;
				if (this.preamble != null)
				{
					returnString.Append(this.preamble);
					returnString.Append("\r\n");
				}

				// Each child starts with "--boundary" and CRLF. The CRLF placed before every
				// delimiter except the first is part of that delimiter, matching the trim done in
				// SplitByteSegments.
				for (int ii = 0; ii < this.mimeParts.Count; ii++)
				{
					if (ii > 0)
					{
						returnString.Append("\r\n");
					}

					MimePart currentPart = this.mimeParts[ii];
					returnString.Append("--");
					returnString.Append(boundary);
					returnString.Append("\r\n");
					returnString.Append(currentPart.ToString());
				}

				// The closing delimiter is "--boundary--". Children are written recursively, so
				// nested multiparts use their own boundaries.
				returnString.Append("\r\n--");
				returnString.Append(boundary);
				returnString.Append("--\r\n");
			}
			else
			{
				returnString.Append(this.rawText);
			}

			return returnString.ToString();
		}

		/// <summary>
		/// Writes the data of this MimePart to the Stream provided.
		/// </summary>
		/// <param name="stream">The stream to write the data to.</param>
		public void WriteToStream(Stream stream)
		{
			byte[] data = this.Data();
			if (data != null)
			{
				stream.Write(data, 0, data.Length);
			}
		}

		/// <summary>
		/// Writes the data of this MimePart to the Stream provided.
		/// </summary>
		/// <param name="stream">The stream to write the data to.</param>
		/// <param name="encoding">The text encoding to use when decoding the contents.</param>
		public void WriteToStream(Stream stream, Encoding encoding)
		{
			byte[] data = this.Data(encoding);
			if (data != null)
			{
				stream.Write(data, 0, data.Length);
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Parse the contents of a information of this MimePart using the encoding of its character set.
		/// </summary>
		/// <param name="text">The raw data of this MimePart</param>
		public void Parse(string text)
		{
			this.Parse(text, this.GetTextEncoding());
		}

		/// <summary>
		/// Parses the text information of this MimePart using a specified encoding.
		/// </summary>
		/// <param name="text">The raw data of this MimePart</param>
		public void Parse(string text, Encoding encoding)
		{
			global::MimeReader input = new global::MimeReader(encoding, text);
			this.Parse(input);
		}

		/// <summary>
		/// Parses the contents of a stream containing the information of this MimePart using the encoding of its character set.
		/// </summary>
		/// <param name="stream"></param>
		public void Parse(Stream stream)
		{
			this.Parse(stream, this.GetTextEncoding());
		}

		/// <summary>
		/// Parses the contents of a stream containing the information of this MimePart using a specified encoding.
		/// </summary>
		/// <param name="stream"></param>
		public void Parse(Stream stream, Encoding encoding)
		{
			global::MimeReader input = new global::MimeReader(stream, encoding);
			this.Parse(input);
		}

		/// <summary>
		/// Parses the contents of a byte array containing the information of this MimePart using the encoding of its character set.
		/// </summary>
		/// <param name="data"></param>
		public void Parse(byte[] data)
		{
			this.Parse(data, this.GetTextEncoding());
		}

		/// <summary>
		/// Parses the contents of a byte array containing the information for this MimePart.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="encoding">The text encoding to use when decoding the contents.</param>
		public void Parse(byte[] data, Encoding encoding)
		{
			global::MimeReader input = new global::MimeReader(data, encoding);
			this.Parse(input);
		}

		/// <summary>
		/// Headers must be read before the body, because the body parsing depends on the boundary
		/// and charset they carry.
		/// </summary>
		private void Parse(global::MimeReader input)
		{
			global::MimeReader.ReadHeaders(input, this.headers);
			this.ParseBody(input);
		}

		/// <summary>
		/// Splits a byte array on every occurrence of marker and returns the pieces in order. The
		/// first entry is always the bytes before the first marker, which is a zero-length array
		/// when the marker starts at offset 0. If the marker never occurs, the whole array is
		/// returned as the single entry, the same instance and not a copy.
		/// </summary>
		private static ArrayList SplitByteSegments(byte[] array, byte[] marker)
		{
			ArrayList returnArray = new ArrayList();

			int markerLength = marker.Length;
			int offset = 0;
			offset = MimeUtility.IndexOf(array, marker, offset);
			ArrayList tempArray = new ArrayList();
			while (offset > -1)
			{
				tempArray.Add(offset);
				// The search resumes after the end of the current match, so matches never overlap;
				// with marker "--" in "-----", only the matches at offsets 0 and 2 are found.
				offset = MimeUtility.IndexOf(array, marker, offset + markerLength);
			}

			if (tempArray.Count > 0)
			{
				int[] boundaryOffsets = (int[])tempArray.ToArray(typeof(int));

				//the first part before the first offset
				offset = boundaryOffsets[0];
				if (offset == 0)
				{
					returnArray.Add(new byte[0]); //zero length array
				}
				else
				{
					byte[] firstPart = new byte[offset];
					Array.Copy(array, 0, firstPart, 0, offset);
					returnArray.Add(firstPart);
				}

				//remaining parts
				for (int ii = 0; ii < boundaryOffsets.Length; ii++)
				{
					offset = boundaryOffsets[ii];
					int nextBoundary = array.Length; //total size of array
					if (ii + 1 < boundaryOffsets.Length)
					{
						nextBoundary = boundaryOffsets[ii + 1];
					}

					// Each piece starts just past its marker and one CRLF directly after it.
					offset += markerLength;
					if (offset + 1 < array.Length && array[offset] == '\r' && array[offset + 1] == '\n')
					{
						offset += 2;
					}

					// A marker followed at once by the next marker, or by the end of the array,
					// yields no piece at all. The result count can therefore be lower than the
					// number of markers plus one.
					if (nextBoundary > offset)
					{
						int length = nextBoundary - offset;
						try
						{
							int lastPos = offset + length;
							// A trailing CRLF in front of the next marker belongs to the
							// delimiter, not to the content. For example, offset 10 and next
							// marker at 20 give a length of 10, or 8 if bytes 18 and 19 are CR and
							// LF.
							if (((offset + length) > 2) && array[lastPos - 2] == '\r' && array[lastPos - 1] == '\n')
							{
								length -= 2;
							}
						}
						catch
						{
						}

						// After the CRLF trim, a piece can end up empty; empty pieces are dropped
						// rather than added.
						if (length > 0)
						{
							byte[] piece = new byte[length];
							Array.Copy(array, offset, piece, 0, length);
							returnArray.Add(piece);
						}
					}
				}
			}
			else
			{
				returnArray.Add(array); //no boundaries found add the entire thing as one item
			}

			return returnArray;
		}

		#endregion Private Methods

		/// <summary>
		/// Creates a new MimePart from the binary data passed in.
		/// </summary>
		/// <param name="data">Byte array containing the contents of the attachment.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromBinary(byte[] data)
		{
			return MimePart.CreateFromBinary(data, MimeEncoding.Base64);
		}

		/// <summary>
		/// Creates a new MimePart from the binary data passed in.
		/// </summary>
		/// <param name="data">Byte array containing the contents of the attachment.</param>
		/// <param name="mimeEncoding">MimeEncoding to use in the creation of the MimePart.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromBinary(byte[] data, MimeEncoding mimeEncoding)
		{
			MimePart mimePart = new MimePart();
			Header transferEncoding = new Header();
			transferEncoding.Name = HeaderNames.HEADER_CONTENT_TRANSER_ENCODING;
			transferEncoding.Value = MimeUtility.GetTransferEncodingName(mimeEncoding);
			mimePart.ContentTransferEncoding = transferEncoding;
			mimePart.LoadData(data);
			return mimePart;
		}

		/// <summary>
		/// Creates a new MimePart from the file path passed in.
		/// </summary>
		/// <param name="path">Path to the file to create from</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromFile(string path)
		{
			return MimePart.CreateFromFile(path, MimeEncoding.Base64);
		}

		/// <summary>
		/// Creates a new MimePart from the file path passed in.
		/// </summary>
		/// <param name="path">Path to the file to create from</param>
		/// <param name="mimeEncoding">MimeEncoding to use in the creation of the MimePart.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromFile(string path, MimeEncoding mimeEncoding)
		{
			MimeUtility.CheckForNonZeroLengthString("path", path);
			byte[] fileContents = MimeUtility.ReadBinaryFile(path);
			MimePart newPart = MimePart.CreateFromBinary(fileContents, mimeEncoding);

			string shortName = MimeUtility.GetFilenameWithoutDirectory(path);
			string mimeMappedType = MimeUtility.GetMimeMappedTypeFromFile(shortName);

			Header contentType = new Header();
			contentType.Name = HeaderNames.HEADER_CONTENT_TYPE;
			contentType.Value = mimeMappedType;
			newPart.ContentType = contentType;

			// Both the name parameter of Content-Type and the filename parameter of
			// Content-Disposition receive the bare file name, without any directory part.
			newPart.Name = shortName;
			newPart.Filename = shortName;

			return newPart;
		}

		/// <summary>
		/// Creates a new MimePart from the stream passed in.
		/// </summary>
		/// <param name="stream">Stream to create from.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromStream(Stream stream)
		{
			return MimePart.CreateFromStream(stream, MimeEncoding.Base64);
		}

		/// <summary>
		/// Creates a new MimePart from the stream passed in.
		/// </summary>
		/// <param name="stream">Stream to create from.</param>
		/// <param name="mimeEncoding">MimeEncoding to use in the creation of the MimePart.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromStream(Stream stream, MimeEncoding mimeEncoding)
		{
			byte[] data = MimeUtility.GetStreamBytes(stream);
			return MimePart.CreateFromBinary(data, mimeEncoding);
		}

		/// <summary>
		/// Creates a new MimePart from the string contents passed in.
		/// </summary>
		/// <param name="contents">String contents to convert to a MimePart.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromString(string contents)
		{
			// Uses ISO-8859-1 with quoted-printable by default. The charset is set before
			// SetRawText, so the encoding step uses it.
			return MimePart.CreateFromString(contents, "ISO-8859-1", MimeEncoding.QuotedPrintable);
		}

		/// <summary>
		/// Creates a new MimePart from the string contents passed in.
		/// </summary>
		/// <param name="contents">String contents to convert to a MimePart.</param>
		/// <param name="characterSet">Character set of the encoding of the string.</param>
		/// <returns>MimePart instance</returns>
		public static MimePart CreateFromString(string contents, string characterSet, MimeEncoding mimeEncoding)
		{
			MimePart mimePart = new MimePart();
			if (characterSet != null)
			{
				mimePart.CharSet = characterSet;
			}

			mimePart.SetRawText(contents, mimeEncoding);
			return mimePart;
		}

		#region Private Methods

		/// <summary>
		/// The caller's suggested name, or else a GUID without dashes, plus the extension mapped
		/// from the content type.
		/// </summary>
		private string GetNewFilename(string suggestedName, string contentType)
		{
			string filename = string.Empty;
			if (suggestedName != null)
			{
				filename = suggestedName + MimeUtility.GetFileExtensionFromMimeMappedType(contentType);
			}
			else
			{
				string cleanType = MimeUtility.GetFileExtensionFromMimeMappedType(contentType);
				filename = System.Guid.NewGuid().ToString().Replace("-", string.Empty) + cleanType;
			}

			return filename;
		}

		private string PreviewText_GetHead(string contents)
		{
			string pattern = "\\<HEAD\\>(.*?)\\</HEAD\\>";
			Match head = Regex.Match(contents, pattern);
			if (head.Groups["1"].Captures.Count > 0)
			{
				return head.Groups["1"].Captures[0].Value;
			}
			else
			{
				return string.Empty;
			}
		}

		private EncodingKind PreviewText_GetIgnoreFlag()
		{
			EncodingKind flag = EncodingKind.None;

			if (this.ContentTransferEncoding != null && this.ContentTransferEncoding.Value.Length > 0)
			{
				if (this.ContentTransferEncoding.ValueComplete.ToLower().IndexOf("quoted-printable") > -1)
				{
					flag = EncodingKind.AllStyleClassEntries;
				}
				else if (this.ContentTransferEncoding.ValueComplete.ToLower().IndexOf("base64") > -1)
				{
					flag = EncodingKind.AllEncodedEntities;
				}
			}

			return flag;
		}

		private string PreviewText_ParseHtml(string contents)
		{
			if (contents == null || contents.Trim().Length == 0)
			{
				return string.Empty;
			}

			//remove the style blocks of text
			contents = Regex.Replace(contents, "\\<style(.*?)>(.*?)\\</(\\s*?)style(\\s*?)\\>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

			//clean off the other tags
			contents = Regex.Replace(contents, "\\<(.*?)\\>", "\r\n");
			contents = Regex.Replace(contents, "\\<blockquote(.*?)\\>|\\<br(.*?)\\>|\\<p(.*?)\\>|\\<table(.*?)\\>", "\r\n");

			//remove unneccssary blank lines and spaces
			contents = contents.Replace(System.Environment.NewLine, "\r\n");
			contents = Regex.Replace(contents, "(\u0020){2,256}", "\r\n");
			contents = Regex.Replace(contents, "(\r\n){2,64}", "\r\n");
			return contents.Trim();
		}

		private string PreviewText_ParseText(string contents)
		{
			if (contents == null || contents.Trim().Length == 0)
			{
				return string.Empty;
			}

			contents = contents.Trim();
			contents = Regex.Replace(contents, "(\r\n){2,64}", "\r\n");

			return contents;
		}

		/// <summary>
		/// Decodes quoted-printable text into raw bytes. "=XX" becomes the byte with hex value XX,
		/// "=\r\n" (a soft line break) yields nothing, and any other character is written as its
		/// low byte.
		/// </summary>
		private byte[] PreviewText_UnEncodeQP(string contents)
		{
			System.IO.MemoryStream safeString = new System.IO.MemoryStream();

			for (int ii = 0; ii < contents.Length; ii++)
			{
				char check = contents[ii];
				if (check == '=')
				{
					//handle it specially
					char next1 = contents[++ii];
					char next2 = contents[++ii];
					if (next1 != '\r' || next2 != '\n')
					{
						string hexString = Convert.ToString(next1) + Convert.ToString(next2);
						try
						{
							// A pair that is not valid hex is dropped silently, and decoding
							// continues with the next character.
							byte hexValue = Convert.ToByte(hexString, 16);
							safeString.WriteByte(hexValue);
						}
						catch
						{
						}
					}
				}
				else
				{
					//handle as it is in normal cases for a string that is ascii and not has malformed characters
					try
					{
						safeString.WriteByte((byte)check);
					}
					catch
					{
					}
				}
			}

			return safeString.ToArray();
		}

		/// <summary>
		/// Falls back to UTF-8 whenever the resolved charset name is not supported.
		/// </summary>
		private Encoding GetTextEncoding()
		{
			Encoding textEncoding = Encoding.UTF8;
			try
			{
				textEncoding = Encoding.GetEncoding(this.GetCharSet());
			}
			catch
			{
				textEncoding = Encoding.UTF8;
			}

			return textEncoding;
		}

		private void ParseBody_DecodeHeaders()
		{
			// Only parts whose own charset is exactly us-ascii, in any case, have their headers
			// re-decoded; any other charset leaves them as parsed.
			if (this.CharSet != null && this.CharSet.ToLower() == "us-ascii")
			{
				this.ParseBody_DecodeHeadersUsingUTF7();
			}
		}

		/// <summary>
		/// Round-trips each header through ASCII bytes and the UTF-7 decoder, then parses it again.
		/// UTF-7 sequences that slipped into headers declared as us-ascii then come out as their
		/// decoded characters.
		/// </summary>
		private void ParseBody_DecodeHeadersUsingUTF7()
		{
			for (int ii = 0; ii < this.headers.Count; ii++)
			{
				Header currentHeader = this.headers[ii];
				string value = currentHeader.ToString();
				byte[] bits = System.Text.Encoding.ASCII.GetBytes(value);
				value = System.Text.Encoding.UTF7.GetString(bits);
				currentHeader.Parse(value);
			}
		}

		private void ParseAddressHeaders()
		{
			Header header = this.headers[HeaderNames.HEADER_FROM];
			this.ParseAddressHeader(header);

			header = this.headers[HeaderNames.HEADER_REPLY_TO];
			this.ParseAddressHeader(header);
		}

		private void ParseAddressHeader(Header header)
		{
			if (header == null)
			{
				return;
			}
			header.ParseAddresses();
		}

		#endregion Private Methods

		#region Internal Methods

		/// <summary>
		/// Sets the value of a header sub parameter
		/// </summary>
		/// <param name="headerName">Header to set the parameter on.</param>
		/// <param name="parameterName">Name of the paramater to set.</param>
		/// <param name="parameterValue">Value of the parameter to set.</param>
		internal void SetHeaderParameter(string headerName, string parameterName, string parameterValue)
		{
			//bail out if we have no info
			if (headerName == null || headerName.Trim().Length == 0)
			{
				return;
			}

			//get the header to set the sub parameter on
			Header header = this.headers[headerName];
			// When the header is missing and the value is empty, nothing is created. Clearing a
			// parameter therefore never adds an empty header.
			if (header == null)
			{
				//bail out if we are trying to remove a setting
				if (parameterValue == null || parameterValue.Trim().Length == 0)
				{
					return;
				}
			}

			//add the header and sub parameter
			if (header == null)
			{
				header = new Header();
				header.Name = headerName;
				this.headers.Add(header);
			}

			// A null or blank value removes the parameter instead of storing it.
			if (parameterValue != null && parameterValue.Trim().Length > 0)
			{
				header.HeaderParameters[parameterName] = parameterValue;
			}
			else
			{
				header.HeaderParameters.Remove(parameterName);
			}
		}

		#endregion Internal Methods
	}
}
