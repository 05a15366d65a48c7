/*
 * Defines a fixed set of access modes, each holding the text that
 * MExcelConnectionStringBuilder.UseAccessMode copies into the connection string's Mode entry.
 */
namespace Quatemex.Excel
{
    public class AccessMode
    {
        /// <summary>
        /// The constructor is private, so the static fields below are the only instances, and with
        /// no Equals override they compare by reference.
        /// </summary>
        private AccessMode(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }

        public static readonly AccessMode Read = new AccessMode("Read");
        public static readonly AccessMode Write = new AccessMode("Write");
        public static readonly AccessMode ReadWrite = new AccessMode("ReadWrite");
        public static readonly AccessMode ShareDenyRead = new AccessMode("Share Deny Read");
        public static readonly AccessMode ShareDenyWrite = new AccessMode("Share Deny Write");
        public static readonly AccessMode ShareExclusive = new AccessMode("Share Exclusive");
        public static readonly AccessMode ShareDenyNone = new AccessMode("Share Deny None");
    }
}
