namespace RemoteSignature
{
    internal class AssemblyInfo
    {
    }
}
