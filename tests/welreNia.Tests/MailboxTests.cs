/*
 * Checks Program.ReadContacts and MBOXFileReader.MboxReader against small mailbox and message
 * files, each written to a fresh temporary folder. Message builds mbox entries whose separator
 * line, subject and body all carry a number, so a split file can be matched to the message it came
 * from. Parallel runs are switched off because MboxReader wipes its output folder on each call, so
 * tests running at once could delete each other's split files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using welreNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welreNia.Tests
{
    /// <summary>
    /// The start's reading of contacts and the MBOX splitting it rests on.
    /// </summary>
    public class MailboxTests
    {
        class Recorder : IProgressCallback
        {
            public readonly List<string> Texts = new List<string>();

            public void SetText(string text)
            {
                Texts.Add(text);
            }
        }

        static string Write(string name, string text)
        {
            // A new GUID folder per call keeps equal file names such as mail.mbox from clashing
            // between tests.
            string dir = Path.Combine(Path.GetTempPath(), "welreNia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        static string Message(int n, string headers)
        {
            return "From sender" + n + "@example.com Mon Jan  1 00:00:00 2024\n" + headers + "Subject: Message " + n + "\n\nBody " + n + "\n";
        }

        [Fact]
        public void ReadContacts_GivesEachAddressOnceWithItsName()
        {
            // Message 2 repeats Bob and Alice with different case, and message 3 repeats Alice.
            // Only first sightings count, so the expected order is Alice and Bob (message 1), Ann
            // (message 2's Cc) and Carol. Each contact keeps the name it had when first seen.
            string mbox = Write("mail.mbox",
                Message(1, "From: \"Alice Smith\" <alice@example.com>\nTo: Bob Jones <bob@example.org>\n") +
                Message(2, "From: Bob Jones <BOB@example.org>\nTo: alice@example.com\nCc: \"Lee, Ann & Co\" <ann@example.net>\n") +
                Message(3, "From: Carol <carol@example.com>\nTo: \"Alice Smith\" <ALICE@example.com>\n"));

            List<EmailContact> contacts = Program.ReadContacts(new[] { mbox });

            Assert.Equal(new[] { "Alice Smith|alice@example.com", "Bob Jones|bob@example.org", "Lee, Ann & Co|ann@example.net", "Carol|carol@example.com" },
                contacts.Select(c => c.Name + "|" + c.Email));
        }

        [Fact]
        public void ReadContacts_ReadsALoneEmlAndSkipsOtherFiles()
        {
            string eml = Write("one.eml", "From: Dan <dan@example.com>\nTo: Eve <eve@example.com>\nSubject: Hi\n\nHi\n");
            string text = Write("notes.txt", "Just some notes\nFrom nobody\n");

            // The test expects only the .eml file's two addresses and nothing from notes.txt.
            List<EmailContact> contacts = Program.ReadContacts(new[] { eml, text });

            Assert.Equal(new[] { "dan@example.com", "eve@example.com" }, contacts.Select(c => c.Email));
        }

        [Fact]
        public void MboxReader_PreviewStopsAfterFourMessagesEachWithItsSeparator()
        {
            string mbox = Write("six.mbox", string.Concat(Enumerable.Range(1, 6).Select(n => Message(n, "From: a@example.com\n"))));
            Recorder progress = new Recorder();

            // With preview set to true, six messages are expected to give only four files, and the
            // progress texts are expected to include the count 4.
            List<string> files = new MBOXFileReader().MboxReader(mbox, true, progress);

            Assert.Equal(4, files.Count);
            for (int i = 0; i < 4; i++)
            {
                Assert.StartsWith("From sender" + (i + 1) + "@example.com ", File.ReadAllText(files[i]));
            }
            Assert.Contains("Please wait - reading MBOX Messages : 4", progress.Texts);
        }

        [Fact]
        public void MboxReader_KeepsTheBytesOfEightBitText()
        {
            // Code page 28591 is ISO-8859-1, so é is the single byte 0xE9. On its own that byte is
            // not valid UTF-8. Decoding the split file as Latin-1 checks that the byte came
            // through unchanged.
            Encoding latin1 = Encoding.GetEncoding(28591);
            string mbox = Write("latin1.mbox", "");
            File.WriteAllBytes(mbox, latin1.GetBytes(Message(1, "From: Ren\u00e9 <rene@example.com>\nContent-Type: text/plain; charset=iso-8859-1\n")));

            List<string> files = new MBOXFileReader().MboxReader(mbox);

            Assert.Contains("From: Ren\u00e9 <rene@example.com>", latin1.GetString(File.ReadAllBytes(files[0])));
        }

        [Fact]
        public void MboxReader_WritesTheLastMessageWholeWithoutATrailingSeparator()
        {
            // TrimEnd leaves the file ending with "Body 2" and no newline. The last split file is
            // still expected to end with a platform newline and to start with its own separator.
            string mbox = Write("two.mbox", Message(1, "From: a@example.com\n") + Message(2, "From: b@example.com\n").TrimEnd('\n'));

            List<string> files = new MBOXFileReader().MboxReader(mbox);

            Assert.Equal(2, files.Count);
            Assert.EndsWith("Body 2" + Environment.NewLine, File.ReadAllText(files[1]));
            Assert.StartsWith("From sender2@example.com ", File.ReadAllText(files[1]));
        }
    }
}
