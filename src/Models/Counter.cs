/*
 * Pairs a name with a single-precision value.
 */
namespace DalveTro.Models
{
    public class Counter
    {
        public string Name { get; set; }
        public float Value { get; set; }
    }
}
