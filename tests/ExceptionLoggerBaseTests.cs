/*
 * Tests ExceptionLoggerBase.Log against a local HTTP listener and against a recording trace
 * listener. The first test starts an HttpListener on a free loopback port, logs twice and reads
 * each raw multipart body to see which form parts were sent. The second logs to a port where
 * nothing listens, so the send fails. Both the exception and that delivery failure must then
 * appear as trace events, in that order, and Log must not throw.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Lumisoft.Diagnostics;
using Xunit;

namespace Lumisoft.Tests;
public class ExceptionLoggerBaseTests
{
    /// <summary>
    /// Gives fixed screenshot bytes in place of WpfExceptionLogger's, which need WPF.
    /// </summary>
    private sealed class FixedScreenshotLogger( Uri bugReportUriDestination, byte[] screenshot ) : ExceptionLoggerBase( bugReportUriDestination, "Lumisoft.Tests" )
    {
        /// <summary>
        /// May return null, which exercises the path where Log leaves the screenshot part out.
        /// </summary>
        protected override byte[] TakeScreenshot() => screenshot;
    }

    private sealed class RecordingTraceListener : TraceListener
    {
        /// <summary>
        /// Keeps the type and message of each traced event so the test can check their order and
        /// severity.
        /// </summary>
        public List<(TraceEventType Type, string Message)> Events { get; } = [];

        public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message )
            => Events.Add( (eventType, message) );

        /// <summary>
        /// Write and WriteLine must be overridden but record nothing, so only TraceEvent calls are
        /// kept.
        /// </summary>
        public override void Write( string message ) { }

        public override void WriteLine( string message ) { }
    }

    /// <summary>
    /// Binding to port 0 makes the OS pick a free port; stopping the probe frees it again, so
    /// nothing listens there until a caller starts its own listener.
    /// </summary>
    private static Uri FreeLoopbackUri()
    {
        var probe = new TcpListener( IPAddress.Loopback, 0 );
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return new Uri( $"http://127.0.0.1:{port}/" );
    }

    [Fact]
    public void LogPostsTheReportWithTheScreenshotWhenThereIsOne()
    {
        var uri = FreeLoopbackUri();
        using var listener = new HttpListener();
        listener.Prefixes.Add( uri.ToString() );
        listener.Start();

        string Receive( byte[] screenshot )
        {
            var received = Task.Run( async () =>
                                     {
                                         var context = await listener.GetContextAsync();
                                         Assert.Equal( "POST", context.Request.HttpMethod );
                                         Assert.StartsWith( "multipart/form-data", context.Request.ContentType );
                                         // Latin1 maps each byte to one char, so the screenshot
                                         // bytes show up in the text unchanged.
                                         using var body = new StreamReader( context.Request.InputStream, Encoding.Latin1 );
                                         var text = await body.ReadToEndAsync();
                                         // Closing the response sends the reply that lets the
                                         // synchronous client.Send inside Log return.
                                         context.Response.Close();
                                         return text;
                                     } );
            // Log blocks until the response arrives, so the listener must be served on another
            // thread, which the Task.Run above does.
            new FixedScreenshotLogger( uri, screenshot ).Log( new InvalidOperationException( "Broken job" ), false );
            // Waits for the receiving task; a failed assertion inside it rethrows here, wrapped in
            // an AggregateException.
            return received.Result;
        }

        var withScreenshot = Receive( Encoding.Latin1.GetBytes( "PNG-BYTES" ) );
        Assert.Contains( "Lumisoft.Tests", withScreenshot );
        Assert.Contains( "Broken job", withScreenshot );
        Assert.Contains( "filename=screenshot.png", withScreenshot );
        Assert.Contains( "PNG-BYTES", withScreenshot );

        var withoutScreenshot = Receive( null );
        Assert.Contains( "Broken job", withoutScreenshot );
        // With a null screenshot no screenshot form part is added.
        Assert.DoesNotContain( "name=screenshot", withoutScreenshot );
    }

    [Theory]
    [InlineData( false, TraceEventType.Warning )]
    [InlineData( true, TraceEventType.Error )]
    public void LogTracesTheExceptionAndAnUndeliveredReportWithoutThrowing( bool isTerminating, TraceEventType exceptionType )
    {
        var listener = new RecordingTraceListener();
        Trace.Listeners.Add( listener );

        try
        {
            // Nothing listens on the free port, so the connection is refused and Send throws an
            // HttpRequestException that Log catches and traces.
            new FixedScreenshotLogger( FreeLoopbackUri(), null ).Log( new InvalidOperationException( "Broken job" ), isTerminating );
        }
        finally
        {
            // Trace.Listeners is shared by the whole process, so the listener is removed even if
            // Log throws.
            Trace.Listeners.Remove( listener );
        }

        // Event 0 is the logged exception, an error only when terminating; event 1 is the delivery
        // failure, always a warning.
        Assert.Equal( 2, listener.Events.Count );
        Assert.Equal( exceptionType, listener.Events[0].Type );
        Assert.Contains( "Broken job", listener.Events[0].Message );
        Assert.Equal( TraceEventType.Warning, listener.Events[1].Type );
        Assert.Contains( nameof( System.Net.Http.HttpRequestException ), listener.Events[1].Message );
    }
}
