namespace Jaltetor.TechWriter.Common
{
    /// <summary>Windows message numbers; imported under the alias WM, no message is used yet.</summary>
    public static class WindowsMessages
    {
    }
}
