/*
 * Exposes six replay context-menu commands: clipboard copy, print, save image, video export, and
 * marking a start and a stop. Each command is built on first access and cached in its field, and
 * wraps a private parameterless handler in a lambda. The constructor only stores the view model it
 * is given, in the same way as the live-video command classes. The image commands take the picture
 * the video picture box shows; the marks are the player's current frame time, and the export
 * writes the camera's recording between them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Clipboard = System.Windows.Forms.Clipboard;
using Point = System.Drawing.Point;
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
        DateTime _markStart;
        DateTime _markStop;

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

        /// <summary>
        /// The picture as the video picture box shows it on the screen (the player draws into a
        /// child window of the box).
        /// </summary>
        Bitmap CaptureImage()
        {
            var videoPictureBox = Control.FromHandle(_viewModel.VideoPictureBoxHandle);
            var image = new Bitmap(videoPictureBox.ClientSize.Width, videoPictureBox.ClientSize.Height);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.CopyFromScreen(videoPictureBox.PointToScreen(Point.Empty), Point.Empty, videoPictureBox.ClientSize);
            }

            return image;
        }

        void CopyClipBoard()
        {
            try
            {
                Clipboard.SetImage(CaptureImage());
            }
            catch (Exception ex)
            {
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        /// <summary>
        /// The picture is taken before the print dialog opens, so the dialog is not in it.
        /// </summary>
        void PrintImage()
        {
            try
            {
                using (var image = CaptureImage())
                using (var document = new PrintDocument())
                using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                {
                    document.PrintPage += (sender, e) => e.Graphics.DrawImage(image, e.MarginBounds.Location);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        document.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        void SaveImage()
        {
            try
            {
                using (var image = CaptureImage())
                using (var dialog = new SaveFileDialog { Filter = "PNG image (*.png)|*.png" })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        image.Save(dialog.FileName, ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        /// <summary>
        /// Exports the camera's recording from the start mark to the stop mark; before both are
        /// set, the span is empty and so is the file.
        /// </summary>
        void ExportVideo()
        {
            try
            {
                using (var dialog = new SaveFileDialog())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.PViewer.ExportVideo(_markStart, _markStop, dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LantedorPlugin.LantedorVideo.WriteToLog(ex);
            }
        }

        void MarkStop()
        {
            _markStop = _viewModel.PViewer.LastRenderedFrameTime;
        }

        void MarkStart()
        {
            _markStart = _viewModel.PViewer.LastRenderedFrameTime;
        }
    }
}
