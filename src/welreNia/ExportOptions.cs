/*
 * Lets the user pick one of five export formats and a destination folder, then writes the contacts
 * in _emailContactList there on a BackgroundWorker. Load fills the list view with format rows.
 * Selecting or checking a row keeps one row ticked and sets export_mode to its option in
 * lowercase, and Browse creates a timestamped subfolder that becomes destinationPath. Start runs
 * ExportEmailContact on the worker, which branches on export_mode to write a PST store, numbered
 * MSG files, or one HTML, vCard or CSV file. Worker-side UI updates go through button3.Invoke, and
 * the worker ends by opening the folder and showing a completion message.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using BrightIdeasSoftware;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace welreNia
{
    public class ExportOptions : Form
    {
        /// <summary>
        /// Empty until Browse succeeds, and Start refuses to run while it is empty. It holds the
        /// timestamped subfolder that Browse creates inside the chosen folder, not the chosen
        /// folder itself, and every export branch writes its output there.
        /// </summary>
        string destinationPath = "";
        public string SoftwareAs { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Set by CreatePST to the store it created or reopened. The PST branch adds contacts to it
        /// through CurrentFolder, and ReleaseStore disposes it when that branch ends.
        /// </summary>
        public PersonalStorage pst;
        /// <summary>
        /// The folder that contacts are added to. CreatePST sets it for the store it opens, or
        /// clears it when the Contacts folder cannot be made.
        /// </summary>
        FolderInfo CurrentFolder;
        /// <summary>
        /// Lowercased ExportOption of the selected row, so one of "pst", "csv", "vcf", "msg" or
        /// "html". It starts as "pst" to match the first row, which Load ticks and selects. A value
        /// that matches no branch of ExportEmailContact writes nothing, but the completion steps
        /// still run.
        /// </summary>
        string export_mode = "pst";
        /// <summary>
        /// Set by Cancel only while the worker is busy. ExportEmailContact_Completed reads it to
        /// skip the error box while the form is closing.
        /// </summary>
        bool abort_process = false;
        bool errorfound = false;
        /// <summary>
        /// A new worker is made on each Start. Cancel treats null as meaning no export has been
        /// started in this form.
        /// </summary>
        BackgroundWorker bw;   // define a global variable
        List<ExportDataOption> exportOptionList = new List<ExportDataOption>();
        public Product pd { get; set; }
        public PersonalStorage personalStorage { get; set; }
        /// <summary>
        /// Contacts to export, set by whoever opens the form. When null, every export branch is
        /// skipped, yet the worker still opens the folder and reports completion.
        /// </summary>
        public List<EmailContact> _emailContactList { get; set; }

        private IContainer components;
        private Panel panel2;
        private Button button2;
        private TextBox textBox2;
        private Label label3;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar progressBar1;
        private Label prstatus;
        private Button button1;
        private Button button3;
        private ImageList imageList1;
        private FastObjectListView fastObjectListView1;
        private OLVColumn cExport;
        private OLVColumn ExportDesc;

        public ExportOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the rows in the order PST, CSV, VCF, MSG, HTML. Only the PST row has exportcheck
        /// set, which the list view shows as its tick through CheckedAspectName. Selecting index 0
        /// runs the selection handler, so export_mode agrees with that row.
        /// </summary>
        private void ExportOptions_Load(object sender , EventArgs e)
        {
            //------------select option----------
            ExportDataOption exportDataOption = new ExportDataOption();
            exportDataOption.exportcheck = true;
            exportDataOption.ExportOption = "PST";
            exportDataOption.ExportDesc = "Export to Outlook PST";

            exportOptionList.Add(exportDataOption);

            exportDataOption = new ExportDataOption();
            exportDataOption.ExportOption = "CSV";
            exportDataOption.ExportDesc = "Export to CSV or Excel File Format";

            exportOptionList.Add(exportDataOption);

            exportDataOption = new ExportDataOption();
            exportDataOption.ExportOption = "VCF";
            exportDataOption.ExportDesc = "Export to vCard Format";

            exportOptionList.Add(exportDataOption);

            exportDataOption = new ExportDataOption();
            exportDataOption.ExportOption = "MSG";
            exportDataOption.ExportDesc = "Export to Outlook Message";

            exportOptionList.Add(exportDataOption);

            exportDataOption = new ExportDataOption();
            exportDataOption.ExportOption = "HTML";
            exportDataOption.ExportDesc = "Export Message to HTML";

            exportOptionList.Add(exportDataOption);
            fastObjectListView1.AddObjects(exportOptionList);
            fastObjectListView1.SelectedIndex = 0;
        }
        /// <summary>
        /// Start button. Disables the list, the destination panel and itself, runs
        /// ExportEmailContact on a new worker, then waits in this handler, pumping messages every
        /// 50 ms until the worker is done. The pumping matters: the worker updates the UI with
        /// button3.Invoke, which blocks until the UI thread runs the delegate, so without DoEvents
        /// the worker would wait on this handler forever. Exceptions from the export arrive in
        /// e.Error of the completed event, not in this catch.
        /// </summary>
        private void button1_Click(object sender , EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(destinationPath))
                {
                    MessageBox.Show("Please selected destination path");
                    return;
                }
                fastObjectListView1.Enabled = false;
                panel2.Enabled = false;
                button1.Enabled = false;
                bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += ExportEmailContact;
                bw.RunWorkerCompleted += ExportEmailContact_Completed;
                bw.RunWorkerAsync();
                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Reached once the worker has finished, whether it succeeded or failed.
                fastObjectListView1.Enabled = true;
                panel2.Enabled = true;
                button1.Enabled = true;
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Reports the error that ended the export, unless Cancel ended it and closed the window.
        /// </summary>
        private void ExportEmailContact_Completed(object sender , RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null && !abort_process)
            {
                // GetBaseException gives the innermost exception, so the box shows the root cause
                // rather than the message of a wrapping exception.
                MessageBox.Show(e.Error.GetBaseException().Message , "!Notification");
            }
        }
        /// <summary>
        /// Finds or creates a folder path under the store's root, one segment at a time, and
        /// returns the deepest folder reached. A known FolderType alias becomes an IPF container
        /// class, and any other non-empty value is passed to AddSubFolder as given. Example:
        /// AddFolder(pst, "Contacts", "contact") maps the type to "IPF.Contact", finds no root
        /// child named Contacts, creates one with that class and returns it. A second call finds
        /// that folder and returns it without creating another.
        /// </summary>
        public FolderInfo AddFolder(PersonalStorage prStore , string folderPath , string FolderType)
        {
            // Splits only on the platform separator, so on Windows "A\B" gives two segments while
            // "A/B" stays one folder name.
            string[] pathParts = folderPath.Split(Path.DirectorySeparatorChar);

            if (FolderType == "Appointment" || FolderType == "calendar")
            {
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "Activity" || FolderType == "journal")
            {
                FolderType = "IPF.Activity";
            }
            else if (FolderType == "Task" || FolderType == "task")
            {
                FolderType = "IPF.Task";
            }
            else if (FolderType == "Notes" || FolderType == "note")
            {
                FolderType = "IPF.StickyNote";
            }
            else if (FolderType == "Contact" || FolderType == "contact")
            {
                FolderType = "IPF.Contact";
            }
            FolderInfo masterfolder = prStore.RootFolder;

            foreach (string subdir in pathParts)
            {
                if (prStore != null)
                {
                    // A failure on one segment leaves masterfolder at the folder reached so far,
                    // and the remaining segments are looked up or created under it.
                    try
                    {
                        IEnumerable<FolderInfo> folders = masterfolder.EnumerateFolders();
                        bool folder_exists = false;
                        // The loop does not stop at a match, so if several children share the
                        // name, the last one enumerated is used.
                        foreach (FolderInfo fi in folders)
                        {
                            if (fi.DisplayName == subdir)
                            {
                                folder_exists = true;
                                masterfolder = fi;
                            }
                        }
                        if (folder_exists == false)
                        {
                            // Reached only when the caller passed an empty type. The name-based
                            // choice below is stored back into FolderType, so every later missing
                            // segment gets the same class as the first one created. For example,
                            // "Tasks\Sub" with neither folder present makes both IPF.Task, and a
                            // name not listed falls back to IPF.Note.
                            if (FolderType == "")
                            {
                                if (subdir == "Inbox")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (subdir == "Contacts")
                                {
                                    FolderType = "IPF.Contact";
                                }
                                else if (subdir == "Calendar")
                                {
                                    FolderType = "IPF.Appointment";
                                }
                                else if (subdir == "Journal")
                                {
                                    FolderType = "IPF.Activity";
                                }
                                else if (subdir == "Notes")
                                {
                                    FolderType = "IPF.StickyNote";
                                }
                                else if (subdir == "Tasks")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else
                                {
                                    FolderType = "IPF.Note";
                                }
                            }

                            masterfolder = masterfolder.AddSubFolder(subdir , FolderType);
                        }
                    }
                    catch
                    {

                    }
                }
            }
            return masterfolder;
        }
        /// <summary>
        /// Creates "&lt;destinationPath&gt;\&lt;name&gt;.pst" in Unicode format, or opens it when
        /// it already exists, as happens when Start is pressed twice for the same destination. The
        /// store is kept in the pst field as well as returned, and ExportEmailContact reads the
        /// field. The display name and the Contacts folder are set only for a non-empty name.
        /// </summary>
        private PersonalStorage CreatePST(string PSTStoreName)
        {
            // Joined with a literal backslash, so the store name is not split into folders the way
            // PathCombine would split it.
            string fileName = destinationPath + @"\" + PSTStoreName + ".pst";
            if (!System.IO.File.Exists(fileName))
            {
                pst = PersonalStorage.Create(fileName , FileFormatVersion.Unicode);
            }
            else
            {
                pst = PersonalStorage.FromFile(fileName , true);
            }

            if (PSTStoreName != "")
            {
                pst.Store.ChangeDisplayName(PSTStoreName);//optional, New PST File with specified name
                // If this throws, CurrentFolder is cleared, so that no folder of an earlier store
                // is used, and the caller falls back to AddFolder, which finds or creates
                // "Contacts" by display name.
                try
                {
                    CurrentFolder = pst.CreatePredefinedFolder("Contacts" , StandardIpmFolder.Contacts);
                }
                catch
                {
                    CurrentFolder = null;
                }
            }
            return pst;
        }

        /// <summary>
        /// Worker-thread body of the export. Each branch sets the progress maximum, walks
        /// _emailContactList in order writing one entry per contact and reports progress per
        /// contact, and then the shared completion block runs. Each UI update checks
        /// button3.InvokeRequired and either marshals through button3.Invoke or updates directly.
        /// Because Invoke is synchronous, the delegates that capture row read its value before the
        /// following row++. An exception escaping a branch skips the completion block and reaches
        /// ExportEmailContact_Completed as e.Error.
        /// </summary>
        private void ExportEmailContact(object sender , DoWorkEventArgs doWorkEventArgs)
        {
            if (_emailContactList != null)
            {
                if (export_mode == "pst")
                {
                    // The returned store is not kept. The code below uses the pst field, which
                    // CreatePST also set.
                    CreatePST("ExportEmailContact");
                    if (CurrentFolder == null)
                    {
                        // Reached when the Contacts folder could not be created as a predefined
                        // folder. AddFolder reuses a root child named Contacts or creates one of
                        // class IPF.Contact.
                        CurrentFolder = AddFolder(pst , "Contacts" , "contact");
                    }
                    // row becomes the progress value before it is incremented. With 3 contacts the
                    // bar shows 0, 1 and 2 against a maximum of 3, and the status reads (0/3),
                    // (1/3), (2/3).
                    int row = 0;
                    MapiContact msgtemp = null;
                    var counter = _emailContactList.Count;

                    if (button3.InvokeRequired)
                    {  // The UI thread is not the same as the one that created the control
                        button3.Invoke((MethodInvoker)delegate
                        {
                            // call the method on the UI thread  
                            progressBar1.Maximum = _emailContactList.Count;
                            prstatus.Text = "Please wait Conversion process will be started";
                            prstatus.Refresh();
                        });
                    }
                    else
                    {
                        progressBar1.Maximum = _emailContactList.Count;
                        prstatus.Text = "Please wait Conversion process will be started";
                        prstatus.Refresh();
                    }
                    try
                    {
                        foreach (EmailContact _emailcontact in _emailContactList)
                        {
                            // Each contact becomes a MAPI contact holding only its name and email
                            // address.
                            msgtemp = new MapiContact(_emailcontact.Name , _emailcontact.Email);
                            if (msgtemp != null)
                            {
                                CurrentFolder.AddMapiMessageItem(msgtemp);
                            }

                            if (button3.InvokeRequired)
                            {  // The UI thread is not the same as the one that created the control
                                button3.Invoke((MethodInvoker)delegate
                                {
                                    // call the method on the UI thread  
                                    progressBar1.Value = row;
                                    // A contact with a null email still moves the bar, but the
                                    // status text keeps its previous value.
                                    if (_emailcontact.Email != null)
                                    {
                                        prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                        prstatus.Refresh();
                                    }

                                });
                            }
                            else
                            {
                                progressBar1.Value = row;
                                if (_emailcontact.Email != null)
                                {
                                    prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                    prstatus.Refresh();
                                }
                            }
                            row++;
                        }
                    }
                    finally
                    {
                        // Runs after the last item is added, or when adding one fails. Disposing the
                        // store closes the PST file so it can be opened elsewhere.
                        ReleaseStore();
                    }
                }
                else if (export_mode == "msg")
                {
                    // Saves each contact as its own file named by its zero-based position, giving
                    // 0.msg, 1.msg and so on. There is no try here, so the first failing save ends
                    // the export and the completed handler reports its error.
                    int row = 0;
                    MapiContact msgtemp = null;
                    var counter = _emailContactList.Count;

                    if (button3.InvokeRequired)
                    {  // The UI thread is not the same as the one that created the control
                        button3.Invoke((MethodInvoker)delegate
                        {
                            // call the method on the UI thread  
                            progressBar1.Maximum = _emailContactList.Count;
                            prstatus.Text = "Please wait Conversion process will be started";
                            prstatus.Refresh();
                        });
                    }
                    else
                    {
                        progressBar1.Maximum = _emailContactList.Count;
                        prstatus.Text = "Please wait Conversion process will be started";
                        prstatus.Refresh();
                    }
                    foreach (EmailContact _emailcontact in _emailContactList)
                    {
                        msgtemp = new MapiContact(_emailcontact.Name , _emailcontact.Email);

                        if (msgtemp != null && export_mode == "msg")
                        {
                            // PathCombine keeps the single file name whole, giving
                            // "<destinationPath>\0.msg" for the first contact.
                            string SaveFilePath = PathCombine(destinationPath , row.ToString() + ".msg");
                            msgtemp.Save(SaveFilePath);
                        }

                        if (button3.InvokeRequired)
                        {  // The UI thread is not the same as the one that created the control
                            button3.Invoke((MethodInvoker)delegate
                            {
                                // call the method on the UI thread  
                                progressBar1.Value = row;
                                if (_emailcontact.Email != null)
                                {
                                    prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                    prstatus.Refresh();
                                }

                            });
                        }
                        else
                        {
                            progressBar1.Value = row;
                            if (_emailcontact.Email != null)
                            {
                                prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                prstatus.Refresh();
                            }
                        }
                        row++;
                    }
                }
                else if (export_mode == "html")
                {
                    // Writes one HTML page holding a table of position, name and email. Here row
                    // is incremented before use, so positions and progress values run from 1 to N
                    // while the maximum is N + 5. With 3 contacts the bar shows 1, 2 and 3 of 8.
                    int row = 0;
                    var counter = _emailContactList.Count;

                    if (button3.InvokeRequired)
                    {  // The UI thread is not the same as the one that created the control
                        button3.Invoke((MethodInvoker)delegate
                        {
                            // call the method on the UI thread  
                            progressBar1.Maximum = _emailContactList.Count + 5;
                            prstatus.Text = "Please wait Conversion process will be started";
                            prstatus.Refresh();
                        });
                    }
                    else
                    {
                        progressBar1.Maximum = _emailContactList.Count + 5;
                        prstatus.Text = "Please wait Conversion process will be started";
                        prstatus.Refresh();
                    }
                    // A fixed file name, so each export into the same destination rewrites this
                    // file from the start.
                    string htmlFileName = "extracted-email-contact-list.html";
                    string htmlData = "";

                    using (var writer = new StreamWriter(PathCombine(destinationPath , htmlFileName)))
                    {
                        // The page opens with two stylesheet links for the table styling, which
                        // the browser loads from public hosts. A centred container, a heading and
                        // the table header follow.
                        htmlData = "<link href=\"https://stackpath.bootstrapcdn.com/bootstrap/4.4.1/css/bootstrap.min.css\" rel=\"stylesheet\">";
                        htmlData += "<link rel=\"stylesheet\" href=\"https://unpkg.com/bootstrap-table@1.22.0/dist/bootstrap-table.min.css\">";


                        writer.WriteLine(htmlData);

                        htmlData = "<div class=\"mx-auto\" style=\"width: 80%;\">" + Environment.NewLine;
                        writer.WriteLine(htmlData);

                        htmlData = "<h1 class=\"text-center\"> Email Contact List </h1><br/>" + Environment.NewLine;
                        writer.WriteLine(htmlData);

                        htmlData = "<table class=\"table table-striped table-bordered\">" + Environment.NewLine;
                        htmlData += "<thead><tr>" + Environment.NewLine;

                        htmlData += "<th><b>S.No</b></th>" + Environment.NewLine;
                        htmlData += "<th><b>Name</b></th>" + Environment.NewLine;
                        htmlData += "<th><b>Email</b></th>" + Environment.NewLine;
                        htmlData += "</tr></thead>" + Environment.NewLine;
                        writer.WriteLine(htmlData);

                        foreach (EmailContact _emailcontact in _emailContactList)
                        {
                            row++;
                            // Name and email are HTML-encoded, so characters such as < and & in
                            // them appear as text instead of being read as markup.
                            htmlData = "<tr>" + "<td>" + row.ToString() + "</td>" + "<td>" + WebUtility.HtmlEncode(_emailcontact.Name) + "</td>" + "<td>" + WebUtility.HtmlEncode(_emailcontact.Email) + "</td>"+ "</tr>" + Environment.NewLine;

                            writer.WriteLine(htmlData);
                            // Flushing after each row leaves the rows written so far on disk if a
                            // later contact fails.
                            writer.Flush();


                            if (button3.InvokeRequired)
                            {  // The UI thread is not the same as the one that created the control
                                button3.Invoke((MethodInvoker)delegate
                                {
                                    // call the method on the UI thread  
                                    progressBar1.Value = row;
                                    if (_emailcontact.Email != null)
                                    {
                                        prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                        prstatus.Refresh();
                                    }

                                });
                            }
                            else
                            {
                                progressBar1.Value = row;
                                if (_emailcontact.Email != null)
                                {
                                    prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                    prstatus.Refresh();
                                }
                            }
                        }

                        // Closes the table and the container, then adds the table script. The
                        // using block closes the file afterwards.
                        htmlData = "</table>" + Environment.NewLine;
                        htmlData += "</div>" + Environment.NewLine;

                        writer.WriteLine(htmlData);

                        htmlData = "<script src=\"https://unpkg.com/bootstrap-table@1.22.0/dist/bootstrap-table.min.js\"></script>" + Environment.NewLine;

                        writer.WriteLine(htmlData);
                        writer.Flush();
                    }
                }
                else if (export_mode == "vcf")
                {
                    // Builds one combined vCard file. Each contact is saved in vCard form to a
                    // temporary file, read back and appended to the output, and then the temporary
                    // file is deleted. The temporary name carries row, so each contact uses its
                    // own file.
                    int row = 0;
                    var counter = _emailContactList.Count;

                    if (button3.InvokeRequired)
                    {  // The UI thread is not the same as the one that created the control
                        button3.Invoke((MethodInvoker)delegate
                        {
                            // call the method on the UI thread  
                            progressBar1.Maximum = _emailContactList.Count;
                            prstatus.Text = "Please wait Conversion process will be started";
                            prstatus.Refresh();
                        });
                    }
                    else
                    {
                        progressBar1.Maximum = _emailContactList.Count;
                        prstatus.Text = "Please wait Conversion process will be started";
                        prstatus.Refresh();
                    }

                    string vcfData = "";

                    using (var writer = new StreamWriter(PathCombine(destinationPath , "extracted-email-contact-list.vcf")))
                    {
                        foreach (EmailContact _emailcontact in _emailContactList)
                        {
                            // Any failure for one contact is swallowed, so that contact is left
                            // out while the loop and the progress go on to the next one.
                            try
                            {
                                MapiContact msgtemp = new MapiContact(_emailcontact.Name , _emailcontact.Email);
                                if (msgtemp != null)
                                {
                                    string tempPath = PathCombine(System.IO.Path.GetTempPath() , @"xxxxxxx-" + row.ToString() + ".vcf");
                                    msgtemp.Save(tempPath , ContactSaveFormat.VCard);
                                    vcfData = System.IO.File.ReadAllText(tempPath);
                                    // WriteLine adds a line break after each card's text before
                                    // the next card is appended.
                                    writer.WriteLine(vcfData);
                                    writer.Flush();
                                    System.IO.File.Delete(tempPath);
                                }
                            }
                            catch
                            {

                            }
                            if (button3.InvokeRequired)
                            {  // The UI thread is not the same as the one that created the control
                                button3.Invoke((MethodInvoker)delegate
                                {
                                    // call the method on the UI thread  
                                    progressBar1.Value = row;
                                    if (_emailcontact.Email != null)
                                    {
                                        prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                        prstatus.Refresh();
                                    }

                                });
                            }
                            else
                            {
                                progressBar1.Value = row;
                                if (_emailcontact.Email != null)
                                {
                                    prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                    prstatus.Refresh();
                                }
                            }
                            row++;
                        }
                    }
                }
                else if (export_mode == "csv")
                {
                    // CSV settings: a header row, a fixed comma delimiter and UTF-8. Values are
                    // formatted by the current culture.
                    var csvConfig = new CsvConfiguration(CultureInfo.CurrentCulture)
                    {
                        HasHeaderRecord = true ,
                        Delimiter = "," ,
                        Encoding = Encoding.UTF8 ,
                    };
                    int row = 0;
                    var counter = _emailContactList.Count;

                    if (button3.InvokeRequired)
                    {  // The UI thread is not the same as the one that created the control
                        button3.Invoke((MethodInvoker)delegate
                        {
                            // call the method on the UI thread  
                            progressBar1.Maximum = _emailContactList.Count;
                            prstatus.Text = "Please wait Conversion process will be started";
                            prstatus.Refresh();
                        });
                    }
                    else
                    {
                        progressBar1.Maximum = _emailContactList.Count;
                        prstatus.Text = "Please wait Conversion process will be started";
                        prstatus.Refresh();
                    }

                    // Both writers are disposed at the end of the block, which writes out anything
                    // still buffered and closes the file. The name is fixed, so a new export into
                    // the same folder rewrites it.
                    using (var writer = new StreamWriter(PathCombine(destinationPath , "extracted-email-contact-list.csv")))
                    using (var csv = new CsvWriter(writer , csvConfig))
                    {
                        // Header names come from EmailContact's members. NextRecord ends the
                        // header line before the first data row.
                        csv.WriteHeader<EmailContact>();
                        csv.NextRecord();

                        foreach (EmailContact _emailcontact in _emailContactList)
                        {
                            csv.WriteRecord(_emailcontact);
                            csv.NextRecord();


                            if (button3.InvokeRequired)
                            {  // The UI thread is not the same as the one that created the control
                                button3.Invoke((MethodInvoker)delegate
                                {
                                    // call the method on the UI thread  
                                    progressBar1.Value = row;
                                    if (_emailcontact.Email != null)
                                    {
                                        prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                        prstatus.Refresh();
                                    }

                                });
                            }
                            else
                            {
                                progressBar1.Value = row;
                                if (_emailcontact.Email != null)
                                {
                                    prstatus.Text = "Add Contact Items : " + "(" + row.ToString() + "/" + counter.ToString() + ")" + " - " + _emailcontact.Email;
                                    prstatus.Refresh();
                                }
                            }
                            row++;
                        }
                    }
                }
            }
            // Runs after any branch, or after none, unless an exception escaped above.
            // Process.Start is given the destination folder so the shell opens it, and Cancel and
            // Browse are enabled again. The message box is shown inside the Invoke, so the worker
            // stays busy, and Start's waiting loop keeps going, until the box is dismissed.
            if (button3.InvokeRequired)
            {  // The UI thread is not the same as the one that created the control
                button3.Invoke((MethodInvoker)delegate
                {
                    // call the method on the UI thread  
                    Process.Start(destinationPath);
                    progressBar1.Value = 0;
                    button3.Enabled = true;
                    button2.Enabled = true;
                    prstatus.Text = "Conversion Process has been completed";
                    MessageBox.Show("Conversion Process has been completed" , "!Notification");
                });
            }
            else
            {
                Process.Start(destinationPath);
                progressBar1.Value = 0;
                button3.Enabled = true;
                button2.Enabled = true;
                prstatus.Text = "Conversion Process has been completed";
                MessageBox.Show("Conversion Process has been completed" , "!Notification");
            }
        }

        /// <summary>
        /// Disposes the store held in pst. Any exception is ignored, including one caused by pst
        /// being null, so running this from the finally block cannot replace the error that led
        /// there.
        /// </summary>
        private void ReleaseStore()
        {
            try
            {
                pst.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Turns the destination panel on. The handler below turns it off.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender , EventArgs e)
        {
            panel2.Enabled = true;
        }

        private void radioButton4_CheckedChanged(object sender , EventArgs e)
        {
            panel2.Enabled = false;
        }

        /// <summary>
        /// Appends append to sourcePath one piece at a time, splitting on both kinds of slash and
        /// dropping empty pieces. Example: PathCombine(@"C:\out", "a/b\c.msg") gives
        /// C:\out\a\b\c.msg. A leading slash in append does not make it replace sourcePath, because
        /// the empty first piece is dropped. A null or empty append returns sourcePath unchanged.
        /// </summary>
        private static string PathCombine(string sourcePath , string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (var directoryName in append.Split(new[] { "\\" , "/" } , StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!string.IsNullOrEmpty(directoryName))
                    {
                        sourcePath = Path.Combine(sourcePath , directoryName);
                    }
                }
            }

            return sourcePath;
        }

        /// <summary>
        /// Browse: creates a new subfolder inside the chosen folder and makes it the destination.
        /// The folder name is a fixed prefix followed by the current local date and time text,
        /// taken from DateTime.ToString under the current culture. Colons, commas and backslashes
        /// are removed, and slashes and dots become hyphens. This takes out the separators
        /// PathCombine splits on, so the stamp stays one folder name. Spaces are kept.
        /// </summary>
        private void button2_Click(object sender , EventArgs e)
        {
            FolderBrowserDialog DirectoryChooser = new FolderBrowserDialog();
            if (DirectoryChooser.ShowDialog() == DialogResult.OK)
            {
                destinationPath = DirectoryChooser.SelectedPath;
                String Datecurrent = System.DateTime.Now.ToString();
                Datecurrent = Datecurrent.Replace(":" , "");
                Datecurrent = Datecurrent.Replace("," , "");
                Datecurrent = Datecurrent.Replace("\\" , "");
                Datecurrent = Datecurrent.Replace("/" , "-");
                Datecurrent = Datecurrent.Replace("." , "-");

                destinationPath = PathCombine(destinationPath , "contososoft" + Datecurrent);
                // The folder is created now, so every export branch can write into it without
                // creating it first.
                System.IO.Directory.CreateDirectory(destinationPath);
                textBox2.Text = destinationPath;
            }
        }

        /// <summary>
        /// Cancel: if an export is running, sets abort_process, waits half a second and requests
        /// cancellation on the worker. The form is then closed in every path.
        /// </summary>
        private void button3_Click(object sender , EventArgs e)
        {
            try
            {
                if (bw != null)
                {
                    if (bw.IsBusy)
                    {
                        abort_process = true;
                        Thread.Sleep(500);
                        bw.CancelAsync();
                    }
                    this.Close();
                }
                else
                {
                    this.Close();
                }
                if (abort_process)
                {
                    this.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Keeps the tick on the selected row only: that row is checked and every other row is
        /// unchecked. The selected row's ExportOption, lowercased, becomes export_mode, so
        /// selecting the VCF row gives "vcf". With no selection the method returns and export_mode
        /// keeps its last value.
        /// </summary>
        private void fastObjectListView1_SelectedIndexChanged(object sender , EventArgs e)
        {
            OLVListItem selitem = this.fastObjectListView1.SelectedItem;
            if (selitem != null)
            {
                selitem.Checked = true; // select/"tick"/"check" current item 
                var list = ObjectListView.EnumerableToArray(this.fastObjectListView1.Objects , true);
                list.Remove(selitem.RowObject);
                this.fastObjectListView1.UncheckObjects(list);
            }

            var selectedData = fastObjectListView1.SelectedObject;
            if (selectedData == null)
            {
                return;
            }

            ExportDataOption exportDataOption = (ExportDataOption)selectedData;
            export_mode = exportDataOption.ExportOption.ToLower();
        }


        /// <summary>
        /// When a row is checked, it becomes the selected row and every other row is unchecked, so
        /// the tick and the selection stay on one row. Unchecking a row does nothing else, so it is
        /// possible for no row to be ticked while export_mode still holds the last selection.
        /// </summary>
        private void fastObjectListView1_ItemChecked(object sender , ItemCheckedEventArgs e)
        {
            OLVListItem item = e.Item as OLVListItem;
            if (item != null && e.Item.Checked)
            {
                this.fastObjectListView1.SelectedItem = item;
                var list = ObjectListView.EnumerableToArray(this.fastObjectListView1.Objects , true);
                list.Remove(item.RowObject);
                this.fastObjectListView1.UncheckObjects(list);
            }
        }

        /// <summary>
        /// components owns imageList1, so the image list is disposed with the form before the base
        /// class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The list view runs in virtual mode, with its checkboxes bound to
        /// each ExportDataOption's exportcheck through CheckedAspectName, and its two columns show
        /// ExportOption and ExportDesc. Browse, Start and Cancel are wired to button2, button1 and
        /// button3, and Load is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportOptions));
            this.panel2 = new Panel();
            this.button2 = new Button();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            this.imageList1 = new ImageList(this.components);
            this.statusStrip1 = new StatusStrip();
            this.progressBar1 = new ToolStripProgressBar();
            this.prstatus = new Label();
            this.button1 = new Button();
            this.button3 = new Button();
            this.fastObjectListView1 = new FastObjectListView();
            this.cExport = new OLVColumn();
            this.ExportDesc = new OLVColumn();
            this.panel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((ISupportInitialize)this.fastObjectListView1).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Location = new Point(12 , 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(458 , 77);
            this.panel2.TabIndex = 7;
            // 
            // button2
            // 
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Image = (Image)resources.GetObject("button2.Image");
            this.button2.Location = new Point(369 , 29);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75 , 25);
            this.button2.TabIndex = 2;
            this.button2.Text = "Browse";
            this.button2.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(6 , 32);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(357 , 20);
            this.textBox2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(23 , 6);
            this.label3.Name = "label3";
            this.label3.Size = new Size(201 , 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "      Please Select Destination Path :        ";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0 , "icon.png");
            this.imageList1.Images.SetKeyName(1 , "CALENDAR.ico");
            this.imageList1.Images.SetKeyName(2 , "CONTACTS.ico");
            this.imageList1.Images.SetKeyName(3 , "DELETED.ico");
            this.imageList1.Images.SetKeyName(4 , "DRAFT.ico");
            this.imageList1.Images.SetKeyName(5 , "INBOX.ico");
            this.imageList1.Images.SetKeyName(6 , "JOURNAL.ico");
            this.imageList1.Images.SetKeyName(7 , "JUNKMAIL.ico");
            this.imageList1.Images.SetKeyName(8 , "NOTES.ico");
            this.imageList1.Images.SetKeyName(9 , "TASK.ico");
            this.imageList1.Images.SetKeyName(10 , "personal.ico");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.progressBar1 });
            this.statusStrip1.Location = new Point(0 , 373);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(479 , 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(200 , 16);
            // 
            // prstatus
            // 
            this.prstatus.AutoSize = true;
            this.prstatus.Location = new Point(16 , 296);
            this.prstatus.Name = "prstatus";
            this.prstatus.Size = new Size(61 , 13);
            this.prstatus.TabIndex = 14;
            this.prstatus.Text = "------------------";
            // 
            // button1
            // 
            this.button1.FlatAppearance.BorderColor = Color.Silver;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Location = new Point(118 , 326);
            this.button1.Name = "button1";
            this.button1.Size = new Size(159 , 34);
            this.button1.TabIndex = 15;
            this.button1.Text = "Start Save Now";
            this.button1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.FlatAppearance.BorderColor = Color.Silver;
            this.button3.FlatStyle = FlatStyle.Flat;
            this.button3.Location = new Point(283 , 326);
            this.button3.Name = "button3";
            this.button3.Size = new Size(86 , 34);
            this.button3.TabIndex = 16;
            this.button3.Text = "Cancel";
            this.button3.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllowColumnReorder = true;
            this.fastObjectListView1.AllowDrop = true;
            this.fastObjectListView1.CheckBoxes = true;
            this.fastObjectListView1.CheckedAspectName = "exportcheck";
            this.fastObjectListView1.Columns.AddRange(new ColumnHeader[] { this.cExport , this.ExportDesc });
            this.fastObjectListView1.Cursor = Cursors.Default;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderUsesThemes = true;
            this.fastObjectListView1.HeaderWordWrap = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.HighlightBackgroundColor = Color.Empty;
            this.fastObjectListView1.HighlightForegroundColor = Color.Empty;
            this.fastObjectListView1.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView1.Location = new Point(12 , 95);
            this.fastObjectListView1.Name = "fastObjectListView1";
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.Size = new Size(458 , 181);
            this.fastObjectListView1.TabIndex = 34;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseSubItemCheckBoxes = true;
            this.fastObjectListView1.View = View.Details;
            this.fastObjectListView1.VirtualMode = true;
            this.fastObjectListView1.ItemChecked += new ItemCheckedEventHandler(this.fastObjectListView1_ItemChecked);
            this.fastObjectListView1.SelectedIndexChanged += new EventHandler(this.fastObjectListView1_SelectedIndexChanged);
            // 
            // cExport
            // 
            this.cExport.AspectName = "ExportOption";
            this.cExport.Groupable = false;
            this.cExport.HeaderForeColor = Color.FromArgb(192 , 192 , 255);
            this.cExport.Text = "Export Option";
            this.cExport.Width = 97;
            // 
            // ExportDesc
            // 
            this.ExportDesc.AspectName = "ExportDesc";
            this.ExportDesc.FillsFreeSpace = true;
            this.ExportDesc.Text = "Description";
            this.ExportDesc.Width = 357;
            // 
            // ExportOptions
            // 
            this.AutoScaleDimensions = new SizeF(6F , 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(479 , 395);
            this.Controls.Add(this.fastObjectListView1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.prstatus);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOptions";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export Options";
            this.Load += new EventHandler(this.ExportOptions_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((ISupportInitialize)this.fastObjectListView1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
