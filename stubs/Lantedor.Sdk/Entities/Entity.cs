/*
 * Stands in for the SDK's entity, anything the video server's directory lists.
 */
using System;

namespace Lantedor.Sdk.Entities
{
    public class Entity
    {
        public Guid Guid { get; protected set; }

        public string Name { get; protected set; }

        public string Description { get; protected set; }
    }
}
