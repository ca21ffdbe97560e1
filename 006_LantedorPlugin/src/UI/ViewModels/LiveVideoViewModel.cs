/*
 * Gives a live video view a VideoControlViewModel built from the given CameraModel; the property
 * setter lets that view model be swapped, raising a change notification only when a different
 * instance is assigned.
 */
using System;
using LantedorPlugin.Models;
using PluginSupport.ViewModels;

namespace LantedorPlugin.UI.ViewModels
{
    public class LiveVideoViewModel : NotifyPropertyChangedBase, IDisposable
    {
        private VideoControlViewModel     _videoControlViewModel = null;

        public LiveVideoViewModel(CameraModel cameraModel)
        {
            _videoControlViewModel = new VideoControlViewModel(cameraModel);
        }
        
        public VideoControlViewModel VideoControlViewModel
        {
            get
            {
                return _videoControlViewModel;
            }

            set
            {
                // Reference comparison: assigning the same instance again raises nothing.
                if (!(_videoControlViewModel == value))
                {
                    _videoControlViewModel = value;
                    OnPropertyChanged("VideoControlViewModel");
                }
            }
        }

        /// <summary>
        /// Dispose VideoControlViewModel.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
