/*
 * Wraps the Lantedor SDK calls the plugin needs: logging on to a server, playing live or recorded
 * video from a camera into a MediaPlayer, triggering a recording, and listing a server's cameras
 * as an XML node tree. Each other public method calls TestLogin first. TestLogin uses the NVR
 * engine stored on the ServerModel and leaves a connected session there for later calls and for
 * CameraPtz. The playback and recording methods catch and log every exception. DiscoverDescendents
 * lets exceptions from the camera query reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LantedorPlugin;
using LantedorPlugin.Models;
using LantedorPlugin.Properties;
using LantedorPlugin.Enums;
using Lantedor.Sdk;
using Lantedor.Sdk.Entities;
using Lantedor.Sdk.Queries;
using Lantedor.Sdk.Media;
using System.Xml.Linq;
using System.Windows;
using System.Threading;

namespace LantedorPlugin
{
    public class LantedorApiWrapper : Lantedor.ILantedorAPIWrapper
    {
        /// <summary>
        /// Starts archive playback at beginTime and waits up to about 5 seconds for the player to
        /// report recorded ranges. It then looks for the first point between beginTime and endTime
        /// that has footage, loops playback from there to endTime and seeks to it. Returns
        /// NoReplayVideo when nothing recorded falls in the window and ConnectionFailed when
        /// TestLogin fails.
        /// </summary>
        public PlayResult ReplayVideo(IntPtr videoPictureBoxHandle, CameraModel camera, DateTime beginTime, DateTime endTime, MediaPlayer mPlayer)
        {
            try
            {
                LantedorVideo.Log.Info("Start LantedorApiWrapper.PlayLiveVideo(...). videoPictureBoxHandle = " + videoPictureBoxHandle.ToString());
                if (TestLogin(camera.Server, false) == ResultCode.ResultCode_Success)
                {
                    mPlayer.Initialize(camera.Server.NVR, new Guid(camera.DeviceId));
                    mPlayer.RemoveLoop();
                    mPlayer.PlayArchive(beginTime);

                    List<DateTimeRange> rangeList = mPlayer.PlaybackSequencesList;
                    DateTime curtime = beginTime;
                    bool found = false;
                    int index = 0;

                    // The ranges list is re-read every 250 ms until it has entries or 5 seconds
                    // pass; this blocks the calling thread for that time.
                    DateTime waitEnd = DateTime.Now + TimeSpan.FromSeconds(5);
                    while (rangeList.Count == 0 && DateTime.Now < waitEnd)
                    {
                        rangeList = mPlayer.PlaybackSequencesList;
                        Thread.Sleep(250);
                    }

                    // Ranges are checked in list order and the first match wins. Example, in
                    // minutes: ranges [5,8) and [12,20), beginTime 10, endTime 15. The first range
                    // neither contains 10 nor starts after it; the second starts at 12, before
                    // endTime, so curtime moves to 12. With endTime 11, neither test passes and
                    // NoReplayVideo is returned.
                    while (rangeList.Count != 0 && curtime < endTime && !found && index < rangeList.Count)
                    {
                        // beginTime lies inside this range, so playback can start where asked.
                        if (curtime >= rangeList[index].StartTime && curtime < rangeList[index].EndTime)
                        {
                            found = true;
                        }
                        // The range starts after curtime but before endTime, so playback skips the
                        // gap and starts where the range begins.
                        if (curtime < rangeList[index].StartTime && endTime > rangeList[index].StartTime)
                        {
                            curtime = rangeList[index].StartTime;
                            found = true;
                        }
                        index++;
                    }

                    if (!found)
                    {
                        LantedorVideo.Log.Info("Finish LantedorApiWrapper.PlayLiveVideo(...). No replay video found.");
                        return PlayResult.PlayResult_NoReplayVideo;
                    }

                    // PlayArchive began at beginTime, which may lie before the footage, so the
                    // loop and the seek both use the chosen curtime.
                    mPlayer.SetLoopRange(curtime, endTime);
                    mPlayer.Seek(curtime);
                }
                else
                {
                    LantedorVideo.Log.Info("Finish LantedorApiWrapper.PlayLiveVideo(...). Error connecting to Lantedor Server.");
                    return PlayResult.PlayResult_ConnectionFailed;
                }

                LantedorVideo.Log.Info("Finish LantedorApiWrapper.PlayLiveVideo(...).");
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
                return PlayResult.PlayResult_Error;
            }

            return PlayResult.PlayResult_Success;
        }

        /// <summary>
        /// Initializes the player for the camera and starts live playback once TestLogin succeeds.
        /// A failed login and exceptions map to ConnectionFailed and Error as in ReplayVideo.
        /// </summary>
        public PlayResult PlayLiveVideo(IntPtr videoPictureBoxHandle, CameraModel camera, MediaPlayer mPlayer)
        {            
            try
            {
                LantedorVideo.Log.Info("Start LantedorApiWrapper.PlayLiveVideo(...). videoPictureBoxHandle = " + videoPictureBoxHandle.ToString());
                if (TestLogin(camera.Server, false) == ResultCode.ResultCode_Success)
                {
                    mPlayer.Initialize(camera.Server.NVR, new Guid(camera.DeviceId));
                    mPlayer.PlayLive();
                }
                else
                {
                    LantedorVideo.Log.Info("Finish LantedorApiWrapper.PlayLiveVideo(...). Error connecting to Lantedor Server.");
                    return PlayResult.PlayResult_ConnectionFailed;
                }

                LantedorVideo.Log.Info("Finish LantedorApiWrapper.PlayLiveVideo(...).");
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
                return PlayResult.PlayResult_Error;
            }

            return PlayResult.PlayResult_Success;
        }

        /// <summary>
        /// Sends StartRecording and then StopRecording for the camera, both with PostRecordTime in
        /// seconds. Nothing is returned: a failed login skips both calls. Exceptions are only
        /// logged, including the one Nullable.Value throws when PostRecordTime is null.
        /// </summary>
        public void CreateVideoClip(CameraModel camera)
        {
            try
            {                
                LantedorVideo.Log.Info("Start LantedorApiWrapper.CreateVideoClip(...).");
                
                if (TestLogin(camera.Server, false) == ResultCode.ResultCode_Success)
                {
                    camera.Server.NVR.ActionManager.StartRecording(new Guid(camera.DeviceId), TimeSpan.FromSeconds(camera.PostRecordTime.Value));
                    camera.Server.NVR.ActionManager.StopRecording(new Guid(camera.DeviceId), TimeSpan.FromSeconds(camera.PostRecordTime.Value));                    
                }

                LantedorVideo.Log.Info("Finish LantedorApiWrapper.CreateVideoClip(...).");
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
            }
        }

        /// <summary>
        /// isNew true forces a fresh session: the engine is created if absent, or logged off if
        /// present, before logging on. isNew false only reuses an existing engine, returning
        /// Failure when none exists and Success at once when it is already connected. Every call in
        /// this document passes false.
        /// </summary>
        public ResultCode TestLogin(ServerModel server, bool isNew)
        {            
            ResultCode rc = ResultCode.ResultCode_Failure;
            
            if (server.NVR == null)
            {
                if (isNew)
                {
                    server.InitializeEngine();
                }
                else
                {
                    return ResultCode.ResultCode_Failure;
                }
            }
            else if (isNew) server.NVR.LogOff();

            // Checked before LogOn so that a connected session is reused rather than logged on
            // again.
            if (server.NVR.IsConnected)
            {
                return ResultCode.ResultCode_Success;
            }

            try
            {
                // Convert.ToInt32 runs inside the try, so a non-numeric Port is logged and returns
                // Failure just like a rejected logon.
                server.NVR.LogOn(server.HostOrIP, server.UserName, server.Password, Convert.ToInt32(server.Port), Resources.CertificateContent);
            }
            catch (Exception ex)
            {
                LantedorVideo.WriteToLog(ex);
                return ResultCode.ResultCode_Failure;
            }

            // LogOn returning without an exception is not taken as success; the connection state
            // is read again.
            if (server.NVR.IsConnected)
            {
                rc = ResultCode.ResultCode_Success;
            }

            return rc;
        }

        /// <summary>
        /// Returns an addnodes document with one collection node for the server's cameras. When
        /// login and the query succeed, a children element holds one non-collection node per
        /// camera, whose configuration is the camera's XML. When login fails, the collection node
        /// is returned without children.
        /// </summary>
        public XDocument DiscoverDescendents(ServerModel server)
        {
            XElement root = new XElement("node",
                                        new XElement("name", "Camera(s)"),
                                        new XElement("description", ""),
                                        new XElement("namespaceid", 1073),
                                        new XElement("parentnamespaceid", 1074),
                                        new XElement("iscollection", true.ToString()));

            if (TestLogin(server, false) == ResultCode.ResultCode_Success)
            {
                Array cameraList;
                ResultCode rc = GetCameraList(server, out cameraList);
                if (rc == ResultCode.ResultCode_Success)
                {
                    // GetCameraList hands back an array of at least 100 slots whenever it returns,
                    // so this passes, and children is added even if the first slot is empty.
                    if (cameraList.Length > 0)
                    {
                        XElement children = new XElement("children");

                        for (int i = 0; i < cameraList.Length; i++)
                        {
                            CameraDetails cameradetail = (CameraDetails)cameraList.GetValue(i);
                            if (string.IsNullOrWhiteSpace(cameradetail.DeviceID))
                            {
                                // CameraDetails is a struct, so an unused slot holds a null
                                // DeviceID and the loop ends at the first one.
                                break; //unlikely, but we check it anyway.
                            }

                            // PtzID arrives empty from GetCameraList and GlobalNumber is the
                            // entity's hash code; both pass into the model unchanged.
                            CameraModel camera = new CameraModel(cameradetail.DeviceID, cameradetail.LogicalID,
                                                                 cameradetail.Name, cameradetail.Desc, server,
                                                                 cameradetail.GlobalNumber, cameradetail.IsActive,
                                                                 cameradetail.IsPTZEnabled, cameradetail.PtzID, -1);
                            
                            children.Add(new XElement("node",
                                                       new XElement("name", cameradetail.Name),
                                                       new XElement("description", cameradetail.Desc),
                                                       new XElement("namespaceid", 1075),
                                                       new XElement("parentnamespaceid", 1073),
                                                       new XElement("iscollection", false.ToString()),
                                                       new XElement("configuration", camera.ToXmlElement())
                                                     ));
                        }

                        root.Add(children);
                    }
                }
            }

            XElement toReturn = new XElement("addnodes", root);
            return new XDocument(
                                                    new XDeclaration("1.0", "utf-8", "yes"),
                                                    toReturn
                                                  );
        }

        /// <summary>
        /// Queries the configuration report for camera entities and fills one CameraDetails per row
        /// from the entity whose Guid is in the row's first column. Exceptions from the query, the
        /// Guid cast or the Camera cast are not caught here and reach DiscoverDescendents' caller.
        /// </summary>
        private static ResultCode GetCameraList(ServerModel server, out Array cameraList)
        {
            cameraList = null;
            int rowIndex = 0;
            // The buffer starts with room for 100 cameras and doubles whenever a row finds it full.
            CameraDetails[] cameraDetails = new CameraDetails[100];
            EntityConfigurationQuery report = server.NVR.ReportManager.CreateReportQuery(ReportType.Configuration) as EntityConfigurationQuery;
            if (report != null)
            {
                report.EntityTypes.Add(EntityType.Camera);
                QueryCompletedEventArgs args = report.Query();

                foreach (DataRow row in args.Data.Rows)
                {
                    Camera camera = (Camera)server.NVR.GetEntity((Guid)row[0]);
                    CameraDetails c = new CameraDetails();
                    
                    c.DeviceID = camera.Guid.ToString();
                    c.LogicalID = camera.LogicalId;
                    c.Name = camera.Name;
                    c.Desc = camera.Description;
                    // GlobalNumber is the Camera object's GetHashCode, not a number read from the
                    // server.
                    c.GlobalNumber = camera.GetHashCode();
                    
                    c.IsActive = camera.IsOnline;
                    c.IsPTZEnabled = camera.IsPtz;
                    c.PtzID = "";

                    // Resize runs only when the next slot is past the end: the 101st row grows the
                    // array from 100 to 200, and the 201st to 400. Slots after the last row keep
                    // default values, which DiscoverDescendents treats as the end.
                    if (rowIndex == cameraDetails.Length) Array.Resize(ref cameraDetails, rowIndex * 2);
                    cameraDetails.SetValue(c, rowIndex);

                    rowIndex += 1;
                }
            }
            
            // Success is returned even when the query could not be created. In that case the array
            // holds only empty slots.
            cameraList = cameraDetails;
            return ResultCode.ResultCode_Success;
        }
    }
}
