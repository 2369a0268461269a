/*
 * Turns a parsed element into a DNA double helix made of two strands of repeated wave curves.
 * Configure reads four wave sizes from attributes, and Validate raises each one to a floor based
 * on the environment's bond length. Process then builds the program parameters and the curve
 * colour list, runs the base interpreter on a fixed script, and repeats the first resulting curve
 * along the axis from position to majorAxis. Last, it colours each copy. The wave fields, flipY
 * and dNACurveParameters are shared between these steps, so ProcessParameters must run before
 * ProcessAlgorithm and CreateSplines. Cleanup zeroes the wave fields and sets flipY back to true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using translator.cdxml;
using translator;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.utils;


namespace translator.processors.cdxml
{

	/// <summary>
	/// Processor for DNA shapes, drawn as two intertwined strands.
	/// </summary>
	public class DNAProcessor<E> : BioShapeProcessor<E> where E : translator.Environment
	{
		/// <summary>
		/// Floor for waveOffset in Validate, so a negative offset becomes 0.
		/// </summary>
		private const int DISTANCE_DEFAULT_VALUE = 0;
		//convert percentage for min value allowed in Program parameters 
		//0.1 percentages of base length unit 
		//0.2 percentages of base length unit 
        private const double CONVERT_PERCENTAGE_MIN_VALUE = 0.1;
        private const double CONVERT_PERCENTAGE_MIN_VALUE_LENGHT = 0.2;

		private double waveLength;
		private double waveWidth;
		private double waveHeight;
		private double waveOffset;
		
		//Used to control colors and shading effect between curve links
		private List<CurveParameters> dNACurveParameters;
		public DNAProcessor()
		{
		}
		
        protected override void Validate()
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;
            // Each floor is a fraction of BondLength. For example, a BondLength of 14.4 gives
            // floors of 1.44 for height and width and 2.88 for length.
            double minimumWaveHeightAllowed = environment.BondLength * CONVERT_PERCENTAGE_MIN_VALUE;
            double minimumWaveLenghtAllowed = environment.BondLength * CONVERT_PERCENTAGE_MIN_VALUE_LENGHT;
            double minimumWaveWidthAllowed = environment.BondLength * CONVERT_PERCENTAGE_MIN_VALUE;
            double minimumWaveOffSetAllowed = DISTANCE_DEFAULT_VALUE;
            if (waveHeight < minimumWaveHeightAllowed)
            {
                waveHeight = minimumWaveHeightAllowed;
            }
            if (waveLength < minimumWaveLenghtAllowed)
            {
                waveLength = minimumWaveLenghtAllowed;
            }
            if (waveWidth < minimumWaveWidthAllowed)
            {
                waveWidth = minimumWaveWidthAllowed;
            }
            if (waveOffset < minimumWaveOffSetAllowed)
            {
                waveOffset = minimumWaveOffSetAllowed;
            }
        }
        protected override void Configure()
        {
            base.Configure();
            	// Each attribute must hold text that Double.Parse accepts under the current
            	// culture, or parsing throws.
            	waveLength = Double.Parse(Element.GetAttribute("DNAWaveLength"));
				waveWidth = Double.Parse(Element.GetAttribute("DNAWaveWidth"));
				waveHeight = Double.Parse(Element.GetAttribute("DNAWaveHeight"));
				waveOffset = Double.Parse(Element.GetAttribute("DNAWaveOffset"));
        }
        protected void ProcessParameters()
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;

            // The order sets the indices that ProcessAlgorithm reads: index 1 is the wavelength it
            // steps by, and index 3 is the offset. Index 1 holds half of waveLength, so a
            // waveLength of 20 gives a step of 10.
            programParameters.Add(new CDPParam(waveHeight));
            programParameters.Add(new CDPParam(waveLength / 2));
            programParameters.Add(new CDPParam(waveWidth));
            programParameters.Add(new CDPParam(waveOffset));

            // Stays false for the rest of processing; Cleanup sets it back to true.
            flipY = false;

            dNACurveParameters = new List<CurveParameters>();
            // Each Curve child adds one colour, falling back to the foreground colour.
            // CreateSplines reads indices 0 and 1; with a single Curve child the second strand takes the element colour.
            if (Element.GetElements("Curve").Count > 0)
            {
                foreach (ParsedElement curveElement in Element.GetElements("Curve"))
                {
                    CurveParameters currentCurveParameters = new CurveParameters();
                    if (curveElement.GetElements("Color").Count > 0)
                    {
                        currentCurveParameters.Color = CDXMLProcessor<E>.ConvertColor(curveElement.GetElements("Color")[0]);
                    }
                    else
                    {
                        currentCurveParameters.Color = CDXMLProcessor<E>.ConvertColor(environment.ForegroundColor);
                    }

                    dNACurveParameters.Add(currentCurveParameters);
                }

            }
            else
            {
                // The same CurveParameters object is added twice, so both strands share the
                // element Color.
                CurveParameters currentCurveParameters = new CurveParameters();
                currentCurveParameters.Color = Color;
                dNACurveParameters.Add(currentCurveParameters);
                dNACurveParameters.Add(currentCurveParameters);
            }
        
        }
		// Element processing is implemented here.
		protected override void Process()
		{
			ProcessParameters();
			
			// CreateProgram fills this builder, and only then does CreateProgramWords run on a
			// new, empty word list.
			programScript = new StringBuilder();
			CreateProgram();
			
			programWords = new List<string>();
			CreateProgramWords();
			
			List<CDPControl> programControlParameters = new List<CDPControl>();
			
			List<List<Point>> shapes = ProcessAlgorithm(programParameters, programControlParameters);
			// Reset before CreateSplines so that no matrix from an earlier element carries over.
			transformationMatrix = new Matrix2D();
			List<IShapeBuilderConfiguration> newShapes = CreateSplines(shapes);
			
			CompositeShapeConfiguration result = new CompositeShapeConfiguration(bioShapeType, newShapes);
			result.ZOrder = zOrder;
			base.ResultingConfiguration = result;
			
		}
		
		// Performs final cleanup tasks after translation is complete.
		protected override void Cleanup()
		{
			flipY = true;
			waveLength = 0;
			waveWidth = 0;
			waveHeight = 0;
			waveOffset = 0;
			base.Cleanup();
		}

		protected override void CreateProgram() {			
			programScript.Append("1350 h " + "900 l " + "225 d " + "300 f ");
			programScript.Append("1 f " + "h " + "2 control  " + "2 l " + "h " + "0 control  " + "3 l " + 
					"d Add " + "h " + "0 control  " + "4 f " + "h " + "2 div " + "0 control ");
			programScript.Append("0 0 moveto " + "l " + "2 div " + "0 l " + "2 div " + "h l " + "h curve " + "d hline " + "l " + "2 " +
					"div neg 0 l " + "2 div neg h neg l " + "neg h neg curve d neg hline");
		}
		
		
		/// <summary>
		/// Returns 2 × pairs point lists. The first half is one strand and the second half is the
		/// mirrored strand, each copy moved along the axis and transformed by tempTransMat.
		/// </summary>
		protected override List<List<Point>> ProcessAlgorithm(List<CDPParam> programParameters, List<CDPControl> programControlParameters) {
			List<List<Point>> shapes = new List<List<Point>>();
			List<List<Point>> list = base.ProcessAlgorithm(programParameters, programControlParameters);
			List<Point> shape = list[0];
			
			// The pair size is the distance between position and majorAxis, multiplied by 2 
			double pairsSize = GeometricOperations.Distance(majorAxis, position) * 2 ;
			// p1 is the sine wave length
			double wavelength = programParameters[1].CDPParamValue;
			int pairs = 0;
			if (wavelength != 0) {
				// pairs is the truncated absolute value of twice the position-to-majorAxis
				// distance divided by the step. For example, a distance of 50 and a step of 10
				// give pairs = 10. A step of 0 skips the division and falls to 1 below.
				pairs = (int)Math.Abs(pairsSize / wavelength);
			}
			//pairs should never be 0.
			pairs = Math.Max(pairs, 1);
			
			Matrix2D tempTransMat = new Matrix2D();
			// Rotates by the angle of the axis from position towards majorAxis, then translates by
			// position − majorAxis + minorAxis.
			tempTransMat.Rotate(Math.Atan2(majorAxis.Y - position.Y, majorAxis.X - position.X));
			tempTransMat.Translate(position.Substract(majorAxis).Add(minorAxis));
			double shapeOffset = programParameters[3].CDPParamValue;
			for (int i = 0; i < pairs; i++) {
				// The first copy gets no shift, odd copies move forward by the offset, and later
				// even copies move back to the grid. With offset 3 and step 10, copies sit at x =
				// 0, 13, 20, 33.
				shape = Offset(shape, AlgebraicOperations.IsOdd(i) ? shapeOffset : (i == 0 ? 0 : -shapeOffset), 0);
				shapes.Add(TransformPoint(shape, tempTransMat));
				shape = Offset(shape, wavelength, 0);
			}
			// Moves back to the start. When pairs is even, the last copy was odd and still carries
			// +offset, so that offset is also removed.
			shape = Offset(shape, AlgebraicOperations.IsOdd(pairs) ? -pairs * wavelength : -pairs * wavelength - shapeOffset, 0);
			shape = Flip(shape, !true, !false);
			
			for (int j = 0; j < pairs; j++) {
				// Uses the opposite phase to the first strand: even copies get +offset. With
				// offset 3 and step 10, copies sit at x = 3, 10, 23, 30.
				shape = Offset(shape, AlgebraicOperations.IsOdd(j) ? -shapeOffset : shapeOffset, 0);
				shapes.Add(TransformPoint(shape, tempTransMat));
				shape = Offset(shape, wavelength, 0);
			}
			
			return shapes;
		}
		
        /// <summary>
        /// Colours the base splines in two halves. When each shape gives one spline, the halves
        /// match ProcessAlgorithm's two strands. The second half gets the background fill, and both
        /// halves alternate the two curve colours by index.
        /// </summary>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            List<IShapeBuilderConfiguration> result = base.CreateSplines(shapes);
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)base.Environment;

            //Aply curve params
            Color firstCurveColor = null;
            Color secondCurveColor = null;
            // ProcessParameters always adds at least one entry, so this runs when it was called
            // first. A list of one entry gives the second strand the element Color.
            if (dNACurveParameters.Count > 0)
            {
                firstCurveColor = dNACurveParameters[0].Color;
                secondCurveColor = dNACurveParameters.Count > 1 ? dNACurveParameters[1].Color : Color;
            }
            for (int j = 0; j < result.Count; j++)
            {
                // The element Id followed by the index; for example, Id "12" with j = 3 gives
                // "123".
                string gradientId = Element.Id + j.ToString();
                SplineConfiguration config = (SplineConfiguration)result[j];
                bool useSecondCurveColor;
                Color usedCurveColor ;
                // Worked parity: with 4 splines (half = 2), j = 0,1,2,3 use first, second, second,
                // first. With 6 splines (half = 3), they use first, second, first, second, first,
                // second.
                if (j >= result.Count / 2)
                {
                    config.FillColor = CDXMLProcessor<E>.ConvertColor(environment.BackgroundColor);
                    if (AlgebraicOperations.IsOdd(result.Count / 2))
                    {
                        useSecondCurveColor = AlgebraicOperations.IsOdd(j);
                    }
                    else
                    {
                        useSecondCurveColor = !AlgebraicOperations.IsOdd(j);
                    }
                    if (dNACurveParameters.Count > 0)
                    {
                        if (useSecondCurveColor)
                        {
                            usedCurveColor = secondCurveColor;
                        }
                        else
                        {
                            usedCurveColor = firstCurveColor;
                        }
                        config.Color = usedCurveColor;

                        if (shaded)
                        {
                            // When shaded, the stroke colour is also faded by fadePercent into an
                            // oval radial gradient.
                            config.IsShaded = Shaded;
                            config.StrokeWidth = LineWidth;
                            config.ConfigurationGradient = RadialGradient.GetOvalGradient(gradientId, translator.graphics.Color.FadeRGB(usedCurveColor, fadePercent));

                        }
                    }
				}
				else
				{
					if (AlgebraicOperations.IsOdd(result.Count / 2))
					{
						// Equal to IsOdd(j), so in the first half odd indices always take the
						// second colour, whatever the half count.
						useSecondCurveColor = !AlgebraicOperations.IsOdd(j + 1);
					}
					else
					{
						useSecondCurveColor = AlgebraicOperations.IsOdd(j);
					}
					if (dNACurveParameters.Count > 0)
					{
						if (useSecondCurveColor)
						{
							usedCurveColor = secondCurveColor;
						}
						else
						{
							usedCurveColor = firstCurveColor;
						}
						config.Color = usedCurveColor;
						
						if (shaded)
						{
							config.IsShaded = Shaded;
							config.StrokeWidth = LineWidth;
							config.ConfigurationGradient = RadialGradient.GetOvalGradient(gradientId, translator.graphics.Color.FadeRGB(usedCurveColor, fadePercent));
						}
						else
						{
							// Unshaded first-half copies are filled with the faded strand colour;
							// second-half copies keep the background fill set above.
							config.FillColor = translator.graphics.Color.FadeRGB(usedCurveColor, fadePercent);
                            config.Color = usedCurveColor;
						}
					}
				}

			}
            return result;
		}
    }
}
