/*
 * Plain data holder for one message's header and file details; code in the assembly sets its
 * fields directly, and four of them have public getter methods.
 */
using System;
using System.Xml.XPath ;
using System.Xml.Schema;

internal class MimeHeaderRecord
{
    internal String Subject;
    internal String Sender;
    internal DateTime SentDate;
    internal String FileName;
    internal String FilePath;
    internal String Title;
    internal String Label;
    public MimeHeaderRecord()
    {
    }
    public String GetFileName()
    {
        return FileName;
    }
    public String GetFilePath()
    {
        return FilePath;
    }
    public String GetTitle()
    {
        return Title;
    }
    public String GetLabel()
    {
        return Label;
    }
}
