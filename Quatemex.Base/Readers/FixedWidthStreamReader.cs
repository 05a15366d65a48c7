/*
 * Reads fixed-width text lines into objects of type T. The constructor compiles one setter for
 * each property that carries FixedWidthAttribute. Each line is then cut into column slices, which
 * those setters convert and assign. ReadLine and ReadAllLines return T instead of strings, and a
 * derived reader also collapses runs of spaces inside each field.
 */
namespace Quatemex.Base.Readers {

    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Pairs a compiled property setter with the column offset and width of the field it fills.
    /// </summary>
    public class FixedWidthAction<T> {
        public FixedWidthAction(Action<T, string> action, int column, int width) {
            Action = action;
            Column = column;
            Width = width;
        }

        public Action<T, string> Action { get; }

        public int Column { get; }

        public int Width { get; }
    }

    /// <summary>
    /// Reader for FixedWidth records that need to be transformed to a typed object
    /// </summary>
    public class FixedWidthStreamReader<T> : StreamReader where T : class {
        /// <summary>
        /// Filled once during construction and shared with derived readers, which walk it for every
        /// line.
        /// </summary>
        protected readonly List<FixedWidthAction<T>> Setter = new List<FixedWidthAction<T>>();

        public FixedWidthStreamReader(string path, Encoding encoding) : base(path, encoding) {
            CreateSetter();
        }

        public FixedWidthStreamReader(Stream stream, Encoding encoding) : base(stream, encoding) {
            CreateSetter();
        }

        public IEnumerable<T> ReadAllLines() {
            string line;
            // Stops at the first empty line as well as at end of stream, so records after a blank
            // line are not returned.
            while (!string.IsNullOrEmpty(line = base.ReadLine())) {
                yield return Read(line);
            }
        }

        /// <summary>
        /// Returns null at end of stream; an empty line also returns null, because Read rejects
        /// empty input.
        /// </summary>
        public new T ReadLine() => Peek() < 0 ? default : Read(base.ReadLine());

        private void CreateSetter() {
            var type = typeof(T);
            var exTarget = Expression.Parameter(type);
            var exValue = Expression.Parameter(typeof(object));

            var mi = typeof(Convert).GetMethod("ChangeType", new[] { typeof(object), typeof(Type) });

            var props = type.GetProperties();
            foreach (var prop in props) {
                var attr = prop.GetCustomAttribute<FixedWidthAttribute>();
                if (attr != null) {

                    // Conversion targets the underlying type of a nullable property, e.g. int for
                    // int?, and the result is then cast to the property type.
                    var constant = Expression.Constant(Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);

                    var call = Expression.Call(mi, exValue, constant);

                    var convert = Expression.Convert(call, prop.PropertyType);

                    Expression body = convert;
                    // For nullable properties, a null field value, which is passed for a blank
                    // slice, becomes the property's default null instead of going into ChangeType.
                    if (Nullable.GetUnderlyingType(prop.PropertyType) != null) {
                        var cond = Expression.Equal(exValue, Expression.Constant(null, typeof(object)));
                        var defaultExpr = Expression.Default(prop.PropertyType);
                        body = Expression.Condition(cond, defaultExpr, convert);
                    }

                    var assign = Expression.Assign(Expression.Property(exTarget, prop), body);
                    // Each setter compiles to (model, text) => model.Prop =
                    // (PropType)Convert.ChangeType(text, TargetType), so no reflection runs per
                    // line.
                    var setter = Expression.Lambda<Action<T, string>>(assign, exTarget, exValue).Compile();

                    Setter.Add(new FixedWidthAction<T>(setter, attr.Column, attr.Width));
                }
            }
        }

        protected virtual T Read(string line) {
            if (string.IsNullOrEmpty(line)) {
                return default;
            }

            var model = Activator.CreateInstance<T>();

            foreach (var fixedWidthAction in Setter) {
                if (line.Length > fixedWidthAction.Column) {
                    // Slices past the line end are clipped: with Column 4 and Width 5 on the
                    // 7-character line "AB  123" the slice is "123"; fields starting at or past
                    // the end are skipped and keep their defaults.
                    var value = line.Substring(fixedWidthAction.Column, Math.Min(fixedWidthAction.Width, line.Length - fixedWidthAction.Column)).Trim();
                    fixedWidthAction.Action(model, string.IsNullOrWhiteSpace(value) ? null : value);
                }
            }

            return model;
        }
    }

    public class WhitespaceSanitizingFixedWidthStreamReader<T> : FixedWidthStreamReader<T> where T : class {
        public WhitespaceSanitizingFixedWidthStreamReader(string path, Encoding encoding) : base(path, encoding) {
        }

        public WhitespaceSanitizingFixedWidthStreamReader(Stream stream, Encoding encoding) : base(stream, encoding) {
        }

        protected override T Read(string line) {
            if (string.IsNullOrEmpty(line)) {
                return default;
            }

            var model = Activator.CreateInstance<T>();

            foreach (var fixedWidthAction in Setter) {
                if (line.Length > fixedWidthAction.Column) {
                    // Runs of spaces inside the slice collapse to one and the edges are trimmed,
                    // so "  New   York " becomes "New York"; only the space character is treated
                    // this way.
                    var sanitizedValue =
                        string.Join(" ",
                        line.Substring(
                            fixedWidthAction.Column,
                            Math.Min(fixedWidthAction.Width, line.Length - fixedWidthAction.Column))
                            .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        )
                        .Trim();

                    fixedWidthAction.Action(model, string.IsNullOrWhiteSpace(sanitizedValue) ? null : sanitizedValue);
                }
            }

            return model;
        }
    }
}
