/*
 * Brings an SQLite schema up or down by running migration classes and recording the names of those
 * applied in a migrations table. Migrate creates that table when it is absent and runs the pending
 * Up scripts. Revert runs Down for the applied ones, newest first, and then drops the table, so
 * Migrate must have run before it. Migrations are found by reflection in this assembly and run in
 * class-name order inside one database transaction.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Dapper;

namespace MiroZa.ProviderCore.Cache
{
    public class MigrationRunner
    {
        private SQLiteConnection conn;

        public MigrationRunner(SQLiteConnection conn)
        {
            this.conn = conn;
        }

        public void Migrate()
        {
            // Lists the table names in the schema. The match against migrations is exact and
            // case-sensitive.
            bool migrationsTableExists = conn
                .Query<string>("SELECT name FROM sqlite_master WHERE " + "type='table';")
                .Contains("migrations");

            if (!migrationsTableExists)
            {
                // Create migrations table
                conn.Execute(CreateMigrationsTable());
            }

            RunMigrations(Direction.Up);
        }

        public void Revert()
        {
            // Revert all migrations
            RunMigrations(Direction.Down);

            // Drop migrations table
            conn.Execute(DropMigrationsTable());
        }

        private void RunMigrations(Direction direction)
        {
            // Dapper buffers the names here, before any migration in this call adds or removes
            // rows.
            var migrationsRun = conn.Query<string>("SELECT name FROM migrations");

            // Every type here that implements IMigration and has a public parameterless
            // constructor is taken. Sorting by class name is what sets the run order.
            var migrations = Assembly.GetExecutingAssembly().GetTypes()
                .Where(type =>
                    type.GetInterfaces().Contains(typeof(IMigration)) &&
                    type.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(type => type.Name)
                .Select(type => Activator.CreateInstance(type) as IMigration);

            // Down reverts the newest first, before the tables that it rests on are dropped.
            if (direction == Direction.Down)
                migrations = migrations.Reverse();

            // If a migration throws, Commit is skipped and disposing the transaction rolls back
            // every migration already run in this call, together with its bookkeeping rows.
            using (var transaction = conn.BeginTransaction())
            {
                foreach (var migration in migrations)
                {
                    bool alreadyRun = migrationsRun.Contains(migration.GetType().Name);

                    // Up runs the migrations not yet recorded (false equals false) and Down runs
                    // those recorded (true equals true). The rest are skipped.
                    if (alreadyRun == (direction == Direction.Down))
                    {
                        try
                        {
                            if (direction == Direction.Up)
                            {
                                // Run the migration
                                conn.Execute(migration.Up());

                                // When done successfully, save migration to migrations table
                                conn.Execute("INSERT INTO migrations(`name`) VALUES (@migration);",
                                    new
                                    {
                                        migration = migration.GetType().Name
                                    });
                            }
                            else
                            {
                                // Revert the migration
                                conn.Execute(migration.Down());

                                // When done successfully, delete migration from migrations table
                                conn.Execute("DELETE FROM migrations WHERE `name` = @migration;",
                                    new
                                    {
                                        migration = migration.GetType().Name
                                    });
                            }
                        }
                        catch (Exception ex)
                        {
                            // The full type name identifies the failing migration, and the
                            // database error stays as the inner exception.
                            throw new InvalidOperationException(
                                $"Failed to run migration {migration.GetType().FullName}. Please check your SQL syntax.", ex);
                        }
                    }
                }

                transaction.Commit();
            }
        }

        private static string CreateMigrationsTable()
        {
            return
                @"CREATE TABLE migrations ( name TEXT );";
        }

        private static string DropMigrationsTable()
        {
            return @"DROP TABLE migrations;";
        }
    }
}
