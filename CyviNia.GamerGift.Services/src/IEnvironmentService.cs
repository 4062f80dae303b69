/*
 * Exposes the command-line arguments through an interface that returns a string array.
 */
namespace CyviNia.GamerGift.Services
{
	public interface IEnvironmentService
	{

		string[] GetCommandLineArguments();
	}
}
