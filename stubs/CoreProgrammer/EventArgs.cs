// Stand-in for the native flashing engine's (CoreProgrammer) event arguments, which it declares
// in the global namespace.
using System;

/// <summary>
/// Progress of a programming operation, in bytes.
/// </summary>
public class ManagedProgressEventArgs : EventArgs
{
    /// <summary>
    /// Creates the arguments.
    /// </summary>
    public ManagedProgressEventArgs(long total, long current)
    {
        this.Total = total;
        this.Current = current;
    }

    /// <summary>
    /// Gets the number of bytes to program.
    /// </summary>
    public long Total { get; private set; }

    /// <summary>
    /// Gets the number of bytes programmed so far.
    /// </summary>
    public long Current { get; private set; }
}

/// <summary>
/// A diagnostic message of a programming operation.
/// </summary>
public class DiagnosticEventArgs : EventArgs
{
    /// <summary>
    /// Creates the arguments.
    /// </summary>
    public DiagnosticEventArgs(string message)
    {
        this.Message = message;
    }

    /// <summary>
    /// Gets the message text.
    /// </summary>
    public string Message { get; private set; }
}
