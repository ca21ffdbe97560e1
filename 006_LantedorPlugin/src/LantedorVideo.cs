using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using LantedorPlugin.Actions;
using LantedorPlugin.Enums;
using LantedorPlugin.Licensing;
using LantedorPlugin.Models;
using LantedorPlugin.Properties;
using LantedorPlugin.UI.ViewModels;
using LantedorPlugin.UI.Views;
using NLog;
using UserControl = System.Windows.Controls.UserControl;

namespace LantedorPlugin
{
    /// <summary>
    /// The plug-in's start, the class the host program calls. It sets up the server engines and opens the licence
    /// file, then offers one entry per job, each handing on to the plug-in's classes. The entries that make WPF
    /// pages or windows (marked WPF) run only where WPF does; the others also run under Mono. It holds the plug-in's
    /// log, configured by the NLog.config shipped beside LantedorPlugin.dll.
    /// </summary>
    public class LantedorVideo : IDisposable
    {
        /// <summary>
        /// The plug-in's logger; it has a log factory of its own, so the host's NLog set-up is left alone.
        /// </summary>
        public static readonly Logger Log = CreateLog();

        private readonly VideoLicenseFile _license = new VideoLicenseFile();

        /// <summary>
        /// Starts the plug-in with the licence file and its password from the host; an empty argument or a missing
        /// file throws ArgumentException.
        /// </summary>
        public LantedorVideo(string licenseFilePath, string licenseFilePassword)
        {
            ServerModel.InitializeEngineDictionary();
            _license.Initialize(licenseFilePath, licenseFilePassword);
        }

        /// <summary>
        /// Whether the licence is still a trial; the camera page and live video then show "Evaluation Version".
        /// </summary>
        public bool IsInTrialMode
        {
            get { return _license.IsInTrialMode; }
        }

        #region Server and cameras

        /// <summary>
        /// The server page's settings: TestConnectionCommand, Validate and GetDeviceConfig.
        /// </summary>
        public ServerConfigViewModel CreateServerConfig(XDocument serverXml)
        {
            return new ServerConfigViewModel(serverXml);
        }

        /// <summary>
        /// The server page over those settings (WPF).
        /// </summary>
        public UserControl CreateServerPage(ServerConfigViewModel config)
        {
            return new ServerConfigView(config);
        }

        public bool ValidateServer(XDocument serverXml, out string errorMessage)
        {
            return ServerModel.Validate(serverXml.Root, out errorMessage);
        }

        /// <summary>
        /// An "addnodes" document: one node per camera of the server, its configuration a camera element.
        /// </summary>
        public XDocument DiscoverCameras(XDocument serverXml)
        {
            return new LantedorApiWrapper().DiscoverDescendents(ServerModel.Parse(serverXml.Root));
        }

        /// <summary>
        /// The camera page's settings with its live preview (WPF): record times, GetDeviceConfig.
        /// </summary>
        public CameraConfigViewModel CreateCameraConfig(XDocument cameraXml)
        {
            return new CameraConfigViewModel(cameraXml, _license.IsInTrialMode);
        }

        /// <summary>
        /// The camera page over those settings (WPF).
        /// </summary>
        public UserControl CreateCameraPage(CameraConfigViewModel config)
        {
            return new CameraConfigView(config);
        }

        public bool ValidateCamera(XDocument cameraXml, out string errorMessage)
        {
            return CameraModel.Validate(cameraXml.Root, out errorMessage);
        }

        /// <summary>
        /// The camera's live video, with PTZ, go to preset and replay in its context menu (WPF).
        /// </summary>
        public UserControl CreateLiveView(XDocument cameraXml)
        {
            return new LiveVideoView(new LiveVideoViewModel(CameraModel.Parse(cameraXml)));
        }

        #endregion Server and cameras

        #region Actions and clips

        /// <summary>
        /// The go-to-preset action's settings for the camera (null action: preset 1); ToXml gives the action.
        /// </summary>
        public GotoPresetConfigViewModel CreateGotoPresetConfig(XDocument actionXml, XDocument cameraXml)
        {
            return new GotoPresetConfigViewModel(GotoPresetAction.CreateFromXML(actionXml), cameraXml);
        }

