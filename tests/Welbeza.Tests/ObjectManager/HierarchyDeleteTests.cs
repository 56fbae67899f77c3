using System;
using System.Linq;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.NamedHierarchy;
using Xunit;
using Groups = Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy;

namespace Welbeza.Tests.ObjectManager
{
    /// <summary>Runs on one DataManager whose transaction is never committed, so nothing stays.</summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class HierarchyDeleteTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void AGroupIsUnlinkedFromItsParentAndTheParentIsDeleted()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong parent = NewID(), child = NewID();
                string parents = "<PARENTCOLLECTION><PARENTID>" + parent + "</PARENTID></PARENTCOLLECTION>", ancestors = null;
                Groups groups = new Groups(dm);
                Assert.Null(groups.AddMembership(parent, null, null));
                Assert.Null(groups.AddMembership(child, parents, null));
                Assert.Null(groups.RemoveMembership(child, parents, null));
                Assert.Null(groups.AddMembership(child, parents, null));
                Assert.Null(groups.DeleteGroup("<GROUPIDLIST><GROUPID>" + parent + "</GROUPID></GROUPIDLIST>"));
                Assert.Null(groups.ReadAncestorHierarchy("<GROUPIDLIST><GROUPID>" + child + "</GROUPID></GROUPIDLIST>", ref ancestors));
                Assert.Equal(child.ToString(), ancestors);
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void DeletingAMiddleGroupHangsItsChildFromTheGrandparent()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong grandparent = NewID(), parent = NewID(), child = NewID();
                string ancestors = null;
                Groups groups = new Groups(dm);
                Assert.Null(groups.AddMembership(grandparent, null, null));
                Assert.Null(groups.AddMembership(parent, "<PARENTCOLLECTION><PARENTID>" + grandparent + "</PARENTID></PARENTCOLLECTION>", null));
                Assert.Null(groups.AddMembership(child, "<PARENTCOLLECTION><PARENTID>" + parent + "</PARENTID></PARENTCOLLECTION>", null));
                Assert.Null(groups.DeleteGroup("<GROUPIDLIST><GROUPID>" + parent + "</GROUPID></GROUPIDLIST>"));
                Assert.Null(groups.ReadAncestorHierarchy("<GROUPIDLIST><GROUPID>" + child + "</GROUPID></GROUPIDLIST>", ref ancestors));
                Assert.Equal(new[] { child.ToString(), grandparent.ToString() }, ancestors.Split(',').OrderBy(id => id == grandparent.ToString()));
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void ANamedHierarchyWithoutLinkedFieldsIsDeleted()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong root = NewID();
                Assert.Null(new NamedHierarchy(dm).AddNamedHierarchyValue(0, root, "Colours", ""));
                Assert.Null(new AssoFieldNamedHierarchy(dm).DeleteAllUsingNamedHierarchyID(root));
                Assert.Null(new NamedHierarchy(dm).Delete(root));
            }
            finally { dm.DataProvider.Close(); }
        }
    }
}
