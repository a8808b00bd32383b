// Stand-in for DevExpress WPF's theme API (DevExpress.Xpf.Core), which no registry here serves: only what Lumisoft.Windows.ThemeManager calls, without theme resources.
namespace DevExpress.Xpf.Core;

/// <summary>
/// A named theme; the name of each instance is its field's name.
/// </summary>
public sealed class LightweightTheme
{
    public static readonly LightweightTheme Office2019Black = new( nameof( Office2019Black ) );
    public static readonly LightweightTheme Office2019Colorful = new( nameof( Office2019Colorful ) );
    public static readonly LightweightTheme Office2019DarkGray = new( nameof( Office2019DarkGray ) );
    public static readonly LightweightTheme Office2019White = new( nameof( Office2019White ) );
    public static readonly LightweightTheme Office2019HighContrast = new( nameof( Office2019HighContrast ) );
    public static readonly LightweightTheme VS2019Blue = new( nameof( VS2019Blue ) );
    public static readonly LightweightTheme VS2019Dark = new( nameof( VS2019Dark ) );
    public static readonly LightweightTheme VS2019Light = new( nameof( VS2019Light ) );
    public static readonly LightweightTheme Win10Dark = new( nameof( Win10Dark ) );
    public static readonly LightweightTheme Win10Light = new( nameof( Win10Light ) );
    public static readonly LightweightTheme Win11Dark = new( nameof( Win11Dark ) );
    public static readonly LightweightTheme Win11Light = new( nameof( Win11Light ) );

    /// <summary>
    /// Every instance above, in the order they are declared.
    /// </summary>
    internal static readonly LightweightTheme[] All =
    [
        Office2019Black, Office2019Colorful, Office2019DarkGray, Office2019White, Office2019HighContrast,
        VS2019Blue, VS2019Dark, VS2019Light, Win10Dark, Win10Light, Win11Dark, Win11Light
    ];

    private LightweightTheme( string name ) => Name = name;

    public string Name { get; }
}

public delegate void ValueChangedEventHandler<T>( object sender, ValueChangedEventArgs<T> e );

public class ValueChangedEventArgs<T>( T oldValue, T newValue ) : EventArgs
{
    public T OldValue { get; } = oldValue;
    public T NewValue { get; } = newValue;
}

public static class LightweightThemeManager
{
    /// <summary>
    /// Gets the applied theme, or null until a theme is applied.
    /// </summary>
    public static LightweightTheme CurrentTheme { get; private set; }

    public static event ValueChangedEventHandler<LightweightTheme> CurrentThemeChanged;

    internal static void SetCurrentTheme( LightweightTheme theme )
    {
        var oldTheme = CurrentTheme;
        CurrentTheme = theme;
        CurrentThemeChanged?.Invoke( null, new ValueChangedEventArgs<LightweightTheme>( oldTheme, theme ) );
    }
}

public enum PreloadCategories
{
    Core,
    Grid
}

public static class ApplicationThemeHelper
{
    /// <summary>
    /// Gets or sets the name of the applied theme; setting it applies the theme of that name.
    /// </summary>
    public static string ApplicationThemeName
    {
        get => LightweightThemeManager.CurrentTheme?.Name;
        set => LightweightThemeManager.SetCurrentTheme( LightweightTheme.All.First( t => t.Name == value ) );
    }

    /// <summary>
    /// The stand-in has no theme resources, so there is nothing to load.
    /// </summary>
    public static void Preload( params PreloadCategories[] categories ) { }

    /// <inheritdoc cref="Preload"/>
    public static Task PreloadAsync( params PreloadCategories[] categories ) => Task.CompletedTask;
}
