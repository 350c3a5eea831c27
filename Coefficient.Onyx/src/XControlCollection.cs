using System.Collections.Generic;

namespace Coefficient.Onyx
{
    // collection of XControls as type class for X surfaces
    public class XControlCollection : List<XControl>
    {
        public XControlCollection(XSurface surface)
        {
            memberSurface = surface;
        }

        // surface property
        private XSurface memberSurface;
        public XSurface Surface
        {
            get { return memberSurface; }
        }

        // override of the add to link and correct the surface
        public new void Add(
            XControl control
            )
        {
            // The control is linked to the surface before it is stored. "new" only hides List.Add,
            // so adding through List<XControl>, IList, AddRange or Insert skips the link.
            control.memberSurface = memberSurface; // link surface
            base.Add(control);
        }
    }
}
