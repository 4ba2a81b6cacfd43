/// <summary>
/// Four-word state used by a hash computation
/// </summary>
internal struct ABCDStruct
{
    public uint A;
    public uint B;
    public uint C;
    public uint D;
}
