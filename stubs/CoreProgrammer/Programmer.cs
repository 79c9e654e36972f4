// Stand-in for the native flashing engine (CoreProgrammer.Programmer, C++/CLI). It reads the image
// file and sends it in chunks through the caller's IMessagingWrapper, in the stand-in flashing
// protocol (FlashProtocol.cs), reporting progress and diagnostics.
using System;
using System.IO;
using System.Text;

namespace CoreProgrammer
{
    /// <summary>
    /// Programs an image file into the phone. The Program methods return 0 on success, else an
    /// error code: <see cref="ErrorFileNotFound"/>, <see cref="ErrorMessaging"/>, or
    /// <see cref="ErrorDeviceStatus"/> plus the status byte the phone answered.
    /// </summary>
    public class Programmer
    {
        /// <summary>The image file does not exist.</summary>
        public const int ErrorFileNotFound = 0x02;

        /// <summary>The messaging set with <see cref="SetMessaging"/> failed or is missing.</summary>
        public const int ErrorMessaging = 0x1F;

        /// <summary>Added to the status byte of a phone's refusal.</summary>
        public const int ErrorDeviceStatus = 0x100;

        private IProgressWrapper progress;
        private IMessagingWrapper messaging;
        private IDiagnosticWrapper diagnostic;

        /// <summary>
        /// Raised after each chunk the phone accepts.
        /// </summary>
        public event EventHandler<ManagedProgressEventArgs> OnProgressChange;

        /// <summary>
        /// Raised with informational messages.
        /// </summary>
        public event EventHandler<DiagnosticEventArgs> OnDiagnosticMessage;

        /// <summary>
        /// Raised with error messages.
        /// </summary>
        public event EventHandler<DiagnosticEventArgs> OnDiagnosticError;

        /// <summary>
        /// Sets the progress indication.
        /// </summary>
        public void SetProgress(IProgressWrapper progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// Sets the messaging the frames are sent through.
        /// </summary>
        public void SetMessaging(IMessagingWrapper messaging)
        {
            this.messaging = messaging;
        }

        /// <summary>
        /// Sets the diagnostics.
        /// </summary>
        public void SetDiagnostic(IDiagnosticWrapper diagnostic)
        {
            this.diagnostic = diagnostic;
        }

        /// <summary>
        /// Programs an image file.
        /// </summary>
        public int ProgramFile(string file)
        {
            return this.Program(file, FlashProtocol.KindFile, string.Empty);
        }

        /// <summary>
        /// Programs a signed FFU file; the options are handed to the phone as they are.
        /// </summary>
        public int ProgramSignedFfuFile(string file, string options)
        {
            return this.Program(file, FlashProtocol.KindSignedFfu, options ?? string.Empty);
        }

        /// <summary>
        /// Programs an SD card image.
        /// </summary>
        public int ProgramSdCardFile(string file)
        {
            return this.Program(file, FlashProtocol.KindSdCard, string.Empty);
        }

        private int Program(string file, byte kind, string options)
        {
            if (!File.Exists(file))
            {
                this.Error("File not found: " + file);
                return ErrorFileNotFound;
            }

            if (this.messaging == null)
            {
                this.Error("No messaging set.");
                return ErrorMessaging;
            }

            byte[] image = File.ReadAllBytes(file);
            this.Message("Programming " + file + ", " + image.Length + " bytes.");

            byte[] optionBytes = Encoding.ASCII.GetBytes(options);
            byte[] begin = new byte[5 + optionBytes.Length];
            begin[0] = kind;
            FlashProtocol.PutInt32(begin, 1, image.Length);
            Array.Copy(optionBytes, 0, begin, 5, optionBytes.Length);
            int result = this.Exchange(FlashProtocol.Begin, begin);

            for (int offset = 0; result == 0 && offset < image.Length; offset += FlashProtocol.ChunkSize)
            {
                int length = Math.Min(FlashProtocol.ChunkSize, image.Length - offset);
                byte[] chunk = new byte[4 + length];
                FlashProtocol.PutInt32(chunk, 0, offset);
                Array.Copy(image, offset, chunk, 4, length);
                result = this.Exchange(FlashProtocol.Data, chunk);
                if (result == 0)
                {
                    this.Progress(image.Length, offset + length);
                }
            }

            if (result == 0)
            {
                result = this.Exchange(FlashProtocol.End, new byte[0]);
            }

            if (result == 0)
            {
                this.Message("Programmed " + file + ".");
            }

            return result;
        }

        /// <summary>
        /// Sends one frame and checks the phone's answer.
        /// </summary>
        private int Exchange(byte command, byte[] payload)
        {
            MessageWrapper response = new MessageWrapper(new byte[0]);
            if (this.messaging.SendAndReceive(new MessageWrapper(FlashProtocol.Frame(command, payload)), response) != 0)
            {
                this.Error("Message exchange failed, command " + (char)command + ".");
                return ErrorMessaging;
            }

            byte[] answer = response.GetData();
            if (!FlashProtocol.IsFrame(answer) || answer[4] != command || answer.Length < 6)
            {
                this.Error("Unexpected answer to command " + (char)command + ".");
                return ErrorMessaging;
            }

            if (answer[5] != FlashProtocol.StatusOk)
            {
                this.Error("The phone refused command " + (char)command + ", status " + answer[5] + ".");
                return ErrorDeviceStatus + answer[5];
            }

            return 0;
        }

        private void Progress(long total, long current)
        {
            if (this.progress != null)
            {
                this.progress.SendProgress((int)total, (int)current);
            }

            EventHandler<ManagedProgressEventArgs> handler = this.OnProgressChange;
            if (handler != null)
            {
                handler(this, new ManagedProgressEventArgs(total, current));
            }
        }

        private void Message(string text)
        {
            if (this.diagnostic != null)
            {
                this.diagnostic.DiagnosticMessage(text);
            }

            EventHandler<DiagnosticEventArgs> handler = this.OnDiagnosticMessage;
            if (handler != null)
            {
                handler(this, new DiagnosticEventArgs(text));
            }
        }

        private void Error(string text)
        {
            if (this.diagnostic != null)
            {
                this.diagnostic.DiagnosticErrorMessage(text);
            }

            EventHandler<DiagnosticEventArgs> handler = this.OnDiagnosticError;
            if (handler != null)
            {
                handler(this, new DiagnosticEventArgs(text));
            }
        }
    }
}
