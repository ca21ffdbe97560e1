/*
 * Sends a camera to a stored PTZ preset when a bound control fires GotoPresetCommand. The
 * command's decimal parameter becomes a preset id that a BackgroundWorker passes to the CameraPtz
 * taken from the given VideoControlViewModel, and failures come back through RunWorkerCompleted.
 */
using System.ComponentModel;
using System.Windows.Input;
using PluginSupport.ViewModels;
using PluginSupport.Commands;

namespace LantedorPlugin.UI.ViewModels
{
    public class GotoPresetViewModel : NotifyPropertyChangedBase
    {
        private CameraPtz _cameraPtz;
        private BackgroundWorker _selectPresetWorker;

        //Handle PtzActionsWindow objects
        private RelayCommand<decimal> _gotoPresetCommand;

        public GotoPresetViewModel(VideoControlViewModel videoControlViewModel)
        {
            _cameraPtz = videoControlViewModel.PtzWrapper;

            //Action Button clicks (Background Threads)
            _selectPresetWorker = new BackgroundWorker();
            _selectPresetWorker.DoWork += new DoWorkEventHandler(SelectPresetWorker_DoWork);
            _selectPresetWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SelectPresetWorker_RunWorkerCompleted);
        }

        public ICommand GotoPresetCommand
        {
            get
            {
                if (_gotoPresetCommand == null)
                {
                    // The decimal command parameter is cast to uint, dropping any fraction.
                    _gotoPresetCommand = new RelayCommand<decimal>((presetId) => GotoPreset((uint)presetId));
                }
                return _gotoPresetCommand;
            }
        }
      
        /// <summary>
        /// A request made while an earlier one is still running is dropped, not queued.
        /// </summary>
        public void GotoPreset(uint presetId)
        {
            //Invoke a function on the PtzWrapper - if not busy
            if (!_selectPresetWorker.IsBusy)
            {
                _selectPresetWorker.RunWorkerAsync(presetId);
            }
        }

        private void SelectPresetWorker_DoWork(object sender, DoWorkEventArgs e)
        {            
            // e.Argument holds the uint passed to RunWorkerAsync; it is converted to int for
            // CameraPtz.GotoPreset.
            int id = System.Convert.ToInt32(e.Argument);
            _cameraPtz.GotoPreset(id);
        }

        private void SelectPresetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed camera call is written to the log rather than dropped.
            if (e.Error != null)
            {
                LantedorVideo.WriteToLog(e.Error);
            }
        }
    }
}
