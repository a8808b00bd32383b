/*
 * Tests ThemeManager's theme lists, theme application and stepping through the supported themes.
 * ThemeManager keeps its supported set and current theme in static state shared by all tests, so
 * any test that narrows the supported set restores every theme in a finally block.
 */
using DevExpress.Xpf.Core;
using Lumisoft.Windows;
using Xunit;

namespace Lumisoft.Tests;
public class ThemeManagerTests
{
    [Fact]
    public void AllThemesAreTheFamiliesInOrderAndAllAreSupportedByDefault()
    {
        // AllThemes must be the four families joined in this order, twelve themes in all, and
        // every theme is supported by default.
        Assert.Equal( [ .. ThemeManager.Office2019Themes, .. ThemeManager.VS2019Themes, .. ThemeManager.Win10Themes, .. ThemeManager.Win11Themes ], ThemeManager.AllThemes );
        Assert.Equal( 12, ThemeManager.AllThemes.Count );
        Assert.Equal( ThemeManager.AllThemes, ThemeManager.SupportedThemes );
    }

    [Fact]
    public void ApplyThemeAppliesSupportedThemesAndRejectsOthers()
    {
        ValueChangedEventArgs<LightweightTheme> raised = null;
        ThemeManager.CurrentThemeChanged += (_, e) => raised = e;

        ThemeManager.ApplyTheme( LightweightTheme.VS2019Dark.Name );

        Assert.Same( LightweightTheme.VS2019Dark, ThemeManager.Current );
        Assert.Same( LightweightTheme.VS2019Dark, raised?.NewValue );

        try
        {
            // Win11Dark is left out, so applying it must throw, as must an empty name, and neither
            // call may change Current.
            ThemeManager.SetSupportedThemes( ThemeManager.AllThemes.Where( t => t != LightweightTheme.Win11Dark ) );

            Assert.Throws<ArgumentException>( () => ThemeManager.ApplyTheme( LightweightTheme.Win11Dark.Name ) );
            Assert.Throws<ArgumentException>( () => ThemeManager.ApplyTheme( "" ) );
            Assert.Same( LightweightTheme.VS2019Dark, ThemeManager.Current );
        }
        finally
        {
            ThemeManager.SetSupportedThemes( ThemeManager.AllThemes );
        }
    }

    [Fact]
    public void NextAndPreviousWrapAroundTheSupportedThemes()
    {
        LightweightTheme[] supported = [ LightweightTheme.Win10Dark, LightweightTheme.Win10Light, LightweightTheme.Win11Dark ];

        try
        {
            // Office2019Black is applied before the set is narrowed, so the current theme is
            // outside it and Next falls back to the first supported theme.
            ThemeManager.ApplyTheme( LightweightTheme.Office2019Black.Name );
            ThemeManager.SetSupportedThemes( supported );

            Assert.Same( supported[0], ThemeManager.Next() );

            ThemeManager.ApplyTheme( supported[2].Name );
            // From the last theme, Next wraps to the first.
            Assert.Same( supported[0], ThemeManager.Next() );
            // Next only returns a theme without applying it: Current is still Win11Dark, so
            // Previous gives Win10Light.
            Assert.Same( supported[1], ThemeManager.Previous() );

            ThemeManager.ApplyTheme( supported[0].Name );
            // From the first theme, Previous wraps to the last.
            Assert.Same( supported[2], ThemeManager.Previous() );
            Assert.Same( supported[1], ThemeManager.Next() );

            // An empty supported set is rejected.
            Assert.Throws<ArgumentException>( () => ThemeManager.SetSupportedThemes( [] ) );
        }
        finally
        {
            ThemeManager.SetSupportedThemes( ThemeManager.AllThemes );
        }
    }
}
