using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GdiPlusHelper.Dom
{
    /// <summary>
    /// Turns a GDI+ Region into a GraphicsPath that outlines it. The region is read as its scans
    /// (the rectangles GDI+ splits it into) at a tenth of a unit (coarser for a large region), the boundary of their union is
    /// traced into closed loops, and the stair steps of slanted and curved edges are straightened
    /// again. Every loop becomes one closed figure whose last point repeats its first, so a reader
    /// that stops a figure at the point marked CloseSubpath has every corner before it. Outer
    /// boundaries and holes run in opposite directions, so the path fills right with FillMode.Winding.
    /// </summary>
    public class RegionToGraphicsPath
    {
        /// <summary>Scans are taken at this many steps per unit where the region is small enough.</summary>
        private const float SCALE = 10;

        /// <summary>
        /// libgdiplus rasterises a path region into at most 262144 bytes, a bit per pixel, and
        /// gives no scans beyond; a larger region is read at a coarser step to stay within it.
        /// </summary>
        private const double MAX_SCAN_PIXELS = 2000000;

        /// <summary>Stair steps closer than this (in steps) to a straight line are merged into it.</summary>
        private const double TOLERANCE = 1.0;

        private Region myRegion;

        public RegionToGraphicsPath(Region region)
        {
            myRegion = region;
        }

        public GraphicsPath GetGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            RectangleF bounds;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                bounds = myRegion.GetBounds(graphics);
            }
            float steps = SCALE;
            double area = (bounds.Width + 1) * (bounds.Height + 1);
            if (area * SCALE * SCALE > MAX_SCAN_PIXELS)
            {
                steps = (float)Math.Sqrt(MAX_SCAN_PIXELS / area);
            }
            RectangleF[] scans = GetScans(steps);
            // The shapes the region was combined from may be larger than the region itself; while
            // they are too large to rasterise, no scans come back, and a coarser step is tried.
            while (scans.Length == 0 && steps > 1)
            {
                steps = Math.Max(1, steps / 2);
                scans = GetScans(steps);
            }
            foreach (List<PointF> loop in TraceOutline(scans))
            {
                List<PointF> corners = Simplify(loop);
                if (corners.Count < 3)
                {
                    continue;
                }
                PointF[] points = new PointF[corners.Count + 1];
                for (int i = 0; i <= corners.Count; i++)
                {
                    PointF corner = corners[i % corners.Count];
                    points[i] = new PointF(corner.X / steps, corner.Y / steps);
                }
                path.StartFigure();
                path.AddLines(points);
                path.CloseFigure();
            }
            return path;
        }

        private RectangleF[] GetScans(float steps)
        {
            Matrix scale = new Matrix();
            scale.Scale(steps, steps);
            return myRegion.GetRegionScans(scale);
        }

        /// <summary>
        /// The boundary of the union of the rectangles, as loops of corners on the integer grid.
        /// The rectangles are cut into horizontal bands at every top and bottom; in each band the
        /// covered x ranges give the vertical edges, and where two bands differ the uncovered part
        /// gives a horizontal edge. Edges run with the inside on their right (y grows downwards).
        /// </summary>
        private static List<List<PointF>> TraceOutline(RectangleF[] scans)
        {
            List<int[]> rects = new List<int[]>();
            SortedSet<int> ys = new SortedSet<int>();
            foreach (RectangleF scan in scans)
            {
                int[] rect = new int[] { (int)Math.Round(scan.Left), (int)Math.Round(scan.Top), (int)Math.Round(scan.Right), (int)Math.Round(scan.Bottom) };
                if (rect[2] > rect[0] && rect[3] > rect[1])
                {
                    rects.Add(rect);
                    ys.Add(rect[1]);
                    ys.Add(rect[3]);
                }
            }
            rects.Sort((a, b) => a[1].CompareTo(b[1]));
            List<int> bandYs = new List<int>(ys);

            // Covered x ranges of each band, merged and sorted.
            List<List<int[]>> bands = new List<List<int[]>>();
            List<int[]> active = new List<int[]>();
            int next = 0;
            for (int band = 0; band + 1 < bandYs.Count; band++)
            {
                int top = bandYs[band];
                active.RemoveAll(r => r[3] <= top);
                while (next < rects.Count && rects[next][1] <= top)
                {
                    if (rects[next][3] > top)
                    {
                        active.Add(rects[next]);
                    }
                    next++;
                }
                List<int[]> ranges = new List<int[]>();
                foreach (int[] r in active)
                {
                    ranges.Add(new int[] { r[0], r[2] });
                }
                bands.Add(Merge(ranges));
            }

            Dictionary<long, List<int[]>> edges = new Dictionary<long, List<int[]>>();
            List<int[]> none = new List<int[]>();
            for (int band = 0; band < bands.Count; band++)
            {
                foreach (int[] range in bands[band])
                {
                    AddEdge(edges, range[0], bandYs[band + 1], range[0], bandYs[band]);
                    AddEdge(edges, range[1], bandYs[band], range[1], bandYs[band + 1]);
                }
            }
            for (int boundary = 0; boundary < bandYs.Count; boundary++)
            {
                List<int[]> above = boundary > 0 ? bands[boundary - 1] : none;
                List<int[]> below = boundary < bands.Count ? bands[boundary] : none;
                int y = bandYs[boundary];
                foreach (int[] range in Subtract(below, above))
                {
                    AddEdge(edges, range[0], y, range[1], y);
                }
                foreach (int[] range in Subtract(above, below))
                {
                    AddEdge(edges, range[1], y, range[0], y);
                }
            }

            List<List<PointF>> loops = new List<List<PointF>>();
            List<long> starts = new List<long>(edges.Keys);
            foreach (long start in starts)
            {
                while (edges[start].Count > 0)
                {
                    List<PointF> loop = new List<PointF>();
                    int[] edge = TakeEdge(edges, start, null);
                    int[] first = edge;
                    while (edge != null)
                    {
                        loop.Add(new PointF(edge[0], edge[1]));
                        if (edge[2] == first[0] && edge[3] == first[1])
                        {
                            break;
                        }
                        edge = TakeEdge(edges, Key(edge[2], edge[3]), edge);
                    }
                    loops.Add(loop);
                }
            }
            return loops;
        }

        private static long Key(int x, int y)
        {
            return ((long)x << 32) ^ (uint)y;
        }

        private static void AddEdge(Dictionary<long, List<int[]>> edges, int x1, int y1, int x2, int y2)
        {
            long key = Key(x1, y1);
            if (!edges.ContainsKey(key))
            {
                edges.Add(key, new List<int[]>());
            }
            edges[key].Add(new int[] { x1, y1, x2, y2 });
        }

        /// <summary>
        /// Takes an unused edge leaving the point. Where two loops touch at a corner, two edges
        /// leave it; the one turning furthest to the right is taken, which keeps the loops apart.
        /// </summary>
        private static int[] TakeEdge(Dictionary<long, List<int[]>> edges, long key, int[] incoming)
        {
            List<int[]> leaving;
            if (!edges.TryGetValue(key, out leaving) || leaving.Count == 0)
            {
                return null;
            }
            int[] best = leaving[0];
            if (incoming != null && leaving.Count > 1)
            {
                int dx = Math.Sign(incoming[2] - incoming[0]);
                int dy = Math.Sign(incoming[3] - incoming[1]);
                foreach (int[] candidate in leaving)
                {
                    int cx = Math.Sign(candidate[2] - candidate[0]);
                    int cy = Math.Sign(candidate[3] - candidate[1]);
                    // A right turn of (dx, dy) is (-dy, dx) when y grows downwards.
                    if (cx == -dy && cy == dx)
                    {
                        best = candidate;
                    }
                }
            }
            leaving.Remove(best);
            return best;
        }

        private static List<int[]> Merge(List<int[]> ranges)
        {
            ranges.Sort((a, b) => a[0].CompareTo(b[0]));
            List<int[]> merged = new List<int[]>();
            foreach (int[] range in ranges)
            {
                if (merged.Count > 0 && range[0] <= merged[merged.Count - 1][1])
                {
                    merged[merged.Count - 1][1] = Math.Max(merged[merged.Count - 1][1], range[1]);
                }
                else
                {
                    merged.Add(new int[] { range[0], range[1] });
                }
            }
            return merged;
        }

        /// <summary>
        /// The parts of the ranges a that the ranges b do not cover (both merged and sorted).
        /// </summary>
        private static List<int[]> Subtract(List<int[]> a, List<int[]> b)
        {
            List<int[]> result = new List<int[]>();
            foreach (int[] range in a)
            {
                int from = range[0];
                foreach (int[] cut in b)
                {
                    if (cut[1] <= from || cut[0] >= range[1])
                    {
                        continue;
                    }
                    if (cut[0] > from)
                    {
                        result.Add(new int[] { from, cut[0] });
                    }
                    from = Math.Max(from, cut[1]);
                }
                if (from < range[1])
                {
                    result.Add(new int[] { from, range[1] });
                }
            }
            return result;
        }

        /// <summary>
        /// Straightens a traced loop: the loop is split at its first corner and the corner
        /// farthest from it, and each half keeps only the corners that stand out more than
        /// TOLERANCE from the line through its ends (Douglas-Peucker).
        /// </summary>
        private static List<PointF> Simplify(List<PointF> loop)
        {
            if (loop.Count < 4)
            {
                return loop;
            }
            int far = 0;
            double farDistance = -1;
            for (int i = 1; i < loop.Count; i++)
            {
                double distance = Distance(loop[0], loop[i]);
                if (distance > farDistance)
                {
                    farDistance = distance;
                    far = i;
                }
            }
            List<PointF> result = new List<PointF>();
            List<PointF> first = loop.GetRange(0, far + 1);
            List<PointF> second = loop.GetRange(far, loop.Count - far);
            second.Add(loop[0]);
            Reduce(first, 0, first.Count - 1, result);
            Reduce(second, 0, second.Count - 1, result);
            return result;
        }

        /// <summary>
        /// Adds the kept corners of points[from..to) to result: points[from] and, recursively,
        /// the farthest corner between the ends when it lies beyond the tolerance.
        /// </summary>
        private static void Reduce(List<PointF> points, int from, int to, List<PointF> result)
        {
            int farthest = -1;
            double farDistance = TOLERANCE;
            for (int i = from + 1; i < to; i++)
            {
                double distance = DistanceToLine(points[i], points[from], points[to]);
                if (distance > farDistance)
                {
                    farDistance = distance;
                    farthest = i;
                }
            }
            if (farthest < 0)
            {
                result.Add(points[from]);
            }
            else
            {
                Reduce(points, from, farthest, result);
                Reduce(points, farthest, to, result);
            }
        }

        private static double Distance(PointF a, PointF b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private static double DistanceToLine(PointF point, PointF begin, PointF end)
        {
            double length = Distance(begin, end);
            if (length == 0)
            {
                return Distance(point, begin);
            }
            return Math.Abs((end.X - begin.X) * (begin.Y - point.Y) - (begin.X - point.X) * (end.Y - begin.Y)) / length;
        }
    }
}
