/*
 * Drives one GameService through the calls in order, each step feeding the next: the register key
 * from the OEM settings goes into the guest log-in, whose user Id goes to the server list, the
 * start and the user's games, and the first search hit's Id goes to the detail, server and start
 * calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CyviNia.GamerGift.Models.Request;
using CyviNia.GamerGift.Services;

namespace CyviNia.GamerGift.Example
{
    /// <summary>
    /// What a caller does: a guest log-in, the game list, a search (the first argument), the first
    /// match's details and servers, a start on its newest server and the user's games.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Wait blocks until the run ends, so a failed call surfaces wrapped in an
        /// AggregateException; with no argument the search word is 星.
        /// </summary>
        public static void Main(string[] args) => RunAsync(args.Length > 0 ? args[0] : "星").Wait();

        private static async Task RunAsync(string word)
        {
            var games = new GameService();
            var registerKey = await games.GetRegisterKeyAsync();
            var user = (await new UserService().FastLoginAsync(null, registerKey.Result)).Result;
            Console.WriteLine($"Guest user {user.Id}: {user.Nickname}");

            var list = await games.GetGameListAsync(new GetGameListSetting());
            Console.WriteLine("Games: " + string.Join(", ", list.Result.Select(g => $"{g.Id} {g.Name}")));

            var found = (await games.SearchGamesAsync(word)).Result.ToList();
            Console.WriteLine($"Search \"{word}\": " + string.Join(", ", found.Select(g => g.Name)));
            // An empty search ends the run, because every later step needs found[0].
            if (found.Count == 0)
            {
                return;
            }

            var game = (await games.GetGameInfoAsync(found[0].Id)).Result;
            // Integer division floors the byte size, so 537395200 bytes prints as 512 MB.
            Console.WriteLine($"Details: {game.Name} {game.Version}, {game.GameSize / 1024 / 1024} MB, {string.Join("/", game.Languages)}, {game.SupportOperationMode}, created {game.CreateTime:yyyy-MM-dd}");

            var servers = (await games.GetGameServersAsync(found[0].Id, user.Id)).AllServers;
            Console.WriteLine("Servers: " + string.Join(", ", servers.Select(s => $"{s.Id} {s.Name} ({s.OpenDate:yyyy-MM-dd})")));

            // Starts on servers[0]; when the game has no servers, the overload without a server Id
            // is used.
            var start = servers.Count > 0
                ? await games.StartGameAsync(found[0].Id, servers[0].Id, user.Id)
                : await games.StartGameAsync(found[0].Id, user.Id);
            Console.WriteLine($"Start {game.Name}: status {start.StatusCode}");

            var mine = await games.GetMyGameListAsync(user.Id);
            Console.WriteLine("My games: " + string.Join(", ", mine.Result.Select(g => $"{g.Name} (last played {g.LastPlayTime:yyyy-MM-dd HH:mm:ss})")));
        }
    }
}
