/*
 * Checks the Base extension methods with exact results on small inputs: arrays, attributes,
 * dictionaries, lists, exception chains, type checks and SQL commands, then dates and time spans,
 * paths and files, and images. The file system test writes to a GUID-named temp folder. For the
 * bare-pattern case it also writes a file into the current directory and removes it in a finally
 * block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using Quatemex.Base.Attributes;
using Quatemex.Base.Extensions;
using Xunit;

namespace Quatemex.Tests.Base
{
    public class ExtensionsTests
    {
        /// <summary>
        /// DescriptionAttribute here comes from the library's own Attributes namespace. Large has
        /// none, so GetDescription returns null for it.
        /// </summary>
        private enum Volume
        {
            [Description("small one")] Small,
            Large
        }

        [Description("described")]
        private class Described
        {
        }

        [Fact]
        public void ExtensionsDoTheirSmallJobs()
        {
            var array = new[] { 1, 2 };
            // Clear resets every element to its default and keeps the length.
            array.Clear();
            Assert.Equal(new[] { 0, 0 }, array);

            Assert.Equal("described", typeof(Described).GetAttributeValue<DescriptionAttribute, string>(x => x.Description));
            Assert.Equal("small one", EnumerationExtensions.GetDescription(Volume.Small));
            Assert.Null(EnumerationExtensions.GetDescription(Volume.Large));

            var dictionary = new Dictionary<string, int>();
            // SetValue overwrites an existing key instead of throwing as Dictionary.Add would.
            // GetValue returns the supplied fallback for a missing key, and on a non-generic
            // IDictionary a missing key yields null.
            dictionary.SetValue("a", 1);
            dictionary.SetValue("a", 2);
            Assert.Equal(2, dictionary.GetValue("a"));
            Assert.Equal(9, dictionary.GetValue("b", 9));
            Assert.Null(((IDictionary)new Hashtable()).GetValue("missing"));

            var list = new List<int>();
            // AddIf adds only when the flag is true or the predicate returns true. The predicate
            // receives the list and the item, and here it rejects the duplicate 1.
            list.AddIf(1, true);
            list.AddIf(2, false);
            list.AddIf(1, (items, item) => !items.Contains(item));
            Assert.Equal(new[] { 1 }, list);

            // FirstOrDefault walks the InnerException chain and returns the first exception of the
            // requested type, here one level down. With no match it returns null.
            var wrapped = new InvalidOperationException("outer", new ArgumentException("inner", new FormatException()));
            Assert.Equal("inner", wrapped.FirstOrDefault<ArgumentException>().Message);
            Assert.Null(wrapped.FirstOrDefault<IOException>());

            Assert.True(typeof(List<int>).CanBeTreatedAsType<IEnumerable>());
            // A null target type gives false rather than an exception.
            Assert.False(typeof(int).CanBeTreatedAsType(null));

            using (var command = new SqlCommand())
            {
                command.AddParameter("@id", 3);
                Assert.Equal(3, command.Parameters["@id"].Value);
            }
        }

        [Fact]
        public void DateTimeExtensionsCountWorkDaysAndWeeks()
        {
            var saturday = new DateTime(2021, 1, 2);
            // NextWorkDay moves a Saturday to the following Monday but returns a Monday unchanged.
            Assert.Equal(new DateTime(2021, 1, 4), saturday.NextWorkDay());
            Assert.Equal(new DateTime(2021, 1, 4), new DateTime(2021, 1, 4).NextWorkDay());

            // 2021-01-02 belongs to ISO week 53 of 2020; 2021-01-04 opens ISO week 1.
            Assert.Equal(53, saturday.WeekOfYearIso8601());
            Assert.Equal(1, new DateTime(2021, 1, 4).WeekOfYearIso8601());
            // Without arguments, WeekOfYear counts the Saturday as week 1. With FirstFourDayWeek
            // and Monday, it agrees with the ISO result of 53.
            Assert.Equal(1, saturday.WeekOfYear());
            Assert.Equal(53, saturday.WeekOfYear(CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday));

            // RoundUp moves 10:07 to the next 15-minute boundary, 10:15, and leaves a time already
            // on a boundary alone.
            Assert.Equal(new DateTime(2021, 1, 2, 10, 15, 0), new DateTime(2021, 1, 2, 10, 7, 0).RoundUp(TimeSpan.FromMinutes(15)));
            Assert.Equal(new DateTime(2021, 1, 2, 10, 15, 0), new DateTime(2021, 1, 2, 10, 15, 0).RoundUp(TimeSpan.FromMinutes(15)));
            // 12345678 ticks are 1.2345678 seconds. Rounding up to three fractional digits gives
            // 1.235 seconds, which is 12350000 ticks.
            Assert.Equal(TimeSpan.FromTicks(12350000), TimeSpan.FromTicks(12345678).RoundUp(3));
        }

        [Fact]
        public void PathAndFileExtensionsTellFilesFromFolders()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var text = Path.Combine(folder, "a.txt");
            File.WriteAllText(text, "a");
            File.WriteAllText(Path.Combine(folder, "b.log"), "b");

            // ExtendedEnumerateFiles accepts a folder (all its files), a single file path (that
            // file alone) or a folder with a pattern. A bare "*.here" pattern is resolved against
            // the current directory, which is why that file is written there.
            Assert.True(PathExtensions.PathIsDirectory(folder));
            Assert.False(PathExtensions.PathIsFile(folder));
            Assert.True(PathExtensions.PathIsFile(text));
            Assert.Equal(2, DirectoryExtensions.ExtendedEnumerateFiles(folder).Count());
            Assert.Equal(new[] { text }, DirectoryExtensions.ExtendedEnumerateFiles(text));
            Assert.Equal(new[] { text }, DirectoryExtensions.ExtendedEnumerateFiles(Path.Combine(folder, "*.txt")));

            string here = Guid.NewGuid() + ".here";
            File.WriteAllText(here, "c");
            try
            {
                Assert.Equal(here, Path.GetFileName(DirectoryExtensions.ExtendedEnumerateFiles("*.here").Single()));
            }
            finally
            {
                File.Delete(here);
            }
        }

        [Fact]
        public void ImageRoundTripsThroughBytes()
        {
            byte[] png;
            using (var bitmap = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            // FromBytes decodes the PNG bytes into an image, and ToBytes encodes it again; both
            // round trips keep the 3 × 2 size.
            using (var image = png.FromBytes())
            {
                Assert.Equal(new Size(3, 2), image.Size);
                using (var again = image.ToBytes().FromBytes())
                    Assert.Equal(new Size(3, 2), again.Size);
            }
        }
    }
}
