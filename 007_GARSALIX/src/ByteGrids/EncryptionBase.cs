namespace ByteGrids
{
    internal class EncryptionBase
    {
        protected EncryptionBase()
        {
        }
    }
}
