using System;
using translator;
using translator.cddom;
using translator.cddom.properties;
using translator.graphics;
using translator.graphics.shapes;
using translator.sources;
using translator.sources.impl;
using translator.utils;

namespace CDXMLFileSupport.svgrenderer.shapes.converters {
	/// <summary>
	/// Rounds and formats numbers written into SVG coordinate attributes so every converter emits
	/// the same compact text.
	/// </summary>
	public class SvgFormatting {
		/// <summary>
		/// Cooordinates precision in SVG document.
		/// </summary>
		private const int  COORDINATE_PRECISION = 2;

		/// <summary>
		/// The format provider for double numbers, that specifies that the 
		/// double number contain at most two digits after '.' character
		/// in the SVG document.
		/// </summary>
		private const String FORMAT_PROVIDER = ".##";

		/// <summary>
		/// Formats passed in coordinate according format provider.
		/// </summary>
		/// <param name="coordinate">The double number for formatting.</param>
		/// <returns>The formatted coordinate.</returns>
		public static String FormatCoordinate(Double coordinate) {
			// Rounding to two places before the ".##" format drops trailing zeros and the integer
			// zero, so 3.456 gives "3.46", 2.0 gives "2" and 0.004 gives "". Casting a NaN or
			// infinite double to Decimal throws.
			String formattedCoordinate = Decimal.Round((Decimal)coordinate, COORDINATE_PRECISION).ToString(FORMAT_PROVIDER);
			// The format leaves an empty string for any value that rounds to zero, which is not a
			// valid SVG number.
			if (String.IsNullOrEmpty(formattedCoordinate)) {
				formattedCoordinate = "0";
			}

			return formattedCoordinate;
		}
	}
}
