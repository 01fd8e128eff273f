/*
 * Binds the UDP port in the constructor. After Start, a background thread blocks on Receive and
 * passes each datagram's bytes to the callback. Dispose sets m_closed before closing the socket,
 * so the Receive that then fails ends the loop instead of being retried.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TeamTelemetry_F1_2021.src.networking
{
    // Receives the game's UDP telemetry on a background thread and hands each datagram on unchanged.
    public class UdpReceiver : IDisposable
    {
        public const int DefaultPort = 20777;

        private readonly UdpClient m_client;
        private readonly Action<byte[]> m_onPacket;
        private Thread m_thread;
        private volatile bool m_closed;

        public UdpReceiver(int port, Action<byte[]> onPacket)
        {
            // Binding happens here, so a port already in use throws a SocketException from the
            // constructor.
            m_client = new UdpClient(port);
            m_onPacket = onPacket;
        }

        public int Port
        {
            // With port 0 the system picks a free port; this reads back the port actually bound.
            get { return ((IPEndPoint)m_client.Client.LocalEndPoint).Port; }
        }

        public void Start()
        {
            m_thread = new Thread(ReceiveLoop) { IsBackground = true, Name = "UDP 2021 receiver" };
            m_thread.Start();
        }

        private void ReceiveLoop()
        {
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] bytes;
                try
                {
                    bytes = m_client.Receive(ref remote);
                }
                catch (SocketException)
                {
                    // Closed by Dispose, or an ICMP answer to an earlier send: stop only when closed.
                    if (m_closed) return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // The callback runs on the receiver thread, not the WPF UI thread, and the next
                // datagram is read only after it returns.
                m_onPacket(bytes);
            }
        }

        public void Dispose()
        {
            m_closed = true;
            m_client.Close();
        }
    }
}
