/*
 * Delegate type shared by the four aggregation events declared alike on the aggregator, the
 * library coordinator and the music source.
 */
namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public delegate void AggregationEventHandler(object sender, AggregationEventArgs e);
}
