using System.Collections.Generic;
using cidianreader.Helpers;
using cidianreader.Models;
using Xunit;

namespace cidianreader.Tests
{
    public class DictionaryExtensionTests
    {
        [Fact]
        public void OnlyCjkUnifiedIdeographsCountAsChinese()
        {
            // A key with a character outside the range is refused before StrConv is reached,
            // even when the dictionary holds that exact key.
            var words = new Dictionary<string, WordEntry> { { "a中", new WordEntry() }, { "\u4dff", new WordEntry() } };
            Assert.False(words.ContainsChineseWord<string, WordEntry>("a中"));
            Assert.False(words.ContainsChineseWord<string, WordEntry>("\u4dff"));

            Assert.True(DictionaryExtension.IsHanLanguage('\u4e00'));
            Assert.True(DictionaryExtension.IsHanLanguage('\u9fff'));
            Assert.False(DictionaryExtension.IsHanLanguage('\u4dff'));
            Assert.False(DictionaryExtension.IsHanLanguage('\ua000'));
        }
    }
}
