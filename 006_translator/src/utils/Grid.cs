/*
 * Splits the plane into square sections whose side is the split factor, feeds each section the
 * points and connecting segments of several named paths, and gathers the crossings those sections
 * find. For each id, AddPoint keeps the previous point and the origin of its section. Every point
 * after the first for an id is joined to the previous one by a segment, which is filed in each
 * section it is taken to touch. Intersection results are cached until clearIntersectionPoints is
 * called.
 */
using System;
using System.Collections.Generic;

namespace translator.utils
{
    public class Grid
    {
        private List<string> myAllowIds = new List<string>();
        private Dictionary<string, GridSection> mySections = new Dictionary<string, GridSection>();
        /// <summary>
        /// Side of a section; it must be nonzero, because section origins and keys are computed by
        /// dividing by it.
        /// </summary>
        internal int mySplitFactor;
        private Dictionary<string, Point> myLastPoints = new Dictionary<string, Point>();
        private Dictionary<string, int> myLastBeginsX = new Dictionary<string, int>();
        private Dictionary<string, int> myLastBeginsY = new Dictionary<string, int>();
        private List<IntersectionPoint> myIntersectionPoints = new List<IntersectionPoint>();

        public Grid(List<string> allowIds, int splitFactor)
        {
            this.myAllowIds.AddRange(allowIds);
            this.mySplitFactor = splitFactor;
        }

        public Grid(string allowId, int splitFactor)
        {
            this.myAllowIds.Add(allowId);
            this.mySplitFactor = splitFactor;
        }

        virtual public void AddPoint(Point point, string id)
        {
            GridSection tempGridSection = FindSection(point);
            Point lastPoint = null;
            if (myLastPoints.ContainsKey(id))
            {
                lastPoint = myLastPoints[id];
            }
            tempGridSection.AddPoint(point, id);
            if (lastPoint != null)
            {
                int lastBeginX = myLastBeginsX[id];
                int lastBeginY = myLastBeginsY[id];
                Line segment = new Line(id, lastPoint, point);
                tempGridSection.AddLine(segment);
                // The section changed along at least one axis, so the segment is also filed in the
                // previous point's section, under the new section's series number. A Point built
                // from the stored origin maps back to the same key, since origins are already
                // multiples of the split factor.
                if (tempGridSection.BeginX != lastBeginX || !(tempGridSection.BeginY == lastBeginY))
                {
                    FindSection(new Point((double)lastBeginX, (double)lastBeginY)).AddLine(segment, tempGridSection.CurrentSeries);
                }
                // A diagonal move, e.g. origin (0,0) to (10,10) with split 10: the differences are
                // (-10,-10), so the segment also goes to sections (0,10) and (10,0). Only these
                // two corners are added, however far apart the origins are.
                if (tempGridSection.BeginX != lastBeginX && !(tempGridSection.BeginY == lastBeginY))
                {
                    int differenceX = lastBeginX - tempGridSection.BeginX;
                    int differenceY = lastBeginY - tempGridSection.BeginY;
                    FindSection(new Point((double)tempGridSection.BeginX + differenceX, (double)tempGridSection.BeginY)).AddLine(segment, tempGridSection.CurrentSeries);
                    FindSection(new Point((double)tempGridSection.BeginX, (double)tempGridSection.BeginY + differenceY)).AddLine(segment, tempGridSection.CurrentSeries);
                }
            }
            // Remove then Add overwrites this id's stored state, ready for its next point.
            if (myLastBeginsX.ContainsKey(id))
            {
                myLastBeginsX.Remove(id);
            }
            myLastBeginsX.Add(id, tempGridSection.BeginX);
            if (myLastBeginsY.ContainsKey(id))
            {
                myLastBeginsY.Remove(id);
            }
            myLastBeginsY.Add(id, tempGridSection.BeginY);
            if (myLastPoints.ContainsKey(id))
            {
                myLastPoints.Remove(id);
            }
            myLastPoints.Add(id, point);
        }

        /// <summary>
        /// Drops the cache so that the next GetIntersectionPoints call rescans the sections, e.g.
        /// after more points were added.
        /// </summary>
        public void clearIntersectionPoints()
        {
            myIntersectionPoints = new List<IntersectionPoint>();
        }

        /// <summary>
        /// Only sections that already exist advance; sections created later start at series 0, so
        /// series numbers can differ between sections.
        /// </summary>
        public void NextSeries()
        {
            foreach (GridSection section in mySections.Values)
            {
                section.NextSeries();
            }
        }

        public List<IntersectionPoint> GetIntersectionPoints()
        {
            // Recomputed only while the cache is empty; if no section reports a crossing, every
            // call scans all sections again.
            if (myIntersectionPoints.Count == 0)
            {
                foreach (GridSection section in mySections.Values)
                {
                    myIntersectionPoints.AddRange(section.GetIntersections());
                }
            }
            return myIntersectionPoints;
        }

        public List<IntersectionPoint> GetIntersectionPoints(string id)
        {
            List<IntersectionPoint> intersectionPoints = new List<IntersectionPoint>();
            foreach (IntersectionPoint intPoint in GetIntersectionPoints())
            {
                if (intPoint.Id.Equals(id))
                {
                    intersectionPoints.Add(intPoint);
                }
            }
            return intersectionPoints;
        }

        public List<Line> GetIntersectionLines(string id)
        {
            List<Line> intersectionLines = new List<Line>();
            List<IntersectionPoint> intPoints = GetIntersectionPoints(id);
            foreach (IntersectionPoint iPoint in intPoints)
            {
                // Builds a cross mark of length 0.2 at each crossing, perpendicular to its
                // AlphaAngle: one end 0.1 along AlphaAngle + π/2, the other 0.1 along AlphaAngle −
                // π/2.
                intersectionLines.Add(new Line(GeometricOperations.Offset(iPoint, iPoint.AlphaAngle + System.Math.PI / 2, 0.1), GeometricOperations.Offset(iPoint, iPoint.AlphaAngle - System.Math.PI / 2, 0.1)));
            }
            return intersectionLines;
        }

        /// <summary>
        /// Creates and registers the section when its key is absent, so this never returns null.
        /// </summary>
        private GridSection FindSection(Point point)
        {
            GridSection gridSection = null;
            if (mySections.ContainsKey(CreateSectionId(point)))
            {
                gridSection = mySections[CreateSectionId(point)];
            }
            else
            {
                gridSection = CreateSection(point);
            }
            return gridSection;
        }

        private GridSection CreateSection(Point point)
        {
            // The int cast truncates toward zero, e.g. with split 10, x = 23.7 gives origin 20 and
            // x = -3.5 gives origin 0.
            int beginX = (int)(point.X / mySplitFactor) * mySplitFactor;
            int beginY = (int)(point.Y / mySplitFactor) * mySplitFactor;
            GridSection gridSection = new GridSection(CreateSectionId(point), myAllowIds, beginX, beginX + mySplitFactor, beginY, beginY + mySplitFactor);
            mySections.Add(gridSection.Id, gridSection);
            return gridSection;
        }

        private string CreateSectionId(Point point)
        {
            return CreateSectionId((int)point.X, (int)point.Y);
        }

        /// <summary>
        /// The key is the two origins joined by a comma, e.g. point (23.7, 41.2) with split 10
        /// gives "20,40", which matches the origins CreateSection computes.
        /// </summary>
        private string CreateSectionId(int beginX, int beginY)
        {
            return System.Convert.ToString((beginX / mySplitFactor) * mySplitFactor) + "," + System.Convert.ToString((beginY / mySplitFactor) * mySplitFactor);
        }
    }
}
