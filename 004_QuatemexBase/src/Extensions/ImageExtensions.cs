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
        /// The stream is closed right after construction while the Bitmap can still need its source
        /// stream, so the returned image may fail on later use.
        /// </summary>
        public static Image FromBytes(this byte[] bytes) {
            using (var stream = new MemoryStream(bytes)) {
                return new Bitmap(stream);
            }
        }
    }
}
