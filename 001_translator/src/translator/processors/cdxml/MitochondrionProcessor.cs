using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws a mitochondrion: the outer membrane as a capsule and, inside it, the inner
    /// membrane folded into cristae that reach in alternately from the top and the bottom.
    /// </summary>
    public class MitochondrionProcessor<E> : BioShapeProcessor<E> where E : Environment
    {
        public MitochondrionProcessor() : base() { }

        /// <summary>
        /// L is half the straight length and R the end radius of the outer capsule; l and r are
        /// those of the inner one. k is the Bezier handle ratio of a quarter circle. A crista is
        /// a strip of width 2c that ends in a half circle; the three from the top reach down to
        /// y = d, the two from the bottom up to y = -e.
        /// </summary>
        protected override void CreateProgram()
        {
            programScript.Append("500 L 500 R 580 l 330 r 0.5523 k 60 c 100 d 80 e ");

            // Outer capsule, clockwise from the top left.
            programScript.Append("L neg R neg moveto ");
            programScript.Append("L R neg lineto ");
            programScript.Append("L R k mul add R neg L R add R k mul neg L R add 0 curveto ");
            programScript.Append("L R add R k mul L R k mul add R L R curveto ");
            programScript.Append("L neg R lineto ");
            programScript.Append("L R k mul add neg R L R add neg R k mul L R add neg 0 curveto ");
            programScript.Append("L R add neg R k mul neg L R k mul add neg R neg L neg R neg curveto ");

            // Inner membrane, the same way round, folding down into each crista of the top
            // edge and up into each crista of the bottom edge.
            programScript.Append("l neg r neg moveto ");
            AppendCrista("-400", "r neg", "d", 1);
            AppendCrista("0", "r neg", "d", 1);
            AppendCrista("400", "r neg", "d", 1);
            programScript.Append("l r neg lineto ");
            programScript.Append("l r k mul add r neg l r add r k mul neg l r add 0 curveto ");
            programScript.Append("l r add r k mul l r k mul add r l r curveto ");
            AppendCrista("200", "r", "e neg", -1);
            AppendCrista("-200", "r", "e neg", -1);
            programScript.Append("l neg r lineto ");
            programScript.Append("l r k mul add neg r l r add neg r k mul l r add neg 0 curveto ");
            programScript.Append("l r add neg r k mul neg l r k mul add neg r neg l neg r neg curveto ");
        }

        /// <summary>
        /// Appends one crista centred on x: from the membrane edge at y along the near side to
        /// the tip row, round the half circle at the tip and back along the far side. The
        /// direction is 1 when the membrane runs towards +x (the top edge) and -1 when it runs
        /// towards -x (the bottom edge).
        /// </summary>
        private void AppendCrista(string x, string edge, string tip, int direction)
        {
            string near = direction > 0 ? "c neg" : "c";
            string far = direction > 0 ? "c" : "c neg";
            // The tip bulges past the tip row by c, on the side away from the edge.
            string bulge = direction > 0 ? "c add" : "c sub";
            programScript.Append(x + " " + near + " add " + edge + " lineto ");
            programScript.Append(x + " " + near + " add " + tip + " lineto ");
            programScript.Append(x + " " + near + " add " + tip + " c k mul " + (direction > 0 ? "add" : "sub") + " " +
                                 x + " " + near + " c k mul " + (direction > 0 ? "add" : "sub") + " add " + tip + " " + bulge + " " +
                                 x + " " + tip + " " + bulge + " curveto ");
            programScript.Append(x + " " + far + " c k mul " + (direction > 0 ? "sub" : "add") + " add " + tip + " " + bulge + " " +
                                 x + " " + far + " add " + tip + " c k mul " + (direction > 0 ? "add" : "sub") + " " +
                                 x + " " + far + " add " + tip + " curveto ");
            programScript.Append(x + " " + far + " add " + edge + " lineto ");
        }

        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            return CreateShadedSplines(shapes);
        }
    }
}
