namespace Lumisoft.Diagnostics;
/// <summary>
/// Writes exceptions to <see cref="System.Diagnostics.Trace"/>.
/// </summary>
public static class TraceExceptionLogger
{
    /// <summary>
    /// Writes the <paramref name="exception"/> with its type, message and stack trace: as an error when
    /// <paramref name="isTerminating"/>, else as a warning for an exception the program recovers from.
    /// </summary>
    public static void Trace( Exception exception, bool isTerminating )
    {
        if (isTerminating)
        {
            System.Diagnostics.Trace.TraceError( exception.ToString() );
        }
        else
        {
            System.Diagnostics.Trace.TraceWarning( exception.ToString() );
        }
    }
}