        /// <summary>
        /// The go-to-preset action page over those settings (WPF).
        /// </summary>
        public UserControl CreateGotoPresetPage(GotoPresetConfigViewModel config)
        {
            return new GotoPresetConfig { DataContext = config };
        }

        /// <summary>
        /// The display-video-clip action page (WPF); its ToXml gives the action.
        /// </summary>
        public DisplayVideoClipConfig CreateDisplayVideoClipPage(XDocument actionXml)
        {
            return new DisplayVideoClipConfig(DisplayVideoClipAction.CreateFromXML(actionXml));
        }

        /// <summary>
        /// Runs a configured action on the camera: go to its preset, or replay its clip in a window (WPF). False when
        /// the action is not one of these or the camera does not go to the preset.
        /// </summary>
        public bool RunAction(XDocument actionXml, XDocument cameraXml)
        {
            VideoActionBase action = VideoActionBase.CreateFromXML(actionXml);
            CameraModel camera = CameraModel.Parse(cameraXml);

            var gotoPreset = action as GotoPresetAction;
            if (gotoPreset != null)
            {
                using (var ptz = new CameraPtz(camera))
                {
                    return ptz.GotoPreset(gotoPreset.PresetId);
                }
            }

            var videoClip = action as DisplayVideoClipAction;
            if (videoClip != null)
            {
                ShowVideoClip(camera, videoClip);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records a clip of the camera for its post-record time.
        /// </summary>
        public void CreateVideoClip(XDocument cameraXml)
        {
            new LantedorApiWrapper().CreateVideoClip(CameraModel.Parse(cameraXml));
        }

        /// <summary>
        /// Replays [retrieval time - pre-event, retrieval time + post-event] in a replay window (WPF); a method of
        /// its own, so that Mono, which has no WPF, runs RunAction's other actions.
        /// </summary>
        private static void ShowVideoClip(CameraModel camera, DisplayVideoClipAction videoClip)
        {
            camera.ReplayBeginTime = videoClip.RetrievalTime.AddSeconds(-videoClip.PreEvent);
            camera.ReplayEndTime = videoClip.RetrievalTime.AddSeconds(videoClip.PostEvent);
            new ReplayVideoWindow(new ReplayVideoViewModel(camera)).Show();
        }

        #endregion Actions and clips

        #region Licence

        /// <summary>
        /// Shows the manual or online activation dialog; true when it changed the licence. A trial period is not
        /// extended online.
        /// </summary>
        public bool Activate(VideoTriggerCodes activationMode, bool online)
        {
            if (online && activationMode == VideoTriggerCodes.ExtendTrialPeriod)
            {
                MessageBox.Show(Resources.OnlineUpgradeIsNotAvailableForExtendingTrialPeriod, Resources.OnlineUpgradeIsNotAvailableForExtendingTrialPeriodTitle);
                return false;
            }

            using (Form dialog = online
                       ? (Form)new OnlineActivation(_license, activationMode, LantedorLicenseConstants.LANTEDORVIDEOPRODUCT)
                       : new ManualActivation(_license, activationMode))
            {
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Closes the licence file.
        /// </summary>
        public void Dispose()
        {
            _license.Dispose();
        }

        #endregion Licence

        #region Log

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        public static void WriteToLog(Exception ex)
        {
            Log.Error(ex, ex.Message);
        }

        /// <summary>
        /// Logs a message at the level its type names.
        /// </summary>
        public static void WriteToLog(string message, LogTypes logType)
        {
            switch (logType)
            {
                case LogTypes.Error:
                    Log.Error(message);
                    break;
                case LogTypes.Info:
                    Log.Info(message);
                    break;
                default:
                    Log.Debug(message);
                    break;
            }
        }

        private static Logger CreateLog()
        {
            // CodeBase is where the plug-in was loaded from, also when it runs from a shadow copy.
            string folder = Path.GetDirectoryName(new Uri(typeof(LantedorVideo).Assembly.CodeBase).LocalPath);
            var factory = new LogFactory();
            factory.Setup().LoadConfigurationFromFile(Path.Combine(folder, "NLog.config"));
            return factory.GetLogger(typeof(LantedorVideo).FullName);
        }

        #endregion Log
    }
}
