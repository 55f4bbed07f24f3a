/*
 * Drives MessageProcessor over files, directories and a mailbox file, recording every ParseMessage
 * event it raises. The tests check the order in which files are visited and how Cancel and
 * ThrowException in the event arguments steer the loop. They also check how a mailbox is split
 * into messages, which rows reach a MimeReport in CSV and XML, and that a SynchronizingObject
 * moves the handler onto another thread while the loop waits for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using aspNetMime;
using Xunit;

public class ProcessorTests : LicensedTests
{
	/// <summary>
	/// Creates any subfolder named in the relative path before writing, and returns the full path;
	/// the default text is a one-part message.
	/// </summary>
	private string Write(string name, string text = "Subject: x\r\n\r\nHello\r\n")
	{
		string path = Path.Combine(dir, name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
		return path;
	}

	/// <summary>
	/// Keeps every event's arguments in the order raised, then runs the optional action, which can
	/// set Cancel or ThrowException on them.
	/// </summary>
	private static List<ParseMessageEventArgs> Record(MessageProcessor processor, Action<ParseMessageEventArgs> handle = null)
	{
		List<ParseMessageEventArgs> seen = new List<ParseMessageEventArgs>();
		processor.ParseMessage += (sender, e) =>
		{
			seen.Add(e);
			if (handle != null)
				handle(e);
		};
		return seen;
	}

	[Fact]
	public void DirectoryIsProcessedOwnFilesFirst()
	{
		string nested = Write(Path.Combine("sub", "b.eml"));
		string top = Write("a.eml");
		Write("c.txt");
		MessageProcessor processor = new MessageProcessor();
		List<ParseMessageEventArgs> seen = Record(processor);

		processor.ProcessDirectory(dir, "*.eml", true);
		Assert.Equal(new[] { top, nested }, seen.Select(e => e.Filename));
		Assert.Equal("Hello", seen[0].Message.RawText.TrimEnd());
	}

	[Fact]
	public void CancelStopsAfterThatFile()
	{
		MessageProcessor processor = new MessageProcessor();
		List<ParseMessageEventArgs> seen = Record(processor, e => e.Cancel = true);
		// Cancel set in the first event ends the run, so b.eml is never parsed.
		processor.ProcessFiles(new[] { Write("a.eml"), Write("b.eml") });
		Assert.Single(seen);
	}

	[Fact]
	public void UnreadableFileThrowsUnlessTheHandlerClearsThrowException()
	{
		string[] files = { Path.Combine(dir, "missing.eml"), Write("good.eml") };
		// With no handler, the missing file's exception escapes; once a handler clears
		// ThrowException, the exception arrives in ProcessingException and processing goes on to
		// good.eml.
		Assert.Throws<FileNotFoundException>(() => new MessageProcessor().ProcessFiles(files));

		MessageProcessor processor = new MessageProcessor();
		List<ParseMessageEventArgs> seen = Record(processor, e => e.ThrowException = false);
		processor.ProcessFiles(files);
		Assert.Equal(2, seen.Count);
		Assert.IsType<FileNotFoundException>(seen[0].ProcessingException);
		Assert.Null(seen[1].ProcessingException);
	}

	[Fact]
	public void BlankPathsAreRejected()
	{
		MessageProcessor processor = new MessageProcessor();
		// A path of only whitespace is rejected just as null is.
		Assert.Throws<ArgumentNullException>(() => processor.ProcessDirectory(" "));
		Assert.Throws<ArgumentNullException>(() => processor.ProcessMBXFile(null));
	}

	[Fact]
	public void MailboxIsSplitAtItsDelimiterLines()
	{
		// Three events from three delimiter lines means "from three" also starts a message, so the
		// delimiter is matched without regard to case; with a case-sensitive match there would be
		// two.
		string mailbox = Write("box.mbx", "From one\r\nSubject: 1\r\n\r\nA\r\nFrom two\r\n\r\nB\r\nfrom three\r\n\r\nC\r\n");
		MessageProcessor processor = new MessageProcessor();
		processor.MBXDelimiter = "From ";
		List<ParseMessageEventArgs> seen = Record(processor);
		processor.ProcessMBXFile(mailbox);
		Assert.Equal(3, seen.Count);

		processor = new MessageProcessor();
		processor.MBXDelimiter = "From ";
		// The lambda reads the variable seen when it runs, by then the new list, so it cancels on
		// the second message and the third is never parsed.
		seen = Record(processor, e => e.Cancel = seen.Count == 2);
		processor.ProcessMBXFile(mailbox);
		Assert.Equal(2, seen.Count);
	}

	[Fact]
	public void ReportHoldsOneRowPerProcessedFile()
	{
		MessageProcessor processor = new MessageProcessor();
		processor.Report = new MimeReport();
		processor.ProcessFiles(new[] { Write("a.eml"), Write("b,c.eml") });

		// Each CSV row starts with the file name without its folder, and a name holding a comma is
		// quoted.
		string[] rows = processor.Report.ToString().Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(2, rows.Length);
		Assert.StartsWith("a.eml,", rows[0]);
		Assert.StartsWith("\"b,c.eml\",", rows[1]);

		// Switching ReportType to Xml renders the same rows as child elements of one root, each
		// holding a FileName element.
		processor.Report.ReportType = MimeReportType.Xml;
		XElement xml = XElement.Parse(processor.Report.ToString());
		Assert.Equal(new[] { "a.eml", "b,c.eml" }, xml.Elements().Select(row => (string)row.Element("FileName")));
	}

	[Fact]
	public void CancelledReportRowIsLeftOut()
	{
		MimeReport report = new MimeReport();
		// Cancelling ReportAddingRow drops only that file's row; the file is still processed and
		// b.eml keeps its row.
		report.ReportAddingRow += (sender, e) => e.Cancel = e.Message.Filename.EndsWith("a.eml");
		MessageProcessor processor = new MessageProcessor();
		processor.Report = report;
		processor.ProcessFiles(new[] { Write("a.eml"), Write("b.eml") });
		Assert.StartsWith("b.eml,", Assert.Single(report.ToString().Split("\r\n", StringSplitOptions.RemoveEmptyEntries)));
	}

	[Fact]
	public void SynchronizingObjectRunsTheHandlerOnItsThreadBeforeCancelIsRead()
	{
		OtherThread other = new OtherThread();
		MessageProcessor processor = new MessageProcessor();
		processor.SynchronizingObject = other;
		List<object> sources = new List<object>();
		int thread = 0;
		processor.ParseMessage += (sender, e) =>
		{
			lock (sources)
				sources.Add(sender);
			thread = Environment.CurrentManagedThreadId;
			// The handler takes its time, as on a busy window's thread.
			Thread.Sleep(100);
			e.Cancel = true;
		};

		// If the processor read Cancel before the delayed handler had set it, b.eml would be
		// processed and add a second sender.
		processor.ProcessFiles(new[] { Write("a.eml"), Write("b.eml") });
		// Joining every worker ensures any thread BeginInvoke started has finished before the
		// asserts run.
		foreach (Thread worker in other.Workers.ToArray())
			worker.Join();
		Assert.Null(other.Error);
		Assert.Same(processor, Assert.Single(sources));
		Assert.NotEqual(Environment.CurrentManagedThreadId, thread);
	}

	// Runs each call it is handed on a thread of its own: BeginInvoke returns at once, Invoke waits
	// for the call.
	private sealed class OtherThread : ISynchronizeInvoke
	{
		/// <summary>
		/// Every thread started by BeginInvoke, kept so the test and Invoke can join them.
		/// </summary>
		public readonly List<Thread> Workers = new List<Thread>();
		/// <summary>
		/// Holds an exception thrown by a call on a worker thread, which would otherwise go unseen
		/// by the test.
		/// </summary>
		public Exception Error;

		public bool InvokeRequired
		{
			// Always true, so a caller that checks it must route each call through Invoke or
			// BeginInvoke.
			get { return true; }
		}

		public IAsyncResult BeginInvoke(Delegate method, object[] args)
		{
			Thread worker = new Thread(() =>
			{
				try
				{
					method.DynamicInvoke(args);
				}
				catch (Exception ex)
				{
					Error = ex;
				}
			});
			Workers.Add(worker);
			worker.Start();
			// No IAsyncResult is made, which is why EndInvoke cannot be used.
			return null;
		}

		public object EndInvoke(IAsyncResult result)
		{
			throw new NotSupportedException();
		}

		public object Invoke(Delegate method, object[] args)
		{
			BeginInvoke(method, args);
			// The thread BeginInvoke just added is the last in Workers; joining it makes Invoke
			// wait for the call, though its return value is dropped.
			Workers[Workers.Count - 1].Join();
			return null;
		}
	}
}
