/*
 * Turns a CDXML spectrum element into one grouped drawing. Configure must run first: it measures
 * the label font, parses the sample values, reads the bounding box and axis attributes, and shifts
 * the physical box edges to leave room for ticks and labels. Process then scans the samples for
 * their range, derives ratios that map logical x/y onto that box, and emits the curve, a bounding
 * rectangle, x ticks with labels, an optional x label and, when YType is set and not Unknown, y
 * ticks. CalculateXTicks and CalculateYTicks write the shared fields first, delta, deltaLong and
 * decimals, so each must run right before the loop that reads them.
 */
using System;
using System.Collections.Generic;

using translator.graphics;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using System.Drawing.Drawing2D;

namespace translator.processors.cdxml
{
	/// <summary>
	/// Configure casts Environment to CDXMLEnvironment, so the runtime environment has to be of
	/// that type.
	/// </summary>
	public class SpectrumProcessor<E> : CDXMLProcessor<E> where E : Environment
	{
		/// <summary>
		/// Sample heights parsed in Configure, one per XSpacing step along x; Cleanup replaces the
		/// list with a new empty one.
		/// </summary>
		private List<double> yCoordinates = new List<double>();
		/// <summary>
		/// Corners of BoundingBox: beginPoint supplies xPhysicalHigh and yPhysicalLow, endPoint
		/// supplies xPhysicalLow and yPhysicalHigh.
		/// </summary>
		private Point beginPoint;
		private Point endPoint;

		/// <summary>
		/// Padding added above and below the y range for the rectangle and x tick baseline; for y
		/// from 0 to 100 it is 5 units each side.
		/// </summary>
		private const double BOUNDING_RECTANGLE_PERCENT = 0.05;

		//For scaling:
		private double xPhysicalLow;
		private double xPhysicalHigh;
		private double yPhysicalLow;
		private double yPhysicalHigh;
		private double xLow;
		private double xHigh;
		private double yLow;
		private double yHigh;
		private double xLength;
		private double yLength;
		private double xSpacing;
		/// <summary>
		/// Logical-to-physical factors; they stay 0 when the matching logical range is empty, which
		/// puts every mapped point on the low physical edge.
		/// </summary>
		private double xRatio;
		private double yRatio;
		private double deltaY;
		/// <summary>
		/// Tick state written by whichever of CalculateXTicks or CalculateYTicks ran last: first
		/// tick value, minor step, label decimals and major (labelled) step.
		/// </summary>
		private double first;
		private double delta;
		private int decimals;
		private double deltaLong;

		private string xLabel;
		private string yType;

		private Font labelFont;
		/// <summary>
		/// Height of a laid-out "A" in the label font, used to offset labels and reserve space.
		/// </summary>
		private double fontHeight;

		private string spectrumClass;

		private const double GRAPHIC_STROKE_WIDTH = 0.5;
		/// <summary>
		/// The major tick count is a physical length divided by this, floored, but never below
		/// MIN_TICK_COUNT.
		/// </summary>
		private const double MIN_TICK_SPACING = 1500;//CDXML units 
		private const int MIN_TICK_COUNT = 2;

		public SpectrumProcessor()
		{
			
		}

