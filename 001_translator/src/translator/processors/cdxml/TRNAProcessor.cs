/*
 * Supplies a fixed drawing program through the inherited programScript and restyles the splines
 * the base class builds. CreateProgram appends a run of coordinates, the curvepoints keyword and a
 * series of moveto/lineto pairs. CreateSplines opens the first spline, layers a
 * background-coloured stroke over a wider copy of it, then applies the Dashed and Shaded options.
 */
namespace translator.processors.cdxml {
	using System;
	using System.Collections.Generic;
	using translator;
	using translator.cdxml;
	using translator.graphics;
	using translator.graphics.gradients;
	using translator.graphics.shapes.builders.configurations;
	using translator.utils;

	public class TRNAProcessor<E> : BioShapeProcessor<E> where E : translator.Environment {
		public TRNAProcessor() : base() { }

		/// <summary>
		/// The script is built only by appending, so the order of these calls is the order of the
		/// program; each moveto/lineto pair gives the two ends of one straight segment.
		/// </summary>
		protected override void CreateProgram() {
			this.programScript.Append("206.63 280.09 206.63 280.09 206.63 280.09 206.88 217.34 206.88 217.34 206.88 217.34 206.75 192.22 " +
			"185.75 192.22 185.75 192.22 133.13 192.22 133.13 192.22 133.13 192.22 125.45 210.7 102.25 204.72 82.38 199.59 81.88 168.22 " +
			"101.13 160.09 119.58 152.31 130.5 167.72 130.5 167.72 130.5 167.72 189.63 167.97 189.63 167.97 189.63 167.97 " +
			"206.75 168.22 206.5 152.97 206.5 152.97 206.88 62.09 206.88 62.09 206.88 62.09 187.88 51.72 196.75 29.97 203.65 13.06 " +
			"231 11.84 239.38 28.59 249.88 49.59 231.25 61.59 231.25 61.59 231.25 " +
			"61.59 231.25 152.34 231.25 152.34 231.25 159.11 251.32 149.12 258.13 157.34 266.5 167.47 244.75 185.47 254.88 185.47 254.88 " +
			"185.47 310.25 185.72 310.25 185.72 310.25 185.72 321.9 165.18 343.75 176.59 357.63 183.84 361.13 206.97 346.13 " +
			"216.97 324.81 231.18 311.13 210.09 311.13 210.09 311.13 210.09 243.88 210.22 243.88 210.22 243.88 210.22 231 209.72 231 " +
			"217.97 231 217.97 231.13 320.22 231.13 320.22 231.13 320.22 ");
			this.programScript.Append("curvepoints ");
			this.programScript.Append("228.38 278.22 moveto ");
			this.programScript.Append("209.13 278.22 lineto ");
			this.programScript.Append("228.38 267.3 moveto ");
			this.programScript.Append("209.13 267.3 lineto ");
			this.programScript.Append("228.38 256.37 moveto ");
			this.programScript.Append("209.13 256.37 lineto ");
			this.programScript.Append("228.38 245.45 moveto ");
			this.programScript.Append("209.13 245.45 lineto ");
			this.programScript.Append("228.38 234.52 moveto ");
			this.programScript.Append("209.13 234.52 lineto ");
			this.programScript.Append("228.38 223.59 moveto ");
			this.programScript.Append("209.13 223.59 lineto ");
			this.programScript.Append("228.38 131.8 moveto ");
			this.programScript.Append("209.13 131.8 lineto ");
			this.programScript.Append("228.38 120.87 moveto ");
			this.programScript.Append("209.13 120.87 lineto ");
			this.programScript.Append("228.38 109.95 moveto ");
			this.programScript.Append("209.13 109.95 lineto ");
			this.programScript.Append("228.38 99.02 moveto ");
			this.programScript.Append("209.13 99.02 lineto ");
			this.programScript.Append("228.38 88.1 moveto ");
			this.programScript.Append("209.13 88.1 lineto ");
			this.programScript.Append("298.35 188.09 moveto ");
			this.programScript.Append("298.35 207.34 lineto ");
			this.programScript.Append("287.42 188.09 moveto ");
			this.programScript.Append("287.42 207.34 lineto ");
			this.programScript.Append("276.5 188.09 moveto ");
			this.programScript.Append("276.5 207.34 lineto ");
			this.programScript.Append("265.57 188.09 moveto ");
			this.programScript.Append("265.57 207.34 lineto ");
			this.programScript.Append("254.65 188.09 moveto ");
			this.programScript.Append("254.65 207.34 lineto ");
			this.programScript.Append("174.55 170.59 moveto ");
			this.programScript.Append("174.55 189.85 lineto ");
			this.programScript.Append("163.62 170.59 moveto ");
			this.programScript.Append("163.62 189.85 lineto ");
			this.programScript.Append("152.7 170.6 moveto ");
			this.programScript.Append("152.7 189.85 lineto ");
			this.programScript.Append("141.77 170.59 moveto ");
			this.programScript.Append("141.77 189.84 lineto ");
		}

		protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes) {
			List<IShapeBuilderConfiguration> shapeConfigurationList = base.CreateSplines(shapes);
			CDXMLEnvironment environment = this.Environment as CDXMLEnvironment;
			((SplineConfiguration)shapeConfigurationList[0]).IsClosed = false;
         SplineConfiguration posbg = (SplineConfiguration)shapeConfigurationList[0];
			posbg.Segments.Remove(posbg.Segments[posbg.Segments.Count-1]);
			posbg.IsDashed = false;
			// posbg is stroked at 3 × Width and middle, built on the same segments, at Width in
			// the background colour; drawn after posbg, middle leaves two bands of Width each,
			// e.g. Width 2 gives a 6-wide stroke with a 2-wide gap down its centre.
			posbg.StrokeWidth = this.Width * 3;
			// middle is appended last, so it is the final entry of the returned list.
			SplineConfiguration middle = new SplineConfiguration(posbg.Segments);
			middle.StrokeWidth = this.Width;
			middle.Color = CDXMLProcessor<E>.ConvertColor(environment.BackgroundColor);
			middle.LineJoin = LineJoin.Miter;
			middle.LineCap = LineCap.Butt;
			middle.IsDashed = false;
			shapeConfigurationList.Add(middle);
			if (this.Dashed) {
				// Index 0 (posbg) and the last index (middle) are skipped, so only the remaining
				// base splines become dashed; the cast expects each of them to be a
				// SplineConfiguration.
				for (int i = 1; i < shapeConfigurationList.Count - 1; i++) {
					SplineConfiguration strand = (SplineConfiguration)shapeConfigurationList[i];
					strand.IsDashed = true;
					strand.DashLength = this.hashSpacing;
				}
			}
			// Shading turns off posbg's fill and gives it a radial oval gradient keyed by the
			// element id, in the processor colour faded by fadePercent.
			if (this.Shaded) {
				posbg.IsFill = false;
				posbg.IsShaded = Shaded;
				posbg.ConfigurationGradient = RadialGradient.GetOvalGradient(this.Element.Id, Color.FadeRGB(this.Color, this.fadePercent));
			}
			return shapeConfigurationList;
		}
	}
}
