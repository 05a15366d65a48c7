/*
 * Describes an entity that holds file bytes with their MIME type and file name.
 */
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Model.Entities
{
    public interface IFileStreamEntity : IEntity
    {
        byte[] Data { get; set; }
        string MimeType { get; set; }
        string FileName { get; set; }
    }
}
