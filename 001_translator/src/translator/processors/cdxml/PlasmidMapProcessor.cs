/*
 * Reads a ring radius and a center from the element and draws a single short radial tick across
 * that ring, wrapped in a composite named "Plasmidmap". Configure must run before Process, because
 * Process relies on the parsed radius and center; Cleanup resets both.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    public class PlasmidMapProcessor<E> : CDXMLProcessor<E> where E : Environment
    {

        private double ringRadius;
        protected Point centerPoint;

        protected double RingRadius
        {
            get
            {
                return ringRadius;
            }
            set
            {
                ringRadius = value;
            }
        }

        protected Point CenterPoint
        {
            get
            {
                return centerPoint;
            }
            set
            {
                centerPoint = value;
            }
        }

        protected override void Cleanup()
        {
            ringRadius = 0;
            centerPoint = null;
            base.Cleanup();
        }

        protected override void Configure()
        {
            base.Configure();
            // The raw RingRadius value is divided by 65536 before use; a non-numeric value makes
            // Double.Parse throw.
            ringRadius = Double.Parse(Element.GetAttribute("RingRadius")) / 65536;
            centerPoint = CDXMLProcessor<E>.ParseCoords(Element.GetAttribute("p"), Element);
        }

        protected override void Process()
        {
            List<IShapeBuilderConfiguration> roots = new List<IShapeBuilderConfiguration>();
            // The tick is one tenth of the radius long and centered on the ring: for a radius of
            // 100, its ends sit at distances 95 and 105 from the center. Both ends use the same
            // angle of -π/2, so the tick lies along a single radial line.
            double height = ringRadius / 20;
            var bp1 = GeometricOperations.Offset(centerPoint, -Math.PI / 2, ringRadius - height);
            var bp2 = GeometricOperations.Offset(centerPoint, -Math.PI / 2, ringRadius + height);
            SegmentConfiguration seg = new SegmentConfiguration(bp1, bp2);
            seg.Color = color;
            seg.StrokeWidth = lineWidth;
            roots.Add(seg);

            CompositeShapeConfiguration finalSegment
                = new CompositeShapeConfiguration
                    ("Plasmidmap", roots);
            finalSegment.ZOrder = zOrder;

            ResultingConfiguration = finalSegment;
        }
    }
}
