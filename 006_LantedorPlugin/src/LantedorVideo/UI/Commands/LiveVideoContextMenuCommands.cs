/*
 * Supplies the live-video context menu commands, which open a preset dialog for the current view
 * model or a replay window at a chosen offset. Both commands are created on first access and
 * reused after that.
 */
using System;
using System.Windows.Input;
using LantedorPlugin;
using LantedorPlugin.UI.ViewModels;
using PluginSupport.Commands;
using LantedorPlugin.UI.Views;
using LantedorPlugin.Models;
using LantedorPlugin.Interfaces;
using LantedorPlugin.Enums;

namespace LantedorVideo.UI.Commands {

    public class LiveVideoContextMenuCommands : ILiveVideoContexMenuCommands {
        readonly VideoControlViewModel _viewModel;
        RelayCommand _gotoPresetCommand;
        RelayCommand<ReplayOffset> _replayCommand;

        public LiveVideoContextMenuCommands(VideoControlViewModel viewModel) {
            _viewModel = viewModel;
        }

        public bool IsPtzEnabled {
            get {
                return _viewModel.IsPtzEnabled;
            }
        }
        /// <summary>
        /// ShowDialog blocks until the preset window closes; the window receives this same view
        /// model.
        /// </summary>
        void GotoPreset() {
            new GotoPresetWindow(_viewModel).ShowDialog();
        }

        public ICommand GotoPresetCommand {
            get {
                if (_gotoPresetCommand == null) {
                    _gotoPresetCommand = new RelayCommand(GotoPreset);
                }

                return _gotoPresetCommand;
            }
        }

        /// <summary>
        /// Each call builds a new replay view model from the offset alone, together with a modeless
        /// window, so several replays can be open at once. Any failure in construction or Show is
        /// logged and not rethrown.
        /// </summary>
        void Replay(ReplayOffset replayOffset) {
            try {
                LantedorPlugin.LantedorVideo.WriteToLog("LiveVideoContextMenuCommands Replay Start", LogTypes.Debug);
                ReplayVideoViewModel replayVideoViewModel = new ReplayVideoViewModel(replayOffset);
                ReplayVideoWindow replayVideoWindow = new ReplayVideoWindow(replayVideoViewModel);
                replayVideoWindow.Show();
                LantedorPlugin.LantedorVideo.WriteToLog("LiveVideoContextMenuCommands Replay Complete", LogTypes.Debug);
            } catch (Exception ex) {
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        public ICommand ReplayCommand {
            get {
                if (_replayCommand == null) {
                    _replayCommand = new RelayCommand<ReplayOffset>(Replay);
                }

                return _replayCommand;
            }
        }
    }
}
