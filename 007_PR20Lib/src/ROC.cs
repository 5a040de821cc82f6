namespace JerrysLib
{
    /// <summary>
    /// Rate-of-change slot of a channel. DataProcessor keeps one per AI and math channel
    /// (DataProcessor.ROCs); nothing creates or reads them yet.
    /// </summary>
    public class ROC
    {
    }
}
