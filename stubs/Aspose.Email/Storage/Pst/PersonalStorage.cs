// Plain stand-in for Aspose.Email's PST storage (a paid library, not used here; no served package
// writes PST files). The store is held in memory and Dispose writes it as readable text, not as an
// Outlook PST; FromFile reads that text back so that a later export adds to it.
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Contacts
    }

    /// <summary>
    /// Named in welreNia's record classes only.
    /// </summary>
    public class MessageInfo
    {
    }

    public class MessageStore
    {
        internal string DisplayName { get; private set; } = "";

        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
        }
    }

    /// <summary>
    /// A folder with its container class, its subfolders and the contacts in it.
    /// </summary>
    public class FolderInfo
    {
        internal readonly List<FolderInfo> Folders = new List<FolderInfo>();
        internal readonly List<MapiContact> Contacts = new List<MapiContact>();
        internal string Path { get; }
        internal string ContainerClass { get; }

        public string DisplayName { get; }

        internal FolderInfo(string parentPath, string name, string containerClass)
        {
            DisplayName = name;
            ContainerClass = containerClass;
            Path = parentPath == null ? "" : parentPath + "/" + name;
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return Folders.ToArray();
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            FolderInfo folder = new FolderInfo(Path, name, containerClass);
            Folders.Add(folder);
            return folder;
        }

        public void AddMapiMessageItem(MapiContact item)
        {
            Contacts.Add(item);
        }
    }

    public class PersonalStorage : IDisposable
    {
        const string FirstLine = "PST stand-in: plain text written by welreNia, not an Outlook PST file";
        readonly string path;

        public MessageStore Store { get; } = new MessageStore();
        public FolderInfo RootFolder { get; } = new FolderInfo(null, "", "");

        private PersonalStorage(string path)
        {
            this.path = path;
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(path);
        }

        /// <summary>
        /// Reads back the text that Dispose wrote: the display name, the folders and the contacts.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            PersonalStorage storage = new PersonalStorage(path);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields[0] == "Store" && fields.Length == 2)
                {
                    storage.Store.ChangeDisplayName(fields[1]);
                }
                else if (fields[0] == "Folder" && fields.Length == 3)
                {
                    int slash = fields[1].LastIndexOf('/');
                    storage.Find(fields[1].Substring(0, slash)).AddSubFolder(fields[1].Substring(slash + 1), fields[2]);
                }
                else if (fields[0] == "Contact" && fields.Length == 4)
                {
                    storage.Find(fields[1]).AddMapiMessageItem(new MapiContact(fields[2], fields[3]));
                }
            }
            return storage;
        }

        /// <summary>
        /// The root's subfolder of that name, or a new one with the standard folder's class.
        /// </summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return RootFolder.Folders.Find(f => f.DisplayName == name) ?? RootFolder.AddSubFolder(name, "IPF.Contact");
        }

        private FolderInfo Find(string folderPath)
        {
            FolderInfo found = RootFolder;
            foreach (string name in folderPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                found = found.Folders.Find(f => f.DisplayName == name);
            }
            return found;
        }

        /// <summary>
        /// Writes the store to its path.
        /// </summary>
        public void Dispose()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(FirstLine);
            text.AppendLine("Store\t" + Store.DisplayName);
            Write(RootFolder, text);
            File.WriteAllText(path, text.ToString());
        }

        private static void Write(FolderInfo folder, StringBuilder text)
        {
            foreach (MapiContact contact in folder.Contacts)
            {
                text.AppendLine("Contact\t" + folder.Path + "\t" + contact.Name + "\t" + contact.Email);
            }
            foreach (FolderInfo child in folder.Folders)
            {
                text.AppendLine("Folder\t" + child.Path + "\t" + child.ContainerClass);
                Write(child, text);
            }
        }
    }
}
