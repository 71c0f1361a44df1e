/*
 * Holds a device and a group together as one read-only value; both are fixed at construction and
 * exposed through Device and Group.
 */
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor
{
    internal class TreeNodeInfo
    {
        private Interface.Device _device;
        private Interface.Group _group;

        public Interface.Device Device { get { return _device; } }
        public Interface.Group Group { get { return _group; } }

        public TreeNodeInfo(Interface.Device Dev, Interface.Group Group)
        {
            _device = Dev;
            _group = Group;
        }
    }
}
