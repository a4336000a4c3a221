namespace cidianreader.Models
{
    /// <summary>
    /// A phrase of two or more characters from the PhraseEntries table, keyed by its simplified form.
    /// </summary>
    public class PhraseEntry : IEntry
    {
        public string Phrase { get; set; }
        public string Pinyin { get; set; }
        public string Definition { get; set; }
    }
}
