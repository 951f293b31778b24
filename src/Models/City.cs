/*
 * Entity for a city; StateId is nullable, so a city need not belong to a state.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System;
    
    public partial class City
    {
        public int Id { get; set; }
        public string CityName { get; set; }
        public Nullable<int> StateId { get; set; }
    
        public virtual State State { get; set; }
    }
}
