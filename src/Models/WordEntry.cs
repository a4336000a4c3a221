namespace cidianreader.Models
{
    /// <summary>
    /// A single character from the WordEntries table, keyed by its simplified form.
    /// </summary>
    public class WordEntry : IEntry
    {
        public string Word { get; set; }
        public string Pinyin { get; set; }
        public string Definition { get; set; }
    }
}
