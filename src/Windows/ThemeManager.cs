using System.Collections.ObjectModel;
using DevExpress.Xpf.Core;

namespace Lumisoft.Windows;

/// <summary>
/// Provides helper methods to perform theme-related tasks.
/// </summary>
/// <remarks>It's a wrapper of <see cref="ApplicationThemeHelper"/>, which only shows the <see cref="LightweightTheme"/>s that can have a fully-working color palette in your UI.</remarks>
public static class ThemeManager
{
    /// <summary>
    /// All the theme collections are filled in the static constructor; IsSupported and Shift need
    /// supportedThemes to be non-null.
    /// </summary>
    private static readonly LightweightTheme[] office2019Themes;
    private static readonly LightweightTheme[] vs2019Themes;
    private static readonly LightweightTheme[] win10Themes;
    private static readonly LightweightTheme[] win11Themes;
    private static readonly LightweightTheme[] allThemes;

    // The supported theme list does not have to include all the themes that are shipped with the application.
    // For example, you may want to exclude the High Contrast themes.
    private static LightweightTheme[] supportedThemes;

    /// <summary>
    /// Gets the list of DevExpress Office2019 <see cref="LightweightTheme"/>s.
    /// </summary>
    public static readonly ReadOnlyCollection<LightweightTheme> Office2019Themes;

    /// <summary>
    /// Gets the list of DevExpress VS2019 <see cref="LightweightTheme"/>s.
    /// </summary>
    public static readonly ReadOnlyCollection<LightweightTheme> VS2019Themes;

    /// <summary>
    /// Gets the list of DevExpress Win10 <see cref="LightweightTheme"/>s.
    /// </summary>
    public static readonly ReadOnlyCollection<LightweightTheme> Win10Themes;

    /// <summary>
    /// Gets the list of DevExpress Win11 <see cref="LightweightTheme"/>s.
    /// </summary>
    public static readonly ReadOnlyCollection<LightweightTheme> Win11Themes;

    /// <summary>
    /// Gets the list of all DevExpress <see cref="LightweightTheme"/>s.
    /// </summary>
    public static readonly ReadOnlyCollection<LightweightTheme> AllThemes;

    /// <summary>
    /// Gets the list of DevExpress <see cref="LightweightTheme"/>s supported by the application.
    /// </summary>
    public static ReadOnlyCollection<LightweightTheme> SupportedThemes { get; private set; }

    static ThemeManager()
    {
        office2019Themes = [ LightweightTheme.Office2019Black, LightweightTheme.Office2019Colorful, LightweightTheme.Office2019DarkGray, LightweightTheme.Office2019White, LightweightTheme.Office2019HighContrast ];
        vs2019Themes = [ LightweightTheme.VS2019Blue, LightweightTheme.VS2019Dark, LightweightTheme.VS2019Light ];
        win10Themes = [ LightweightTheme.Win10Dark, LightweightTheme.Win10Light ];
        win11Themes = [ LightweightTheme.Win11Dark, LightweightTheme.Win11Light ];
        allThemes = [ .. office2019Themes, .. vs2019Themes, .. win10Themes, .. win11Themes ];

        Office2019Themes = Array.AsReadOnly( office2019Themes );
        VS2019Themes = Array.AsReadOnly( vs2019Themes );
        Win10Themes = Array.AsReadOnly( win10Themes );
        Win11Themes = Array.AsReadOnly( win11Themes );
        AllThemes = Array.AsReadOnly( allThemes );

        // Every theme is supported until the application limits the list.
        SetSupportedThemes( allThemes );

        LightweightThemeManager.CurrentThemeChanged += (sender, e) => CurrentThemeChanged?.Invoke( sender, e );
    }

    /// <summary>
    /// Gets a value that indicates whether a theme with the specified name is included in the supported theme list.
    /// </summary>
    public static bool IsSupported( string name )
        => supportedThemes.Any( t => t.Name == name );

