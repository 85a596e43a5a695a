// Stand-in for the EZCameraShake asset: PaperBehaviour.cs names its namespace but calls none of its members,
// so the namespace holds only this placeholder.
namespace EZCameraShake
{
    internal static class StandIn { }
}
