namespace Quatemex.Web.Caching
{
    using System;

    /// <summary>
    /// Identifies a cached object by category and name, with an optional id; ToString gives the
    /// string used as the cache key.
    /// </summary>
    public class CacheKey
    {
        /// <summary>
        /// Create a new Cache instance
        /// </summary>
        /// <param name="category">The category of the cached object</param>
        /// <param name="name">The name of the object</param>
        public CacheKey(string category, string name)
        {
            // Blank or whitespace-only parts are rejected so every key has a non-empty category
            // and name.
            if (string.IsNullOrWhiteSpace(category) || string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException();
            }

            Category = category;
            Name = name;
        }

        /// <summary>
        /// Create a new Cache instance with an ID
        /// </summary>
        /// <param name="category">The category of the cached object</param>
        /// <param name="name">The name of the object</param>
        /// <param name="id">The ID of the object</param>
        public CacheKey(string category, string name, string id)
        {
            // Unlike the two-part constructor, this one also requires a non-blank id.
            if (string.IsNullOrWhiteSpace(category) || string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentNullException();
            }

            Category = category;
            Name = name;
            Id = id;
        }

        /// <summary>
        /// Gets the Category of the cached object
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Gets the name of the cached object
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets an optional id for the object
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Example: ("Users", "Profile", "42") gives "Users.Profile?42", and ("Users", "Profile")
        /// gives "Users.Profile".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(Id))
            {
                return $"{Category}.{Name}?{Id}";
            }

            return $"{Category}.{Name}";
        }
    }
}
