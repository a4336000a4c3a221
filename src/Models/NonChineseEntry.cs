namespace cidianreader.Models
{
    /// <summary>
    /// A run of text with no dictionary entry, kept as it was read.
    /// </summary>
    public class NonChineseEntry : IEntry
    {
        public NonChineseEntry(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
