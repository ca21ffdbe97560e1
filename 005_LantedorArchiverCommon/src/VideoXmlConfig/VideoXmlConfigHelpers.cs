/*
 * Applies a resolution and frame rate preset to a unit's video config, picking the handler from
 * the unit's capability XML.
 */
using System;
using System.Linq;
using Lantedor.Synergis.Common.Config.Enumerations;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    public static class VideoXmlConfigHelpers
    {    
        public static string GetBestVideoConfig(string xmlCaps, string xmlConfig, ResolutionPreset resolution, int frameRate)
        {
            try
            {
                // The match is a case-insensitive substring test, tried first for Sony and then
                // for VCS; with no match, or when anything throws, including a null xmlCaps,
                // xmlConfig is returned unchanged.
                if (xmlCaps.ToLowerInvariant().Contains("sonyvideoxmlcaps"))
                    return SonyVideoXmlConfigVideoXmlConfig.ApplyVideoPreset(xmlCaps, xmlConfig, resolution, frameRate);

                if (xmlCaps.ToLowerInvariant().Contains("vcsvideoxmlcaps"))
                    return VCSVideoXmlConfigVideoXmlConfig.ApplyVideoPreset(xmlCaps, xmlConfig, resolution, frameRate);
            }
            catch
            {

            }

            return xmlConfig;
        }
    }
}
