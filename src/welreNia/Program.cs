using MimeKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace welreNia
{
    /// <summary>
    /// Start: "--buy" opens the Buy Now window; otherwise every argument is a mailbox file whose
    /// contacts are handed to the Export Options window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--buy")
            {
                Application.Run(new BuyNowOffers());
                return;
            }
            Application.Run(new ExportOptions { _emailContactList = ReadContacts(args, new ConsoleProgress()) });
        }

        /// <summary>
        /// Every From, To and Cc address of the messages in the given mailboxes, each address once
        /// (compared without case), with its display name.
        /// </summary>
        public static List<EmailContact> ReadContacts(string[] paths, IProgressCallback progress = null)
        {
            List<EmailContact> contacts = new List<EmailContact>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string path in paths)
            {
                // MboxReader wipes its output folder on each call, so each mailbox's messages are
                // read before the next one is split.
                foreach (string emlPath in new MBOXFileReader().MboxReader(path, false, progress))
                {
                    MimeMessage message = MimeMessage.Load(emlPath);
                    foreach (MailboxAddress address in message.From.Mailboxes.Concat(message.To.Mailboxes).Concat(message.Cc.Mailboxes))
                    {
                        if (seen.Add(address.Address))
                        {
                            contacts.Add(new EmailContact { Name = address.Name, Email = address.Address });
                        }
                    }
                }
            }
            return contacts;
        }

        /// <summary>
        /// Writes each progress text to the console.
        /// </summary>
        class ConsoleProgress : IProgressCallback
        {
            public void SetText(string text)
            {
                Console.WriteLine(text);
            }
        }
    }
}
