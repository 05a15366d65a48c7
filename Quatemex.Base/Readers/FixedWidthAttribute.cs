/*
 * Marks a property with the zero-based start column and the character width of its field in a
 * fixed-width line.
 */
namespace Quatemex.Base.Readers {

    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class FixedWidthAttribute : Attribute {

        public FixedWidthAttribute(int column, int width) {
            Column = column;
            Width = width;
        }
        public int Column { get; }

        public int Width { get; }
    }
}
