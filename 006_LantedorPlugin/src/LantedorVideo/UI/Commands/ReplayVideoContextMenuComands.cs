/*
 * Exposes six replay context-menu commands: clipboard copy, print, save image, video export, and
 * marking a start and a stop. Each command is built on first access and cached in its field, and
 * wraps a private parameterless handler in a lambda. The constructor only stores the view model it
 * is given, in the same way as the live-video command classes.
 */
using System.Windows;
using System.Windows.Input;
using LantedorPlugin;
using LantedorPlugin.UI.ViewModels;
using LantedorPlugin.Interfaces;
using PluginSupport.Commands;

namespace LantedorVideo.UI.Commands
{
    public class ReplayVideoContextMenuComands:IReplayVideoContextMenuCommands
    {
        VideoControlViewModel _viewModel;
        RelayCommand _copyClipBoardCommand;
        RelayCommand _printImageCommand;
        RelayCommand _saveImageCommand;
        RelayCommand _exportVideoCommand;
        RelayCommand _markStopCommand;
        RelayCommand _markStartCommand;

        public ReplayVideoContextMenuComands(VideoControlViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// All six getters follow one pattern: create the RelayCommand once, then return the same
        /// instance, so a binding that reads the property again gets the same object.
        /// </summary>
        public ICommand CopyClipBoardCommand
        {
            get
            {
                if (_copyClipBoardCommand == null)
                {
                    _copyClipBoardCommand = new RelayCommand(() =>CopyClipBoard());
                }

                return _copyClipBoardCommand;
            }
        }

        public ICommand ExportVideoCommand
        {
            get
            {
                if (_exportVideoCommand == null)
                {
                    _exportVideoCommand = new RelayCommand(() => ExportVideo());
                }

                return _exportVideoCommand;
            }
        }

        public ICommand MarkStartCommand
        {
            get
            {
                if (_markStartCommand == null)
                {
                    _markStartCommand = new RelayCommand(() => MarkStart());
                }

                return _markStartCommand;
            }
        }

        public ICommand MarkStopCommand
        {
            get
            {
                if (_markStopCommand == null)
                {
                    _markStopCommand = new RelayCommand(() => MarkStop());
                }

                return _markStopCommand;
            }
        }

        public ICommand PrintImageCommand
        {
            get
            {
                if (_printImageCommand == null)
                {
                    _printImageCommand = new RelayCommand(() => PrintImage());
                }

                return _printImageCommand;
            }
        }

        public ICommand SaveImageCommand
        {
            get
            {
                if (_saveImageCommand == null)
                {
                    _saveImageCommand = new RelayCommand(() => SaveImage());
                }

                return _saveImageCommand;
            }
        }

        void CopyClipBoard()
        {
        }

        void PrintImage()
        {
        }

        void SaveImage()
        {
        }

        void ExportVideo()
        {
        }

        void MarkStop()
        {
        }

        void MarkStart()
        {
        }
    }
}
