/*
 * Entity for one row of the Ads set. The tests store AddedOrNot as 0 for an ad awaiting approval
 * and 1 once it is approved.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System;
    
    public partial class Ad
    {
        public int AdId { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string picture { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<int> AddedOrNot { get; set; }
    }
}
