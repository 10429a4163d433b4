// Stand-in for UniRx's Unit: the value-less item of streams such as NextFrame and OnClickAsObservable.
namespace UniRx
{
    public struct Unit
    {
    }
}
