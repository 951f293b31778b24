/*
 * Manages products through one VELRANEX_DBEntities context per repository instance, and every
 * change is saved as soon as it is made. Details, delete and the stock change look a product up by
 * its numeric Id. Update and the two searches match on text fields instead, so callers have to
 * pass the identifier that each method expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace EAD_Project_Bootstrap.Models
{
    public interface IProductRepository
    {
        void insertNewProduct(Product p);

        List<Product> getProductsFromDb();

        List<Product> getProductDetails(int id);

        void removeProductssOnBasisofID(int id);

        void updateProduct(Product p);

        void ProductAvailability(int id);

        List<Product> searchByProductID(String pid);

        List<Product> searchByCategory(String cat);

    }
    class ProductRepository : IProductRepository
    {
        VELRANEX_DBEntities db = new VELRANEX_DBEntities();

        public void insertNewProduct(Product p)
        {
            db.Products.Add(p);
            db.SaveChanges();
        }

        public List<Product> getProductsFromDb()
        {
            var list = from b in db.Products
                       select b;
            return list.ToList();
        }

        /// <summary>
        /// Returns the products whose Id equals id, or an empty list when there are none.
        /// </summary>
        public List<Product> getProductDetails(int id)
        {
            var c = from b in db.Products
                    where b.Id == id
                    select b;
            return c.ToList();
        }

        public void removeProductssOnBasisofID(int id)
        {
            var m = from y in db.Products where y.Id == id select y;
            // First throws when no product has this Id, so Remove never runs in that case.
            Product c = m.First<Product>();
            db.Products.Remove(c);
            db.SaveChanges();
        }

        public void updateProduct(Product u)
        {
            // The lookup uses the incoming ProductID, so the code itself can't be changed here: a
            // new code finds no row and First throws. Image is not copied, and with repeated codes
            // only the first match is updated.
            var m = from y in db.Products where y.ProductID.Equals(u.ProductID) select y;
            Product c = m.First<Product>();
            c.ProductID = u.ProductID;
            c.Category = u.Category;
            c.Price = u.Price;
            c.Description = u.Description;
            c.Overview = u.Overview;
            c.Availability = u.Availability;
            db.SaveChanges();
        }
       public void ProductAvailability(int id)
        {
            var m = from y in db.Products where y.Id == id select y;
            Product c = m.First<Product>();
            // Always writes the fixed text "In Stock", whatever the current value is.
            c.Availability = "In Stock";
            db.SaveChanges();
        }

        public List<Product> searchByProductID(String pid)
        {
            // Plain equality on the stored code; the list is empty when nothing matches and holds
            // several products if codes repeat.
            var list = from x in db.Products where x.ProductID.Equals(pid) select x;
            return list.ToList();
        }

        public List<Product> searchByCategory(String cat)
        {
            // Works like the code search but on Category, so a single call usually returns many
            // products.
            var list = from x in db.Products where x.Category.Equals(cat) select x;
            return list.ToList();
        }
    }
}
