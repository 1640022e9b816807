/*
 * Checks WinNetworkCtrl's address lookup, both for a literal address and a resolved host name, and
 * its MAC address choice against the interfaces .NET reports.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using RenteLio.Network.WinNetworkCtrl;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class WinNetworkCtrlTests
    {
        [Fact]
        public void AddressOfALiteralAndOfAHostName()
        {
            WinNetworkCtrl network = new WinNetworkCtrl();
            Assert.Equal("127.0.0.1", network.GetIpAdress("127.0.0.1"));

            string address = null;
            // "localhost" resolves without any dialog. The result may be an IPv4 or IPv6 form, so
            // only loopback is checked.
            Assert.Empty(AppFixture.CloseDialogs(() => address = network.GetIpAdress("localhost")));
            Assert.True(IPAddress.IsLoopback(IPAddress.Parse(address)));
        }

        [Fact]
        public void MacAddressOfTheFirstInterfaceThatIsNotLoopback()
        {
            // The expected value is the physical address of the first interface that is not
            // loopback, or null when there is none.
            NetworkInterface first = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            Assert.Equal(first == null ? null : first.GetPhysicalAddress().ToString(), new WinNetworkCtrl().GetMacAddress());
        }
    }
}
