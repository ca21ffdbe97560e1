/*
 * Stands in for the SDK's camera entity, read from a camera element of the directory file. Its recorded ranges
 * and PTZ state (preset, pan, tilt and zoom speed) change with the commands the ActionManager sends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Lantedor.Sdk.Entities
{
    public class Camera : Entity
    {
        internal Camera(XElement camera)
        {
            Guid = new Guid((string)camera.Attribute("id"));
            Name = (string)camera.Attribute("name");
            Description = (string)camera.Attribute("description");
            LogicalId = (int)camera.Attribute("logicalid");
            IsOnline = (bool)camera.Attribute("online");
            IsPtz = (bool)camera.Attribute("ptz");
            PtzCapabilities = new PtzCapabilities(IsPtz, (int)camera.Attribute("presets"));
            RecordedRanges = camera.Elements("recording")
                .Select(r => new DateTimeRange(((DateTime)r.Attribute("start")).ToUniversalTime(), ((DateTime)r.Attribute("end")).ToUniversalTime()))
                .ToList();
        }

        public int LogicalId { get; private set; }

        public bool IsOnline { get; private set; }

        public bool IsPtz { get; private set; }

        public IPtzCapabilities PtzCapabilities { get; private set; }

        /// <summary>
        /// The preset the camera went to last, 0 before any.
        /// </summary>
        public int CurrentPreset { get; internal set; }

        public int PanSpeed { get; internal set; }

        public int TiltSpeed { get; internal set; }

        /// <summary>
        /// Positive while zooming in, negative while zooming out, 0 otherwise.
        /// </summary>
        public int ZoomSpeed { get; internal set; }

        internal List<DateTimeRange> RecordedRanges { get; private set; }

        internal DateTimeRange OpenRecording { get; set; }
    }
}
