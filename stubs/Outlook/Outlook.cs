// Stand-in for Outlook's object model (namespace Outlook, as the add-in names it), not Outlook: an
// application whose explorer selection holds mails that are read from .eml files with MimeKit, with only
// the members the add-in and example/OutlookHost call. Collections are 1-based, as Outlook's are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Outlook
{
    public enum OlObjectClass { olMail = 43 }

    public enum OlSaveAsType { olTXT = 0 }

    public interface _Application
    {
        Explorer ActiveExplorer();
    }

    public class Application : _Application
    {
        private readonly Explorer explorer = new Explorer();

        public Explorer ActiveExplorer()
        {
            return explorer;
        }
    }

    public class Explorer
    {
        public Selection Selection { get; } = new Selection();
    }

    public class Selection : List<object>
    {
        public object Item(object index)
        {
            return this[Convert.ToInt32(index) - 1];
        }
    }

    public class Attachments : List<Attachment>
    {
        public Attachment Item(object index)
        {
            return this[Convert.ToInt32(index) - 1];
        }
    }

    public class MailItem
    {
        private readonly MimeMessage message;

        public MailItem(string emlFile)
        {
            message = MimeMessage.Load(emlFile);
            Attachments = new Attachments();
            Attachments.AddRange(message.Attachments.OfType<MimePart>().Select(part => new Attachment(part)));
        }

        private MailboxAddress Sender => message.From.Mailboxes.FirstOrDefault();

        public OlObjectClass Class => OlObjectClass.olMail;
        public string SenderName => string.IsNullOrEmpty(Sender?.Name) ? Sender?.Address : Sender.Name;
        public string SenderEmailAddress => Sender?.Address;
        public string Subject => message.Subject;
        public DateTime CreationTime => message.Date.LocalDateTime;
        public Attachments Attachments { get; }

        /// <summary>Writes the mail as Outlook's plain text export does: the header lines, a blank line, the body.</summary>
        public void SaveAs(string path, OlSaveAsType type)
        {
            File.WriteAllText(path, "Von:\t" + message.From + "\r\nGesendet:\t" + message.Date.LocalDateTime +
                "\r\nAn:\t" + message.To + "\r\nBetreff:\t" + message.Subject + "\r\n\r\n" + message.TextBody);
        }
    }

    public class Attachment
    {
        private readonly MimePart part;

        internal Attachment(MimePart part)
        {
            this.part = part;
        }

        public string FileName => part.FileName;
        public string DisplayName => part.FileName;

        public void SaveAsFile(string path)
        {
            using (var stream = File.Create(path))
                part.Content.DecodeTo(stream);
        }
    }
}
