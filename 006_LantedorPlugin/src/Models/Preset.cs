/*
 * Pairs a camera with a numeric id and a label for one preset, all fixed when the preset is built.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace LantedorPlugin.Models
{
    public class Preset
    {
        public Preset(int id, string label, CameraModel camera)
        {
            Id = id;
            Label = label;
            Camera = camera;
        }

        /// <summary>
        /// Setters are private, and only the constructor assigns them.
        /// </summary>
        public int Id { get; private set; }
        public string Label { get; private set; }

        public CameraModel Camera { get; private set; }

        [Pure]
        public static List<Preset> Enumerate(CameraModel camera)
        {
            return null;
        }
    }
}
