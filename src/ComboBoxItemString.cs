/*
 * A mutable holder for a single string value in ValueString.
 */
namespace DalveTro
{
    public class ComboBoxItemString
    {
        public string ValueString { get; set; }
    }
}
