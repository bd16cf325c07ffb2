/*
 * Checks mail settings by speaking SMTP directly over a TCP connection: connect, wrap the stream
 * in TLS on port 465, greet, upgrade with STARTTLS where offered, log in, offer the sender
 * address, and quit. Each step goes through Reply, which sends one command line and reads the
 * server's whole reply, throwing when its status code differs; the caller catches that, together
 * with network and TLS failures, and reports it in a message box.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace SystemShared
{
    public static partial class SystemMethods
    {
        /// <summary>
        /// Signs in to the mail server at host and port with the login (over TLS on port 465, or when
        /// the server offers STARTTLS), has the return address accepted as a sender, and tells the
        /// user whether it worked.
        /// </summary>
        public static void VerifyEmailSettings(string returnEmail, string host, string login, string password, int port)
        {
            try
            {
                // A read or write that stalls for 15 seconds (15000 ms) fails with an IOException,
                // which the catch reports.
                using (var client = new TcpClient(host, port) { ReceiveTimeout = 15000, SendTimeout = 15000 })
                {
                    Stream stream = client.GetStream();
                    // Port 465 expects TLS from the first byte, so the stream is wrapped before
                    // the greeting is read.
                    if (port == 465) stream = Secure(stream, host);
                    Reply(stream, null, "220");
                    // The EHLO reply holds every extension line, so Contains finds STARTTLS on any
                    // of them.
                    if (Reply(stream, "EHLO " + Environment.MachineName, "250").Contains("STARTTLS") && port != 465)
                    {
                        Reply(stream, "STARTTLS", "220");
                        stream = Secure(stream, host);
                        // Greets again because the server discards what it announced before the
                        // TLS upgrade.
                        Reply(stream, "EHLO " + Environment.MachineName, "250");
                    }
                    if (!string.IsNullOrEmpty(login))
                    {
                        Reply(stream, "AUTH LOGIN", "334");
                        Reply(stream, Convert.ToBase64String(Encoding.UTF8.GetBytes(login)), "334");
                        Reply(stream, Convert.ToBase64String(Encoding.UTF8.GetBytes(password ?? "")), "235");
                    }
                    Reply(stream, "MAIL FROM:<" + returnEmail + ">", "250");
                    Reply(stream, "QUIT", "221");
                }
                MessageBox.Show("Email settings verified.", "Verify Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is InvalidOperationException || ex is System.Security.Authentication.AuthenticationException)
            {
                MessageBox.Show("Email settings could not be verified: " + ex.Message, "Verify Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        static Stream Secure(Stream stream, string host)
        {
            var ssl = new SslStream(stream);
            ssl.AuthenticateAsClient(host);
            return ssl;
        }

        /// <summary>Sends the command (if any) and reads the reply; throws unless it starts with the expected code.</summary>
        static string Reply(Stream stream, string command, string expected)
        {
            if (command != null)
            {
                var bytes = Encoding.UTF8.GetBytes(command + "\r\n");
                stream.Write(bytes, 0, bytes.Length);
            }
            var reply = new StringBuilder();
            string line;
            do
            {
                var read = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) >= 0 && b != '\n') read.Append((char)b);
                line = read.ToString().TrimEnd('\r');
                reply.AppendLine(line);
                if (b < 0) break;
            } while (line.Length > 3 && line[3] == '-');
            if (!line.StartsWith(expected)) throw new InvalidOperationException(line.Length > 0 ? line : "The server closed the connection.");
            return reply.ToString();
        }
    }
}
