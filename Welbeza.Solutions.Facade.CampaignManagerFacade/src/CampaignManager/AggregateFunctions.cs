/*
 * Converts an aggregate function name, compared upper-cased so case is ignored, to a numeric id:
 * COUNT 0, SUM 1, AVERAGE 2, MAXIMUM 3, MINIMUM 4.
 */
using System;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public static class AggregateFunctions
    {
        public static int GetAggregateFunction(string AggregateFun)
        {
            // Stays 0 for any unmatched name, so unknown input returns the same id as COUNT; a
            // null name throws at ToUpper.
            int iAggregateFunID = 0;

            switch (AggregateFun.ToUpper())
            {
                case "SUM":
                    iAggregateFunID = 1;
                    break;
                case "MINIMUM":
                    iAggregateFunID = 4;
                    break;
                case "MAXIMUM":
                    iAggregateFunID = 3;
                    break;
                case "AVERAGE":
                    iAggregateFunID = 2;
                    break;
                case "COUNT":
                    iAggregateFunID = 0;
                    break;
            }

            return iAggregateFunID;
        }
    }
}
