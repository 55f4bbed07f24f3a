using System;
using System.IO;
using aspNetMime;

/// <summary>
/// Reads a message file and prints each part's content type, attachment name and the first lines
/// of its decoded text. Usage: ReadMessage message-file [licence-file]
/// </summary>
internal static class Program
{
	private static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("Usage: ReadMessage message-file [licence-file]");
			return 2;
		}

		try
		{
			if (args.Length > 1)
			{
				MimeMessage.LoadLicenseFile(args[1]);
			}

			MimeMessage message = new MimeMessage();
			using (FileStream stream = File.OpenRead(args[0]))
			{
				message.LoadFromStream(stream);
			}
			Print(message, string.Empty);
		}
		catch (Exception ex) when (ex is MimeException || ex is IOException)
		{
			Console.Error.WriteLine(ex.Message);
			return 1;
		}
		return 0;
	}

	private static void Print(MimePart part, string indent)
	{
		Console.WriteLine(indent + "Content type:    " + part.ContentTypeString);
		Console.WriteLine(indent + "Attachment name: " + part.AttachmentName());
		string text = part.DecodedText();
		if (text != null)
		{
			string[] lines = text.Split('\n');
			for (int ii = 0; ii < lines.Length && ii < 5; ii++)
			{
				Console.WriteLine(indent + "| " + lines[ii].TrimEnd('\r'));
			}
		}
		for (int ii = 0; ii < part.MimeParts.Count; ii++)
		{
			Print(part.MimeParts[ii], indent + "  ");
		}
	}
}
