using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GdiPlusHelper.Dom
{
    // SKELETON: to be filled in.
    public class RegionToGraphicsPath
    {
        public RegionToGraphicsPath(Region region) { throw new NotImplementedException(); }
        public GraphicsPath GetGraphicsPath() { throw new NotImplementedException(); }
    }
}
