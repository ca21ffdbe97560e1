/*
 * Stands in for the SDK's configuration query: one row per entity of the asked types on the connected server.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Lantedor.Sdk.Queries
{
    public class EntityConfigurationQuery : ReportQuery
    {
        internal EntityConfigurationQuery(Engine engine)
            : base(engine)
        {
            EntityTypes = new List<EntityType>();
        }

        public List<EntityType> EntityTypes { get; private set; }

        public QueryCompletedEventArgs Query()
        {
            var data = new DataTable();
            data.Columns.Add("Guid", typeof(Guid));
            if (EntityTypes.Contains(EntityType.Camera))
            {
                foreach (var camera in Engine.Cameras)
                {
                    data.Rows.Add(camera.Guid);
                }
            }
            return new QueryCompletedEventArgs(data);
        }
    }
}
