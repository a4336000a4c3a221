using System.Data.Objects;

namespace cidianreader.Models
{
    /// <summary>
    /// The dictionary database; the entity classes are mapped by their names onto
    /// Models.DictionaryModel.
    /// </summary>
    public class DictionaryEntities : ObjectContext
    {
        public DictionaryEntities(string connectionString)
            : base(connectionString, "DictionaryEntities")
        {
            WordEntries = CreateObjectSet<WordEntry>();
            PhraseEntries = CreateObjectSet<PhraseEntry>();
        }

        public ObjectSet<WordEntry> WordEntries { get; private set; }
        public ObjectSet<PhraseEntry> PhraseEntries { get; private set; }
    }
}
