using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;

namespace Lumisoft.Windows;
/// <summary>
/// The static class exposing the methods to interact with the <see cref="Window"/> instance displayed by this application during initialization.
/// </summary>
public static class SplashScreenService
{
    /// <summary>
    /// Both fields belong to the splash thread and are cleared on that thread's dispatcher inside
    /// Close.
    /// </summary>
    private static Thread thread;
    private static Window splashWindow;
    private static volatile bool isLoaded;/* @see https://stackoverflow.com/a/154360 */
    /// <summary>
    /// Gets an indication whether the current splash screen window is active.
    /// </summary>
    /// <remarks>Set back to <see langword="false"/> by the thread that's hosting the window.</remarks>
    [MemberNotNullWhen( true, nameof( splashWindow ), nameof( thread ) )]
    public static bool IsActive => isLoaded;

    /// <summary>
    /// Displays the provided <paramref name="elementHandler"/> as the <see cref="Window.Content"/> of a newly-instantiated/shown <see cref="Window"/> with a
    /// <see cref="WindowStyle.None"/> style and <see cref="WindowStartupLocation.CenterScreen"/> start-up location.
    /// </summary>
    /// <param name="elementHandler">Returns a <see cref="FrameworkElement"/> that represents app logo and/or other animation on the splash screen.</param>
    public static void Show( Func<FrameworkElement> elementHandler )
    {
        /* @see https://stackoverflow.com/a/21567031 */
        var loadedEvent = new AutoResetEvent( false );
        // The window gets its own STA thread with its own dispatcher, so it keeps rendering while
        // the main UI thread is busy starting up.
        thread = new Thread( _ =>
                             {
                                 splashWindow = new Window
                                                {
                                                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                                    WindowStyle = WindowStyle.None,
                                                    ResizeMode = ResizeMode.NoResize,
                                                    SizeToContent = SizeToContent.WidthAndHeight,
                                                    Content = elementHandler.Invoke(),
                                                    ShowActivated = false,
                                                    ShowInTaskbar = false
                                                };

                                 // The event is set only after the window has loaded, so Show
                                 // never returns before IsActive is true.
                                 splashWindow.Loaded += (s, e) =>
                                                        {
                                                            isLoaded = true;
                                                            loadedEvent.Set();
                                                            // The event is disposed right after being set, so it
                                                            // can be signalled only once per call to Show.
                                                            loadedEvent.Dispose();
                                                        };
                                 splashWindow.Closed += (s, e) => isLoaded = false;
                                 // ShowDialog runs the message loop for this thread and returns
                                 // only when the window closes.
                                 splashWindow.ShowDialog();
                             } )

                   { IsBackground = true };

        // WPF windows need an STA thread, and the apartment state must be set before Start.
        thread.SetApartmentState( ApartmentState.STA );
        thread.Start();
        // If elementHandler throws, Loaded is never raised and this wait never returns.
        loadedEvent.WaitOne(); /* block until Loaded is raised */
    }
    /// <summary>
    /// Closes the splash screen <see cref="Window"/> and activates <see cref="Application.MainWindow"/> if the splash screen was not the active window.
    /// </summary>
    /// <remarks>Only call from the main UI thread (where <see cref="Application.MainWindow"/> is displayed).</remarks>
    public static void Close()
    { /* @see https://stackoverflow.com/a/20873335 */
        // Does nothing when no splash window has loaded or the window has already closed.
        if (IsActive)
        {
            // Read on the splash thread, because the window may only be touched from the thread
            // that owns it.
            var isActive = false;
            Dispatcher.FromThread( thread )
                      ?.Invoke( () =>
                                {
                                    isActive = splashWindow.IsActive;
                                    splashWindow.Close();
                                    splashWindow = null;
                                    thread = null;
                                } );/* @see https://stackoverflow.com/a/4567716 */
            // The main window is activated only when the splash window did not have focus, so
            // focus is not taken from another application.
            if (!isActive)
                Application.Current.MainWindow?.Activate();/* @see https://stackoverflow.com/q/20873335 */
        }/* @see https://stackoverflow.com/q/154356 */
    }
}
