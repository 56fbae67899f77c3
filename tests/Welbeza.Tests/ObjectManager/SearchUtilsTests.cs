using System.Xml;
using Welbeza.ObjectManager.Search;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    public class SearchUtilsTests
    {
        [Fact]
        public void AnObjectTypeOtherThanEntityOrFacetIsReportedAsNotFound()
        {
            XmlNode node = null;
            Assert.NotNull(new SearchUtils().ReadObjectTypeByID("RELATIONSHIP", 1, ref node));
            Assert.NotNull(new SearchUtils().ReadObjectType("RELATIONSHIP", "Contract", ref node));
            Assert.Null(node);
        }
    }
}
