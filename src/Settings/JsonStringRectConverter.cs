/*
 * Converts a WPF Rect to and from a JSON string. Reading parses the text with Rect.Parse; when the
 * converter is built with true (the parameterless constructor's choice), a parse failure is traced
 * and the default Rect is returned instead of throwing.
 */
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Windows;
using System.Globalization;
using Lumisoft.Diagnostics;

namespace Lumisoft.Settings;
public sealed class JsonStringRectConverter( bool returnDefaultWhenInvalidFormat ) : JsonConverter<Rect>
{
    private readonly bool formatSafe = returnDefaultWhenInvalidFormat;

    public JsonStringRectConverter() : this( true ) { }
    public override Rect Read( ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options )
    {
        var stringRect = reader.GetString();

        if (stringRect == null)
        {
            // A JSON null token gives a null string here, and it maps to the default Rect rather
            // than failing.
            return default;
        }

        try
        {
            return Rect.Parse( stringRect );
        }
        catch (Exception ex)
        {
            if (!formatSafe)
            {
                throw;
            }

            TraceExceptionLogger.Trace( ex, false );
            return default;
        }
    }
    /// <summary>
    /// Written with the invariant culture so the text does not depend on the machine's culture.
    /// </summary>
    public override void Write( Utf8JsonWriter writer, Rect value, JsonSerializerOptions options ) =>
        writer.WriteStringValue( value.ToString( CultureInfo.InvariantCulture ) );
}
