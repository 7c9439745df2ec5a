/*
 * A country with its list of cities, plus Countrys, a wrapper that holds a list of countries.
 */
using System.Collections.Generic;

namespace DalveTro.Models
{
    public class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public IList<City> City { get; set; }
    }
    public class Countrys
    {
        public IList<Country> Country { get; set; }
    }
}
