using System;
using System.IO;
using System.Text;

namespace aspNetMime
{
	/// <summary>
	/// Represents a whole e-mail message: the top MimePart with its headers and parts.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class MimeMessage : MimePart
	{
		/// <summary>
		/// Set once the licence check has passed; every MimePart, Address and AddressCollection
		/// constructor checks it.
		/// </summary>
		internal static bool libraryState;

		private string filename;

		/// <summary>
		/// Initializes a new, empty instance of the MimeMessage class.
		/// </summary>
		public MimeMessage()
		{
		}

		/// <summary>
		/// Initializes a new instance of the MimeMessage class from the raw text of a message.
		/// </summary>
		/// <param name="text">The raw text of the message including headers and contents.</param>
		public MimeMessage(string text)
			: base(text)
		{
		}

		/// <summary>
		/// Gets or sets the path of the file or the name of the mailbox entry the message came from.
		/// </summary>
		public new string Filename
		{
			get { return this.filename; }
			set { this.filename = value; }
		}

		/// <summary>
		/// Gets the Subject header, or an empty header when the message has none.
		/// </summary>
		public Header Subject
		{
			get { return Header.EmptyHeader(this.Headers[HeaderNames.Subject]); }
		}

		/// <summary>
		/// Loads the message from a stream.
		/// </summary>
		/// <param name="stream">Stream containing the raw text of the message.</param>
		public void LoadFromStream(Stream stream)
		{
			this.Parse(stream);
		}

		/// <summary>
		/// Loads the message from its raw text.
		/// </summary>
		/// <param name="text">The raw text of the message.</param>
		/// <param name="encoding">The text encoding to use when reading the text.</param>
		public void LoadFromText(string text, Encoding encoding)
		{
			this.Parse(text, encoding);
		}

		/// <summary>
		/// Checks the licence in a file and, when it passes, lets the library be used.
		/// </summary>
		/// <param name="path">Path of the licence file.</param>
		/// <exception cref="MimeException">The licence is refused.</exception>
		public static void LoadLicenseFile(string path)
		{
			LoadLicenseString(File.ReadAllText(path));
		}

		/// <summary>
		/// Checks a licence given as XML text and, when it passes, lets the library be used.
		/// </summary>
		/// <param name="xml">The licence.</param>
		/// <exception cref="MimeException">The licence is refused.</exception>
		public static void LoadLicenseString(string xml)
		{
			LibraryInitializer.Check(xml);
			libraryState = true;
		}
	}
}
