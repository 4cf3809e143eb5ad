/*
 * Models a track as an ordered list of cross-sections, each a pair of border points, and turns
 * them into one closed WPF polygon for drawing and hit-testing. GetRoadPolygone joins the first
 * point of each part front to back and the second point back to front, then stores the result for
 * RoadPolygonCached. IsInPolygon and IsInPolygon2 both read that cached polygon, so the track
 * should be complete before either is first called. GetTestRoad builds a fixed sample track with a
 * car start point.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;


namespace TrackClasses
{
    public class Road
    {
        public Road()
        {
        }

 
        public float MaxTrackWidth { get { return 1024; } }
        public float MaxTrackHeight { get { return 1024; } }
        /// <summary>
        /// Each read returns a new array built by ToArray, so changing it does not change the road.
        /// </summary>
        public RoadPart[] RoadParts { get { return _roadParts.ToArray(); } }


        public void RemoveLastRoadPart()
        {
            // Throws ArgumentOutOfRangeException when the list is empty, because the index becomes
            // -1.
            _roadParts.RemoveAt(_roadParts.Count - 1);
        }


        public void AddRoadPart(RoadPart p)
        {
            _roadParts.Add(p);
        }


        public RoadPart GetStartRoadPart()
        {
            if (_roadParts.Count == 0)
                return null;
            return _roadParts[0];
        }


        public RoadPart GetFinishRoadPart()
        {
            if (_roadParts.Count == 0)
                return null;
            return _roadParts[_roadParts.Count - 1];
        }


        /// <summary>
        /// The car start (455, 950) lies between the first part (y 995) and the second (y about
        /// 930). Every coordinate here stays within the 1024 by 1024 track size.
        /// </summary>
        public static Road GetTestRoad()
        {
            Road road = new Road();
            road.CarStartPositionX = 455;
            road.CarStartPositionY = 950;
            road.AddRoadPart(new RoadPart(418, 995, 514, 995));
            road.AddRoadPart(new RoadPart(413, 934, 488, 928));
            road.AddRoadPart(new RoadPart(424, 867, 508, 863));
            road.AddRoadPart(new RoadPart(450, 815, 529, 817));
            road.AddRoadPart(new RoadPart(499, 775, 591, 805));
            road.AddRoadPart(new RoadPart(538, 748, 622, 802));
            road.AddRoadPart(new RoadPart(640, 726, 668, 800));
            road.AddRoadPart(new RoadPart(695, 720, 726, 790));
            road.AddRoadPart(new RoadPart(756, 689, 813, 765));
            road.AddRoadPart(new RoadPart(787, 652, 836, 695));
            road.AddRoadPart(new RoadPart(780, 591, 849, 584));
            road.AddRoadPart(new RoadPart(779, 522, 851, 495));
            road.AddRoadPart(new RoadPart(776, 439, 856, 400));
            road.AddRoadPart(new RoadPart(727, 364, 800, 344));
            road.AddRoadPart(new RoadPart(666, 327, 713, 287));
            road.AddRoadPart(new RoadPart(588, 330, 568, 281));
            road.AddRoadPart(new RoadPart(483, 363, 449, 300));
            road.AddRoadPart(new RoadPart(414, 411, 367, 340));
            road.AddRoadPart(new RoadPart(389, 450, 342, 383));
            road.AddRoadPart(new RoadPart(384, 477, 321, 453));
            road.AddRoadPart(new RoadPart(385, 516, 320, 524));
            road.AddRoadPart(new RoadPart(403, 549, 341, 582));
            road.AddRoadPart(new RoadPart(453, 561, 378, 601));
            road.AddRoadPart(new RoadPart(479, 601, 391, 635));
            road.AddRoadPart(new RoadPart(457, 672, 385, 675));
            road.AddRoadPart(new RoadPart(408, 741, 326, 718));
            road.AddRoadPart(new RoadPart(357, 784, 291, 732));
            road.AddRoadPart(new RoadPart(295, 800, 254, 736));
            road.AddRoadPart(new RoadPart(247, 814, 213, 734));
            road.AddRoadPart(new RoadPart(195, 798, 164, 730));
            road.AddRoadPart(new RoadPart(146, 782, 132, 684));
            road.AddRoadPart(new RoadPart(83, 742, 128, 645));
            road.AddRoadPart(new RoadPart(63, 691, 128, 615));
            road.AddRoadPart(new RoadPart(53, 615, 128, 566));
            road.AddRoadPart(new RoadPart(52, 539, 126, 510));
            road.AddRoadPart(new RoadPart(51, 499, 140, 470));
            road.AddRoadPart(new RoadPart(62, 472, 142, 450));
            road.AddRoadPart(new RoadPart(67, 449, 143, 403));
            road.AddRoadPart(new RoadPart(65, 374, 149, 361));
            road.AddRoadPart(new RoadPart(60, 316, 148, 299));
            road.AddRoadPart(new RoadPart(52, 279, 147, 264));
            road.AddRoadPart(new RoadPart(47, 250, 141, 231));
            road.AddRoadPart(new RoadPart(60, 184, 166, 168));
            road.AddRoadPart(new RoadPart(62, 149, 189, 157));
            road.AddRoadPart(new RoadPart(84, 107, 217, 135));
            road.AddRoadPart(new RoadPart(160, 51, 241, 131));
            road.AddRoadPart(new RoadPart(242, 41, 299, 126));
            road.AddRoadPart(new RoadPart(335, 37, 373, 127));
            road.AddRoadPart(new RoadPart(416, 44, 434, 137));
            road.AddRoadPart(new RoadPart(520, 55, 486, 137));
            road.AddRoadPart(new RoadPart(596, 68, 579, 145));
            road.AddRoadPart(new RoadPart(649, 67, 660, 141));
            road.AddRoadPart(new RoadPart(718, 77, 726, 144));
            road.AddRoadPart(new RoadPart(783, 80, 805, 142));
            road.AddRoadPart(new RoadPart(863, 80, 889, 132));
            road.AddRoadPart(new RoadPart(908, 65, 935, 116));
            road.AddRoadPart(new RoadPart(952, 51, 975, 105));

            return road;
        }

 
        public const float ScreenWidth = 480;
        public const float ScreenHeight = 480;

        public float CarStartPositionX = 0;
        public float CarStartPositionY = 0;

        /// <summary>
        /// Order matters: index 0 is the start, the last index the finish, and the polygon follows
        /// this order.
        /// </summary>
        List<RoadPart> _roadParts = new List<RoadPart>();

        // //////////////////// get road borders
        private System.Windows.Shapes.Polygon _roadPol = null;
        public System.Windows.Shapes.Polygon RoadPolygonCached
        {
            get
            {
                // Once built, the stored polygon is returned until GetRoadPolygone runs again, so
                // parts added later are not seen here.
                if (_roadPol != null)
                    return _roadPol;
                return GetRoadPolygone();
            }
        }
        public System.Windows.Shapes.Polygon GetRoadPolygone()
        {

            System.Windows.Shapes.Polygon pol = new System.Windows.Shapes.Polygon();

            // One border goes forward and the other comes back, so the ring closes without
            // crossing. For parts (0,0,10,0) and (0,5,10,5) the points are (0,0), (0,5), (10,5),
            // (10,0).
            foreach (RoadPart p in RoadParts)
                pol.Points.Add(new Point { X = p.X1, Y = p.Y1 });
            for (int i = RoadParts.Length - 1; i >= 0; i--)
                pol.Points.Add(new Point { X = RoadParts[i].X2, Y = RoadParts[i].Y2 });
            _roadPol = pol;

            _roadPol.StrokeThickness = 5;
            // Alpha 30 of 255 gives a faint blue fill under the solid blue outline.
            _roadPol.Fill =  new SolidColorBrush(System.Windows.Media.Color.FromArgb(30, 0, 0, 255));
            _roadPol.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Blue);

            return pol;
        }

        // ///////////////////// is point in polygon
        public bool IsInPolygon(Point p)
        {
            PointCollection v = RoadPolygonCached.Points;
            bool isIn = false;
            Point p0, p1;
            // Fewer than three points enclose no area, so the point counts as outside.
            if (v.Count < 3)
                return isIn;
            // Starting from the last vertex makes the first edge the one that closes the ring.
            Point prev = v[v.Count-1];
     
            for (int i = 0; i < v.Count; i++)
            {
                Point current = v[i];
                // Orders the edge so p0 is the left end, making p1.X - p0.X positive in the line
                // test below.
                if (current.X > prev.X)
                {
                    p0 = prev;
                    p1 = current;
                }
                else
                {
                    p0 = current;
                    p1 = prev;
                }
                // The first test holds only when p.X lies in the half-open span between the two X
                // values, so a vertex shared by two edges counts once and vertical edges never
                // count. The second test is true when p is above the edge at p.X (smaller Y). An
                // odd number of such edges means inside.
                if ((current.X < p.X) == (p.X <= prev.X)
                    && (p.Y - (long)p0.Y) * (p1.X - p0.X) < (p1.Y - (long)p0.Y) * (p.X - p0.X))
                    isIn = !isIn;
                prev = current;
            }
            return isIn;
        }

        public bool IsInPolygon2(Point point)
        {
            PointCollection v = RoadPolygonCached.Points;
            bool isIn = false;
            // j trails i by one vertex, so each pass tests the edge from v[j] to v[i], starting
            // with the closing edge.
            for (int i = 0, j = v.Count - 1; i < v.Count; j = i++)
                if (((v[i].Y > point.Y) != (v[j].Y > point.Y)) && (point.X < (v[j].X - v[i].X) * (point.Y - v[i].Y) / (v[j].Y - v[i].Y) + v[i].X))
                    isIn = !isIn;
            return (isIn);
        }





        // ////////////////////// is car on the road
        public bool IsCarOnTheRoad(Point leftTopPoint)
        {
            // Only the single given corner is tested, not the car's whole outline.
            return (
                IsInPolygon(leftTopPoint)
                );
        }
    }
}
