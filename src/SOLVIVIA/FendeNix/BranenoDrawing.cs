/*
 * Static helpers with no shared state that compute GDI+ outlines and small glyph shapes inside a
 * given rectangle, each call returning new GraphicsPath objects that the caller must dispose.
 * GetSquare fits an even-sided square inside a margin, and the cross and underline glyphs are
 * built on that square so their centres fall on whole pixels. GetBorderPath turns BorderPath flags
 * into an ordered run of directed edges so that adjacent edges meet at shared corners.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SOLVIVIA.FendeNix
{
    public class BranenoDrawing
    {
        /// <summary>
        /// One bit per edge: left 1, top 2, right 4, bottom 8. All fifteen nonzero combinations are
        /// named, so any OR of members lands on a named case in GetBorderPath.
        /// </summary>
        public enum BorderPath
        {
            BORDER_LEFT = 0x1,
            BORDER_TOP = 0x2,
            BORDER_LEFT_TOP = (BORDER_LEFT | BORDER_TOP),
            BORDER_RIGHT = 0x4,
            BORDER_LEFT_RIGHT = (BORDER_LEFT | BORDER_RIGHT),
            BORDER_RIGHT_TOP = (BORDER_RIGHT | BORDER_TOP),
            BORDER_LEFT_TOP_RIGHT = (BORDER_LEFT_TOP | BORDER_RIGHT),
            BORDER_BOTTOM = 0x8,
            BORDER_LEFT_BOTTOM = (BORDER_LEFT | BORDER_BOTTOM),
            BORDER_TOP_BOTTOM = (BORDER_TOP | BORDER_BOTTOM),
            BORDER_TOP_LEFT_BOTTOM = (BORDER_TOP | BORDER_LEFT_BOTTOM),
            BORDER_RIGHT_BOTTOM = (BORDER_RIGHT | BORDER_BOTTOM),
            BORDER_LEFT_BOTTOM_RIGHT = (BORDER_LEFT | BORDER_RIGHT_BOTTOM),
            BORDER_TOP_RIGHT_BOTTOM = (BORDER_TOP | BORDER_RIGHT_BOTTOM),
            BORDER_ALL = (BORDER_LEFT_TOP_RIGHT | BORDER_BOTTOM),
        }
        /// <summary>
        /// Each edge exists in both directions so GetBorderPath can start every segment where the
        /// previous one ended, keeping the chosen edges one connected figure where they meet.
        /// </summary>
        private enum BorderDirection
        {
            LEFT_TOP_TO_BOTTOM_BORDER,
            LEFT_BOTTOM_TO_TOP_BORDER,
            TOP_LEFT_TO_RIGHT_BORDER,
            TOP_RIGHT_TO_LEFT_BORDER,
            RIGHT_TOP_TO_BOTTOM_BORDER,
            RIGHT_BOTTOM_TO_TOP_BORDER,
            BOTTOM_LEFT_TO_RIGHT_BORDER,
            BOTTOM_RIGHT_TO_LEFT_BORDER,
        }

        // 获取矩形内从左上角开始的斜向平行条纹，width为条纹宽度
        public static List<GraphicsPath> GetDecoration(Rectangle rectangle, int width)
        {
            List<GraphicsPath> paths = new List<GraphicsPath>();
            // Band i lies between the lines x+y=i and x+y=i+width, measured from the top-left
            // corner, with an equal gap before the next band. The far corner lies on
            // x+y=Width+Height, which is at most twice the longer side. Example: 10×6 with width 2
            // gives i=0,4,8,12,16. width must be positive for i to advance.
            for (int i = 0; i < Math.Max(rectangle.Width, rectangle.Height) * 2; i += width * 2)
            {
                GraphicsPath path = new GraphicsPath();
                // The corners lie on the top and left edges extended, so later bands reach past
                // the rectangle unless the caller clips; band 0 collapses to a corner triangle.
                path.AddLine(new Point(rectangle.X + i, rectangle.Y), new Point(rectangle.X + i + width, rectangle.Y));
                path.AddLine(new Point(rectangle.X + i + width, rectangle.Y), new Point(rectangle.X, rectangle.Y + i + width));
                path.AddLine(new Point(rectangle.X, rectangle.Y + i + width), new Point(rectangle.X, rectangle.Y + i));
                path.AddLine(new Point(rectangle.X, rectangle.Y + i), new Point(rectangle.X + i, rectangle.Y));
                paths.Add(path);
            }
            return paths;
        }

        // 获取矩形可自由决定边框是否显示的圆角矩形，r为圆角半径
        public static GraphicsPath GetRoundRectangle(Rectangle rectangle, int r, bool halfed = false)
        {
            // Diameter of each corner arc's bounding square; r above half the shorter side makes
            // the corners overlap.
            int offsetLength = 2 * r;
            GraphicsPath path = new GraphicsPath();
            // Runs clockwise from the lower end of the left edge, and GraphicsPath joins each arc
            // to the previous point. Example: (0,0,100,40) with r=5 rises from (0,35) to (0,5),
            // arcs to (5,0) and runs to (95,0); the last arc returns to (0,35).
            path.AddLine(new Point(rectangle.X, rectangle.Bottom - r), new Point(rectangle.X, rectangle.Y + r));
            path.AddArc(new Rectangle(rectangle.X, rectangle.Y, offsetLength, offsetLength), 180, 90);
            path.AddLine(new Point(rectangle.X + r, rectangle.Y), new Point(rectangle.Right - r, rectangle.Y));
            // When halfed is true, the figure stays open after the top edge, and a fill joins its
            // ends with a straight line.
            if (!halfed)
            {
                path.AddArc(new Rectangle(rectangle.Right - offsetLength, rectangle.Y, offsetLength, offsetLength), 270, 90);
                path.AddLine(new Point(rectangle.Right, rectangle.Y + r), new Point(rectangle.Right, rectangle.Bottom - r));
                path.AddArc(new Rectangle(rectangle.Right - offsetLength, rectangle.Bottom - offsetLength, offsetLength, offsetLength), 0, 90);
                path.AddLine(new Point(rectangle.Right - r, rectangle.Bottom), new Point(rectangle.X + r, rectangle.Bottom));
                path.AddArc(new Rectangle(rectangle.X, rectangle.Bottom - offsetLength, offsetLength, offsetLength), 90, 90);
            }
            return path;
        }

        // 获取矩形下面等腰三角形的path
        public static GraphicsPath GetTriangle(Rectangle rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            List<Point> points = new List<Point>();
            // Integer division keeps the apex at or just left of the true centre: Left 3 and Right
            // 10 give 6.
            int centerX = rectangle.Left + (rectangle.Right - rectangle.Left) / 2;
            points.Add(new Point(rectangle.Left, rectangle.Top));
            points.Add(new Point(rectangle.Right, rectangle.Top));
            points.Add(new Point(centerX, rectangle.Bottom));
            path.AddPolygon(points.ToArray());
            return path;
        }

        // 获取矩形对角线的对勾的path
        public static GraphicsPath GetCheck(Rectangle rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            List<Point> points = new List<Point>();
            // Inset 2 pixels, the points run from mid-left down to bottom-centre, up to top-right,
            // then back to 2 pixels above bottom-centre, giving the tick its thickness. Example:
            // 16×16 at the origin gives (2,8), (8,14), (14,2), (8,12).
            points.Add(new Point(rectangle.Left + 2, rectangle.Top + rectangle.Height / 2));
            points.Add(new Point(rectangle.Left + rectangle.Width / 2, rectangle.Bottom - 2));
            points.Add(new Point(rectangle.Right - 2, rectangle.Top + 2));
            points.Add(new Point(rectangle.Left + rectangle.Width / 2, rectangle.Bottom - 4));
            path.AddPolygon(points.ToArray());
            return path;
        }

        // 获取一个矩形内，指定边距的正方形
        public static Rectangle GetSquare(Rectangle rectangle, int gap)
        {
            // After shrinking by gap on each side, the shorter side is rounded down to even so
            // that the square's midpoint is a whole pixel.
            Rectangle r = new Rectangle(rectangle.Left + gap, rectangle.Top + gap, rectangle.Width - gap * 2, rectangle.Height - gap * 2);
            bool widthMoreThanHeight = r.Width >= r.Height;
            int length = widthMoreThanHeight ? r.Height : r.Width;
            if (length % 2 != 0)
            {
                length -= 1;
            }
            // The square is centred along the longer side. When the rectangle is wider, the square
            // sits on the bottom; when it is taller, it sits at the left, and an odd centring
            // remainder goes above. Example: (0,0,20,11) with gap 1 gives inner (1,1,18,9), length
            // 8, offset 5, result (6,2,8,8).
            int offsetToCenter = widthMoreThanHeight ? (r.Width - length) / 2 : (r.Height - length) / 2;
            return new Rectangle(r.Left + (widthMoreThanHeight ? offsetToCenter : 0), r.Bottom - length - (widthMoreThanHeight ? 0 : offsetToCenter), length, length);
        }

        // 获取矩形内指定边距、边线粗度居中的十字
        public static GraphicsPath GetCross(Rectangle rectangle, int gap=1, int halfwidth=1)
        {
            Rectangle r = GetSquare(rectangle, gap);
            int centery = (r.Top + r.Bottom) / 2;
            int centerx = (r.Left + r.Right) / 2;
            GraphicsPath cross = new GraphicsPath();
            List<Point> points = new List<Point>();
            // The twelve points walk round an X. Each arm lies between its diagonal shifted
            // halfwidth up and down, and the four centre points form a diamond where the arms
            // cross. Example: square (6,2,8,8) with halfwidth 1 has centre (10,6) and begins at
            // (6,3), (7,2), (10,5), (13,2).
            points.Add(new Point(r.Left, r.Top + halfwidth));
            points.Add(new Point(r.Left + halfwidth, r.Top));
            points.Add(new Point(centerx, centery - halfwidth));
            points.Add(new Point(r.Right - halfwidth, r.Top));
            points.Add(new Point(r.Right, r.Top + halfwidth));
            points.Add(new Point(centerx + halfwidth, centery));
            points.Add(new Point(r.Right, r.Bottom - halfwidth));
            points.Add(new Point(r.Right - halfwidth, r.Bottom));
            points.Add(new Point(centerx, centery + halfwidth));
            points.Add(new Point(r.Left + halfwidth, r.Bottom));
            points.Add(new Point(r.Left, r.Bottom - halfwidth));
            points.Add(new Point(centerx - halfwidth, centery));
            cross.AddPolygon(points.ToArray());
            return cross;
        }

        // 获取矩形内指定厚度、边距的直线
        public static GraphicsPath GetUnderLine(Rectangle rectangle, int gap=1, int thickness=1)
        {
            // The bar spans only the square's width and sits on its bottom edge.
            Rectangle r = GetSquare(rectangle, gap);
            GraphicsPath thickline = new GraphicsPath();
            List<Point> points = new List<Point>();
            // The height equals thickness, because the top row is Bottom-2-len. The bar is inset
            // one pixel per side, and from thickness 3 its corners are bevelled. Example:
            // thickness 4 gives (L+1,B), (R-1,B), (R,B-1), (R,B-3), (R-1,B-4), (L+1,B-4), (L,B-3),
            // (L,B-1).
            points.Add(new Point(r.Left + 1, r.Bottom));
            points.Add(new Point(r.Right - 1, r.Bottom));
            int len = thickness - 2;
            if (len > 0)
	        {
                points.Add(new Point(r.Right, r.Bottom - 1));
                points.Add(new Point(r.Right, r.Bottom - 1 - len));
            }
            if (thickness > 1)
            {
                points.Add(new Point(r.Right - 1, r.Bottom - 2 - len));
                points.Add(new Point(r.Left + 1, r.Bottom - 2 - len));
            }
            if (len > 0)
            {
                points.Add(new Point(r.Left, r.Bottom - 1 - len));
                points.Add(new Point(r.Left, r.Bottom - 1));
            }
            thickline.AddPolygon(points.ToArray());
            return thickline;
        }

        // 获取矩形边框Path，borderpath是需要添加的边框组合
        public static GraphicsPath GetBorderPath(Rectangle rectangle, BorderPath borderpath)
        {
            List<BorderDirection> lines = new List<BorderDirection>();
            GraphicsPath borderPath = new GraphicsPath();
            // Each case orders directed edges so that each one starts where the last ended,
            // letting the AddLine calls below form one connected figure; BORDER_LEFT_TOP, for
            // instance, runs up the left edge and then right along the top.
            switch (borderpath)
            {
                case BorderPath.BORDER_LEFT:
                    lines.Add(BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER);
                    break;
                case BorderPath.BORDER_TOP:
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    break;
                case BorderPath.BORDER_LEFT_TOP:
                    lines.Add(BorderDirection.LEFT_BOTTOM_TO_TOP_BORDER);
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    break;
                case BorderPath.BORDER_RIGHT:
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    break;
                case BorderPath.BORDER_LEFT_RIGHT:
                    lines.Add(BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    break;
                case BorderPath.BORDER_RIGHT_TOP:
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    break;
                case BorderPath.BORDER_LEFT_TOP_RIGHT:
                    lines.Add(BorderDirection.LEFT_BOTTOM_TO_TOP_BORDER);
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    break;
                case BorderPath.BORDER_BOTTOM:
                    lines.Add(BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER);
                    break;
                case BorderPath.BORDER_LEFT_BOTTOM:
                    lines.Add(BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER);
                    break;
                case BorderPath.BORDER_TOP_BOTTOM:
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER);
                    break;
                // Top runs right to left so that it ends where the left edge begins, giving a U
                // open to the right.
                case BorderPath.BORDER_TOP_LEFT_BOTTOM:
                    lines.Add(BorderDirection.TOP_RIGHT_TO_LEFT_BORDER);
                    lines.Add(BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER);
                    break;
                case BorderPath.BORDER_RIGHT_BOTTOM:
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_RIGHT_TO_LEFT_BORDER);
                    break;
                case BorderPath.BORDER_LEFT_BOTTOM_RIGHT:
                    lines.Add(BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.RIGHT_BOTTOM_TO_TOP_BORDER);
                    break;
                case BorderPath.BORDER_TOP_RIGHT_BOTTOM:
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_RIGHT_TO_LEFT_BORDER);
                    break;
                // A clockwise loop from the bottom-left corner back to it; the loop is never
                // closed with CloseFigure.
                case BorderPath.BORDER_ALL:
                    lines.Add(BorderDirection.LEFT_BOTTOM_TO_TOP_BORDER);
                    lines.Add(BorderDirection.TOP_LEFT_TO_RIGHT_BORDER);
                    lines.Add(BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER);
                    lines.Add(BorderDirection.BOTTOM_RIGHT_TO_LEFT_BORDER);
                    break;
                // Values with no named case, such as 0, leave the list empty, and the method
                // returns an empty path.
                default:
                    break;
            }
            foreach (BorderDirection line in lines)
            {
                // Two opposite sides do not meet, so each is a figure of its own.
                if (borderpath == BorderPath.BORDER_LEFT_RIGHT || borderpath == BorderPath.BORDER_TOP_BOTTOM)
                {
                    // Otherwise GraphicsPath would join the first edge's end to the second's start
                    // with a diagonal, from the bottom of the left edge to the top of the right
                    // edge.
                    borderPath.StartFigure();
                }
                switch (line)
                {
                    case BorderDirection.LEFT_TOP_TO_BOTTOM_BORDER:
                        borderPath.AddLine(new Point(rectangle.Left, rectangle.Top), new Point(rectangle.Left, rectangle.Bottom));
                        break;
                    case BorderDirection.LEFT_BOTTOM_TO_TOP_BORDER:
                        borderPath.AddLine(new Point(rectangle.Left, rectangle.Bottom), new Point(rectangle.Left, rectangle.Top));
                        break;
                    case BorderDirection.TOP_LEFT_TO_RIGHT_BORDER:
                        borderPath.AddLine(new Point(rectangle.Left, rectangle.Top), new Point(rectangle.Right, rectangle.Top));
                        break;
                    case BorderDirection.TOP_RIGHT_TO_LEFT_BORDER:
                        borderPath.AddLine(new Point(rectangle.Right, rectangle.Top), new Point(rectangle.Left, rectangle.Top));
                        break;
                    case BorderDirection.RIGHT_TOP_TO_BOTTOM_BORDER:
                        borderPath.AddLine(new Point(rectangle.Right, rectangle.Top), new Point(rectangle.Right, rectangle.Bottom));
                        break;
                    case BorderDirection.RIGHT_BOTTOM_TO_TOP_BORDER:
                        borderPath.AddLine(new Point(rectangle.Right, rectangle.Bottom), new Point(rectangle.Right, rectangle.Top));
                        break;
                    case BorderDirection.BOTTOM_LEFT_TO_RIGHT_BORDER:
                        borderPath.AddLine(new Point(rectangle.Left, rectangle.Bottom), new Point(rectangle.Right, rectangle.Bottom));
                        break;
                    case BorderDirection.BOTTOM_RIGHT_TO_LEFT_BORDER:
                        borderPath.AddLine(new Point(rectangle.Right, rectangle.Bottom), new Point(rectangle.Left, rectangle.Bottom));
                        break;
                    default:
                        break;
                }
            }
            return borderPath;
        }
    }
}
