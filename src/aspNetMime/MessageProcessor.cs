/*
 * Loads mail messages into MimeMessage objects, either one per file from a file list or a
 * directory search, or several split out of a single mailbox text file. Each loaded message goes
 * to the optional Report, then through OnParseMessageProxy, which raises ParseMessage with the raw
 * bytes and any load exception. A handler can stop the run by setting Cancel, or keep the
 * exception from being rethrown by clearing ThrowException. With no handler, the first load
 * failure is rethrown and ends processing. When SynchronizingObject is set, handlers run through
 * its Invoke instead of being called directly.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Specialized;
using System.ComponentModel;


namespace aspNetMime
{
	/// <summary>
	///    Class for processing messages.
	/// </summary>
	public class MessageProcessor
	{
        public MessageProcessor()
        {
        }
        // PROPERTIES
        private ISynchronizeInvoke iSynchronizeInvoke;
        /// <summary>
        /// Optional; when set, OnParseMessage raises the event through this object's Invoke, so
        /// handlers run wherever that object marshals calls, such as a UI thread.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                return iSynchronizeInvoke;
            }
            set
            {
                iSynchronizeInvoke = value;
            }
        }

        private MimeReport _report;
        /// <summary>
        /// Null by default, and then AddToReport does nothing.
        /// </summary>
        public MimeReport Report
        {
            get
            {
                return _report;
            }
            set
            {
                _report = value;
            }
        }

        private string mbxdelimiter = StringDecryptor.Decrypt("ᓏᓛᓘᓖᒉᒥ");
        /// <summary>
        /// Marks where a new message begins in a mailbox: ProcessMBXFile tests whether each line
        /// starts with it, ignoring case under the current culture.
        /// </summary>
        public string MBXDelimiter
        {
            get
            {
                return mbxdelimiter;
            }
            set
            {
                mbxdelimiter = value;
            }
        }

        // PUBLIC METHODS
        public void AddToReport(MimeMessage message)
        {
            if (_report != null)
            {
                _report.AddToReport(message);
            }
        }

        /// <summary>
        /// Overloads without a pattern use the default pattern returned by StringDecryptor.Decrypt,
        /// and overloads without a flag search only the top directory.
        /// </summary>
        public void ProcessDirectory(System.String path)
        {
            ProcessDirectory(path, StringDecryptor.Decrypt("ᒓᒗᒓ"));
        }

        public void ProcessDirectory(System.String path, bool recurseDirectory)
        {
            ProcessDirectory(path, StringDecryptor.Decrypt("ᒓᒗᒓ"), recurseDirectory);
        }

        public void ProcessDirectory(System.String path, System.String searchPattern)
        {
            ProcessDirectory(path, searchPattern, false);
        }

        public void ProcessDirectory(System.String path, System.String searchPattern, bool recurseDirectory)
        {
            // A path that is null, empty or only whitespace throws before any directory access.
            if (path == null || path.Trim().Length == 0)
            {
                throw new System.ArgumentNullException(
                    StringDecryptor.Decrypt("ᓙᓊᓝᓑ"),
                    StringDecryptor.Decrypt("ᒹᓊᓝᓑᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓞᓕᓕᒉᓘᓛᒉᓊᓗᒉᓜᓝᓛᓒᓗᓐᒗ"));
            }

            if (searchPattern == null)
                searchPattern = StringDecryptor.Decrypt("ᒓᒗᒓ");

            System.String[] files = null;

            // Directory.GetFiles here matches only files directly inside path.
            if (!recurseDirectory)
            {
                files = System.IO.Directory.GetFiles(path, searchPattern);
            }
            else
            {
                System.Collections.Specialized.StringCollection allFiles =
                    new System.Collections.Specialized.StringCollection();

                // Collected depth-first, so a folder's own files come before those of its
                // subfolders; the list is then copied to an array so both branches hand
                // ProcessFiles the same type.
                GetFilesRecurse(path, allFiles, searchPattern);

                files = new System.String[allFiles.Count];
                allFiles.CopyTo(files, 0);
            }

            ProcessFiles(files);

        }


        /// <summary>
        /// Each file is handled on its own: a read or parse failure is captured rather than thrown,
        /// so the handler sees it together with whatever data and partly loaded message exist.
        /// </summary>
        public void ProcessFiles(System.String[] files)
        {
            if (files == null || files.Length == 0)
                return; // no files to process

            for (int i = 0; i < files.Length; i++)
            {
                System.Exception processingException = null;
                System.String file = files[i];
                // Stays null when ReadBinaryFile fails, and the handler receives it that way.
                byte[] data = null;

                MimeMessage message = new MimeMessage();
                try
                {
                    data = MimeUtility.ReadBinaryFile(file);
                    message.Filename = file;
                    message.LoadFromStream(new System.IO.MemoryStream(data));
                    AddToReport(message);
                }
                catch (System.Exception ex)
                {
                    processingException = ex;
                }
                bool cancel;
                // A captured exception can escape here: it is rethrown unless a handler cleared
                // ThrowException or set Cancel, and a rethrow ends the loop for the remaining
                // files.
                OnParseMessageProxy(file, data, ref message, ref processingException, out cancel);
                message = null;

                // Cancel stops before the next file, and files already processed stay in the
                // report.
                if (cancel == true)
                    break;
            }
        }
        public void ProcessMBXFile(System.String mailboxPath)
        {
            ProcessMBXFile(mailboxPath, System.Text.Encoding.Default);
        }

        /// <summary>
        /// A null encoding falls back to Encoding.Default, which is used both to read the file and
        /// to turn each message's text back into bytes for the handler.
        /// </summary>
        public void ProcessMBXFile(System.String mailboxPath, System.Text.Encoding encoding)
        {
            if (encoding == null)
                encoding = System.Text.Encoding.Default;

            if (mailboxPath == null || mailboxPath.Trim().Length == 0)
            {
                throw new System.ArgumentNullException(StringDecryptor.Decrypt("ᓖᓊᓒᓕᓋᓘᓡᒹᓊᓝᓑ"),
                    StringDecryptor.Decrypt("ᓖᓊᓒᓕᓋᓘᓡᒹᓊᓝᓑᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓗᓞᓕᓕᒉᓘᓛᒉᓊᒉᓣᓎᓛᓘᒉᓕᓎᓗᓐᓝᓑᒉᓜᓝᓛᓒᓗᓐᒗ"));
            }

            // The reader is disposed when the method ends, also when a rethrown exception ends it.
            using System.IO.StreamReader mbxReader = new System.IO.StreamReader(mailboxPath, encoding);
            System.String line;
            int messageCounter = 0;
            // Message names come from the mailbox file name without its extension plus a fixed
            // suffix, used as a String.Format pattern with the message counter as the argument; a
            // brace in the file name makes Format throw, and that exception reaches the handler
            // like a load failure.
            System.String format = System.IO.Path.GetFileNameWithoutExtension(mailboxPath);
            format += StringDecryptor.Decrypt("ᒑᓤᒙᓦᒒᒗᓎᓖᓕ");
            System.String messageBuffer = null;
            System.Text.StringBuilder messageStrBldr = new System.Text.StringBuilder();
            bool cancel = false;

            System.String lowcaseMBXDelimiter = mbxdelimiter.ToLower();
            while ((line = mbxReader.ReadLine()) != null)
            {
                System.String lowcaseLine = line.ToLower(CultureInfo.CurrentCulture);
                // A delimiter line closes the text gathered so far and is itself dropped. For the
                // lines delimiter, A, B, delimiter, C, the first delimiter finds an empty buffer
                // and is skipped, the second yields message 0 from A and B, and C becomes message
                // 1 after the loop.
                if (lowcaseLine.StartsWith(lowcaseMBXDelimiter))
                {
                    #region Parse the message
                    messageBuffer = messageStrBldr.ToString();
                    // Empty buffers, from a leading delimiter or two delimiters in a row, yield no
                    // message and do not advance the counter.
                    if (messageBuffer.Length > 0)
                    {
						System.Exception processingException = null;
                        MimeMessage message = new MimeMessage();

                        System.String outMessageName = null;
                        byte[] data = null;

                        try 
						{
							// Creatin name of extracted message
							outMessageName = System.String.Format(format, messageCounter);
							message.Filename = outMessageName;

							// load message
							message.LoadFromText(messageBuffer, encoding);
							AddToReport(message);

                            // get data
                            data = encoding.GetBytes(messageBuffer);
						} 
						catch (System.Exception ex) 
						{
							processingException = ex;
						}
                        // A rethrow here leaves the method, and the using declaration still
                        // disposes the reader.
                        OnParseMessageProxy(outMessageName, data, ref message, ref processingException, out cancel);
                        message = null;

                        if (cancel)
                        {
							// Flag to cancel was signaled. Closing stream
							// and return
							break;
                        }

                        // Reached only when the handler neither cancelled nor let an exception
                        // escape, so the numbers stay consecutive across the messages passed on.
                        messageCounter++;
                    }
                    // A fresh builder starts the next message, whether or not the previous one
                    // loaded.
                    messageStrBldr = new System.Text.StringBuilder();
                    #endregion
                }
                else
                {
                    // ReadLine strips line endings, so each kept line is appended with the
                    // separator string from StringDecryptor.Decrypt before the next line.
                    messageStrBldr.Append(line);
                    messageStrBldr.Append(StringDecryptor.Decrypt("ᑶᑳ"));
                }
            }

            // Text after the last delimiter, or the whole file when it has no delimiter, is
            // flushed as a final message only when no handler cancelled inside the loop.
            if (!cancel)
            {
                messageBuffer = messageStrBldr.ToString();
                if (messageBuffer.Length > 0)
                {
					// Signal message processing event
					System.Exception processingException = null;
                    MimeMessage message = new MimeMessage();
                    System.String outMessageName = null;
                    byte[] data = null;

					try {
						// Creating name of extracted message
						outMessageName = System.String.Format(format, messageCounter);
						message.Filename = outMessageName;

						// load message
						message.LoadFromText(messageBuffer, encoding);
						AddToReport(message);
                        // get data
                        data = encoding.GetBytes(messageBuffer);
                    }
					catch (System.Exception ex) 
					{
						processingException = ex;
					}

                    cancel = false;
                    OnParseMessageProxy(outMessageName, data, ref message, ref processingException, out cancel);
                    message = null;

                    messageCounter++;
                }
            }
            mbxReader.Close();
        }
        // PRIVATE METHODS
        private void GetFilesRecurse(System.String path, StringCollection fileList, System.String searchPattern)
        {
            if (searchPattern == null)
                searchPattern = StringDecryptor.Decrypt("ᒓᒗᒓ");

            System.String[] files = System.IO.Directory.GetFiles(path, searchPattern);
            fileList.AddRange(files);
            System.String[] folders = System.IO.Directory.GetDirectories(path);
            foreach (System.String folder in folders)
                GetFilesRecurse(folder, fileList, searchPattern);
        }

        // Raise an event when a message is parsed
        private void OnParseMessageProxy(System.String filename, byte[] data, ref MimeMessage message, 
            ref System.Exception processingException, out bool cancel)
        {
            // Defaults to rethrowing, so without a handler any captured exception propagates to
            // the caller.
            bool bThrowException = true;
            cancel = false;

            if (parseMessageHandler != null)
            {
                ParseMessageEventArgs parseMsgArgs = new ParseMessageEventArgs(filename, message);
                parseMsgArgs.Data = data;
                parseMsgArgs.ProcessingException = processingException;
                OnParseMessage(parseMsgArgs);
                bThrowException = parseMsgArgs.ThrowException;
                cancel = parseMsgArgs.Cancel;

                // Returning before the rethrow check means a cancelling handler also suppresses
                // the pending exception.
                if (parseMsgArgs.Cancel)
                {
                    cancel = true;
                    return;
                }
            }

            if (bThrowException  && processingException != null)
            {
                throw processingException;
            }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the delegate field, which keeps subscribers out
        /// of any serialization of this object.
        /// </summary>
        [field: NonSerialized]
        private ParseMessageEventHandler parseMessageHandler;

        /// <summary>
        /// Occurs when a message is extracted from a file or mailbox and loaded into a message object.
        /// </summary>
        /// <remarks>
        ///     Consumers may listen to this event in order to be notified of a message event
        /// </remarks>
        public event ParseMessageEventHandler ParseMessage
        {
            add
            {
                parseMessageHandler += value;
            }
            remove
            {
                parseMessageHandler -= value;
            }
        }

        /// <summary>
        /// Protected virtual so a subclass can change how the event is raised. The proxy reads
        /// Cancel and ThrowException from e after this returns, and that also holds with Invoke,
        /// because ISynchronizeInvoke.Invoke waits for the handler to finish.
        /// </summary>
        protected virtual void OnParseMessage(ParseMessageEventArgs e)
        {
            if (parseMessageHandler != null)
            {
                if (this.SynchronizingObject != null)
                {
                    this.SynchronizingObject.Invoke(parseMessageHandler, new object[] { this, e });
                    return;
                }
                parseMessageHandler(this, e);
            }
        }
	}
}
