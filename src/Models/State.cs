/*
 * Entity for a state and its cities; GetCities reads this Cities collection.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System.Collections.Generic;
    
    public partial class State
    {
        public State()
        {
            // Starts with an empty set, so a newly constructed State never has null Cities.
            this.Cities = new HashSet<City>();
        }
    
        public int Id { get; set; }
        public string StateName { get; set; }
    
        public virtual ICollection<City> Cities { get; set; }
    }
}
