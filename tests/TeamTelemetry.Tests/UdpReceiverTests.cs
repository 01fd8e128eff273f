/*
 * Starts a UdpReceiver, sends it one datagram over loopback from a UdpClient, and checks that the
 * callback hands on the same bytes.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using TeamTelemetry_F1_2021.src.networking;
using Xunit;

namespace TeamTelemetry.Tests
{
    public class UdpReceiverTests
    {
        [Fact]
        public void HandsOnADatagramUnchanged()
        {
            var received = new BlockingCollection<byte[]>();
            // received.Add is the callback, so each datagram lands in a queue the test thread can
            // wait on.
            using (var receiver = new UdpReceiver(0, received.Add))
            using (var sender = new UdpClient())
            {
                receiver.Start();
                byte[] packet = { 0xE5, 0x07, 1, 3, 1, 6, 42, 0, 0, 0, 0, 0, 0, 0, 255 };
                sender.Send(packet, packet.Length, "127.0.0.1", receiver.Port);

                // Waits at most 5000 ms, so a lost datagram fails the test instead of hanging it.
                Assert.True(received.TryTake(out byte[] got, 5000));
                Assert.Equal(packet, got);
            }
        }
    }
}
