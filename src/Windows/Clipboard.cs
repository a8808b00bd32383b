/*
 * Wraps file-drop reads and text writes so that known clipboard failures come back as null or
 * false instead of exceptions.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace Lumisoft.Windows;
public static class Clipboard
{
    public static string[] GetFilesDropped( IDataObject data )
    {
        try
        {
            return (string[])data.GetData( DataFormats.FileDrop );
        }
        catch (COMException)
        {
            /* nop */
        }
        catch (PathTooLongException)
        {
            /* @see https://github.com/dotnet/runtime/issues/15632 */
        }

        // Reached only after a COMException or PathTooLongException; any other exception
        // propagates.
        return null;
    }
    public static bool TrySetText( string data )
    {
        try
        {
            // Only a COMException with this one error code is swallowed, which makes the method
            // return false; every other failure reaches the caller.
            System.Windows.Clipboard.SetData( DataFormats.Text, data );
            return true;
        }
        catch (COMException ex) when (ex.ErrorCode == -2147221040)
        { // @see https://learn.microsoft.com/en-us/windows/win32/winmsg/using-the-clipboard#processing-the-wm_renderallformats-message
            /* nop */
        }

        return false;
    }
}
