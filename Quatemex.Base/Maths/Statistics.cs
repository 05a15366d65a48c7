/*
 * Computes the mean, median and mode of integer sequences; Median reuses Average to combine the
 * two middle values of an even-sized sample.
 */
namespace Quatemex.Base.Maths {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Statistics {

        public static double Average(IEnumerable<int> values) {
            var count = 0;
            var sum = 0;

            foreach (var value in values) {
                sum += value;
                count++;
            }

            // Dividing by a double avoids integer division, so {1, 2} gives 1.5; an empty sequence
            // gives 0 / 0.0, which is NaN.
            var average = sum / (double)count;

            return average;
        }

        public static double Median(IEnumerable<int> values) {
            var data = values.OrderBy(x => x).ToArray();
            if (data.Length % 2 == 1) {
                var index = (int)Math.Floor(data.Length / 2d);
                return data[index];
            }

            // For {1, 3, 5, 7} the middle indices are 1 and 2, so the median is Average(3, 5) = 4.
            var rightIndex = data.Length / 2;
            var leftIndex = rightIndex - 1;

            var median = Average(new[] { data[leftIndex], data[rightIndex] });

            return median;
        }

        public static IEnumerable<int> Mode(IEnumerable<int> values) {
            // Groups equal values, then groups those groups by their count; {1, 2, 2, 3, 3}
            // returns both 2 and 3.
            var counts =
                (from x in values
                 group x by x
                ).GroupBy(x => x.Count())
                 .OrderByDescending(x => x.Key);

            return counts.First().Select(x => x.Key);
        }
    }
}
