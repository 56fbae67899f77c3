/*
 * Represents contributors to be modified, identified by a resource ID and placeholder and actual
 * resource names. ContributorFilter holds match criteria whose comparison methods each test one
 * field and fit Predicate<ModifyContributor> for list searches.
 */
using System;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// Equality looks only at DummyResourceName, so List methods such as Contains, IndexOf and
    /// Remove treat contributors with the same placeholder name as one entry whatever their other
    /// fields hold.
    /// </summary>
    public class ModifyContributor : IEquatable<ModifyContributor>
    {
        private string _ResourceID;
        private string _DummyResourceName;
        private string _ActualResourceName;
        private string _ContributorID;

        /// <summary>
        /// This constructor leaves ActualResourceName and ContributorID null; the four-argument one
        /// stores its UserID argument as ContributorID.
        /// </summary>
        public ModifyContributor(string ResourceID, string DummyResourceName)
        {
            _ResourceID = ResourceID;
            _DummyResourceName = DummyResourceName;
        }

        public ModifyContributor(string ResourceID, string DummyResourceName, string ActualResourceName, string UserID)
        {
            _ResourceID = ResourceID;
            _DummyResourceName = DummyResourceName;
            _ActualResourceName = ActualResourceName;
            _ContributorID = UserID;
        }

        public string ResourceID
        {
            get { return _ResourceID; }
            set { _ResourceID = value; }
        }

        public string DummyResourceName
        {
            get { return _DummyResourceName; }
            set { _DummyResourceName = value; }
        }

        public string ActualResourceName
        {
            get { return _ActualResourceName; }
            set { _ActualResourceName = value; }
        }

        public string ContributorID
        {
            get { return _ContributorID; }
            set { _ContributorID = value; }
        }

        #region "IEquatable"

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            return obj is ModifyContributor && Equals((ModifyContributor)obj);
        }

        public bool Equals(ModifyContributor McObj)
        {
            
            if (_DummyResourceName == McObj._DummyResourceName)
                return true;
            return false;
        }

        #endregion
    }

    /// <summary>
    /// The two-argument constructor leaves the actual name null, so CompareActualResourceName then
    /// matches only contributors whose ActualResourceName is also null.
    /// </summary>
    class ContributorFilter
    {
        private string _ResourceID;
        private string _DummyResourceName;
        private string _ActualResourceName;

        public ContributorFilter(string ResID, string DummyResName)
        {
            _ResourceID = ResID;
            _DummyResourceName = DummyResName;
        }

        public ContributorFilter(string ResID, string DummyResName, string ActResName)
        {
            _ResourceID = ResID;
            _DummyResourceName = DummyResName;
            _ActualResourceName = ActResName;
        }

        #region "CompareRule"

        /// <summary>
        /// Each Compare method uses string equality, which is ordinal and case-sensitive and treats
        /// two nulls as equal.
        /// </summary>
        public bool CompareResourceID(ModifyContributor McObj)
        {            
            if (McObj.ResourceID != _ResourceID)
                return false;
            return true;
        }

        public bool CompareActualResourceName(ModifyContributor McObj)
        {
            if (McObj.ActualResourceName != _ActualResourceName)
                return false;
            return true;
        }

        public bool CompareDummyResourceName(ModifyContributor McObj)
        {
            
            if (McObj.DummyResourceName != _DummyResourceName)
                return false;
            return true;
        }
        #endregion
    }
}
