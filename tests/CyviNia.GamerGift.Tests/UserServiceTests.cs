/*
 * Tests the user service's register, login, guest login and information-completion calls against
 * the platform server started once by the shared server fixture. That server keeps its users for
 * the whole run, so each test uses its own account names. Outcomes are read from the status code:
 * 0 for success, -1 for an unknown account or user id, -2 for a wrong password and -3 for a taken
 * account.
 */
using System;
using System.Threading.Tasks;
using CyviNia.GamerGift.Services;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    /// <summary>
    /// Joins the collection defined with ServerFixture, so the server is running and Constants
    /// point at it before these tests, and they don't run in parallel with the collection's other
    /// tests.
    /// </summary>
    [Collection("server")]
    public class UserServiceTests
    {
        private readonly UserService _users = new UserService();

        [Fact]
        public async Task RegisterCreatesTheUserAndRefusesATakenAccount()
        {
            var result = await _users.RegisterAsync("register01", "Secret1", "r1@example.com", "注册者", new byte[] { 1, 2, 3 }, "reg-key-8a1c");
            // The same account again with different other fields gives -3 and no second user.
            var again = await _users.RegisterAsync("register01", "Other22", "r2@example.com", "另一个", null, "reg-key-8a1c");

            Assert.Equal(0, result.StatusCode);
            Assert.True(result.Result.Id > 0);
            Assert.Equal("注册者", result.Result.Nickname);
            Assert.EndsWith(result.Result.Id + ".png", result.Result.AvatarUrl);
            Assert.False(string.IsNullOrEmpty(result.Result.Cookie));
            Assert.Equal(-3, again.StatusCode);
            Assert.Null(again.Result);
            // The login test passes a null avatar and key without error, so this ArgumentException
            // comes from the other arguments.
            await Assert.ThrowsAsync<ArgumentException>(() => _users.RegisterAsync("register02", "Secret1", "r2@example.com", "匿名玩家", null, null));
        }

        [Fact]
        public async Task LoginFindsTheRegisteredUserAndRefusesAWrongPassword()
        {
            var registered = await _users.RegisterAsync("login01", "Secret1", "l1@example.com", "登录者", null, null);

            var result = await _users.LoginAsync("login01", "Secret1");
            var wrong = await _users.LoginAsync("login01", "Secret2");
            var unknown = await _users.LoginAsync("nobody01", "Secret1");

            Assert.Equal(0, result.StatusCode);
            Assert.Equal(registered.Result.Id, result.Result.Id);
            Assert.Equal("登录者", result.Result.Nickname);
            Assert.Equal(-2, wrong.StatusCode);
            Assert.Null(wrong.Result);
            Assert.Equal(-1, unknown.StatusCode);
        }

        [Fact]
        public async Task LoginChecksForNullAndEmptyAccountAndPassword()
        {
            // Null arguments raise ArgumentNullException, while empty ones raise
            // ArgumentException.
            await Assert.ThrowsAsync<ArgumentNullException>(() => _users.LoginAsync(null, "Secret1"));
            await Assert.ThrowsAsync<ArgumentNullException>(() => _users.LoginAsync("login01", null));
            await Assert.ThrowsAsync<ArgumentException>(() => _users.LoginAsync("", "Secret1"));
            await Assert.ThrowsAsync<ArgumentException>(() => _users.LoginAsync("login01", ""));
        }

        [Fact]
        public async Task GuestLoginsFromThisMachineGiveTheSameUser()
        {
            var first = await _users.FastLoginAsync(null, "reg-key-8a1c");
            // The same key with a different avatar, or none, returns the same guest user.
            var second = await _users.FastLoginAsync(new byte[] { 9 }, "reg-key-8a1c");

            Assert.Equal(0, first.StatusCode);
            Assert.Equal("匿名", first.Result.Nickname);
            Assert.Equal(first.Result.Id, second.Result.Id);
        }

        [Fact]
        public async Task ComplementInformationTurnsAUserIntoAnAccountThatLogsIn()
        {
            var user = (await _users.RegisterAsync("complement01", "Secret1", "c1@example.com", "旧昵称", null, null)).Result;

            var result = await _users.ComplementInformationAsync(user.Id, "complement02", "Secret3", "c2@example.com", "新昵称", null, "reg-key-8a1c");
            var login = await _users.LoginAsync("complement02", "Secret3");
            // 999999 is an id the test expects no user to have, so the server answers -1.
            var unknown = await _users.ComplementInformationAsync(999999, "complement03", "Secret3", "c3@example.com", "无人", null, null);

            Assert.Equal(0, result.StatusCode);
            Assert.Equal(user.Id, result.Result.Id);
            Assert.Equal("新昵称", result.Result.Nickname);
            Assert.Equal(user.Id, login.Result.Id);
            Assert.Equal(-1, unknown.StatusCode);
        }
    }
}
