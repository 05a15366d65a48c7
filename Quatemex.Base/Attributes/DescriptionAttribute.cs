namespace Quatemex.Base.Attributes {

    using System;

    /// <summary>
    /// Text that describes a member, read by EnumerationExtensions.GetDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DescriptionAttribute : Attribute {

        public DescriptionAttribute(string description) {
            Description = description;
        }

        public string Description { get; }
    }
}
