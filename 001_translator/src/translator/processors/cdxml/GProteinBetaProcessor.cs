using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws the beta subunit, which mirrors the alpha shape so that it bulges toward negative X.
    /// </summary>
    public class GProteinBetaProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
    {
        #region Constructors

        public GProteinBetaProcessor() : base() { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the program used by the PostScript interpreter for drawing the beta shape
        /// of the G protein.
        /// </summary>
        protected override void CreateProgram()
        {
            this.programScript.Append("2000 H 1000 W ");
            this.programScript.Append("0 0 moveto ");
            this.programScript.Append("0 H lineto ");
            // Every X term is negated compared with the alpha program; the Y terms are unchanged.
            this.programScript.Append("W neg 2 div H W neg H 2 div W neg 0 curveto ");
            this.programScript.Append("W neg H 2 div neg W neg 2 div 0 0 0 curveto ");
        }

        /// <summary>
        /// Create configurations for the G Protein beta object constructed from the shape.
        /// </summary>
        /// <param name="shapes">All the definition shapes for the G protein beta.</param>
        /// <returns>The configurations for the G protein beta.</returns>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            return this.CreateShadedSplines(shapes);
        }

        #endregion
    }
}
