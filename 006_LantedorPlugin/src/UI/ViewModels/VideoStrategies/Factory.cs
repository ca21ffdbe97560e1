/*
 * Maps a camera's DisplayMode to a playback strategy bound to the given view model: live and
 * configuration modes get LiveVideoStrategy, the three recorded modes get ReplayVideoStrategy, and
 * any other mode yields null. VideoControlViewModel calls it once in its constructor.
 */
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using LantedorVideo.UI.ViewModels.VideoStrategies;
using Lantedor.Sdk.Media;

namespace LantedorPlugin.UI.ViewModels.VideoStrategies
{
    public static class Factory
    {
        public static VideoStrategyBase Create(CameraModel model, VideoControlViewModel viewModel)
        {
            VideoStrategyBase strategy = null;

            switch (model.Mode)
            {
                case DisplayMode.LiveVideo:
                case DisplayMode.Configuration:
                strategy = new LiveVideoStrategy(model, viewModel);
                break;

                case DisplayMode.ReplayRecordedVideo:
                case DisplayMode.RecordedVideoClip:
                case DisplayMode.RecordedVideo:
                strategy = new ReplayVideoStrategy(model, viewModel);
                break;
            }

            return strategy;
        }
    }
}
