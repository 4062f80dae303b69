/*
 * Declares the asynchronous account operations: login, registration, fast login and completing a
 * user's details. Each one yields a ResultBase that carries UserInfo.
 */
using CyviNia.GamerGift.Models;
using System.Threading.Tasks;

namespace CyviNia.GamerGift.Services
{
	public interface IUserService
	{

		/// <summary>
		/// Unlike RegisterAsync, this takes an existing userId along with the account details.
		/// </summary>
		Task<ResultBase<UserInfo>> ComplementInformationAsync(long userId, string account, string password, string email, string nickName, byte[] avatar, string registerKey);

		/// <summary>
		/// Takes no account or password, only an avatar and a register key.
		/// </summary>
		Task<ResultBase<UserInfo>> FastLoginAsync(byte[] avatar, string registerKey);

		Task<ResultBase<UserInfo>> LoginAsync(string account, string password);

		Task<ResultBase<UserInfo>> RegisterAsync(string account, string password, string email, string nickName, byte[] avatar, string registerKey);
	}
}
