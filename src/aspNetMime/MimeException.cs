using System;

namespace aspNetMime
{
	/// <summary>
	/// The exception that is thrown when a message, part, address or licence cannot be handled.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class MimeException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the MimeException class with a message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public MimeException(string message) : base(message)
		{
		}
	}
}
