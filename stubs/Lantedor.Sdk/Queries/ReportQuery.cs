/*
 * Stands in for the SDK's report query base and the result it gives.
 */
using System;
using System.Data;

namespace Lantedor.Sdk.Queries
{
    public abstract class ReportQuery
    {
        internal ReportQuery(Engine engine)
        {
            Engine = engine;
        }

        internal Engine Engine { get; private set; }
    }

    public class QueryCompletedEventArgs : EventArgs
    {
        internal QueryCompletedEventArgs(DataTable data)
        {
            Data = data;
        }

        /// <summary>
        /// One row per entity; column 0 holds the entity's Guid.
        /// </summary>
        public DataTable Data { get; private set; }
    }
}
