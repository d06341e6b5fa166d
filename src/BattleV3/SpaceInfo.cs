/*
 * Models a 2D position with a facing angle as a value type, plus a nested Offset vector used to
 * move it. Offset's Add, Sub, Mul and Normalize change the instance in place and also return a
 * copy, so in a chain like o.Add(a).Mul(2) only the Add reaches o. Static helpers give exact and
 * approximate distances, angle wrapping and direction, and circle-line intersections, where
 * IntersectCircleAndLine handles lines parallel to an axis itself and passes any other slope to
 * the nonsingular solver.
 */
using System;
using System.Linq;

namespace BattleV3
{
    public struct SpaceInfo
    {
        public struct Offset
        {
            public float x;
            public float y;

            public Offset(float x, float y)
            {
                this.x = x;
                this.y = y;
            }

            public static Offset ZERO = new Offset(0f, 0f);
            /// <summary>
            /// Gives the vector from the first point to the second: (1,1) to (4,5) is (3,4).
            /// </summary>
            public static Offset Segement(SpaceInfo from, SpaceInfo to)
            {
                return new Offset(to.x - from.x, to.y - from.y);
            }

            public Offset Add(Offset o)
            {
                x += o.x;
                y += o.y;
                return this;
            }

            public Offset Sub(Offset o)
            {
                x -= o.x;
                y -= o.y;
                return this;
            }

            public Offset Mul(float f)
            {
                x *= f;
                y *= f;
                return this;
            }

            public Offset Reverse()
            {
                return new Offset(-x, -y);
            }

            public float Magnitude()
            {
                return (float)Math.Sqrt(x * x + y * y);
            }

            /// <summary>
            /// Magnitudes below 0.0001 collapse to the zero vector instead of dividing by a
            /// near-zero length.
            /// </summary>
            public Offset Normalize()
            {
                float m = Magnitude();
                if (m < 0.0001f)
                {
                    x = 0f;
                    y = 0f;
                }
                else
                {
                    x /= m;
                    y /= m;
                }
                return this;
            }

            /// <summary>
            /// Shortens the vector to length mag keeping its direction and leaves shorter ones
            /// alone: (3,4) limited to 2.5 has magnitude 5, is scaled by 0.5 and becomes (1.5,2).
            /// </summary>
            public void Limit(float mag)
            {
                float m = Magnitude();
                if (m > mag)
                    Mul(mag / m);
            }
        };

        public float x;
        public float y;
        public float angle; // [0, 2PI)

        public SpaceInfo(float x = 0, float y = 0)
        {
            this.x = x;
            this.y = y;
            this.angle = 0;
        }

        /// <summary>
        /// Both coordinates hold float.MinValue as a sentinel; IsInvalid reports true when either
        /// one equals it.
        /// </summary>
        static public SpaceInfo Invalid = new SpaceInfo(float.MinValue, float.MinValue);
        public bool IsInvalid{ get { return x == float.MinValue || y == float.MinValue; } }

        public string ToString()
        {
            return "(" + x + "," + y + ")" + angle + " ";
        }

        // 在xy平面由进顺时针旋转为正方向
        public static float IncAngle(float angle, float inc)
        {
            // The cast truncates toward zero, so only whole turns are removed from positive sums:
            // 6.0 plus 0.5 gives n = 1 and 6.5 - 2π ≈ 0.217, while a sum in (-2π, 0) is returned
            // as is.
            angle = angle + inc;
            int n = (int)(angle / (Math.PI * 2)); // 只是排除AngleFromOffset返回为PI2的特殊情况 
            angle = angle - n * (float)Math.PI * 2f;
            return angle;
        }

        public static float AngleFromOffset(float dx, float dy)
        {
            double angle = 0;
            if (dx != 0 && dy != 0)
            {
                // Atan yields (-π/2, π/2) and the corrections place the result by quadrant: dx =
                // -1, dy = 1 gives -π/4 + π = 3π/4; dx = 1, dy = -1 gives -π/4 + 2π = 7π/4; dx =
                // dy = -1 gives π/4, and the third-quadrant step makes it 5π/4.
                angle = Math.Atan((float)dy / (float)dx);
                if (angle < 0)
                {
                    if (dx < 0)
                        angle = angle + Math.PI;
                    else
                        angle = angle + Math.PI * 2;
                }

                if (dx < 0 && dy < 0) // 3象限
                    angle = angle + Math.PI;
            }
            else
            {
                // Axis-aligned offsets skip atan: straight up gives π/2, straight down -π/2, right
                // 0 and left π; dx = dy = 0 leaves 0.
                if (dx == 0)
                    angle = dy > 0 ? (Math.PI / 2) : (Math.PI / -2);
                else if (dy == 0)
                    angle = dx > 0 ? 0 : Math.PI;
            }
            return (float)angle;
        }

