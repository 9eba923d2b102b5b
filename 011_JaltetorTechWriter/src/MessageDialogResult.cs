namespace Jaltetor.TechWriter
{
    /// <summary>
    /// The button that closed a MessageDialog.
    /// </summary>
    public enum MessageDialogResult
    {
        Yes,
        YesToAll,
        No
    }
}
