/*
 * Starts playback of recorded video between the model's ReplayBeginTime and ReplayEndTime, then
 * sets what the view shows from the outcome. StartInitialize builds the control, calls
 * APIWrapper.ReplayVideo, stores the PlayResult and sizes the picture box. InitializeCompleted
 * maps that PlayResult to either visible video or a message, and releases the player if the view
 * model was disposed meanwhile. Unlike live playback, no PTZ wrapper is created and PtzInitialized
 * is not set.
 */
using LantedorPlugin.Enums;
using System;
using System.Diagnostics;
using LantedorPlugin.Models;

namespace LantedorPlugin.UI.ViewModels.VideoStrategies
{
    ///<summary>
    ///The ReplayVideoStrategy contains implementation for replay video initialization
    ///</summary>
    public class ReplayVideoStrategy : VideoStrategyBase
    {
        public ReplayVideoStrategy(CameraModel model, VideoControlViewModel viewModel) : base(model, viewModel) { }

        /// <summary>
        /// Synchronised initialization of the replay video
        /// </summary>
        protected override void  StartInitialize()
        {
            ViewModel.IsVisible = false;
            ViewModel.IsConnectionProgress = true;

            //create control method is common to live and replay video
            ViewModel.CreateControl();

            try
            {
                LantedorVideo.Log.Info("ReplayVideoStrategy.StartInitialize()");
                ViewModel.PlayResult = APIWrapper.ReplayVideo(ViewModel.VideoPictureBoxHandle, this.Model, Model.ReplayBeginTime, Model.ReplayEndTime, ViewModel.PViewer);
                // Every non-success result is first reported as missing replay video;
                // InitializeCompleted later replaces that with "Failed To Connect" unless the
                // result is PlayResult_NoReplayVideo.
                if (ViewModel.PlayResult != PlayResult.PlayResult_Success)
                {
                    ViewModel.ProgressMessage = "No replay video found to play";
                    LantedorVideo.Log.Info("ReplayVideoStrategy.StartInitialize(). Failed to connect to camera");
                    return;
                }

                LantedorVideo.Log.Info("ReplayVideoStrategy.StartInitialize(). ViewModel.DeviceID = " + ViewModel.DeviceId);
                // Replay always forces 600×480, whatever size the view model already holds.
                SetPictureBoxSize(600, 480);
            }
            catch (Exception ex)
            {
                // The exception is only traced, not written to the plugin log, and PlayResult
                // keeps whatever value it held before this call.
                ViewModel.ProgressMessage = "Failed To Connect";
                Trace.Write("ReplayVideoStrategy.StartInitialize() execption caught. Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Completed the actions after video initialization
        /// </summary>
        protected override void InitializeCompleted()
        {
            ViewModel.Initialized = true;
            ViewModel.IsConnectionProgress = false;
            switch (ViewModel.PlayResult)
            {
                case PlayResult.PlayResult_Success:
                    ViewModel.IsVisible = true;
                    break;

                // Only this result keeps the no-replay message; errors and unlisted results fall
                // through to the generic text.
                case PlayResult.PlayResult_NoReplayVideo:
                    ViewModel.ProgressMessage = "No replay video found to play";
                    break;

                default:
                case PlayResult.PlayResult_Error:
                    ViewModel.ProgressMessage = "Failed To Connect";
                    break;
            }

            // Releases the player, element host and viewer when disposal happened during
            // initialization, before they were created; Dispose releases and clears a player
            // that already existed.
            if (ViewModel.IsDisposed && ViewModel.PViewer != null)
            {
                ViewModel.StopMediaPlayer();
                ViewModel.EHost.Dispose();
                ViewModel.PViewer.Dispose();
            }
            LantedorVideo.Log.Info("ReplayVideoStrategy.InitializeCompleted(). Model.DeviceID=" + Model.DeviceId);
        }
    }
}
