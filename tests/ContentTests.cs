// The game's content and server calls against the game server stand-in: FileManager's sync and reads, I2Utility's terms,
// TimeSynchronizer's server clock and RestManager's errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CMSUtility;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ContentTests : GameTestBase
    {
        private static string Served(string fileName)
        {
            return File.ReadAllText(Path.Combine(Drive.ContentRoot, fileName));
        }

        /// <summary>Runs a read of FileManager to its end; the text it handed back, or null when it handed back none.</summary>
        private static string Read(FileManager files, string fileName, Action<string> onRead = null)
        {
            string text = null;
            bool done = false;
            // done is set only after GetFileData's coroutine has ended. A read that never calls
            // onRead still ends the wait, and its text stays null.
            files.StartCoroutine(ReadToEnd(files, fileName, s => { text = s; if (onRead != null) onRead(s); }, () => done = true));
            Assert.True(Drive.Until(() => done));
            return text;
        }

        private static IEnumerator ReadToEnd(FileManager files, string fileName, Action<string> onRead, Action onEnd)
        {
            // Yielding on the nested coroutine makes onEnd run only after the whole read,
            // including any wait for the sync.
            yield return files.StartCoroutine(files.GetFileData(string.Empty, fileName, false, onRead));
            onEnd();
        }

        [Fact]
        public void TheSyncCommitsTheLaunchFilesReadsWaitForItAndALaterCheckpointIsDownloadedWhenAsked()
        {
            using (GameServerStandIn server = Drive.StartServer())
            {
                FileManager files = Drive.BuildGameData().GetComponent<FileManager>();
                List<FileDownloadCheckPoint> heard = new List<FileDownloadCheckPoint>();
                // Each finished checkpoint is appended in the order it is reported, so the lists
                // below also check order and that nothing repeats.
                files.RegisterFileEvents(p => heard.Add(p));

                // A read made while the sync runs (it starts with the first frame) waits for the launch files.
                Engine.Step();
                bool launchDoneAtRead = false;
                // The status is taken inside the callback, so it shows the launch files were
                // committed when the data arrived, not just later.
                Assert.Equal(Served("GlobalData.json"), Read(files, "GlobalData.json",
                    s => launchDoneAtRead = files.GetDownloadStatus(FileDownloadCheckPoint.eGameLaunchCheckPoint)));
                Assert.True(launchDoneAtRead);
                Assert.Equal(new[] { FileDownloadCheckPoint.eGameLaunchCheckPoint }, heard);
                Assert.Equal(Served("GlobalData.json"), File.ReadAllText(Path.Combine(Drive.LocalContent, "GlobalData.json")));
                // Files with these endings must not be left in the local folder once the
                // checkpoint is committed.
                Assert.DoesNotContain(Directory.GetFiles(Drive.LocalContent), f => f.EndsWith("@#$$@###") || f.EndsWith("temp"));

                // A file of a checkpoint not downloaded yet comes from the server and is not kept; one found nowhere gives nothing.
                Assert.False(files.GetDownloadStatus(FileDownloadCheckPoint.eLegendaryModeCheckPoint));
                Assert.Equal(Served("Legendary_EventDB.json"), Read(files, "Legendary_EventDB.json"));
                // Nothing is written locally, so the text above came straight from the server.
                Assert.False(File.Exists(Path.Combine(Drive.LocalContent, "Legendary_EventDB.json")));
                // Null here means onRead was never called or was handed null.
                Assert.Null(Read(files, "NoSuchTable.json"));

                // As UiHome asks before the legend mode.
                DownloadManager.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eLegendaryModeCheckPoint);
                Assert.True(Drive.Until(() => files.GetDownloadStatus(FileDownloadCheckPoint.eLegendaryModeCheckPoint)));
                // The launch checkpoint is not reported a second time.
                Assert.Equal(new[] { FileDownloadCheckPoint.eGameLaunchCheckPoint, FileDownloadCheckPoint.eLegendaryModeCheckPoint }, heard);
                Assert.Equal(Served("Legendary_EventDB.json"), File.ReadAllText(Path.Combine(Drive.LocalContent, "Legendary_EventDB.json")));
                Assert.DoesNotContain(Directory.GetFiles(Drive.LocalContent), f => f.EndsWith("@#$$@###") || f.EndsWith("temp"));
            }
        }

        [Fact]
        public void I2UtilityGivesEachTermFilesTextOnceTheLaunchFilesAreIn()
        {
            using (GameServerStandIn server = Drive.StartServer())
            {
                I2Utility terms = Drive.BuildGameData().GetComponent<I2Utility>();
                Assert.True(Drive.Until(() => terms._I2Initialized));

                Assert.Equal("OK", terms.GetTermValue("KEY_OK"));
                Assert.Equal("India", terms.GetTermValue("TEAM_IND"));
                // An unknown term gives its own key back.
                Assert.Equal("NOT_A_TERM", terms.GetTermValue("NOT_A_TERM"));
            }
        }

        [Fact]
        public void TimeSynchronizerTakesTheServersClockAndReportsAnUnreachableServer()
        {
            using (GameServerStandIn server = Drive.StartServer())
            {
                GameObject data = new GameObject("GameData");
                data.AddComponent<RestManager>();
                TimeSynchronizer clock = data.AddComponent<TimeSynchronizer>();
                List<ERestStatus> heard = new List<ERestStatus>();
                clock.RegisterListner(s => heard.Add(s));

                clock.RecordTimeStamp();
                Assert.True(Drive.Until(() => heard.Count > 0));
                Assert.Equal(new[] { ERestStatus.Success }, heard);
                Assert.True(clock.TimeStampReceivedFlag);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // The server stamp is whole seconds taken a moment before this check, hence the
                // window of 5 s behind and 1 s ahead.
                Assert.InRange(clock.RealTimeStamp, now - 5, now + 1);
                int received = clock.RealTimeStamp;
                Engine.Run(60f);
                // The stamp follows game time: 60 s run moves it by 60, with one second either way
                // for truncation to whole seconds.
                Assert.InRange(clock.RealTimeStamp - received, 59, 61);

                // The server gone: the listeners and OnFetchError hear it.
                server.Stop();
                // New components after Restart, so the flag and the listeners below reflect only
                // this failed fetch.
                Restart();
                data = new GameObject("GameData");
                data.AddComponent<RestManager>();
                clock = data.AddComponent<TimeSynchronizer>();
                heard.Clear();
                clock.RegisterListner(s => heard.Add(s));
                RestStatus fetchError = null;
                clock.OnFetchError += e => fetchError = e;
                clock.RecordTimeStamp();
                Assert.True(Drive.Until(() => heard.Count > 0));
                Assert.Equal(new[] { ERestStatus.ServerNotAvailableError }, heard);
                Assert.Equal(ERestStatus.ServerNotAvailableError, fetchError.Status);
                Assert.False(clock.TimeStampReceivedFlag);
            }
        }

        private sealed class ErrorHandler : IRestErrorHandler
        {
            public RestStatus Error;

            public void onRestError(RestStatus restError)
            {
                Error = restError;
            }
        }

        [Fact]
        public void RestManagerHandsAMissingResourceToTheErrorHandlerOnly()
        {
            using (GameServerStandIn server = Drive.StartServer())
            {
                RestManager rest = new GameObject("GameData").AddComponent<RestManager>();
                ErrorHandler handler = new ErrorHandler();
                bool resultCalled = false;

                // The result callback must stay silent; only the handler hears the error.
                rest.ResourceAt("no/such/resource.php", handler).Get(r => resultCalled = true);

                Assert.True(Drive.Until(() => handler.Error != null));
                Assert.Equal(ERestStatus.NotFoundError, handler.Error.Status);
                // A little more time, so a late result call would be caught before asserting it
                // never came.
                Engine.Run(0.1f);
                Assert.False(resultCalled);
            }
        }
    }
}
