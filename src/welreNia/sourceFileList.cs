/*
 * Plain data holders with no behaviour. One class records a source file with its path, name, temp
 * path, and counts and status kept as text, and another records licence fields, dates included, as
 * strings. A message snapshot pairs a PST folder and message with text fields for mail, contact,
 * calendar, task and note values, and a settings class carries one flag per snapshot field. The
 * last class keeps product title, version and link strings.
 */
using Aspose.Email.Storage.Pst;
using System.Windows.Forms;

namespace welreNia
{
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string tempPath { get; set; }
        public string messageCount { get; set; }
        public string messageduplicateCount { get; set; }
        public string status { get; set; }
    }
    /// <summary>
    /// Every field here, including the two dates and STATUS, is a plain string, and nothing in this
    /// class parses or checks them.
    /// </summary>
    public class Lisense
    {
        public string Product { get; set; }
        public string Plan { get; set; }
        public string email_id { get; set; }
        public string machine_id { get; set; }
        public string serial_no { get; set; }
        public string start_date { get; set; }
        public string expire_date { get; set; }
        public string signature { get; set; }
        public string STATUS { get; set; }
        public string OffLineKey { get; set; }
    }
    /// <summary>
    /// folderInfo and message hold the PST folder and message records. Every msg_ value, dates
    /// included, is kept as a string.
    /// </summary>
    public class DuplicateMessageInfo
    {
        public FolderInfo folderInfo { get; set; }
        public MessageInfo message { get; set; }
        public string msg_create_date { get; set; }
        public string msg_modify_date { get; set; }
        public string msg_subject { get; set; }
        public string msg_from_sender { get; set; }
        public string msg_from_email { get; set; }
        public string msg_contact_full_name { get; set; }
        public string msg_contact_email { get; set; }
        public string msg_contact_company { get; set; }
        public string msg_calender_start_date { get; set; }
        public string msg_calender_end_date { get; set; }
        public string msg_task_start_date { get; set; }
        public string msg_task_due_date { get; set; }
        public string msg_note_body { get; set; }
    }
    /// <summary>
    /// Its thirteen flags match the thirteen msg_ text fields of DuplicateMessageInfo one for one
    /// and in the same order, from created_date to note_body.
    /// </summary>
    public class searchsetting
    {
        public bool created_date { get; set; }
        public bool last_modify_date { get; set; }
        public bool subject { get; set; }
        public bool sender_name { get; set; }
        public bool sender_email { get; set; }
        public bool contact_full_name { get; set; }
        public bool contact_email { get; set; }
        public bool contact_company { get; set; }
        public bool calender_start_date { get; set; }
        public bool calender_end_date { get; set; }
        public bool task_start_date { get; set; }
        public bool task_due_date { get; set; }
        public bool note_body { get; set; }
    }
    /// <summary>
    /// All product details, including the version and every URL, are stored as unvalidated strings.
    /// </summary>
    public class Product
    {
        public string pd_title { get; set; }
        public string pd_version { get; set; }
        public string pd_buyurl { get; set; }
        public string pd_sales { get; set; }
        public string pd_support { get; set; }
        public string pd_helpurl { get; set; }
        public string pd_support_url { get; set; }
        public string pd_about_url { get; set; }
        public string pd_contact_url { get; set; }
        public string pd_demo_url { get; set; }
    }
}
