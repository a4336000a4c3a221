/*
 * Checks the shipped database file against the store model embedded in the program: for each
 * entity set in the SSDL, it queries the mapped columns of the mapped table and requires at least
 * one row. A missing table or column makes the query throw, and an empty table fails the
 * assertion.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using cidianreader.ViewModels;
using Xunit;

namespace cidianreader.Tests
{
    public class DictionaryDatabaseTests
    {
        [Fact]
        public void ShippedDatabaseHoldsEveryTableAndColumnTheStoreModelMaps()
        {
            XNamespace ssdl = "http://schemas.microsoft.com/ado/2009/02/edm/ssdl";
            XDocument model;
            using (var stream = typeof(PopupWindowVM).Assembly.GetManifestResourceStream("Models.DictionaryModel.ssdl"))
                model = XDocument.Load(stream);
            var sets = model.Descendants(ssdl + "EntitySet").ToList();
            // Without this, a model with no sets, such as one read under the wrong namespace,
            // would pass without checking anything.
            Assert.NotEmpty(sets);

            // The program reads it through System.Data.SQLite, whose native part is Windows-only;
            // Mono registers its own SQLite provider.
            using (var connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cidianreader.db");
                connection.Open();
                foreach (var set in sets)
                {
                    // EntityType is qualified, so "Ns.Type" becomes "Type" to match an
                    // EntityType's Name.
                    string typeName = ((string)set.Attribute("EntityType")).Split('.').Last();
                    var columns = model.Descendants(ssdl + "EntityType")
                        .Single(t => (string)t.Attribute("Name") == typeName)
                        .Elements(ssdl + "Property").Select(p => (string)p.Attribute("Name"));
                    // A set without a Table attribute maps to a table of its own name.
                    string table = (string)set.Attribute("Table") ?? (string)set.Attribute("Name");

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format("SELECT {0} FROM {1}", string.Join(", ", columns), table);
                        using (var reader = command.ExecuteReader())
                            Assert.True(reader.Read(), table + " holds no rows");
                    }
                }
            }
        }
    }
}
