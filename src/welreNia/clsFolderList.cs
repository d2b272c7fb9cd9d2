/*
 * Holds the state of one PST folder in a tree view: the PST folder record, its tree node, its full
 * and root paths, the message info and header lists gathered for it, and counts and status kept as
 * strings. DuplicateItems ties each message record to the PST folder that holds it.
 */
using Aspose.Email.Storage.Pst;
using System.Collections.Generic;
using System.Windows.Forms;

namespace welreNia
{
    public class clsFolderList
    {
        public string currentFilePath;
        public FolderInfo folderInfo { get; set; }
        public TreeNode TreeNode { get; set; }
        public string FullPath { get; set; }
        public string RootPath { get; set; }
        public List<DuplicateMessageInfo> MessageinfoList { get; set; }
        public List<clsMessageHeader> MessageHeaderList { get; set; }
        public string messageCount { get; set; }
        public string messageduplicateCount { get; set; }
        public string status { get; set; }
        public List<DuplicateItems> duplicateItems { get; set; }
    }
    public class DuplicateItems
    {
        public Aspose.Email.Storage.Pst.FolderInfo folderInfo { get; set; }
        public Aspose.Email.Storage.Pst.MessageInfo messageInfo { get; set; }
    }
}
