using System.Net.Http;
using System.Net.Http.Headers;

namespace Lumisoft.Diagnostics;
/// <summary>
/// Traces exceptions and sends them as bug reports, with a screenshot where one can be taken, to
/// <paramref name="bugReportUriDestination"/>.
/// </summary>
public abstract class ExceptionLoggerBase( Uri bugReportUriDestination, string softwareName )
{
    /// <summary>
    /// Takes the screenshot to attach to a bug report.
    /// </summary>
    /// <returns>The screenshot as PNG bytes, or null when none can be taken.</returns>
    protected abstract byte[] TakeScreenshot();

    /// <summary>
    /// Traces the <paramref name="exception"/>, then posts it as a multipart/form-data bug report. A report
    /// that cannot be delivered is traced as a warning instead of throwing.
    /// </summary>
    /// <param name="isTerminating">As <see cref="UnhandledExceptionEventArgs.IsTerminating"/>: whether the exception ends the process.</param>
    public void Log( Exception exception, bool isTerminating )
    {
        TraceExceptionLogger.Trace( exception, isTerminating );

        try
        {
            using var content = new MultipartFormDataContent
                                {
                                    { new StringContent( softwareName ), "software" },
                                    { new StringContent( exception.ToString() ), "exception" },
                                    { new StringContent( isTerminating.ToString() ), "isTerminating" }
                                };
            var screenshot = TakeScreenshot();

            if (screenshot != null)
            {
                var screenshotContent = new ByteArrayContent( screenshot );
                screenshotContent.Headers.ContentType = new MediaTypeHeaderValue( "image/png" );
                content.Add( screenshotContent, "screenshot", "screenshot.png" );
            }

            // Sends synchronously, so that the report also leaves from an unhandled-exception handler
            // just before the process ends.
            using var client = new HttpClient();
            using var response = client.Send( new HttpRequestMessage( HttpMethod.Post, bugReportUriDestination ) { Content = content } );
            response.EnsureSuccessStatusCode();
        }
        catch (Exception failure)
        {
            // A logger must not throw from the handler that calls it.
            TraceExceptionLogger.Trace( failure, false );
        }
    }
}
