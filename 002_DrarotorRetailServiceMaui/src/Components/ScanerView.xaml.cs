using Camera.MAUI;
using Camera.MAUI.ZXingHelper;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Linq;

namespace Drarotor.RetailService.Maui.Components;

public partial class ScanerView : Grid
{
	public CameraView CameraView { get; private set; }
	public Button CloseButton => _closeButton;

	public ScanerView()
	{
		InitializeComponent();
	}

	private void ZXingScannerView_CamerasLoaded(object sender, EventArgs e)
	{
		// With no cameras found, the camera is never set or started.
		if (CameraView.Cameras.Count > 0)
		{
			this.CameraView.Camera = CameraView.Cameras.First();

			// Stop then start so the chosen first camera is actually the one running.
			MainThread.BeginInvokeOnMainThread(async () =>
			{
				await CameraView.StopCameraAsync();
				await CameraView.StartCameraAsync();
			});
		}
	}

	/// <summary>
	/// Puts a new camera with barcode detection into the view; the camera starts once its cameras
	/// are loaded. Hide undoes this.
	/// </summary>
	public void Show()
	{
		CameraView = new CameraView
		{
			BarCodeDetectionEnabled = true,
			// Null formats let ZXing try every format; several codes in one frame are all reported.
			BarCodeOptions = new BarcodeDecodeOptions { PossibleFormats = null, ReadMultipleCodes = true },
		};
		CameraView.CamerasLoaded += ZXingScannerView_CamerasLoaded;
		_cvZXing.Content = CameraView;
	}

	/// <summary>
	/// Detaches the handler and turns off detection before removing the camera from the view.
	/// </summary>
	public void Hide()
	{
		CameraView.CamerasLoaded -= ZXingScannerView_CamerasLoaded;
		CameraView.BarCodeDetectionEnabled = false;
		_cvZXing.Content = null;
	}
}
