/*
 * Declares a file picker that returns the chosen image's contents as bytes.
 */
namespace CyviNia.GamerGift.Services
{
	public interface ISelectFileService
	{

		byte[] SelectImageFile();
	}
}
