/*
 * Splits an mbox mailbox into one .eml file per message inside a temp folder and returns the paths
 * of those files. MboxReader first empties or creates the mbox-output folder under the temp path
 * through EraseDirectory. It then uses checkMbox to require that the first line starts with "From
 * " before it splits the file. Each "From " line closes the message gathered so far, which is
 * written under an eight-digit index name while the running count goes to an optional callback and
 * label. A file that fails the check but ends in .eml or .emlx is returned as it is, and errors
 * are swallowed throughout, so a failure shows only as a shorter or empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace welreNia
{
    public class MBOXFileReader
    {
        /// <summary>
        /// Returns true only when the file's first line begins with "From ". A missing or
        /// unreadable file, an empty file or an empty first line all give false, because any
        /// exception is swallowed and _val keeps its false value.
        /// </summary>
        public bool checkMbox(string mboxPath)
        {
            bool _val = false;
            try
            {
                using (FileStream fs = File.OpenRead(mboxPath))
                {
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default, true, 1024))
                    {
                        string line = sr.ReadLine();
                        if (!string.IsNullOrEmpty(line) && line.StartsWith("From "))
                        {
                            _val = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return _val;
        }
        /// <summary>
        /// Appends each backslash-separated segment of append to sourcePath through Path.Combine
        /// and skips empty segments. For example, "a\\b" with a doubled backslash splits into a, an
        /// empty string and b, and only a and b are added. A null or empty append returns
        /// sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                string[] parts = append.Split('\\');
                foreach (string value in parts)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        sourcePath = Path.Combine(sourcePath, value);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// Deletes the folder's files first, then each subfolder by recursion when recursive is
        /// set, and then the folder itself, because Directory.Delete without a recursive flag only
        /// removes an empty folder. Every step swallows its own errors, so a locked file leaves the
        /// folder in place while the method still returns true. It returns false when the folder
        /// does not exist at the start.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return false;
                }
                try
                {
                    foreach (string filePath in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                // Without recursive, subfolders stay in place, and the final Directory.Delete then
                // fails quietly whenever any subfolder exists.
                if (recursive)
                {
                    try
                    {
                        foreach (string subFolder in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(subFolder, recursive);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    Directory.Delete(folderPath);
                }
                catch
                {
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes each message of an mbox file to its own .eml file and returns the paths in file
        /// order. When mboxCheck is set, at most four messages are written, since the loop stops on
        /// the first line read after index reaches 4. _callback and pr_status each receive the
        /// running message count, and either may be null.
        /// </summary>
        public List<string> MboxReader(string mboxPath, bool mboxCheck = false, IProgressCallback _callback = null, Label pr_status = null)
        {
            List<string> result = new List<string>();
            try
            {
                string outputFolder = "";
                try
                {
                    if (string.IsNullOrEmpty(outputFolder))
                    {
                        // Every call reuses the same temp folder and clears it first, so files
                        // returned by an earlier call are deleted when possible.
                        outputFolder = PathCombine(Path.GetTempPath(), "mbox-output");
                        if (Directory.Exists(outputFolder))
                        {
                            EraseDirectory(outputFolder, recursive: true);
                            // The folder has to be created again because EraseDirectory also
                            // removes the folder itself.
                            Directory.CreateDirectory(outputFolder);
                        }
                        else
                        {
                            Directory.CreateDirectory(outputFolder);
                        }
                    }
                }
                catch
                {
                }
                // The lowercased extension is only consulted when the file fails checkMbox, so
                // that single .eml or .emlx files are still accepted.
                string extension = Path.GetExtension(mboxPath);
                if (!string.IsNullOrEmpty(extension))
                {
                    extension = extension.ToLower();
                }
                if (checkMbox(mboxPath))
                {
                    using (FileStream stream = File.OpenRead(mboxPath))
                    {
                        // Latin-1 turns each byte into one char and back, so the text of each
                        // message keeps the bytes it has in the mailbox, whatever its charset.
                        using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding(28591), true, 1024))
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            // index counts the messages written so far and also names each file: 0
                            // gives 00000000.eml and 12 gives 00000012.eml.
                            int index = 0;
                            string line = null;
                            while ((line = streamReader.ReadLine()) != null)
                            {
                                if (mboxCheck && index > 3)
                                {
                                    break;
                                }
                                // An exception on any line is swallowed and reading carries on
                                // with the next line.
                                try
                                {
                                    // A message ends at a line starting with "From " or at the
                                    // last line of the file. The last line is appended first so it
                                    // is not lost, while a "From " line belongs to the next
                                    // message. A final line that itself starts with "From " is
                                    // therefore not kept.
                                    if (line.StartsWith("From ") || streamReader.EndOfStream)
                                    {
                                        if (!line.StartsWith("From "))
                                        {
                                            stringBuilder.AppendLine(line);
                                        }
                                        // At the file's first "From " line the builder is still
                                        // empty, so this check keeps an empty .eml file from being
                                        // written.
                                        if (stringBuilder.Length > 0)
                                        {
                                            string contents = stringBuilder.ToString();
                                            string fileName = index.ToString("D8");
                                            string emlPath = PathCombine(outputFolder, fileName + ".eml");
                                            // The text is written back with the same single-byte
                                            // encoding. Because ReadLine strips each line ending
                                            // and AppendLine adds Environment.NewLine, only the
                                            // line endings can change.
                                            File.WriteAllText(emlPath, contents, Encoding.GetEncoding(28591));
                                            result.Add(emlPath);
                                            index++;
                                            if (_callback != null)
                                            {
                                                _callback.SetText("Please wait - reading MBOX Messages : " + index);
                                            }
                                            if (pr_status != null)
                                            {
                                                // The label belongs to the thread that created it.
                                                // Invoke runs the update on that thread and waits
                                                // for it to finish, so the captured index still
                                                // holds the current count.
                                                if (pr_status.InvokeRequired)
                                                {
                                                    pr_status.Invoke((MethodInvoker)delegate
                                                    {
                                                        try
                                                        {
                                                            pr_status.Text = "Please wait - reading MBOX Messages : " + index;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    });
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        pr_status.Text = "Please wait - reading MBOX Messages : " + index;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        // The "From " line starts the next message. At end of
                                        // stream nothing follows it, so no new builder is needed.
                                        if (!streamReader.EndOfStream)
                                        {
                                            stringBuilder = new StringBuilder();
                                            stringBuilder.AppendLine(line);
                                        }
                                    }
                                    else
                                    {
                                        // Lines other than the "From " separator and the final
                                        // line build up the current message.
                                        stringBuilder.AppendLine(line);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                else if (extension == ".eml" || extension == ".emlx")
                {
                    // Input that is not an mbox file but ends in .eml or .emlx is passed through
                    // as one path. Any other file gives an empty list.
                    result.Add(mboxPath);
                }
            }
            catch
            {
            }
            // Returns whatever was collected, including a partial list when an exception stopped
            // reading early.
            return result;
        }
    }
}
