namespace welreNia
{
    /// <summary>
    /// Header entry of a message listed in clsFolderList.MessageHeaderList.
    /// </summary>
    public class clsMessageHeader
    {
    }
}
