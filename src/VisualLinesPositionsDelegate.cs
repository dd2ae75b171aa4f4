/*
 * Callback signature receiving three integer prices: apPrice, slPrice and tpPrice.
 */
namespace Trading_Simulator
{
    public delegate void VisualLinesPositionsDelegate(int apPrice, int slPrice, int tpPrice);
}
