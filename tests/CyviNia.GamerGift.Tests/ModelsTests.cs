/*
 * Checks how the models map to and from the server's JSON with Json.NET: flag filters written as
 * id arrays, the data-annotation rules on registration info, the serialized registration request,
 * and the converters that read the server's loose forms of dates, sizes, booleans, lists and flags
 * into GameInfo, MyGameTile and GameServerInfo. The validation cases share a helper that reports
 * the failing member names and a factory for a user that passes every rule, which each case copies
 * and then breaks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CyviNia.GamerGift.Models;
using CyviNia.GamerGift.Models.JsonConverters;
using CyviNia.GamerGift.Models.Request;
using Newtonsoft.Json;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void FilterConvertersWriteTheFlagsAsTheServersIdList()
        {
            var types = GameTypeFilter.WebGame | GameTypeFilter.HololensGame | GameTypeFilter.VirtualRealityGame;

            // The three flags are expected as ids 1, 3 and 4 in ascending order, None as an empty
            // array, and the Chinese language flag as id 0.
            Assert.Equal("[1,3,4]", JsonConvert.SerializeObject(types, new GameTypeFilterConverter()));
            Assert.Equal("[]", JsonConvert.SerializeObject(GameTypeFilter.None, new GameTypeFilterConverter()));
            Assert.Equal("[0]", JsonConvert.SerializeObject(GameLanguageFilter.Chinese, new GameLanguageFilterConverter()));
        }

        private static List<string> Invalid(RegisterUserInfo info)
        {
            var results = new List<ValidationResult>();
            // Passing true validates every property attribute; without it only Required would be
            // checked and the format rules would never report.
            Validator.TryValidateObject(info, new ValidationContext(info), results, true);
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        private static RegisterUserInfo ValidUser() => new RegisterUserInfo
        {
            Account = "player01",
            Password = "Secret1",
            Email = "player01@example.com",
            Nickname = "玩家一号"
        };

        [Fact]
        public void RegistrationRulesCheckAccountPasswordEmailAndNickname()
        {
            Assert.Empty(Invalid(ValidUser()));

            var user = ValidUser();
            // Four faults at once: the lowercase account passes, so the capital letter alone fails
            // it; also a three-letter password, an email without an at sign, and a 13-character
            // nickname where the 4-character one passes.
            user.Account = "Player01";
            user.Password = "abc";
            user.Email = "player01-at-example";
            user.Nickname = "一二三四五六七八九十壹贰叁";
            Assert.Equal(new[] { "Account", "Email", "Nickname", "Password" }, Invalid(user).OrderBy(n => n));

            user = ValidUser();
            user.Account = "p1";
            user.Password = "has space";
            Assert.Equal(new[] { "Account", "Password" }, Invalid(user).OrderBy(n => n));

            user = new RegisterUserInfo();
            Assert.Equal(new[] { "Account", "Email", "Nickname", "Password" }, Invalid(user).OrderBy(n => n));
        }

        [Fact]
        public void RegistrationRequestCarriesTheMd5OfThePasswordAndTheAvatarAsNumbers()
        {
            var user = ValidUser();
            // Json.NET writes a byte array as base64 text by default, so the number array expected
            // below shows that Avatar is written in its own form; an unset avatar stays a JSON
            // null.
            user.Avatar = new byte[] { 0, 127, 255 };

            var json = JsonConvert.SerializeObject(user);
            var withoutAvatar = JsonConvert.SerializeObject(ValidUser());

            Assert.Contains("\"Avatar\":[0,127,255]", json);
            Assert.Contains("\"Avatar\":null", withoutAvatar);
            // The password goes out as a 32-digit hex digest, and the plain text must appear
            // nowhere in the JSON.
            Assert.Contains("\"Password\":\"d69259dd07e2c813ba00bdec0a9815bd\"", json);
            Assert.DoesNotContain("Secret1", json);
        }

        [Fact]
        public void ConvertersReadTheServersFormsIntoGameInfo()
        {
            const string json = @"{
                ""GameName"": ""星际远征"", ""CreatTime"": ""2025-03-01 10:20:30"", ""UpdateTime"": """",
                ""GameSize"": ""12.5"", ""Languages"": ""zh-CN,,en-US"", ""Pics"": null,
                ""NeedDownload"": 2, ""RequiredAdminPermission"": ""TRUE"", ""DPI"": """",
                ""OperationModes"": ""MouseKey,Touch"", ""GameLabels"": [{""LabelId"": ""7"", ""LabelName"": ""RPG""}]
            }";

            var game = JsonConvert.DeserializeObject<GameInfo>(json);

            Assert.Equal(new DateTime(2025, 3, 1, 10, 20, 30), game.CreateTime);
            Assert.Equal(default(DateTime), game.UpdateTime);
            // 12.5 × 1024 × 1024 = 13107200, so the size text is read as a count of 1024×1024-byte
            // units.
            Assert.Equal(13107200L, game.GameSize);
            // The empty entry between the two commas is dropped, not kept as an empty string.
            Assert.Equal(new[] { "zh-CN", "en-US" }, game.Languages);
            Assert.Null(game.Photos);
            Assert.True(game.NeedDownload);
            Assert.True(game.RequiredAdminPermission);
            Assert.Null(game.SuitableSize);
            Assert.Equal(OperationMode.MouseKey | OperationMode.Touch, game.SupportOperationMode);
            Assert.Equal("RPG", game.Tags.Single().Name);

            // A null size reads as 0, the number 0 as false, and a null time as the default
            // DateTime.
            game = JsonConvert.DeserializeObject<GameInfo>(@"{""GameSize"": null, ""NeedDownload"": 0, ""RequiredAdminPermission"": 0, ""CreatTime"": null, ""OperationModes"": ""VirtualKey""}");
            Assert.Equal(OperationMode.VirtualKey, game.SupportOperationMode);
            Assert.Equal(0L, game.GameSize);
            Assert.False(game.NeedDownload);
            Assert.False(game.RequiredAdminPermission);
            Assert.Equal(default(DateTime), game.CreateTime);
        }

        [Fact]
        public void ConvertersReadTheServersFormsIntoMyGameTileAndGameServerInfo()
        {
            // GgameId is the key as the server spells it; the four permission forms show that 1
            // and true read as true while the text yes and null fall back to false.
            var tiles = JsonConvert.DeserializeObject<MyGameTile[]>(@"[
                {""GgameId"": 3, ""LastPlayTime"": ""2026-12-01 08:00:05"", ""RequiredAdminPermission"": 1, ""DPI"": ""0""},
                {""GgameId"": 4, ""RequiredAdminPermission"": true},
                {""GgameId"": 5, ""RequiredAdminPermission"": ""yes""},
                {""GgameId"": 6, ""RequiredAdminPermission"": null}]");
            // 9000000001 is above int.MaxValue (2147483647), so Id must hold a long for this to
            // read.
            var server = JsonConvert.DeserializeObject<GameServerInfo>(@"{""ServerId"": 9000000001, ""ServerStartDate"": ""2026-01-31 23:59:59""}");

            Assert.Equal(new DateTime(2026, 12, 1, 8, 0, 5), tiles[0].LastPlayTime);
            Assert.Equal(new[] { true, true, false, false }, tiles.Select(t => t.RequiredAdminPermission));
            Assert.Null(tiles[0].SuitableSize);
            Assert.Equal(default(DateTime), tiles[1].LastPlayTime);
            Assert.Equal(9000000001L, server.Id);
            Assert.Equal(new DateTime(2026, 1, 31, 23, 59, 59), server.OpenDate);
        }
    }
}
