/*
 * Declares the asynchronous game-catalog operations: push notifications, update and pay checks,
 * feedback, game details, lists, search, servers, tags, posters, OEM values, register keys, and
 * starting or uninstalling games. Most results come wrapped in ResultBase, while a few return a
 * dedicated result type or a plain bool.
 */
using CyviNia.GamerGift.Models;
using CyviNia.GamerGift.Models.Request;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CyviNia.GamerGift.Services
{
	public interface IGameService
	{

		Task<ResultBase<PushNotification>> GetPushNotificationAsync();

		Task<bool> CheckPayStatusAsync();

		Task<CheckUpdateResult> CheckUpdateAsync();

		/// <summary>
		/// email is optional and defaults to null when left out.
		/// </summary>
		Task<ResultBase> FeedbackAsync(FeedbackType feedbackType, string feedbackContent, int gameId, long userId, string email = null);

		Task<ResultBase<string>> GetAnalyticsKeyAsync();

		Task<ResultBase<GameInfo>> GetGameInfoAsync(int gameId);

		Task<ResultBase<IEnumerable<GameTile>>> GetGameListAsync(GetGameListSetting setting);

		Task<ResultBase<IEnumerable<GameTile>>> SearchGamesAsync(string gameName);

		Task<GetGameServersResult> GetGameServersAsync(int gameId, long userId);

		Task<ResultBase<IEnumerable<GameTag>>> GetGameTagListAsync();

		Task<GetGuestLoginUseableResult> GetGuestLoginUseableAsync();

		Task<ResultBase<IEnumerable<MyGameTile>>> GetMyGameListAsync(long userId);

		Task<ResultBase<string>> GetOemBrandNameAsync();

		Task<ResultBase<string>> GetOemChannelIdIn360Async();

		Task<ResultBase<IEnumerable<Poster>>> GetPostersAsync();

		Task<ResultBase<string>> GetRegisterKeyAsync();

		/// <summary>
		/// This overload names a specific server; the overload below starts the game with only a
		/// game and a user.
		/// </summary>
		Task<ResultBase> StartGameAsync(int gameId, long serverId, long userId);

		Task<ResultBase> StartGameAsync(int gameId, long userId);

		Task<ResultBase> UninstallGameAsync(int gameId, long userId);
	}
}
