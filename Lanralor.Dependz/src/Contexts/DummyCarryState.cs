namespace Lanralor.Dependz.Contexts
{
    /// <summary>
    /// The carry state of iterated generators that carry nothing from one iteration to the next.
    /// </summary>
    public struct DummyCarryState
    {
    }
}
