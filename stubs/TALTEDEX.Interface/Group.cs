// Stand-in for the host framework's interface library: a parameter group of a device.
using System.Collections.Generic;

namespace TALTEDEX.Interface
{
    public class Group
    {
        public Group(Device device, ushort groupId, string name)
        {
            Device = device;
            GroupID = groupId;
            Name = name;
            Details = string.Empty;
            Parameters = new Dictionary<ushort, Parameter>();
        }

        internal Device Device { get; private set; }

        public ushort GroupID { get; private set; }

        // 0 = top level
        public ushort ParentGroupID { get; set; }

        public string Name { get; set; }

        // Shown as the tooltip of the group
        public string Details { get; set; }

        public Dictionary<ushort, Parameter> Parameters { get; private set; }
    }
}