        public static float Distance(SpaceInfo lhr, SpaceInfo rhr)
        {
            // Distance2 takes both x values before both y values, so the argument order here
            // matters.
            return Distance2(lhr.x, rhr.x, lhr.y, rhr.y);
        }

        public static float FastDistance(SpaceInfo lhr, SpaceInfo rhr)
        {
            float dxf = lhr.x - rhr.x;
            float dyf = lhr.y - rhr.y;

            dxf = dxf < 0f ? -dxf : dxf;
            dyf = dyf < 0f ? -dyf : dyf;

            // Works in fixed point scaled by 10000 and computes max + 0.3125·min with shifts (1 -
            // 1/2 - 1/4 + 1/16); differences 3 and 4 give 30000 + 40000 - 15000 - 7500 + 1875 =
            // 49375, so 4.9375 instead of 5. The scaled sum must fit in an int, about 214748
            // units.
            int dx =  (int)(dxf * 10000);
            int dy =  (int)(dyf * 10000);

            int min = (dx > dy ? dy : dx);
            int approx = dx + dy - (min >> 1) - (min >> 2) + (min >> 4);

            return ((float)approx / 10000);
        }

        /// <summary>
        /// Same approximation for differences the caller has already made non-negative.
        /// </summary>
        public static float FastDistance(float abs_dx, float abs_dy)
        {
            int dx = (int)(abs_dx * 10000);
            int dy = (int)(abs_dy * 10000);

            int min = Math.Min(dx, dy);
            int approx = dx + dy - (min >> 1) - (min >> 2) + (min >> 4);

            return (float)approx / 10000;
        }

