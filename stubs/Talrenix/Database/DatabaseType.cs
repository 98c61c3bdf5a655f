// Stand-in for the maker's Talrenix.Database library: the database engines it builds SQL for.
namespace Talrenix.Database
{
    public enum DatabaseType
    {
        SQLite,
    }
}
