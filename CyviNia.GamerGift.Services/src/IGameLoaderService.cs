/*
 * Declares one launch method for each game runtime (Flash, HTML5 and Unity3D). All three take the
 * same parameters and report success as an asynchronous boolean.
 */
using System.Threading.Tasks;

namespace CyviNia.GamerGift.Services
{
	public interface IGameLoaderService
	{

		/// <summary>
		/// runAsAdmin defaults to false and suitableSize defaults to null, so callers may leave out
		/// both; the same defaults apply to the two methods below.
		/// </summary>
		Task<bool> LaunchFlashGameAsync(string url, int gameId, string cookie, string gameName, string payUrl, bool runAsAdmin = false, string suitableSize = null);

		Task<bool> LaunchHtml5GameAsync(string url, int gameId, string cookie, string gameName, string payUrl, bool runAsAdmin = false, string suitableSize = null);

		Task<bool> LaunchUnity3DGameAsync(string url, int gameId, string cookie, string gameName, string payUrl, bool runAsAdmin = false, string suitableSize = null);
	}
}
