/*
 * Checks the Base library's small helpers with exact expected outputs: property bags, date
 * formatting, error text lookup, value-keyed enums, type conversion, unique file names, currency
 * codes, check digits, geometry, statistics, plug-in loading, fixed-width record reading and XML
 * handling. Each test builds its inputs inline, so the expected values also serve as worked
 * examples of each helper's rules. Tests that touch the disk first create a new folder under the
 * temp path, named by a fresh GUID, so separate runs never see each other's files.
 */
using System;
using Win32Exception = System.ComponentModel.Win32Exception;
using System.IO;
using System.Linq;
using System.Text;
using Quatemex.Base;
using Quatemex.Base.Data;
using Quatemex.Base.ErrorMessages;
using Quatemex.Base.Helpers;
using Quatemex.Base.ILN;
using Quatemex.Base.Maths;
using Quatemex.Base.Plugin;
using Quatemex.Base.Readers;
using Quatemex.Base.Serialization;
using Xunit;

namespace Quatemex.Tests.Base
{
    public class BaseTests
    {
        /// <summary>
        /// Gives PropertyBag exactly one real property, so the bag's keys split between the owner
        /// and the bag's own storage.
        /// </summary>
        public class Owner
        {
            public int Id { get; set; }
        }

        [Fact]
        public void PropertyBagUsesOwnerPropertiesAndStoresTheRest()
        {
            var owner = new Owner();
            var bag = new PropertyBag(owner);

            // A key that matches a public owner property writes through to that property, as the
            // check on owner.Id shows. Any other key is kept inside the bag, and OwnerKeys and
            // Keys report the two sets apart.
            bag["Id"].Value = 5;
            bag["Note"].Value = "aside";

            Assert.Equal(5, owner.Id);
            Assert.Equal("aside", bag["Note"].Value);
            Assert.Equal(new[] { "Id" }, bag.OwnerKeys);
            Assert.Equal(new[] { "Note" }, bag.Keys);
            // An entry formats as "[key : value]".
            Assert.Equal("[Id : 5]", bag["Id"].ToString());
        }

        [Fact]
        public void DateTime2KeepsSevenFractionalDigits()
        {
            // 1234567 ticks are 0.1234567 seconds, so the text must carry all seven fractional
            // digits.
            var value = new DateTime(2020, 1, 2, 3, 4, 5).AddTicks(1234567);

            Assert.Equal("2020-01-02 03:04:05.1234567", new DateTime2(value).ToString());
        }

        [Fact]
        public void NetErrorMessageProviderReadsNetHelpmsg()
        {
            // The provider's text for code 5 must match the message that Win32Exception builds for
            // the same code.
            Assert.Equal(new Win32Exception(5).Message, new NetErrorMessageProvider().GetErrorMessage(5));
        }

        /// <summary>
        /// A minimal value-keyed enum: each static instance wraps one string, and the private
        /// constructor keeps the set closed to these two.
        /// </summary>
        public sealed class Color : GenericEnum<string, Color>
        {
            public static readonly Color Red = new Color("red");
            public static readonly Color Blue = new Color("blue");

            private Color(string value) : base(value)
            {
            }
        }

        [Fact]
        public void GenericEnumParsesByValue()
        {
            // Parse hands back the existing static instance, not a new one, so reference
            // comparison works on parsed values. Unknown or null input makes TryParse return false
            // with a null result, while Parse throws FormatException.
            Assert.Same(Color.Blue, Color.Parse("blue"));
            Assert.False(Color.TryParse("green", out var none));
            Assert.Null(none);
            Assert.False(Color.TryParse(null, out _));
            Assert.Throws<FormatException>(() => Color.Parse("green"));
        }

        [Fact]
        public void ConvertTypeHelperConvertsAndReportsFailure()
        {
            // TryConvert reports failure through its return value instead of throwing.
            Assert.True(ConvertTypeHelper.TryConvert("42", out int number));
            Assert.Equal(42, number);
            Assert.False(ConvertTypeHelper.TryConvert("x", out int _));
            // An empty string converted to a nullable target succeeds with null rather than
            // failing.
            Assert.True(ConvertTypeHelper.TryConvert("", out int? empty));
            Assert.Null(empty);
            Assert.True(ConvertTypeHelper.TryConvert("2020-01-02", out DateTime? date));
            Assert.Equal(new DateTime(2020, 1, 2), date);
            // The object overload returns the value boxed as the requested type, here a long, so
            // 7L compares equal.
            Assert.True(ConvertTypeHelper.TryConvert((object)"7", typeof(long), out var converted));
            Assert.Equal(7L, converted);
        }

