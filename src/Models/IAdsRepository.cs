/*
 * Ad store contract the controllers receive through their constructors; AdsRepository implements
 * it against the database.
 */
using System.Collections.Generic;
using System.Web;

namespace EAD_Project_Bootstrap.Models
{
    public interface IAdsRepository
    {
        void saveAdInDB(Ad ad);
        List<Ad> getAdsFromDbOnBasisOfCategory(string category, string searchKey = "");
        List<Ad> getAllAds();
        void removeAdsOnBasisofAdID(int id);
        void checkAddedOrNotOptionOfAdOnBasisOfAdId(int id);
        int getTraffic();
    }
}
