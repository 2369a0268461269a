/*
 * Draws one fixed outline: CreateProgram appends a hard-coded coordinate list and the curvepoints
 * keyword to the inherited programScript, and CreateSplines passes the parsed point lists on to
 * the inherited CreateShadedSplines.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml {
    public class RibosomeAProcessor<E> : BioShapeProcessor<E> where E : Environment {

        public RibosomeAProcessor()
            : base() {
        }

        protected override void CreateProgram() {
            programScript.Append("199.69 169.02 199.69 169.02 139.5 295.96 398.06 300.64 334 170.64 311.88 133.74 302 193.52 277.25 164.27 255.06 138.05 250.66 192.46 226.63 166.27 206.44 144.27 ");
            // The trailing space keeps this keyword apart from anything appended next.
            programScript.Append("curvepoints ");
        }

        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes) {
            return CreateShadedSplines(shapes);
        }
    }
}
