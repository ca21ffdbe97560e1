/*
 * Declares the plugin's video calls: live or time-ranged replay into a window handle through a
 * MediaPlayer, clip creation, a login test returning a ResultCode, and XML discovery of a server's
 * descendants.
 */
using LantedorPlugin.Enums;
using LantedorPlugin.Models;
using System;
using System.Xml.Linq;
using Lantedor.Sdk.Media;

namespace Lantedor
{
    public interface ILantedorAPIWrapper
    {
        PlayResult ReplayVideo(IntPtr videoPictureBoxHandle, CameraModel camera, DateTime beginTime, DateTime endTime, MediaPlayer mPlayer);
        PlayResult PlayLiveVideo(IntPtr videoPictureBoxHandle, CameraModel camera, MediaPlayer mPlayer);
        void CreateVideoClip(CameraModel camera);
        ResultCode TestLogin(ServerModel server, bool isNew);
        XDocument DiscoverDescendents(ServerModel server);
    }
}
