/*
 * Names database kinds; None is first, so it is the enum's default value.
 */
namespace Jaltetor.TechWriter.Database
{
    public enum DatabaseType
    {
        None,
        SqlServer,
        Access,
        Oracle,
        MySql,
        PostgreSql,
        DB2,
        Sas,
        SqlServerCE,
    }
}
