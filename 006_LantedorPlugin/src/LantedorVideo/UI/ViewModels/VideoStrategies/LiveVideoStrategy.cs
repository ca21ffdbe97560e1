/*
 * Starts live playback of one camera into the view model's picture box, then sets what the view
 * shows from the outcome. StartInitialize builds the control and calls APIWrapper.PlayLiveVideo
 * with the picture-box handle and viewer. It stores the returned PlayResult and, when the camera
 * has a device id, creates a CameraPtz to decide whether PTZ is enabled. InitializeCompleted reads
 * that stored PlayResult to either show the video or set the failure text. It also releases the
 * player if the view model was disposed meanwhile.
 */
using LantedorPlugin;
using LantedorPlugin.Enums;
using LantedorPlugin.UI.ViewModels.VideoStrategies;
using System;
using System.Diagnostics;

namespace LantedorVideo.UI.ViewModels.VideoStrategies
{
    public class LiveVideoStrategy : VideoStrategyBase
    {
        public LiveVideoStrategy(LantedorPlugin.Models.CameraModel model, LantedorPlugin.UI.ViewModels.VideoControlViewModel viewModel) : base(model, viewModel) { }

        /// <summary>
        /// Synchronised initialization of the live video
        /// </summary>
        protected override void StartInitialize()
        {
            LantedorPlugin.LantedorVideo.Log.Info("Start LiveVideoStrategy.StartInitialize()");
            // Video stays hidden and the progress indicator stays on until InitializeCompleted
            // acts on PlayResult.
            ViewModel.IsVisible = false;
            ViewModel.IsConnectionProgress = true;

            //create control method is common to live and replay video
            ViewModel.CreateControl();

            try
            {
                LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.StartInitialize()");
                ViewModel.PlayResult = APIWrapper.PlayLiveVideo(ViewModel.VideoPictureBoxHandle, Model, ViewModel.PViewer);
                // Any result other than success ends here, so no PTZ wrapper is built and no
                // resize happens; PlayResult keeps the failure for InitializeCompleted.
                if (ViewModel.PlayResult != PlayResult.PlayResult_Success)
                {
                    ViewModel.ProgressMessage = "Failed To Connect";
                    LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.StartInitialize(). Failed to connect to camera");
                    return;
                }
                LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.StartInitialize(). ViewModel.DeviceID = " + ViewModel.DeviceId);

                // PTZ is probed only when the model has a non-blank device id; otherwise
                // PtzWrapper and IsPtzEnabled keep whatever values they already had.
                if (!string.IsNullOrWhiteSpace(Model.DeviceId))
                {
                    LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.StartInitialize(). Before ViewModel.PTZwrapper is created. Model.DeviceID={0}", Model.DeviceId);
                    ViewModel.PtzWrapper = new CameraPtz(Model);
                    ViewModel.IsPtzEnabled = ViewModel.PtzWrapper.IsPtzEnabled;
                    LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.StartInitialize(). After ViewModel.PTZwrapper is created. Model.DeviceID={0}", Model.DeviceId);
                }

                //we do not know image size then try to resize already launched head
                if (ViewModel.VideoWidth == 0 && ViewModel.VideoHeight == 0)
                {
                    // Defaults apply only when both sizes are zero: 0×0 becomes 600×480, while
                    // 0×360 is left as it is.
                    ViewModel.VideoWidth = 600;
                    ViewModel.VideoHeight = 480;
                    SetPictureBoxSize(ViewModel.VideoWidth, ViewModel.VideoHeight);
                }

                LantedorPlugin.LantedorVideo.Log.Info("Finish LiveVideoStrategy.StartInitialize()");
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; if PlayLiveVideo itself threw, PlayResult
                // was not assigned by this call.
                ViewModel.ProgressMessage = "Failed To Connect";
                Trace.Write("LiveVideoStrategy.StartInitialize() execption caught. Error: " + ex.Message);
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        /// <summary>
        /// Completed the actions after video initialization
        /// </summary>
        protected override void InitializeCompleted()
        {
            ViewModel.PtzInitialized = true;
            ViewModel.Initialized = true;
            ViewModel.IsConnectionProgress = false;
            switch (ViewModel.PlayResult)
            {
                case PlayResult.PlayResult_Success:
                    ViewModel.IsVisible = true;
                    break;

                // Every result other than success, including values not listed here, gets the same
                // failure text.
                default:
                case PlayResult.PlayResult_Error:
                case PlayResult.PlayResult_NoReplayVideo:
                    ViewModel.ProgressMessage = "Failed To Connect";
                    break;
            }
            // If the view model was disposed while playback was starting, before the player was
            // created, the player, element host and viewer are released here; Dispose releases
            // and clears a player that already existed.
            if (ViewModel.IsDisposed && ViewModel.PViewer != null)
            {
                ViewModel.StopMediaPlayer();
                ViewModel.EHost.Dispose();
                ViewModel.PViewer.Dispose();
            }

            LantedorPlugin.LantedorVideo.Log.Info("LiveVideoStrategy.InitializeCompleted(). Model.DeviceID=" + Model.DeviceId);
        }
    }
}
