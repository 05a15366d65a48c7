namespace Quatemex.Base.Maths {

    using System;

    /// <summary>
    /// Calculate width and height by diagonal with scale
    /// </summary>
    public class ScaledPythagoreanCalculator : PythagoreanCalculator {

        /// <summary>
        /// Stored as doubles so the ratio yScale / xScale is not truncated by integer division.
        /// </summary>
        private readonly double _xScale;
        private readonly double _yScale;

        public ScaledPythagoreanCalculator(int xScale, int yScale) {
            _xScale = xScale;
            _yScale = yScale;
        }

        public ScaledPythagoreanCalculator(double xScale, double yScale) {
            _xScale = xScale;
            _yScale = yScale;
        }

        /// <summary>
        /// Height follows from the width and the fixed aspect ratio, e.g. 16:9 with diagonal 18.36
        /// gives width about 16 and height about 9.
        /// </summary>
        public double GetHeightByDiagonal(double diagonale) {
            var width = GetWidthByDiagonal(diagonale);

            var height = GetHeight(width);

            return height;
        }

        /// <summary>
        /// With scale 4:3 and diagonal 5 this gives sqrt(25 / (0.5625 + 1)) = 4. A zero xScale
        /// produces infinity or NaN instead of an exception.
        /// </summary>
        public double GetWidthByDiagonal(double diagonale) {
            // diagonale² = width² + height²
            // height = yScale / xScale * width
            // diagonal² = width² + (yScale / xScale * width)²
            // -> width = sqrt(diagonal² / ((yScale / xScale)² + 1))

            return Math.Sqrt(Math.Pow(diagonale, 2) / (Math.Pow(_yScale / _xScale, 2) + 1));
        }

        /// <summary>
        /// height = yScale * width / xScale
        /// </summary>
        public double GetHeight(double width) {
            // Ratio first, then multiply, e.g. scale 4:3 and width 8 gives 6.
            return _yScale / _xScale * width;
        }

        /// <summary>
        /// width = xScale * height / yScale
        /// </summary>
        public double GetWidth(double height) {
            // Inverse of GetHeight, e.g. scale 4:3 and height 6 gives 8.
            return _xScale * height / _yScale;
        }
    }
}
