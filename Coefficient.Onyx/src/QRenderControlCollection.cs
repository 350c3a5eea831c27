#region Using
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Text;
#endregion

namespace Coefficient.Onyx
{
    #region QRenderControlCollection
    /// <summary>
    /// provides a collection of QRenderControl objects
    /// </summary>
    public class QRenderControlCollection : List<QRenderControl>
    {
        QRenderSurface memberSurface;
        public QRenderControlCollection(QRenderSurface surface)
        {
            memberSurface = surface;
        }
        /// <summary>
        /// returns the render surface where the controls are drawn
        /// </summary>
        public QRenderSurface Surface
        {
            get
            {
                return memberSurface;
            }
        }
        /// <summary>
        /// Because this uses new rather than override, the surface is assigned only when Add is
        /// called through this type. Adding through a List&lt;QRenderControl&gt; reference,
        /// AddRange or Insert skips the assignment.
        /// </summary>
        public new void Add(QRenderControl control)
        {
            control.memberSurface = memberSurface;
            base.Add(control);
        }
    }
    #endregion
}
