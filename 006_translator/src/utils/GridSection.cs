/*
 * Stores the points and segments of each allowed id for one grid cell, split into numbered series,
 * and finds where segments stored in the cell cross. Storage keys are the series number followed
 * by the id, e.g. series 2 and id "a" give "2a". The constructor calls NextSeries once, so a new
 * section starts at series 0 with an empty point list for each allowed id. GetIntersections tests
 * each stored line against the lines of every series up to the current one.
 */
using System.Collections.Generic;

namespace translator.utils
{
    public class GridSection
    {
        private string myId;
        private List<string> myAllowIds;
        private int myBeginX;
        private int myEndX;
        private int myBeginY;
        private int myEndY;
        /// <summary>
        /// Starts at -1 so that the NextSeries call in the constructor brings it to 0.
        /// </summary>
        private int mySeries = -1;
        private Dictionary<string, List<Point>> myPointBySeries = new Dictionary<string, List<Point>>();
        private Dictionary<string, List<Line>> myLinesBySeries = new Dictionary<string, List<Line>>();

        public GridSection(string id, List<string> allowIds, int beginX, int endX, int beginY, int endY)
        {
            myId = id;
            myBeginX = beginX;
            myEndX = endX;
            myBeginY = beginY;
            myEndY = endY;
            myAllowIds = allowIds;
            NextSeries();
        }

        virtual public void AddPoint(Point point, string id)
        {
            if (point != null)
            {
                // Point lists exist only for allowed ids in the current series, so an id outside
                // the allowed list makes this lookup throw KeyNotFoundException.
                List<Point> pointsTemp = myPointBySeries[CreateSerieId(id)];
                pointsTemp.Add(point);
            }
        }

        virtual public void AddLine(Line line)
        {
            AddLine(line, mySeries);
        }

        /// <summary>
        /// Line lists are created on demand for any id and series, but GetLinesBySerie reads back
        /// only those of allowed ids.
        /// </summary>
        virtual public void AddLine(Line line, int series)
        {
            if (line != null)
            {
                List<Line> linesTemp = null;
                if (myLinesBySeries.ContainsKey(CreateSerieId(line.Id, series)))
                {
                    linesTemp = myLinesBySeries[CreateSerieId(line.Id, series)];
                }
                else
                {
                    linesTemp = new List<Line>();
                    myLinesBySeries.Add(CreateSerieId(line.Id, series), linesTemp);
                }
                linesTemp.Add(line);
            }
        }

        public List<IntersectionPoint> GetIntersections()
        {
            List<IntersectionPoint> result = new List<IntersectionPoint>();

            // Each pair of lines is tested in both orders, and each line is also tested against
            // itself and its own series. A crossing can therefore yield two results, each taking
            // its Id from the line tested first.
            for (int i = 0; i <= mySeries; i++)
            {
                List<Line> serie = GetLinesBySerie(i);
                if (serie.Count != 0)
                {
                    foreach (Line line in serie)
                    {
                        for (int j = 0; j <= mySeries; j++)
                        {
                            List<Line> otherSerie = GetLinesBySerie(j);
                            result.AddRange(SearchIntersections(line, otherSerie));
                        }
                    }
                }
            }
            return result;
        }

        private List<Line> GetLinesBySerie(int index)
        {
            List<Line> serieLines = new List<Line>();
            foreach (string id in myAllowIds)
            {
                if (myLinesBySeries.ContainsKey(CreateSerieId(id, index)))
                {
                    serieLines.AddRange(myLinesBySeries[CreateSerieId(id, index)]);
                }
            }

            return serieLines;
        }

        private List<IntersectionPoint> SearchIntersections(Line line, List<Line> serieLines)
        {
            List<IntersectionPoint> result = new List<IntersectionPoint>();

            if (serieLines != null)
            {
                foreach (Line serieLine in serieLines)
                {
                    Point intersectionPoint = GeometricOperations.RealIntersection(line.Begin, line.End, serieLine.Begin, serieLine.End);
                    if (intersectionPoint != null)
                    {
                        // The alpha angle is the Angle of the line being tested; the beta angle is
                        // the Angle of the line it crosses.
                        IntersectionPoint intPoint = new IntersectionPoint(line.Id, intersectionPoint.X, intersectionPoint.Y, line.Angle, serieLine.Angle);

                        result.Add(intPoint);
                    }
                }
            }

            return result;
        }

        virtual public void NextSeries()
        {
            // Each allowed id gets a new empty point list under the new series key, and earlier
            // series keep their points.
            mySeries++;
            foreach (string id in myAllowIds)
            {
                myPointBySeries.Add(CreateSerieId(id), new List<Point>());
            }
        }

        private string CreateSerieId(string id)
        {
            return CreateSerieId(id, mySeries);
        }

        private string CreateSerieId(string id, int serie)
        {
            return serie + id;
        }

        public int CurrentSeries
        {
            get
            {
                return mySeries;
            }

        }

        public string Id
        {
            get
            {
                return myId;
            }

        }

        public int BeginX
        {
            get
            {
                return myBeginX;
            }

        }

        public int BeginY
        {
            get
            {
                return myBeginY;
            }

        }
    }
}
