using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.Framework.Diagnostics;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Keeps one running instance of an application per user. The first instance creates a lock
    /// file named after the application and listens on a local (loopback) channel whose port it
    /// writes there; a later instance finds the file, connects, hands over its command line, and
    /// the first instance brings its main form to the front.
    /// </summary>
    public static class SingleInstanceProvider
    {
        private static readonly object SyncRoot = new object();
        private static TcpListener listener;
        private static string lockFile;
        private static Form switchTarget;

        /// <summary>
        /// Occurs in the running instance, on its main form's thread, when a later instance has
        /// handed over; the event data is the later instance's command line.
        /// </summary>
        public static event EventHandler<InstanceSwitchedEventArgs> InstanceSwitched;

        /// <summary>
        /// Reserves the instance with the given name, or hands over to the instance that holds it.
        /// </summary>
        /// <param name="applicationName">The name of the application instance.</param>
        /// <returns>True if this process now holds the instance; false if it has handed over to
        /// the running one and should end.</returns>
        /// <exception cref="ReserveApplicationInstanceException">The lock file cannot be written.</exception>
        /// <exception cref="SwitchToCurrentApplicationInstanceException">The running instance
        /// does not take the hand-over.</exception>
        public static bool ReserveApplicationInstance(string applicationName)
        {
            string path = GetLockFile(applicationName);
            for (int attempt = 0; attempt < 2; attempt++)
            {
                FileStream stream;
                try
                {
                    stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                }
                catch (IOException) when (File.Exists(path))
                {
                    int port = ReadPort(path);
                    if (port > 0 && HandOver(port))
                    {
                        return false;
                    }

                    // Nobody listens: the lock file is left from an instance that has ended.
                    File.Delete(path);
                    continue;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    throw new ReserveApplicationInstanceException(path, ex);
                }

                lock (SyncRoot)
                {
                    listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    lockFile = path;
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(((IPEndPoint)listener.LocalEndpoint).Port);
                    }
                }

                return true;
            }

            throw new ReserveApplicationInstanceException(path);
        }

        /// <summary>
        /// Releases the instance this process holds: stops listening and deletes the lock file.
        /// </summary>
        public static void ReleaseApplicationInstance()
        {
            lock (SyncRoot)
            {
                if (listener == null)
                {
                    return;
                }

                listener.Stop();
                listener = null;
                File.Delete(lockFile);
                lockFile = null;
                switchTarget = null;
            }
        }

        /// <summary>
        /// Starts taking hand-overs from later instances; each brings the given form to the front.
        /// </summary>
        /// <param name="mainForm">The main form.</param>
        public static void InitializeInstanceSwitching(Form mainForm)
        {
            TcpListener current;
            lock (SyncRoot)
            {
                current = listener;
                switchTarget = mainForm;
            }

            if (current == null)
            {
                return;
            }

            var thread = new Thread(() => AcceptHandOvers(current)) { IsBackground = true, Name = "SingleInstanceProvider" };
            thread.Start();
        }

        private static string GetLockFile(string applicationName)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.UserName + "|" + applicationName));
                return Path.Combine(Path.GetTempPath(), "instance-" + BitConverter.ToString(hash).Replace("-", String.Empty) + ".lock");
            }
        }

        private static int ReadPort(string path)
        {
            int port;
            return int.TryParse(File.ReadAllText(path).Trim(), out port) ? port : 0;
        }

        private static bool HandOver(int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    client.Connect(IPAddress.Loopback, port);
                }
                catch (SocketException)
                {
                    return false;
                }

                try
                {
                    using (NetworkStream stream = client.GetStream())
                    using (var writer = new StreamWriter(stream, Encoding.UTF8))
                    using (var reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        writer.WriteLine(String.Join("\t", Environment.GetCommandLineArgs()));
                        writer.Flush();
                        stream.ReadTimeout = 10000;
                        if (reader.ReadLine() != "OK")
                        {
                            throw new SwitchToCurrentApplicationInstanceException("The running instance did not take the hand-over.");
                        }
                    }
                }
                catch (IOException ex)
                {
                    throw new SwitchToCurrentApplicationInstanceException(ex.Message, ex);
                }
            }

            return true;
        }

        private static void AcceptHandOvers(TcpListener current)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    // The listener has been stopped: the instance was released.
                    return;
                }

                using (client)
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    try
                    {
                        stream.ReadTimeout = 10000;
                        string commandLine = reader.ReadLine() ?? String.Empty;
                        SwitchTo(commandLine.Split('\t'));
                        writer.WriteLine("OK");
                        writer.Flush();
                    }
                    catch (IOException ex)
                    {
                        CareSuiteTracer<Mainframe>.WriteError(ex, "A hand-over from another instance failed.");
                    }
                }
            }
        }

        private static void SwitchTo(string[] commandLine)
        {
            Form form;
            lock (SyncRoot)
            {
                form = switchTarget;
            }

            // A form whose window is not made yet (the program is still starting) can't be
            // brought to the front; it comes up by itself.
            if (form == null || form.IsDisposed || !form.IsHandleCreated)
            {
                return;
            }

            form.BeginInvoke((MethodInvoker)delegate
            {
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }

                form.Show();
                form.Activate();
                form.BringToFront();
                EventHandler<InstanceSwitchedEventArgs> handler = InstanceSwitched;
                if (handler != null)
                {
                    handler(form, new InstanceSwitchedEventArgs(commandLine));
                }
            });
        }
    }

    /// <summary>
    /// The command line a later instance handed over.
    /// </summary>
    public class InstanceSwitchedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceSwitchedEventArgs"/> class.
        /// </summary>
        /// <param name="commandLine">The command line.</param>
        public InstanceSwitchedEventArgs(string[] commandLine)
        {
            this.CommandLine = commandLine;
        }

        /// <summary>
        /// Gets the command line of the later instance.
        /// </summary>
        public string[] CommandLine { get; private set; }
    }
}
