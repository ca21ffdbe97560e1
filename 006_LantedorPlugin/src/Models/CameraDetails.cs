/*
 * Holds one camera's identifiers, active state and PTZ settings as a mutable struct, so every
 * assignment copies all fields.
 */
namespace LantedorPlugin.Models
{
    public struct CameraDetails
    {
        public string Desc;
        public string DeviceID;
        /// <summary>
        /// Nullable, so a camera can have no logical ID.
        /// </summary>
        public int? LogicalID;
        public long GlobalNumber;
        public bool IsActive;
        public string Name;
        public bool IsPTZEnabled;
        public string PtzID;
    }
}
