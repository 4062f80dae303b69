/*
 * Runs GameService against the stub platform server shared through the "server" collection fixture
 * and checks statuses, parsed models, argument checks and what comes from cache. xUnit runs one
 * collection's tests one at a time, which lets tests repoint Constants.ServerAddress, clear
 * GameService.ClientLaunchCache or change PayStatus; each restores the value in finally. The
 * server keeps its users and plays for its whole life, so the play tests use their own user Ids,
 * 501 to 503.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CyviNia.GamerGift.Models;
using CyviNia.GamerGift.Models.Request;
using CyviNia.GamerGift.Services;
using CyviNia.GamerGift.Stubs;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    [Collection("server")]
    public class GameServiceTests
    {
        private readonly ServerFixture _fixture;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own GameService, but
        /// ClientLaunchCache is static and outlives it.
        /// </summary>
        private readonly GameService _games = new GameService();

        public GameServiceTests(ServerFixture fixture) => _fixture = fixture;

        [Fact]
        public async Task CheckUpdateReadsTheServersVersionsAndSeesANewerClient()
        {
            var result = await _games.CheckUpdateAsync();

            Assert.Equal(0, result.StatusCode);
            Assert.Equal(new Version(99, 1, 0, 0), result.ServerClientVersion);
            Assert.Equal(new Version(3, 2, 0, 0), result.ServerGameEngineVersion);
            Assert.EndsWith("GamerGift-99.1.0.0.exe", result.ClientUpdateLink);
            Assert.True(result.HasUpdate);
        }

        [Fact]
        public async Task PayStatusIsFalseWhileUnpaidAndTrueOnlyOnceTheTestSetsItPaid()
        {
            // The cache is cleared first so that the OEM configuration, which carries PayStatus,
            // is fetched now and not left over from an earlier test.
            GameService.ClientLaunchCache.Clear();
            Assert.False(await _games.CheckPayStatusAsync());
            try
            {
                _fixture.Server.PayStatus = 0;
                // Still expected false after the server turns paid, because this read is served
                // from the cached configuration; the 0 reaches the service only once the cache is
                // cleared.
                Assert.False(await _games.CheckPayStatusAsync());

                GameService.ClientLaunchCache.Clear();
                Assert.True(await _games.CheckPayStatusAsync());
            }
            finally
            {
                _fixture.Server.PayStatus = 1;
                GameService.ClientLaunchCache.Clear();
            }
        }

        [Fact]
        public async Task OemConfigurationComesFromOneCachedRequest()
        {
            GameService.ClientLaunchCache.Clear();

            var analyticsKey = await _games.GetAnalyticsKeyAsync();
            var brandName = await _games.GetOemBrandNameAsync();
            var channelId = await _games.GetOemChannelIdIn360Async();
            var registerKey = await _games.GetRegisterKeyAsync();
            var guestLogin = await _games.GetGuestLoginUseableAsync();
            var tags = await _games.GetGameTagListAsync();
            var posters = await _games.GetPostersAsync();

            // Seven reads but one cache entry is expected, because all seven values come from the
            // same OEM configuration request.
            Assert.Single(GameService.ClientLaunchCache);
            Assert.Equal("td-room-4096", analyticsKey.Result);
            Assert.Equal("荞麦游戏", brandName.Result);
            Assert.Equal("channel-360-17", channelId.Result);
            Assert.Equal("reg-key-8a1c", registerKey.Result);
            Assert.Equal(1, guestLogin.GuestLoginUseable);
            Assert.Equal(new[] { "角色扮演", "策略", "休闲" }, tags.Result.Select(t => t.Name));
            Assert.Equal(PosterType.Main, posters.Result.First().Type);
            Assert.Equal(PosterType.Sub, posters.Result.Last().Type);
            Assert.Equal("限时活动", posters.Result.Last().Text);
            Assert.All(new ResultBase[] { analyticsKey, brandName, channelId, registerKey, guestLogin, tags, posters }, r => Assert.Equal(0, r.StatusCode));
        }

        [Fact]
        public async Task AnErrorAnswerToTheOemConfigurationIsAskedAgainOnTheNextRead()
        {
            // A second server on a free port, listening only under platform/. With ServerAddress
            // at the bare root, the request misses that prefix and the test expects status -4. The
            // next read, under platform/, must reach the server and succeed, so the failed answer
            // must not have been cached.
            var root = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";
            GameService.ClientLaunchCache.Clear();
            using (var server = new PlatformServer(root + "platform/"))
            {
                server.Start();
                try
                {
                    Constants.ServerAddress = root;
                    Assert.Equal(-4, (await _games.GetRegisterKeyAsync()).StatusCode);

                    Constants.ServerAddress = root + "platform/";
                    Assert.Equal("reg-key-8a1c", (await _games.GetRegisterKeyAsync()).Result);
                }
                finally
                {
                    Constants.ServerAddress = _fixture.Address;
                    GameService.ClientLaunchCache.Clear();
                }
            }
        }

        [Fact]
        public async Task GameListFollowsTheSettingAndSearchFindsByName()
        {
            var all = await _games.GetGameListAsync(new GetGameListSetting());
            // Label 1 ordered by heat, highest first, is expected to give only games 1 and 3, with
            // game 1 first at heat 870.
            var roleplaying = await _games.GetGameListAsync(new GetGameListSetting { LabelIds = new[] { 1 }.ToList(), OrderBy = GameListOrderBy.HeatDescending });
            var found = await _games.SearchGamesAsync("星");

            Assert.Equal(0, all.StatusCode);
            Assert.Equal(new[] { 3, 4, 1, 2 }, all.Result.Select(g => g.Id));
            Assert.Equal(new[] { 1, 3 }, roleplaying.Result.Select(g => g.Id));
            Assert.Equal("编辑推荐", roleplaying.Result.First().Recommendation);
            Assert.Equal(870, roleplaying.Result.First().Heat);
            Assert.Equal(new[] { "星际远征", "星星消除" }, found.Result.Select(g => g.Name));
        }

        [Fact]
        public async Task ARepeatedGameListSettingIsAnsweredFromTheCache()
        {
            var setting = new GetGameListSetting { OrderBy = GameListOrderBy.Heat };
            var first = await _games.GetGameListAsync(setting);
            try
            {
                // Nothing listens on the fresh port. A new setting with equal values must still be
                // answered from the cache, so the cache goes by value, while a different OrderBy
                // needs a request and fails with HttpRequestException.
                Constants.ServerAddress = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";

                var again = await _games.GetGameListAsync(new GetGameListSetting { OrderBy = GameListOrderBy.Heat });

                Assert.Equal(first.Result.Select(g => g.Id), again.Result.Select(g => g.Id));
                await Assert.ThrowsAsync<HttpRequestException>(() => _games.GetGameListAsync(new GetGameListSetting { OrderBy = GameListOrderBy.CreateTime }));
            }
            finally
            {
                Constants.ServerAddress = _fixture.Address;
            }
        }

        [Fact]
        public async Task GameInfoGoesThroughEveryConverter()
        {
            var result = await _games.GetGameInfoAsync(1);
            var game = result.Result;

            Assert.Equal(0, result.StatusCode);
            Assert.Equal("星际远征", game.Name);
            Assert.Equal(new DateTime(2025, 3, 1, 10, 20, 30), game.CreateTime);
            Assert.Equal(new DateTime(2026, 11, 2, 8, 0, 0), game.UpdateTime);
            // 537395200 is 512.5 × 1024 × 1024, which MbStringToBytesLengthConverter gives for a
            // size text of 512.5.
            Assert.Equal(537395200L, game.GameSize);
            Assert.Equal(new[] { "zh-CN", "en-US" }, game.Languages);
            Assert.Equal(2, game.Photos.Length);
            Assert.True(game.NeedDownload);
            Assert.True(game.RequiredAdminPermission);
            Assert.Equal(OperationMode.MouseKey | OperationMode.Touch, game.SupportOperationMode);
            Assert.Equal("1280x720", game.SuitableSize);
            Assert.Equal("yw-1001", game.YiWanGameId);
            Assert.Equal("1", game.Tags.Single().Id);
        }

        [Fact]
        public async Task AnAnswerWithoutItsPartGivesStatusMinusFourAndNoResult()
        {
            // Game 999 is not in the catalogue, so the stub answers response_Status -1 with no
            // gameInfo; the test expects -4 in its place and a null Result.
            var result = await _games.GetGameInfoAsync(999);

            Assert.Equal(-4, result.StatusCode);
            Assert.Null(result.Result);
        }

        [Fact]
        public async Task GameArgumentsAreCheckedBeforeAnyRequest()
        {
            // Zero game Ids and negative user Ids are refused, while user Id 0 is accepted, as the
            // stranger read in a later test shows. StartGameAsync is expected to throw at the call
            // itself, before any Task exists, so it is not awaited.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.GetGameInfoAsync(0));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.GetGameServersAsync(0, 1));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.GetGameServersAsync(1, -1));
            Assert.Throws<ArgumentOutOfRangeException>(() => { _ = _games.StartGameAsync(0, 1); });
            Assert.Throws<ArgumentOutOfRangeException>(() => { _ = _games.StartGameAsync(1, -1); });
            Assert.Throws<ArgumentOutOfRangeException>(() => { _ = _games.StartGameAsync(0, 101, 1); });
            Assert.Throws<ArgumentOutOfRangeException>(() => { _ = _games.StartGameAsync(1, -1, 1); });
            Assert.Throws<ArgumentOutOfRangeException>(() => { _ = _games.StartGameAsync(1, 101, -1); });
        }

        [Fact]
        public async Task ServersComeNewestFirstWithTheUsersOwn()
        {
            await _games.StartGameAsync(1, 102, 501);

            var result = await _games.GetGameServersAsync(1, 501);
            var stranger = await _games.GetGameServersAsync(1, 0);

            Assert.Equal(new long[] { 103, 102, 101 }, result.AllServers.Select(s => s.Id));
            Assert.Equal(new DateTime(2026, 10, 1, 10, 0, 0), result.AllServers.First().OpenDate);
            Assert.Equal(102, result.PlayedServers.Single().Id);
            Assert.Empty(stranger.PlayedServers);
        }

        [Fact]
        public async Task BothStartGameOverloadsReachTheServer()
        {
            var withServer = await _games.StartGameAsync(3, 301, 502);
            // Game 2 is started without a server Id, so no played server is expected for it,
            // unlike game 3 on server 301; game 999 gets the stub's -1 refusal.
            var withoutServer = await _games.StartGameAsync(2, 502);
            var unknown = await _games.StartGameAsync(999, 502);

            Assert.Equal(0, withServer.StatusCode);
            Assert.Equal(0, withoutServer.StatusCode);
            Assert.Equal(-1, unknown.StatusCode);
            Assert.Equal(301, (await _games.GetGameServersAsync(3, 502)).PlayedServers.Single().Id);
            Assert.Empty((await _games.GetGameServersAsync(2, 502)).PlayedServers);
        }

        [Fact]
        public async Task MyGamesListsTheStartedGamesLatestFirstAndFallsBackToOemTxt()
        {
            await _games.StartGameAsync(4, 503);
            // The pause gives game 4's play an earlier time than game 3's, so the expected order
            // 3, 4 does not rest on a tie of clock readings.
            await Task.Delay(20);
            await _games.StartGameAsync(3, 302, 503);

            var result = await _games.GetMyGameListAsync(503);

            Assert.Equal(0, result.StatusCode);
            Assert.Equal(new[] { 3, 4 }, result.Result.Select(g => g.Id));
            // The stub fills each entry's GameUrl from the catalogue's PlayUrl, and the service is
            // expected to expose it as Url.
            Assert.Equal("https://play.example/3", result.Result.First().Url);
            Assert.True(result.Result.Last().RequiredAdminPermission);
            // The stub's entries for the user's games carry no SuitableSize, so it is expected to
            // be null.
            Assert.Null(result.Result.Last().SuitableSize);
            // The stub writes the play time as yyyy-MM-dd HH:mm:ss, dropping fractions of a
            // second; a minute's margin covers that and the run time.
            Assert.True(DateTime.Now - result.Result.First().LastPlayTime < TimeSpan.FromMinutes(1));

            var oemKey = Constants.OemKey;
            try
            {
                // With OemKey unset, the service is expected to read oem.txt in the working
                // directory: a missing file gives FileNotFoundException, and with the file present
                // the same two games come back. The stub never checks the key.
                Constants.OemKey = null;
                File.Delete("oem.txt");
                await Assert.ThrowsAsync<FileNotFoundException>(() => _games.GetMyGameListAsync(503));

                File.WriteAllText("oem.txt", "file-oem-key");
                Assert.Equal(2, (await _games.GetMyGameListAsync(503)).Result.Count());
            }
            finally
            {
                Constants.OemKey = oemKey;
                File.Delete("oem.txt");
            }
        }

        [Fact]
        public async Task PushNotificationIsRead()
        {
            var result = await _games.GetPushNotificationAsync();

            Assert.Equal(0, result.StatusCode);
            Assert.Equal(7, result.Result.Id);
            Assert.Equal(3, result.Result.GameId);
            Assert.Equal("三国策新服今晚开启", result.Result.Content);
        }

        [Fact]
        public async Task FeedbackArrivesAtTheServerWithTheMachinesModelAndMaker()
        {
            // CanNotOpen is expected to arrive as 1 and the game Id as the text "3". Property()
            // checks only that Model and Manufacturers are present, so they may be null, as the
            // System.Management stub gives without DMI files.
            var result = await _games.FeedbackAsync(FeedbackType.CanNotOpen, "打不开游戏", 3, 504, "f1@example.com");

            var arrived = _fixture.Server.Feedbacks.Last();
            Assert.Equal(0, result.StatusCode);
            Assert.Equal(1, (int)arrived["FeedBackType"]);
            Assert.Equal("打不开游戏", (string)arrived["Content"]);
            Assert.Equal("3", (string)arrived["GameId"]);
            Assert.Equal(504, (int)arrived["UserId"]);
            Assert.Equal("f1@example.com", (string)arrived["Email"]);
            Assert.NotNull(arrived.Property("Model"));
            Assert.NotNull(arrived.Property("Manufacturers"));
        }

        [Fact]
        public async Task FeedbackArgumentsAreChecked()
        {
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.FeedbackAsync(FeedbackType.None, "内容", 3, 1, null));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.FeedbackAsync((FeedbackType)9, "内容", 3, 1, null));
            // This call also passes game Id 0, and ThrowsAsync wants the exact type, not the
            // derived ArgumentOutOfRangeException, so blank content must be refused before the
            // game Id is checked.
            await Assert.ThrowsAsync<ArgumentException>(() => _games.FeedbackAsync(FeedbackType.Other, " ", 0, 1, null));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.FeedbackAsync(FeedbackType.Copyright, "内容", 0, 1, null));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => _games.FeedbackAsync(FeedbackType.Other, "内容", 0, -1, null));
        }
    }
}
