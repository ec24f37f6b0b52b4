namespace Printing
{
    /// <summary>
    /// An object that lays itself out on a PrintElement
    /// </summary>
    public interface IPrintable
    {
        void Print(PrintElement element);
    }
}
