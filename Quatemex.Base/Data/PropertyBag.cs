namespace Quatemex.Base.Data {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Keeps one Property per key for a single owner, creating entries on demand so callers never
    /// see a missing key.
    /// </summary>
    public sealed class PropertyBag {
        private readonly Dictionary<string, Property> _properties = new Dictionary<string, Property>();

        public PropertyBag(object owner) {
            Owner = owner ?? throw new ArgumentNullException("owner", "Owner may never be null.");
        }

        /// <summary>
        /// Reading an unknown key is not side-effect free: it creates and stores a new Property, so
        /// later enumerations include it.
        /// </summary>
        public Property this[string key] {
            get {
                if (_properties.ContainsKey(key)) {
                    return _properties[key];
                }

                var property = new Property(Owner, key);
                _properties.Add(key, property);
                return property;
            }
        }

        public object Owner { get; }

        /// <summary>
        /// Some property holder are children (inheritance). Only return the properties of the Designated Type, not parent or child type
        /// </summary>
        public IEnumerable<Property> OwnerProperties =>
            from x in _properties
            where x.Value.IsOwnerProperty == true
            select x.Value;

        /// <summary>
        /// Keys and Properties split the same dictionary on IsOwnerProperty, so every entry appears
        /// in exactly one of the two views.
        /// </summary>
        public IEnumerable<string> OwnerKeys =>
            from x in _properties
            where x.Value.IsOwnerProperty == true
            select x.Key;

        /// <summary>
        /// Some property holder are children (inheritance). Only return the properties that NOT not part of the Designated Type
        /// </summary>
        public IEnumerable<Property> Properties =>
            from x in _properties
            where x.Value.IsOwnerProperty == false
            select x.Value;

        public IEnumerable<string> Keys =>
            from x in _properties
            where x.Value.IsOwnerProperty == false
            select x.Key;
    }
}
