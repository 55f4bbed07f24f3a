using System;
using System.Collections;
using System.Text;

namespace aspNetMime
{
	/// <summary>
	/// The body half of MimePart: reading the body from a reader and decoding it.
	/// </summary>
	public partial class MimePart
	{
		/// <summary>
		/// Gets the raw text decoded by the Content-Transfer-Encoding of this MimePart.
		/// </summary>
		/// <param name="encoding">The text encoding of the decoded contents.</param>
		/// <returns>Byte array of data, or null when there is no raw text.</returns>
		public byte[] Data(Encoding encoding)
		{
			if (this.rawText == null)
			{
				return null;
			}

			MimeEncoding transferEncoding = this.GetTransferEncoding();
			if (transferEncoding == MimeEncoding.Base64)
			{
				return Utility.DecodeBase64(this.rawText);
			}
			else if (transferEncoding == MimeEncoding.QuotedPrintable)
			{
				return encoding.GetBytes(Utility.DecodeQP(this.rawText, encoding));
			}
			return encoding.GetBytes(this.rawText);
		}

		/// <summary>
		/// Retrieves the raw text of this MimePart decoded with its character set.
		/// </summary>
		/// <param name="ignoreCase">Indicates if quoted-printable escapes are matched without case.</param>
		/// <returns>Processed string, or null when there is no raw text.</returns>
		public string DecodedText(bool ignoreCase)
		{
			if (this.rawText == null)
			{
				return null;
			}

			Encoding textEncoding = this.GetTextEncoding();
			MimeEncoding transferEncoding = this.GetTransferEncoding();
			if (transferEncoding == MimeEncoding.Base64)
			{
				return Utility.FromBase64String(this.rawText, textEncoding);
			}
			else if (transferEncoding == MimeEncoding.QuotedPrintable)
			{
				return Utility.DecodeQP(this.rawText, textEncoding, ignoreCase);
			}
			return this.rawText;
		}

		/// <summary>
		/// The rest of the reader becomes the raw text, read with the charset of this MimePart.
		/// </summary>
		internal void Load(global::MimeReader input)
		{
			this.rawText = this.GetTextEncoding().GetString(input.ReadToEnd());
		}

		/// <summary>
		/// A multipart body is cut at its boundary: the first piece is the preamble, each following
		/// piece a child part, and the piece after the closing delimiter is dropped. Any other body
		/// becomes the raw text.
		/// </summary>
		private void ParseBody(global::MimeReader input)
		{
			string boundary = this.Boundary;
			if (this.IsMultiPart() && boundary != null && boundary.Length > 0)
			{
				Encoding encoding = input.TextEncoding;
				ArrayList pieces = SplitByteSegments(input.ReadToEnd(), Encoding.ASCII.GetBytes("--" + boundary));
				this.preamble = encoding.GetString((byte[])pieces[0]);
				for (int ii = 1; ii < pieces.Count; ii++)
				{
					byte[] piece = (byte[])pieces[ii];
					// Only the piece after the closing "--boundary--" starts with "--".
					if (piece.Length > 1 && piece[0] == '-' && piece[1] == '-')
					{
						break;
					}
					this.mimeParts.Add(new MimePart(piece, encoding, this));
				}
			}
			else
			{
				this.Load(input);
			}

			this.ParseBody_DecodeHeaders();
			this.ParseAddressHeaders();
		}

		/// <summary>
		/// Sets the raw text from binary data, encoded as the Content-Transfer-Encoding names.
		/// </summary>
		private void LoadData(byte[] data)
		{
			this.SetRawText(data, this.GetTransferEncoding());
		}

		private MimeEncoding GetTransferEncoding()
		{
			string value = Header.EmptyHeader(this.ContentTransferEncoding).Value.ToLower();
			if (value.IndexOf(MimeUtility.GetTransferEncodingName(MimeEncoding.Base64)) > -1)
			{
				return MimeEncoding.Base64;
			}
			else if (value.IndexOf(MimeUtility.GetTransferEncodingName(MimeEncoding.QuotedPrintable)) > -1)
			{
				return MimeEncoding.QuotedPrintable;
			}
			return MimeEncoding.None;
		}
	}
}
