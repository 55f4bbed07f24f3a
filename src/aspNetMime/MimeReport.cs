using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace aspNetMime
{
	/// <summary>
	/// A report of processed messages: one row a message with its file, subject, sender and date.
	/// </summary>
	[CLSCompliant(true)]
	public class MimeReport
	{
		private static readonly string[] ColumnNames = { "FileName", "FilePath", "Subject", "Sender", "SentDate" };

		private ArrayList rows = new ArrayList();
		private MimeReportType reportType = MimeReportType.ValueSeparated;
		private readonly string separator = ",";

		/// <summary>
		/// Occurs before a row is added; a handler can cancel to leave the row out.
		/// </summary>
		public event ReportAddingRowEventHandler ReportAddingRow;

		/// <summary>
		/// Gets or sets the format that <see cref="ToString"/> writes.
		/// </summary>
		public MimeReportType ReportType
		{
			get { return this.reportType; }
			set { this.reportType = value; }
		}

		/// <summary>
		/// Adds a row for a message, unless a ReportAddingRow handler cancels it.
		/// </summary>
		/// <param name="message">The processed message.</param>
		public void AddToReport(MimeMessage message)
		{
			MimeHeaderRecord record = new MimeHeaderRecord();
			if (message.Filename != null)
			{
				record.FileName = Path.GetFileName(message.Filename);
				record.FilePath = Path.GetDirectoryName(message.Filename);
			}
			record.Subject = message.Subject.Value;
			Header from = message.Headers[HeaderNames.HEADER_FROM];
			if (from != null)
			{
				record.Sender = from.Value;
			}
			Header date = message.Headers[HeaderNames.HEADER_DATE];
			if (date != null)
			{
				record.SentDate = Utility.FromEmailDate(date.Value);
			}

			ReportAddingRowEventArgs e = new ReportAddingRowEventArgs(message);
			if (this.ReportAddingRow != null)
			{
				this.ReportAddingRow(this, e);
			}
			if (!e.Cancel)
			{
				this.rows.Add(record);
			}
		}

		/// <summary>
		/// Writes the rows in the report type: one line a row with the values between separators,
		/// or an XML document with one element a row.
		/// </summary>
		public override string ToString()
		{
			if (this.reportType == MimeReportType.Xml)
			{
				XElement report = new XElement("MimeReport");
				foreach (MimeHeaderRecord record in this.rows)
				{
					XElement row = new XElement("Message");
					string[] values = GetValues(record);
					for (int ii = 0; ii < values.Length; ii++)
					{
						row.Add(new XElement(ColumnNames[ii], values[ii]));
					}
					report.Add(row);
				}
				return report.ToString();
			}

			StringBuilder text = new StringBuilder();
			foreach (MimeHeaderRecord record in this.rows)
			{
				string[] values = GetValues(record);
				for (int ii = 0; ii < values.Length; ii++)
				{
					if (ii > 0)
					{
						text.Append(this.separator);
					}
					text.Append(this.Quote(values[ii]));
				}
				text.Append("\r\n");
			}
			return text.ToString();
		}

		private static string[] GetValues(MimeHeaderRecord record)
		{
			string sentDate = (record.SentDate == DateTime.MinValue) ? string.Empty : record.SentDate.ToString("s");
			return new string[] { record.FileName, record.FilePath, record.Subject, record.Sender, sentDate };
		}

		// A value holding the separator, a quote or a line break is quoted, its quotes doubled.
		private string Quote(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (value.IndexOf(this.separator) > -1 || value.IndexOfAny(new char[] { '"', '\r', '\n' }) > -1)
			{
				return "\"" + value.Replace("\"", "\"\"") + "\"";
			}
			return value;
		}
	}
}
