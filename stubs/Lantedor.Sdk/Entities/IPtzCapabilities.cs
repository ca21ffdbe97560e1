/*
 * Stands in for the SDK's PTZ capabilities of a camera: presets PresetBase to NumberOfPresets, and every
 * command on a PTZ camera, none on another.
 */
namespace Lantedor.Sdk.Entities
{
    public interface IPtzCapabilities
    {
        int PresetBase { get; }

        int NumberOfPresets { get; }

        bool IsSupportedCommand(PtzCommandType command);
    }

    internal class PtzCapabilities : IPtzCapabilities
    {
        private readonly bool _isPtz;

        public PtzCapabilities(bool isPtz, int numberOfPresets)
        {
            _isPtz = isPtz;
            NumberOfPresets = numberOfPresets;
        }

        public int PresetBase
        {
            get { return 1; }
        }

        public int NumberOfPresets { get; private set; }

        public bool IsSupportedCommand(PtzCommandType command)
        {
            return _isPtz;
        }
    }
}
