/*
 * Entity Framework store for ads that shares one context across all calls on a repository
 * instance. Listings filter on AddedOrNot == 1, and checkAddedOrNotOptionOfAdOnBasisOfAdId is what
 * sets that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace EAD_Project_Bootstrap.Models
{
    public class AdsRepository : IAdsRepository
    {
        /// <summary>
        /// Created with the repository and reused by every method, so all calls on one instance
        /// work against the same tracked entities.
        /// </summary>
        SellingPointDBEntities1 db = new SellingPointDBEntities1();
        public void saveAdInDB(Ad ad)
        {
            db.Ads.Add(ad);
            db.SaveChanges();
        }
        public List<Ad> getAdsFromDbOnBasisOfCategory(string category, string searchKey = "")
        {
            List<Ad> ads;
            // An empty key, the default, returns every approved ad of the category. A null key
            // returns null instead of a list. Any other key returns approved ads whose Title
            // contains it.
            if (searchKey == "")
            {
                ads = db.Ads.Where(b => b.Category == category && b.AddedOrNot == 1).ToList();
                return ads;
            }
            else if (searchKey == null)
            {
                return null;
            }
            else
            {
                List<Ad> ads2;
                ads2 = db.Ads.Where(b => b.Category == category && b.Title.Contains(searchKey) && b.AddedOrNot == 1).ToList();
                return ads2;
            }
        }
        public List<Ad> getAllAds()
        {
            var ads = db.Ads.ToList();
            return ads;
        }

        public int getTraffic()
        {
            // Traffic is the number of rows in SignedInUsers.
            return db.SignedInUsers.Count();
        }

        public void removeAdsOnBasisofAdID(int id)
        {
            // First throws when no ad has this id, so nothing is removed or saved in that case.
            Ad a = db.Ads.First(y => y.AdId == id);
            db.Ads.Remove(a);
            db.SaveChanges();
        }
        public void checkAddedOrNotOptionOfAdOnBasisOfAdId(int id)
        {
            Ad a = db.Ads.First(y => y.AdId == id);
            a.AddedOrNot = 1;
            db.SaveChanges();
        }
    }
}
