/*
 * Names trigger timing: after or before, each per row or per statement, or instead of.
 */
namespace Jaltetor.TechWriter.Database
{
    public enum TriggerType { AfterRow, AfterStatement, BeforeRow, BeforeStatement, InsteadOf }
}
