/*
 * Holds a byte array sized by a call on a new BlockBuffers instance, a write position starting at
 * zero, a finished flag and a PdfSecurityPlaceholder, all created in the constructor.
 */
namespace Bits
{
    using App.Buffers;
    using ColorSpaceModels;

    internal class ByteBuffer
    {
        private byte[] buffer;
        private int position;
        private bool finished;
        private PdfSecurityPlaceholder securityPlaceholder;
        private BlockBuffers blockBuffers;

        public ByteBuffer()
        {
            this.blockBuffers = new BlockBuffers();
            this.securityPlaceholder = new PdfSecurityPlaceholder();
            this.buffer = new byte[this.blockBuffers.aapa()];
            this.position = 0;
        }
    }
}