        public static float Distance2(float x1, float x2, float y1, float y2)
        {
            float dx = x1 - x2;
            float dy = y1 - y2;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static bool DistanceLessThan(SpaceInfo lhr, SpaceInfo rhr, float tolerance)
        {
            float abs_tolerance = tolerance >= 0 ? tolerance : -tolerance;
            float dx = lhr.x - rhr.x;
            float dy = lhr.y - rhr.y;
            dx = dx >= 0 ? dx : -dx;
            dy = dy >= 0 ? dy : -dy;
            // A cheap per-axis check rejects far points before the squared comparison, which is
            // strict, so a distance exactly equal to the tolerance returns false.
            if (dx > abs_tolerance || dy > abs_tolerance)
                return false;
            return dx * dx + dy * dy < tolerance * tolerance;
        }

        public static bool Equal(SpaceInfo lhr, SpaceInfo rhr)
        {
            return DistanceLessThan(lhr, rhr, 0.0001f);
        }

        public void Update(float dx, float dy, bool updateAngle = false)
        {
            // A zero offset returns early, so the angle is kept rather than replaced by the value
            // AngleFromOffset gives for (0,0).
            if (dx == 0 && dy == 0)
                return;

            x += dx;
            y += dy;
            if (updateAngle)
            {
                angle = AngleFromOffset(dx, dy);
            }
        }

        public void Update(SpaceInfo dInfo, bool updateAngle = false)
        {
            Update(dInfo.x, dInfo.y, updateAngle);
        }

        public void PointTo(SpaceInfo dst)
        {
            SyncOrientation(dst.x - x, dst.y - y);
        }

        void SyncOrientation(float dx, float dy)
        {
            // A target at the current position leaves the facing unchanged.
            if (dx == 0 && dy == 0)
                return;

            angle = AngleFromOffset(dx, dy);
        }

        // 要移动自身的话，self.AddOffset(self.GetOffset(target));
        // 得到指向目标的单位向量，针对当前坐标点，不归一化的话是实际距离差
        public Offset GetOffset(SpaceInfo targetSpaceInfo)
        {
            // Points from this position to the target, so adding it unchanged moves onto the target.
            Offset offset;
            offset.x = targetSpaceInfo.x - x;
            offset.y = targetSpaceInfo.y - y;
            return offset;
        }

        // 移动
        public void AddOffset(Offset offset)
        {
            x += offset.x;
            y += offset.y;
        }

        public SpaceInfo Clone()
        {
            return new SpaceInfo
            {
                x = this.x,
                y = this.y,
                angle = this.angle
            };
        }

        public void Reset()
        {
            this.x = 0f;
            this.y = 0f;
            this.angle = 0f;
        }

        // 求线段与圆交点, dx==0表示与Y轴平行，特殊处理
        public static bool IntersectCircleAndLine(out Offset p1, out Offset p2,
                                                         float dy, float dx, // slope
                                                         float x0, float y0,  // 线上的点
                                                         float centerX, float centerY, float radius) // 圆心
        {
            // Returned points are absolute coordinates stored in Offset, not displacements; the
            // line runs through (x0, y0) with direction (dx, dy), and both points stay zero when
            // false is returned.
            p1 = Offset.ZERO;
            p2 = Offset.ZERO;

            if (Math.Abs(dx) < 0.0001f && Math.Abs(dy) < 0.0001f)
                return false;

            if (Math.Abs(dx) < 0.0001f) // 平行Y轴
            {
                // -radius + centerX <= x0 <= radius + centerX
                if (Math.Abs(centerX - x0) > radius) // 不相交
                    return false;

                // (x - centerX)*(x - centerX) 最大不超过radius*radius
                float d = (float) Math.Sqrt( (radius * radius - (x0 - centerX) * (x0 - centerX)));
                // With centre (0,0), radius 5 and x0 = 3, d = 4, so p1 = (3,-4) is the lower point
                // and p2 = (3,4) the upper; a tangent line gives two equal points.
                p1.x = x0;
                p1.y = -d + centerY;
                p2.x = x0;
                p2.y = d + centerY;
                return true;
            }
            else  if (Math.Abs(dy) < 0.0001f) // 平行X轴, （若认为同是0不论dx为0) 必须写在dx==0下方，不然dx==dy==0可能走错这个分支
            {
                if (Math.Abs(centerY - y0) > radius) // 不相交
                    return false;

                float d = (float)Math.Sqrt(radius * radius - (y0 - centerY) * (y0 - centerY));
                p1.x = -d + centerX;
                p1.y = y0;
                p2.x = d + centerX;
                p2.y = y0;
                return true;
            }

            return IntersectCircleAndLine_Nonsingular(out p1, out p2,
                                                      dy, dx, // slope
                                                      x0, y0,  // 线上的点
                                                      centerX, centerY, radius); // 圆心
        }

        static bool IntersectCircleAndLine_Nonsingular(out Offset p1, out Offset p2,
                                                       float dy, float dx, // slope
                                                       float x0, float y0,  // 线上的点
                                                       float centerX, float centerY, float radius) // 圆心
        {
            p1 = Offset.ZERO;
            
            p2 = Offset.ZERO;

            // Substitutes y = kx + (y0 - kx0) into the circle equation with k = dy/dx and divides
            // by d = 1 + k², leaving x² + bx + a = 0, where c is the line's intercept minus
            // centerY.
            float c = y0 - dy / dx * x0 - centerY;
            float d = 1 + dy * dy / (dx * dx);
            float b = 2 * (dy / dx * c - centerX) / d;
            float a = (centerX * centerX + c * c - radius * radius) / d;

            // A negative discriminant means the line misses the circle. For k = 1 through the
            // origin, centre (0,0) and radius √2: c = 0, b = 0, a = -1, f = 4, t = 2, so p1 =
            // (1,1) and p2 = (-1,-1).
            float f = b * b - 4 * a;
            if (f < 0)
                return false;
            float t = (float)System.Math.Sqrt(f);

            float k = dy / dx;

            p1.x = (t - b) / 2;
            p2.x = (-t - b) / 2;

            p1.y = k * p1.x + (y0 - k * x0);
            p2.y = k * p2.x + (y0 - k * x0);

            return true;
        }
    }

}
