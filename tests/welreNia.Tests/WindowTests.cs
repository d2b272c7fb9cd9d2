/*
 * Drives the Export Options and Buy Now windows through their real controls and checks the files
 * each export format writes. Export is the shared path: it opens the window on two fixed contacts,
 * sets its folder by reflection, ticks one format row and clicks the start button, while a timer
 * closes each message box that opens. Tests then read the written file, or use the loaded and
 * ticked callbacks to inspect the list or hook controls for the middle of an export.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using welreNia;
using Xunit;

namespace welreNia.Tests
{
    /// <summary>
    /// The Export Options and Buy Now windows, shown under Xvfb and driven through their controls.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// The comma-and-ampersand name exercises CSV quoting, vCard escaping and HTML encoding.
        /// The list order fixes the MSG file names 0 and 1 and the HTML row numbers 1 and 2.
        /// </summary>
        static readonly List<EmailContact> Contacts = new List<EmailContact>
        {
            new EmailContact { Name = "Lee, Ann & Co", Email = "ann@example.net" },
            new EmailContact { Name = "Bob Jones", Email = "bob@example.org" },
        };

        /// <summary>
        /// This private field is written directly, standing for the folder the Browse button would
        /// pick, so no folder dialog has to be driven.
        /// </summary>
        static readonly FieldInfo DestinationPath = typeof(ExportOptions).GetField("destinationPath", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Single throws when the name is missing or appears twice among nested controls, so a
        /// renamed control fails the test at once.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Shows the window with the contacts, sets the folder as Browse does, ticks the row of the
        /// format, then presses Start Save Now as many times as asked. loaded sees the list before
        /// the tick, ticked after it. Message boxes are closed as they open (under Mono every
        /// export ends with Process.Start's error) and their texts go to messages. Returns the
        /// folder.
        /// </summary>
        static string Export(string format, int starts = 1, Action<ObjectListView> loaded = null, Action<ObjectListView> ticked = null, List<string> messages = null)
        {
            // An empty new folder lets the MSG test count exactly the files that one export wrote.
            string folder = Path.Combine(Path.GetTempPath(), "welreNia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (ExportOptions form = new ExportOptions { _emailContactList = Contacts })
            using (Timer boxes = new Timer { Interval = 50 })
            {
                // A message box runs its own modal loop, and the timer still ticks inside it. Any
                // open form other than the export window is therefore treated as a box and closed,
                // so the click returns instead of waiting for a user.
                boxes.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open != form).ToArray())
                    {
                        // Reads the box's text from msgbox_text, a private field of Mono's message
                        // box form, so this only works on Mono.
                        messages?.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                boxes.Start();
                form.Show();
                Application.DoEvents();
                DestinationPath.SetValue(form, folder);
                ObjectListView list = Find<ObjectListView>(form, "fastObjectListView1");
                loaded?.Invoke(list);
                // Single throws if no row shows the format. The following DoEvents lets the
                // handlers of the check change run before ticked inspects the list.
                list.Items.Cast<ListViewItem>().Single(item => item.Text == format).Checked = true;
                Application.DoEvents();
                ticked?.Invoke(list);
                for (int i = 0; i < starts; i++)
                {
                    // Each click runs one whole export; the PST test uses two clicks to make the
                    // second export open the first one's file.
                    Find<Button>(form, "button1").PerformClick();
                }
            }
            return folder;
        }

        [Fact]
        public void Pst_ListsTheContactsFolderAndAddsToAnEarlierExport()
        {
            // The Contacts folder's path is "" plus "/" plus "Contacts", giving "/Contacts". On
            // the second run the stub's FromFile reads the first run's lines back, and
            // CreatePredefinedFolder finds that folder again, so each contact line is expected
            // twice.
            string text = File.ReadAllText(Path.Combine(Export("PST", starts: 2), "ExportEmailContact.pst"));

            Assert.Contains("Folder\t/Contacts\tIPF.Contact", text);
            Assert.Equal(2, text.Split('\n').Count(line => line.StartsWith("Contact\t/Contacts\tLee, Ann & Co\tann@example.net")));
            Assert.Equal(2, text.Split('\n').Count(line => line.StartsWith("Contact\t/Contacts\tBob Jones\tbob@example.org")));
        }

        [Fact]
        public void Csv_HasTheHeaderAndQuotesANameWithAComma()
        {
            string[] lines = File.ReadAllLines(Path.Combine(Export("CSV"), "extracted-email-contact-list.csv"));

            // Only the name with a comma is quoted, and the header row comes first.
            Assert.Equal(new[] { "Name,Email", "\"Lee, Ann & Co\",ann@example.net", "Bob Jones,bob@example.org" }, lines);
        }

        [Fact]
        public void Vcf_TickingItsRowLeavesOnlyItTickedAndWritesTheCards()
        {
            string folder = Export("VCF", loaded: list =>
            {
                // Five format rows are expected in this order, with PST ticked before the user
                // touches anything.
                Assert.Equal(new[] { "PST|Export to Outlook PST", "CSV|Export to CSV or Excel File Format", "VCF|Export to vCard Format", "MSG|Export to Outlook Message", "HTML|Export Message to HTML" },
                    list.Items.Cast<ListViewItem>().Select(item => item.Text + "|" + item.SubItems[1].Text));
                Assert.Equal(new[] { "PST" }, list.CheckedItems.Cast<ListViewItem>().Select(item => item.Text));
            }, ticked: list =>
            {
                Assert.Equal(new[] { "VCF" }, list.CheckedItems.Cast<ListViewItem>().Select(item => item.Text));
                Assert.Equal("VCF", list.SelectedItem.Text);
            });
            string text = File.ReadAllText(Path.Combine(folder, "extracted-email-contact-list.vcf"));

            // Splitting on the marker gives one piece more than there are cards, so two cards give
            // three pieces.
            Assert.Equal(2, text.Split(new[] { "BEGIN:VCARD" }, StringSplitOptions.None).Length - 1);
            // The stub's Escape turns the comma into "\," and leaves the ampersand as it is.
            Assert.Contains("FN:Lee\\, Ann & Co\r\n", text);
            Assert.Contains("EMAIL;TYPE=INTERNET:ann@example.net\r\n", text);
            Assert.Contains("FN:Bob Jones\r\n", text);
            Assert.Contains("EMAIL;TYPE=INTERNET:bob@example.org\r\n", text);
        }

        [Fact]
        public void Msg_WritesOneOutlookFilePerContact()
        {
            string folder = Export("MSG");

            Assert.Equal(new[] { "0.msg", "1.msg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            for (int i = 0; i < 2; i++)
            {
                byte[] data = File.ReadAllBytes(Path.Combine(folder, i + ".msg"));
                // D0 CF 11 E0 are the first bytes of an OLE compound file, the container Outlook
                // .msg files use.
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, data.Take(4));
                Encoding bytes = Encoding.GetEncoding(28591);
                // The address is looked for as UTF-16LE bytes. Mapping every byte to one Latin-1
                // character lets a plain substring search run over the binary file.
                Assert.Contains(bytes.GetString(Encoding.Unicode.GetBytes(Contacts[i].Email)), bytes.GetString(data));
            }
        }

        [Fact]
        public void Html_HasARowPerContactWithTheNameEncoded()
        {
            string text = File.ReadAllText(Path.Combine(Export("HTML"), "extracted-email-contact-list.html"));

            Assert.Contains("<tr><td>1</td><td>Lee, Ann &amp; Co</td><td>ann@example.net</td></tr>", text);
            Assert.Contains("<tr><td>2</td><td>Bob Jones</td><td>bob@example.org</td></tr>", text);
        }

        [Fact]
        public void Export_AWriteFailureIsReported()
        {
            List<string> messages = new List<string>();
            // Deleting the folder after the tick but before the click makes the CSV write fail.
            // The reported text is expected to name the full file path.
            string folder = Export("CSV", ticked: list => Directory.Delete((string)DestinationPath.GetValue(list.FindForm())), messages: messages);

            Assert.Contains(messages, text => text.Contains(Path.Combine(folder, "extracted-email-contact-list.csv")));
        }

        [Fact]
        public void Export_CancelWhileRunningClosesTheWindowWithoutAnError()
        {
            bool closed = false;
            List<string> messages = new List<string>();
            Export("CSV", ticked: list =>
            {
                Form form = list.FindForm();
                // When the status label first shows "Add Contact Items", the handler clicks
                // button3 during the export. The closed flag stops a second click and records
                // whether that click disposed the window.
                Find<Label>(form, "prstatus").TextChanged += (sender, e) =>
                {
                    if (!closed && ((Label)sender).Text.StartsWith("Add Contact Items"))
                    {
                        Find<Button>(form, "button3").PerformClick();
                        closed = form.IsDisposed;
                    }
                };
            }, messages: messages);

            Assert.True(closed);
            // No message box may appear, so cancelling must not surface as an error.
            Assert.Empty(messages);
        }

        [Fact]
        public void BuyNow_RadioChoiceSetsThePayPalLink()
        {
            using (BuyNowOffers form = new BuyNowOffers())
            {
                form.Show();
                Find<RadioButton>(form, "radioButton1").PerformClick();
                // The license choice is expected at the end of the link as the os0 parameter, with
                // its space written as %20.
                Assert.EndsWith("os0=Personal%20License", form.paypal_buy_link);
                Find<RadioButton>(form, "radioButton2").PerformClick();
                Assert.EndsWith("os0=Corporate%20License", form.paypal_buy_link);
            }
        }
    }
}
