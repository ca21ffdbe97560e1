/*
 * Starts the host executable under mono as a child process and checks its start-up rules from
 * outside. The main test makes a named event and a short-lived parent process. It passes the host
 * four arguments: domain name, parent id, event name and folder. It then waits for the event,
 * reads two lines from a pipe named like the event, and expects exit code 0 once the parent ends.
 * The other tests expect -1 and a logged error for a wrong argument count or a folder without the
 * bridge dll.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using Lantedor.Threading;
using Xunit;

namespace Lantedor.ServiceModel.Host.Tests
{
    public class HostTests
    {
        private static readonly string s_folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The executable path is quoted so that a folder with spaces stays one argument. Only
        /// stderr is redirected, so the tests can read the host's log.
        /// </summary>
        private static Process StartHost(string arguments, string folder)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "Lantedor.ServiceModel.Host.exe") + "\" " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }

        [Fact]
        public void Host_SignalsReady_AnswersOnItsPipe_AndExitsWithItsParent()
        {
            // The "N" form of a fresh GUID keeps the event and pipe name unique, so no other host
            // can answer this test.
            string eventName = "hosttest" + Guid.NewGuid().ToString("N");
            // The parent lives about four seconds. That covers the ready and pipe checks, and its
            // end comes well inside the 10 s exit wait.
            Process parent = Process.Start(new ProcessStartInfo("sleep", "4") { UseShellExecute = false });
            // The event exists, unset, before the host starts, so the test cannot miss the host's
            // signal.
            using (var ready = new ManualResetNamedEvent(false, eventName, true))
            using (Process host = StartHost("Domain1 " + parent.Id + " " + eventName + " \"" + s_folder + "\"", s_folder))
            {
                Assert.True(ready.WaitOne(20000), "the host never signalled ready");

                using (var client = new NamedPipeClientStream(".", eventName, PipeDirection.In))
                {
                    client.Connect(5000);
                    var reader = new StreamReader(client);
                    Assert.Equal("Domain1", reader.ReadLine());
                    Assert.Equal(parent.Id.ToString(), reader.ReadLine());
                }
                // The host must still be running after it answers, because only its parent's end
                // should stop it.
                Assert.False(host.HasExited);

                parent.WaitForExit();
                Assert.True(host.WaitForExit(10000), "the host outlived its parent");
                Assert.Equal(0, host.ExitCode);
            }
        }

        [Fact]
        public void Host_WithWrongArgumentCount_ExitsWithMinusOne()
        {
            using (Process host = StartHost("Domain1 1 ready", s_folder))
            {
                // Stderr is read to its end before waiting, so the host cannot block on a full
                // pipe while the test waits for it to exit.
                string log = host.StandardError.ReadToEnd();
                host.WaitForExit();
                // Unix keeps one byte of the exit code: -1 reads as 255 there.
                Assert.Equal(-1, (sbyte)host.ExitCode);
                Assert.Contains("Invalid start parameters", log);
            }
        }

        [Fact]
        public void Host_WithoutBridgeDll_LogsAndExitsWithMinusOne_WithoutSignalling()
        {
            string emptyFolder = Path.Combine(Path.GetTempPath(), "hosttest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(emptyFolder);
            string eventName = "hosttest" + Guid.NewGuid().ToString("N");
            using (var ready = new ManualResetNamedEvent(false, eventName, true))
            using (Process host = StartHost("Domain1 " + Process.GetCurrentProcess().Id + " " + eventName + " \"" + emptyFolder + "\"", s_folder))
            {
                string log = host.StandardError.ReadToEnd();
                host.WaitForExit();
                Assert.Equal(-1, (sbyte)host.ExitCode);
                Assert.Contains("Lantedor.ServiceModel.Publishing.dll", log);
                Assert.Contains("ERROR", log);
                // WaitOne(0) only polls. Once the host has exited, an unset event means it never
                // signalled ready.
                Assert.False(ready.WaitOne(0));
            }
        }
    }
}
