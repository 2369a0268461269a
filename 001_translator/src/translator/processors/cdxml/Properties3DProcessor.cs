/*
 * An arc processor that can take its geometry from 3D attributes: when Center3D, MajorAxisEnd3D or
 * MinorAxisEnd3D is present, it replaces the matching point, and any absent one keeps its earlier
 * value.
 */
namespace translator.processors.cdxml
{
	using translator.graphics.shapes.builders.configurations;
	using System;
	using System.Collections.Generic;
	using graphics.shapes.builders;
	using utils;

	public class Properties3DProcessor<E> : ArcProcessor<E> where E : translator.Environment
	{
		
		protected List<Point> basisElementsPosition;
		protected string type;
		
		/// <summary>
		/// Takes the vector from planeOrigin to pt and dots it with the unit normal, giving a
		/// signed length. It returns planeNormal scaled by that length, using the normal as given
		/// rather than normalized.
		/// </summary>
		protected Point PointToPlane(Point pt, Point planeOrigin, Point planeNormal)
		{
			Point diff = pt.Substract(planeOrigin);
			double norm = GeometricOperations.Distance(planeNormal);
			double offset = diff.DotProduct(planeNormal.ByScalar(1.0 / norm));
			return planeNormal.ByScalar(offset);
		}
		
		override protected void calculateBasicAttributes()
		{
			var el = this.Element;
			if (el.HasAttribute("Center3D"))
			{
				this.center = CDXMLProcessor<E>.ParseCoords(el.GetAttribute("Center3D"), el);
			}
			if (el.HasAttribute("MajorAxisEnd3D"))
			{
				this.majorAxisEnd = CDXMLProcessor<E>.ParseCoords(el.GetAttribute("MajorAxisEnd3D"), el);
			}
			if (el.HasAttribute("MinorAxisEnd3D"))
			{
				this.minorAxisEnd = CDXMLProcessor<E>.ParseCoords(el.GetAttribute("MinorAxisEnd3D"), el);
			}
		}
	}
}