		protected override void Process()
		{
			List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();
			List<SegmentConfiguration> segments = new List<SegmentConfiguration>();

			//Get color:
			Color fgColor = ConvertColor(Element.GetElements("Color")[0]);

			//Calculate and initialize scale values:
			//Calc the x and y ranges:
			xLow = Double.Parse(Element.GetAttribute("XLow"));
			// Classifies nonzero runs: one sample between zeros counts as a stick (trueCount), a
			// longer run as a continuous stretch (falseCount), which the inner loop skips to its
			// end. E.g. 0,5,0,0,3,4,0 gives one of each.
			int trueCount = 0;
			int falseCount = 0;
			for (int i = 1; i < yCoordinates.Count - 1; i++)
			{
				double before = yCoordinates[i - 1];
				double cur = yCoordinates[i];
				double after = yCoordinates[i + 1];
				
				if (cur != 0 && before == 0)
				{
					if (after == 0)
					{
						trueCount++;
					}
					else
					{
						while (i < yCoordinates.Count - 1 && yCoordinates[i + 1] != 0)
						{
							i++;
						}
						falseCount++;
					}
				}
			}
			// Stick drawing is used only when at least one isolated peak exists and at most one
			// continuous run does; the example above gives true.
			bool fillBelow = trueCount > 0 && falseCount <= 1;

			// x advances once per sample, so xHigh ends one step past the last sample: 4 samples
			// from 100 with spacing 2 give xHigh 108.
			double x = xLow;
			foreach (double y in yCoordinates)
			{
				if (y < yLow)
				{
					yLow = y;
				}
				if (y > yHigh)
				{
					yHigh = y;
				}
				x += xSpacing;
			}
			xHigh = x;

			if (xHigh - xLow != 0)
			{
				xRatio = (xPhysicalHigh - xPhysicalLow) / (xHigh - xLow);
			}
			if (yHigh - yLow != 0)
			{
				yRatio = (yPhysicalHigh - yPhysicalLow) / (yHigh - yLow);
			}

			//Run through the y coordinates, generating segments to produce the spetrum:
			double yMin = 0;

			// yMin shifts the flipped curve when data dip below 0.
			if (yLow < 0) { yMin = yLow; }

			Point previousEndPoint = null;
			x = xLow;

			// Samples are drawn at yHigh - y + yMin, so a 0 sample with yMin 0 lands exactly at
			// this physical y, making it the baseline.
			double yZero = YLogicalToyPhysical(yHigh);
			foreach (double y in yCoordinates)
			{
				// Values are mirrored: with yLow 0 and yHigh 10, a sample of 10 maps to logical 0,
				// which is yPhysicalLow.
				Point endPoint = new Point(XLogicalToxPhysical(x), YLogicalToyPhysical(yHigh - y + yMin));

				if (previousEndPoint != null)
				{
					// Stick mode: a baseline piece from the previous x, then a vertical line up to
					// the sample and back down, so peaks appear as separate sticks.
					if (fillBelow)
					{
						SegmentConfiguration left = new SegmentConfiguration(
							new Point(
								previousEndPoint.X, yZero),
								new Point(
								endPoint.X, yZero)
							);
						segments.Add(left);

						SegmentConfiguration middle = new SegmentConfiguration(
							new Point(
								endPoint.X,
								yZero
								),
							endPoint
							);
						segments.Add(middle);

						SegmentConfiguration right = new SegmentConfiguration(
							endPoint,
							new Point(
								endPoint.X, yZero)
							);
						segments.Add(right);
					}
					else
					{ 
						// Line mode joins consecutive samples directly.
						SegmentConfiguration middle = new SegmentConfiguration(
							previousEndPoint,
							endPoint
							);
						segments.Add(middle);
					}
				}
				else
				{
					// The first sample starts with a vertical line from the baseline.
					SegmentConfiguration flat = new SegmentConfiguration(
						   new Point(
						   endPoint.X,
						   yZero
						   ),
					   endPoint
					   );
					segments.Add(flat);
				}

				previousEndPoint = endPoint;
				x += xSpacing;
			}

			SplineConfiguration spectrum = new SplineConfiguration(segments);
			spectrum.IsFill = false;
			spectrum.StrokeWidth = GRAPHIC_STROKE_WIDTH;
			configurations.Add(spectrum);

			// deltaY feeds the 5% padding at both ends of the rectangle and the tick baseline.
			deltaY = Math.Abs(yLow - yHigh);
			RectangleConfiguration boundingRectangle = new RectangleConfiguration(
				new Point(xPhysicalLow, YLogicalToyPhysical(yLow - BOUNDING_RECTANGLE_PERCENT * deltaY)),
				new Point(xPhysicalHigh, YLogicalToyPhysical(yHigh + BOUNDING_RECTANGLE_PERCENT * deltaY)));
			boundingRectangle.StrokeWidth = 1;
			boundingRectangle.Color = fgColor;
			configurations.Add(boundingRectangle);

			//X Axis numbering:
			CalculateXTicks();

			// maxYPhy is the padded rectangle edge on the yHigh side; x ticks start there and
			// extend a quarter tick length.
			double maxX = Math.Max(xLow, xHigh);
			double maxYPhy = YLogicalToyPhysical(yHigh + BOUNDING_RECTANGLE_PERCENT * deltaY);
			x = first;

			for (; x < maxX; x += delta)
			{
				Point physicalSegmentStart = new Point(XLogicalToxPhysical(x), maxYPhy);
				Point physicalSegmentEnd;

				// A tick is major when x modulo deltaLong is under 10% of it: with deltaLong 10, x
				// 20 gives 0 and gets a label, x 22 gives 2 and does not.
				if (x % deltaLong < 0.1 * deltaLong)//x mod deltaLong is zero
				{
					physicalSegmentEnd = new Point(XLogicalToxPhysical(x), maxYPhy + GetXTickLengthLong() / 4);

					CompositeTextConfiguration label = new CompositeTextConfiguration();
					TextConfiguration text = new TextConfiguration(
							XLogicalToxPhysical(x),
							YLogicalToyPhysical(yHigh + BOUNDING_RECTANGLE_PERCENT * deltaY) + GetXTickLengthShort(), 1
						);
					
					// Rounded to the decimals computed by CalculateXTicks.
					text.AddPart(
						Convert.ToString(Math.Round(x, decimals)),
						labelFont,
						fgColor
					);
					label.Justification = TextConfiguration.theCenterJustification;
					label.AddLine(text);

					configurations.Add(label);
				}
				else
				{
					physicalSegmentEnd = new Point(XLogicalToxPhysical(x), maxYPhy + GetXTickLengthShort() / 4);
				}

				SegmentConfiguration tick = new SegmentConfiguration(
					physicalSegmentStart, physicalSegmentEnd
				);
				tick.StrokeWidth = 1;
				configurations.Add(tick);
			}
			//End X Axis numbering.
			if (xLabel != null)
			{
				// Centred on the middle of the logical x range, below the ticks by a quarter long
				// tick, two gaps and one font height.
				CompositeTextConfiguration label = new CompositeTextConfiguration();
				TextConfiguration text = new TextConfiguration(
					XLogicalToxPhysical((xHigh - xLow) / 2 + xLow),
					maxYPhy + GetXTickLengthLong() / 4 + GetXTickGap() * 2 + fontHeight,
					1
				);
				text.AddPart(
					xLabel,
					labelFont,
					fgColor
				);
				label.Justification = TextConfiguration.theCenterJustification;
				label.AddLine(text);

				configurations.Add(label);
			}

			//Y Axis numbering:
			if (yType != null && !(yType.Equals("Unknown")))
			{
				// Overwrites first, delta, deltaLong and decimals with y-axis values.
				CalculateYTicks();

				double maxY = Math.Max(yLow, yHigh);
				// Physical x of xHigh, whose side depends on spectrum class; y ticks extend from
				// it toward smaller physical x.
				double minX = XLogicalToxPhysical(xHigh);

				for (double y = first; y <= maxY; y += delta)
				{
					Point physicalSegmentEnd = new Point(minX, YLogicalToyPhysical(yHigh - y + yMin));
					Point physicalSegmentStart;

					// IEEERemainder lets values just under a multiple pass too: with deltaLong 10,
					// y 19.99 gives -0.01, which is under 1.
					if (Math.Abs(Math.IEEERemainder(y, deltaLong)) < 0.1 * deltaLong)//y mod deltaLong is zero
					{
						physicalSegmentStart = new Point(minX - GetYTickLengthLong() / 4, YLogicalToyPhysical(yHigh - y + yMin));

						CompositeTextConfiguration label = new CompositeTextConfiguration();
						TextConfiguration text = new TextConfiguration(
							minX - GetYTickLengthLong() / 4,
							YLogicalToyPhysical(yHigh - y + yMin) + fontHeight / 2,
							1
						);
						
						// y runs over round values, placed where the flipped curve draws them.
						double yValue = y;
						text.AddPart(
							Convert.ToString(Math.Round(yValue, decimals)),
							labelFont,
							fgColor
						);
						// Right-justified at the tick start so the label ends at the tick.
						label.Justification = TextConfiguration.theRightJustification;
						label.AddLine(text);

						configurations.Add(label);
					}
					else
					{
						physicalSegmentStart = new Point(minX - GetYTickLengthShort() / 4, YLogicalToyPhysical(yHigh - y + yMin));
					}
					SegmentConfiguration tick = new SegmentConfiguration(
						physicalSegmentStart, physicalSegmentEnd
					);
					tick.StrokeWidth = 1;
					configurations.Add(tick);
				}
			}
			// Every part goes into one group carrying the foreground colour and z-order, returned
			// through ResultingConfiguration.
			CompositeShapeConfiguration group = new CompositeShapeConfiguration(
				"Spectrum", configurations);
			group.Color = fgColor;
			group.ZOrder = zOrder;
			ResultingConfiguration = group;
		}
		/// <summary>
		/// NMR without a PPM label, and UVVis, run x reversed. With xLow 0, xHigh 10, xRatio 50, x
		/// 2 maps to xPhysicalLow + 100 normally and + 400 reversed.
		/// </summary>
		private double XLogicalToxPhysical(double xCoordinate)
		{
			double result;

			if (    (spectrumClass.Equals("NMR") && !("PPM".Equals(xLabel))) ||
				    spectrumClass.Equals("UVVis")	)
			{
				//0  .. xPhysicalLow
				//10 .. xPhysicalHigh
				//x  .. output

				result = xPhysicalLow + (xHigh - xCoordinate) * xRatio;
			}
			else {	
				//0  .. xPhysicalLow
				//10 .. xPhysicalHigh
				//x  .. output

				result = xPhysicalLow + (xCoordinate - xLow) * xRatio;
			}
			return result;
		}

