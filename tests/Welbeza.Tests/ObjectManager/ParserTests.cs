using System.Linq;
using Common;
using Welbeza.ObjectManager.Search;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    public class ParserTests
    {
        static string[] PostFix(string search)
        {
            var parser = new Parser();
            Assert.Null(parser.ParseString(search));
            Assert.True(parser.IsValid);
            Assert.Null(parser.PostFix());
            return parser.PostFixString.Cast<string>().ToArray();
        }

        [Fact]
        public void TurnsASearchStringIntoPostfix()
        {
            // Adjacent terms are joined by AND, which binds tighter than OR.
            Assert.Equal(new[] { "cats", "dogs", "AND", "birds", "OR" }, PostFix("cats dogs OR birds"));
            Assert.Equal(new[] { "cats", "dogs", "birds", "AND", "OR" }, PostFix("cats + dogs birds"));
        }

        [Fact]
        public void KeepsQuotedPhrasesAndTurnsNotIntoANegatedTerm()
        {
            Assert.Equal(new[] { "red cat", "-dog", "AND" }, PostFix("\"red cat\" NOT dog"));
            Assert.Equal(new[] { "cat", "-red dog", "AND" }, PostFix("cat NOT \"red dog\""));
            Assert.Equal(new[] { "cat", "-dog", "AND" }, PostFix("cat NOT  dog"));
        }

        [Theory]
        [InlineData("cats AND")]
        [InlineData("OR dogs")]
        [InlineData("cats AND OR dogs")]
        [InlineData("  ")]
        public void RejectsAnUnbalancedSearchString(string search)
        {
            var parser = new Parser();
            parser.ParseString(search);
            Assert.False(parser.IsValid);
        }

        [Theory]
        [InlineData("(1 AND 2) OR NOT 3", true)]
        [InlineData("1", true)]
        [InlineData("(1 AND 2", false)]
        [InlineData("1 AND OR 2", false)]
        [InlineData("1 2", false)]
        public void ValidatesFilterCombinations(string combination, bool valid)
        {
            Assert.Equal(valid, NSearchCommon.ValidateFilterCombination(combination));
        }
    }
}
