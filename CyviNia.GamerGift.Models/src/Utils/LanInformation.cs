using System.Linq;
using System.Net.NetworkInformation;

namespace CyviNia.GamerGift.Utils
{
    public static class LanInformation
    {
        /// <summary>
        /// The physical address of the first network interface that is up and not loopback, as
        /// PhysicalAddress.ToString() writes it; null when there is none.
        /// </summary>
        public static string GetMacAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ?.GetPhysicalAddress().ToString();
        }
    }
}
