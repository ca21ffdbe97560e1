/*
 * Acts as the plug-in's host from the console. Main opens the plug-in with a licence file next to
 * the executable, runs the one verb in args[0] and returns 0; a missing or unknown verb falls
 * through to print Usage and return 1. Each verb builds server or camera XML with ServerXml or
 * CameraXml, passes it to a plug-in call, and prints what the plug-in or the SDK objects report
 * back. PressButtons and ShowPages drive the WinForms and WPF windows the plug-in opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Lantedor.Sdk;
using Lantedor.Sdk.Entities;
using Lantedor.Sdk.Media;
using LantedorPlugin.Actions;
using LantedorPlugin.Licensing;
using LantedorPlugin.Models;
using LantedorPlugin.UI.ViewModels;

namespace PluginHostExample
{
    /// <summary>
    /// Does the host program's part: starts the plug-in (LantedorVideo) with its licence file and drives the
    /// plug-in's jobs from the command line, against the server of the SDK stand-in's directory file.
    /// </summary>
    internal static class Program
    {
        private const string Usage = @"PluginHostExample.exe VERB
  server [HOST PORT USER PASSWORD]   validate the server's settings and test its connection (default: localhost 5500 admin admin)
  cameras                            discover the server's cameras
  preset CAMERA N                    run a go-to-preset action on a discovered camera
  clip CAMERA                        create a video clip of a discovered camera
  activate manual|online [extend] [auto VALUE...]
                                     open the licence activation dialog; auto types the values into its empty boxes,
                                     presses OK, closes the messages it shows, then presses Cancel
  pages                              show the WPF pages (Windows only)";

        [STAThread]
        private static int Main(string[] args)
        {
            string licenceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PluginHostExample.lic");
            using (var plugin = new LantedorPlugin.LantedorVideo(licenceFile, "example"))
            {
                Console.WriteLine("Plug-in started; licence is a trial: {0}", plugin.IsInTrialMode);
                // A missing verb becomes the empty string, which matches no case, so the plug-in
                // is disposed and the usage text is printed.
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "server":
                        TestServer(plugin, ServerXml(args.Skip(1).ToArray()));
                        return 0;
                    case "cameras":
                        // Camera elements are found anywhere below the root by
                        // CameraModel.XML_ROOT. Element(...).Value throws NullReferenceException
                        // if a camera lacks one of the four child elements.
                        foreach (XElement camera in plugin.DiscoverCameras(ServerXml()).Descendants(CameraModel.XML_ROOT))
                        {
                            Console.WriteLine("Camera \"{0}\": id {1}, logical id {2}, PTZ {3}", camera.Element("name").Value,
                                              camera.Element("deviceid").Value, camera.Element("logicalid").Value, camera.Element("isPtz").Value);
                        }
                        return 0;
                    case "preset":
                        // args[1] is a discovered camera name and args[2] the preset number.
                        // CameraXml throws ArgumentException for an unknown name, and int.Parse
                        // throws FormatException for a non-number. CurrentPreset is read back from
                        // the SDK camera entity to show what the action set.
                        XDocument ptzCamera = CameraXml(plugin, args[1]);
                        bool done = plugin.RunAction(GotoPresetAction.GeneratePresetActionXml(int.Parse(args[2])), ptzCamera);
                        Console.WriteLine("Go to preset {0}: {1}; the stand-in's camera is at preset {2}", args[2], done, StandInCamera(ptzCamera).CurrentPreset);
                        return 0;
                    case "clip":
                        CreateClip(plugin, CameraXml(plugin, args[1]));
                        return 0;
                    case "activate":
                        // IndexOf gives -1 when auto is absent. PressButtons must start its timer
                        // before Activate, because this thread stays inside Activate while the
                        // dialog is open and the timer ticks through that dialog's message loop.
                        int auto = Array.IndexOf(args, "auto");
                        if (auto > 0)
                        {
                            PressButtons(args.Skip(auto + 1).ToArray());
                        }
                        // An extend anywhere in args picks the extend-trial code, otherwise
                        // activation from demo. A second word of online picks the online dialog,
                        // and any other second word picks the manual one.
                        bool activated = plugin.Activate(args.Contains("extend") ? VideoTriggerCodes.ExtendTrialPeriod : VideoTriggerCodes.ActivateFromDemo,
                                                         args.Length > 1 && args[1] == "online");
                        Console.WriteLine("Activation: {0}; licence is a trial: {1}", activated ? "done" : "refused", plugin.IsInTrialMode);
                        return 0;
                    case "pages":
                        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                        {
                            Console.WriteLine("The WPF pages need Windows.");
                            return 0;
                        }
                        ShowPages(plugin);
                        return 0;
                }
            }
            Console.WriteLine(Usage);
            return 1;
        }

        /// <summary>
        /// The given settings are used only when exactly four arrive, as host, port, user and
        /// password. Any other count, even three, falls back to localhost 5500 admin admin.
        /// </summary>
        private static XDocument ServerXml(params string[] settings)
        {
            string[] s = settings.Length == 4 ? settings : new[] { "localhost", "5500", "admin", "admin" };
            return new XDocument(new XElement("server",
                                              new XElement("host", new XAttribute("url", s[0])),
                                              new XElement("iphost", ""),
                                              new XElement("port", s[1]),
                                              new XElement("username", s[2]),
                                              new XElement("password", s[3])));
        }

        /// <summary>
        /// The configuration of the discovered camera of that name.
        /// </summary>
        private static XDocument CameraXml(LantedorPlugin.LantedorVideo plugin, string name)
        {
            XElement camera = plugin.DiscoverCameras(ServerXml()).Descendants(CameraModel.XML_ROOT)
                                    .FirstOrDefault(c => c.Element("name").Value == name);
            if (camera == null)
            {
                throw new ArgumentException("No camera named " + name);
            }
            return new XDocument(camera);
        }

        /// <summary>
        /// The SDK stand-in's camera, to show what the plug-in's commands did to it.
        /// </summary>
        private static Camera StandInCamera(XDocument cameraXml)
        {
            CameraModel camera = CameraModel.Parse(cameraXml);
            // DeviceId is parsed as a Guid and looked up through the parsed server's NVR. The cast
            // throws InvalidCastException if that entity is not a Camera.
            return (Camera)camera.Server.NVR.GetEntity(new Guid(camera.DeviceId));
        }

        private static void TestServer(LantedorPlugin.LantedorVideo plugin, XDocument serverXml)
        {
            string error;
            // When validation fails, error carries the reason and no connection test is run.
            bool valid = plugin.ValidateServer(serverXml, out error);
            Console.WriteLine("Server settings valid: {0} {1}", valid, error);
            if (!valid)
            {
                return;
            }
            using (ServerConfigViewModel config = plugin.CreateServerConfig(serverXml))
            {
                // The page's Test button: the test runs on a background worker.
                config.TestConnectionCommand.Execute(null);
                // Waits up to 10 s until the button is enabled again and TestResult is neither
                // null nor the placeholder text. On timeout, SpinUntil returns false and whatever
                // TestResult then holds is printed.
                SpinWait.SpinUntil(() => config.IsTestConnectionEnabled && config.TestResult != null && config.TestResult != "Testing ...", 10000);
                Console.WriteLine("Test connection to {0}:{1}: {2}", config.HostOrIP, config.Port, config.TestResult);
            }
        }

        private static void CreateClip(LantedorPlugin.LantedorVideo plugin, XDocument cameraXml)
        {
            // The player is opened on the same NVR and device id after the clip call, so the
            // printed ranges show the camera's recordings once the clip exists.
            plugin.CreateVideoClip(cameraXml);
            CameraModel camera = CameraModel.Parse(cameraXml);
            using (var player = new MediaPlayer())
            {
                player.Initialize(camera.Server.NVR, new Guid(camera.DeviceId));
                player.PlayArchive(DateTime.UtcNow);
                Console.WriteLine("Clip of \"{0}\" created ({1} s post-record); the stand-in's recordings:", camera.Name, camera.PostRecordTime.Value);
                foreach (DateTimeRange range in player.PlaybackSequencesList)
                {
                    Console.WriteLine("  {0:u} - {1:u}", range.StartTime, range.EndTime);
                }
            }
        }

        /// <summary>
        /// For a run with no one at the screen: types the values into the activation dialog's empty boxes and presses
        /// OK, so that the plug-in checks them as it would a user's; closes each message box shown, printing its
        /// title; then presses Cancel.
        /// </summary>
        private static void PressButtons(string[] values)
        {
            bool pressed = false;
            // A WinForms timer ticks on this thread's message loop, so its handler can reach the
            // dialog and the message boxes directly.
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                Form dialog = forms.FirstOrDefault(f => f is ManualActivation || f is OnlineActivation);
                // Any open form other than the activation dialog is treated as a message box and
                // closed first. With no forms open at all, the timer disposes itself and the ticks
                // end.
                Form message = forms.FirstOrDefault(f => f != dialog);
                if (message != null)
                {
                    Console.WriteLine("Message box \"{0}\" closed", message.Text);
                    message.Close();
                }
                else if (dialog != null)
                {
                    Control[] controls = dialog.Controls.Cast<Control>().OrderBy(c => c.TabIndex).ToArray();
                    // The texts include the & mnemonic marker. The first visit presses OK and
                    // every later visit presses Cancel. First throws InvalidOperationException if
                    // no button has that text.
                    Button button = controls.OfType<Button>().First(b => b.Text == (pressed ? "&Cancel" : "&OK"));
                    if (!pressed)
                    {
                        // Only boxes that are still empty are filled, in tab order, and extra
                        // values are dropped. For example, three empty boxes and two values fill
                        // the first two.
                        TextBox[] empty = controls.OfType<TextBox>().Where(t => t.Text == "").ToArray();
                        for (int i = 0; i < empty.Length && i < values.Length; i++)
                        {
                            empty[i].Text = values[i];
                        }
                        Console.WriteLine("Dialog \"{0}\": typed {1}, pressing OK", dialog.Text, string.Join(" ", values));
                        pressed = true;
                    }
                    // Pressed after this tick returns, so that the timer goes on ticking while a message box is open.
                    dialog.BeginInvoke(new Action(button.PerformClick));
                }
                else
                {
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The WPF pages a host shows (Windows): server, camera, live video, the two action pages, and a clip just
        /// recorded, replayed in a window by the display-video-clip action.
        /// </summary>
        private static void ShowPages(LantedorPlugin.LantedorVideo plugin)
        {
            // Every page uses the camera named Car park, so CameraXml throws before any window
            // opens if discovery reports no such camera.
            XDocument carPark = CameraXml(plugin, "Car park");
            var tabs = new System.Windows.Controls.TabControl();
            Action<string, object> add = (header, page) => tabs.Items.Add(new System.Windows.Controls.TabItem { Header = header, Content = page });
            add("Server", plugin.CreateServerPage(plugin.CreateServerConfig(ServerXml())));
            add("Camera", plugin.CreateCameraPage(plugin.CreateCameraConfig(carPark)));
            add("Live", plugin.CreateLiveView(carPark));
            add("Go to preset", plugin.CreateGotoPresetPage(plugin.CreateGotoPresetConfig(null, carPark)));
            // This action only fills the page. The one run after CreateVideoClip is what opens the
            // replay window, with a clip already recorded.
            add("Display clip", plugin.CreateDisplayVideoClipPage(new DisplayVideoClipAction(DateTime.UtcNow, 30, 0).ToXml()));
            plugin.CreateVideoClip(carPark);
            plugin.RunAction(new DisplayVideoClipAction(DateTime.UtcNow, 60, 0).ToXml(), carPark);
            new System.Windows.Window { Title = "Plug-in pages", Content = tabs, Width = 800, Height = 600 }.ShowDialog();
        }
    }
}
