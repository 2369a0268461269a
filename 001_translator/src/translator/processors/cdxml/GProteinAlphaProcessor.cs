using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws the alpha subunit of a G protein as a closed lobe that bulges toward positive X.
    /// </summary>
    public class GProteinAlphaProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
    {
        #region Constructors

        public GProteinAlphaProcessor() : base() { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the program used by the PostScript interpreter for drawing the alpha shape
        /// of the G protein.
        /// </summary>
        protected override void CreateProgram()
        {
            // Defines H as 2000 and W as 1000 in the 2000x1000 shape coordinate rectangle; the
            // later commands read these names.
            this.programScript.Append("2000 H 1000 W ");
            this.programScript.Append("0 0 moveto ");
            this.programScript.Append("0 H lineto ");
            // The first curve runs from the top of the left edge out to (W, 0), with control
            // points at (W/2, H) and (W, H/2).
            this.programScript.Append("W 2 div H W H 2 div W 0 curveto ");
            // The second curve mirrors the first below the X axis and returns to the origin, which
            // closes the outline.
            this.programScript.Append("W H 2 div neg W 2 div 0 0 0 curveto ");
        }

        /// <summary>
        /// Create configurations for the G Protein alpha object constructed from the shape.
        /// </summary>
        /// <param name="shapes">All the definition shapes for the G protein alpha.</param>
        /// <returns>The configurations for the G protein alpha.</returns>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            return this.CreateShadedSplines(shapes);
        }

        #endregion
    }
}
