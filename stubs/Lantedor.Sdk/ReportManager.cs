/*
 * Stands in for the SDK's report manager: it makes the configuration query of the connected server.
 */
using Lantedor.Sdk.Queries;

namespace Lantedor.Sdk
{
    public class ReportManager
    {
        private readonly Engine _engine;

        internal ReportManager(Engine engine)
        {
            _engine = engine;
        }

        /// <summary>
        /// An EntityConfigurationQuery for ReportType.Configuration.
        /// </summary>
        public ReportQuery CreateReportQuery(ReportType reportType)
        {
            return reportType == ReportType.Configuration ? new EntityConfigurationQuery(_engine) : null;
        }
    }
}
