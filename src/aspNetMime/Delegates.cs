using System;

namespace aspNetMime
{
	#region BeforeLookupEventHandler
	/// <summary>
	/// Represents the method that handles the event raised before a lookup.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public delegate void BeforeLookupEventHandler(object sender, BeforeLookupEventArgs e);
	#endregion

	#region DNSblLookupBehavior
	/// <summary>
	/// Specifies how DNS blacklists are checked.
	/// </summary>
	public enum DNSblLookupBehavior : int
	{
		/// <summary>Checks all lists.</summary>
		CheckAll = 1,
		/// <summary>Stops at the first list that is located.</summary>
		FirstLocated = 2
	}
	#endregion

	#region EncodingKind
	/// <summary>
	/// Specifies which encoded entries are ignored when a preview is made.
	/// </summary>
	public enum EncodingKind : int
	{
		/// <summary>Nothing is ignored.</summary>
		None = 0,
		/// <summary>All style and class entries.</summary>
		AllStyleClassEntries = 1,
		/// <summary>All encoded entities.</summary>
		AllEncodedEntities = 2
	}
	#endregion

	#region LookupEventHandler
	/// <summary>
	/// Represents the method that handles the lookup event.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public delegate void LookupEventHandler(object sender, LookupEventArgs e);
	#endregion

	#region MimeEncoding
	/// <summary>
	/// Specifies the encoding of a MIME part.
	/// </summary>
	public enum MimeEncoding : int
	{
		/// <summary>No encoding.</summary>
		None = 0,
		/// <summary>Base 64 encoding.</summary>
		Base64 = 1,
		/// <summary>Quoted-printable encoding.</summary>
		QuotedPrintable = 2
	}
	#endregion

	#region MimeReportType
	/// <summary>
	/// Specifies the format of a report.
	/// </summary>
	public enum MimeReportType : int
	{
		/// <summary>Values separated by a separator.</summary>
		ValueSeparated = 1,
		/// <summary>XML.</summary>
		Xml = 2
	}
	#endregion

	#region ParseMessageEventHandler
	/// <summary>
	/// Represents the method that handles the event raised while parsing a message.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public delegate void ParseMessageEventHandler(object sender, ParseMessageEventArgs e);
	#endregion

	#region ReportAddingRowEventHandler
	/// <summary>
	/// Represents the method that handles the event raised when a report row is added.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public delegate void ReportAddingRowEventHandler(object sender, ReportAddingRowEventArgs e);
	#endregion
}
