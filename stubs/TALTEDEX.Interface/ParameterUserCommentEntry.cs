// Stand-in for the host framework's interface library: one user comment on a parameter.
namespace TALTEDEX.Interface
{
    public class ParameterUserCommentEntry
    {
        public ushort ParameterID { get; set; }

        // Sub id, bit number of a bit parameter, or 0xFFFF for the parameter itself
        public ushort SubID { get; set; }

        public string Comment { get; set; }
    }
}
