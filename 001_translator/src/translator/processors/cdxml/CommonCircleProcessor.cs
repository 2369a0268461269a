using System;
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using System.Drawing.Drawing2D;
using translator.utils;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.cdxml;
using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Common code shared between CircleProcessor and Ellipse processor
    ///    since they are very similar 
    /// </summary>
    public abstract class CommonCircleProcessor<E> : DrawingElementProcessor<E> where E : Environment
	{
        private List<Point> ovalPoints = new List<Point>();
        protected string ovalType;
        protected string orbitalType;

        /// <summary>
        /// Reads OvalType lazily on first access and caches it; an element without the attribute
        /// yields whatever GetAttribute returns for a missing name.
        /// </summary>
        protected override string TypeString
		{
			get {
				if(ovalType == null) {
					this.OvalType = Element.GetAttribute("OvalType");
				}
				return ovalType;
			}
		}
		
		
		public string OvalType {
			get {
				return ovalType;
			}
			set {
				ovalType = value;
			}
		}
		
		public List<Point> OvalPoints {
			get {
				return ovalPoints;
			}
			set {
				ovalPoints = value;
			}
		}

        public CommonCircleProcessor()
		{
		}
		

		/// <summary>
		/// Clears the per-element state so the processor can be reused for the next element without
		/// carrying values over.
		/// </summary>
		protected override void Cleanup() {
			ovalPoints = null;
			ovalType = null;
            orbitalType = null;
			myEnvironment = default(E);
			base.Cleanup();
		}
		
		protected override void Configure()
		{
			base.Configure();
			ParsedElement element = this.Element;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;

			// Attributes on the element override environment-wide defaults; double.Parse uses the
			// current culture and throws on malformed text.
			if(element.HasAttribute("LineWidth")) {
				LineWidth = double.Parse(element.GetAttribute("LineWidth"));
			} else {
				LineWidth = environment.LineWidth;
			}
			if(element.HasAttribute("BoldWidth")) {
				BoldWidth = double.Parse(element.GetAttribute("BoldWidth"));
			} else {
				BoldWidth = environment.BoldWidth;
			}
			// orbitalType stays null when the attribute is absent, which Process relies on to skip
			// the background fill.
			if(element.HasAttribute("OrbitalType")) {
				orbitalType = element.GetAttribute("OrbitalType");
			}
			if(BoundingBox != null) {
				OvalPoints = CDXMLProcessor<E>.ParsePoints(BoundingBox, this.Element);
			}
		}
		
		/// <summary>
		/// Converts an oval to a region class 
		/// </summary>
		/// <param name="x">X is the upper left bounding point for the oval</param>
		/// <param name="y">Y is the upper left bounding point for the oval</param>
		/// <param name="radius">The radius of the oval</param>
		protected Region ConvertOvalToRegion(double x, double y, double radius) {
			return ConvertOvalToRegion(x, y, radius, radius);
		}
		
		/// <summary>
		/// Converts an oval to a region class 
		/// </summary>
		/// <param name="x">X is the upper left bounding point for the oval</param>
		/// <param name="y">Y is the upper left bounding point for the oval</param>
		/// <param name="radiusX">The radius on the x-axis of the oval</param>
		/// <param name="radiusY">The radius on the y-axis of the oval</param>
		protected Region ConvertOvalToRegion(double x, double y, 
		                                     double radiusX, double radiusY) {
			// AddEllipse takes a bounding box, so x and y are its upper-left corner and the two
			// extents act as width and height, not radii.
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse((float)x, (float)y, (float)radiusX, (float)radiusY);
			return new Region(path);
		}

    }
}
