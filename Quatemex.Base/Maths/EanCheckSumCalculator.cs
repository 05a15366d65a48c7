namespace Quatemex.Base.Maths {

    using System;

    /// <summary>
    /// Calculator for EAN Checksums
    /// </summary>
    /// <remarks>
    /// This algorithm uses a ["weighted factor"](http://en.wikipedia.org/wiki/ISBN-13#Check_digit_calculation) to calculate checksums.
    /// </remarks>
    public sealed class EanCheckSumCalculator : ICheckSumCalculator {

        /// <summary>
        /// Calculates the Check sum.
        /// </summary>
        /// <param name="value">ISBN value</param>
        /// <returns></returns>
        public string CalculateCheckSum(string value) {
            // Only null or empty input raises ArgumentNullException; non-numeric input raises
            // FormatException below.
            if (string.IsNullOrEmpty(value)) {
                throw new ArgumentNullException("value");
            }

            // Parsing to ulong drops leading zeros, which do not change a weighted sum. Signs and
            // whitespace are accepted by TryParse, and values above 20 digits fail.
            if (ulong.TryParse(value, out var number)) {
                var checkValue = CalculateCheckSumInternal(number);

                return checkValue.ToString();
            }

            throw new FormatException(value + " is not a positive whole number");
        }

        /// <summary>
        /// Parses the value, checks the length and generates the checksum.
        /// </summary>
        /// <param name="number">12-digit ISBN.</param>
        /// <returns>An integer with the check digit.</returns>
        private int CalculateCheckSumInternal(ulong number) {
            // INIT
            var checkTotal = 0;
            // Weights start at 3 on the rightmost digit and alternate 3,1,3 leftwards, as the
            // check digit will be appended on the right.
            var factor = 3;

            while (number > 0) {
                var digit = (int)(number % 10);  // Get the current last digit.
                number /= 10;           // Remove the last digit to bring is the the next one for next loop iteration.
                checkTotal += digit * factor; // Multiply the digit by the current weighted factor.

                // Update the factor value to the opposite so that the next calc.
                // is done with the new weighted factor.
                factor = SwapFactor(factor);
            }

            // If our sum was perfectly divisible we won't have a checksum
            // return zero so we don't push the system to return 10.
            if (checkTotal % 10 == 0) {
                // A total that is a multiple of 10 gives check digit 0, not 10, e.g. total 60
                // gives 0 while total 57 gives 3.
                return 0;
            }

            // Return what is left over till 10.
            return 10 - (checkTotal % 10);
        }

        /// <summary>
        /// This method swaps the factor, we only need to multiply by 3 and by 1
        /// so there is no need for a loop or anything just flips the numbers each pass.
        /// </summary>
        /// <param name="factor">Current weighted factor (1 or 3)</param>
        /// <returns>The opposite factor.</returns>
        /// <exception cref="System.ArgumentException">Factor needs to be 3 or 1!;factor</exception>
        private int SwapFactor(int factor) {
            // Only 1 and 3 are valid weights; any other value indicates a broken loop state.
            switch (factor) {
                case 1: return 3;
                case 3: return 1;
                default: throw new ArgumentException("Factor needs to be 3 or 1!", "factor");
            }
        }
    }
}
