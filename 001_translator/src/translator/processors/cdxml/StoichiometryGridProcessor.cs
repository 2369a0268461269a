using System;
using System.Collections.Generic;

using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws the ruling of a stoichiometry grid: a row per component and a column per datum,
    /// laid out around the boxes of the data texts. The texts themselves are T elements of the
    /// page and are drawn by the text processor.
    /// </summary>
    public class StoichiometryGridProcessor<E> : CDXMLProcessor<E> where E : translator.Environment
    {
        protected override void Process()
        {
            ParsedElement grid = Element;
            Point origin = ParseCoords(grid.GetAttribute("P"), grid);
            List<ParsedElement> components = grid.GetElements("Component");

            double width = 0;
            List<double> columns = new List<double>();
            List<double> tops = new List<double>();
            List<double> bottoms = new List<double>();
            foreach (ParsedElement component in components)
            {
                width = Math.Max(width, double.Parse(component.GetAttribute("Width")));
                List<ParsedElement> data = component.GetElements("TextComponent");
                if (data.Count == 0)
                {
                    continue;
                }
                double top = double.MaxValue, bottom = double.MinValue;
                List<double> lefts = new List<double>();
                foreach (ParsedElement datum in data)
                {
                    Rectangle box = ParseBoundingBox(datum.GetAttribute("BoundingBox"), grid);
                    top = Math.Min(top, box.Top);
                    bottom = Math.Max(bottom, box.Bottom);
                    lefts.Add(box.Left);
                }
                tops.Add(top);
                bottoms.Add(bottom);
                // The component with the most data gives the columns.
                if (lefts.Count > columns.Count)
                {
                    columns = lefts;
                }
            }

            // The texts sit as far inside their cells as the first row sits below the grid's top
            // and the first column right of its left edge.
            double padding = tops.Count > 0 ? tops[0] - origin.Y : 0;
            List<double> rows = new List<double>();
            rows.Add(origin.Y);
            for (int row = 1; row < tops.Count; row++)
            {
                rows.Add((bottoms[row - 1] + tops[row]) / 2);
            }
            rows.Add(bottoms.Count > 0 ? bottoms[bottoms.Count - 1] + padding : origin.Y);

            columns.Sort();
            double inset = columns.Count > 0 ? columns[0] - origin.X : 0;
            double right = origin.X + width;
            List<double> verticals = new List<double>();
            verticals.Add(origin.X);
            for (int column = 1; column < columns.Count; column++)
            {
                verticals.Add(columns[column] - inset);
            }
            verticals.Add(right);

            List<IShapeBuilderConfiguration> lines = new List<IShapeBuilderConfiguration>();
            foreach (double y in rows)
            {
                lines.Add(new SegmentConfiguration(new Point(origin.X, y), new Point(right, y)));
            }
            foreach (double x in verticals)
            {
                lines.Add(new SegmentConfiguration(new Point(x, rows[0]), new Point(x, rows[rows.Count - 1])));
            }

            CompositeShapeConfiguration configuration = new CompositeShapeConfiguration("StoichiometryGrid", lines);
            configuration.Color = Color;
            configuration.StrokeWidth = LineWidth;
            configuration.ZOrder = ZOrder;
            ResultingConfiguration = configuration;
        }
    }
}
