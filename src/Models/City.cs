/*
 * A city with an id, a name and its parent's id.
 */
namespace DalveTro.Models
{
    public class City
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
    }
}
