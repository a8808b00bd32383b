using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Lumisoft.Diagnostics;
public class WpfExceptionLogger( Uri bugReportUriDestination, string softwareName ) : ExceptionLoggerBase( bugReportUriDestination, softwareName )
{
    /// <inheritdoc/>
    protected override byte[] TakeScreenshot()
    {
        // Returns null when no Application exists, for example when the code is hosted outside
        // WPF.
        if (Application.Current is null)
        {
            return null;
        }

        if (!Application.Current.Dispatcher.CheckAccess())
        { // We are currently not on the UI thread
            // Re-enters this method on the UI thread. The calling thread blocks until dispatcher
            // work at Background priority has run.
            return Application.Current.Dispatcher.Invoke( TakeScreenshot, System.Windows.Threading.DispatcherPriority.Background );/* @see https://stackoverflow.com/a/2883865 */
        }

        var element = Application.Current.MainWindow;

        // A window that has never been laid out has a zero size, and a zero-sized bitmap would
        // throw.
        if (element is null || element.RenderSize.Width == 0 || element.RenderSize.Height == 0)
        {
            return null;
        }

        // Use PNG encoding instead of JPEG encoding as we are taking a screenshot of WPF window which does not use subsampling at its rendering.
        // If we would use JPEG and not subsampling, the JPEG size would be much larger than PNG.
        var rtb = new RenderTargetBitmap( (int)element.RenderSize.Width, (int)element.RenderSize.Height, 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32 );
        rtb.Render( element );

        using var outStream = new MemoryStream();

        var pngEncoder = new PngBitmapEncoder();
        pngEncoder.Frames.Add( BitmapFrame.Create( rtb ) );
        pngEncoder.Save( outStream );

        return outStream.ToArray();
    }
}
