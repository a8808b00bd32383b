/*
 * Wraps WPF clipboard and drop-data access so that common COM and path failures come back as null
 * or false instead of exceptions.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace Lumisoft.Windows
{
    public static class Clipboard2
    {
        public static string[] GetFilesDropped(IDataObject data)
        {
            try
            {
                // A missing FileDrop format gives null, which the cast passes through.
                return (string[])data.GetData(DataFormats.FileDrop);
            }
            catch (COMException)
            {

            }
            catch (PathTooLongException)
            {

            }

            return null;
        }

        public static bool TrySetText(string data)
        {
            // Only the failure to open the clipboard returns false; other COM errors still reach
            // the caller.
            try
            {
                System.Windows.Clipboard.SetData(DataFormats.Text, data);
                return true;
            }
            catch (COMException e) when (e.ErrorCode == -2147221040)
            {
                //OpenClipboard failed (0x800401D0 (CLIPBRD_E_CANT_OPEN))
                return false;
            }
        }
    }
}
