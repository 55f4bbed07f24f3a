/*
 * Holds header-name constants in two spellings: the HEADER_ names in the mixed case a message is
 * written with, the others in lower case; the private constructor and sealed class leave nothing
 * to instantiate or derive.
 */
using System;

namespace aspNetMime
{
	/// <summary>
	/// Names of the headers the library reads and writes. The short names are lower case, because
	/// <see cref="Header.Parse"/> compares them with lower-cased header names.
	/// </summary>
	[CLSCompliant(true)]
	public sealed class HeaderNames
	{
		private HeaderNames()
		{
		}

		/// <summary>
		/// HeaderCollection finds headers without regard to case, so either spelling finds the same
		/// header; a header set through the name indexer takes the name it is set under, so these
		/// forms decide how it is written.
		/// </summary>
		public const string HEADER_CONTENT_DESCRIPTION = "Content-Description";
		public const string HEADER_CONTENT_DISPOSITION = "Content-Disposition";
		public const string HEADER_CONTENT_ID = "Content-ID";
		public const string HEADER_CONTENT_LOCATION = "Content-Location";
		public const string HEADER_CONTENT_TRANSER_ENCODING = "Content-Transfer-Encoding";
		public const string HEADER_CONTENT_TYPE = "Content-Type";
		public const string HEADER_DATE = "Date";
		public const string HEADER_FROM = "From";
		public const string HEADER_REPLY_TO = "Reply-To";

		public const string Bcc = "bcc";
		public const string Cc = "cc";
		public const string ContentDescription = "content-description";
		public const string ContentDisposition = "content-disposition";
		public const string ContentID = "content-id";
		public const string ContentLocation = "content-location";
		public const string ContentTransferEncoding = "content-transfer-encoding";
		public const string ContentType = "content-type";
		public const string MessageId = "message-id";
		public const string MimeVersion = "mime-version";
		public const string Priority = "priority";
		public const string ReplyTo = "reply-to";
		public const string ReturnPath = "return-path";
		public const string Subject = "subject";
		public const string To = "to";
		public const string XMailer = "x-mailer";
	}
}
