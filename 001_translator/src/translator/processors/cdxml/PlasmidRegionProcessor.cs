/*
 * Draws a plasmid region by letting the hollow-arrow base class build its shape, then wrapping
 * that single result in a "Plasmidmap" composite at this element's z-order.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{
    class PlasmidRegionProcessor<E> : HollowArrowProcessor<E> where E : Environment
    {
        private double regionStart;
        private double regionOffset;

        protected override void Cleanup()
        {
            regionStart = 0;
            regionOffset = 0;
            base.Cleanup();
        }

        protected override void Configure()
        {
            // If RegionStart or RegionOffset is not numeric, Double.Parse throws here, before the
            // base configuration runs.
            regionStart = Double.Parse(Element.GetAttribute("RegionStart"));
            regionOffset = Double.Parse(Element.GetAttribute("RegionOffset"));
            base.Configure();
        }

        protected override void Process()
        {

            base.Process();
            // This reads the configuration that base.Process has just produced, so the base call
            // has to come first.
            IShapeBuilderConfiguration finalConfig = myResultingConfiguration;
            List<IShapeBuilderConfiguration> roots
                = new List<IShapeBuilderConfiguration>();
            roots.Add(finalConfig);
            CompositeShapeConfiguration finalSegment
                = new CompositeShapeConfiguration(
                    "Plasmidmap", roots);
            finalSegment.ZOrder = zOrder;

            ResultingConfiguration = finalSegment;
        }
    }
}
