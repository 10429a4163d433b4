// Stand-in for UniTask's async LINQ namespace, which one game script imports but takes nothing from.
namespace Cysharp.Threading.Tasks.Linq
{
    public static class UniTaskAsyncEnumerable
    {
    }
}
