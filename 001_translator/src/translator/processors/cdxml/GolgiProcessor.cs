/*
 * Supplies a fixed Golgi outline to the BioShapeProcessor pipeline. CreateProgram writes a script
 * made only of literal numbers and curvepoints keywords into the inherited programScript, and
 * CreateSplines passes the resulting point lists to the inherited CreateShadedSplines. The script
 * defines no size name such as H or W, and this class does not override Configure, so nothing here
 * varies from one element to another.
 */
using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Holds no state of its own; the script buffer and spline helpers come from BioShapeProcessor.
    /// </summary>
    public class GolgiProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
    {
        #region Constructors

        public GolgiProcessor() : base() { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the program used by the PostScript interpreter for drawing
        /// a Golgi apparatus.
        /// </summary>
        /// <remarks>
        /// The program consists of fixed curve points.  No command parameters are
        /// passed to the program, so no scaling parameters are applied.
        /// </remarks>
        protected override void CreateProgram()
        {
            // First of six number runs, each closed by a curvepoints keyword in the following
            // Append. Every string ends with a space so the concatenated tokens stay separate.
            this.programScript.Append("189.49 240.23 188.79 242.26 185.48 251.81 183.52 261.74 183.11 270.97 183.11 270.97 182.99 273.23 182.99 273.23 182.72 277.52 182.43 282.38 184.02 286.58 184.78 288.59 187.03 289.6 189.04 288.84 191.05 288.08 192.06 285.83 191.3 283.82 190.3 281.19 190.54 277.21 190.75 273.71 190.75 273.71 190.89 271.32 190.89 271.32 191.26 262.82 193.08 253.66 196.14 244.81 196.84 242.78 195.77 240.56 193.74 239.86 191.71 239.16 ");
            // Each keyword follows the numbers it closes, so the order of these Append calls
            // matters.
            this.programScript.Append("curvepoints ");
            this.programScript.Append("177.96 210.43 178.2 212.57 179.53 224.77 176.24 236.56 172.76 249.03 169.85 259.49 166.84 270.29 166.76 281.43 166.73 285.09 167.12 303.7 177.2 311.15 178.93 312.42 181.37 312.06 182.64 310.33 183.92 308.6 183.55 306.16 181.82 304.88 176.71 301.11 174.48 290.41 174.54 281.49 174.61 271.39 177.35 261.54 180.26 251.12 183.78 238.48 187.43 225.42 185.93 211.73 185.7 209.59 183.78 208.05 181.64 208.28 179.51 208.51 ");
            this.programScript.Append("curvepoints ");
            this.programScript.Append("160.27 222.62 160.55 224.75 161.16 229.41 160.01 233.22 158.43 238.48 158.43 238.48 158.31 238.89 158.31 238.89 154.64 251.11 151.18 262.66 151.32 276.21 151.51 294.2 154.77 307.4 162.21 320.36 163.28 322.22 165.66 322.87 167.52 321.8 169.39 320.73 170.03 318.35 168.96 316.48 162.23 304.76 159.28 292.69 159.1 276.13 158.97 263.76 162.12 253.27 165.76 241.13 165.76 241.13 165.89 240.72 165.89 240.72 167.61 235 169.09 230.06 168.27 223.75 167.99 221.61 166.04 220.11 163.91 220.39 161.78 220.67 ");
            this.programScript.Append("curvepoints ");
            this.programScript.Append("143.14 241.27 143.2 243.39 143.2 243.39 143.19 243.28 143.19 243.28 143.16 244.3 142.07 248.03 141.55 249.82 141.55 249.82 140.99 251.78 140.99 251.78 138.86 259.51 137.44 267.19 136.65 275.25 135.45 287.4 136.37 298.46 139.45 309.07 140.05 311.14 142.21 312.32 144.27 311.72 146.34 311.12 147.52 308.97 146.92 306.9 144.13 297.26 143.3 287.16 144.39 276.01 145.14 268.39 146.48 261.14 148.49 253.85 148.49 253.85 149.02 252 149.02 252 150.45 247.08 151.07 244.59 150.96 242.89 150.83 240.77 149.02 239.22 146.9 239.32 144.78 239.42 ");
            this.programScript.Append("curvepoints ");
            this.programScript.Append("122.13 285.61 123.01 287.58 123.64 289 123.56 291.22 123.46 293.56 123.3 297.57 123.11 302.55 126.74 306.36 128.22 307.91 130.69 307.97 132.24 306.48 133.8 305 133.85 302.54 132.37 300.98 131.1 299.66 131.1 297.41 131.24 293.87 131.36 290.88 131.49 287.49 130.12 284.41 129.24 282.44 126.94 281.56 124.98 282.44 123.01 283.31 ");
            this.programScript.Append("curvepoints ");
            // Last run; the keyword after it ends the script, and nothing is appended after it.
            this.programScript.Append("120.14 261.34 121.72 268.61 122.17 270.71 124.24 272.05 126.34 271.59 128.44 271.14 129.78 269.07 129.32 266.97 128.19 261.73 129.69 256.14 134.04 249.36 134.65 248.41 135.46 247.4 136.32 246.34 138.42 243.73 140.8 240.77 141.48 236.99 141.86 234.88 140.46 232.85 138.34 232.47 136.23 232.09 134.21 233.49 133.82 235.61 133.49 237.44 131.92 239.39 130.25 241.46 129.31 242.64 128.33 243.85 127.49 245.15 122.03 253.66 ");
            this.programScript.Append("curvepoints ");
        }

        /// <summary>
        /// Create configurations for the Golgi object constructed from the shape.
        /// </summary>
        /// <param name="shapes">All the definition shapes for the Golgi object.</param>
        /// <returns>The configurations for the Golgi.</returns>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            // Every point list in shapes goes to the shared shaded-spline builder; there is no
            // per-shape handling in this class.
            return this.CreateShadedSplines(shapes);
        }

        #endregion

    }
}
