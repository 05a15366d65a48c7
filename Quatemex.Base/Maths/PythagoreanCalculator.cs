namespace Quatemex.Base.Maths {

    using System;

    /// <summary>
    /// Lengt of the diagonal in Right (90°) triangle
    /// </summary>
    public class PythagoreanCalculator {

        /// <summary>
        /// Diagonal of a right triangle, e.g. width 3 and height 4 give 5.
        /// </summary>
        public double GetDiagonal(double width, double height) {
            return Math.Sqrt((width * width) + (height * height));
        }
    }
}
