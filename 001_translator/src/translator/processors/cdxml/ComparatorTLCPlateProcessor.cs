/*
 * Orders parsed lane elements by their integer TlcSpotOrder attribute, ascending, so the TLC plate
 * processor numbers lanes, and so places them along the plate's width, in that order.
 */
namespace translator.processors.cdxml {
	using System;
	using System.Collections.Generic;


	public class ComparatorTLCPlateProcessor : IComparer<ParsedElement> {
		//  Compares by the TlcSpotOrder attribute.
		public int Compare(ParsedElement firstElement, ParsedElement newElement) {
			double elementOrder = Int32.Parse(firstElement.GetAttribute("TlcSpotOrder"));
			double newElementOrder = Int32.Parse(newElement.GetAttribute("TlcSpotOrder"));
			int result = 0;
			if (elementOrder > newElementOrder) {
				result = 1;
			} else if (elementOrder < newElementOrder) {
				result = -1;
			} else {
				result = 0;
			}
			return result;
		}
	}
}
