using System.ComponentModel;
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using Lantedor;
using Lantedor.Sdk;
using Lantedor.Sdk.Media;
using Lantedor.Sdk.Queries;

namespace LantedorPlugin.UI.ViewModels.VideoStrategies
{
    /// <summary>
    /// Runs the mode-specific StartInitialize on a BackgroundWorker and then updates the view model
    /// state on completion.
    /// </summary>
    public abstract class VideoStrategyBase
    {
        #region Memebers
		protected CameraModel Model { get; set; }
		protected VideoControlViewModel ViewModel { get; set; }
		protected ILantedorAPIWrapper APIWrapper;
		protected BackgroundWorker PlayVideoBackgroundWorker = new BackgroundWorker();
        #endregion

        #region Methods
		/// <summary>
		/// 상위 클래스 생성자
		/// 상위 클래스는 하위 클래스에서만 사용될 수 있도록 abstract Class로 정의
		/// </summary>
		protected VideoStrategyBase(CameraModel model, VideoControlViewModel viewModel)
        {
			Model = model;
			ViewModel = viewModel;
			APIWrapper = viewModel.APIWrapper;

			PlayVideoBackgroundWorker.DoWork += PlayVideoBackgroundWorker_DoWork;
			PlayVideoBackgroundWorker.RunWorkerCompleted += PlayVideoBackgroundWorker_RunWorkerCompleted;
        }

		/// <summary>
		/// 비디오 재생 메서드.
		/// </summary>
		public virtual void Play()
		{
			LantedorVideo.Log.Info("Start VideoStrategyBase.Play()");
			// RunWorkerAsync throws if the worker is still busy, so Play must not be called again
			// before the previous run completes.
			PlayVideoBackgroundWorker.RunWorkerAsync();
			LantedorVideo.Log.Info("Finish VideoStrategyBase.Play()");
		}

		protected abstract void StartInitialize();

		/// <summary>
		/// 비디오 제생을 위해, 비디오를 출력할 영역(VideoPictureBox)의 width, height set
		/// </summary>
		protected void SetPictureBoxSize(int width, int height)
		{
			LantedorVideo.Log.Info("Start VideoStrategyBase.SetPictureBoxSize(int width, int height). width={0}, height={1}, Model.SessionID={2}"
				, width.ToString(), height.ToString(), Model.DeviceId);

			// An empty or blank DeviceId means no session was set up, so the size is not applied.
			if (!string.IsNullOrWhiteSpace(Model.DeviceId))
			{
				//VideoPictureBox Width, Height 설정
				ViewModel.VideoWidth = width;
				ViewModel.VideoHeight = height;
			}
			LantedorVideo.Log.Info("Finish VideoStrategyBase.SetPictureBoxSize(int width, int height).");
		}

		private void PlayVideoBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// An exception that escaped StartInitialize is logged and counts as a failed start.
			if (e.Error != null)
			{
				LantedorVideo.WriteToLog(e.Error);
				ViewModel.PlayResult = PlayResult.PlayResult_Error;
			}
			InitializeCompleted();
		}

		/// <summary>
		/// RunWorkerCompleted normally runs on the thread that started the worker when it has a
		/// synchronization context, which makes these property changes safe to bind. Initialized is
		/// set even on failure; DeviceId decides between showing the video and showing "Failed To
		/// Connect", unless PlayResult is Error, as when StartInitialize threw.
		/// </summary>
		protected virtual void InitializeCompleted()
		{
			ViewModel.Initialized = true;
			ViewModel.IsConnectionProgress = false;

			if(ViewModel.PlayResult != PlayResult.PlayResult_Error && !string.IsNullOrWhiteSpace(Model.DeviceId))
			{
				ViewModel.IsVisible = true;
			}
			else
			{
				ViewModel.ProgressMessage = "Failed To Connect";
			}

			LantedorVideo.Log.Info("VideoStrategyBase.PlayVideoBackgroundWorker_RunWorkerCompleted. Model.DeviceID=" + Model.DeviceId);
		}

		private void PlayVideoBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			StartInitialize();
		}
        #endregion
    }
}
