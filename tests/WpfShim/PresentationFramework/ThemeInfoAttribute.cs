// Test stand-in for WPF's ThemeInfoAttribute: Mono reads the app's assembly attributes when it
// loads the app.
namespace System.Windows
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
        }
    }
}
