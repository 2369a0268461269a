using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws the gamma subunit, whose upper and lower heights can come from optional element
    /// attributes.
    /// </summary>
    public class GProteinGamaProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
    {
        #region Constructors

        public GProteinGamaProcessor() : base() { }

        #endregion

        #region Protected Methods

        /* Since chemdraw seems to offer no way to specify the height of gamma protein shapes
         * besides the bounding box, we allow the user to specify two "attributes" that exist 
         * only in the SPM file version of this shape. These attributes are interpreted as 
         * scaling factors in the shape coordinate rectangle: 2000x1000.
        */
        private const double SCALE_FACTOR = 20;

        public const int BIO_SHAPE_G_PROTEIN_GAMMA_H1_PARAMETER = 500;
        public const int BIO_SHAPE_G_PROTEIN_GAMMA_H2_PARAMETER = 1000;
        public const int BIO_SHAPE_G_PROTEIN_GAMMA_W_PARAMETER = 1000;


        /// <summary>
        /// Create the program used by the PostScript interpreter for drawing the gamma shape
        /// of the G protein.
        /// </summary>
        protected override void CreateProgram()
        {
            // The literal values here match the default parameter constants, so they show the
            // shape's layout when no parameters are passed in.
            this.programScript.Append("500 H1 1000 H2 1000 W ");
            this.programScript.Append("1 0 H1 2 control ");
            this.programScript.Append("0 H1 moveto ");
            this.programScript.Append("W 2 div H1 W 2 div H1 W 0 curveto ");
            this.programScript.Append("W 2 div H2 neg W 2 div H2 neg 0 H2 neg curveto ");
            this.programScript.Append("finishx ");
        }

        /// <summary>
        /// Adds the parameters in the order H1, H2, W. This order must match the order in which the
        /// program names them.
        /// </summary>
        protected override void Configure()
        {
            base.Configure();

            // A value of -1 marks the height as absent, so any negative attribute value also falls
            // back to the default.
            double upperHeight = -1;
            double lowerHeight = -1;

            if (this.Element.HasAttribute("GproteinUpperHeight"))
            {
                // Throws a FormatException if the attribute text is not a number.
                upperHeight = double.Parse(this.Element.GetAttribute("GproteinUpperHeight"));
            }

            if (this.Element.HasAttribute("GproteinLowerHeight"))
            {
                lowerHeight = double.Parse(this.Element.GetAttribute("GproteinLowerHeight"));
            }

            if (upperHeight < 0)
            {
                this.programParameters.Add(new CDPParam(BIO_SHAPE_G_PROTEIN_GAMMA_H1_PARAMETER));
            }
            else
            {
                // Converts an attribute value into shape coordinates; for example, a height of 30
                // becomes 600 units.
                this.programParameters.Add(new CDPParam(upperHeight * SCALE_FACTOR));
            }

            if (lowerHeight < 0)
            {
                this.programParameters.Add(new CDPParam(BIO_SHAPE_G_PROTEIN_GAMMA_H2_PARAMETER));
            }
            else
            {
                this.programParameters.Add(new CDPParam(lowerHeight * SCALE_FACTOR));
            }

            this.programParameters.Add(new CDPParam(BIO_SHAPE_G_PROTEIN_GAMMA_W_PARAMETER));
        }

        /// <summary>
        /// Create configurations for the G Protein gamma object constructed from the shape.
        /// </summary>
        /// <param name="shapes">All the definition shapes for the G protein gamma.</param>
        /// <returns>The configurations for the G protein gamma.</returns>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            return this.CreateShadedSplines(shapes);
        }

        #endregion
    }
}
