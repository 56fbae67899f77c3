namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Activity Cache Operation
    /// </summary>
    public enum SPCacheOperations
    {
        /// <summary>
        /// Values are numbered implicitly from 0, so inserting a member in the middle changes the
        /// numbers of those after it.
        /// </summary>
        OverWrite,

        /// <summary>
        /// Append is 1; the value of each member depends on its position.
        /// </summary>
        Append,

        /// <summary>
        /// Get is 2; any stored numbers depend on this order.
        /// </summary>
        Get
    }

    /// <summary>
    /// Enum for ActivityDelete Conditions
    /// </summary>
    public enum ActivityDeleteConditions
    {
        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is DELETEOK
        /// </summary>
        DELETEOK = 0,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is MARKETINGACTIVITY_UNDERREVIEW
        /// </summary>
        MARKETINGACTIVITY_UNDERREVIEW,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is MARKETINGACTIVITY_SUBMITTEDFORAPPROVAL
        /// </summary>
        MARKETINGACTIVITY_SUBMITTEDFORAPPROVAL,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is SUBACTIVITIESPRESENT
        /// </summary>
        SUBACTIVITIESPRESENT,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is COMMITMENTSPRESENT
        /// </summary>
        COMMITMENTSPRESENT,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is INVOICESPRESENT
        /// </summary>
        INVOICESPRESENT,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is ESTIMATESPRESENT
        /// </summary>
        ESTIMATESPRESENT,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is ACCESSDENIED
        /// </summary>
        ACCESSDENIED,

        /// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is UNKNOWNERROR
        /// </summary>
        UNKNOWNERROR,
		
		/// <summary>
        /// Member variable to carry how to said that the ActivityDeleteConditions 
        /// is PLANLOCKED
        /// </summary>
        PLANLOCKED
    }
}
