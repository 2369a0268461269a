namespace translator.graphics.gradients
{
    /// <summary>
    /// A colour at an offset of a gradient, the offset being a percentage from 0 to 100.
    /// </summary>
    public class GradientStop
    {
        private double myOffset;

        private Color myColor;

        public GradientStop(double offset, Color color)
        {
            myOffset = offset;
            myColor = color;
        }

        public double Offset
        {
            get { return myOffset; }
        }

        public Color Color
        {
            get { return myColor; }
        }
    }
}