        [Fact]
        public void TypeConverterChangesStringsDatesAndBooleans()
        {
            // TryChangeType takes an optional format, which is used for the date parse here. It
            // also accepts the words "Ja" and "nein" as booleans.
            Assert.True(TypeConverter.TryChangeType("text", typeof(string), null, out var text));
            Assert.Equal("text", text);
            Assert.True(TypeConverter.TryChangeType("42", typeof(int), null, out var number));
            Assert.Equal(42, number);
            Assert.True(TypeConverter.TryChangeType("02.01.2020", typeof(DateTime), "dd.MM.yyyy", out var date));
            Assert.Equal(new DateTime(2020, 1, 2), date);
            Assert.True(TypeConverter.TryChangeType("Ja", typeof(bool), null, out var yes));
            Assert.Equal(true, yes);
            Assert.True(TypeConverter.TryChangeType("nein", typeof(bool), null, out var no));
            Assert.Equal(false, no);
            // On failure, the out value is the default of the target type, here Guid.Empty, not
            // null.
            Assert.False(TypeConverter.TryChangeType("x", typeof(Guid), null, out var other));
            Assert.Equal(Guid.Empty, other);
        }

        [Fact]
        public void FileHelperNumbersTakenNames()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var target = Path.Combine(folder, "report.txt");

            // The first call keeps the name as given; once that file exists, the next call inserts
            // " (1)" before the extension. Each result is disposed at once, which closes its
            // handle before the next call.
            using (var first = FileHelper.CreateFileWithUniqueName(target))
                Assert.Equal(target, first.Name);
            using (var second = FileHelper.CreateFileWithUniqueName(target))
                Assert.Equal(Path.Combine(folder, "report (1).txt"), second.Name);

            // CreateUniqueFileName only computes the next free name, " (2)", and creates nothing,
            // as File.Exists confirms.
            var unique = FileHelper.CreateUniqueFileName(target);
            Assert.Equal(Path.Combine(folder, "report (2).txt"), unique);
            Assert.False(File.Exists(unique));
            // With 2 as the second argument, the call throws IOException while the plain name and
            // " (1)" are both taken.
            Assert.Throws<IOException>(() => FileHelper.CreateFileWithUniqueName(target, 2));
        }

        [Fact]
        public void CurrencyCodeMapperKnowsIsoCodes()
        {
            // Only known three-letter codes are valid, so a four-letter code and an unknown
            // three-letter code are both rejected. GetSymbol throws FormatException for either
            // kind instead of returning null.
            Assert.True(CurrencyCodeMapper.IsValidISOCurrencySymbol("EUR"));
            Assert.False(CurrencyCodeMapper.IsValidISOCurrencySymbol("EURO"));
            Assert.False(CurrencyCodeMapper.IsValidISOCurrencySymbol("XYZ"));
            Assert.Equal("€", CurrencyCodeMapper.GetSymbol("EUR"));
            Assert.Throws<FormatException>(() => CurrencyCodeMapper.GetSymbol("EU"));
            Assert.Throws<FormatException>(() => CurrencyCodeMapper.GetSymbol("XYZ"));
        }

        [Fact]
        public void EanCheckSumIsTheMissingDigit()
        {
            var calculator = new EanCheckSumCalculator();

            // Worked EAN-13 check: the digits in odd places sum to 4+0+3+1+3+9 = 20, and those in
            // even places give (0+6+8+3+3+3) × 3 = 69. The total is 89, and 10 − 9 = 1. All zeros
            // give 0, an empty string throws ArgumentNullException, and a non-digit throws
            // FormatException.
            Assert.Equal("1", calculator.CalculateCheckSum("400638133393"));
            Assert.Equal("0", calculator.CalculateCheckSum("000000000000"));
            Assert.Throws<ArgumentNullException>(() => calculator.CalculateCheckSum(""));
            Assert.Throws<FormatException>(() => calculator.CalculateCheckSum("12a"));
        }

        [Fact]
        public void PythagoreanCalculatorsWorkBothWays()
        {
            Assert.Equal(5, new PythagoreanCalculator().GetDiagonal(3, 4));

            // The (4, 3) scale fixes width to height. A diagonal of 10 is the 3-4-5 triangle
            // doubled, giving width 8 and height 6; these floating-point results are compared to
            // 10 decimal places. The direct forms are exact: 8 × 3 / 4 = 6 and 6 × 4 / 3 = 8.
            var scaled = new ScaledPythagoreanCalculator(4, 3);
            Assert.Equal(8, scaled.GetWidthByDiagonal(10), 10);
            Assert.Equal(6, scaled.GetHeightByDiagonal(10), 10);
            Assert.Equal(6, scaled.GetHeight(8));
            Assert.Equal(8, scaled.GetWidth(6));
        }

