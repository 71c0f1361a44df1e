// Test stand-in for WPF's ResourceDictionaryLocation, the argument type of ThemeInfoAttribute.
namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly
    }
}
