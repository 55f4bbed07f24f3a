using System;

namespace aspNetMime
{
	#region BeforeLookupEventArgs
	/// <summary>
	/// Provides data for the event raised before a lookup.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class BeforeLookupEventArgs : EventArgs
	{
	}
	#endregion

	#region LookupEventArgs
	/// <summary>
	/// Provides data for the lookup event.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class LookupEventArgs : EventArgs
	{
	}
	#endregion

	#region ParseMessageEventArgs
	/// <summary>
	/// Provides data for the <see cref="MessageProcessor.ParseMessage"/> event.
	/// </summary>
	[CLSCompliant(true)]
	public class ParseMessageEventArgs : EventArgs
	{
		private string filename;
		private MimeMessage message;
		private byte[] data;
		private Exception processingException;
		private bool throwException = true;
		private bool cancel;

		/// <summary>
		/// Initializes a new instance of the ParseMessageEventArgs class.
		/// </summary>
		/// <param name="filename">The file or the name of the message taken from a mailbox.</param>
		/// <param name="message">The message that was loaded.</param>
		public ParseMessageEventArgs(string filename, MimeMessage message)
		{
			this.filename = filename;
			this.message = message;
		}

		/// <summary>
		/// Gets the file or the name of the message taken from a mailbox.
		/// </summary>
		public string Filename
		{
			get { return this.filename; }
		}

		/// <summary>
		/// Gets the message that was loaded.
		/// </summary>
		public MimeMessage Message
		{
			get { return this.message; }
		}

		/// <summary>
		/// Gets or sets the raw bytes of the message; null when they could not be read.
		/// </summary>
		public byte[] Data
		{
			get { return this.data; }
			set { this.data = value; }
		}

		/// <summary>
		/// Gets or sets the exception raised while the message was read or loaded, if any.
		/// </summary>
		public Exception ProcessingException
		{
			get { return this.processingException; }
			set { this.processingException = value; }
		}

		/// <summary>
		/// Gets or sets a value telling if the ProcessingException is thrown after the event.
		/// True unless a handler clears it.
		/// </summary>
		public bool ThrowException
		{
			get { return this.throwException; }
			set { this.throwException = value; }
		}

		/// <summary>
		/// Gets or sets a value telling if processing stops after this message.
		/// </summary>
		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
	#endregion

	#region ReportAddingRowEventArgs
	/// <summary>
	/// Provides data for the <see cref="MimeReport.ReportAddingRow"/> event.
	/// </summary>
	[CLSCompliant(true)]
	public class ReportAddingRowEventArgs : EventArgs
	{
		private MimeMessage message;
		private bool cancel;

		/// <summary>
		/// Initializes a new instance of the ReportAddingRowEventArgs class.
		/// </summary>
		/// <param name="message">The message the row is made from.</param>
		public ReportAddingRowEventArgs(MimeMessage message)
		{
			this.message = message;
		}

		/// <summary>
		/// Gets the message the row is made from.
		/// </summary>
		public MimeMessage Message
		{
			get { return this.message; }
		}

		/// <summary>
		/// Gets or sets a value telling if the row is left out of the report.
		/// </summary>
		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
	#endregion
}
