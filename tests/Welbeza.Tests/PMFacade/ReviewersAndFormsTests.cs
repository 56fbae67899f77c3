using System;
using System.IO;
using Welbeza;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.PMFacade;
using Xunit;

namespace Welbeza.Tests.PMFacade
{
    public class ReviewersAndFormsTests
    {
        [Fact]
        public void AReviewerWhoseLoginHoldsAnotherLoginIsNoDuplicate()
        {
            string list = "<List><Data><Group>" + Row("ann", "Active") + Row("joann", "New") + "</Group></Data></List>";
            Assert.False(new PMFacadeClass("0", "101", "T", "English").CheckForDuplicateReviewers(ref list));
            Assert.Contains("<Value>joann</Value>", list);
        }

        static string Row(string login, string status) =>
            "<Row><Column Name='LOGINNAME'><Item><Value>" + login + "</Value></Item></Column><Column Name='STATUS'>" + status + "</Column></Row>";

        [Fact]
        public void DeletingAFacetKeepsTheSeriesFilesOfFormsWithoutIt()
        {
            string tenant = "Df" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Func<string, string> file = name => ALSolutionCommon.GetFormConfigurationXMLPath(tenant, "S", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file("x")));
            File.WriteAllText(file("FormConfiguration"), "<FormConfiguration><Form Name='P_A' IsBuiltIn='FALSE' Category='ENTITY' SubCategory='X'/>"
                + "<Form Name='P_B' IsBuiltIn='FALSE' Category='ENTITY' SubCategory='X'/></FormConfiguration>");
            File.WriteAllText(file("P_A_FormConfiguration"), "<Form><RELATEDFACETS><FACET TYPENAME='F'><RELATEDFACETS><FACET TYPENAME='N' IsSeries='YES'/></RELATEDFACETS></FACET></RELATEDFACETS></Form>");
            File.WriteAllText(file("P_B_FormConfiguration"), "<Form><RELATEDFACETS/></Form>");
            File.WriteAllText(file("P_B_N_FacetSeries_FormConfiguration"), "<Form/>");
            try
            {
                new PMFacadeClass("0", "101", tenant, "English").deleteForm("F", "S", "Entity", "X", "P_", false, "Any", false);
                Assert.True(File.Exists(file("P_B_N_FacetSeries_FormConfiguration")));
            }
            finally
            {
                Directory.Delete(ALCommon.GetTenantPath(tenant), true);
            }
        }
    }
}
