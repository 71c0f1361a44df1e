// Stand-in for the host framework's interface library: one substitution text of a parameter value.
namespace TALTEDEX.Interface
{
    public class Wertersatztext
    {
        public ushort ParameterID { get; set; }

        // The raw device value, e.g. "2"
        public string DeviceText { get; set; }

        // The text shown instead, e.g. "Auto"
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