		/// <summary>
		/// Linear map with yLow at yPhysicalLow; yRatio's sign follows the order of the physical
		/// edges.
		/// </summary>
		private double YLogicalToyPhysical(double yCoordinate)
		{
			//Just translation:
			return yPhysicalLow + (yCoordinate - yLow) * yRatio;
		}

		//Computes only the size necessary parameters.
		private void CalculateYTicks()
		{
			// Major count is physical height / MIN_TICK_SPACING, floored, at least 2; range /
			// count is snapped down to 1, 2 or 5 times a power of ten. E.g. range 0..100 and
			// height 4000 give count 2, 50, deltaLong 50, delta 10, first 0.
			double physicalLength = Math.Abs(yPhysicalLow - yPhysicalHigh);
			int tickNumber = (int)Math.Floor(physicalLength / MIN_TICK_SPACING);
			if (tickNumber < MIN_TICK_COUNT)
			{
				tickNumber = MIN_TICK_COUNT;
			}

			double logicalLength = Math.Abs(yLow - yHigh);
			if (tickNumber < 2)
			{
				tickNumber = 2;
				deltaLong = logicalLength / tickNumber;

				double[] nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0] * 2;
				nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0];
			}
			else
			{
				deltaLong = logicalLength / tickNumber;

				double[] nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0];
			}

			first = deltaLong * Math.Ceiling(yLow / deltaLong);
			// Fractional digits for labels, capped at 10: deltaLong 0.05 gives floor(log10) -2, so
			// 2 digits; 50 gives 0.
			decimals = (int)Math.Floor(Math.Log10(deltaLong));
			if (decimals < 0)
				decimals = Math.Min(10, -decimals);
			else
				decimals = 0;

			// Minor step halves the major step for leading digits 1 and 2 and fifths it for 5.
			switch (Get125Number(deltaLong))
			{
				case 1:
					delta = deltaLong / 2;
					break;
				case 2:
					delta = deltaLong / 2;
					break;
				case 5:
					delta = deltaLong / 5;
					break;
			}
			// Smallest multiple of delta at or above yLow.
			first = delta * Math.Ceiling(yLow / delta);
		}

		//Computes only the size necessary parameters.
		private void CalculateXTicks()
		{
			double yAxisThickness = GetYAxisThickness();
			// The x range is scaled by 20, as GetYAxisThickness also does, and reduced by the axis
			// thickness twice. E.g. width 300: 6000, thickness 800, 4400, available |800 - 4400| =
			// 3600, so 2 ticks.
			double physicalLength = Math.Abs(xPhysicalLow * 20 - xPhysicalHigh * 20);
			physicalLength = physicalLength - yAxisThickness * 2;
			double availablePhysicalSpace = Math.Abs(yAxisThickness - physicalLength);
			int tickNumber = (int)Math.Floor(availablePhysicalSpace / MIN_TICK_SPACING);
			if (tickNumber < MIN_TICK_COUNT)
			{
				tickNumber = MIN_TICK_COUNT;
			}

			double logicalLength = Math.Abs(xLow - xHigh);
			if (tickNumber < 2)
			{
				tickNumber = 2;
				deltaLong = logicalLength / tickNumber;

				double[] nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0] * 2;
				nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0];
			}
			else
			{
				deltaLong = logicalLength / tickNumber;

				double[] nearestUpper125DeltaLongArray
					= NearestSmaller125(deltaLong);
				deltaLong = nearestUpper125DeltaLongArray[0];
			}

			first = deltaLong * Math.Ceiling(xLow / deltaLong);
			decimals = (int)Math.Floor(Math.Log10(deltaLong));
			if (decimals < 0)
				decimals = Math.Min(10, -decimals);
			else
				decimals = 0;

			switch (Get125Number(deltaLong))
			{
				case 1:
					delta = deltaLong / 2;
					break;
				case 2:
					delta = deltaLong / 2;
					break;
				case 5:
					delta = deltaLong / 5;
					break;
			}
			// Smallest multiple of delta at or above xLow.
			first = delta * Math.Ceiling(xLow / delta);
		}

		/// <summary>
		/// Returns in [0] the largest of 1, 2 or 5 times a power of ten not above |input|, and in
		/// [1] the exponent times the input's sign; 0 gives {0, 0}. E.g. 37 gives {20, 1}, -37
		/// gives {20, -1}.
		/// </summary>
		private double[] NearestSmaller125(double inputNumber)
		{
			double[] result = new double[2];
			double d;
			int i;
			int t = 1;

			if (inputNumber < 0)
			{
				inputNumber = -inputNumber;
				t = -1;
			}
			if (inputNumber == 0)
			{
				result[0] = 0;
				result[1] = 0;
				return result;
			}
			i = (int)Math.Floor(0.1 + Math.Floor(Math.Log10(inputNumber)));
			d = Math.Pow(10, i);

			if (inputNumber < 2 * d)
				result[0] = d;
			else if (inputNumber < 5 * d)
				result[0] = 2 * d;
			else if (inputNumber < 10 * d)
				result[0] = 5 * d;
			else
				result[0] = 10 * d;

			result[1] = i * t;
			return result;
		}

		//Returns an integer v:
		// 1 means the 1 is the first digit of the number (1X...); 
		// 2 means the 2 is the first digit of the number (2X...)
		// 5 meanst the 5 is the first digit of the number (5X...)
		private int Get125Number(double delta)
		{
			// E.g. 50 / 10 gives 5, and 0.2 / 0.1 gives 2.
			return (int)(0.5 + delta / Math.Pow(10, Math.Floor(Math.Log10(delta))));
		}

		protected override void Configure()
		{
			base.Configure();

			translator.cdxml.CDXMLEnvironment env
				 = (translator.cdxml.CDXMLEnvironment)(object)Environment;

			labelFont = new translator.graphics.Font();
			labelFont.Name = env.LabelFont;
			labelFont.Size = env.LabelFontSize.ToString();
			labelFont.Style = new translator.graphics.StyleElement(
					env.LabelFace);

			// Bounds of one laid-out capital letter give the label line height.
			GraphicsPath fontLayout = env.CreateTextLayout("A", 0, 0, labelFont.Name, 0,
				Single.Parse(labelFont.Size), 0);
			System.Drawing.RectangleF layoutBounds = fontLayout.GetBounds();

			fontHeight = layoutBounds.Height;

			// Samples are split on spaces and newlines; empty pieces are skipped and unparsable
			// ones dropped, so later samples move one x step earlier.
			string spectrumString = Element.Value;
			spectrumString = spectrumString.Replace("\n", " ");
			string[] valueArray = spectrumString.Split(' ');
			foreach (string value in valueArray)
			{
				if (value.IndexOf("e") >= 0)
				{
					value.Replace("e", "E");
				}
				if (!value.Equals(""))
				{
					try
					{
						yCoordinates.Add(Double.Parse(value));
					}
					catch (System.FormatException) { }
				}
			}

			spectrumClass = Element.GetAttribute("Class");
			List<Point> points = ParsePoints(Element.GetAttribute("BoundingBox"), Element);
			beginPoint = points[0];
			endPoint = points[1];

			xLow = Double.Parse(Element.GetAttribute("XLow"));
			xSpacing = Double.Parse(Element.GetAttribute("XSpacing"));
			yType = Element.GetAttribute("YType");

			// Physical x runs from endPoint to beginPoint and y from beginPoint to endPoint;
			// Process's ratio signs follow this order.
			xPhysicalLow = endPoint.X;
			xPhysicalHigh = beginPoint.X;
			yPhysicalLow = beginPoint.Y;
			yPhysicalHigh = endPoint.Y;

			// These are seeds for the min/max scan in Process. yLow and yHigh start at 0, so the
			// scanned range always holds 0, the baseline the values are flipped and drawn from.
			xLow = Double.MaxValue;
			xHigh = 0;
			yLow = 0;
			yHigh = 0;
			xRatio = 0;
			yRatio = 0;

			// xLength keeps the raw width, yLength is divided by 20; the tick length getters read
			// them, so they must be set before the gaps below.
			xLength = Math.Abs(xPhysicalHigh - xPhysicalLow);
			yLength = Math.Abs(yPhysicalHigh - yPhysicalLow) / 20; //There are 20 cdxml units in 1 Angstrom

			// An explicit XAxisLabel wins; otherwise XType PartsPerMillion gives PPM, which also
			// stops NMR spectra from being reversed in XLogicalToxPhysical.
			if (Element.HasAttribute("XAxisLabel"))
			{
				xLabel = Element.GetAttribute("XAxisLabel");
			}
			else if (Element.HasAttribute("XType"))
			{
				if (Element.GetAttribute("XType").Equals("PartsPerMillion"))
				{
					xLabel = "PPM";
				}
			}

			double y_left_gap = GetYTickGap();
			if (yType != null && !(yType.Equals("Unknown")))
			{
				y_left_gap = GetYTickGap();
			}
			// Each physical edge is shifted by a tick-and-label gap: x ends by tick gaps,
			// yPhysicalLow by a short tick, yPhysicalHigh by a long tick, gap and font height.
			xPhysicalLow = xPhysicalLow - y_left_gap;

			double x_bottom_gap = GetYTickGap();
			if (yType != null && !(yType.Equals("Unknown")))
			{
				x_bottom_gap = GetXTickLengthLong() + GetXTickGap() + fontHeight;
			}
			xPhysicalHigh = xPhysicalHigh + x_bottom_gap;

			double y_low_gap = GetXTickLengthShort();
			yPhysicalLow = yPhysicalLow + y_low_gap;

			double y_high_gap = GetXTickLengthLong() + GetXTickGap() +	fontHeight;
			yPhysicalHigh = yPhysicalHigh - y_high_gap;
		}

		/// <summary>
		/// Resets samples, ranges and labels; ratios, tick state and font are rewritten by the next
		/// Configure and Process.
		/// </summary>
		protected override void Cleanup()
		{
			xPhysicalLow = 0;
			xPhysicalHigh = 0;
			yPhysicalLow = 0;
			yPhysicalHigh = 0;
			xLow = 0;
			xHigh = 0;
			yLow = 0;
			yHigh = 0;
			yCoordinates = new List<double>();
			xLow = 0;
			xSpacing = 0;
			deltaY = 0;
			xLength = 0;
			yLength = 0;
			xLabel = null;
			spectrumClass = null;

			base.Cleanup();
		}

		/// <summary>
		/// 25 below width 400, then 15 + xLength/40 (2000 gives 65), reaching 115 at 4000 and
		/// staying there.
		/// </summary>
		public double GetXTickLengthLong()
		{
			if (xLength < 400)
			{
				return 25;
			}
			else if (xLength < 4000)
			{
				return 15 + xLength / 40;
			}
			else
			{
				return 115;
			}
		}

		/// <summary>
		/// Short ticks are 60% and gaps 20% of the long x tick.
		/// </summary>
		public double GetXTickLengthShort()
		{
			return 0.6 * GetXTickLengthLong();
		}

		public double GetXTickGap()
		{
			return 0.2 * GetXTickLengthLong();
		}

		/// <summary>
		/// Same thresholds as the x version, applied to yLength.
		/// </summary>
		public double GetYTickLengthLong()
		{
			if (yLength < 400)
			{
				return 25;
			}
			else if (yLength < 4000)
			{
				return 15 + yLength / 40;
			}
			else
			{
				return 115;
			}
		}

		/// <summary>
		/// Short y ticks and the y gap scale with GetXTickLengthLong.
		/// </summary>
		public double GetYTickLengthShort()
		{
			return 0.6 * GetXTickLengthLong();
		}

		public double GetYTickGap()
		{
			return 0.2 * GetXTickLengthLong();
		}

		// return value is in CDXML units
		private double GetYAxisThickness()
		{
			// Width scaled by 20, then bucketed: a physical width of 50 gives 1000, so a thickness
			// of 200.
			double spectrumWidth = (xPhysicalHigh * 20) - (xPhysicalLow * 20);
			double yAxisThickness;

			if (spectrumWidth < 750)
			{
				yAxisThickness = 100;
			}
			else if (spectrumWidth < 1500)
			{
				yAxisThickness = 200;
			}
			else if (spectrumWidth < 3000)
			{
				yAxisThickness = 450;
			}
			else
			{
				yAxisThickness = 800;
			}
			
			return yAxisThickness;
		}
	}
}
