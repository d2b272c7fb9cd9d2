/*
 * Pairs an attachment's file name with its file path, both as strings.
 */
namespace welreNia
{
    public class AttachmentList
    {
        public string fileName { get; set; }
        public string filepath { get; set; }
    }
}
