using System;
using System.ComponentModel;
using System.Xml.Linq;
using LantedorPlugin.Models;
using PluginSupport.ViewModels;

namespace LantedorPlugin.UI.ViewModels
{
    /// <summary>
    /// Configuration page model for one camera. It wraps the CameraModel parsed from the device XML
    /// and a VideoControlViewModel built on that same model for the preview.
    /// </summary>
    public class CameraConfigViewModel : NotifyPropertyChangedBase, IDisposable
    {
        private CameraModel _cameraModel;
        private VideoControlViewModel _videoControlViewModel;

        public CameraConfigViewModel(XDocument cameraXml, bool isInTrialMode)
        {
            if (cameraXml != null)
            {
                string errorMessage;
                // Parse runs only when the root element passes CameraModel.Validate; otherwise
                // _cameraModel keeps its default value.
                if (CameraModel.Validate(cameraXml.Root, out errorMessage))
                {
                    _cameraModel = CameraModel.Parse(cameraXml);
                    _cameraModel.IsInTrialMode = isInTrialMode;
                }

                // The video control gets the same model instance, so edits made here and there
                // land in one place.
                _videoControlViewModel = new VideoControlViewModel(_cameraModel);
                // Listens so that PTZ changes detected by the video control reach this page's
                // bindings.
                _videoControlViewModel.PropertyChanged += VideoControlViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Gets Camera Name.
        /// </summary>
        public string CameraName { get { return _cameraModel.Name; } }

        /// <summary>
        /// Gets Camera Id.
        /// </summary>
        public string CameraUniqueId { get { return _cameraModel.DeviceId; } }

        /// <summary>
        /// Gets Camera Logical Id.
        /// </summary>
        public string CameraLogicalId { get { return _cameraModel.LogicalId == null ? "Not Set" : _cameraModel.LogicalId.ToString(); } }

        /// <summary>
        /// Gets a value indicating whether the camera is pan, tilt or zoom fixed or free.
        /// </summary>
        public bool IsPTZEnabled { get { return _cameraModel.IsPtzEnabled; } }

        /// <summary>
        /// Gets or sets the duration that a video should stay in memory before the actual
        /// recording moment. In seconds.
        /// </summary>
        public decimal PreRecordTime
        {
            // Stored as int and exposed as decimal, which suits a numeric input bound to it.
            get { return (Decimal)_cameraModel.PreRecordTime.Value; }
            set
            {
                // The comparison happens before the int cast. A value like 5.5 against a stored 5
                // counts as a change, writes 5 again and still raises the notification.
                if ((Decimal)_cameraModel.PreRecordTime.Value != value)
                {
                    // Explicit decimal-to-int conversion drops the fraction, so 2.9 is stored as
                    // 2.
                    _cameraModel.PreRecordTime.Value = (int)value;
                    _cameraModel.IsChanged = true;
                    OnPropertyChanged("PreRecordTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration that a video should stay in memory after the actual
        /// recording moment. In seconds.
        /// </summary>
        public decimal PostRecordTime
        {
            get { return (Decimal)_cameraModel.PostRecordTime.Value; }
            set
            {
                if ((Decimal)_cameraModel.PostRecordTime.Value != value)
                {
                    // Same truncation as PreRecordTime: 10.7 is stored as 10.
                    _cameraModel.PostRecordTime.Value = (int)value;
                    _cameraModel.IsChanged = true;
                    OnPropertyChanged("PostRecordTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets VideoControlViewModel.
        /// </summary>
        public VideoControlViewModel VideoControlViewModel
        {
            get
            {
                return _videoControlViewModel;
            }

            set
            {
                if (_videoControlViewModel != value)
                {
                    _videoControlViewModel = value;
                    OnPropertyChanged("VideoControlViewModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets Main Record EventID.
        /// </summary>
        public long RecordEventId
        {
            get { return _cameraModel.RecordEventId; }
            set
            {
                if (_cameraModel.RecordEventId != value)
                {
                    // The model holds an int; this explicit long-to-int cast is unchecked by
                    // default, so values beyond int range wrap. No change notification is raised
                    // here.
                    _cameraModel.RecordEventId = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets Updated/New camera Xml Document.
        /// </summary>
        /// <param name="refreshNeed">Out Indicates whether refresh is need.</param>
        /// <returns>The updated Xml Document.</returns>
        public XDocument GetDeviceConfig(out bool refreshNeed)
        {
            // Read before serialization so it reflects the edits that ToXmlDocument writes out.
            refreshNeed = _cameraModel.IsChanged;
            return _cameraModel.ToXmlDocument();
        }

        /// <summary>
        /// Validates user input.
        /// </summary>
        /// <param name="errormessage">Out Validation error.</param>
        /// <returns>True if user input is valid else false.</returns>
        public bool Validate(out string errormessage)
        {
            bool ret = true;
            errormessage = string.Empty;

            return ret;
        }

        /// <summary>
        /// Dispose video control view model.
        /// </summary>
        public void Dispose()
        {
            if (_videoControlViewModel != null)
            {
                _videoControlViewModel.PropertyChanged -= VideoControlViewModelPropertyChanged;
                _videoControlViewModel.Dispose();
            }
        }

        private void VideoControlViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Update IsPtzEnabled view model based on Video control view model value.
            if (e.PropertyName == "IsPtzEnabled")
            {
                // Re-raised under this view model's own name so bindings re-read IsPtzEnabled from
                // the shared model.
                OnPropertyChanged("IsPTZEnabled");
            }
        }
    }
}
