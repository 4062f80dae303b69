/*
 * Checks that each startup parameter type survives its command-line form and back, how each type
 * treats a bad command line (null for some, an exception for others), and that the communication
 * message keeps its command number and extra data through Json.NET.
 */
using System;
using CyviNia.GamerGift.Communication;
using Newtonsoft.Json;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void GamepadParameterRoundTripsThroughTheCommandLine()
        {
            var text = new GamepadStartupParameter { LoaderProcessId = 4321, GameId = 17 }.ToCommandLineParameter();

            // Splitting on spaces gives the words a process would receive, so the two values are
            // expected back as separate arguments.
            var read = GamepadStartupParameter.FromCommandLineParameter(text.Split(' '));

            Assert.Equal(4321, read.LoaderProcessId);
            Assert.Equal(17, read.GameId);
        }

        [Fact]
        public void GamepadParameterIsNullForMissingOrNonNumericArguments()
        {
            // No arguments, a missing second argument and a non-numeric one all give null rather
            // than an exception.
            Assert.Null(GamepadStartupParameter.FromCommandLineParameter(new string[0]));
            Assert.Null(GamepadStartupParameter.FromCommandLineParameter(new[] { "4321" }));
            Assert.Null(GamepadStartupParameter.FromCommandLineParameter(new[] { "4321", "seventeen" }));
        }

        [Fact]
        public void UpdaterParameterRoundTripsAsOneBase64Argument()
        {
            // The path has spaces and the content has quotes and non-ASCII text, which a plain
            // command line would split or mangle; the single argument is expected to contain no
            // spaces.
            var parameter = new UpdaterStartupParameter
            {
                StartUpBy = "client",
                GamerGiftPath = @"C:\Program Files\Gamer Gift",
                GamerGiftVersion = "1.2.0.0",
                UpdateContent = "修复 \"问题\""
            };

            var argument = parameter.ToCommandLineParameter();
            var read = UpdaterStartupParameter.FromCommandLineParameter(new[] { argument });

            Assert.DoesNotContain(" ", argument);
            Assert.Equal(parameter.GamerGiftPath, read.GamerGiftPath);
            Assert.Equal(parameter.GamerGiftVersion, read.GamerGiftVersion);
            Assert.Equal(parameter.UpdateContent, read.UpdateContent);
            Assert.Equal("client", read.StartUpBy);
        }

        [Fact]
        public void UpdaterParameterIsNullForNoArgumentBadBase64OrBadJson()
        {
            Assert.Null(UpdaterStartupParameter.FromCommandLineParameter(new string[0]));
            Assert.Null(UpdaterStartupParameter.FromCommandLineParameter(new[] { "not base64!" }));
            // This Base64 decodes, but to the text [1, which is not valid JSON, so the case gets
            // past decoding and must still give null.
            Assert.Null(UpdaterStartupParameter.FromCommandLineParameter(new[] { Convert.ToBase64String(new byte[] { (byte)'[', (byte)'1' }) }));
        }

        [Fact]
        public void InstallFinishCheckerParameterRoundTripsAndPassesErrorsOn()
        {
            var parameter = new YiWanGameInstallFinishCheckerParameter
            {
                GameId = 3,
                GameName = "星际 远征",
                IconUrl = "http://127.0.0.1/icon.png",
                RunnerPath = @"D:\Games\runner.exe",
                YiWanGameId = "yw-3"
            };

            var read = YiWanGameInstallFinishCheckerParameter.FromCommandLineParameter(new[] { parameter.ToCommandLineParameter() });

            Assert.Equal(3, read.GameId);
            Assert.Equal(parameter.GameName, read.GameName);
            Assert.Equal(parameter.RunnerPath, read.RunnerPath);
            Assert.Equal("yw-3", read.YiWanGameId);
            // Unlike the updater parameter, bad input here throws: IndexOutOfRangeException for no
            // argument and FormatException for text that is not Base64.
            Assert.Throws<IndexOutOfRangeException>(() => YiWanGameInstallFinishCheckerParameter.FromCommandLineParameter(new string[0]));
            Assert.Throws<FormatException>(() => YiWanGameInstallFinishCheckerParameter.FromCommandLineParameter(new[] { "not base64!" }));
        }

        [Fact]
        public void LaunchedCheckerParameterRoundTrips()
        {
            // ExecuteMaximum is set to true rather than left at its default, so reading it back
            // shows that the flag is carried.
            var parameter = new YiWanGameLaunchedCheckerParameter { ExecuteMaximum = true, GameName = "星际远征", WindowTitle = "Star Trek - 1" };

            var read = YiWanGameLaunchedCheckerParameter.FromCommandLineParameter(new[] { parameter.ToCommandLineParameter() });

            Assert.True(read.ExecuteMaximum);
            Assert.Equal(parameter.GameName, read.GameName);
            Assert.Equal(parameter.WindowTitle, read.WindowTitle);
        }

        [Fact]
        public void MessageGoesThroughJsonWithItsCommandNumberAndNeverNullExtraData()
        {
            var message = new GamerGiftApplicationCommunicationMessage
            {
                Command = GamerGiftApplicationCommunicationMessageCommand.GameEscPressed,
                Message = "esc",
                TargetLoaderProcessId = 88
            };
            // ExtraData is written to before anything assigns it, so a new message is expected to
            // come with a dictionary already.
            message.ExtraData["GameId"] = "3";

            var json = JsonConvert.SerializeObject(message);
            var read = JsonConvert.DeserializeObject<GamerGiftApplicationCommunicationMessage>(json);
            // JSON null for ExtraData is expected to leave an empty dictionary, not null, and the
            // number 101 is expected to read as CloseToolBall.
            var bare = JsonConvert.DeserializeObject<GamerGiftApplicationCommunicationMessage>("{\"Command\":101,\"ExtraData\":null}");

            // The command goes out as its number, 306 for GameEscPressed, not as its name.
            Assert.Contains("\"Command\":306", json);
            Assert.Equal(GamerGiftApplicationCommunicationMessageCommand.GameEscPressed, read.Command);
            Assert.Equal("3", read.ExtraData["GameId"]);
            Assert.Equal(88, read.TargetLoaderProcessId);
            Assert.Equal(GamerGiftApplicationCommunicationMessageCommand.CloseToolBall, bare.Command);
            Assert.NotNull(bare.ExtraData);
            Assert.Empty(bare.ExtraData);
        }
    }
}
