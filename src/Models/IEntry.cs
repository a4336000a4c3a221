namespace cidianreader.Models
{
    /// <summary>
    /// One segment of parsed text: a word, a phrase or a run of non-Chinese text.
    /// </summary>
    public interface IEntry
    {
    }
}
