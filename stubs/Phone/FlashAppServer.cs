// Part of the simulated phone (stand-in for a real phone): the flashing application's side of
// the stand-in flashing protocol (stubs/CoreProgrammer/FlashProtocol.cs). A complete image is
// kept in the phone's state.
using System;
using System.Text;
using CoreProgrammer;

namespace Stubs.Phone
{
    /// <summary>
    /// Takes an image announced by a begin frame, chunk by chunk, and stores it at the end frame.
    /// </summary>
    internal sealed class FlashAppServer
    {
        private readonly PhoneState state;
        private byte[] image;
        private bool[] received;
        private string kind;
        private string options;

        private FlashAppServer(PhoneState state)
        {
            this.state = state;
        }

        internal static void Register(SimulatedPhone phone)
        {
            FlashAppServer server = new FlashAppServer(phone.State);
            phone.Uefi.Register(PhoneMode.FlashApp, 'F', server.Handle);
        }

        private byte[] Handle(byte[] request)
        {
            if (!FlashProtocol.IsFrame(request))
            {
                return null;
            }

            byte command = request[4];
            return FlashProtocol.Frame(command, new[] { this.Answer(command, request) });
        }

        private byte Answer(byte command, byte[] request)
        {
            switch (command)
            {
                case FlashProtocol.Begin:
                    if (request.Length < 10)
                    {
                        return FlashProtocol.StatusProtocolError;
                    }

                    this.kind = request[5] == FlashProtocol.KindSignedFfu ? "SignedFfu" : request[5] == FlashProtocol.KindSdCard ? "SdCard" : "File";
                    this.image = new byte[FlashProtocol.GetInt32(request, 6)];
                    this.received = new bool[this.image.Length];
                    this.options = Encoding.ASCII.GetString(request, 10, request.Length - 10);
                    return FlashProtocol.StatusOk;

                case FlashProtocol.Data:
                    if (this.image == null || request.Length < 9)
                    {
                        return FlashProtocol.StatusProtocolError;
                    }

                    int offset = FlashProtocol.GetInt32(request, 5);
                    int length = request.Length - 9;
                    if (offset < 0 || offset + length > this.image.Length)
                    {
                        return FlashProtocol.StatusBadOffset;
                    }

                    Array.Copy(request, 9, this.image, offset, length);
                    for (int i = offset; i < offset + length; i++)
                    {
                        this.received[i] = true;
                    }

                    return FlashProtocol.StatusOk;

                case FlashProtocol.End:
                    if (this.image == null)
                    {
                        return FlashProtocol.StatusProtocolError;
                    }

                    if (Array.IndexOf(this.received, false) >= 0)
                    {
                        this.image = null;
                        return FlashProtocol.StatusIncomplete;
                    }

                    this.state.Set(MurzimValues.ProgrammedImage, Hex.ToText(this.image));
                    this.state.Set(MurzimValues.ProgrammedImageKind, this.kind);
                    this.state.Set(MurzimValues.ProgrammedImageOptions, this.options);
                    this.image = null;
                    return FlashProtocol.StatusOk;

                default:
                    return FlashProtocol.StatusProtocolError;
            }
        }
    }
}
