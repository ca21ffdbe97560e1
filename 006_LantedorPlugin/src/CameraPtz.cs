/*
 * Sends pan, tilt, zoom and preset commands for one camera through the server connection held by
 * its CameraModel. The constructor reads the camera's PTZ capabilities once. Each command method
 * checks those capabilities for its command type before calling ActionManager.SendPtzCommand, and
 * returns true only when it made that call. Nothing here stops a movement on its own; StopMoving
 * and Zoom(ZOOM_STOP) end movements and zooms.
 */
using System;
using LantedorPlugin.Models;
using Lantedor.Sdk.Entities;
using Lantedor.Sdk;
using LantedorPlugin.Enums;

namespace LantedorPlugin
{
    public class CameraPtz : IDisposable
    {
        private readonly CameraModel _cameraModel;

        /// <summary>
        /// The three zoom codes are the values Zoom accepts; ZOOM_STOP and ZOOM_IN are also reused
        /// as plain 0 and 1 arguments to SendPtzCommand.
        /// </summary>
        private const int ZOOM_STOP = 0;
        private const int ZOOM_IN = 1;
        private const int ZOOM_OUT = 2;

        /// <summary>
        /// Copied from the CameraModel at construction. Only GotoPreset consults it; the movement
        /// and zoom methods rely on the capability checks alone.
        /// </summary>
        public bool IsPtzEnabled { get; private set; }
        public bool IsDisposed {get; private set;}
        private IPtzCapabilities PtzCaps { get; set; }

        public CameraPtz(CameraModel camera)
        {
            _cameraModel = camera;

            LantedorApiWrapper api = new LantedorApiWrapper();
            // With isNew false, TestLogin fails when the server has no NVR engine, and otherwise
            // attempts a logon if not yet connected. new Guid throws FormatException when DeviceId
            // is not a GUID string, and the constructor does not catch it.
            if (api.TestLogin(_cameraModel.Server, false) == Enums.ResultCode.ResultCode_Success)
            {
                // Capabilities are fetched only if the server is already connected. If it is not,
                // PtzCaps stays null, and every method below returns false without sending anything.
                PtzCaps = ((Camera)camera.Server.NVR.GetEntity(new Guid(camera.DeviceId))).PtzCapabilities;
            }
            
            IsPtzEnabled = camera.IsPtzEnabled;
        }

        /// <summary>
        /// Returns false without sending when PTZ is disabled on the model, capabilities are
        /// missing, the id is outside the camera's preset range, or GoToPreset is unsupported. The
        /// last argument is ZOOM_STOP, used here as a plain 0.
        /// </summary>
        public bool GotoPreset(int presetId)
        {
            bool ret = false;
            if (IsPtzEnabled)
            {
                if (PtzCaps == null) return ret;
                // The accepted range holds NumberOfPresets ids from PresetBase. For example, with a
                // base of 1 and 10 presets, ids 1 to 10 pass; with a base of 0, ids 0 to 9.
                if (presetId < PtzCaps.PresetBase || presetId >= PtzCaps.PresetBase + PtzCaps.NumberOfPresets) return ret;

                if (PtzCaps.IsSupportedCommand(PtzCommandType.GoToPreset))
                {
                    this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.GoToPreset, presetId, ZOOM_STOP);
                    ret = true;
                }
            }
            return ret;
        }
          
        /// <summary>
        /// Each region maps to a pan and tilt pair drawn from -50, 0 and 50: negative pan for left,
        /// positive tilt for up. Any region not listed, and a camera without MovePanTilt support,
        /// return false.
        /// </summary>
        public bool StartMoving(PtzHoverRegion direction)
        {
            bool ret = false;
            if (PtzCaps == null) return ret;
            switch (direction)
            {
                case PtzHoverRegion.PanLeft:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, -50, 0);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.PanRight:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, 50, 0);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.TiltUp:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, 0, 50);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.TiltDown:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, 0, -50);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.PanLeftTiltUp:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, -50, 50);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.PanRightTiltUp:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, 50, 50);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.PanLeftTiltDown:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, -50, -50);
                        ret = true;
                    }
                    break;
                case PtzHoverRegion.PanRightTiltDown:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.MovePanTilt))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.MovePanTilt, 50, -50);
                        ret = true;
                    }
                    break;
                default:
                    //do nothing
                    break;
            }

            return ret;            
        }
        
        /// <summary>
        /// Sends Stop with both arguments 0 when the camera supports it; otherwise, or without
        /// capabilities, returns false.
        /// </summary>
        public bool StopMoving()
        {
            bool ret = false;
            if (PtzCaps == null) return ret;
            if (PtzCaps.IsSupportedCommand(PtzCommandType.Stop))
            {
                this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.Stop, ZOOM_STOP, ZOOM_STOP);
                ret = true;
            }
            
            return ret;
        }

        /// <summary>
        /// Zoom in/out
        /// </summary>
        /// <param name="inOut">0: Stop  1: Zoom_In 2: Zoom_Out</param>
        public bool Zoom(int inOut)
        {
            bool ret = false;
            if (PtzCaps == null) return ret;
            // Zoom in and zoom out both send the Zoom command with a second argument of 30 and
            // differ only in the first: 0 for ZOOM_IN, 1 for ZOOM_OUT. ZOOM_STOP sends StopZoom
            // instead, checked against its own capability, and any other value returns false.
            switch (inOut)
            {
                case ZOOM_IN:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.Zoom))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.Zoom, ZOOM_STOP, 30);
                        ret = true;
                    }
                    break;
                case ZOOM_OUT:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.Zoom))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.Zoom, ZOOM_IN, 30);
                        ret = true;
                    }
                    break;
                case ZOOM_STOP:
                    if (PtzCaps.IsSupportedCommand(PtzCommandType.StopZoom))
                    {
                        this._cameraModel.Server.NVR.ActionManager.SendPtzCommand(new Guid(_cameraModel.DeviceId), PtzCommandType.StopZoom, ZOOM_STOP, ZOOM_STOP);
                        ret = true;
                    }
                    break;
                default:
                    //do nothing
                    break;
            }

            return ret;    
        }

        /// <summary>
        /// Releases nothing: the camera model and its server connection are left as they are.
        /// </summary>
        public void Dispose()
        {            
        }
    }
}
