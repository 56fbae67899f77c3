/*
 * Entry point that creates ExecuteMigrationUpdatesForHotFix and runs its hotfix data-migration
 * updates, ignoring command-line arguments.
 */
namespace DataMigrationCommonWorkSpaceForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {

            ExecuteMigrationUpdatesForHotFix clsExeMigUpForHF;
            clsExeMigUpForHF = new ExecuteMigrationUpdatesForHotFix();
            clsExeMigUpForHF.ExecuteDataMigrationUpdatesForHotFix();
        }
    }
}