        [Fact]
        public void StatisticsAverageMedianAndMode()
        {
            // Median sorts first, so 5, 1, 3 becomes 1, 3, 5 with middle value 3. An even count
            // averages the two middle values: (2 + 3) / 2 = 2.5. Mode returns every value tied for
            // the highest count, and the test sorts them so it does not depend on their order.
            Assert.Equal(2.5, Statistics.Average(new[] { 1, 2, 3, 4 }));
            Assert.Equal(3, Statistics.Median(new[] { 5, 1, 3 }));
            Assert.Equal(2.5, Statistics.Median(new[] { 4, 1, 3, 2 }));
            Assert.Equal(new[] { 2, 3 }, Statistics.Mode(new[] { 1, 2, 2, 3, 3 }).OrderBy(x => x));
        }

        [Fact]
        public void PluginManagerCreatesMatchingTypesFromTheFolder()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var assembly = typeof(EanCheckSumCalculator).Assembly.Location;
            // The library's own assembly is copied next to a text file. A count of one shows that
            // the text file is skipped and that this assembly yields exactly one
            // ICheckSumCalculator implementation, which GetPlugins returns as an instance.
            File.Copy(assembly, Path.Combine(folder, Path.GetFileName(assembly)));
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "not a plug-in");

            var manager = new PluginManager<ICheckSumCalculator>();
            manager.LoadPlugins(folder);

            Assert.Equal(1, manager.PluginCount);
            Assert.IsType<EanCheckSumCalculator>(manager.GetPlugins().Single());
        }

        /// <summary>
        /// Fields by start and length: Code takes columns 0–3, Count 4–6 and Name 7–16 of each
        /// line.
        /// </summary>
        public class Record
        {
            [FixedWidth(0, 4)]
            public string Code { get; set; }

            [FixedWidth(4, 3)]
            public int? Count { get; set; }

            [FixedWidth(7, 10)]
            public string Name { get; set; }
        }

        /// <summary>
        /// Wraps the text as a UTF-8 stream; the readers are given the same encoding, so the bytes
        /// decode back to the same characters.
        /// </summary>
        private static Stream Lines(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void FixedWidthReaderFillsTypedRecords()
        {
            // The first line fills all three fields: " 42" is read as 42, and the nine-character
            // name is shorter than its ten-column field. The second line is blank after Code, so
            // Count and Name stay null. Only two records come back from four lines, so nothing
            // after the empty line is returned.
            using (var reader = new FixedWidthStreamReader<Record>(Lines("AB12 42Jane  Doe\nCD34   \n\nEF56  1"), Encoding.UTF8))
            {
                var records = reader.ReadAllLines().ToList();

                Assert.Equal(2, records.Count);
                Assert.Equal("AB12", records[0].Code);
                Assert.Equal(42, records[0].Count);
                Assert.Equal("Jane  Doe", records[0].Name);
                Assert.Null(records[1].Count);
                Assert.Null(records[1].Name);
            }

            // The sanitizing reader collapses the doubled space inside the name to one, and
            // ReadLine returns null once the stream is used up.
            using (var reader = new WhitespaceSanitizingFixedWidthStreamReader<Record>(Lines("AB12 42Jane  Doe"), Encoding.UTF8))
            {
                Assert.Equal("Jane Doe", reader.ReadLine().Name);
                Assert.Null(reader.ReadLine());
            }
        }

        public class Item
        {
            public string Name { get; set; }
        }

        [Fact]
        public void XmlSerializerRoundTripsAndSchemaValidatorRejects()
        {
            var serializer = new XmlSerializer<Item>();
            var xml = serializer.Serialize(new Item { Name = "pen" });
            Assert.Equal("pen", serializer.Deserialize(xml).Name);

            // The schema allows an Item with a single Name child. Validate returns quietly for
            // conforming XML and throws XmlSchemaValidationException when a Size element replaces
            // Name.
            var validator = new XmlSchemaValidator(
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
                "<xs:element name='Item'><xs:complexType><xs:sequence><xs:element name='Name' type='xs:string'/></xs:sequence></xs:complexType></xs:element>" +
                "</xs:schema>");
            validator.Validate("<Item><Name>pen</Name></Item>");
            Assert.Throws<System.Xml.Schema.XmlSchemaValidationException>(() => validator.Validate("<Item><Size>1</Size></Item>"));
        }
    }
}
