/*
 * Supplies a fixed drawing script for one bio shape and picks the shaded spline style for it.
 * CreateProgram appends, in a set order, space-separated runs of decimal numbers to the
 * programScript buffer, and follows each run with the keyword "curvepoints ". CreateSplines
 * receives shapes as lists of translator.utils.Point and hands them straight to
 * CreateShadedSplines. The class keeps no state of its own, so every other behaviour comes from
 * BioShapeProcessor<E>.
 */
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{
    /// <summary>
    /// The constraint ties E to translator.Environment, as the base class requires. Only the two
    /// overrides below differ from BioShapeProcessor&lt;E&gt;, so this type works with any
    /// environment type the base accepts.
    /// </summary>
    public class EndoplasmicReticulumProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
    {
        /// <summary>
        /// Nothing is set up here. The script is written only when CreateProgram runs, so
        /// constructing the processor does no work and needs no arguments.
        /// </summary>
        public EndoplasmicReticulumProcessor()
        {
        }

        /// <summary>
        /// Builds the script in 70 Append calls: 35 numeric runs, each followed by its own keyword.
        /// The runs fall into five groups of seven, each a long run followed by six runs of exactly
        /// 24 numbers. The method never clears programScript; it only appends to what the buffer
        /// already holds. The literals are the only source of the shape, so changing the drawing
        /// means editing these strings and keeping each run next to the keyword that follows it.
        /// </summary>
        protected override void CreateProgram()
        {
            // Each literal ends with a space. Without it, consecutive Appends would fuse tokens,
            // so "244.69" followed by "curvepoints" would become the single token
            // "244.69curvepoints".
            programScript.Append("190.89 242.2 190.12 239.89 188.11 233.78 190.1 225.92 191.86 218.98 191.86 218.98 192.84 215.03 192.84 215.03 192.84 215.03 193.97 209.94 193.97 209.94 195.79 201.44 197.87 191.81 203.21 186.08 204.87 184.3 204.77 181.51 202.99 179.85 201.21 178.19 198.43 178.29 196.77 180.07 189.77 187.58 187.42 198.48 185.35 208.09 185.35 208.09 184.26 213.01 184.26 213.01 184.26 213.01 183.32 216.81 183.32 216.81 181.27 224.92 178.94 234.11 181.76 242.65 182.52 244.96 185.01 246.21 187.32 245.45 189.63 244.69 ");
            // Keyword closing the run just above it. The same literal, trailing space included,
            // recurs after every run in the method.
            programScript.Append("curvepoints ");
            // First of the six short runs in the first group. Each holds 24 numbers, the same
            // count as every short run in the method.
            programScript.Append("203.57 190.06 202.72 189.57 201.86 189.07 201.57 187.98 202.06 187.13 202.56 186.27 203.65 185.98 204.5 186.47 205.36 186.97 205.65 188.06 205.16 188.91 204.66 189.77 ");
            programScript.Append("curvepoints ");
            programScript.Append("199.7 199.17 198.85 198.67 197.99 198.18 197.7 197.09 198.19 196.23 198.69 195.38 199.78 195.09 200.63 195.58 201.49 196.07 201.78 197.17 201.29 198.02 200.79 198.88 ");
            programScript.Append("curvepoints ");
            programScript.Append("197.05 208.36 196.2 207.87 195.34 207.38 195.05 206.28 195.54 205.43 196.04 204.58 197.13 204.28 197.98 204.78 198.84 205.27 199.13 206.36 198.64 207.22 198.14 208.07 ");
            programScript.Append("curvepoints ");
            programScript.Append("194.62 215.72 193.9 215.31 193.19 214.9 192.95 213.99 193.36 213.28 193.77 212.56 194.68 212.32 195.39 212.73 196.11 213.14 196.35 214.05 195.94 214.77 195.53 215.48 ");
            programScript.Append("curvepoints ");
            programScript.Append("191.87 226.14 191.16 225.73 190.45 225.32 190.2 224.41 190.61 223.7 191.02 222.98 191.94 222.74 192.65 223.15 193.36 223.56 193.6 224.47 193.19 225.18 192.78 225.9 ");
            programScript.Append("curvepoints ");
            programScript.Append("190.87 235.51 190.16 235.09 189.44 234.68 189.2 233.77 189.61 233.06 190.02 232.35 190.93 232.11 191.65 232.52 192.36 232.93 192.6 233.84 192.19 234.55 191.78 235.26 ");
            programScript.Append("curvepoints ");
            // The second group opens here. It has the same layout as the first: one long run and
            // then six 24-number runs, each with its keyword.
            programScript.Append("200.69 308.23 198.93 306.55 194.27 302.12 192.31 294.25 190.58 287.3 190.58 287.3 189.58 283.36 189.58 283.36 189.58 283.36 188.17 278.34 188.17 278.34 185.76 269.99 183.03 260.52 185.03 252.94 185.65 250.59 184.25 248.18 181.9 247.56 179.55 246.94 177.14 248.34 176.52 250.69 173.9 260.62 176.98 271.33 179.7 280.78 179.7 280.78 181.07 285.64 181.07 285.64 181.07 285.64 182.03 289.43 182.03 289.43 184.05 297.54 186.34 306.74 192.87 312.94 194.63 314.61 197.42 314.54 199.09 312.78 200.77 311.01 ");
            programScript.Append("curvepoints ");
            programScript.Append("185.89 257.32 185.23 256.82 184.58 256.33 184.44 255.4 184.94 254.74 185.43 254.08 186.36 253.95 187.02 254.44 187.68 254.93 187.81 255.86 187.32 256.52 186.83 257.18 ");
            programScript.Append("curvepoints ");
            programScript.Append("186.16 266.7 185.5 266.21 184.84 265.71 184.71 264.78 185.2 264.12 185.69 263.46 186.63 263.33 187.29 263.82 187.94 264.31 188.08 265.25 187.58 265.91 187.09 266.56 ");
            programScript.Append("curvepoints ");
            programScript.Append("187.85 275.08 187.19 274.58 186.53 274.09 186.4 273.16 186.89 272.5 187.38 271.84 188.32 271.71 188.98 272.2 189.63 272.69 189.77 273.62 189.27 274.28 188.78 274.94 ");
            programScript.Append("curvepoints ");
            programScript.Append("190.23 283.86 189.58 283.36 188.92 282.87 188.78 281.94 189.28 281.28 189.77 280.62 190.7 280.49 191.36 280.98 192.02 281.47 192.15 282.4 191.66 283.06 191.17 283.72 ");
            programScript.Append("curvepoints ");
            programScript.Append("193.64 294.67 192.99 294.18 192.33 293.69 192.19 292.75 192.69 292.09 193.18 291.44 194.11 291.3 194.77 291.79 195.43 292.29 195.56 293.22 195.07 293.88 194.58 294.54 ");
            programScript.Append("curvepoints ");
            programScript.Append("197.52 305.37 196.86 304.88 196.2 304.39 196.07 303.46 196.56 302.8 197.05 302.14 197.98 302.01 198.64 302.5 199.3 302.99 199.43 303.92 198.94 304.58 198.45 305.24 ");
            programScript.Append("curvepoints ");
            // The third group starts with its long run. Its six short runs follow with the same
            // layout as the earlier groups.
            programScript.Append("173.69 262.16 172.72 259.93 170.14 254.04 171.38 246.02 172.48 238.94 172.48 238.94 173.08 234.93 173.08 234.93 173.08 234.93 173.73 229.75 173.73 229.75 174.75 221.12 175.91 211.33 180.68 205.12 182.17 203.2 181.81 200.43 179.88 198.95 177.95 197.46 175.19 197.82 173.71 199.75 167.44 207.88 166.13 218.95 164.98 228.72 164.98 228.72 164.36 233.73 164.36 233.73 164.36 233.73 163.78 237.59 163.78 237.59 162.49 245.86 161.04 255.23 164.65 263.46 165.63 265.69 168.22 266.71 170.45 265.73 172.68 264.75 ");
            programScript.Append("curvepoints ");
            programScript.Append("181.42 209.06 180.52 208.65 179.63 208.24 179.23 207.17 179.64 206.28 180.05 205.38 181.11 204.99 182.01 205.4 182.91 205.81 183.3 206.87 182.89 207.77 182.48 208.66 ");
            programScript.Append("curvepoints ");
            programScript.Append("178.42 218.49 177.53 218.08 176.63 217.67 176.23 216.61 176.65 215.71 177.06 214.81 178.12 214.42 179.01 214.83 179.91 215.24 180.3 216.3 179.89 217.2 179.48 218.09 ");
            programScript.Append("curvepoints ");
            programScript.Append("176.65 227.89 175.75 227.48 174.86 227.07 174.46 226.01 174.87 225.11 175.28 224.22 176.34 223.82 177.24 224.23 178.14 224.64 178.53 225.7 178.12 226.6 177.71 227.5 ");
            programScript.Append("curvepoints ");
            programScript.Append("174.92 235.45 174.17 235.1 173.42 234.76 173.09 233.88 173.44 233.13 173.78 232.38 174.66 232.06 175.41 232.4 176.16 232.74 176.49 233.62 176.14 234.37 175.8 235.12 ");
            programScript.Append("curvepoints ");
            programScript.Append("173.16 246.08 172.42 245.73 171.67 245.39 171.34 244.51 171.68 243.76 172.03 243.01 172.91 242.69 173.66 243.03 174.4 243.37 174.73 244.25 174.39 245 174.05 245.75 ");
            programScript.Append("curvepoints ");
            programScript.Append("173.05 255.5 172.3 255.15 171.55 254.81 171.22 253.93 171.57 253.18 171.91 252.43 172.79 252.1 173.54 252.45 174.29 252.79 174.61 253.67 174.27 254.42 173.93 255.17 ");
            programScript.Append("curvepoints ");
            // The fourth group begins. The long run again comes before its six short runs.
            programScript.Append("196.99 328.59 195.04 327.14 189.89 323.3 187.01 315.71 184.46 309.02 184.46 309.02 183 305.23 183 305.23 183 305.23 181 300.41 181 300.41 177.62 292.4 173.79 283.32 174.88 275.56 175.22 273.15 173.54 270.92 171.13 270.59 168.72 270.25 166.49 271.93 166.16 274.34 164.73 284.51 169.07 294.77 172.89 303.83 172.89 303.83 174.82 308.5 174.82 308.5 174.82 308.5 176.23 312.14 176.23 312.14 179.2 319.96 182.57 328.82 189.78 334.2 191.73 335.65 194.49 335.25 195.94 333.3 197.39 331.35 ");
            programScript.Append("curvepoints ");
            programScript.Append("176.25 279.8 175.54 279.39 174.83 278.98 174.58 278.07 175 277.36 175.41 276.64 176.32 276.4 177.03 276.81 177.74 277.22 177.98 278.13 177.57 278.84 177.16 279.56 ");
            programScript.Append("curvepoints ");
            programScript.Append("177.63 289.08 176.92 288.67 176.21 288.26 175.96 287.35 176.37 286.64 176.78 285.93 177.69 285.68 178.41 286.09 179.12 286.51 179.36 287.42 178.95 288.13 178.54 288.84 ");
            programScript.Append("curvepoints ");
            programScript.Append("180.3 297.2 179.59 296.79 178.88 296.38 178.64 295.47 179.05 294.76 179.46 294.05 180.37 293.8 181.08 294.21 181.79 294.62 182.04 295.53 181.62 296.25 181.21 296.96 ");
            programScript.Append("curvepoints ");
            programScript.Append("183.71 305.64 183 305.23 182.29 304.82 182.05 303.9 182.46 303.19 182.87 302.48 183.78 302.24 184.49 302.65 185.2 303.06 185.45 303.97 185.03 304.68 184.62 305.39 ");
            programScript.Append("curvepoints ");
            programScript.Append("188.38 315.97 187.67 315.56 186.96 315.15 186.72 314.24 187.13 313.53 187.54 312.81 188.45 312.57 189.16 312.98 189.87 313.39 190.11 314.3 189.7 315.02 189.29 315.73 ");
            programScript.Append("curvepoints ");
            programScript.Append("193.5 326.14 192.79 325.73 192.07 325.32 191.83 324.41 192.24 323.69 192.65 322.98 193.56 322.74 194.27 323.15 194.99 323.56 195.23 324.47 194.82 325.18 194.41 325.89 ");
            programScript.Append("curvepoints ");
            // The fifth and last group starts here. After its six short runs, nothing else is
            // written to the buffer.
            programScript.Append("202.52 276.45 201.54 274.22 198.96 268.33 200.21 260.31 201.3 253.24 201.3 253.24 201.91 249.22 201.91 249.22 201.91 249.22 202.55 244.04 202.55 244.04 203.57 235.41 204.73 225.62 209.51 219.41 210.99 217.49 210.63 214.72 208.71 213.24 206.78 211.75 204.01 212.11 202.53 214.04 196.27 222.17 194.96 233.24 193.8 243.01 193.8 243.01 193.18 248.02 193.18 248.02 193.18 248.02 192.6 251.88 192.6 251.88 191.32 260.15 189.86 269.52 193.47 277.75 194.45 279.98 197.05 281 199.28 280.02 201.5 279.04 ");
            programScript.Append("curvepoints ");
            programScript.Append("210.24 223.35 209.35 222.94 208.45 222.53 208.06 221.46 208.47 220.57 208.88 219.67 209.94 219.28 210.83 219.69 211.73 220.1 212.13 221.16 211.71 222.06 211.3 222.95 ");
            programScript.Append("curvepoints ");
            programScript.Append("207.25 232.78 206.35 232.37 205.45 231.96 205.06 230.9 205.47 230 205.88 229.1 206.94 228.71 207.84 229.12 208.73 229.53 209.13 230.59 208.72 231.49 208.31 232.38 ");
            programScript.Append("curvepoints ");
            programScript.Append("205.47 242.18 204.58 241.77 203.68 241.36 203.29 240.3 203.7 239.4 204.11 238.51 205.17 238.11 206.07 238.52 206.96 238.93 207.36 239.99 206.95 240.89 206.53 241.79 ");
            programScript.Append("curvepoints ");
            programScript.Append("203.74 249.74 202.99 249.39 202.25 249.05 201.92 248.17 202.26 247.42 202.6 246.67 203.49 246.34 204.23 246.69 204.98 247.03 205.31 247.91 204.97 248.66 204.62 249.41 ");
            programScript.Append("curvepoints ");
            programScript.Append("201.99 260.37 201.24 260.02 200.49 259.68 200.16 258.8 200.51 258.05 200.85 257.3 201.73 256.98 202.48 257.32 203.23 257.66 203.56 258.54 203.21 259.29 202.87 260.04 ");
            programScript.Append("curvepoints ");
            programScript.Append("201.87 269.79 201.12 269.44 200.38 269.1 200.05 268.22 200.39 267.47 200.73 266.72 201.62 266.4 202.36 266.74 203.11 267.08 203.44 267.96 203.1 268.71 202.75 269.46 ");
            // The final keyword means the finished script ends with "curvepoints " and its
            // trailing space, not with a number.
            programScript.Append("curvepoints ");
        }

        /// <summary>
        /// Chooses how the shapes become configurations: every list of points goes to the shaded
        /// variant, and the result is returned as one configuration list.
        /// </summary>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<translator.utils.Point>> shapes)
        {
            // The list is passed on unchanged. Any handling of an empty or null list is left
            // entirely to CreateShadedSplines.
            return CreateShadedSplines(shapes);
        }
    }
}
