using System;
using System.Globalization;
using System.IO;
using System.Xml;
using aspNetMime;

/// <summary>
/// The licence check. The licence file's name, its element names, the licence type that expires
/// and the messages are the texts of StringTable, used as they are.
/// </summary>
internal static class LibraryInitializer
{
	/// <summary>
	/// Returns at once when the flag is set. Otherwise the licence file beside the application is
	/// checked and the flag set; with no file, or a file that fails, MimeException is thrown.
	/// </summary>
	internal static void Initialize(ref bool licensed)
	{
		if (licensed)
			return;

		string path = Path.Combine(AppContext.BaseDirectory, StringTable.Text10);
		if (!File.Exists(path))
			throw Refusal();

		Check(File.ReadAllText(path));
		licensed = true;
	}

	/// <summary>
	/// The licence must name this product in its product element; a licence of the type that
	/// expires is refused once its expiry date has passed.
	/// </summary>
	internal static void Check(string xml)
	{
		XmlDocument licence = new XmlDocument();
		try
		{
			licence.LoadXml(xml);
		}
		catch (XmlException)
		{
			throw Refusal();
		}

		XmlNode product = licence.GetElementsByTagName(StringTable.Text05)[0];
		XmlNode productName = (product == null) ? null : product[StringTable.Text06];
		if (productName == null || productName.InnerText.Trim() != StringTable.Text03)
			throw Refusal();

		XmlNode licenceType = licence.GetElementsByTagName(StringTable.Text08)[0];
		if (licenceType != null && licenceType.InnerText.Trim() == StringTable.Text04)
		{
			XmlNode expires = licence.GetElementsByTagName(StringTable.Text09)[0];
			DateTime expiryDate;
			if (expires == null ||
				!DateTime.TryParse(expires.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate) ||
				expiryDate.Date < DateTime.Today)
				throw Refusal();
		}
	}

	private static MimeException Refusal()
	{
		return new MimeException(StringTable.Text10 + Environment.NewLine + StringTable.Text11 + Environment.NewLine + StringTable.Text02);
	}
}