    /// <summary>
    /// Sets the current theme globally.
    /// </summary>
    /// <param name="name">The <see cref="LightweightTheme.Name"/> of the theme whose palette is to be applied to the UI.</param>
    /// <exception cref="ArgumentException"> <see cref="LightweightTheme"/> with the specified <paramref name="name"/> is not part of <see cref="SupportedThemes"/>.</exception>
    public static void ApplyTheme( string name )
    {
        // Name matching is exact and case-sensitive.
        if (!IsSupported( name ))
        {
            throw new ArgumentException( $"The {name} theme is not supported.", nameof( name ) );
        }

        // DevExpress applies the theme to the whole application, not to a single window.
        ApplicationThemeHelper.ApplicationThemeName = name;
    }

    /// <summary>
    /// Synchronously preloads resources for the specified theme <paramref name="preloadCategories"/>.
    /// </summary>
    public static void PreloadThemes( params PreloadCategories[] preloadCategories )
        => ApplicationThemeHelper.Preload( preloadCategories );

    /// <summary>
    /// Asynchronously preloads resources for the <paramref name="preloadCategories"/>.
    /// </summary>
    public static Task PreloadThemesAsync( params PreloadCategories[] preloadCategories )
        => ApplicationThemeHelper.PreloadAsync( preloadCategories );

    public static event ValueChangedEventHandler<LightweightTheme> CurrentThemeChanged;

    // @see https://docs.devexpress.com/WPF/16185/build-an-application/skins-and-themes/change-color-and-font-schemes/change-themes-in-code
    // @see https://docs.devexpress.com/WPF/14380/build-an-application/skins-and-themes/change-color-and-font-schemes/specify-supported-themes
    /// <summary>
    /// Limits the number of themes in the entire application to the <paramref name="themes"/>.
    /// </summary>
    public static void SetSupportedThemes( IEnumerable<LightweightTheme> themes )
    {
        // An empty list is rejected because Shift reads supportedThemes[0] and needs at least one
        // entry.
        if (!themes.Any())
        {
            throw new ArgumentException( "At least one theme must be supported.", nameof( themes ) );
        }

        // The sequence is copied into an array, so later changes to the caller's collection do not
        // change the supported list.
        supportedThemes = themes.ToArray();
        SupportedThemes = Array.AsReadOnly( supportedThemes );
    }

    /// <summary>
    /// Gets the active theme of the DevExpress suite in the current application.
    /// </summary>
    public static LightweightTheme Current => LightweightThemeManager.CurrentTheme;

    // @see https://docs.devexpress.com/WPF/18430/build-an-application/skins-and-themes/change-color-and-font-schemes/enable-users-to-change-themes
    // If all themes shipped with your application are in your supported theme list, you can extend the theme switching methods below to the entire application.
    // @see https://github.com/DevExpress-Examples/wpf-change-themes-dynamically/blob/70cfc2388235c9373d7bc70c30cd538e1c017def/CS/ChangeThemes/ThemeSelector.xaml.cs#L26
    /// <summary>
    /// Gets the theme that follows <see cref="Current"/> in <see cref="SupportedThemes"/>.
    /// </summary>
    /// <returns>The next supported theme.</returns>
    public static LightweightTheme Next()
        => Shift( true );

    /// <summary>
    /// Gets the theme that precedes <see cref="Current"/> in <see cref="SupportedThemes"/>.
    /// </summary>
    /// <returns>The previous supported theme.</returns>
    public static LightweightTheme Previous()
        => Shift( false );

    /// <summary>
    /// Moves one step through supportedThemes, wrapping at both ends. For example, with three
    /// themes, index 2 goes forward to 0 and index 0 goes back to 2.
    /// </summary>
    private static LightweightTheme Shift( bool moveForward )
    {
        // IndexOf compares by reference equality unless LightweightTheme overrides Equals.
        var idx = Array.IndexOf( supportedThemes, Current );

        if (idx == -1)
        {
            return supportedThemes[0]; // return the first theme if the current theme is not in the supported list
        }

        if (moveForward)
        {
            idx++;

            if (idx >= supportedThemes.Length)
            {
                return supportedThemes[0]; // wrap around to the first theme
            }

            return supportedThemes[idx];
        }

        idx--;

        if (idx < 0)
        {
            return supportedThemes[^1]; // wrap around to the last theme
        }

        return supportedThemes[idx];
    }
}
