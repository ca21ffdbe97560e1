using System;
using PluginSupport.ViewModels;

namespace LantedorPlugin.UI.ViewModels
{
    //This class will support the ReplayVideoWindowXMAL 
    public class ReplayVideoWindowViewModel : LockUnlockViewModel, IDisposable
    {
        /// <summary>
        /// Window model that adds LockUnlockViewModel behaviour around an existing replay view
        /// model.
        /// </summary>
        public ReplayVideoWindowViewModel(ReplayVideoViewModel viewModel)
        {            
            LantedorVideo.Log.Info("ReplayVideoWindowViewModel.ReplayVideoWindowViewModel - constructor execution");
            this.ReplayVideoViewModel = viewModel;
        }

        /// <summary>
        /// Gets or sets ReplayVideoViewModel.
        /// </summary>
        public ReplayVideoViewModel ReplayVideoViewModel { get; set; }

        /// <summary>
        /// Dispose ReplayVideoViewModel.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
