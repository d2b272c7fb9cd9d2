/*
 * Holds one export option string, its description and a checked flag.
 */
namespace welreNia
{
    public class ExportDataOption
    {
        public string ExportOption { get; set; }
        public string ExportDesc { get; set; }
        public bool exportcheck { get; set; }
    }
}
