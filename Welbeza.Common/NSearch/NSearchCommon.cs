using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Welbeza;

namespace Common
{
    /// <summary>
    /// State of one hierarchical search (NSearch) request, built by the object manager and handed to
    /// the QueryProcessor plug-in, which turns it into SQL: the request XML, one HierarchyObject per
    /// target object and relationship, the sort partitions, and the column bookkeeping of the result.
    /// </summary>
    public class NSearchCommon
    {
        /// <summary>
        /// Deepest level of related objects that RelatedObjectNumber counts.
        /// </summary>
        public const int MaxRelatedObjectLevels = 100;

        public ulong UserID;
        public string CurrentLanguage;
        public string TenantName;

        public XmlDocument InputXMLDocument;
        public List<HierarchyObject> HierarchyObjectList;
        public List<SortPartition> SortPartitionList;
        public List<SortPartitionColumnTagIDPair> m_SPColTagIDList;
        public ArrayList m_UniqueIDList;
        public SortedList m_SortPartitionColumnsList;

        /// <summary>
        /// Number of related objects seen so far at each level of the hierarchy.
        /// </summary>
        public int[] RelatedObjectNumber = new int[MaxRelatedObjectLevels];

        public bool IsAuthorizationRequired;
        public bool IsFileSystemRequired;
        public bool IsFileBinderFieldsFetched;
        public string GroupIDList;
        public bool m_Paging;
        public int m_TotalNumberOfFields;

        public SortedList m_BinderFields;
        public SortedList m_FileFields;
        public SortedList m_AssoFileBinderFields;

        public NSearchCommon(ulong UserID, string CurrentLanguage, string TenantName)
        {
            this.UserID = UserID;
            this.CurrentLanguage = CurrentLanguage;
            this.TenantName = TenantName;
        }

        /// <summary>
        /// Checks a FILTERCOMBINATION such as "(1 AND 2) OR NOT 3": filter numbers joined by AND/OR,
        /// optionally negated by NOT, grouped by balanced parentheses.
        /// </summary>
        public static bool ValidateFilterCombination(string FilterCombination)
        {
            if (string.IsNullOrEmpty(FilterCombination) || FilterCombination.Trim().Length == 0)
            {
                return false;
            }

            List<string> Tokens = new List<string>();
            int Index = 0;
            while (Index < FilterCombination.Length)
            {
                char Current = FilterCombination[Index];
                if (char.IsWhiteSpace(Current))
                {
                    Index++;
                }
                else if (Current == '(' || Current == ')')
                {
                    Tokens.Add(Current.ToString());
                    Index++;
                }
                else if (char.IsLetterOrDigit(Current))
                {
                    int Start = Index;
                    while (Index < FilterCombination.Length && char.IsLetterOrDigit(FilterCombination[Index]))
                    {
                        Index++;
                    }
                    Tokens.Add(FilterCombination.Substring(Start, Index - Start).ToUpper());
                }
                else
                {
                    return false;
                }
            }

            // An operand is expected at the start, after "(", after AND/OR and after NOT.
            bool ExpectOperand = true;
            int Depth = 0;
            foreach (string Token in Tokens)
            {
                if (ExpectOperand)
                {
                    if (Token == "(")
                    {
                        Depth++;
                    }
                    else if (Token == "NOT")
                    {
                    }
                    else if (IsFilterNumber(Token))
                    {
                        ExpectOperand = false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (Token == ")")
                    {
                        Depth--;
                        if (Depth < 0)
                        {
                            return false;
                        }
                    }
                    else if (Token == "AND" || Token == "OR")
                    {
                        ExpectOperand = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return !ExpectOperand && Depth == 0;
        }

        /// <summary>
        /// The OMPrivileges value of a privilege name (any case); 0 for a name that is none.
        /// </summary>
        public static int GetPrivilegeValueFromName(string PrivilegeName)
        {
            OMPrivileges Privilege;
            if (!string.IsNullOrEmpty(PrivilegeName) && Enum.TryParse(PrivilegeName.Trim().ToUpper(), out Privilege)
                && Enum.IsDefined(typeof(OMPrivileges), Privilege))
            {
                return (int)Privilege;
            }
            return 0;
        }

        private static bool IsFilterNumber(string Token)
        {
            foreach (char Digit in Token)
            {
                if (!char.IsDigit(Digit))
                {
                    return false;
                }
            }
            return Token.Length > 0;
        }
    }
}
