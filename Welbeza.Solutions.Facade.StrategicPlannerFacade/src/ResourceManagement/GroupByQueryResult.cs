namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    #region USING DIRECTIVES

    using System.Linq;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// GroupBy Query Result.
    /// </summary>
    internal class GroupByQueryResult
    {
        /// <summary>
        /// Gets or sets the GroupByColumnValue.
        /// </summary>
        public string GroupByColumnValue { get; set; }

        /// <summary>
        /// Gets or sets the Result Group Data.
        /// </summary>
        public IGrouping<string, XElement> groupData { get; set; }
    }
}
