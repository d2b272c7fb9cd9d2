namespace welreNia
{
    /// <summary>
    /// Receives the progress texts that MBOXFileReader.MboxReader reports while it reads.
    /// </summary>
    public interface IProgressCallback
    {
        void SetText(string text);
    }
}
