/*
 * Reads a MIME stream both as text lines and as raw bytes, using one shared buffer. FillBuffer
 * reads up to 65535 bytes and decodes them with the current encoding; Peek, Read and ReadLine then
 * move charPos through the decoded chars. ReadToEnd and ReadUntil switch to bytes, and
 * TakeRemainingBytes finds which buffered bytes are still unread by re-encoding the chars already
 * consumed. ReadUntil puts the bytes from the delimiter onward back as the buffer, so text reading
 * resumes exactly at the delimiter.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Text;
using aspNetMime;

internal class MimeReader{
		private Stream stream;
		private	Encoding encoding;
		
		public Encoding TextEncoding
		{
			get {return encoding;}
			set {encoding = value;}
		}
		/// <summary>
		/// chars holds the decoded text of bytes[0..byteCount), and charPos is the next char to
		/// hand out; when charPos reaches chars.Length, the next read calls FillBuffer.
		/// </summary>
		private char[] chars = new char[0];
		private byte[] bytes = new byte[0];
		private int byteCount = 0;
		private int charPos = 0;
		// Bytes at the end of the buffer that do not yet make a whole character.
		private int pendingBytes = 0;
		private	int bufferSize = 65535;
		
		public MimeReader()
		{
			bytes = new byte[bufferSize];
			encoding = Encoding.Default;
		}
		
		public MimeReader(Stream stream)
			:this()
		{
			this.stream = stream;
		}
		
		public MimeReader(Stream stream, Encoding encoding)
			:this(stream)
		{
			this.encoding = encoding;
		}
		
		public MimeReader(byte[] data, Encoding encoding)
			: this(new MemoryStream(data), encoding)
		{}
		
		public MimeReader(string path, Encoding encoding): this(File.OpenRead(path), encoding) {}
		public MimeReader(Encoding encoding, string contents) : this(encoding.GetBytes(contents), encoding) {}		public void Close()
		{
			stream.Close();
			stream = null;
		}
		
		public int Peek()
		{
			// With a null stream FillBuffer returns 0, so Peek returns -1 like Read does.
			if (charPos == chars.Length && this.FillBuffer()==0)
				return -1;
			else
				return chars[charPos];
		}
		
		public int Read()
		{
			if (stream == null) return -1;
			if (charPos == chars.Length && this.FillBuffer()==0) return -1;
			return chars[charPos++];
		}
		
		public string ReadLine()
		{
			if (stream == null) return null;
			if (charPos == chars.Length && this.FillBuffer()==0) return null;
			
			StringBuilder builder = null;
			do
			{
				int i;
				for (i = charPos; i < chars.Length; i++)
				{
					// CR, LF and CRLF each end a line, and the ending is not part of the returned
					// string.
					switch (chars[i])
					{
						case '\r':
						case '\n':
							string line;
							if (builder != null)
							{
								builder.Append(chars, charPos, i - charPos);
								line = builder.ToString();
							}
							else
								line = new string(chars, charPos, i - charPos);
							charPos = i + 1;
							if (chars[i]=='\r')
							{
								// A CR at the very end of the buffer forces a fill so an LF can
								// still be skipped; for "a\r" then "\nb", this returns "a" and the
								// next line starts at "b".
								if (charPos<chars.Length || this.FillBuffer()>0)
									if  (chars[charPos] == '\n')
										charPos++;
							}
							return line;
					}
				}
				// No line ending was found in the rest of the buffer, so that text is kept and
				// more is read; at end of stream the partial line is returned without an ending.
				i = chars.Length - charPos;
				if (builder == null)
					builder = new StringBuilder(i + 80);
				builder.Append(chars, charPos, i);
			}
			while (this.FillBuffer() > 0);
			return builder.ToString();
		}
		
		public byte[] ReadToEnd()
		{
			// Buffered bytes not yet consumed as text come first, then the rest of the stream in
			// 65535-byte chunks.
			if (stream == null) return new byte[0];
			MemoryStream outStream = new MemoryStream();
			byte[] tBuf = TakeRemainingBytes();
			outStream.Write(tBuf,0,tBuf.Length);

			byte[] buffer = new byte[bufferSize];
			int bytesRead = stream.Read(buffer, 0, buffer.Length);
			while (bytesRead > 0)
			{
				outStream.Write(buffer,0,bytesRead);
				bytesRead = stream.Read(buffer, 0, buffer.Length);
			}
			return outStream.ToArray();
		}
		
		public byte[] ReadUntil(byte[] delimiter)
		{
			// A null or empty delimiter reads everything that is left.
			if (delimiter==null || delimiter.Length==0) return ReadToEnd();
			byte[] oData = new byte[0];
			if (stream == null) return oData;
			if (charPos == chars.Length && this.FillBuffer()==0) return oData;
			
			MemoryStream outStream = new MemoryStream();
			byte[] tBuf = TakeRemainingBytes();
			outStream.Write(tBuf,0,tBuf.Length);
			
			int tInd = MimeUtility.IndexOf(tBuf, delimiter, 0);
			
			while (tInd == -1)
			{
				if (this.FillBuffer()==0) break;
				tBuf = TakeRemainingBytes();
				outStream.Write(tBuf,0,tBuf.Length);
				// Later searches run over all bytes collected so far, so a delimiter split across
				// two fills is still found, and tInd counts from the start of outStream.
				tInd = MimeUtility.IndexOf(outStream.ToArray(), delimiter, 0);
			}
			
			if (tInd == -1)
				oData = outStream.ToArray();
			else
			{
				byte[] readBytes = outStream.ToArray();
				
				// With "abc--X" collected and delimiter "--", tInd is 3: "abc" is returned and
				// "--X" becomes the buffer, so the delimiter itself is left for the next read.
				oData = new byte[tInd];
				Array.Copy(readBytes, 0, oData, 0, oData.Length);

				bytes = new byte[readBytes.Length-tInd];
				
				Array.Copy(readBytes, tInd, bytes, 0, bytes.Length);
				byteCount = bytes.Length;
				charPos = 0;

				chars = new char[encoding.GetDecoder().GetCharCount(bytes, 0, bytes.Length)];
				encoding.GetDecoder().GetChars(bytes, 0, bytes.Length, chars, 0);
				pendingBytes = Math.Max(0, byteCount - encoding.GetByteCount(chars));
			}
			
			return oData;
		}
		
		/// <summary>
		/// Reads the header lines up to the first empty line. A line that starts with a space or a
		/// tab continues the header before it and is kept after a CRLF.
		/// </summary>
		public static void ReadHeaders(MimeReader reader, HeaderCollection headers)
		{
			string completeHeader = null;
			string line = reader.ReadLine();
			// Reading stops at the first empty line, which is consumed, or at end of stream.
			while (line != null && line.Length > 0)
			{
				if (completeHeader != null && (line[0] == ' ' || line[0] == '\t'))
				{
					completeHeader += "\r\n" + line;
				}
				else
				{
					if (completeHeader != null)
						headers.Add(new Header(completeHeader));
					completeHeader = line;
				}
				line = reader.ReadLine();
			}
			// The last header has no following line to trigger its Add, so it is added here.
			if (completeHeader != null)
				headers.Add(new Header(completeHeader));
		}
		
		public void SkipOneLineForMultiPartEnding()
		{
			ReadLine();
		}
		
		int FillBuffer()
		{
			if (stream == null)
			{
				charPos = 0;
				chars = new char[0];
				return 0;
			}
			charPos = 0;
			// Each fill restarts at character 0, reading at most 65535 bytes. The bytes of a
			// character that the last fill split are moved to the front, so it is decoded whole.
			// ReadUntil can leave a buffer as short as its delimiter; it gets its full size back
			// first, so split bytes never fill it.
			if (bytes.Length < bufferSize)
				Array.Resize(ref bytes, bufferSize);
			// Carried-over bytes of a split character move to the front before new bytes are read
			// after them.
			Array.Copy(bytes, byteCount - pendingBytes, bytes, 0, pendingBytes);
			byteCount = pendingBytes + stream.Read(bytes, pendingBytes, bytes.Length - pendingBytes);
			// Nothing new was read, so only carried-over bytes remain, and this counts as end of
			// stream.
			if (byteCount == pendingBytes)
			{
				chars = new char[0];
				return 0;
			}
			chars = new char[encoding.GetDecoder().GetCharCount(bytes, 0, byteCount)];
			encoding.GetDecoder().GetChars(bytes, 0, byteCount, chars, 0);
			// Bytes beyond what the decoded chars re-encode to are treated as an unfinished
			// character and kept for the next fill.
			pendingBytes = Math.Max(0, byteCount - encoding.GetByteCount(chars));
			return chars.Length;
		}
		
		byte[] TakeRemainingBytes()
		{
			MemoryStream tempStream = new MemoryStream();
			// usedBytes is how many buffered bytes the consumed chars took up; the bytes after
			// that are returned, and the char buffer is marked as fully used.
			int usedBytes = encoding.GetEncoder().GetByteCount(chars, 0, charPos, false);
			if (usedBytes > -1 && usedBytes < byteCount)
			{
				charPos = chars.Length;
				pendingBytes = 0;
				tempStream.Write(bytes,usedBytes,byteCount-usedBytes);
			}
			return tempStream.ToArray();
		}
	}
