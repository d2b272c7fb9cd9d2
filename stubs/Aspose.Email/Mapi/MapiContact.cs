// Stand-in for Aspose.Email's MapiContact (a paid library, not used here): the members welreNia
// calls. Save writes an Outlook contact .msg through MsgKit, or a vCard 3.0 text.
using MsgKit;
using System.IO;
using System.Text;

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat
    {
        VCard
    }

    /// <summary>
    /// A contact with a display name and one email address.
    /// </summary>
    public class MapiContact
    {
        internal string Name { get; }
        internal string Email { get; }

        public MapiContact(string name, string email)
        {
            Name = name;
            Email = email;
        }

        /// <summary>
        /// Writes an Outlook contact .msg file.
        /// </summary>
        public void Save(string path)
        {
            using (Contact contact = new Contact(new Sender(Email, Name), Name))
            {
                contact.Email1 = new Address(Email, Name);
                contact.Save(path);
            }
        }

        /// <summary>
        /// Writes the contact as one vCard 3.0.
        /// </summary>
        public void Save(string path, ContactSaveFormat format)
        {
            string name = Escape(Name);
            StringBuilder card = new StringBuilder();
            card.Append("BEGIN:VCARD\r\n");
            card.Append("VERSION:3.0\r\n");
            card.Append("FN:" + name + "\r\n");
            card.Append("N:" + name + ";;;;\r\n");
            card.Append("EMAIL;TYPE=INTERNET:" + Escape(Email) + "\r\n");
            card.Append("END:VCARD\r\n");
            File.WriteAllText(path, card.ToString());
        }

        /// <summary>
        /// vCard text escaping: backslash, comma, semicolon and line breaks.
        /// </summary>
        private static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(",", "\\,").Replace(";", "\\;")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }
    }
}
