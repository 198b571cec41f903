// Stand-in for the SimpleJSON library: Leaderboard.cs only imports its namespace.
namespace SimpleJSON
{
    internal static class Imported
    {
    }
}
