/*
 * Holds one step: an integer From and To range and an unsigned 64-bit Color.
 */
namespace SerialColors.Data
{
    public class Step
    {
        public int From { get; set; }

        public int To { get; set; }

        public ulong Color { get; set; }
    }
}
