/*
 * Draws one fixed outline: CreateProgram appends a hard-coded coordinate list and then the
 * curvepoints keyword to the inherited programScript, and CreateSplines passes the resulting point
 * lists straight to the inherited CreateShadedSplines.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml {
    public class RibosomeBProcessor<E> : BioShapeProcessor<E> where E : Environment {

        public RibosomeBProcessor()
            : base() {
        }

        protected override void CreateProgram() {
            // Each appended string ends in a space, so the numbers and the keyword stay separate
            // tokens once joined.
            programScript.Append("201.23 267.33 199 289.12 196.88 309.87 205.5 276.37 222.63 294.5 240.21 313.11 243.12 305.69 254.5 295.75 265.38 286.25 267.49 286.5 277.63 296 287.63 305.37 288.27 311.74 310.25 294 328.38 279.37 336.75 316.12 333.5 290.5 330.74 268.76 322.54 260.04 297.75 253.87 273.13 247.75 253 248 234.38 254.5 216.95 260.58 ");
            programScript.Append("curvepoints ");
        }

        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes) {
            return CreateShadedSplines(shapes);
        }
    }
}
