namespace Quatemex.Base.Extensions {

    using System.Drawing;
    using System.IO;

    public static class ImageExtensions {

        public static byte[] ToBytes(this Image image) {
            using (var stream = new MemoryStream()) {
                // Saves in the image's original format so the bytes round-trip; images without an
                // encoder for that format fail.
                image.Save(stream, image.RawFormat);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The stream is left open, because the Bitmap can still need its source stream for as long
        /// as the image is used.
        /// </summary>
        public static Image FromBytes(this byte[] bytes) {
            return new Bitmap(new MemoryStream(bytes));
        }
    }
}
