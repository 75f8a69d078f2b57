/*
 * Pool-backed stream that also carries image metadata and stream-level warnings. StreamImageInfo
 * starts as a default ImageInfo and is publicly settable; warnings are writable through the
 * internal field.
 */
using DalteTor.Net.Patterns;

namespace DalteTor.Net.BaseTypes
{
    public abstract class ImageStreamBase<K, V> : StreamBase<K, V>, IImageStream
    {

        internal ImageStreamWarnings _warnings;

        public ImageStreamBase(IGenerator main, int poolDepth)
            : base(main, poolDepth)
        {
            this.StreamImageInfo = new ImageInfo();
        }

        public ImageStreamWarnings Warnings
        {
            get
            {
                return _warnings;
            }

            protected set
            {
                this._warnings = value;
            }
        }

        public ImageInfo StreamImageInfo { get; set; }
    }
}
