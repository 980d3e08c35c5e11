/*
 * String names for which chart a pattern row belongs to, Bank or Index.
 */
using System;

namespace IXNETEC.Business
{
    public class IndexChartType
    {
        public const string Bank = "Bank";
        public const string Index = "Index";
    }
}
