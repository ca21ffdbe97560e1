namespace Lantedor.Memory
{
    /// <summary>
    /// A reference-counted buffer: the last Release frees what it holds.
    /// </summary>
    public interface IBuffer
    {
        void AddRef();

        void Release();
    }
}
