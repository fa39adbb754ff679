namespace MiroZa.ProviderCore.Cache
{
    /// <summary>
    /// Up and Down give the SQL that applies and reverts the migration.
    /// </summary>
    public interface IMigration
    {
        string Up();

        string Down();
    }
}
