/*
 * Backs a goto-preset action editor: it holds the preset number, turns it into action XML through
 * GotoPresetAction, and works out in the background whether the configured camera supports PTZ.
 * The constructor marks a connection as in progress and starts a BackgroundWorker, whose DoWork
 * parses the device XML, probes the camera with CameraPtz and writes plain fields;
 * RunWorkerCompleted then raises the change notifications. Until that happens both IsPtzCamera and
 * IsNotPtzCamera read false, so the view shows only the connecting state.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using LantedorPlugin.Actions;
using LantedorPlugin.Models;
using PluginSupport.ViewModels;

namespace LantedorPlugin.UI.ViewModels
{
    public class GotoPresetConfigViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Stored as int although PresetId is exposed as decimal; the setter truncates, so 3.7 is
        /// stored as 3.
        /// </summary>
        private int _presetId;

        private bool _isConnectionProgress = false;
        private XDocument _xmlDeviceConfig = null;
        private BackgroundWorker isPtzCameraBackgroundWorker;
        private bool _isPtzCamera = false;

        public GotoPresetConfigViewModel(GotoPresetAction action, XDocument xmlDeviceConfig)
        {
            // Set before the worker starts, so the first reads of IsPtzCamera and IsNotPtzCamera
            // both return false until the probe has finished.
            IsConnectionProgress = true;
            _xmlDeviceConfig = xmlDeviceConfig;

            //read actual status for isPtzCamera
            isPtzCameraBackgroundWorker = new BackgroundWorker();
            isPtzCameraBackgroundWorker.DoWork += new DoWorkEventHandler(IsPtzCameraBackgroundWorker_DoWork);
            isPtzCameraBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(IsPtzCameraBackgroundWorker_RunWorkerCompleted);
            // The worker reads _xmlDeviceConfig, which is why that field is assigned before the
            // worker is started.
            isPtzCameraBackgroundWorker.RunWorkerAsync();

            if (action != null)
            {
                PresetId = action.PresetId;
            }
            else
            {
                // A new action with no existing settings starts at preset 1.
                PresetId = 1;
            }
        }

       
        public decimal PresetId
        {
            get
            {
                return _presetId;
            }

            set
            {
                // Compares the stored int with the decimal value, so setting 2.5 when 2 is stored
                // passes the check, stores 2 again and still raises PresetId.
                if (_presetId != value)
                {
                    _presetId  = (int)value;
                    OnPropertyChanged("PresetId");
                }
            }
        }

        public XDocument ToXml
        {
            get
            {
                // PresetId always holds a whole number, so the conversion back to int is exact.
                return GotoPresetAction.GeneratePresetActionXml(Convert.ToInt32(this.PresetId));
            }
        }

        /// <summary>
        /// Shows the connecting message.
        /// </summary>
        public bool IsConnectionProgress
        {
            get
            {
                return _isConnectionProgress;
            }

            set
            {
                if (_isConnectionProgress != value)
                {
                    _isConnectionProgress = value;
                    OnPropertyChanged("IsConnectionProgress");
                }
            }
        }

        /// <summary>
        /// Shows the GoTo Preset dialog that contains the settings for a PTZ camera.
        /// </summary>
        public bool IsPtzCamera
        {
            get
            {
                return !_isConnectionProgress && _isPtzCamera;
            }

            set
            {
                if (_isPtzCamera != value)
                {
                    _isPtzCamera = value;
                    OnPropertyChanged("IsPtzCamera");
                    OnPropertyChanged("IsNotPtzCamera");
                }
            }
        }

        /// <summary>
        /// Shows a message that this is not a PTZ camera.
        /// </summary>
        public bool IsNotPtzCamera
        {
            get
            {
                return  !_isConnectionProgress && !_isPtzCamera;
            }

            set
            {
                // Setting this to the same value that _isPtzCamera holds flips the field; any
                // other assignment changes nothing. Both properties are raised because each is
                // read from the same field.
                if (_isPtzCamera == value)
                {
                    _isPtzCamera = !value;
                    OnPropertyChanged("IsPtzCamera");
                    OnPropertyChanged("IsNotPtzCamera");
                }
            }
        }

        //Background Worker Event Handling
        void IsPtzCameraBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the information concerning the camera
            _isPtzCamera = ResolveIsPtzCamera();
            // Plain field writes on the worker thread raise no events; RunWorkerCompleted raises
            // all three notifications afterwards.
            _isConnectionProgress = false;
        }

        //Background Worker Event Handling
        void IsPtzCameraBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnPropertyChanged("IsConnectionProgress");
            OnPropertyChanged("IsPtzCamera");
            OnPropertyChanged("IsNotPtzCamera");
        }

        //This logic is copied from the VideoControlViewModel.
        //We cannot easily use this class here, thus this logic is duplicated.
        private bool ResolveIsPtzCamera()
        {
            bool isptzCamera = false;
            // Parses the device XML afresh instead of sharing a model; a null result makes the
            // method report no PTZ.
            CameraModel cam = CameraModel.Parse(_xmlDeviceConfig);
            if (cam != null)
            {
                //Verify PTZ capability of the camera
                CameraPtz ptzTemp = null;
                try
                {
                    // If creating the CameraPtz throws, the error is logged and cam.IsPtzEnabled
                    // keeps the value it got from parsing; the finally block disposes the probe
                    // whenever it was created.
                    ptzTemp = new CameraPtz(cam);
                    cam.IsPtzEnabled = ptzTemp.IsPtzEnabled;
                }
                catch (Exception ex)
                {
                    LantedorVideo.Log.Error(ex);
                }
                finally
                {
                    if (ptzTemp != null)
                    {
                        ptzTemp.Dispose();
                    }
                }
                if (cam.IsPtzEnabled)
                    isptzCamera = true;
                else
                    isptzCamera = false;
            }
            return isptzCamera;
        }
    }
}
