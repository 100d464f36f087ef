/*
 * Fade states: running In or Out, stopped, or ended after either direction.
 */
namespace ScreenFaderComponents.Enumerators
{
    public enum FadeState
    {
        In,
        Out,
        Stop,
        InEnd,
        OutEnd
    }
}
